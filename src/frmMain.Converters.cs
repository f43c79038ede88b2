/*
 * Converts raw position frames from several GPS tracker families into one common output line, and
 * writes vehicle readings to SQL Server through stored procedures. Each converter splits the frame
 * into fields, reorders the date and time, and joins a header chosen by event type, the Espacios
 * padding, the unit id, a $GPRMC-style sentence and a trailing odometer figure. The converters
 * other than TTPLUS also turn coordinates into degrees-and-minutes form. SkyPatrol_SP4603 and
 * Queclink_GL200 also leave the unit id in the shared nVehUnit field, and GL200 long frames leave
 * a battery value in nBattery; UpdateBatteryLevel zeroes both after its stored procedure runs.
 * Both database methods share the form's connection field, opening it when it is not open and
 * closing it after one command.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Net.Sockets;
using System.Windows.Forms;

using System.Net.NetworkInformation;


namespace TalmeLio
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Sends the vehicle id and battery level to sp_UpdateBattLevel over the shared connection.
        /// If ExecuteNonQuery throws, the Close and the field resets below are skipped, and the
        /// connection is left in its open state for the next call's state check.
        /// </summary>
        protected void UpdateBatteryLevel(int VehId, decimal Battery)
        {
            SqlCommand command = new SqlCommand();
            command.CommandText = "sp_UpdateBattLevel";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add(new SqlParameter("@nVehId", SqlDbType.Int));
            command.Parameters.Add(new SqlParameter("@nBattLevel", SqlDbType.Decimal));
            command.Parameters["@nVehId"].Value = VehId;
            command.Parameters["@nBattLevel"].Value = Battery;

            // Open only when needed, because calling Open on a SqlConnection that is already open
            // throws InvalidOperationException.
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }
            command.Connection = connection;
            command.ExecuteNonQuery();
            connection.Close();
            // Clears the unit id and battery values that SkyPatrol_SP4603 and Queclink_GL200 store
            // in the shared static fields. A later frame that does not set them then reads 0
            // instead of the previous vehicle's values.
            nVehUnit = 0;
            nBattery = 0;
        }
        /// <summary>
        /// Sends two temperature readings for a vehicle to sp_UpdateTemp, using the same
        /// open-if-needed, close-after pattern as UpdateBatteryLevel. Unlike that method, it leaves
        /// nVehUnit and nBattery unchanged.
        /// </summary>
        protected void UpdateTemperature(int VehId, decimal Temp1, decimal Temp2)
        {
            SqlCommand command = new SqlCommand();
            command.CommandText = "sp_UpdateTemp";
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.Add(new SqlParameter("@nVehId", SqlDbType.Int));
            command.Parameters.Add(new SqlParameter("@nTemp1", SqlDbType.Decimal));
            command.Parameters.Add(new SqlParameter("@nTemp2", SqlDbType.Decimal));
            command.Parameters["@nVehId"].Value = VehId;
            command.Parameters["@nTemp1"].Value = Temp1;
            command.Parameters["@nTemp2"].Value = Temp2;

            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }
            command.Connection = connection;
            command.ExecuteNonQuery();
            connection.Close();
        }

        #region ProtocoloTTPlus

        /// <summary>
        /// Reformats a TTPLUS frame whose fields are separated by spaces and commas. When the
        /// character at index 3 is NUL, the frame is returned as given. Otherwise that character is
        /// dropped, "$" is put before GPRMC, and the fields are rebuilt according to their count.
        /// Substring(3,1) throws for frames shorter than four characters.
        /// </summary>
        public static string TTPLUS(String strTrama)
        {
            string text = strTrama;
            char[] delimiterChars = { ' ', ',' };
            string strSpaces = "";
            string strEventSpaces = "       ";
            string[] array = text.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
            if (text.Substring(3, 1) != "\0")
            {
                // Writing '&' at index 3 and then deleting every '&' removes that one character.
                // Any '&' already present in the frame is deleted as well.
                text = replaceCharAt(text, 3, '&');
                text = text.Replace("&", "");
                text = text.Replace("GPRMC", "$GPRMC");
                // The frame is split again so that field positions match the edited text.
                // RemoveEmptyEntries collapses runs of spaces and commas, so an empty field moves
                // every later field one position to the left.
                array = text.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                strSpaces = Espacios(array[2]);
                // The '&' placed at index 3 of the seven-space template becomes three spaces when
                // array[1] is a single character and two spaces otherwise. A one-character event
                // field therefore gets one extra space, and the columns after it stay aligned.
                if (array[1].Length < 2)
                {
                    strEventSpaces = replaceCharAt(strEventSpaces, 3, '&');
                    strEventSpaces = strEventSpaces.Replace("&", "   ");
                }
                else
                {
                    strEventSpaces = replaceCharAt(strEventSpaces, 3, '&');
                    strEventSpaces = strEventSpaces.Replace("&", "  ");
                }
                // The concatenation in this branch reads up to array[14], so it needs at least
                // fifteen fields. A frame with ten to fourteen fields throws
                // IndexOutOfRangeException.
                if (array.Length > 9)
                {
                    // Speed is rounded to one decimal, e.g. "012.36" becomes 12.4. A zero speed is
                    // written explicitly as "0.0", because double.ToString renders zero as "0".
                    double nSpeed = Math.Round(Convert.ToDouble(array[10]), 1);
                    if (nSpeed == 0.0)
                    {
                        array[10] = "0.0";
                    }
                    else
                    {
                        array[10] = nSpeed.ToString();
                    }
                    // Course is rounded to one decimal in the same way, e.g. "87.26" becomes
                    // "87.3".
                    double nCourse = Math.Round(Convert.ToDouble(array[11]), 1);
                    if (nCourse == 0.0)
                    {
                    }
                    else
                    {
                        array[11] = nCourse.ToString();
                    }
                    // array[9] appears twice in the output, once after the literal "0.0".
                    // array[14] goes on an indented second line just before the closing NUL.
                    text = array[0] + strEventSpaces + array[1] + strSpaces + array[2] + " " + array[3] + "," + array[4] + "," + array[5] + "," + array[6] + ","
                           + array[7] + "," + array[8] + "," + array[9] + "," + array[10] + "," + array[11] + "," + array[12] + ",0.0," + array[9] + "," + array[13] + "\r\n    " + array[14] + "\0";
                }
                else
                {
                    // With exactly seven fields, only array[3], array[4] and array[5] follow the
                    // unit id. The run of empty commas keeps the later fields in their usual
                    // positions.
                    if (array.Length == 7)
                    {
                        text = array[0] + strEventSpaces + array[1] + strSpaces + array[2] + " " + array[3] + ",," + array[4] + ",,,,,,,,,,," + array[5] + "\r\n\0";
                    }
                    else
                    {
                        // Any other count of nine or fewer reads array[5] and array[7], so it
                        // needs at least eight fields. Fewer than eight fields throw
                        // IndexOutOfRangeException.
                        text = array[0] + strEventSpaces + array[1] + strSpaces + array[2] + " " + array[3] + ",," + array[5] + ",,,,,,,,,,," + array[7] + "\r\n\0";
                    }
                }
            }
            return text;
        }

        #endregion
        #region ProtocoloSkyPatrol

        /// <summary>
        /// Rebuilds a SkyPatrol frame whose sections are tagged SYS:, GPS:, COT:, ADC: and DTT: and
        /// whose items are separated by ';'. The unit id comes from the first SYS item and time and
        /// date from array[2]. Hemisphere-prefixed coordinates, speed and course come from the GPS
        /// items, the odometer from the first COT item, and array[3] selects the header.
        /// Non-numeric pieces throw FormatException, and sections with too few items throw
        /// IndexOutOfRangeException.
        /// </summary>
        public static string SkyPatrol_SP4603(String strTrama)
        {
            string textText;
            string text = strTrama;
            char[] delimiterChars = { ',' };
            string text2 = "";
            string[] array = text.Split(delimiterChars, StringSplitOptions.None);
            string[] array2;
            string[] array3;
            string[] array4;
            string[] array5;
            string[] array6;
            // Frames with nine or fewer fields carry the tagged sections in fields 4 to 8. Longer
            // frames have an extra field at index 6, so COT, ADC and DTT move to 7, 8 and 9. A
            // frame with fewer than nine fields throws on array[8].
            if (array.Length <= 9)
            {
                array[4] = array[4].Replace("SYS:", "");
                array[5] = array[5].Replace("GPS:", "");
                array[6] = array[6].Replace("COT:", "");
                array[7] = array[7].Replace("ADC:", "");
                array[8] = array[8].Replace("DTT:", "");
                array2 = array[4].Split(new char[]
				{
					';'
				});
                array3 = array[5].Split(new char[]
				{
					';'
				});
                array4 = array[6].Split(new char[]
				{
					';'
				});
                array5 = array[7].Split(new char[]
				{
					';'
				});
                array6 = array[8].Split(new char[]
				{
					';'
				});
            }
            else
            {
                array[4] = array[4].Replace("SYS:", "");
                array[5] = array[5].Replace("GPS:", "");
                array[7] = array[7].Replace("COT:", "");
                array[8] = array[8].Replace("ADC:", "");
                array[9] = array[9].Replace("DTT:", "");
                array2 = array[4].Split(new char[]
				{
					';'
				});
                array3 = array[5].Split(new char[]
				{
					';'
				});
                array4 = array[7].Split(new char[]
				{
					';'
				});
                array5 = array[8].Split(new char[]
				{
					';'
				});
                array6 = array[9].Split(new char[]
				{
					';'
				});
            }
            string text3 = array2[0].ToString();
            // Stored in the shared static field, where it stays until UpdateBatteryLevel clears
            // it. A non-numeric unit id throws FormatException before any output is built.
            nVehUnit = Convert.ToInt32(text3);
            text2 = Espacios(text3);
            // array[2] is read as six two-digit pairs in the order hour, minute, second, day,
            // month, year, i.e. "hhmmssDDMMYY". Each pair is cut from the front of text4 before
            // the next one is read.
            string text4 = array[2].ToString();
            string text5 = text4.Substring(0, 2).ToString();
            text4 = text4.Remove(0, 2);
            int num = Convert.ToInt32(text5);
            string text6 = text4.Substring(0, 2).ToString();
            text4 = text4.Remove(0, 2);
            int num2 = Convert.ToInt32(text6);
            string text7 = text4.Substring(0, 2).ToString();
            text4 = text4.Remove(0, 2);
            int num3 = Convert.ToInt32(text7);
            string text8 = text4.Substring(0, 2).ToString();
            text4 = text4.Remove(0, 2);
            int num4 = Convert.ToInt32(text8);
            string text9 = text4.Substring(0, 2).ToString();
            text4 = text4.Remove(0, 2);
            int num5 = Convert.ToInt32(text9);
            string text10 = text4.Substring(0, 2).ToString();
            text4 = text4.Remove(0, 2);
            // The two-digit year is placed in the 2000s by adding 2000.
            int year = Convert.ToInt32(text10) + 2000;
            // Building a DateTime checks the pieces: an impossible month, day or time throws
            // ArgumentOutOfRangeException. The two Format calls then write the date as ddMMyy and
            // the time as HHmmss, each part zero-padded to two digits.
            DateTime t = new DateTime(year, num5, num4, num, num2, num3, 0);
            string text11 = string.Format("{0:ddMMyy}", t);
            string stringTime = string.Format("{0:HHmmss}", t);
            char[] array7 = {'.'};
            // GPS items 2 and 3 start with a hemisphere letter followed by decimal degrees. The
            // letter becomes its own output field, and the rest is converted below.
            string text12 = array3[2].Substring(0, 1).ToString();
            string text13 = array3[3].Substring(0, 1).ToString();
            string text14 = array3[2].Remove(0, 1).ToString();
            string text15 = array3[3].Remove(0, 1).ToString();
            // Degrees-to-minutes conversion: the fraction after the point is multiplied by 60 and
            // appended to the whole degrees. For example, "19.4326" gives .4326 * 60 = 25.9560, so
            // "1925.9560". A result of 10 or less gets an extra "0", so "19.1332" becomes
            // "1907.9920". A value with no '.' leaves a one-element array, and array8[1] then
            // throws.
            string[] array8 = text14.Split(array7, StringSplitOptions.RemoveEmptyEntries);
            string[] array9 = text15.Split(array7, StringSplitOptions.RemoveEmptyEntries);
            array8[1] = "." + array8[1].ToString();
            array8[1] = Convert.ToString(Convert.ToDecimal(array8[1].ToString()) * 60m);
            text14 = ((Convert.ToDecimal(array8[1].ToString()) > 10m) ? (array8[0] + array8[1]) : (array8[0] + "0" + array8[1]));
            array9[1] = "." + array9[1].ToString();
            array9[1] = Convert.ToString(Convert.ToDecimal(array9[1].ToString()) * 60m);
            // Longitude uses the same conversion plus a leading "0" for three degree digits, e.g.
            // "99.1332" becomes "09907.9920".
            text15 = ((Convert.ToDecimal(array9[1].ToString()) > 10m) ? ("0" + array9[0] + array9[1]) : ("0" + array9[0] + "0" + array9[1]));
            // An empty first COT item is treated as odometer 0, so Convert.ToInt32 does not throw
            // on an empty string.
            if (array4[0].ToString() == "")
            {
                array4[0] = "0";
            }
            int num6 = Convert.ToInt32(array4[0].ToString());
            // GPS item 4 fills the speed position and item 5 the course position of the output
            // sentence. Both must be whole numbers, or Convert.ToInt32 throws FormatException.
            int num7 = Convert.ToInt32(array3[5].ToString());
            int num8 = Convert.ToInt32(array3[4].ToString());
            // num9 is written after "A*" and stays 0 for every frame.
            int num9 = 0;
            // The event code in array[3] selects the header constant. "9C", "1C" and "98" each
            // have their own header; an empty code and any unlisted code get the same default
            // header.
            string text16 = array[3].ToString();
            if (text16 != null && text16 == "")
            {
                textText = "\0\u0004\u0002\0         2";
            }
            else if (text16 == "9C")
            {
                textText = "\0\u0004\u0002\0        20";
            }
            else if (text16 == "1C")
            {
                textText = "\0\u0004\u0002\0        21";
            }
            else if (text16 == "98")
            {
                textText = "\0\u0004\u0002\0         4";
            }
            else
            {
                textText = "\0\u0004\u0002\0         2";
            }
            string text17 = textText;
            // The output is the header, padding and unit id, then the sentence: time with ".00",
            // status "A", converted latitude and longitude with their letters, speed, course,
            // date, "0.0" and the longitude letter. The odometer follows on an indented line,
            // ending with NUL.
            return string.Concat(new string[]
				{
					text17,
					text2,
					text3,
					" $GPRMC,",
					stringTime,
					".00,A,",
					text14,
					",",
					text12,
					",",
					text15,
					",",
					text13,
					",",
					num8.ToString(),
					",",
					num7.ToString(),
					",",
					text11,
					",0.0,",
					text13,
					",A*",
					num9.ToString(),
					"\r\n    ",
					num6.ToString(),
					"\0"
				});
        }

        /// <summary>
        /// Converts an ST7200 frame whose first field is the unit id with a '$' and whose
        /// coordinates are signed decimal degrees. The header is fixed, so no event code changes
        /// it. The sign picks the hemisphere letter and is removed before the degrees-to-minutes
        /// step. The frame needs at least fourteen fields, because array[13] is read.
        /// </summary>
        public static string SkyPatrol_ST7200(string strTrama)
        {
            char cLat;
            char cLon;
            string text = strTrama;
            char[] delimiterChars = { ',' };
            string strSpaces = "";
            string STX = "\0\u0004\u0002\0         2";
            string[] array = text.Split(delimiterChars, StringSplitOptions.None);
            char[] delimiterChars2 = { '.' };
            string strUnitId = array[0].Replace("$", "").ToString();
            string strDate = array[2].ToString();
            // array[2] is taken as a year-month-day value with separators at indexes 4 and 7.
            // Characters 8–9, 5–6 and 2–3 are reordered into day, month and two-digit year, so
            // "YYYY-MM-DD" becomes "DDMMYY".
            strDate = strDate.Substring(8, 2).ToString() + strDate.Substring(5, 2).ToString() + strDate.Substring(2, 2).ToString();
            // Colons are removed from the time, so "hh:mm:ss" becomes "hhmmss".
            string strTime = array[3].Replace(":", "").ToString();
            string strLat = array[4].ToString();
            string strLon = array[5].ToString();
            strSpaces = Espacios(strUnitId);
            // A non-negative latitude is north. A negative one is south and is made positive, so
            // that the split on '.' sees only digits. Longitude below follows the same rule with
            // east and west.
            if (Convert.ToDouble(strLat) >= 0.0)
            {
				cLat = 'N';
            }
            else
            {
				cLat = 'S';
                strLat = Convert.ToString(Convert.ToDouble(strLat)*-1);
            }
            if (Convert.ToDouble(strLon) >= 0.0)
            {
				cLon = 'E';
            }
            else
            {
				cLon = 'W';
                strLon = Convert.ToString(Convert.ToDouble(strLon)*-1);
            }
            // Uses the same degrees-to-minutes conversion as SkyPatrol_SP4603: 19.4326 becomes
            // "1925.9560" and 99.1332 becomes "09907.9920".
            string[] aLat = strLat.Split(delimiterChars2, StringSplitOptions.RemoveEmptyEntries);
            string[] aLon = strLon.Split(delimiterChars2, StringSplitOptions.RemoveEmptyEntries);
            aLat[1] = "." + aLat[1].ToString();
            aLat[1] = Convert.ToString(Convert.ToDecimal(aLat[1].ToString())*60m);
            strLat = ((Convert.ToDecimal(aLat[1].ToString()) > 10m) ? (aLat[0] + aLat[1]) : (aLat[0] + "0" + aLat[1]));
            aLon[1] = "." + aLon[1].ToString();
            aLon[1] = Convert.ToString(Convert.ToDecimal(aLon[1].ToString())*60m);
            strLon = ((Convert.ToDecimal(aLon[1].ToString()) > 10m) ? ("0" + aLon[0] + aLon[1]) : ("0" + aLon[0] + "0" + aLon[1]));
            double nMileage = 0.0;
            double nSpeed = 0.0;
            string strCourse = array[6].ToString();
            // The mileage is multiplied by 1000, and Convert.ToInt32 rounds to the nearest
            // integer, with halves going to even. For example, "12.3456" gives 12345.6 and then
            // "12346".
            nMileage = Convert.ToDouble(array[13].ToString());
            nMileage *= 1000.0;
            string strMileage = Convert.ToInt32(nMileage).ToString();
            // 0.5399 is the km/h-to-knots factor for the GPRMC speed field. For example, 100 gives
            // 53.99, which Convert.ToInt32 rounds to "54".
            nSpeed = Convert.ToDouble(array[7].ToString());
            nSpeed *= 0.5399;
            string strSpeed = Convert.ToInt32(nSpeed).ToString();

            // This output puts two spaces before "$GPRMC", puts the latitude letter after "0.0",
            // and ends the sentence with the fixed text "A*00".
            text = STX + strSpaces + strUnitId + "  $GPRMC," + strTime + ".00,A," + strLat + "," + Convert.ToString(cLat) + "," + strLon + "," + Convert.ToString(cLon) + "," + strSpeed + "," + strCourse + "," + strDate + ",0.0," + Convert.ToString(cLat) + ",A*00\r\n    " + strMileage + "\0";

            return text;
        }

        #endregion
        #region ProtocoloQueclink

        /// <summary>
        /// Converts a Queclink +RESP report from a GV100 unit, whose unit id in array[3] loses its
        /// "GV100-" prefix. Frames with more than 21 fields hold longitude, latitude, date-time and
        /// mileage at 11, 12, 13 and 19, with speed at 8. Shorter frames use 9, 10, 11, 17 and 6.
        /// The report type in array[0] picks the header; an unlisted type returns the original
        /// frame unchanged.
        /// </summary>
        public static string Queclink_GV100(string strTrama)
        {
            string text = strTrama;
            char[] delimiterChars = { ',' };
            string strSpaces = "";
            string[] array = text.Split(delimiterChars, StringSplitOptions.None);
            char cLat;
            char cLon;

            char[] delimiterChars2 = { '.' };
            array[3] = array[3].Replace("GV100-", "").ToString();
            strSpaces = Espacios(array[3].ToString());
            string strLat;
            string strLon;
            if (array.Length > 21)
            {
                // Longitude comes before latitude in the frame, so latitude is read from the
                // higher index.
                strLat = array[12];
                strLon = array[11];
            }
            else
            {
                strLat = array[10];
                strLon = array[9];
            }
            // A negative latitude becomes 'S' and is made positive; a negative longitude likewise
            // becomes 'W'. Zero and positive values get 'N' and 'E'.
            if (Convert.ToDouble(strLat) < 0.0)
            {
				cLat = 'S';
                strLat = Convert.ToString(Convert.ToDouble(strLat)*-1);
            }
            else
            {
				cLat = 'N';
            }
            if (Convert.ToDouble(strLon) < 0.0)
            {
				cLon = 'W';
                strLon = Convert.ToString(Convert.ToDouble(strLon)*-1);
            }
            else
            {
				cLon = 'E';
            }
            string[] aLat = strLat.Split(delimiterChars2, StringSplitOptions.RemoveEmptyEntries);
            string[] aLon = strLon.Split(delimiterChars2, StringSplitOptions.RemoveEmptyEntries);
            aLat[1] = "." + aLat[1].ToString();
            aLat[1] = Convert.ToString(Convert.ToDecimal(aLat[1].ToString())*60m);
            // This is the same degrees-to-minutes rule written with <= 10, e.g. 19.1332 becomes
            // "1907.9920".
            strLat = ((Convert.ToDecimal(aLat[1].ToString()) <= 10m) ? (aLat[0] + "0" + aLat[1]) : (aLat[0] + aLat[1]));
            aLon[1] = "." + aLon[1].ToString();
            aLon[1] = Convert.ToString(Convert.ToDecimal(aLon[1].ToString())*60m);
            strLon = ((Convert.ToDecimal(aLon[1].ToString()) > 10m) ? ("0" + aLon[0] + aLon[1]) : ("0" + aLon[0] + "0" + aLon[1]));
            double nKm = 0.0;
            double nSpeed = 0.0;
            int nMileage = 0;
            string strDateTime;
            if (array.Length > 21)
            {
                strDateTime = array[13];
                nKm = Convert.ToDouble(array[19].ToString());
                nKm *= 1000.0;
                nMileage = Convert.ToInt32(nKm);
                nSpeed = Convert.ToDouble(array[8].ToString());
                nSpeed *= 0.5399;
                // The speed field is replaced with whole knots, e.g. "36.0" km/h becomes 19.4364
                // and then "19".
                array[8] = Convert.ToInt32(nSpeed).ToString();
            }
            else
            {
                strDateTime = array[11];
                // GTSTT short frames take their mileage as 0 instead of reading array[17].
                if (array[0].ToString() == "+RESP:GTSTT")
                {
                    nKm = 0.0;
                }
                else
                {
                    nKm = Convert.ToDouble(array[17].ToString());
                }
                nKm *= 1000.0;
                nMileage = Convert.ToInt32(nKm);
                nSpeed = Convert.ToDouble(array[6].ToString());
                nSpeed *= 0.5399;
                array[6] = Convert.ToInt32(nSpeed).ToString();
            }
            // The date-time is read as yyyyMMddHHmmss. The time is everything from index 8, and
            // characters 6–7, 4–5 and 2–3 become day, month and two-digit year.
            string strTime = strDateTime.Substring(8).ToString();
            string strDate = strDateTime.Substring(6, 2).ToString() + strDateTime.Substring(4, 2).ToString() + strDateTime.Substring(2, 2).ToString();

            switch (array[0].ToString())
            {
                // GTFRI, GTRTL and GTSOS take the two characters after "A*" from array[20]. GTIGN
                // and GTIGF take them from array[19], and GTSTT from array[18]. Only the header
                // differs between these report types.
                case "+RESP:GTFRI":
                    text = "\0\u0004\u0002\0         2" + strSpaces + array[3] + "  $GPRMC," + strTime + ".00,A," + strLat + "," + cLat + "," + strLon +
                           "," + cLon + "," + array[8] + "," + array[9] + "," + strDate + ",0.0," + cLon + ",A*" + array[20].Substring(0, 2).ToString() + "\r\n    " + nMileage + "\0";
                    break;
                case "+RESP:GTRTL":
                    text = "\0\u0004\u0002\0         2" + strSpaces + array[3] + "  $GPRMC," + strTime + ".00,A," + strLat + "," + cLat + "," + strLon +
                           "," + cLon + "," + array[8] + "," + array[9] + "," + strDate + ",0.0," + cLon + ",A*" + array[20].Substring(0, 2).ToString() + "\r\n    " + nMileage + "\0";
                    break;
                case "+RESP:GTSOS":
                    text = "\0\u0004\u0002\0         4" + strSpaces + array[3] + "  $GPRMC," + strTime + ".00,A," + strLat + "," + cLat + "," + strLon +
                           "," + cLon + "," + array[8] + "," + array[9] + "," + strDate + ",0.0," + cLon + ",A*" + array[20].Substring(0, 2).ToString() + "\r\n    " + nMileage + "\0";
                    break;
                case "+RESP:GTIGN":
                    text = "\0\u0004\u0002\0        20" + strSpaces + array[3] + "  $GPRMC," + strTime + ".00,A," + strLat + "," + cLat + "," + strLon +
                           "," + cLon + "," + array[8] + "," + array[9] + "," + strDate + ",0.0," + cLon + ",A*" + array[19].Substring(0, 2).ToString() + "\r\n    " + nMileage + "\0";
                    break;
                case "+RESP:GTIGF":
                    text = "\0\u0004\u0002\0        21" + strSpaces + array[3] + "  $GPRMC," + strTime + ".00,A," + strLat + "," + cLat + "," + strLon +
                           "," + cLon + "," + array[8] + "," + array[9] + "," + strDate + ",0.0," + cLon + ",A*" + array[19].Substring(0, 2).ToString() + "\r\n    " + nMileage + "\0";
                    break;
                case "+RESP:GTSTT":
                    // In GTSTT, speed and course come from array[6] and array[7]. The state in
                    // array[4] chooses between two headers.
                    if (array[4].ToString() == "11" || array[4].ToString() == "12")  //Movimiento
                    {
                        text = "\0\u0004\u0002\0        16" + strSpaces + array[3] + "  $GPRMC," + strTime + ".00,A," + strLat + "," + cLat + "," + strLon +
                               "," + cLon + "," + array[6] + "," + array[7] + "," + strDate + ",0.0," + cLon + ",A*" + array[18].Substring(0, 2).ToString() + "\r\n    " + nMileage + "\0";
                    }
                    else
                    {    //No Movimiento
                        text = "\0\u0004\u0002\0        17" + strSpaces + array[3] + "  $GPRMC," + strTime + ".00,A," + strLat + "," + cLat + "," + strLon +
                               "," + cLon + "," + array[6] + "," + array[7] + "," + strDate + ",0.0," + cLon + ",A*" + array[18].Substring(0, 2).ToString() + "\r\n    " + nMileage + "\0";
                    }
                    break;
            }
            return text;
        }

        /// <summary>
        /// Converts GL100 reports, whose fields sit at fixed positions: unit id at 2 (with "GL100-"
        /// removed), longitude 11, latitude 12 and date-time 13. The converted coordinates are
        /// written back into the array. Speed and course from array[7] and array[8] are copied as
        /// received, and the odometer line is always "0". Only GTTRI and GTSOS produce output;
        /// other types return the frame unchanged.
        /// </summary>
        public static string Queclink_GL100(string strTrama)
        {
            string text = strTrama;
            char[] delimiterChars = { ',' };
            string strSpaces = "";
            string[] array = text.Split(delimiterChars, StringSplitOptions.None);
            char cLat;
            char cLon;

            char[] delimiterChars2 = { '.' };
            array[2] = array[2].Replace("GL100-", "").ToString();

            strSpaces = Espacios(array[2].ToString());
            // Same sign rule as the other converters: a negative value picks 'S' or 'W' and is
            // made positive before the split.
            if (Convert.ToDouble(array[12].ToString()) < 0.0)
            {
				cLat = 'S';
                array[12] = Convert.ToString(Convert.ToDouble(array[12].ToString())*-1);
            }
            else
            {
                cLat = 'N';
            }
            if (Convert.ToDouble(array[11].ToString()) < 0.0)
            {
				cLon = 'W';
                array[11] = Convert.ToString(Convert.ToDouble(array[11].ToString())*-1);
            }
            else
            {
				cLon = 'E';
            }
            string[] aLat = array[12].Split(delimiterChars2, StringSplitOptions.RemoveEmptyEntries);
            string[] aLon = array[11].Split(delimiterChars2, StringSplitOptions.RemoveEmptyEntries);
            aLat[1] = "." + aLat[1].ToString();
            aLat[1] = Convert.ToString(Convert.ToDecimal(aLat[1].ToString())*60m);
            if (Convert.ToDecimal(aLat[1].ToString()) > 10m)
            {
                array[12] = aLat[0] + aLat[1];
            }
            else
            {
                array[12] = aLat[0] + "0" + aLat[1];
            }
            aLon[1] = "." + aLon[1].ToString();
            aLon[1] = Convert.ToString(Convert.ToDecimal(aLon[1].ToString())*60m);
            if (Convert.ToDecimal(aLon[1].ToString()) > 10m)
            {
                array[11] = "0" + aLon[0] + aLon[1];
            }
            else
            {
                array[11] = "0" + aLon[0] + "0" + aLon[1];
            }
            // Same yyyyMMddHHmmss layout as in Queclink_GV100, taken from array[13].
            string strTime = array[13].Substring(8).ToString();
            string strDate = array[13].Substring(6, 2).ToString() + array[13].Substring(4, 2).ToString() + array[13].Substring(2, 2).ToString();
           
            switch (array[0].ToString())
            {
                // GTTRI and GTSOS differ only in their header. Both take the two characters after
                // "A*" from array[17].
                case "+RESP:GTTRI":
                    text = "\0\u0004\u0002\0         2" + strSpaces + array[2] + "  $GPRMC," + strTime + ".00,A," + array[12] +
                           "," + cLat + "," + array[11] + "," + cLon + "," + array[7] + "," + array[8] + "," + strDate + ",0.0," + cLat + ",A*" + array[17].Substring(0, 2).ToString() + "\r\n    0\0";
                    break;
                case "+RESP:GTSOS":
                    text = "\0\u0004\u0002\0         4" + strSpaces + array[2] + "  $GPRMC," + strTime + ".00,A," + array[12] +
                           "," + cLat + "," + array[11] + "," + cLon + "," + array[7] + "," + array[8] + "," + strDate + ",0.0," + cLat + ",A*" + array[17].Substring(0, 2).ToString() + "\r\n    0\0";
                    break;
            }
            return text;
        }

        /// <summary>
        /// Converts GL200 reports using the same more-than-21-fields split as Queclink_GV100, but
        /// with mileage at 18 or 16. The numeric unit id in array[3] goes into nVehUnit. Long
        /// frames also put array[19] into nBattery. Speed is written in knots rounded to one
        /// decimal, and the course as parsed. Unlisted report types return the frame unchanged.
        /// </summary>
        public static string Queclink_GL200(string strTrama)
        {
            string text = strTrama;
            char[] delimiterChars = { ',' };
            string strSpaces = "";
            string[] array = text.Split(delimiterChars, StringSplitOptions.None);
            char cLat;
            char cLon;

            char[] delimiterChars2 = { '.' };
            // nVehUnit is set before any other parsing, so a frame that fails later still leaves
            // its unit id in the shared field. A non-numeric id throws FormatException here.
            nVehUnit = Convert.ToInt32(array[3].ToString());
            strSpaces = Espacios(array[3].ToString());
            string strLat;
            string strLon;
            string strChecksum;
            if (array.Length > 21)
            {
                strLat = array[12];
                strLon = array[11];
            }
            else
            {
                strLat = array[10];
                strLon = array[9];
            }
            if (Convert.ToDouble(strLat) < 0.0)
            {
				cLat = 'S';
                strLat = Convert.ToString(Convert.ToDouble(strLat)*-1);
            }
            else
            {
				cLat = 'N';
            }
            if (Convert.ToDouble(strLon) < 0.0)
            {
				cLon = 'W';
                strLon = Convert.ToString(Convert.ToDouble(strLon)*-1);
            }
            else
            {
				cLon = 'E';
            }
            string[] aLat = strLat.Split(delimiterChars2, StringSplitOptions.RemoveEmptyEntries);
            string[] aLon = strLon.Split(delimiterChars2, StringSplitOptions.RemoveEmptyEntries);
            // Same degrees-to-minutes conversion: 19.4326 becomes "1925.9560", and longitude gets
            // a leading "0", e.g. "09907.9920".
            aLat[1] = "." + aLat[1].ToString();
            aLat[1] = Convert.ToString(Convert.ToDecimal(aLat[1].ToString())*60m);
            if (Convert.ToDecimal(aLat[1].ToString()) > 10m)
            {
                strLat = aLat[0] + aLat[1];
            }
            else
            {
                strLat = aLat[0] + "0" + aLat[1];
            }
            aLon[1] = "." + aLon[1].ToString();
            aLon[1] = Convert.ToString(Convert.ToDecimal(aLon[1].ToString())*60m);
            if (Convert.ToDecimal(aLon[1].ToString()) > 10m)
            {
                strLon = "0" + aLon[0] + aLon[1];
            }
            else
            {
                strLon = "0" + aLon[0] + "0" + aLon[1];
            }
            double nKm = 0.0;
            double nSpeed = 0.0;
            int nMileage = 0;
            double nCourse;
            string strDateTime;
            if (array.Length > 21)
            {
                strDateTime = array[13];
                // Mileage is scaled by 1000 and rounded, so "12.3" becomes 12300.
                nKm = Convert.ToDouble(array[18].ToString());
                nKm *= 1000.0;
                nMileage = Convert.ToInt32(nKm);
                nSpeed = Convert.ToDouble(array[8].ToString());
                nSpeed *= 0.5399;
                array[8] = Convert.ToInt32(nSpeed).ToString();
                nCourse = Convert.ToDouble(array[9].ToString());
                array[9] = Convert.ToInt32(nCourse).ToString();
                // The first two characters of array[20] (array[18] in short frames) are written
                // after "A*".
                strChecksum = array[20].Substring(0, 2).ToString();
                // nBattery is set only from long frames. Short frames leave the stored value
                // unchanged, which is 0 after UpdateBatteryLevel has run.
                nBattery = Convert.ToInt32(array[19].ToString());
            }
            else
            {
                strDateTime = array[11];
                nKm = Convert.ToDouble(array[16].ToString());
                nKm *= 1000.0;
                nMileage = Convert.ToInt32(nKm);
                nSpeed = Convert.ToDouble(array[6].ToString());
                nSpeed *= 0.5399;
                array[6] = Convert.ToInt32(nSpeed).ToString();
                nCourse = Convert.ToDouble(array[7].ToString());
                array[7] = Convert.ToInt32(nCourse).ToString();
                strChecksum = array[18].Substring(0, 2).ToString();
            }
            // Same yyyyMMddHHmmss layout: the time is taken from index 8, and characters 6–7, 4–5
            // and 2–3 give day, month and year.
            string strTime = strDateTime.Substring(8).ToString();
            string strDate = strDateTime.Substring(6, 2).ToString() + strDateTime.Substring(4, 2).ToString() + strDateTime.Substring(2, 2).ToString();
            // The output uses the knots value rounded to one decimal. For example, 20 * 0.5399 =
            // 10.798 is written as "10.8".
            nSpeed = Math.Round(nSpeed, 1);
            switch (array[0].ToString())
            {
                // GTFRI, GTINF, GTOMS, GTHBM and GTNMR share one header. GTSOS and GTIGN each have
                // their own, and GTIGF, GTIGL and GTIDA share another. The rest of the line is
                // identical for all of them.
                case "+RESP:GTFRI":
                    text = "\0\u0004\u0002\0         2" + strSpaces + array[3] + " $GPRMC," + strTime + ".00,A," + strLat + "," + cLat + "," +
                           strLon + "," + cLon + "," + nSpeed.ToString() + "," + nCourse.ToString() + "," + strDate + ",0.0," + cLon + ",A*" + strChecksum + "\r\n    " +
                           nMileage.ToString() + "\0";
                    break;
                case "+RESP:GTINF":
                    text = "\0\u0004\u0002\0         2" + strSpaces + array[3] + " $GPRMC," + strTime + ".00,A," + strLat + "," + cLat + "," +
                           strLon + "," + cLon + "," + nSpeed.ToString() + "," + nCourse.ToString() + "," + strDate + ",0.0," + cLon + ",A*" + strChecksum + "\r\n    " +
                           nMileage.ToString() + "\0";
                    break;
                case "+RESP:GTOMS":
                    text = "\0\u0004\u0002\0         2" + strSpaces + array[3] + " $GPRMC," + strTime + ".00,A," + strLat + "," + cLat + "," +
                           strLon + "," + cLon + "," + nSpeed.ToString() + "," + nCourse.ToString() + "," + strDate + ",0.0," + cLon + ",A*" + strChecksum + "\r\n    " +
                           nMileage.ToString() + "\0";
                    break;
                case "+RESP:GTHBM":
                    text = "\0\u0004\u0002\0         2" + strSpaces + array[3] + " $GPRMC," + strTime + ".00,A," + strLat + "," + cLat + "," +
                           strLon + "," + cLon + "," + nSpeed.ToString() + "," + nCourse.ToString() + "," + strDate + ",0.0," + cLon + ",A*" + strChecksum + "\r\n    " +
                           nMileage.ToString() + "\0";
                    break;
                case "+RESP:GTNMR":
                    text = "\0\u0004\u0002\0         2" + strSpaces + array[3] + " $GPRMC," + strTime + ".00,A," + strLat + "," + cLat + "," +
                           strLon + "," + cLon + "," + nSpeed.ToString() + "," + nCourse.ToString() + "," + strDate + ",0.0," + cLon + ",A*" + strChecksum + "\r\n    " +
                           nMileage.ToString() + "\0";
                    break;
                case "+RESP:GTSOS":
                    text = "\0\u0004\u0002\0         4" + strSpaces + array[3] + " $GPRMC," + strTime + ".00,A," + strLat + "," + cLat + "," +
                           strLon + "," + cLon + "," + nSpeed.ToString() + "," + nCourse.ToString() + "," + strDate + ",0.0," + cLon + ",A*" + strChecksum + "\r\n    " +
                           nMileage.ToString() + "\0";
                    break;
                case "+RESP:GTIGN":
                    text = "\0\u0004\u0002\0        20" + strSpaces + array[3] + " $GPRMC," + strTime + ".00,A," + strLat + "," + cLat + "," +
                           strLon + "," + cLon + "," + nSpeed.ToString() + "," + nCourse.ToString() + "," + strDate + ",0.0," + cLon + ",A*" + strChecksum + "\r\n    " +
                           nMileage.ToString() + "\0";
                    break;
                case "+RESP:GTIGF":
                    text = "\0\u0004\u0002\0        21" + strSpaces + array[3] + " $GPRMC," + strTime + ".00,A," + strLat + "," + cLat + "," +
                           strLon + "," + cLon + "," + nSpeed.ToString() + "," + nCourse.ToString() + "," + strDate + ",0.0," + cLon + ",A*" + strChecksum + "\r\n    " +
                           nMileage.ToString() + "\0";
                    break;
                case "+RESP:GTIGL":
                    text = "\0\u0004\u0002\0        21" + strSpaces + array[3] + " $GPRMC," + strTime + ".00,A," + strLat + "," + cLat + "," +
                           strLon + "," + cLon + "," + nSpeed.ToString() + "," + nCourse.ToString() + "," + strDate + ",0.0," + cLon + ",A*" + strChecksum + "\r\n    " +
                           nMileage.ToString() + "\0";
                    break;
                case "+RESP:GTSTT":
                    // In GTSTT, the state in array[4] chooses between two headers.
                    if (array[4].ToString() == "11" || array[4].ToString() == "12")  //Movimiento
                    {
                        text = "\0\u0004\u0002\0        16" + strSpaces + array[3] + " $GPRMC," + strTime + ".00,A," + strLat + "," + cLat + "," +
                           strLon + "," + cLon + "," + nSpeed.ToString() + "," + nCourse.ToString() + "," + strDate + ",0.0," + cLon + ",A*" + strChecksum + "\r\n    " +
                           nMileage.ToString() + "\0";
                    }
                    else
                    {    //No Movimiento
                        text = "\0\u0004\u0002\0        17" + strSpaces + array[3] + " $GPRMC," + strTime + ".00,A," + strLat + "," + cLat + "," +
                               strLon + "," + cLon + "," + nSpeed.ToString() + "," + nCourse.ToString() + "," + strDate + ",0.0," + cLon + ",A*" + strChecksum + "\r\n    " +
                               nMileage.ToString() + "\0";
                    }
                    break;
                case "+RESP:GTIDA":
                    text = "\0\u0004\u0002\0        21" + strSpaces + array[3] + " $GPRMC," + strTime + ".00,A," + strLat + "," + cLat + "," +
                           strLon + "," + cLon + "," + nSpeed.ToString() + "," + nCourse.ToString() + "," + strDate + ",0.0," + cLon + ",A*" + strChecksum + "\r\n    " +
                           nMileage.ToString() + "\0";
                    break;
            }
            return text;
        }
        #endregion
    }
}
