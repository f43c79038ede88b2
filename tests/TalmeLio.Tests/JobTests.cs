using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace TalmeLio.Tests
{
    /// <summary>The SQL Server stand-in with unit 86489303 stored as vehicle 1.</summary>
    public sealed class SeededSql : IDisposable
    {
        /// <summary>
        /// Disposed together with the fixture, after the last test of JobTests has finished.
        /// </summary>
        public readonly SqlStandIn Sql = new SqlStandIn();

        public SeededSql()
        {
            // Later assertions compare against these values: 120.5 in the Coban mileage, and the
            // two coordinates and 98.25 in the Form1 test.
            Sql.SeedUnit(1, 86489303, 120.5, -26.204103, 28.047305, 98.25);
        }

        public void Dispose() => Sql.Dispose();
    }

    /// <summary>One test for each job the program offers, through the window as it starts.</summary>
    public class JobTests : IClassFixture<SeededSql>
    {
        private readonly SqlStandIn sql;

        public JobTests(SeededSql fixture)
        {
            sql = fixture.Sql;
        }

        private object Vehicle(string column) => sql.Query("SELECT " + column + " FROM dbo.Vehicles WHERE VehID = @p0", 1);

        [Fact]
        public void Start_FillsGridsAndFieldsVerifiesTheDatabaseAndStartsTheService()
        {
            using (var w = new MainWindow(sql))
            {
                Ui.Run(() =>
                {
                    foreach (string grid in new[] { "dgTT8750", "dgPlus", "dgQueclink", "dgOigo" })
                        Assert.NotEqual(0, w.Control<DataGridView>(grid).Rows.Count);
                    Assert.Equal("127.0.0.1", w.Control<TextBox>("txtAppIP").Text);
                    Assert.Equal(w.InPort, (int)w.Control<NumericUpDown>("nudInPort").Value);
                    Assert.Equal("CONECTADO CORRECTAMENTE", w.Control<Label>("lblVerifyConn").Text);
                    Assert.Equal(Color.Green, w.Control<Label>("lblVerifyConn").ForeColor);
                    Assert.False(w.Control<Button>("btnStart").Enabled);
                    Assert.Equal(1, w.Control<int>("status"));
                });
            }
            using (var w = new MainWindow())
            {
                Ui.Run(() =>
                {
                    Assert.Equal("CONEXION FALLIDA", w.Control<Label>("lblVerifyConn").Text);
                    Assert.Equal(Color.Red, w.Control<Label>("lblVerifyConn").ForeColor);
                });
            }
        }

        [Fact]
        public void MainPort_ConvertsListsRemembersAndForwardsEachKind()
        {
            // Pairs each sample report with the prefix its list entry must carry; SEN010 is listed
            // as TT8750 and TMP under MO.
            var kinds = new[]
            {
                new { Report = Reports.GV300, Prefix = "GV300: " },
                new { Report = Reports.GL100, Prefix = "GL100: " },
                new { Report = Reports.GV100, Prefix = "GV100: " },
                new { Report = Reports.GL200, Prefix = "GL200: " },
                new { Report = Reports.SEN010, Prefix = "TT8750: " },
                new { Report = Reports.TMP, Prefix = "MO: " },
                new { Report = Reports.TT8850, Prefix = "TT8850: " },
                new { Report = Reports.TTPLUS, Prefix = "TT8750+: " },
                new { Report = Reports.Enfora, Prefix = "Enfora: " },
            };
            using (var w = new MainWindow(sql))
            {
                foreach (var kind in kinds)
                {
                    // Sending to the main input port and reading the forwarded frame back lets the
                    // list check use the exact converted text. The prefix doubles as the failure
                    // message, so a failing kind names itself.
                    w.Send(w.InPort, kind.Report);
                    string frame = w.Forwarded();
                    Assert.True(w.Listed(kind.Prefix + frame), kind.Prefix);
                }
                // A datagram that no converter takes is still listed.
                w.Send(w.InPort, "HELLO 123");
                Assert.True(w.Listed("MO: HELLO 123"));
                // Calls the converter directly. Its output must begin with the same four-byte head
                // as other converted frames, then space-padded fields, the unit id and a $GPRMC
                // sentence.
                Assert.StartsWith("\0\x04\x02\0         2" + new string(' ', 14) + "86489303 $GPRMC,", frmMain.Queclink_GL200(Reports.GL200));
                // After the reports above, the unit table is keyed by the unit id string, which is
                // how a later command finds its unit.
                Assert.True(Ui.Run(() => w.Control<Hashtable>("myUnitHashtable").ContainsKey("86489303")));
            }
        }

        [Fact]
        public void DevicePorts_EachEnabledPortConvertsListsAndForwards()
        {
            // Module is the key w.Port uses to find each device's own port. The Coban report goes
            // to CB303F, and ARXX frames are listed as OIGO.
            var ports = new[]
            {
                new { Module = "GV100", Report = Reports.GV100, Prefix = "GV100: " },
                new { Module = "GV200", Report = Reports.GV200, Prefix = "GV200: " },
                new { Module = "GV300", Report = Reports.GV300, Prefix = "GV300: " },
                new { Module = "GV500", Report = Reports.GV500, Prefix = "GV500: " },
                new { Module = "GL200", Report = Reports.GL200, Prefix = "GL200: " },
                new { Module = "TT8850", Report = Reports.TT8850, Prefix = "TT8850: " },
                new { Module = "ARXX", Report = Reports.ARXX, Prefix = "OIGO: " },
                new { Module = "ATPlus", Report = Reports.ATPlus, Prefix = "Prime ATPlus: " },
                new { Module = "SP4603", Report = Reports.SP4603, Prefix = "SP4603: " },
                new { Module = "ST7200", Report = Reports.ST7200, Prefix = "ST7200: " },
                new { Module = "ECO4", Report = Reports.ECO4, Prefix = "ECO4: " },
                new { Module = "CB303F", Report = Reports.Coban, Prefix = "Coban 303F: " },
            };
            // modules: true opens the device ports as well as the main input port.
            using (var w = new MainWindow(sql, modules: true))
            {
                foreach (var port in ports)
                {
                    w.Send(w.Port(port.Module), port.Report);
                    string frame = w.Forwarded();
                    // ECO4 has no converter: its datagram goes on as received.
                    Assert.StartsWith(port.Module == "ECO4" ? Reports.ECO4 : "\0\x04\x02\0", frame);
                    // Each device's list entry is its prefix followed by the forwarded frame.
                    Assert.True(w.Listed(port.Prefix + frame), port.Module);
                }
            }
        }

        [Fact]
        public void Readings_AreStoredAndMileageIsReadBack()
        {
            using (var w = new MainWindow(sql, modules: true))
            {
                w.Send(w.InPort, Reports.SEN010);
                // The frame ends with the mileage in whole metres: 98.25 × 1609.344 = 158118.048,
                // which Convert.ToInt32 rounds to 158118, giving "\r\n    158118\0".
                Assert.EndsWith("\r\n    " + Convert.ToInt32(98.25 * 1609.344) + "\0", w.Forwarded());
                // The third comma field of the SEN010 report is stored as the fuel level of
                // vehicle 1.
                Assert.Equal(decimal.Parse(Reports.SEN010.Split(',')[2]), Convert.ToDecimal(Vehicle("FuelLevel")));

                w.Send(w.InPort, Reports.GL200);
                w.Forwarded();
                // Battery level comes from the twentieth comma field of the GL200 report.
                Assert.Equal(decimal.Parse(Reports.GL200.Split(',')[19]), Convert.ToDecimal(Vehicle("BattLevel")));

                w.Send(w.Port("TT8850"), Reports.TT8850);
                w.Forwarded();
                // TT8850 fields are counted after splitting on spaces as well as commas, so index
                // 21 is taken across both separators.
                Assert.Equal(decimal.Parse(Reports.TT8850.Split(' ', ',')[21]), Convert.ToDecimal(Vehicle("BattLevel")));

                w.Send(w.Port("ATPlus"), Reports.ATPlus);
                w.Forwarded();
                Assert.Equal(decimal.Parse(Reports.ATPlus.Split(',')[19]), Convert.ToDecimal(Vehicle("BattLevel")));

                w.Send(w.InPort, Reports.TMP);
                // TMP is forwarded exactly as received. Both temperatures, fields 1 and 3 with '+'
                // dropped, are stored on vehicle 1.
                Assert.Equal(Reports.TMP, w.Forwarded());
                Assert.Equal(decimal.Parse(Reports.TMP.Split(',')[1].Replace("+", "")), Convert.ToDecimal(Vehicle("Temp1")));
                Assert.Equal(decimal.Parse(Reports.TMP.Split(',')[3].Replace("+", "")), Convert.ToDecimal(Vehicle("Temp2")));

                // The Coban report stands where the unit was last stored, so its mileage is the stored one.
                w.Send(w.Port("CB303F"), Reports.Coban);
                // This uses the factor 1609.34, not 1609.344: 120.5 × 1609.34 = 193925.47, which
                // rounds to 193925.
                Assert.EndsWith("\r\n    " + Convert.ToInt32(120.5 * 1609.34) + "\0", w.Forwarded());
                // Coban fields are split on ',', ':' and ';', and field 17 has '%' removed before
                // it is compared with the stored fuel.
                Assert.Equal(decimal.Parse(Reports.Coban.Split(',', ':', ';')[17].Replace("%", "")), Convert.ToDecimal(Vehicle("FuelLevel")));

                // A vehicle with no stored mileage: its position read fails, and the connection is free for the fuel.
                sql.SeedUnit(2, 12345678, 0, -26.2, 28.0, 10);
                // Vehicle 2 is seeded with mileage 0 and then set to NULL, so it has no stored
                // mileage.
                sql.Query("UPDATE dbo.Vehicles SET Mileage = NULL WHERE VehID = @p0", 2);
                // Swapping the tail of the device id makes the same Coban report name unit
                // 12345678.
                w.Send(w.Port("CB303F"), Reports.Coban.Replace("359710086489303", "359710012345678"));
                // With no mileage read, the frame carries 0 in the mileage place.
                Assert.EndsWith("\r\n    0\0", w.Forwarded());
                // The fuel level 45 still lands on vehicle 2, which shows the failed read left the
                // connection usable.
                Assert.Equal(45m, Convert.ToDecimal(sql.Query("SELECT FuelLevel FROM dbo.Vehicles WHERE VehID = @p0", 2)));
            }
        }

        [Fact]
        public void SendCommand_ReachesARememberedUnitWithEscapesAndLogsAnUnknownOne()
        {
            using (var w = new MainWindow(sql))
            using (var unit = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                // The 3000 ms limit makes Receive throw instead of blocking forever if no command
                // comes back.
                unit.Client.ReceiveTimeout = 3000;
                // The report is sent from the unit's own socket, so the command in the next step
                // is answered to that socket.
                w.Send(w.InPort, Reports.GV100, unit);
                w.Forwarded();
                Ui.Run(() =>
                {
                    w.Control<TextBox>("txtTo").Text = "86489303";
                    // The escapes are expanded before sending: <CR><LF> becomes "\r\n", and <65>
                    // becomes the character with code 65, 'A'.
                    w.Control<TextBox>("txtCmdText").Text = "AT+GTRTO=gv100,1,,,,,,FFFF$<CR><LF><65>";
                    w.Click("btnSend");
                });
                var source = new IPEndPoint(IPAddress.Any, 0);
                Assert.Equal("AT+GTRTO=gv100,1,,,,,,FFFF$\r\nA", MainWindow.Text(unit.Receive(ref source)));
                // The command leaves from the main input port, not from a separate socket.
                Assert.Equal(w.InPort, source.Port);

                Ui.Run(() =>
                {
                    // 12345 was never reported, so no datagram goes out, and the error is listed
                    // instead.
                    w.Control<TextBox>("txtTo").Text = "12345";
                    w.Click("btnSend");
                });
                Assert.True(w.Listed("ERROR: UNIT NOT FOUND"));
            }
        }

        [Fact]
        public void CommandLibrary_SelectFillsTheFieldsAndAddedRowsComeBackAfterSaving()
        {
            string folder;
            using (var w = new MainWindow(sql))
            {
                // The working folder is kept so the second window loads the command library saved
                // by the first.
                folder = Environment.CurrentDirectory;
                Ui.Run(() =>
                {
                    var grid = w.Control<DataGridView>("dgQueclink");
                    // Walks up the parent chain to the TabPage that holds the Queclink grid and
                    // selects that tab before any cell is set.
                    Control page = grid;
                    while (!(page is TabPage)) page = page.Parent;
                    w.Control<TabControl>("tabControl1").SelectedTab = (TabPage)page;
                    // Moving to row 1 copies its description and command into the name and text
                    // boxes.
                    grid.CurrentCell = grid.Rows[1].Cells["colDescripcion3"];
                    Assert.Equal(grid.Rows[1].Cells["colDescripcion3"].Value, w.Control<TextBox>("txtCmdName").Text);
                    Assert.Equal(grid.Rows[1].Cells["colComando3"].Value, w.Control<TextBox>("txtCmdText").Text);

                    var source = w.Control<BindingSource>("bsQueclink");
                    w.Control<ToolStripButton>("bindingNavigatorAddNewItem2").PerformClick();
                    // Mono's grid stays on its row after Nuevo; the user moves to the new one.
                    grid.CurrentCell = grid.Rows[2].Cells["colDescripcion3"];
                    var row = (DataRowView)source.Current;
                    row["Descripcion"] = "Apagar salida";
                    row["Comando"] = "AT+GTOUT=gv200,0,,,,,,,,,,,,,FFFF$";
                    // EndEdit commits the new row's values to the bound table before the deletion
                    // and the save.
                    source.EndEdit();
                    // Row 1 is deleted, which leaves the first original row and the new one, the
                    // pair checked after reopening.
                    grid.CurrentCell = grid.Rows[1].Cells["colDescripcion3"];
                    w.Control<BindingNavigator>("bnQueclink").DeleteItem.PerformClick();
                    w.Control<ToolStripButton>("btnSaveQueclink").PerformClick();
                });
            }
            using (var w = new MainWindow(sql, folder: folder))
            {
                // The descriptions are read straight from the dataset's Queclink table, in row
                // order.
                var commands = Ui.Run(() => w.Control<dsMain>("dsMain1").dtQueclink.Rows.Cast<DataRow>().Select(r => (string)r["Descripcion"]).ToArray());
                Assert.Equal(new[] { "Solicitar posición", "Apagar salida" }, commands);
                // Down to the last remaining row, and the window still works.
                Ui.Run(() =>
                {
                    // Deleting until the binding source is empty shows that an empty library does
                    // not stop the window from converting.
                    while (w.Control<BindingSource>("bsQueclink").Count > 0)
                        w.Control<BindingNavigator>("bnQueclink").DeleteItem.PerformClick();
                });
                w.Send(w.InPort, Reports.GV300);
                Assert.StartsWith("\0\x04\x02\0", w.Forwarded());
            }
        }

        [Fact]
        public void StopAndStart_CloseAndReopenThePorts()
        {
            // Mono binds with SO_REUSEADDR, so only a socket without it takes a port for itself.
            Func<int, Socket> exclusive = port =>
            {
                // Bind throws SocketException if the port is still held. Each empty using block
                // therefore asserts that the port is free and releases it at once.
                var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, false);
                socket.Bind(new IPEndPoint(IPAddress.Any, port));
                return socket;
            };
            using (var w = new MainWindow(sql, modules: true))
            {
                // Stop must enable Start again and release the input port.
                Ui.Run(() => w.Click("btnStop"));
                Ui.Run(() => Assert.True(w.Control<Button>("btnStart").Enabled));
                using (exclusive(w.InPort)) { }

                // A device port taken by another program: the error is listed and no port stays open.
                using (exclusive(w.Port("GV100")))
                {
                    // Start fails on the taken GV100 port. It lists an error and leaves Start
                    // enabled, and the next check shows the input port was released too.
                    Ui.Run(() => w.Click("btnStart"));
                    Assert.True(w.Listed("ERROR: "));
                    Ui.Run(() => Assert.True(w.Control<Button>("btnStart").Enabled));
                }
                using (exclusive(w.InPort)) { }

                // Once the port is free, Start succeeds: conversion works again and status is back
                // to 1.
                Ui.Run(() => w.Click("btnStart"));
                w.Send(w.InPort, Reports.GV300);
                Assert.StartsWith("\0\x04\x02\0", w.Forwarded());
                Ui.Run(() => Assert.Equal(1, w.Control<int>("status")));
            }
        }

        [Fact]
        public void MessageList_ClearsHidesIncomingAndKeepsItsLength()
        {
            using (var w = new MainWindow(sql))
            {
                Ui.Run(() =>
                {
                    w.Click("btnClear");
                    // Limits the list to two messages before the five reports arrive.
                    w.Control<NumericUpDown>("nudNoOfMessages").Value = 2;
                });
                for (int i = 0; i < 5; i++)
                {
                    w.Send(w.InPort, Reports.GV300);
                    // Waiting for each forwarded frame keeps the five reports in order, one after
                    // the other.
                    w.Forwarded();
                }
                // Removing entry N once the list passes N settles it at N + 1 entries.
                Assert.True(Ui.WaitFor(() => w.Control<ListBox>("listBox1").Items.Count == 3));

                Ui.Run(() =>
                {
                    w.Click("btnClear");
                    w.Control<CheckBox>("chkShowIncomming").Checked = false;
                });
                w.Send(w.InPort, Reports.GV300);
                w.Forwarded();
                Assert.Empty(w.Messages);
            }
        }

        [Fact]
        public void ApplicationPort_DatagramsAreLoggedWithNoAction()
        {
            using (var w = new MainWindow(sql))
            {
                // A datagram from the App socket to the APPLOCALPORT port is only logged, under
                // the MT [NO ACTION] prefix.
                w.Send((int)Priv.Settings["APPLOCALPORT"], "ACK 86489303", w.App);
                Assert.True(w.Listed("MT [NO ACTION]: ACK 86489303"));
            }
        }

        [Fact]
        public void Dialogs_SaveTheirSettingsAndExitCloses()
        {
            using (var w = new MainWindow(sql))
            {
                Ui.Run(() =>
                {
                    // Saving the SQL dialog writes the typed server into the DBServer setting
                    // straight away.
                    w.Control<ToolStripMenuItem>("configuracionToolStripMenuItem").PerformClick();
                    var sqlConfig = Application.OpenForms.OfType<frmSqlConfig>().Single();
                    Priv.Get<TextBox>(sqlConfig, "txtServer").Text = "localhost,1444";
                    Priv.Get<Button>(sqlConfig, "btnGuardar").PerformClick();
                    Assert.Equal("localhost,1444", Priv.Settings["DBServer"]);

                    // The Coban dialog saves its port, enabled flag and heartbeat flag into
                    // CB303F, bCB303F and bCB303FHeartBeat.
                    w.Control<ToolStripMenuItem>("cB303FToolStripMenuItem").PerformClick();
                    var coban = Application.OpenForms.OfType<frmCB303F>().Single();
                    Priv.Get<NumericUpDown>(coban, "nudPort").Value = 7999;
                    Priv.Get<CheckBox>(coban, "chkEnabled").Checked = true;
                    Priv.Get<CheckBox>(coban, "chkHeartBeat").Checked = true;
                    Priv.Get<Button>(coban, "btnGuardar").PerformClick();
                    Assert.Equal(7999, Priv.Settings["CB303F"]);
                    Assert.Equal(true, Priv.Settings["bCB303F"]);
                    Assert.Equal(true, Priv.Settings["bCB303FHeartBeat"]);

                    // The ST7200 menu opens frmSP7200 with its heartbeat box hidden, and saving
                    // stores only the enabled flag checked here.
                    w.Control<ToolStripMenuItem>("sT7200ToolStripMenuItem").PerformClick();
                    var st7200 = Application.OpenForms.OfType<frmSP7200>().Single();
                    Assert.False(Priv.Get<CheckBox>(st7200, "chkHeartBeat").Visible);
                    Priv.Get<CheckBox>(st7200, "chkEnabled").Checked = true;
                    Priv.Get<Button>(st7200, "btnGuardar").PerformClick();
                    Assert.Equal(true, Priv.Settings["bST7200"]);

                    w.Control<ToolStripMenuItem>("acercaDeToolStripMenuItem").PerformClick();
                    var about = Application.OpenForms.OfType<frmAbout>().Single();
                    // The About dialog shows the main assembly's version.
                    Assert.Contains(typeof(frmMain).Assembly.GetName().Version.ToString(), Priv.Get<Label>(about, "lblVersion").Text);
                    Priv.Get<Button>(about, "btnAceptar").PerformClick();

                    w.Control<ToolStripMenuItem>("salirToolStripMenuItem").PerformClick();
                    // Exit counts as closing if the form ends up either disposed or hidden.
                    Assert.True(w.Form.IsDisposed || !w.Form.Visible);
                });
            }
        }

        [Fact]
        public void Settings_ReadBackTheirDefaultsAfterTheFirstSave()
        {
            // No user.config yet, as on a first start.
            string data = Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)).FullName;
            // Deletes user.config from every folder named after this assembly under each folder in
            // LocalApplicationData, so the settings start from their defaults.
            foreach (string folder in Directory.GetDirectories(data).SelectMany(d => Directory.GetDirectories(d, typeof(JobTests).Assembly.GetName().Name + "_*")))
                File.Delete(Path.Combine(folder, "user.config"));
            // The second argument, true, lets Activator use a non-public constructor to make a
            // fresh settings object of the program's own type.
            var settings = (ApplicationSettingsBase)Activator.CreateInstance(Priv.Settings.GetType(), true);
            Assert.Equal("localhost", settings["DBServer"]);
            // Saving and reloading must keep the default DBServer value, localhost.
            settings.Save();
            settings.Reload();
            Assert.Equal("localhost", settings["DBServer"]);
        }

        [Fact]
        public void Form1_ConvertShowsTheStoredPositionOfUnit86489303()
        {
            Priv.Settings.Reset();
            Priv.Settings["DBServer"] = "127.0.0.1," + sql.Port;
            Ui.Run(() =>
            {
                using (var form = new Form1())
                {
                    form.Show();
                    // One click fills latitude, longitude and mileage from the row stored for unit
                    // 86489303.
                    Priv.Get<Button>(form, "btnLatitude").PerformClick();
                    Assert.Equal(-26.204103, double.Parse(Priv.Get<TextBox>(form, "txtLatitude").Text));
                    Assert.Equal(28.047305, double.Parse(Priv.Get<TextBox>(form, "txtLongitude").Text));
                    Assert.Equal(98.25, double.Parse(Priv.Get<TextBox>(form, "txtMilleage").Text));
                }
            });
        }
    }
}
