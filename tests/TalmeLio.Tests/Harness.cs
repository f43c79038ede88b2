/*
 * Shared test harness. Ui runs one STA thread with a message loop and marshals calls onto it. Priv
 * reaches private fields, methods and Settings.Default by reflection. SqlStandIn runs
 * SqlServer.dll as a separate dotnet process on a free TCP port with a new database file.
 * MainWindow resets the settings, points every port at a free local port, shows frmMain on the UI
 * thread, and sends and receives the UDP traffic. Test parallelization is off for the assembly
 * because statics, Settings.Default and Environment.CurrentDirectory are process-wide. A
 * SqlStandIn must exist before a MainWindow that uses it.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TalmeLio.Tests
{
    /// <summary>
    /// One UI thread with a message loop, as the program has; forms live and are read there.
    /// </summary>
    public static class Ui
    {
        /// <summary>
        /// Its handle is created on the UI thread, so Invoke on it runs delegates there.
        /// </summary>
        private static readonly Control marshal;

        static Ui()
        {
            var ready = new ManualResetEvent(false);
            Control created = null;
            var thread = new Thread(() =>
            {
                created = new Control();
                // Reading Handle forces the handle to be created on this thread. Without it Invoke
                // would have no thread to marshal to.
                IntPtr handle = created.Handle;
                // Signalled before Application.Run. Calls invoked in the gap are queued and run
                // once the loop starts.
                ready.Set();
                Application.Run();
            });
            // WinForms needs a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            // A background thread does not keep the test process alive after the tests end.
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            marshal = created;
        }

        /// <summary>
        /// Blocks the test thread until f returns on the UI thread; an exception thrown there is
        /// rethrown to the caller.
        /// </summary>
        public static T Run<T>(Func<T> f) => (T)marshal.Invoke(f);

        public static void Run(Action a) => marshal.Invoke(a);

        /// <summary>Polls on the test thread until the condition, read on the UI thread, holds.</summary>
        public static bool WaitFor(Func<bool> condition, int ms = 5000)
        {
            // Checks every 50 ms and gives up after ms, 5000 by default, returning false instead
            // of throwing.
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < ms)
            {
                if (Run(condition)) return true;
                Thread.Sleep(50);
            }
            return false;
        }
    }

    public static class Priv
    {
        /// <summary>
        /// NonPublic does not return private fields declared on base classes, which is why Get
        /// walks BaseType itself.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>A field of the object, or of its base classes, or a static one of a type.</summary>
        public static T Get<T>(object o, string name)
        {
            // Passing a Type reads a static of that type; passing an instance uses its runtime
            // type.
            Type type = o as Type ?? o.GetType();
            while (type.GetField(name, Any) == null) type = type.BaseType;
            // A static field is read with a null target.
            return (T)type.GetField(name, Any).GetValue(o is Type ? null : o);
        }

        /// <summary>
        /// There is no base-class walk here, and the name must be unique on the type because no
        /// overload is picked from args.
        /// </summary>
        public static object Call(object o, string name, params object[] args) =>
            (o as Type ?? o.GetType()).GetMethod(name, Any).Invoke(o is Type ? null : o, args);

        public static ApplicationSettingsBase Settings =>
            (ApplicationSettingsBase)typeof(frmMain).Assembly.GetType("TalmeLio.Properties.Settings")
                .GetProperty("Default", Any).GetValue(null);

        public static int FreeUdpPort()
        {
            // Binding port 0 lets the OS pick a free port, which is released when the client is
            // disposed and returned for later use.
            using (var u = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                return ((IPEndPoint)u.Client.LocalEndPoint).Port;
        }
    }

    /// <summary>
    /// The SQL Server stand-in on a free port with a new database, seeded through SqlClient.
    /// </summary>
    public sealed class SqlStandIn : IDisposable
    {
        private readonly Process process;
        public readonly int Port;
        public readonly string ConnectionString;

        public SqlStandIn()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "TalmeLio.sln"))) root = Path.GetDirectoryName(root);
            // The first SqlServer.dll under any build folder is used.
            string dll = Directory.GetFiles(Path.Combine(root, "stubs", "SqlServer", "bin"), "SqlServer.dll", SearchOption.AllDirectories).First();
            // A new database file per instance, so seeded rows do not carry over.
            string db = Path.Combine(Path.GetTempPath(), "talmelio-" + Guid.NewGuid().ToString("N") + ".db");
            // A TCP listener on port 0 obtains a free port and is stopped before the process binds
            // it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            process = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --port {Port} --db \"{db}\"") { UseShellExecute = false });
            ConnectionString = $"Data Source=127.0.0.1,{Port};Initial Catalog=TalmeLio;User ID=talmelio;Password=talmelio";
            // Up to 100 tries, 100 ms apart, roughly ten seconds, until the port accepts a TCP
            // connection.
            for (int i = 0; i < 100; i++)
            {
                try { using (new TcpClient("127.0.0.1", Port)) return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            throw new TimeoutException("SQL Server stand-in did not start");
        }

        public object Query(string sql, params object[] values)
        {
            using (var connection = new SqlConnection(ConnectionString))
            using (var command = new SqlCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++) command.Parameters.AddWithValue("@p" + i, values[i]);
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        /// <summary>A vehicle with its unit number, stored mileage and one stored position.</summary>
        public void SeedUnit(int vehId, int unit, double mileage, double latitude, double longitude, double updateMileage)
        {
            // Links the vehicle id to the unit number, then stores the current mileage and one
            // VehicleUpdates row with the position.
            Query("INSERT INTO dbo.VehType (VehID, UnitNumber) VALUES (@p0, @p1)", vehId, unit);
            Query("INSERT INTO dbo.Vehicles (VehID, Mileage) VALUES (@p0, @p1)", vehId, mileage);
            Query("INSERT INTO dbo.VehicleUpdates (VehID, PCTime, Latitude, Longitude, Mileage) VALUES (@p0, @p1, @p2, @p3, @p4)",
                vehId, "2026-01-01 00:00:00", latitude, longitude, updateMileage);
        }

        public void Dispose()
        {
            // Kill throws InvalidOperationException once the process has already exited, which is
            // ignored.
            try { process.Kill(); } catch (InvalidOperationException) { }
            process.WaitForExit(5000);
            // Drops pooled connections to the killed server so that later connections start fresh.
            SqlConnection.ClearAllPools();
        }
    }

    /// <summary>
    /// The program's main window as it starts, on free ports, with the application's port
    /// listened to by this test. Stop and close it with Dispose.
    /// </summary>
    public sealed class MainWindow : IDisposable
    {
        /// <summary>
        /// Each name is a settings key holding the module's port; with a "b" prefix (bEco4 for
        /// ECO4) it is the module's enable flag.
        /// </summary>
        public static readonly string[] Modules = { "GV100", "GV200", "GV300", "GV500", "GL200", "TT8850", "ARXX", "ATPlus", "SP4603", "ST7200", "ECO4", "CB303F" };

        public readonly frmMain Form;
        public readonly UdpClient App;
        public readonly int InPort;

        /// <summary>
        /// Runs in a fresh folder holding the four command files unless one is given.
        /// </summary>
        public MainWindow(SqlStandIn sql = null, bool modules = false, string folder = null)
        {
            if (folder == null)
            {
                folder = Path.Combine(Path.GetTempPath(), "talmelio-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                // Copies the four XML command files from the test output folder.
                foreach (string name in new[] { "TT8750.xml", "TTPlus.xml", "Queclink.xml", "OIGO.xml" })
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name), Path.Combine(folder, name));
            }
            // Process-wide, so the form resolves relative file names in this folder.
            Environment.CurrentDirectory = folder;
            var settings = Priv.Settings;
            // Reset returns every setting to its default so that no earlier test's values carry
            // over.
            settings.Reset();
            App = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            // After 3 s Forwarded throws instead of hanging when nothing arrives.
            App.Client.ReceiveTimeout = 3000;
            settings["INPORT"] = InPort = Priv.FreeUdpPort();
            settings["APPLOCALPORT"] = Priv.FreeUdpPort();
            // Forwarded frames go to App's own port.
            settings["APPREMOTEPORT"] = ((IPEndPoint)App.Client.LocalEndPoint).Port;
            // Without sql, DBServer names a free port where nothing listens.
            settings["DBServer"] = sql == null ? "127.0.0.1," + Priv.FreeUdpPort() : "127.0.0.1," + sql.Port;
            foreach (string module in Modules)
            {
                settings[module] = Priv.FreeUdpPort();
                // modules turns every module on or every module off together.
                settings[module == "ECO4" ? "bEco4" : "b" + module] = modules;
            }
            // The constructor and Show run on the UI thread, which owns the form from then on.
            Form = Ui.Run(() => { var f = new frmMain(); f.Show(); return f; });
        }

        /// <summary>
        /// Walks base classes like Priv.Get; it reads on the calling thread.
        /// </summary>
        public T Control<T>(string name) => Priv.Get<T>(Form, name);

        /// <summary>Clicks a button as a user does, on its tab.</summary>
        public void Click(string button)
        {
            var control = Control<Button>(button);
            Control page = control;
            while (page != null && !(page is TabPage)) page = page.Parent;
            if (page != null) Control<TabControl>("tabControl1").SelectedTab = (TabPage)page;
            control.PerformClick();
        }

        public string[] Messages => Ui.Run(() => Control<ListBox>("listBox1").Items.Cast<string>().ToArray());

        /// <summary>Whether the list shows the text, as the list filters it.</summary>
        public bool Listed(string text)
        {
            // Filters the text as the list does, so Contains compares like with like; waits up to
            // 5 s.
            string shown = frmMain.RemoveSpecialCharacters(text).Trim();
            return Ui.WaitFor(() => Control<ListBox>("listBox1").Items.Cast<string>().Any(m => m.Contains(shown)));
        }

        /// <summary>
        /// Code page 28591 maps each character 0 to 255 to one byte and back, so frames containing
        /// NUL and control characters round-trip.
        /// </summary>
        public static byte[] Bytes(string s) => Encoding.GetEncoding(28591).GetBytes(s);

        public static string Text(byte[] b) => Encoding.GetEncoding(28591).GetString(b);

        public void Send(int port, string datagram, UdpClient from = null)
        {
            byte[] data = Bytes(datagram);
            // Sending from a given client lets the program reply to that client's port; otherwise
            // a short-lived client uses a port chosen by the OS.
            if (from != null) { from.Send(data, data.Length, "127.0.0.1", port); return; }
            using (var unit = new UdpClient()) unit.Send(data, data.Length, "127.0.0.1", port);
        }

        /// <summary>The next frame forwarded to the application.</summary>
        public string Forwarded()
        {
            var source = new IPEndPoint(IPAddress.Any, 0);
            // Blocks until a datagram arrives or the 3 s timeout throws.
            return Text(App.Receive(ref source));
        }

        public int Port(string module) => (int)Priv.Settings[module];

        public void Dispose()
        {
            // StopService runs on the UI thread before the form is disposed; App is closed
            // afterwards.
            Ui.Run(() => { Priv.Call(Form, "StopService"); Form.Dispose(); });
            App.Close();
        }
    }
}
