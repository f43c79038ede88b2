/*
 * Converts comma-separated tracking reports into a framed text record that wraps a $GPRMC
 * sentence, and handles the main form's UDP, menu, grid and button events. A datagram that reaches
 * udpMobile_OnDataIn is matched by its content to one converter. The unit's ID is then registered
 * with its source address and port, the result is logged through SetFlow, and when status is
 * non-zero it is forwarded through udpAppl. The converters also set static fields (nVehUnit,
 * nFuel, nTemp1, nTemp2, bFuelActive). The handler reads these right after the call and then
 * clears them, so each converter must run before the handler reads those fields. Outgoing commands
 * take the other direction: selecting a grid row fills the command text, and SendCommand expands
 * its tokens and sends it to the address and port last seen for the target unit.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Net;
using System.Timers;
using System.Data.SqlClient;
using nsoftware.IPWorks;

namespace TalmeLio
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Builds the framed $GPRMC record from one GV200 report. Field positions depend on the
        /// field count: with more than 21 fields, latitude and longitude sit at 12 and 11, the
        /// timestamp at 13, speed at 8 and mileage at 19; otherwise they sit at 10, 9, 11, 6 and
        /// 17. Report types that no case matches come back unchanged. A non-numeric field makes a
        /// Convert call throw, and the exception reaches the calling handler's catch.
        /// </summary>
        public static string Queclink_GV200(string strTrama)
        {
            string strTramaDec100;
            string[] aData;
            string[] aData1;
            string[] aData2;
            string strRmc1;
            string strRmc2;

            string strLat;
            string strLon;
            string strVehID;
            System.Int32 nMileage = 0;
            double nKph = 0;

            strTramaDec100 = strTrama;
            char[] aDelimit = { ',' };
            strVehID = "";

            // Empty entries are kept, so a blank field still takes up its slot and every later
            // index stays fixed.
            aData = strTramaDec100.Split(aDelimit);
            // Field 3 is the device identifier; the record carries both the Espacios result and
            // the raw field 3, in that order.
            strVehID = Espacios(aData[3].ToString());
            if (aData.Length > 21)
            { strLat = aData[12]; strLon = aData[11]; }
            else
            { strLat = aData[10]; strLon = aData[9]; }

            string strN;

            // The sign becomes the hemisphere letter and the value is made positive, so the later
            // split on '.' sees only digits; for example "-33.5" gives "S" and "33.5".
            if (System.Convert.ToDouble(strLat) < 0)
            {
                strN = "S";
                strLat = System.Convert.ToString(System.Convert.ToDouble(strLat) * (-1));
            }
            else
            {
                strN = "N";
            }

            string strW;

            if (System.Convert.ToDouble(strLon) < 0)
            {
                strW = "W";
                strLon = System.Convert.ToString(System.Convert.ToDouble(strLon) * (-1));
            }
            else
            {
                strW = "E";

            }

            // Converts decimal degrees into whole degrees followed by minutes, where minutes are
            // the fractional part times 60. A value with no decimal point gives no second element,
            // so indexing it throws.
            char[] aDelimitPoint = { '.' };
            aData1 = strLat.Split(aDelimitPoint, StringSplitOptions.RemoveEmptyEntries);
            aData2 = strLon.Split(aDelimitPoint, StringSplitOptions.RemoveEmptyEntries);

            aData1[1] = "." + aData1[1].ToString();
            // Worked example: "33.5" splits into "33" and "5", then ".5" times 60 gives 30.0, so
            // latitude becomes "3330.0".
            aData1[1] = Convert.ToString(Convert.ToDecimal(aData1[1].ToString()) * 60);

            // Minutes of 10 or less get an extra "0" so that two digits stand before the point;
            // for example 12.1 gives 6.0 and becomes "1206.0".
            if (Convert.ToDecimal(aData1[1].ToString()) > 10)
            {
                strLat = aData1[0] + aData1[1];
            }
            else
            {
                strLat = aData1[0] + "0" + aData1[1];
            }

            // Longitude follows the same steps but always gets a leading "0"; for example 70.25
            // gives 15.00 minutes and becomes "07015.00".
            aData2[1] = "." + aData2[1].ToString();
            aData2[1] = Convert.ToString(Convert.ToDecimal(aData2[1].ToString()) * 60);
            if (Convert.ToDecimal(aData2[1].ToString()) > 10)
            {
                strLon = "0" + aData2[0] + aData2[1];
            }
            else
            {
                strLon = "0" + aData2[0] + "0" + aData2[1];
            }

            // The same field-count test as above picks where the timestamp, mileage and speed
            // fields are read from.
            if (aData.Length > 21)
            {
                strRmc1 = aData[13];

                // Mileage is the field times 1000, converted to an integer; for example "123.4"
                // gives 123400.
                nKph = System.Convert.ToDouble(aData[19].ToString());
                nKph *= 1000;

                nMileage = System.Convert.ToInt32(nKph);

                // Speed is scaled by 0.5399 and rounded to an integer; Convert.ToInt32 rounds
                // halves to even. For example "100" gives 53.99, which is written back into the
                // field as "54".
                nKph = System.Convert.ToDouble(aData[8].ToString());
                nKph *= 0.5399;
                aData[8] = System.Convert.ToInt32(nKph).ToString();
            }
            else
            {
                strRmc1 = aData[11];

                // A GTSTT report in the short layout gets mileage 0 instead of reading field 17.
                if (aData[0].ToString() == "+RESP:GTSTT")
                    nKph = 0;
                else
                    nKph = System.Convert.ToDouble(aData[17].ToString());

                nKph *= 1000;

                nMileage = System.Convert.ToInt32(nKph);

                nKph = System.Convert.ToDouble(aData[6].ToString());
                nKph *= 0.5399;
                aData[6] = System.Convert.ToInt32(nKph).ToString();
            }

            string strHH;
            string strDDMMYY;


            // Reads the timestamp by position. Characters from index 8 onward become the time, and
            // the pairs at 6, 4 and 2 are reordered into a day-month-year string; a YYYYMMDDhhmmss
            // value gives hhmmss and DDMMYY. A timestamp shorter than 8 characters throws.
            strHH = strRmc1.Substring(8).ToString();

            strDDMMYY = strRmc1.Substring(6, 2).ToString();
            strDDMMYY += strRmc1.Substring(4, 2).ToString();
            strDDMMYY += strRmc1.Substring(2, 2).ToString();

            // Every case builds the same layout: a fixed header ending in a per-type code, the
            // padded and raw IDs, then $GPRMC with time, "A", latitude, hemisphere, longitude,
            // hemisphere, fields 8 and 9, the date, "0.0" and strW. After "*" come two characters
            // taken from a later field, then "\r\n", four spaces, the mileage and a closing NUL.
            switch (aData[0].ToString())
            {
                // GTFRI uses the code 2 and takes the two characters after "*" from field 20.
                case "+RESP:GTFRI":

                    strRmc2 = "\0\u0004\u0002\0         2" + strVehID +
                            aData[3] + "  $GPRMC," + strHH + ".00,A," +
                            strLat + "," + strN + "," + strLon + "," + strW + "," +
                            aData[8] + "," + aData[9] + "," + strDDMMYY + ",0.0," + strW + ",A*" +
                            aData[20].Substring(0, 2).ToString() + "\r\n    " +
                            nMileage + "\0";

                    strTrama = strRmc2;

                    break;

                // GTSOS has the same layout as GTFRI, with the code 4.
                case "+RESP:GTSOS":

                    strRmc2 = "\0\u0004\u0002\0         4" + strVehID +
                            aData[3] + "  $GPRMC," + strHH + ".00,A," +
                            strLat + "," + strN + "," + strLon + "," + strW + "," +
                            aData[8] + "," + aData[9] + "," + strDDMMYY + ",0.0," + strW + ",A*" +
                            aData[20].Substring(0, 2).ToString() + "\r\n    " +
                              nMileage + "\0";

                    strTrama = strRmc2;

                    break;

                // GTIGN (code 20) and GTIGF (code 21) take the characters after "*" from field 19
                // instead of field 20.
                case "+RESP:GTIGN":

                    strRmc2 = "\0\u0004\u0002\0        20" + strVehID +
                            aData[3] + "  $GPRMC," + strHH + ".00,A," +
                            strLat + "," + strN + "," + strLon + "," + strW + "," +
                            aData[8] + "," + aData[9] + "," + strDDMMYY + ",0.0," + strW + ",A*" +
                            aData[19].Substring(0, 2).ToString() + "\r\n    " +
                              nMileage + "\0";

                    strTrama = strRmc2;

                    break;

                case "+RESP:GTIGF":

                    strRmc2 = "\0\u0004\u0002\0        21" + strVehID +
                            aData[3] + "  $GPRMC," + strHH + ".00,A," +
                            strLat + "," + strN + "," + strLon + "," + strW + "," +
                            aData[8] + "," + aData[9] + "," + strDDMMYY + ",0.0," + strW + ",A*" +
                            aData[19].Substring(0, 2).ToString() + "\r\n    " +
                              nMileage + "\0";

                    strTrama = strRmc2;

                    break;

                case "+RESP:GTSTT":

                    // For GTSTT, a field 4 value of "11" or "12" selects code 16 and any other
                    // value selects 17; both read fields 6, 7 and 18.
                    if (aData[4].ToString() == "11" || aData[4].ToString() == "12")
                    {
                        strRmc2 = "\0\u0004\u0002\0        16" + strVehID +
                            aData[3] + "  $GPRMC," + strHH + ".00,A," +
                            strLat + "," + strN + "," + strLon + "," + strW + "," +
                            aData[6] + "," + aData[7] + "," + strDDMMYY + ",0.0," + strW + ",A*" +
                            aData[18].Substring(0, 2).ToString() + "\r\n    " +
                               nMileage + "\0";

                        strTrama = strRmc2;
                    }

                    else
                    {
                        strRmc2 = "\0\u0004\u0002\0        17" + strVehID +
                            aData[3] + "  $GPRMC," + strHH + ".00,A," +
                            strLat + "," + strN + "," + strLon + "," + strW + "," +
                            aData[6] + "," + aData[7] + "," + strDDMMYY + ",0.0," + strW + ",A*" +
                            aData[18].Substring(0, 2).ToString() + "\r\n    " +
                               nMileage + "\0";

                        strTrama = strRmc2;
                    }

                    break;
            }

            return strTrama;

        }

        /// <summary>
        /// Works like Queclink_GV200 for GV300 reports, with these differences: buffered reports
        /// are renamed, the model prefix is removed from the ID field, speed and the following
        /// field go out as numbers, a fixed "100" follows "*", and more report types are handled.
        /// One space, not two, comes before $GPRMC. Report types with no case come back unchanged.
        /// </summary>
        public static string Queclink_GV300(string strTrama)
        {
            string strTramaDec100;
            string[] aData;
            string[] aData1;
            string[] aData2;
            string strRmc1;
            string strRmc2;

            string strLat;
            string strLon;
            string strVehID;
            System.Int32 nMileage = 0;
            double nKph = 0;

            strTramaDec100 = strTrama;
            char[] aDelimit = { ',' };
            strVehID = "";

            aData = strTramaDec100.Split(aDelimit);

            // The switch only lists "+RESP:GT" names, so renaming "BUFF:GT" lets buffered reports
            // reach the same cases.
            aData[0] = aData[0].Replace("BUFF:GT", "RESP:GT").ToString();
            // The "GV300-" prefix is removed before Espacios runs, so both copies of the ID carry
            // only what follows it.
            aData[3] = aData[3].Replace("GV300-", "").ToString();

            strVehID = Espacios(aData[3].ToString());
            if (aData.Length > 21)
            { strLat = aData[12]; strLon = aData[11]; }
            else
            { strLat = aData[10]; strLon = aData[9]; }

            string strN;

            if (System.Convert.ToDouble(strLat) < 0)
            {
                strN = "S";
                strLat = System.Convert.ToString(System.Convert.ToDouble(strLat) * (-1));
            }
            else
            {
                strN = "N";
            }

            string strW;


            if (System.Convert.ToDouble(strLon) < 0)
            {
                strW = "W";
                strLon = System.Convert.ToString(System.Convert.ToDouble(strLon) * (-1));
            }
            else
            {
                strW = "E";

            }

            char[] aDelimitPoint = { '.' };
            aData1 = strLat.Split(aDelimitPoint, StringSplitOptions.RemoveEmptyEntries);
            aData2 = strLon.Split(aDelimitPoint, StringSplitOptions.RemoveEmptyEntries);

            aData1[1] = "." + aData1[1].ToString();
            aData1[1] = Convert.ToString(Convert.ToDecimal(aData1[1].ToString()) * 60);

            if (Convert.ToDecimal(aData1[1].ToString()) > 10)
            {
                strLat = aData1[0] + aData1[1];
            }
            else
            {
                strLat = aData1[0] + "0" + aData1[1];
            }

            aData2[1] = "." + aData2[1].ToString();
            aData2[1] = Convert.ToString(Convert.ToDecimal(aData2[1].ToString()) * 60);
            if (Convert.ToDecimal(aData2[1].ToString()) > 10)
            {
                strLon = "0" + aData2[0] + aData2[1];
            }
            else
            {
                strLon = "0" + aData2[0] + "0" + aData2[1];
            }

            double nKph2;
            // In the long layout, field 9 is rounded to an integer into nKph2 and also written
            // back. In the short layout, mileage comes from field 16 and the rounded value from
            // field 7.
            if (aData.Length > 21){
                strRmc1 = aData[13];

                nKph = System.Convert.ToDouble(aData[19].ToString());
                nKph *= 1000;

                nMileage = System.Convert.ToInt32(nKph);

                nKph = System.Convert.ToDouble(aData[8].ToString());
                nKph *= 0.5399;
                aData[8] = System.Convert.ToInt32(nKph).ToString();

                nKph2 = System.Convert.ToDouble(aData[9].ToString());
                aData[9] = System.Convert.ToInt32(nKph2).ToString();
            }
     
            else{
                strRmc1 = aData[11];

                nKph = System.Convert.ToDouble(aData[16].ToString());
                nKph *= 1000;

                nMileage = System.Convert.ToInt32(nKph);

                nKph = System.Convert.ToDouble(aData[6].ToString());
                nKph *= 0.5399;
                aData[6] = System.Convert.ToInt32(nKph).ToString();
                nKph2 = System.Convert.ToDouble(aData[7].ToString());
                aData[7] = System.Convert.ToInt32(nKph2).ToString();
            }
            // This fixed text takes the place that a report field fills in Queclink_GV200, so
            // every GV300 record shows "100" after "*".
            string satellites = "100";
            // nKph still holds the speed scaled by 0.5399 and is rounded to one decimal for
            // output; for example a field value of 12 gives 6.4788, which is written as "6.5".
            nKph = Math.Round(nKph,1);
            string strHH;
            string strDDMMYY;


            strHH = strRmc1.Substring(8).ToString();

            strDDMMYY = strRmc1.Substring(6, 2).ToString();
            strDDMMYY += strRmc1.Substring(4, 2).ToString();
            strDDMMYY += strRmc1.Substring(2, 2).ToString();

            switch (aData[0].ToString())
            {
                case "+RESP:GTFRI":

                    strRmc2 = "\0\u0004\u0002\0         2" + strVehID +
                            aData[3] + " $GPRMC," + strHH + ".00,A," +
                            strLat + "," + strN + "," + strLon + "," + strW + "," +
                            nKph.ToString() + "," + nKph2.ToString() + "," + strDDMMYY + ",0.0," + strW + ",A*" +
                            satellites + "\r\n    " +
                            nMileage + "\0";

                    strTrama = strRmc2;

                    break;

                // For GTHBM, a field 5 value of "11" selects code 12 and any other value selects
                // 13.
                case "+RESP:GTHBM":

                    if (aData[5].ToString() == "11"){
                        strRmc2 = "\0\u0004\u0002\0        12" + strVehID +
                            aData[3] + " $GPRMC," + strHH + ".00,A," +
                            strLat + "," + strN + "," + strLon + "," + strW + "," +
                            nKph.ToString() + "," + nKph2.ToString() + "," + strDDMMYY + ",0.0," + strW + ",A*" +
                            satellites + "\r\n    " +
                              nMileage + "\0";

                        strTrama = strRmc2;
                    }
                    else
                    {
                        strRmc2 = "\0\u0004\u0002\0        13" + strVehID +
                            aData[3] + " $GPRMC," + strHH + ".00,A," +
                            strLat + "," + strN + "," + strLon + "," + strW + "," +
                            nKph.ToString() + "," + nKph2.ToString() + "," + strDDMMYY + ",0.0," + strW + ",A*" +
                            satellites + "\r\n    " +
                            nMileage + "\0";

                        strTrama = strRmc2;
                    }

                    break;

                case "+RESP:GTSOS":

                    strRmc2 = "\0\u0004\u0002\0         4" + strVehID +
                            aData[3] + " $GPRMC," + strHH + ".00,A," +
                            strLat + "," + strN + "," + strLon + "," + strW + "," +
                            nKph.ToString() + "," + nKph2.ToString() + "," + strDDMMYY + ",0.0," + strW + ",A*" +
                            satellites + "\r\n    " +
                              nMileage + "\0";

                    strTrama = strRmc2;

                    break;

                case "+RESP:GTIGN":

                    strRmc2 = "\0\u0004\u0002\0        20" + strVehID +
                            aData[3] + " $GPRMC," + strHH + ".00,A," +
                            strLat + "," + strN + "," + strLon + "," + strW + "," +
                            nKph.ToString() + "," + nKph2.ToString() + "," + strDDMMYY + ",0.0," + strW + ",A*" +
                            satellites + "\r\n    " +
                              nMileage + "\0";

                    strTrama = strRmc2;

                    break;

                case "+RESP:GTIGF":

                    strRmc2 = "\0\u0004\u0002\0        21" + strVehID +
                            aData[3] + " $GPRMC," + strHH + ".00,A," +
                            strLat + "," + strN + "," + strLon + "," + strW + "," +
                            nKph.ToString() + "," + nKph2.ToString() + "," + strDDMMYY + ",0.0," + strW + ",A*" +
                            satellites + "\r\n    " +
                              nMileage + "\0";

                    strTrama = strRmc2;

                    break;

                // GTIGL and GTIDA are written with code 21, the same code as GTIGF.
                case "+RESP:GTIGL":

                    strRmc2 = "\0\u0004\u0002\0        21" + strVehID +
                            aData[3] + " $GPRMC," + strHH + ".00,A," +
                            strLat + "," + strN + "," + strLon + "," + strW + "," +
                            nKph.ToString() + "," + nKph2.ToString() + "," + strDDMMYY + ",0.0," + strW + ",A*" +
                            satellites + "\r\n    " +
                              nMileage + "\0";

                    strTrama = strRmc2;

                    break;

                case "+RESP:GTSTT":

                    // For GTSTT, a field 4 value of "11" or "12" selects code 16 and any other
                    // value selects 17.
                    if (aData[4].ToString() == "11" || aData[4].ToString() == "12")
                    {
                        strRmc2 = "\0\u0004\u0002\0        16" + strVehID +
                            aData[3] + " $GPRMC," + strHH + ".00,A," +
                            strLat + "," + strN + "," + strLon + "," + strW + "," +
                            nKph.ToString() + "," + nKph2.ToString() + "," + strDDMMYY + ",0.0," + strW + ",A*" +
                            satellites + "\r\n    " +
                               nMileage + "\0";

                        strTrama = strRmc2;
                    }

                    else
                    {
                        strRmc2 = "\0\u0004\u0002\0        17" + strVehID +
                            aData[3] + " $GPRMC," + strHH + ".00,A," +
                            strLat + "," + strN + "," + strLon + "," + strW + "," +
                            nKph.ToString() + "," + nKph2.ToString() + "," + strDDMMYY + ",0.0," + strW + ",A*" +
                            satellites + "\r\n    " +
                               nMileage + "\0";

                        strTrama = strRmc2;
                    }

                    break;

                case "+RESP:GTIDA":

                    strRmc2 = "\0\u0004\u0002\0        21" + strVehID +
                            aData[3] + " $GPRMC," + strHH + ".00,A," +
                            strLat + "," + strN + "," + strLon + "," + strW + "," +
                            nKph.ToString() + "," + nKph2.ToString() + "," + strDDMMYY + ",0.0," + strW + ",A*" +
                            satellites + "\r\n    " +
                               nMileage + "\0";

                    strTrama = strRmc2;

                    break;
            }

            return strTrama;

        }

        /// <summary>
        /// Converts GV500 reports by first deleting the second field and then rewriting the
        /// coordinate fields in place. Only GTFRI and GTSOS build a record. Any other type returns
        /// the message with the second field removed, not the original input.
        /// </summary>
        public static string Queclink_GV500(string strTrama)
        {
            string strTramaDec100;
            string[] aData;
            string[] aData1;
            string[] aData2;

            string strVehID;
            System.Int32 nMileage = 0;
            double nKph = 0;

            strTramaDec100 = strTrama;
            char[] aDelimit = { ',' };
            strVehID = "";

            aData = strTramaDec100.Split(aDelimit);

            // Replace deletes every occurrence of the second field's text followed by a comma, not
            // just the first. Splitting again moves each later field one position to the left.
            string dato = aData[1].ToString() + ",";
            strTramaDec100 = strTramaDec100.Replace(dato,"");
            aData = strTramaDec100.Split(aDelimit);

            char[] aDelimitPoint = { '.' };
            strVehID = Espacios(aData[3].ToString());

            char strN;
            char strW;

            // With more than 20 fields, fields 12 and 11 get the degree-and-minute conversion, and
            // field 11 gets the leading "0". Otherwise fields 10 and 9 are converted, with field
            // 10 given the leading "0".
            if (aData.Length > 20)
            {
                if (System.Convert.ToDouble(aData[12].ToString()) < 0)
                {
                    strN = 'S';
                    aData[12] = System.Convert.ToString(System.Convert.ToDouble(aData[12].ToString()) * (-1));
                }
                else
                {
                    strN = 'N';
                }

                if (System.Convert.ToDouble(aData[11].ToString()) < 0)
                {
                    strW = 'W';
                    aData[11] = System.Convert.ToString(System.Convert.ToDouble(aData[11].ToString()) * (-1));
                }
                else
                {
                    strW = 'E';

                }

                aData1 = aData[12].Split(aDelimitPoint, StringSplitOptions.RemoveEmptyEntries);
                aData2 = aData[11].Split(aDelimitPoint, StringSplitOptions.RemoveEmptyEntries);

                aData1[1] = "." + aData1[1].ToString();
                aData1[1] = Convert.ToString(Convert.ToDecimal(aData1[1].ToString()) * 60);

                // With minutes of 10 or less, "0" goes before the minutes; for example 12.1
                // becomes "1206.0".
                if (Convert.ToDecimal(aData1[1].ToString()) > 10)
                {
                    aData[12] = aData1[0] + aData1[1];
                }
                else
                {
                    aData[12] = aData1[0] + "0" + aData1[1];
                }

                aData2[1] = "." + aData2[1].ToString();
                aData2[1] = Convert.ToString(Convert.ToDecimal(aData2[1].ToString()) * 60);
                if (Convert.ToDecimal(aData2[1].ToString()) > 10)
                {
                    aData[11] = "0" + aData2[0] + aData2[1];
                }
                else
                {
                    aData[11] = "0" + aData2[0] + "0" + aData2[1];
                }
            }
            
            else{ 
                if (System.Convert.ToDouble(aData[10].ToString()) < 0){
                    strN = 'S';
                    aData[10] = System.Convert.ToString(System.Convert.ToDouble(aData[10].ToString()) * (-1));
                }

                else{
                    strN = 'N';
                }

                if (System.Convert.ToDouble(aData[9].ToString()) < 0){
                    strW = 'W';
                    aData[9] = System.Convert.ToString(System.Convert.ToDouble(aData[9].ToString()) * (-1));
                }

                else{
                    strW = 'E';
                }

                aData1 = aData[9].Split(aDelimitPoint, StringSplitOptions.RemoveEmptyEntries);
                aData2 = aData[10].Split(aDelimitPoint, StringSplitOptions.RemoveEmptyEntries);

                aData1[1] = "." + aData1[1].ToString();
                aData1[1] = Convert.ToString(Convert.ToDecimal(aData1[1].ToString()) * 60);

                // In this branch the padding cutoff is 9, so minutes above 9 are written without
                // the extra "0".
                if (Convert.ToDecimal(aData1[1].ToString()) > 9)
                {
                    aData[9] = aData1[0] + aData1[1];
                }

                else{
                    aData[9] = aData1[0] + "0" + aData1[1];
                }

                aData2[1] = "." + aData2[1].ToString();
                aData2[1] = Convert.ToString(Convert.ToDecimal(aData2[1].ToString()) * 60);
                if (Convert.ToDecimal(aData2[1].ToString()) > 9)
                {
                    aData[10] = "0" + aData2[0] + aData2[1];
                }
                else{
                    aData[10] = "0" + aData2[0] + "0" + aData2[1];
                }
            }

             // This test uses more than 21 fields, not the 20 used above. Mileage comes from field
             // 19 or 16 times 1000, and the scaled, rounded speed goes into field 8 or 6.
             if (aData.Length > 21){

                    nKph = System.Convert.ToDouble(aData[19].ToString());
                    nKph *= 1000;
                    nMileage = System.Convert.ToInt32(nKph);
                    nKph = System.Convert.ToDouble(aData[8].ToString());
                    nKph *= 0.5399;
                    aData[8] = System.Convert.ToInt32(nKph).ToString();
                }

                else{
                    nKph = System.Convert.ToDouble(aData[16].ToString());
                    nKph *= 1000;
                    nMileage = System.Convert.ToInt32(nKph);
                    nKph = System.Convert.ToDouble(aData[6].ToString());
                    nKph *= 0.5399;
                    aData[6] = System.Convert.ToInt32(nKph).ToString();
                }

            // Both cases read the time and date straight from field 13 by position and the
            // coordinates from fields 12 and 11. GTFRI takes the characters after "*" from field
            // 29, GTSOS from field 17.
            switch (aData[0].ToString()){
                
                case "+RESP:GTFRI":

                    strTramaDec100 = "\0\u0004\u0002\0         2" + strVehID +
                            aData[3] + "  $GPRMC," + aData[13].Substring(8).ToString() + ".00,A," +
                            aData[12] + "," + strN.ToString() + "," + aData[11] + "," + strW.ToString() + "," +
                            aData[8] + "," + aData[9] + "," + aData[13].Substring(6, 2).ToString() + aData[13].Substring(4, 2).ToString() + aData[13].Substring(2, 2).ToString() + ",0.0," + strN.ToString() + ",A*" +
                            aData[29].Substring(0, 2).ToString() + "\r\n    " +
                            nMileage + "\0";

                    break;

                case "+RESP:GTSOS":

                    strTramaDec100 = "\0\u0004\u0002\0         4" + strVehID +
                           aData[3] + "  $GPRMC," + aData[13].Substring(8).ToString() + ".00,A," +
                           aData[12] + "," + strN.ToString() + "," + aData[11] + "," + strW.ToString() + "," +
                           aData[8] + "," + aData[9] + "," + aData[13].Substring(6, 2).ToString() + aData[13].Substring(4, 2).ToString() + aData[13].Substring(2, 2).ToString() + ",0.0," + strN.ToString() + ",A*" +
                           aData[17].Substring(0, 2).ToString() + "\r\n    " +
                           nMileage + "\0";

                    break;
            }

            return strTramaDec100;

        }

        /// <summary>
        /// Handles SEN010 fuel reports. Field 4 is parsed as the unit number into the shared
        /// nVehUnit, and fields 6 to 17 are copied as they are after "$GPRMC,". Field 2 is stored
        /// in nFuel, and bFuelActive is set so that udpMobile_OnDataIn logs the reading, calls
        /// UpdateFuelLevel and clears the flag.
        /// </summary>
        public static string SEN010(string strTrama)
        {
            string strTramaDec100;
            string[] aData;
            char[] aDelimit = { ',' };
            char[] aDelimitPoint = { '.' };

            string strVehID = "";
            string strRmc2 = "";

            strTramaDec100 = strTrama;

            aData = strTramaDec100.Split(aDelimit);


            strVehID = Espacios(aData[4].ToString());
            // A field 4 that is not an integer throws here, before any fuel value is stored.
            nVehUnit = System.Convert.ToInt32(aData[4].ToString());
            
            // The value from GetLastMileage is converted to double, multiplied by 1609.344 and
            // rounded to an integer; for example "10" gives 16093.44, which becomes "16093".
            string strMileage = System.Convert.ToInt32(System.Convert.ToDouble(GetLastMileage(nVehUnit)) * 1609.344).ToString();

            strRmc2 = "\0\u0004\u0002\0         2" + strVehID + aData[4] + " $GPRMC," + aData[6] + "," + aData[7] + "," + aData[8] + "," + aData[9] + "," + aData[10] + "," +
                aData[11] + "," + aData[12] + "," + aData[13] + "," + aData[14] + "," + aData[15] + "," + aData[16] + "," + aData[17] +
                "\r\n    " + strMileage + "\0";

            strTrama = strRmc2;
            // The flag and nFuel are set only after the record is built, so a failure earlier
            // leaves them unchanged.
            bFuelActive = true;
            nFuel = System.Convert.ToDecimal(aData[2].ToString());

            return strTrama;

        }

        /// <summary>
        /// Leaves the message as it is and only fills the shared fields: the unit number from field
        /// 6, and two temperatures from fields 1 and 3 with "+" removed, so "+23.5" gives 23.5.
        /// udpMobile_OnDataIn passes them to UpdateTemperature and then sets them to zero.
        /// </summary>
        public static string TEMP(string strTrama)
        {
            string strTramaDec100;
            string[] aData;
            char[] aDelimit = { ',' };
            char[] aDelimitPoint = { '.' };

            string strVehID = "";

            strTramaDec100 = strTrama;

            aData = strTramaDec100.Split(aDelimit);


            strVehID = Espacios(aData[6].ToString());
            nVehUnit = Convert.ToInt32(aData[6].ToString());
            nTemp1 = System.Convert.ToDecimal(aData[1].ToString().Replace("+","").ToString());
            nTemp2 = System.Convert.ToDecimal(aData[3].ToString().Replace("+", "").ToString());

            return strTrama;

        }

        /// <summary>
        /// Keeps one MobileUnit per mobile ID in myUnitHashtable. An unknown ID is added and
        /// logged. A known ID has its address and port replaced, so SendCommand always uses the
        /// endpoint the unit last sent from. Any exception is swallowed, and the table stays as it
        /// was before the failing step.
        /// </summary>
        private void AddUnitToCollection(string mobID, string IPaddr, int IPPort)
        {
            MobileUnit myUnit;
            try
            {
                if (!myUnitHashtable.Contains(mobID))
                {
                    myUnit = new MobileUnit(mobID, IPaddr, IPPort);
                    myUnitHashtable.Add(mobID, myUnit);
                    SetFlow("Unit added: " + myUnit.Name );
                }
                else
                {
                    myUnit = (MobileUnit)myUnitHashtable[mobID];
                    myUnit.IPAddress = IPaddr;
                    myUnit.RemotePort = IPPort;
                }
            }
            catch (Exception)
            {
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                listBox1.Items.Clear();
            }
            catch (Exception)
            {
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            StopService();
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            StartService();
        }

        /// <summary>
        /// After sending, the first tab is selected.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            SendCommand();
            tabControl1.SelectedIndex = 0;
        }

        /// <summary>
        /// Looks up the unit named in txtTo. An unknown name only logs an error line.
        /// </summary>
        private void SendCommand()
        {
            try
            {
                if (!this.myUnitHashtable.Contains(txtTo.Text))
                {
                    SetFlow("ERROR: UNIT NOT FOUND  ================================");
                }
                else
                {
                    MobileUnit myUnit = (MobileUnit)myUnitHashtable[txtTo.Text];
                    // The endpoint must be set before DataToSend, because assigning DataToSend on
                    // the IPWorks UDP component sends the data to the current RemoteHost and
                    // RemotePort.
                    udpMobile.RemoteHost = myUnit.IPAddress;
                    udpMobile.RemotePort = myUnit.RemotePort;

                    string aStr = txtCmdText.Text;
                    aStr = ReplaceChars(aStr);
                    udpMobile.DataToSend = aStr;
                }
            }
            catch (Exception thrwEx)
            {
                SetFlow("ERROR: " + thrwEx.Message);
            }
        }

        /// <summary>
        /// Expands the placeholder tokens in a typed command: "&lt;CR&gt;" becomes a carriage
        /// return, "&lt;LF&gt;" becomes a line feed, and "&lt;n&gt;" becomes the character with
        /// code n, for n from 0 to 255.
        /// </summary>
        private string ReplaceChars(string aStr)
        {
            try
            {
                aStr = aStr.Replace("<CR>", "\r");
                aStr = aStr.Replace("<LF>", "\n");
                // Each token includes its closing ">", so "<1>" never matches inside "<10>"; for
                // example "AT<13>" becomes "AT" followed by a carriage return.
                for (int i = 0; i <= 255; i++)
                {
                    aStr = aStr.Replace("<" + i.ToString() + ">", Convert.ToChar(i).ToString());
                }
                return aStr;
            }
            catch (Exception)
            {
                // On an exception, the string is returned with the replacements made so far.
                return aStr;
            }
        }

        private void acercaDeToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            var AboutBox = new frmAbout();
            AboutBox.Show();
        }

        private void configuracionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var SqlConfigBox = new frmSqlConfig();
            SqlConfigBox.Show();
        }

        private void salirToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnSaveTT8750_Click(object sender, EventArgs e)
        {
            // The relative path means the XML file is written to the process's current working
            // directory.
            dsMain1.dtTT8750.WriteXml("TT8750.xml");
        }

        private void dgTT8750_SelectionChanged(object sender, EventArgs e)
        {
            // This check skips the update when there is no current row, for example while the grid
            // is being filled or cleared.
            if (dgTT8750.CurrentRow != null && dgTT8750.CurrentRow.Index >= 0)
            {
                txtCmdName.Text = Convert.ToString(dgTT8750.CurrentRow.Cells["colDescripcion"].Value);
                txtCmdText.Text = Convert.ToString(dgTT8750.CurrentRow.Cells["colComando"].Value);
            }
        }

        private void dgPlus_SelectionChanged(object sender, EventArgs e)
        {
            if (dgPlus.CurrentRow != null && dgPlus.CurrentRow.Index >= 0)
            {
                txtCmdName.Text = Convert.ToString(dgPlus.CurrentRow.Cells["colDescripcion2"].Value);
                txtCmdText.Text = Convert.ToString(dgPlus.CurrentRow.Cells["colComando2"].Value);
            }
        }

        private void btnSavePlus_Click(object sender, EventArgs e)
        {
            dsMain1.dtTTPlus.WriteXml("TTPlus.xml");
        }

        private void dgQueclink_SelectionChanged(object sender, EventArgs e)
        {
            if (dgQueclink.CurrentRow != null && dgQueclink.CurrentRow.Index >= 0)
            {
                txtCmdName.Text = Convert.ToString(dgQueclink.CurrentRow.Cells["colDescripcion3"].Value);
                txtCmdText.Text = Convert.ToString(dgQueclink.CurrentRow.Cells["colComando3"].Value);
            }
        }

        private void btnSaveQueclink_Click(object sender, EventArgs e)
        {
            dsMain1.dtQueclink.WriteXml("Queclink.xml");
        }

        /// <summary>
        /// Datagrams that arrive on the application port are only logged.
        /// </summary>
        private void udpAppl_OnDataIn(object sender, UdpportDataInEventArgs e)
        {
            try
            {
                string strMobileMsg = e.Datagram;
                SetFlow("MT [NO ACTION]: " + strMobileMsg);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Main receive path for device datagrams. It picks a converter by content, registers the
        /// sender, logs the result with any fuel or battery value, and forwards it when status is
        /// non-zero.
        /// </summary>
        private void udpMobile_OnDataIn(object sender, UdpportDataInEventArgs e)
        {
            string strMobileMsg = e.Datagram;
            // Renaming here lets buffered Queclink reports pass the "+RESP:GT" checks below.
            strMobileMsg = strMobileMsg.Replace("BUFF:GT", "RESP:GT").ToString();
            string msg = "MO: ";
            string msg1 = "";
            try
            {
                char[] aDelimit2 = { ' ', ',' };
                // This split drops empty tokens and also breaks on spaces, so its indexes are not
                // the converters' indexes. It is only used for the token count and the field 3
                // check.
                string[] aData = strMobileMsg.Split(aDelimit2, StringSplitOptions.RemoveEmptyEntries);
                if (aData.Length > 1)
                {
                    // The model checks must come before the bare "+RESP:GT" test, because every
                    // Queclink report would otherwise go to Queclink_GL200.
                    if (strMobileMsg.Contains("+RESP:GT") && strMobileMsg.Contains("GV300"))
                    {
                        strMobileMsg = Queclink_GV300(strMobileMsg);
                        msg = "GV300: ";
                    }
                    else if (strMobileMsg.Contains("+RESP:GT") && strMobileMsg.Contains("GL100")){
                        strMobileMsg = Queclink_GL100(strMobileMsg);
                        msg = "GL100: ";
                    }
                     else if (strMobileMsg.Contains("+RESP:GT") && strMobileMsg.Contains("GV100")){
                        strMobileMsg = Queclink_GV100(strMobileMsg);
                        msg = "GV100: ";
                    }
                    else if (strMobileMsg.Contains("+RESP:GT"))
                    {
                        strMobileMsg = Queclink_GL200(strMobileMsg);
                        bBattActive = true;
                        msg1 = nBattery.ToString();
                        msg = "GL200: ";
                    }

                    else if (strMobileMsg.Contains("SEN010"))
                    {
                        strMobileMsg = SEN010(strMobileMsg);
                        msg = "TT8750: ";
                    }

                    else if (strMobileMsg.Contains("TMP"))
                    {
                        // The temperatures are written right away and reset to zero so that a
                        // later message cannot reuse them; msg keeps its "MO: " prefix.
                        strMobileMsg = TEMP(strMobileMsg);
                        UpdateTemperature(nVehUnit, nTemp1, nTemp2);

                        nVehUnit = 0; nTemp1 = 0; nTemp2 = 0;
                    }

                    else if (aData[3].Substring(0, 2).ToString() == "GT")
                    {
                        strMobileMsg = TT8850(strMobileMsg);
                        bBattActive = true;
                        msg1 = nBattery.ToString();
                        msg = "TT8850: ";
                    }

                    else if (strMobileMsg.Substring(3, 1) != "\0")
                    {
                        strMobileMsg = TTPLUS(strMobileMsg);
                        msg = "TT8750+: ";
                    }

                    else
                    {
                        strMobileMsg = Enfora(strMobileMsg);
                        msg = "Enfora: ";
                    }
                }
                else
                    strMobileMsg = e.Datagram;

                string sVehicleID = GetUnitID(strMobileMsg);
                // An empty ID from GetUnitID means the sender is not registered.
                if (sVehicleID.CompareTo("") != 0)
                    AddUnitToCollection(sVehicleID, e.SourceAddress, e.SourcePort);

                // Only one flag is checked per message. Each is cleared when its branch runs, so
                // the next message starts clean.
                if (bFuelActive)
                {
                    bFuelActive = false;
                    SetFlow(msg + strMobileMsg + " ,SEN010= " + nFuel.ToString());
                    UpdateFuelLevel(nVehUnit, nFuel);
                }

                else if (bBattActive)
                {
                    bBattActive = false;
                    SetFlow(msg + strMobileMsg + " ,Battery= " + msg1); 
                    UpdateBatteryLevel(nVehUnit, nBattery);
                }

                else
                    SetFlow(msg + strMobileMsg);

                // Forwarding happens only when status is non-zero; the sender is registered again
                // just before the converted text goes to udpAppl.
                if (status != 0)
                {
                    if (sVehicleID.CompareTo("") != 0)
                    {
                        AddUnitToCollection(sVehicleID, e.SourceAddress, e.SourcePort);
                    }
                    udpAppl.DataToSend = strMobileMsg;
                }
            }
            catch (Exception)
            {
                // The log shows whatever strMobileMsg holds at the moment of failure: the raw
                // datagram or the converted text.
                SetFlow(msg + strMobileMsg);
            }
        }

        /// <summary>
        /// Receive path for a port that carries only GV100 reports, so no check on the content is
        /// made. The steps are otherwise those of udpMobile_OnDataIn without the fuel and battery
        /// handling.
        /// </summary>
        private void GV100_OnDataIn(object sender, UdpportDataInEventArgs e)
        {
            string strMobileMsg = e.Datagram;
            try
            {
                strMobileMsg = Queclink_GV100(strMobileMsg);

                string sVehicleID = GetUnitID(strMobileMsg);

                SetFlow("GV100: " + strMobileMsg);
                if (status != 0)
                {

                    if (sVehicleID.CompareTo("") != 0)
                    {
                        AddUnitToCollection(sVehicleID, e.SourceAddress, e.SourcePort);
                    }
                    udpAppl.DataToSend = strMobileMsg;
                }

            }
            catch (Exception)
            {
                SetFlow("GV100: " + strMobileMsg);
            }
        }

        /// <summary>
        /// Receive path for TT8850 reports. The unit key is nVehUnit.ToString(), which is never
        /// empty, so whenever status is non-zero the sender is registered and UpdateBatteryLevel is
        /// called.
        /// </summary>
        private void udpTT8850_OnDataIn(object sender, UdpportDataInEventArgs e)
        {
            string strMobileMsg = e.Datagram;
            try
            {
                strMobileMsg = TT8850(strMobileMsg);

                string sVehicleID = nVehUnit.ToString();

                SetFlow("TT8850: " + strMobileMsg + " ,Battery= " + nBattery.ToString()); 

                if (status != 0)
                {

                    if (sVehicleID.CompareTo("") != 0)
                    {
                        AddUnitToCollection(sVehicleID, e.SourceAddress, e.SourcePort);
                        UpdateBatteryLevel(nVehUnit, nBattery);
                    }
                    udpAppl.DataToSend = strMobileMsg;
                }

            }
            catch (Exception)
            {
                SetFlow("TT8850: " + strMobileMsg);
            }
        }

        private void gV500ToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Receive path for a port that carries only GV500 reports; it converts, logs, and forwards
        /// when status is non-zero.
        /// </summary>
        private void GV500_OnDataIn(object sender, UdpportDataInEventArgs e)
        {
            string strMobileMsg = e.Datagram;
            try
            {
                strMobileMsg = Queclink_GV500(strMobileMsg);

                string sVehicleID = GetUnitID(strMobileMsg);

                SetFlow("GV500: " + strMobileMsg);
                if (status != 0)
                {

                    if (sVehicleID.CompareTo("") != 0)
                    {
                        AddUnitToCollection(sVehicleID, e.SourceAddress, e.SourcePort);
                    }
                    udpAppl.DataToSend = strMobileMsg;
                }

            }
            catch (Exception)
            {
                SetFlow("GV500: " + strMobileMsg);
            }
        }

    }

}
