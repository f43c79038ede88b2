/*
 * Reads one vehicle unit's latest latitude, longitude and mileage from a SQL Server database and
 * shows them in three text boxes. Form1_Load creates the shared static connection from application
 * settings, and ReturnLastCoords opens it when needed and closes it after reading, so the load
 * handler must run before any click.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace TalmeLio
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Holds one result row; every field defaults to 0.
        /// </summary>
        internal struct LastCoords
        {
            public double Longitude;
            public double Latitude;
            public double Mileage;
        }

        private static System.Data.SqlClient.SqlConnection connection;
        private static String strConn;

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The VehId argument is matched against UnitNumber in VehType, not against VehID directly.
        /// Any exception yields all zeros.
        /// </summary>
        private static LastCoords ReturnLastCoords(Int32 VehId)
        {
            LastCoords ret = new LastCoords();
            try
            { 
                // Top 1 with Order By PCTime Desc picks the newest update. Rows with a latitude or
                // longitude of 999, or with zero mileage, are skipped.
                string strSQL = "SELECT Top 1 Latitude, Longitude, Mileage FROM dbo.VehicleUpdates " +
                                "Where VehID = (SELECT VehID FROM dbo.VehType Where UnitNumber = @UnitNumber) " + 
                                "and (Latitude<>999 and Longitude<>999) and Mileage<>0 Order By PCTime Desc";
                if (connection.State != System.Data.ConnectionState.Open) { connection.Open(); }
                System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand(strSQL, connection);
                command.Parameters.AddWithValue("@UnitNumber", VehId);

                System.Data.SqlClient.SqlDataReader readerr = command.ExecuteReader();

                // Top 1 returns at most one row, so this loop runs zero or one time. With no row,
                // ret keeps its zeros.
                while (readerr.Read())
                {
                    ret.Latitude = Convert.ToDouble(readerr.GetValue(0).ToString());
                    ret.Longitude = Convert.ToDouble(readerr.GetValue(1).ToString());
                    ret.Mileage = Convert.ToDouble(readerr.GetValue(2).ToString());
                }
                readerr.Close();
                command.Dispose();
                connection.Close();
            }
            catch (Exception)
            {
                ret.Latitude = 0;
                ret.Longitude = 0;
                ret.Mileage = 0;
            }
            return ret;
        }

        private void btnLatitude_Click(object sender, EventArgs e)
        {
            // The unit number is fixed, so every click queries the same vehicle.
            LastCoords coords = ReturnLastCoords(86489303);

            txtLatitude.Text = coords.Latitude.ToString();
            txtLongitude.Text = coords.Longitude.ToString();
            txtMilleage.Text = coords.Mileage.ToString();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            strConn = "Data Source=" + TalmeLio.Properties.Settings.Default.DBServer.ToString() + ";Initial Catalog=" + TalmeLio.Properties.Settings.Default.DBName.ToString() + ";User ID=" + TalmeLio.Properties.Settings.Default.DBUser.ToString() + ";Password=" +
                TalmeLio.Properties.Settings.Default.DBPassword.ToString();
            connection = new System.Data.SqlClient.SqlConnection(strConn);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
