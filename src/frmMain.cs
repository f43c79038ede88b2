/*
 * Runs a Windows Forms console that opens a set of IPWorks UDP sockets, shows received traffic in
 * a capped list, and stores data in SQL Server. On load, four command tables are read from XML
 * files, LoadSettings fills the controls and builds the connection string, VerifySqlConn tests it,
 * and StartService activates the sockets. That order matters because StartService reads the
 * controls that LoadSettings filled. Every database method shares the one static SqlConnection
 * that VerifySqlConn creates, opening it on demand and closing it after each command. TT8850
 * rewrites messages whose type starts with GT into a fixed-width $GPRMC frame and leaves the unit
 * number and battery value in static fields, and SetFlow marshals itself onto the UI thread before
 * touching the list box.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using nsoftware.IPWorks;

namespace TalmeLio
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Set to 1 only after every socket in StartService has activated, and back to 0 by
        /// StopService or a failed start.
        /// </summary>
        private int status; // 0=stop 1=start
        /// <summary>
        /// Built by LoadSettings and read only when VerifySqlConn creates a connection; being
        /// static, it is shared by all instances.
        /// </summary>
        private static string strConn;
        /// <summary>
        /// Shared by every database method here. VerifySqlConn replaces it with a new, closed
        /// connection each time it runs, so it stays null until LoadSettings has run once.
        /// </summary>
        private static SqlConnection connection;

        /// <summary>
        /// TT8850 stores the parsed unit number here on each call and UpdateFuelLevel resets it to
        /// 0, so its value depends on which of the two ran last.
        /// </summary>
        private static int nVehUnit;
        private static int nVehImei;
        /// <summary>
        /// Reset to 0 by UpdateFuelLevel after a successful update.
        /// </summary>
        private static decimal nFuel;
        private static decimal nTemp1;
        private static decimal nTemp2;
        /// <summary>
        /// Set by TT8850 from field 21 of every message it is given, whether of GT type or not.
        /// </summary>
        private static decimal nBattery;

        public static bool bFuelActive;
        public static bool bBattActive;
        public static bool bTemp;

        public static bool bCobanHeartBeat = false;

        private Hashtable myUnitHashtable;

        private TabControl tabControl1;
        private TabPage tabPage1;
        private ListBox listBox1;
        private TabPage tabPage2;
        private Label label1;
        private NumericUpDown nudInPort;
        private NumericUpDown nudAppLocalPort;
        private Label label2;
        private NumericUpDown nudAppRemotePort;
        private Label label3;
        private Button btnStart;
        private Button btnStop;
        private Label label5;
        private TextBox txtAppIP;
        private TextBox txtCmdText;
        private Label label7;
        private Label label6;
        private Button btnSend;
        private TextBox txtTo;
        private TextBox txtCmdName;
        private TabPage tabPage3;
        private TabPage tabPage4;
        private GroupBox groupBox1;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem archivoToolStripMenuItem;
        private ToolStripMenuItem ayudaToolStripMenuItem;
        private ToolStripMenuItem acercaDeToolStripMenuItem;
        private ToolStripMenuItem configuracionToolStripMenuItem;
        private ToolStripMenuItem salirToolStripMenuItem;
        private TableLayoutPanel tableLayoutPanel1;
        private Button btnClear;
        private CheckBox chkShowIncomming;
        private NumericUpDown nudNoOfMessages;
        private Label label4;
        private TableLayoutPanel tableLayoutPanel2;
        private TableLayoutPanel tableLayoutPanel3;
        private Label lblVerifyConn;
        private DataGridView dgTT8750;
        private BindingNavigator bnTT8750;
        private ToolStripButton bindingNavigatorAddNewItem;
        private ToolStripLabel bindingNavigatorCountItem;
        private ToolStripButton bindingNavigatorDeleteItem;
        private ToolStripButton bindingNavigatorMoveFirstItem;
        private ToolStripButton bindingNavigatorMovePreviousItem;
        private ToolStripSeparator bindingNavigatorSeparator;
        private ToolStripTextBox bindingNavigatorPositionItem;
        private ToolStripSeparator bindingNavigatorSeparator1;
        private ToolStripButton bindingNavigatorMoveNextItem;
        private ToolStripButton bindingNavigatorMoveLastItem;
        private ToolStripSeparator bindingNavigatorSeparator2;
        private BindingSource bsTT8750;
        private ToolStripButton btnSaveTT8750;
        private DataGridView dgPlus;
        private BindingNavigator bnPlus;
        private ToolStripButton bindingNavigatorAddNewItem1;
        private ToolStripLabel bindingNavigatorCountItem1;
        private ToolStripButton bindingNavigatorDeleteItem1;
        private ToolStripButton bindingNavigatorMoveFirstItem1;
        private ToolStripButton bindingNavigatorMovePreviousItem1;
        private ToolStripSeparator bindingNavigatorSeparator3;
        private ToolStripTextBox bindingNavigatorPositionItem1;
        private ToolStripSeparator bindingNavigatorSeparator4;
        private ToolStripButton bindingNavigatorMoveNextItem1;
        private ToolStripButton bindingNavigatorMoveLastItem1;
        private ToolStripSeparator bindingNavigatorSeparator5;
        private BindingSource bsPlus;
        private ToolStripButton btnSavePlus;
        private DataGridViewTextBoxColumn colId;
        private DataGridViewTextBoxColumn colCmdName;
        private DataGridViewTextBoxColumn colCmdText;
        private DataGridViewTextBoxColumn colId2;
        private DataGridViewTextBoxColumn colCmdName2;
        private DataGridViewTextBoxColumn colCmdText2;
        private BindingNavigator bnQueclink;
        private ToolStripButton bindingNavigatorAddNewItem2;
        private ToolStripLabel bindingNavigatorCountItem2;
        private ToolStripButton bindingNavigatorDeleteItem2;
        private ToolStripButton bindingNavigatorMoveFirstItem2;
        private ToolStripButton bindingNavigatorMovePreviousItem2;
        private ToolStripSeparator bindingNavigatorSeparator6;
        private ToolStripTextBox bindingNavigatorPositionItem2;
        private ToolStripSeparator bindingNavigatorSeparator7;
        private ToolStripButton bindingNavigatorMoveNextItem2;
        private ToolStripButton bindingNavigatorMoveLastItem2;
        private ToolStripSeparator bindingNavigatorSeparator8;
        private BindingSource bsQueclink;
        private DataGridView dgQueclink;
        private DataGridViewTextBoxColumn colId3;
        private DataGridViewTextBoxColumn colCmdName3;
        private DataGridViewTextBoxColumn colCmdText3;
        private ToolStripButton btnSaveQueclink;
        private Udpport udpAppl;
        private Udpport udpMobile;
        private ToolStripMenuItem modulosToolStripMenuItem;
        private Udpport udpGV100;
        private Udpport udpTT8850;
        private Udpport udpGV500;
        private Udpport udpGV200;
        private Udpport udpGL200;
        private dsMain dsMain1;
        private DataGridViewTextBoxColumn colCod;
        private DataGridViewTextBoxColumn colDescripcion;
        private DataGridViewTextBoxColumn colComando;
        private DataGridViewTextBoxColumn colCod2;
        private DataGridViewTextBoxColumn colDescripcion2;
        private DataGridViewTextBoxColumn colComando2;
        private DataGridViewTextBoxColumn colCod3;
        private DataGridViewTextBoxColumn colDescripcion3;
        private DataGridViewTextBoxColumn colComando3;
        private Udpport udpARXX;
        private TabPage tabPage5;
        private BindingNavigator bnOIGO;
        private ToolStripButton bindingNavigatorAddNewItem3;
        private ToolStripLabel bindingNavigatorCountItem3;
        private ToolStripButton bindingNavigatorDeleteItem3;
        private ToolStripButton bindingNavigatorMoveFirstItem3;
        private ToolStripButton bindingNavigatorMovePreviousItem3;
        private ToolStripSeparator bindingNavigatorSeparator9;
        private ToolStripTextBox bindingNavigatorPositionItem3;
        private ToolStripSeparator bindingNavigatorSeparator10;
        private ToolStripButton bindingNavigatorMoveNextItem3;
        private ToolStripButton bindingNavigatorMoveLastItem3;
        private ToolStripSeparator bindingNavigatorSeparator11;
        private ToolStripButton btnSaveOigo;
        private DataGridView dgOigo;
        private BindingSource bsOIGO;
        private DataGridViewTextBoxColumn colCod4;
        private DataGridViewTextBoxColumn colDescripcion4;
        private DataGridViewTextBoxColumn colComando4;
        private Udpport udpGV300;
        private ToolStripMenuItem skyPatrolToolStripMenuItem;
        private ToolStripMenuItem tT8850ToolStripMenuItem;
        private ToolStripMenuItem sP4603ToolStripMenuItem;
        private ToolStripMenuItem quecLinkToolStripMenuItem;
        private ToolStripMenuItem oIGOToolStripMenuItem;
        private ToolStripMenuItem primeToolStripMenuItem;
        private ToolStripMenuItem gV100ToolStripMenuItem1;
        private ToolStripMenuItem gV200ToolStripMenuItem1;
        private ToolStripMenuItem gV300ToolStripMenuItem1;
        private ToolStripMenuItem gV500ToolStripMenuItem1;
        private ToolStripMenuItem gL200ToolStripMenuItem1;
        private ToolStripMenuItem aRXXToolStripMenuItem;
        private ToolStripMenuItem aTPLUSToolStripMenuItem;
        private Udpport udpSP4603;
        private Udpport udpATPlus;
        private ToolStripMenuItem sT7200ToolStripMenuItem;
        private Udpport udpST7200;
        private ToolStripMenuItem ruptelaToolStripMenuItem;
        private ToolStripMenuItem eco4LightToolStripMenuItem;
        private Udpport udpECO4;
        private ToolStripMenuItem cobanToolStripMenuItem;
        private ToolStripMenuItem cB303FToolStripMenuItem;
        private Udpport udpCB303F;
        private IContainer components = null;

        public frmMain()
        {
            myUnitHashtable = new Hashtable();
            InitializeComponent();
        }

        private void LoadSettings()
        {
            
            // Assigning a NumericUpDown value throws ArgumentOutOfRangeException if a stored
            // setting lies outside the control's Minimum and Maximum, which stops LoadSettings
            // before the connection string is built.
            txtAppIP.Text = Properties.Settings.Default.APPIP;
            nudInPort.Value = Convert.ToInt32(Properties.Settings.Default.INPORT);
            nudAppLocalPort.Value = Convert.ToInt32(Properties.Settings.Default.APPLOCALPORT);
            nudAppRemotePort.Value = Convert.ToInt32(Properties.Settings.Default.APPREMOTEPORT);
            nudNoOfMessages.Value = Convert.ToInt32(Properties.Settings.Default.NMESSAGES);
            // Uses SQL Server authentication with the user and password from settings, plus an
            // application name that labels these sessions on the server. The database settings are
            // only read here and are never written by SaveSettings.
            strConn = "Data Source=" + Properties.Settings.Default.DBServer + 
                ";Initial Catalog=" + Properties.Settings.Default.DBName + 
                ";User ID=" + Properties.Settings.Default.DBUser + 
                ";Password=" + Properties.Settings.Default.DBPassword +
                ";Application Name = AlterioUDPMsgTransfer";
            txtCmdText.Text = "";
            txtCmdName.Text = "";
            // Runs last because it needs the strConn just built, so the label reflects the current
            // settings.
            VerifySqlConn();
        }

        /// <summary>
        /// Persists only the five values the form edits; per-device ports, their enable flags and
        /// the database settings stay as they are.
        /// </summary>
        private void SaveSettings()
        {
            Properties.Settings.Default.APPIP = txtAppIP.Text;
            Properties.Settings.Default.INPORT = Convert.ToInt32(nudInPort.Value);
            Properties.Settings.Default.APPLOCALPORT = Convert.ToInt32(nudAppLocalPort.Value);
            Properties.Settings.Default.APPREMOTEPORT = Convert.ToInt32(nudAppRemotePort.Value);
            Properties.Settings.Default.NMESSAGES = Convert.ToInt32(nudNoOfMessages.Value);
            Properties.Settings.Default.Save();
        }

        private void VerifySqlConn()
        {
            // A new connection replaces the shared one on every call, whether or not the test
            // succeeds. On success it is left closed and each database method opens it when
            // needed. On failure the label turns red and later database calls retry the open on
            // this same object.
            connection = new SqlConnection(strConn);
            try
            {
                connection.Open();
                lblVerifyConn.Text = "CONECTADO CORRECTAMENTE";
                lblVerifyConn.ForeColor = Color.Green;
                connection.Close();
            }
            catch (Exception)
            {
                lblVerifyConn.Text = "CONEXION FALLIDA";
                lblVerifyConn.ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// Sockets are activated in order inside one try. If one throws, for example because its
        /// port is already bound, the error is listed and every socket is closed again, so the
        /// service stays stopped as a whole and settings are not saved.
        /// </summary>
        private void StartService()
        {
            try
            {
                // The application socket is the only one given a remote host. Its ports, like the
                // mobile port, come from the form, so they match what SaveSettings later stores.
                udpAppl.RemoteHost = txtAppIP.Text;
                udpAppl.LocalPort = Convert.ToInt32(nudAppLocalPort.Value);
                udpAppl.RemotePort = Convert.ToInt32(nudAppRemotePort.Value);
                udpAppl.Active = true;

                udpMobile.LocalPort = Convert.ToInt32(nudInPort.Value);
                udpMobile.Active = true;


                // Each device socket takes its port from settings and becomes active only when its
                // flag is true, so a disabled device type never binds its port. A bad port value
                // throws and sends control to the catch below.
                udpGV500.LocalPort = Convert.ToInt32(Properties.Settings.Default.GV500);
                udpGV500.Active = Properties.Settings.Default.bGV500;

                udpGV300.LocalPort = Convert.ToInt32(Properties.Settings.Default.GV300);
                udpGV300.Active = Properties.Settings.Default.bGV300;

                udpGV200.LocalPort = Convert.ToInt32(Properties.Settings.Default.GV200);
                udpGV200.Active = Properties.Settings.Default.bGV200;

                udpGV100.LocalPort = Convert.ToInt32(Properties.Settings.Default.GV100);
                udpGV100.Active = Properties.Settings.Default.bGV100;

                udpGL200.LocalPort = Convert.ToInt32(Properties.Settings.Default.GL200);
                udpGL200.Active = Properties.Settings.Default.bGL200;

                udpTT8850.LocalPort = Convert.ToInt32(Properties.Settings.Default.TT8850);
                udpTT8850.Active = Properties.Settings.Default.bTT8850;

                udpARXX.LocalPort = Convert.ToInt32(Properties.Settings.Default.ARXX);
                udpARXX.Active = Properties.Settings.Default.bARXX;

                udpATPlus.LocalPort = Convert.ToInt32(Properties.Settings.Default.ATPlus);
                udpATPlus.Active = Properties.Settings.Default.bATPlus;

                udpSP4603.LocalPort = Convert.ToInt32(Properties.Settings.Default.SP4603);
                udpSP4603.Active = Properties.Settings.Default.bSP4603;

                udpST7200.LocalPort = Convert.ToInt32(Properties.Settings.Default.ST7200);
                udpST7200.Active = Properties.Settings.Default.bST7200;

                udpECO4.LocalPort = Convert.ToInt32(Properties.Settings.Default.ECO4);
                udpECO4.Active = Properties.Settings.Default.bEco4;


                udpCB303F.LocalPort = Convert.ToInt32(Properties.Settings.Default.CB303F);
                udpCB303F.Active = Properties.Settings.Default.bCB303F;

                // Reached only if every activation above succeeded, so the buttons and status
                // never show a half-started service.
                btnStart.Enabled = false;
                btnStop.Enabled = true;
                status = 1;
            
                SaveSettings();
                // Runs again after the start, creating a fresh closed connection and refreshing
                // the label.
                VerifySqlConn();
            }
            catch (Exception ex)
            {
                status = 0;
                StopService();
                // SetFlow lists the message only while chkShowIncomming is checked. With it
                // cleared, a failed start shows nothing but an enabled Start button.
                SetFlow("ERROR: " + ex.Message);
            }
        }

        private void StopService()
        {
            // Deactivates all fourteen sockets, including ones whose flag left them inactive. It
            // also serves as the rollback path of a failed StartService.
            status = 0;
            udpAppl.Active = false;
            udpMobile.Active = false;
            udpGV100.Active = false;
            udpGV200.Active = false;
            udpGV300.Active = false;
            udpGL200.Active = false;
            udpGV500.Active = false;
            udpTT8850.Active = false;
            udpARXX.Active = false;
            udpATPlus.Active = false;
            udpSP4603.Active = false;
            udpST7200.Active = false;
            udpECO4.Active = false;
            udpCB303F.Active = false;
            btnStart.Enabled = true;
            btnStop.Enabled = false;
        }

        private void SetFlow(string msgText)
        {
            try
            {
                // Off the UI thread, the else branch re-enters this method through Invoke, which
                // blocks the caller until the UI thread has added the line. Every exception on
                // either path is swallowed, so a bad message is silently dropped.
                if (!listBox1.InvokeRequired)
                {
                    try
                    {
                        if (chkShowIncomming.Checked)
                        {
                            // Items are inserted at index 0, so removing index N drops the oldest
                            // entry past the cap. Only one item goes per call, so with N = 5 the
                            // list settles at 6 entries (6 > 5, remove one, insert one). Lowering
                            // N later does not shrink the list, since each call still removes one
                            // and adds one. With N = 0 the previous newest line is removed and
                            // only the new one remains.
                            if (listBox1.Items.Count > 0 && listBox1.Items.Count > nudNoOfMessages.Value)
                            {
                                listBox1.Items.RemoveAt(Convert.ToInt32(nudNoOfMessages.Value));
                            }
                            // Cleaning runs in this order: NUL and STX are removed, a padded GPRMC
                            // marker becomes " $GPRMC", EOT is removed and the ends trimmed. Then
                            // RemoveSpecialCharacters drops everything outside its allowed set,
                            // including CR and LF. Only the displayed text changes; the caller's
                            // string is untouched.
                            msgText = msgText.Replace("\0", "");
                            msgText = msgText.Replace("\u0002", "");
                            msgText = msgText.Replace("      0     0 GPRMC", " $GPRMC");
                            msgText = msgText.Replace("\u0004", "").Trim();
                            msgText = RemoveSpecialCharacters(msgText);
                            // Runs after filtering, so its pattern must match text that has
                            // already lost its control characters.
                            msgText = msgText.Replace("MO         10", "MO       2 ");


                            // The timestamp uses a two-digit year and a 12-hour clock, with the
                            // AM/PM designator taken from the current culture.
                            listBox1.Items.Insert(0, DateTime.Now.ToString("yy/MM/dd hh:mm:ss tt") + ": " + msgText);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    AddToFlowSave d = SetFlow;
                    Invoke(d, new object[] { msgText });
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Keeps only ASCII digits and letters plus '.', ' ', '$' and ','; accented letters, '*',
        /// ':', '-', CR and LF are dropped. For example "$GPRMC,1.0*4A\r\n" becomes "$GPRMC,1.04A".
        /// A null argument throws NullReferenceException from the foreach.
        /// </summary>
        public static string RemoveSpecialCharacters(string str)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in str)
            {
                if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '.' || c == ' ' || c == '$' || c==',')
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Returns the token just before "$GP", past the one or more spaces that separate them. In
        /// "AB 1234 $GP..." the "$" is at 8, the search back from 6 finds the space at 2, and
        /// Substring(3, 4) gives "1234"; "AB 1234  $GP..." gives the same. It returns an empty
        /// string when "$GP" is absent, when it sits at position 2 or earlier, or when any
        /// exception occurs.
        /// </summary>
        private string GetUnitID(string msgText)
        {
            string aux;
            try
            {
                int index = msgText.IndexOf("$GP", StringComparison.Ordinal);
                if (index <= 2)
                {
                    aux = "";
                }
                else
                {
                    while (msgText[index - 2] == ' ') index--;
                    int index2 = msgText.LastIndexOf(" ", index - 2, StringComparison.Ordinal);
                    aux = msgText.Substring(index2 + 1, (index - index2 - 2));
                }
            }
            catch (Exception)
            {
                aux = "";
            }
            return aux;
        }

        /// <summary>
        /// Pads a unit id on the left so the padding and id fill 22 characters. Each length from 1
        /// to 16 gets 22 minus that length in spaces, so 16 gets 6 and 4 gets 18. An empty id or
        /// one longer than 16 gets no padding, which shifts every field after it, and a null id
        /// throws.
        /// </summary>
        private static string Espacios(string strId)
        {
            string strSpaces = "";
            switch (strId.Length)
            {
                case 16:
                    strSpaces = "      ";
                    break;
                case 15:
                    strSpaces = "       ";
                    break;
                case 14:
                    strSpaces = "        ";
                    break;
                case 13:
                    strSpaces = "         ";
                    break;
                case 12:
                    strSpaces = "          ";
                    break;
                case 11:
                    strSpaces = "           ";
                    break;
                case 10:
                    strSpaces = "            ";
                    break;
                case 9:
                    strSpaces = "             ";
                    break;
                case 8:
                    strSpaces = "              ";
                    break;
                case 7:
                    strSpaces = "               ";
                    break;
                case 6:
                    strSpaces = "                ";
                    break;
                case 5:
                    strSpaces = "                 ";
                    break;
                case 4:
                    strSpaces = "                  ";
                    break;
                case 3:
                    strSpaces = "                   ";
                    break;
                case 2:
                    strSpaces = "                    ";
                    break;
                case 1:
                    strSpaces = "                     ";
                    break;
            }
            return strSpaces;
        }
        
        private void frmMain_Load(object sender, EventArgs e)
        {
            tabControl1.TabIndex = 0;

            // The paths are relative, so they resolve against the process's working directory. A
            // missing or malformed file throws here, before settings load or sockets open.
            dsMain1.dtTT8750.ReadXml("TT8750.xml");
            dsMain1.dtTTPlus.ReadXml("TTPlus.xml");
            dsMain1.dtQueclink.ReadXml("Queclink.xml");
            dsMain1.dtOIGO.ReadXml("OIGO.xml");

            // Columns are looked up by name, so renaming one in the designer makes the indexer
            // return null and the Visible assignment throw.
            dgTT8750.Columns["colCod"].Visible = false;
            dgPlus.Columns["colCod2"].Visible = false;
            dgQueclink.Columns["colCod3"].Visible = false;
            dgOigo.Columns["colCod4"].Visible = false;

            // LoadSettings must run first, because StartService reads the port and host controls
            // it fills and saves them back.
            LoadSettings();
            StartService();

        }

        /// <summary>
        /// pos must lie between 0 and s.Length - 1, or Substring throws
        /// ArgumentOutOfRangeException; replaceCharAt("abc", 1, 'X') returns "aXc".
        /// </summary>
        public static string replaceCharAt(string s, int pos, char c)
        {
            return s.Substring(0,pos) + c + s.Substring(pos+1);
        }

        /// <summary>
        /// Needs VerifySqlConn to have created the shared connection. The VarChar parameters have
        /// no declared size, so ADO.NET sizes each from its value. If ExecuteNonQuery throws, Close
        /// is skipped and the connection stays open, and the next caller's state check then reuses
        /// it.
        /// </summary>
        protected void SaveTT8850Log(int VehId, string Trama1, string Trama2)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "sp_SaveTT8850Log";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlParameter("@nVehId", SqlDbType.Int));
            cmd.Parameters.Add(new SqlParameter("@strTramaPura", SqlDbType.VarChar));
            cmd.Parameters.Add(new SqlParameter("@strTramaConvertida", SqlDbType.VarChar));
            cmd.Parameters["@nVehId"].Value = VehId;
            cmd.Parameters["@strTramaPura"].Value = Trama1;
            cmd.Parameters["@strTramaConvertida"].Value = Trama2;
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }
            cmd.Connection = connection;
            cmd.ExecuteNonQuery();
            connection.Close();
        }

        public static string TT8850(string strTrama)
        {
            char[] separators = new[] {' ',','};
            string strSpaces = "";
            // Splitting on both space and comma means field numbers count tokens across the whole
            // message, so a space inside a field shifts every index after it.
            string[] strData = strTrama.Split(separators);

            // Messages whose fourth token does not start with GT skip conversion and come back
            // unchanged. A fourth token shorter than two characters makes Substring throw.
            if (strData[3].Substring(0, 2).ToString() == "GT")
            {
                strSpaces = Espacios(strData[6].ToString());
                char North, West;
                // North holds 'N' or 'S' and West holds 'E' or 'W', taken from the sign of fields
                // 15 and 14. The field is then made positive so the degree split below sees no
                // minus sign.
                if (Convert.ToDouble(strData[15].ToString()) < 0)
                {
                    North = 'S';
                    strData[15] =
                        Convert.ToString(Convert.ToDouble(strData[15].ToString())*-1);
                }
                else
                {
                    North = 'N';
                }
                if (Convert.ToDouble(strData[14].ToString()) < 0)
                {
                    West = 'W';
                    strData[14] =
                        Convert.ToString(Convert.ToDouble(strData[14].ToString())*-1);
                }
                else
                {
                    West = 'E';
                }

                char[] separators2 = new[] {'.'};
                // Decimal degrees become degrees and minutes: the fraction is multiplied by 60 and
                // appended to the whole degrees. Latitude -12.5 gives S and 0.5 * 60 = 30.0, so
                // "1230.0". For 12.1 the minutes are 6.0, under 10, so a zero is inserted to give
                // "1206.0". A value with no decimal point has no second part, and indexing it
                // throws.
                string[] Latitude =
                    strData[15].Split(separators2, StringSplitOptions.RemoveEmptyEntries);
                string[] Longitude =
                    strData[14].Split(separators2, StringSplitOptions.RemoveEmptyEntries);
                Latitude[1] = "." + Latitude[1].ToString();
                Latitude[1] = Convert.ToString(Convert.ToDecimal(Latitude[1].ToString())*60);
                if (Convert.ToDecimal(Latitude[1].ToString()) > 10)
                {
                    strData[15] = Latitude[0] + Latitude[1];
                }
                else
                {
                    strData[15] = Latitude[0] + "0" + Latitude[1];
                }

                // A leading zero is always added to longitude: -77.05 gives W and 0.05 * 60 =
                // 3.00, which is under 10, so the result is "07703.00".
                Longitude[1] = "." + Longitude[1].ToString();
                Longitude[1] = Convert.ToString(Convert.ToDecimal(Longitude[1].ToString())*60);
                if (Convert.ToDecimal(Longitude[1].ToString()) > 10)
                {
                    strData[14] = "0" + Longitude[0] + Longitude[1];
                }
                else
                {
                    strData[14] = "0" + Longitude[0] + "0" + Longitude[1];
                }

                //Convert Km/h To Knts;
                double dSpeed = Convert.ToDouble(strData[11].ToString());
                // The factor 0.5399 converts km/h to knots, and Convert.ToInt32 rounds to the
                // nearest whole number, with halves going to even: 100 km/h gives 53.99 and then
                // 54.
                dSpeed = dSpeed * 0.5399;
                strData[11] = Convert.ToInt32(dSpeed).ToString();

                // Every GT case builds the same frame and differs only in the code right-aligned
                // after the header: 2 for GTFRI and GTINF, 4 for GTSOS, and 16 or 17 for GTSTT.
                // The two-digit codes carry one fewer leading space, so every prefix has the same
                // width. Any other GT type leaves strTrama as received, even though the
                // coordinates were already converted.
                switch (strData[3].ToString())
                {
                    case "GTFRI":
                        // Characters 8 onward of field 22 fill the RMC time slot, and characters
                        // 6, 4 and 2 fill the date slot in day, month, year order. Speed and field
                        // 12 fill the speed and course slots, the E/W letter also follows the 0.0
                        // variation, and the first two characters of field 23 go after the '*'.
                        // The unit id sits between a space and " $GPRMC", which is where GetUnitID
                        // looks for it.
                        strTrama = "\0\x0004\x0002\0         2" + strSpaces + strData[6] + " $GPRMC," +
                                   strData[22].Substring(8).ToString() + ".00,A," + strData[15]
                                   + "," + North.ToString() + "," + strData[14] + "," + West.ToString() + "," +
                                   strData[11] + "," + strData[12] + "," + strData[22].Substring(6, 2).ToString() +
                                   strData[22].Substring(4, 2).ToString() + strData[22].Substring(2, 2)
                                   + ",0.0," + West.ToString() + ",A*" + strData[23].Substring(0, 2).ToString() +
                                   "\r\n    0\0";
                        break;
                    case "GTINF":
                        strTrama = "\0\x0004\x0002\0         2" + strSpaces + strData[6] + " $GPRMC," +
                                   strData[22].Substring(8).ToString() + ".00,A," + strData[15]
                                   + "," + North.ToString() + "," + strData[14] + "," + West.ToString() + "," +
                                   strData[11] + "," + strData[12] + "," + strData[22].Substring(6, 2).ToString() +
                                   strData[22].Substring(4, 2).ToString() + strData[22].Substring(2, 2)
                                   + ",0.0," + West.ToString() + ",A*" + strData[23].Substring(0, 2).ToString() +
                                   "\r\n    0\0";
                        break;
                    case "GTSOS":
                        strTrama = "\0\x0004\x0002\0         4" + strSpaces + strData[6] + " $GPRMC," +
                                   strData[22].Substring(8).ToString() + ".00,A," + strData[15]
                                   + "," + North.ToString() + "," + strData[14] + "," + West.ToString() + "," +
                                   strData[11] + "," + strData[12] + "," + strData[22].Substring(6, 2).ToString() +
                                   strData[22].Substring(4, 2).ToString() + strData[22].Substring(2, 2)
                                   + ",0.0," + West.ToString() + ",A*" + strData[23].Substring(0, 2).ToString() +
                                   "\r\n    0\0";
                        break;
                    case "GTSTT":
                        // Field 8 equal to "21" or "41" selects code 16; any other value selects
                        // code 17.
                        if (strData[8].ToString() == "21" || strData[8].ToString() == "41")
                        {
                            strTrama = "\0\x0004\x0002\0        16" + strSpaces + strData[6] + " $GPRMC," +
                                       strData[22].Substring(8).ToString() + ".00,A," + strData[15]
                                       + "," + North.ToString() + "," + strData[14] + "," + West.ToString() + "," +
                                       strData[11] + "," + strData[12] + "," + strData[22].Substring(6, 2).ToString() +
                                       strData[22].Substring(4, 2).ToString() + strData[22].Substring(2, 2)
                                       + ",0.0," + West.ToString() + ",A*" + strData[23].Substring(0, 2).ToString() +
                                       "\r\n    0\0";
                        }
                        else
                        {
                            strTrama = "\0\x0004\x0002\0        17" + strSpaces + strData[6] + " $GPRMC," +
                                       strData[22].Substring(8).ToString() + ".00,A," + strData[15]
                                       + "," + North.ToString() + "," + strData[14] + "," + West.ToString() + "," +
                                       strData[11] + "," + strData[12] + "," + strData[22].Substring(6, 2).ToString() +
                                       strData[22].Substring(4, 2).ToString() + strData[22].Substring(2, 2)
                                       + ",0.0," + West.ToString() + ",A*" + strData[23].Substring(0, 2).ToString() +
                                       "\r\n    0\0";
                        }
                        break;
                }
            }
            // These lines run for every message, converted or not. A frame with fewer than 22
            // tokens, or a non-numeric field 6 or 21, throws here even after a successful
            // conversion.
            nVehUnit = Convert.ToInt32(strData[6].ToString());
            nBattery = Convert.ToDecimal(strData[21].ToString());
            return strTrama;
        }

        public static string Enfora(string strTrama)
        {
            char[] separators = new[] { ',' };
            string[] strData = strTrama.Split(separators);

            // Field 9 alone, empty or not, becomes the local date six hours ahead in ddMMyy. A
            // message with fewer than 10 fields throws IndexOutOfRangeException.
            strData[9] = DateTime.Now.AddHours(6).ToString("ddMMyy");
            // Rejoining with commas keeps every other field, including empty ones, exactly as it
            // was split.
            strTrama = string.Join(",", strData);
            return strTrama;
        }

        /// <summary>
        /// Uses the shared connection in the same way as SaveTT8850Log. The static nVehUnit and
        /// nFuel are reset only if the update succeeds, because an exception skips those lines.
        /// </summary>
        protected void UpdateFuelLevel(int VehId, decimal Fuel)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "sp_UpdateFuelLevel";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add(new SqlParameter("@nVehId", SqlDbType.Int));
            cmd.Parameters.Add(new SqlParameter("@nFuelLevel", SqlDbType.Decimal));
            cmd.Parameters["@nVehId"].Value = VehId;
            cmd.Parameters["@nFuelLevel"].Value = Fuel;
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }
            cmd.Connection = connection;
            cmd.ExecuteNonQuery();
            connection.Close();

            nVehUnit = 0;
            nFuel = 0;
        }

        public static string GetLastMileage(int VehId)
        {
            SqlCommand cmd = new SqlCommand();
            // The value is matched against VehType.UnitNumber, and the subquery turns it into a
            // VehID; if more than one VehType row has that unit number, SQL Server raises an
            // error. Rows with 999 coordinates or zero mileage are skipped, and the newest row by
            // PCTime wins.
            cmd.CommandText = "SELECT Top 1 Mileage FROM dbo.VehicleUpdates Where VehID = (SELECT VehID FROM dbo.VehType Where UnitNumber = @nUnitNumber) and (Latitude<>999 and Longitude<>999) and Mileage<>0 Order By PCTime Desc";
            cmd.CommandType = CommandType.Text;
            cmd.Parameters.Add(new SqlParameter("@nUnitNumber", SqlDbType.Int));
            cmd.Parameters["@nUnitNumber"].Value = VehId;
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }
            cmd.Connection = connection;
            object result = cmd.ExecuteScalar();
            connection.Close();
            // ExecuteScalar returns null when no row matches, which gives a mileage of 0. A NULL
            // Mileage comes back as DBNull and yields an empty string.
            return (result ?? 0).ToString();
        }
   }
}
