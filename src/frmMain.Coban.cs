/*
 * Converts comma, colon or semicolon separated position frames from UDP trackers into a
 * fixed-layout $GPRMC text line and relays them. COBAN_303F parses a frame, updates the shared
 * static fields nVehImei, bCobanHeartBeat, bFuelActive and nFuel, and returns the rewritten text.
 * udpCB303F_OnDataIn reads those fields right after the call, so the conversion must run before
 * they are checked. The three UDP handlers log each result with SetFlow, record the sender with
 * AddUnitToCollection when an ID is found, and pass the text to udpAppl only while status is
 * non-zero.
 */
using System;
using System.Windows.Forms;
using LastCoords = TalmeLio.Form1.LastCoords;


namespace TalmeLio
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Returns the input unchanged when it splits into 14 or fewer fields; such frames only set
        /// bCobanHeartBeat from the bCB303FHeartBeat setting. Longer frames are rebuilt, and any
        /// parse failure throws to the caller.
        /// </summary>
        public static string COBAN_303F(string strTrama)
        {
            string strReturn = strTrama;
            char[] separator = new char[] { ',', ':', ';' };
            string strDirection = "";

            // Splitting on all three separators means the date, time and value fields are
            // addressed by fixed positions in datos.
            string[] datos = strTrama.Split(separator);
            if (datos.Length > 13)
            {
                // Only the last 8 characters of field 1 are kept, so an ID ending in "89012345"
                // becomes 89012345, which fits in an int; a field shorter than 8 characters
                // throws.
                nVehImei = Convert.ToInt32(datos[1].Substring(datos[1].Length - 8, 8));
                // Calcula los espacios que hay que colocar antes del IMEI de las máquinas.
                strDirection = Espacios(nVehImei.ToString());
                // Reordena los datos
                string dLat, dLon;
                char cCardinalLatitude, cCardinalLongitude;
                string strDate, strTime;
                double dLatitude = 0, dLongitude = 0;
                double dDistance = 0, dMileage = 0;
                double dSpeed = 0;
                int nPosicion = 0;
                double dSpeedMph;
                int nGeneratePosition;
                string str1;
                string str2;

                dLat = datos[8];
                cCardinalLatitude = Convert.ToChar(datos[9]);
                dLon = datos[10];
                cCardinalLongitude = Convert.ToChar(datos[11]);
                // Negative coordinates are made positive here; the hemisphere characters from
                // fields 9 and 11 are passed along unchanged in the output.
                if (Convert.ToDouble(dLat) < 0)
                {
                    dLat = Convert.ToString(Convert.ToDouble(dLat) * -1);
                }
                if (Convert.ToDouble(dLon) < 0)
                {
                    dLon = Convert.ToString(Convert.ToDouble(dLon) * -1);
                }
                strDate = datos[3];
                // The stored mileage plus the distance from the last stored point gives the
                // running total, rounded to an int for the output's trailing number.
                LastCoords currentCoordsEGTS = ReturnLastCoords(nVehImei);

                dLatitude = Convert.ToDouble(NmeaToDecimalLatitude(dLat, cCardinalLatitude));
                dLongitude = Convert.ToDouble(NmeaToDecimalLongitude(dLon, cCardinalLongitude));
                dMileage = currentCoordsEGTS.Mileage;
                dDistance = CalculateDistance(currentCoordsEGTS.Latitude, currentCoordsEGTS.Longitude, dLatitude, dLongitude, 'M');
                dMileage += dDistance;
                nPosicion = Convert.ToInt32(dMileage);

                // Field 12 is divided by 1.852, the km/h to knots factor, so 37.04 becomes 20.
                dSpeed = Convert.ToDouble(datos[12].ToString());
                dSpeed = dSpeed / 1.852;
                datos[12] = Convert.ToInt32(dSpeed).ToString();
                dSpeedMph = Convert.ToDouble(datos[13].ToString());
                datos[13] = Convert.ToInt32(dSpeedMph).ToString();
                // str2 is random on every call, so two identical input frames give different
                // output text.
                nGeneratePosition = RandomNumber(11, 99);
                str1 = RandomString(1);
                str2 = str1 + "*" + nGeneratePosition.ToString();

                //030817
                strDate = datos[3].Substring(4, 2).ToString() + datos[3].Substring(2, 2).ToString() + datos[3].Substring(0, 2).ToString();
                strTime = datos[3].Substring(6).ToString();

                dSpeed = Math.Round(dSpeed, 1);

                bCobanHeartBeat = false;
                // Fuel is read only when there are more than 18 fields; "45%" gives 45.
                // bFuelActive stays true until the handler clears it.
                if (datos.Length > 17)
                {
                    bFuelActive = true;
                    nFuel = Convert.ToDecimal(datos[17].ToString().Replace("%", "").ToString());
                }

                // Every case builds the same sentence; only the fixed code placed after the
                // leading control characters differs, and any event text not listed here falls
                // into default.
                switch (datos[2].ToString())
                {
                    case "help me":
                        {
                            // A "0" is appended to the positive NMEA latitude and longitude text,
                            // and the value of nPosicion ends the line after a line break.
                            strReturn = "\0" + "\x0004" + "\x0002" + "\0         4" + strDirection + nVehImei.ToString() + " $GPRMC,"
                                + strTime + ".00,A," + dLat + "0,"
                                + cCardinalLatitude.ToString() + "," + dLon + "0," + cCardinalLongitude.ToString() + ","
                                + Convert.ToInt32(dSpeed).ToString() + "," + Convert.ToInt32(dSpeedMph).ToString() + "," + strDate + ",0.0," + cCardinalLongitude + "," + str2 + "\r\n    " + nPosicion + "\0";
                            break;
                        }
                    case "acc on":
                        {
                            strReturn = "\0" + "\x0004" + "\x0002" + "\0        20" + strDirection + nVehImei.ToString() + " $GPRMC,"
                                + strTime + ".00,A," + dLat + "0,"
                                + cCardinalLatitude.ToString() + "," + dLon + "0," + cCardinalLongitude.ToString() + ","
                                + Convert.ToInt32(dSpeed).ToString() + "," + Convert.ToInt32(dSpeedMph).ToString() + "," + strDate + ",0.0," + cCardinalLongitude + "," + str2 + "\r\n    " + nPosicion + "\0";

                            break;
                        }
                    case "acc off":
                        {
                            strReturn = "\0" + "\x0004" + "\x0002" + "\0        21" + strDirection + nVehImei.ToString() + " $GPRMC,"
                                + strTime + ".00,A," + dLat + "0,"
                                + cCardinalLatitude.ToString() + "," + dLon + "0," + cCardinalLongitude.ToString() + ","
                                + Convert.ToInt32(dSpeed).ToString() + "," + Convert.ToInt32(dSpeedMph).ToString() + "," + strDate + ",0.0," + cCardinalLongitude + "," + str2 + "\r\n    " + nPosicion + "\0";

                            break;
                        }
                    case "move":
                        {
                            strReturn = "\0" + "\x0004" + "\x0002" + "\0        17" + strDirection + nVehImei.ToString() + " $GPRMC,"
                                + strTime + ".00,A," + dLat + "0,"
                                + cCardinalLatitude.ToString() + "," + dLon + "0," + cCardinalLongitude.ToString() + ","
                                + Convert.ToInt32(dSpeed).ToString() + "," + Convert.ToInt32(dSpeedMph).ToString() + "," + strDate + ",0.0," + cCardinalLongitude + "," + str2 + "\r\n    " + nPosicion + "\0";

                            break;
                        }
                    default:
                        {
                            strReturn = "\0" + "\x0004" + "\x0002" + "\0         2" + strDirection + nVehImei.ToString() + " $GPRMC,"
                                + strTime + ".00,A," + dLat + "0,"
                                + cCardinalLatitude.ToString() + "," + dLon + "0," + cCardinalLongitude.ToString() + ","
                                + Convert.ToInt32(dSpeed).ToString() + "," + Convert.ToInt32(dSpeedMph).ToString() + "," + strDate + ",0.0," + cCardinalLongitude + "," + str2 + "\r\n    " + nPosicion + "\0";
                            break;
                        }
                }
            }
            else {
                if (Properties.Settings.Default.bCB303FHeartBeat)
                {
                    bCobanHeartBeat = true;
                }
                else {
                    bCobanHeartBeat = false;              
                }

            }

            return strReturn;

        }

        /// <summary>
        /// Heartbeat frames are neither logged nor forwarded; other frames are logged (with the
        /// fuel value when one was parsed), and forwarded only while status is non-zero.
        /// </summary>
        private void udpCB303F_OnDataIn(object sender, nsoftware.IPWorks.UdpportDataInEventArgs e)
        {
            string strMessage = e.Datagram;

            try {
                // If COBAN_303F throws, strMessage still holds the raw datagram, so the catch logs
                // the unconverted frame.
                strMessage = COBAN_303F(strMessage);

                string strIMEI = GetUnitID(strMessage);

                if (bCobanHeartBeat == false)
                {
                    if (bFuelActive == true)
                    {
                        // Clearing the flag before the update stops the same fuel value from being
                        // reported again with a later frame that has no fuel field.
                        bFuelActive = false;
                        SetFlow("Coban 303F: " + strMessage + " ,SEN010= " + nFuel);
                        UpdateFuelLevel(Convert.ToInt32(strIMEI), nFuel);
                    }
                    else
                    {
                        SetFlow("Coban 303F: " + strMessage);
                    }

                    if (status != 0)
                    {
                        // The unit is recorded with its source address and port only when
                        // GetUnitID finds an ID in the converted text.
                        if (strIMEI.CompareTo("") != 0)
                            AddUnitToCollection(strIMEI, e.SourceAddress, e.SourcePort);

                        udpAppl.DataToSend = strMessage;
                    }
                }
               
            } catch (Exception)
            {
                SetFlow("Coban 303F: " + strMessage);
            };

        }

        /// <summary>
        /// Same relay steps as the Coban handler, without heartbeat or fuel handling; every frame
        /// that converts without throwing is logged.
        /// </summary>
        private void GV200_OnDataIn(object sender, nsoftware.IPWorks.UdpportDataInEventArgs e)
        {
            string strMessage = e.Datagram;


            try {
                // Everything after this call runs on the converted text, including the unit ID
                // lookup.
                strMessage = Queclink_GV200(strMessage);
                string strIMEI = GetUnitID(strMessage);


                SetFlow("GV200: " + strMessage);
                if (status != 0)
                {
                    if (strIMEI.CompareTo("") != 0)
                        AddUnitToCollection(strIMEI, e.SourceAddress, e.SourcePort);

                    udpAppl.DataToSend = strMessage;
                }
            } catch (Exception) {
                SetFlow("GV200: " + strMessage);
            };

        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Same pattern as the GV200 handler, using the GL200 converter.
        /// </summary>
        private void udpGL200_OnDataIn(object sender, nsoftware.IPWorks.UdpportDataInEventArgs e)
        {
            string strMessage = e.Datagram;

            try {
                strMessage = Queclink_GL200(strMessage);

                string strIMEI = GetUnitID(strMessage);


                SetFlow("GL200: " + strMessage);
                if (status != 0)
                {
                    if (strIMEI.CompareTo("") != 0)
                        AddUnitToCollection(strIMEI, e.SourceAddress, e.SourcePort);

                    // Forwarding is only an assignment to DataToSend, so it happens once per
                    // datagram that converts.
                    udpAppl.DataToSend = strMessage;
                }
            } catch (Exception) {
                SetFlow("GL200: " + strMessage);
            };
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit dispose, not from a finalizer, and
            // before the base form cleans up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
