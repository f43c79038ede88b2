/*
 * Turns raw UDP datagrams from several tracker models into one framed `$GPRMC`-style sentence,
 * logs it, and forwards it through `udpAppl` when `status` is nonzero. Each `udp…_OnDataIn`
 * handler calls a parser such as `Prime_ATPlus` or `Oigo_ARXX` and then records the sender's
 * address and port under the unit id. The parsers also write the shared static fields `nVehUnit`
 * and `nBattery`, so a handler must read them after the parse call and before the next datagram
 * overwrites them. The remaining code covers distance and NMEA-to-decimal helpers, a query for a
 * unit's last stored position, random value helpers and small UI handlers for the command grid and
 * device menus.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using LastCoords = TalmeLio.Form1.LastCoords;

namespace TalmeLio
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Splits a comma-separated report on commas, then rewrites its coordinate, speed and
        /// odometer fields. It re-emits the result as an event-coded `$GPRMC` frame chosen by the
        /// header in field 0. It also leaves the battery value and unit number in `nBattery` and
        /// `nVehUnit` for the caller.
        /// </summary>
        public static string Prime_ATPlus(string strTrama)
        {
            char hemisferio, oriente;
            string[] strLatitud, strLongitud; int nAux;

            string strDatos = strTrama;
            char[] splitchar = { ',' }; string prefijo = "";
            string[] cCadenaTrama = strDatos.Split(splitchar);
            char[] punto = { '.' };

            // `prefijo` comes from field 3, the same field later parsed as the unit number and
            // written right after `prefijo` in the frame.
            prefijo = Espacios(cCadenaTrama[3].ToString());

            // The field count picks the layout. With 21 or fewer fields, latitude is in field 10
            // and longitude in field 9. Longer reports hold them in fields 12 and 11. The speed
            // and odometer steps below branch on the same test.
            if (cCadenaTrama.Length <= 21)
            {
                // Only the sign decides the hemisphere letter. A negative value is then stored as
                // its magnitude, so the later split on '.' sees plain digits with no '-'.
                if (Convert.ToDouble(cCadenaTrama[10].ToString()) >= 0)
                    hemisferio = 'N';
                else
                {
                    hemisferio = 'S';
                    cCadenaTrama[10] = Convert.ToString(Convert.ToDouble(cCadenaTrama[10].ToString()) * -1);
                }

                if (Convert.ToDouble(cCadenaTrama[9].ToString()) >= 0)
                    oriente = 'E';
                else
                {
                    oriente = 'W';
                    cCadenaTrama[9] = Convert.ToString(Convert.ToDouble(cCadenaTrama[9].ToString()) * -1);
                }

                // Each coordinate must have a fractional part: without a '.', the split leaves one
                // element and indexing [1] throws. The exception reaches the handler's catch.
                strLongitud = cCadenaTrama[9].Split(punto, StringSplitOptions.RemoveEmptyEntries);
                strLatitud = cCadenaTrama[10].Split(punto, StringSplitOptions.RemoveEmptyEntries);

                // The fraction of a degree becomes minutes. For example, -99.123456 in field 9
                // gives 'W', then parts "99" and "123456", then .123456 × 60 = 7.40736 minutes.
                strLongitud[1] = "." + strLongitud[1].ToString();
                strLongitud[1] = Convert.ToString(Convert.ToDecimal(strLongitud[1].ToString()) * 60);
                // Minutes of 10 or less get a "0" inserted so the minutes keep two integer digits.
                // The longitude also gets a leading "0" for three degree digits, so the example
                // above becomes "09907.40736".
                if (Convert.ToDecimal(strLongitud[1].ToString()) <= 10)
                    cCadenaTrama[9] = "0" + strLongitud[0] + "0" + strLongitud[1];
                else
                    cCadenaTrama[9] = "0" + strLongitud[0] + strLongitud[1];

                strLatitud[1] = "." + strLatitud[1].ToString();
                strLatitud[1] = Convert.ToString(Convert.ToDecimal(strLatitud[1].ToString()) * 60);
                if (Convert.ToDecimal(strLatitud[1].ToString()) <= 10)
                    cCadenaTrama[10] = strLatitud[0] + "0" + strLatitud[1];
                else
                    cCadenaTrama[10] = strLatitud[0] + strLatitud[1];
            }
            else
            {
                // In the long layout, field 12 drives N/S and field 11 drives E/W. The array named
                // `strLongitud` therefore holds field 12 (the latitude), and the leading "0" for
                // three degree digits goes onto field 11.
                if (Convert.ToDouble(cCadenaTrama[12].ToString()) >= 0)
                    hemisferio = 'N';
                else
                {
                    hemisferio = 'S';
                    cCadenaTrama[12] = Convert.ToString(Convert.ToDouble(cCadenaTrama[12].ToString()) * -1);
                }

                if (Convert.ToDouble(cCadenaTrama[11].ToString()) >= 0)
                    oriente = 'E';
                else
                {
                    oriente = 'W';
                    cCadenaTrama[11] = Convert.ToString(Convert.ToDouble(cCadenaTrama[11].ToString()) * -1);
                }

                strLongitud = cCadenaTrama[12].Split(punto, StringSplitOptions.RemoveEmptyEntries);
                strLatitud = cCadenaTrama[11].Split(punto, StringSplitOptions.RemoveEmptyEntries);

                strLongitud[1] = "." + strLongitud[1].ToString();
                strLongitud[1] = Convert.ToString(Convert.ToDecimal(strLongitud[1].ToString()) * 60);
                if (Convert.ToDecimal(strLongitud[1].ToString()) <= 10)
                    cCadenaTrama[12] = strLongitud[0] + "0" + strLongitud[1];
                else
                    cCadenaTrama[12] = strLongitud[0] + strLongitud[1];

                strLatitud[1] = "." + strLatitud[1].ToString();
                strLatitud[1] = Convert.ToString(Convert.ToDecimal(strLatitud[1].ToString()) * 60);
                if (Convert.ToDecimal(strLatitud[1].ToString()) <= 10)
                    cCadenaTrama[11] = "0" + strLatitud[0] + "0" + strLatitud[1];
                else
                    cCadenaTrama[11] = "0" + strLatitud[0] + strLatitud[1];
            }

            double nTemp = 0; double nAux2 = 0; int nOdometroAux = 0;
            if (cCadenaTrama.Length <= 21)
            {
                // Field 16 in the short layout, or field 19 in the long one, is scaled by 1000
                // into the integer odometer that ends every frame.
                nTemp = Convert.ToDouble(cCadenaTrama[16].ToString());
                nOdometroAux = Convert.ToInt32(nTemp * 1000); //aux1 pasa a ser el odometro                
                nAux2 = Convert.ToDouble(cCadenaTrama[6].ToString());
                // Speed is scaled and rounded to an integer. For example, 100 × 0.5399 = 53.99,
                // which `Convert.ToInt32` rounds to 54. The result is written back into the field
                // the frame reads as speed.
                nAux = Convert.ToInt32(nAux2 * 0.5399); //aux3                
                cCadenaTrama[6] = nAux.ToString();
            }
            else
            {
                nTemp = Convert.ToDouble(cCadenaTrama[19].ToString());
                nOdometroAux = Convert.ToInt32(nTemp * 1000); //aux1 pasa a ser el odometro;                
                nAux2 = Convert.ToDouble(cCadenaTrama[8].ToString());
                nAux = Convert.ToInt32(nAux2 * 0.5399); //aux3;                
                cCadenaTrama[8] = nAux.ToString();
            }

            // Both fields are taken from fixed positions in either layout, so in the long layout
            // field 19 feeds both the odometer and `nBattery`. Either conversion throws on a
            // non-numeric value, after the frame fields above were already rewritten.
            nBattery = Convert.ToDecimal(cCadenaTrama[19].ToString());
            nVehUnit = Convert.ToInt32(cCadenaTrama[3].ToString());

            // A header not listed here leaves `strTrama` as the original input, so the caller
            // forwards the raw report unchanged.
            string strHeader = cCadenaTrama[0].ToString();
            switch (strHeader)
            {
                case "+RESP:GTFRI":
                    {
                        // The frame starts with a fixed four-character lead and a right-aligned
                        // 10-character event code ("2" here), then `prefijo`, the unit id and the
                        // sentence. Field 20 supplies the time from character 8 onward, and the
                        // date from its digit pairs at 6, 4 and 2 in that order. The first two
                        // characters of field 21 follow "A*", then CR LF, four spaces, the
                        // odometer and a trailing NUL.
                        strTrama = "\0\u0004\u0002\0" + "         2"
                                   + prefijo + cCadenaTrama[3] + " $GPRMC," + cCadenaTrama[20].Substring(8).ToString() + ".00,A" + ","
                                   + cCadenaTrama[12] + "," + hemisferio.ToString() + "," + cCadenaTrama[11] + "," + oriente.ToString() + ","
                                   + cCadenaTrama[8] + "," + cCadenaTrama[9] + "," + cCadenaTrama[20].Substring(6, 2).ToString() + cCadenaTrama[20].Substring(4, 2).ToString() + cCadenaTrama[20].Substring(2, 2).ToString() + ",0.0,"
                                   + hemisferio.ToString() + ",A*" + cCadenaTrama[21].Substring(0, 2).ToString() + "\r\n    " + (nOdometroAux).ToString() + "\0";//Prime.ATplus
                        break;
                    }
                case "+RESP:GTRTL":
                    {
                        strTrama = "\0\u0004\u0002\0" + "         2"
                                   + prefijo + cCadenaTrama[3] + " $GPRMC," + cCadenaTrama[20].Substring(8).ToString() + ".00,A" + ","
                                   + cCadenaTrama[12] + "," + hemisferio.ToString() + "," + cCadenaTrama[11] + "," + oriente.ToString() + ","
                                   + cCadenaTrama[8] + "," + cCadenaTrama[9] + "," + cCadenaTrama[20].Substring(6, 2).ToString() + cCadenaTrama[20].Substring(4, 2).ToString() + cCadenaTrama[20].Substring(2, 2).ToString() + ",0.0,"
                                   + hemisferio.ToString() + ",A*" + cCadenaTrama[21].Substring(0, 2).ToString() + "\r\n    " + (nOdometroAux).ToString() + "\0";//Prime.ATplus
                        break;
                    }
                case "+RESP:GTNMR":
                    {
                        strTrama = "\0\u0004\u0002\0" + "         2"
                                   + prefijo + cCadenaTrama[3] + " $GPRMC," + cCadenaTrama[20].Substring(8).ToString() + ".00,A" + ","
                                   + cCadenaTrama[12] + "," + hemisferio.ToString() + "," + cCadenaTrama[11] + "," + oriente.ToString() + ","
                                   + cCadenaTrama[8] + "," + cCadenaTrama[9] + "," + cCadenaTrama[20].Substring(6, 2).ToString() + cCadenaTrama[20].Substring(4, 2).ToString() + cCadenaTrama[20].Substring(2, 2).ToString() + ",0.0,"
                                   + hemisferio.ToString() + ",A*" + cCadenaTrama[21].Substring(0, 2).ToString() + "\r\n    " + (nOdometroAux).ToString() + "\0";//Prime.ATplus
                        break;
                    }
                case "+RESP:GTINF":
                    {
                        strTrama = "\0\u0004\u0002\0" + "         2"
                                   + prefijo + cCadenaTrama[3] + " $GPRMC," + cCadenaTrama[20].Substring(8).ToString() + ".00,A" + ","
                                   + cCadenaTrama[12] + "," + hemisferio.ToString() + "," + cCadenaTrama[11] + "," + oriente.ToString() + ","
                                   + cCadenaTrama[8] + "," + cCadenaTrama[9] + "," + cCadenaTrama[20].Substring(6, 2).ToString() + cCadenaTrama[20].Substring(4, 2).ToString() + cCadenaTrama[20].Substring(2, 2).ToString() + ",0.0,"
                                   + hemisferio.ToString() + ",A*" + cCadenaTrama[21].Substring(0, 2).ToString() + "\r\n    " + (nOdometroAux).ToString() + "\0";//Prime.ATplus
                        break;
                    }
                case "+RESP:GTSOS":
                    {
                        // Same layout as the position reports above; only the event code differs
                        // (4).
                        strTrama = "\0\u0004\u0002\0" + "         4"
                                   + prefijo + cCadenaTrama[3] + " $GPRMC," + cCadenaTrama[20].Substring(8).ToString() + ".00,A" + ","
                                   + cCadenaTrama[12] + "," + hemisferio.ToString() + "," + cCadenaTrama[11] + "," + oriente.ToString() + ","
                                   + cCadenaTrama[8] + "," + cCadenaTrama[9] + "," + cCadenaTrama[20].Substring(6, 2).ToString() + cCadenaTrama[20].Substring(4, 2).ToString() + cCadenaTrama[20].Substring(2, 2).ToString() + ",0.0,"
                                   + hemisferio.ToString() + ",A*" + cCadenaTrama[21].Substring(0, 2).ToString() + "\r\n    " + (nOdometroAux).ToString() + "\0";//Prime.ATplus
                        break;
                    }
                case "+RESP:GTIGN":
                    {
                        // Ignition reports read the short-layout positions instead: time from
                        // field 11, coordinates from 10 and 9, speed from 6, the next field from
                        // 7, and the two characters after "A*" from field 20. They therefore rely
                        // on the first branch having rewritten fields 9, 10 and 6. The code is 20
                        // here and 21 for `GTIGF`.
                        strTrama = "\0\u0004\u0002\0" + "        20"
                                   + prefijo + cCadenaTrama[3] + " $GPRMC," + cCadenaTrama[11].Substring(8).ToString() + ".00,A" + ","
                                   + cCadenaTrama[10] + "," + hemisferio.ToString() + "," + cCadenaTrama[9] + "," + oriente.ToString() + ","
                                   + cCadenaTrama[6] + "," + cCadenaTrama[7] + "," + cCadenaTrama[11].Substring(6, 2).ToString() + cCadenaTrama[11].Substring(4, 2).ToString() + cCadenaTrama[11].Substring(2, 2).ToString() + ",0.0,"
                                   + hemisferio.ToString() + ",A*" + cCadenaTrama[20].Substring(0, 2).ToString() + "\r\n    " + (nOdometroAux).ToString() + "\0";//Prime.ATplus
                        break;
                    }
                case "+RESP:GTIGF":
                    {
                        strTrama = "\0\u0004\u0002\0" + "        21"
                                   + prefijo + cCadenaTrama[3] + " $GPRMC," + cCadenaTrama[11].Substring(8).ToString() + ".00,A" + ","
                                   + cCadenaTrama[10] + "," + hemisferio.ToString() + "," + cCadenaTrama[9] + "," + oriente.ToString() + ","
                                   + cCadenaTrama[6] + "," + cCadenaTrama[7] + "," + cCadenaTrama[11].Substring(6, 2).ToString() + cCadenaTrama[11].Substring(4, 2).ToString() + cCadenaTrama[11].Substring(2, 2).ToString() + ",0.0,"
                                   + hemisferio.ToString() + ",A*" + cCadenaTrama[20].Substring(0, 2).ToString() + "\r\n    " + (nOdometroAux).ToString() + "\0";//Prime.ATplus
                        break;
                    }
                case "+RESP:GTSTT":
                    // Field 4 picks the code: "21" or "41" gives 16, and any other value gives 17.
                    // The `break` sits inside each branch, so both paths leave the switch.
                    if (cCadenaTrama[4].ToString() == "21" || cCadenaTrama[4].ToString() == "41")
                    {
                        strTrama = "\0\u0004\u0002\0" + "        16"
                                   + prefijo + cCadenaTrama[3] + " $GPRMC," + cCadenaTrama[20].Substring(8).ToString() + ".00,A" + ","
                                   + cCadenaTrama[12] + "," + hemisferio.ToString() + "," + cCadenaTrama[11] + "," + oriente.ToString() + ","
                                   + cCadenaTrama[8] + "," + cCadenaTrama[9] + "," + cCadenaTrama[20].Substring(6, 2).ToString() + cCadenaTrama[20].Substring(4, 2).ToString() + cCadenaTrama[20].Substring(2, 2).ToString() + ",0.0,"
                                   + hemisferio.ToString() + ",A*" + cCadenaTrama[21].Substring(0, 2).ToString() + "\r\n    " + (nOdometroAux).ToString() + "\0";//Prime.ATplus
                        break;
                    }
                    else
                    {
                        strTrama = "\0\u0004\u0002\0" + "        17"
                                   + prefijo + cCadenaTrama[3] + " $GPRMC," + cCadenaTrama[20].Substring(8).ToString() + ".00,A" + ","
                                   + cCadenaTrama[12] + "," + hemisferio.ToString() + "," + cCadenaTrama[11] + "," + oriente.ToString() + ","
                                   + cCadenaTrama[8] + "," + cCadenaTrama[9] + "," + cCadenaTrama[20].Substring(6, 2).ToString() + cCadenaTrama[20].Substring(4, 2).ToString() + cCadenaTrama[20].Substring(2, 2).ToString() + ",0.0,"
                                   + hemisferio.ToString() + ",A*" + cCadenaTrama[21].Substring(0, 2).ToString() + "\r\n    " + (nOdometroAux).ToString() + "\0";//Prime.ATplus
                        break;
                    }
            }

            return strTrama;
        }

        /// <summary>
        /// Decodes a fixed-width hexadecimal report into the same framed `$GPRMC` layout as
        /// `Prime_ATPlus`, and sets `nVehUnit` as it goes. Unlike that method, every report type,
        /// including an unknown one, produces a frame.
        /// </summary>
        public static string Oigo_ARXX(string strTrama)
        {
            string strDatos = strTrama;
            char[] splitchar = { ',' }; string prefijo = "";
            List<string> cCadenaTrama = new List<string>();
            // The report is cut into 17 slices of widths 2,16,16,8,8,8,4,4,2,2,2,2,2,2,2,2,8,
            // which is 90 characters. Shorter input makes a `Substring` throw, and characters past
            // 90 are ignored.
            cCadenaTrama.Add(strDatos.Substring(0, 2));
            strDatos = strDatos.Remove(0, 2);
            cCadenaTrama.Add(strDatos.Substring(0, 16));
            strDatos = strDatos.Remove(0, 16);
            cCadenaTrama.Add(strDatos.Substring(0, 16));
            strDatos = strDatos.Remove(0, 16);
            cCadenaTrama.Add(strDatos.Substring(0, 8));
            strDatos = strDatos.Remove(0, 8);
            cCadenaTrama.Add(strDatos.Substring(0, 8));
            strDatos = strDatos.Remove(0, 8);
            cCadenaTrama.Add(strDatos.Substring(0, 8));
            strDatos = strDatos.Remove(0, 8);
            cCadenaTrama.Add(strDatos.Substring(0, 4));
            strDatos = strDatos.Remove(0, 4);
            cCadenaTrama.Add(strDatos.Substring(0, 4));
            strDatos = strDatos.Remove(0, 4);
            cCadenaTrama.Add(strDatos.Substring(0, 2));
            strDatos = strDatos.Remove(0, 2);
            cCadenaTrama.Add(strDatos.Substring(0, 2));
            strDatos = strDatos.Remove(0, 2);
            cCadenaTrama.Add(strDatos.Substring(0, 2));
            strDatos = strDatos.Remove(0, 2);
            cCadenaTrama.Add(strDatos.Substring(0, 2));
            strDatos = strDatos.Remove(0, 2);
            cCadenaTrama.Add(strDatos.Substring(0, 2));
            strDatos = strDatos.Remove(0, 2);
            cCadenaTrama.Add(strDatos.Substring(0, 2));
            strDatos = strDatos.Remove(0, 2);
            cCadenaTrama.Add(strDatos.Substring(0, 2));
            strDatos = strDatos.Remove(0, 2);
            cCadenaTrama.Add(strDatos.Substring(0, 2));
            strDatos = strDatos.Remove(0, 2);
            cCadenaTrama.Add(strDatos.Substring(0, 8));
            string[] cCadenaTrama2 = cCadenaTrama.ToArray();
            char[] punto = { '.' };
            DateTime myHexDateTime;
            int nOdometroAux = 0;
            int anio;
            int segundos;
            int minutos;
            int hora;
            int dia;
            int mes;
            string sDate;
            string sTime;

            // Field 3 packs the timestamp in hex: one digit for the year offset from 2010, one for
            // the month, then two each for day, hour and minute. Each step removes the digits it
            // consumed. For example, an hour of "0A" becomes 10.
            anio = Convert.ToInt32(cCadenaTrama2[3].Substring(0, 1).ToString(), 16) + 2010;
            cCadenaTrama2[3] = cCadenaTrama2[3].Remove(0, 1);

            mes = Convert.ToInt32(cCadenaTrama2[3].Substring(0, 1).ToString(), 16);
            cCadenaTrama2[3] = cCadenaTrama2[3].Remove(0, 1);

            dia = Convert.ToInt32(cCadenaTrama2[3].Substring(0, 2).ToString(), 16);
            cCadenaTrama2[3] = cCadenaTrama2[3].Remove(0, 2);

            hora = Convert.ToInt32(cCadenaTrama2[3].Substring(0, 2).ToString(), 16);
            cCadenaTrama2[3] = cCadenaTrama2[3].Remove(0, 2);

            minutos = Convert.ToInt32(cCadenaTrama2[3].Substring(0, 2).ToString(), 16);
            cCadenaTrama2[3] = cCadenaTrama2[3].Remove(0, 2);

            // Seconds come from the separate field 11, not from field 3.
            segundos = Convert.ToInt32(cCadenaTrama2[11].ToString(), 16);

            // The `DateTime` constructor throws on an impossible value, such as month digit 0 or
            // day 0x20, and the whole datagram then goes to the handler's catch.
            myHexDateTime = new DateTime(anio, mes, dia, hora, minutos, segundos, 0);

            sDate = string.Format("{0:ddMMyy}", myHexDateTime);
            sTime = string.Format("{0:HHmmss}", myHexDateTime);

            // The unit id is the last eight characters of field 1, parsed as base 10, not hex, so
            // they must be decimal digits. The parsed number is left in `nVehUnit` for
            // `udpARXX_OnDataIn`.
            string strUnitId = cCadenaTrama2[1].Remove(0, 8).ToString();
            nVehUnit = Convert.ToInt32(strUnitId);
            prefijo = Espacios(strUnitId);

            string sLat = cCadenaTrama2[4];
            string sLon = cCadenaTrama2[5];
            string oriente, hemisferio;
            int nLatitud, nLongitud;

            //Latitud
            uint nLatHex = uint.Parse(sLat, System.Globalization.NumberStyles.HexNumber);
            // Latitude is treated as a signed 32-bit value. Below `int.MaxValue` it is north
            // as-is. Otherwise `Convert.ToInt32` with base 16 yields the negative value, and
            // negating gives the south magnitude. For example, "FFFFFF9C" gives -100, which
            // becomes 100 with 'S'.
            if (nLatHex < int.MaxValue)
            {
                hemisferio = "N";
                nLatitud = Convert.ToInt32(sLat, 16);
            }
            else
            {
                hemisferio = "S";
                nLatitud = Convert.ToInt32(sLat, 16) * -1;
            }

            //Longitud
            int Longitud = Convert.ToInt32(sLon, 16);
            // `nAllBits` is -1, so `nTwosComplement` works out to -`Longitud` in both branches and
            // `nLongitud` ends up as the magnitude. For example, `Longitud` = -100 gives -1 + 100
            // + 1 = 100 with 'W'. A positive 100 gives -100, negated back to 100 with 'E'.
            int nAllBits = Convert.ToInt32("FFFFFFFF", 16);
            int nOne = Convert.ToInt32("1", 16);

            if (Longitud >= 0)
            {
                oriente = "E";
                int nTwosComplement = nAllBits - Longitud + nOne;
                nLongitud = nTwosComplement * -1;
            }
            else
            {
                oriente = "W";
                int nTwosComplement = nAllBits - Longitud + nOne;
                nLongitud = nTwosComplement;
            }
            // Both magnitudes are now integer strings in DDMMmmm form: degrees, two minute digits,
            // then thousandths of a minute.
            sLat = nLatitud.ToString();
            sLon = nLongitud.ToString();

            string sMinDectAux; string sMinIntAux;
            // Example: "1923456" splits into "456", "23" and "19", so `newMin` is "23.456". The
            // next line gives 19 + 23.456/60 ≈ 19.390933 degrees. At least one degree digit must
            // remain, or converting the empty remainder throws.
            string sMin2DectAux = sLat.Substring(sLat.Length - 3);
            sLat = sLat.Remove(sLat.Length - 3, 3);
            sMinIntAux = sLat.Substring(sLat.Length - 2);
            sLat = sLat.Remove(sLat.Length - 2, 2);
            sMinDectAux = sLat;
            string newMin = sMinIntAux + "." + sMin2DectAux;

            sLat = Convert.ToString(Convert.ToDecimal(sMinDectAux) + Convert.ToDecimal(newMin) / 60);

            string sMinDect, sMinInt;
            string sMin2Dect = sLon.Substring(sLon.Length - 3);
            sLon = sLon.Remove(sLon.Length - 3, 3);
            sMinInt = sLon.Substring(sLon.Length - 2);
            sLon = sLon.Remove(sLon.Length - 2, 2);
            sMinDect = sLon;
            string newMin2 = sMinInt + "." + sMin2Dect;

            sLon = Convert.ToString(Convert.ToDecimal(sMinDect) + Convert.ToDecimal(newMin2) / 60);

            // The decimal degrees are turned back into minutes rounded to four places. In the
            // example, .390933… × 60 gives 23.456, so `sLat` becomes "1923.4560". Whole-degree
            // results have no '.', and indexing [1] then throws.
            string[] strLatitud = sLat.Split(punto, StringSplitOptions.RemoveEmptyEntries);
            string[] strLongitud = sLon.Split(punto, StringSplitOptions.RemoveEmptyEntries);

            strLatitud[1] = "." + strLatitud[1].ToString();
            decimal res0 = Math.Round(Convert.ToDecimal(strLatitud[1].ToString()) * 60, 4);
            strLatitud[1] = Convert.ToString(res0);
            // Minutes of 10 or less get a "0" so they keep two integer digits. The longitude below
            // also gets a leading "0" for three degree digits.
            if (Convert.ToDecimal(strLatitud[1].ToString()) > 10)
                sLat = strLatitud[0] + strLatitud[1];
            else
                sLat = strLatitud[0] + "0" + strLatitud[1];

            strLongitud[1] = "." + strLongitud[1].ToString();
            decimal res1 = Math.Round(Convert.ToDecimal(strLongitud[1].ToString()) * 60, 4);
            strLongitud[1] = Convert.ToString(res1);
            if (Convert.ToDecimal(strLongitud[1].ToString()) > 10)
                sLon = "0" + strLongitud[0] + strLongitud[1];
            else
                sLon = "0" + strLongitud[0] + "0" + strLongitud[1];

            int nOrientacion = 0, nAux2 = 0;
            double nAux = 0;

            // Field 7 is read as the heading, and field 16 is scaled by 1.6093 × 1000 into the
            // integer odometer.
            nOrientacion = Convert.ToInt32(cCadenaTrama2[7].ToString(), 16);
            nOdometroAux = Convert.ToInt32(Convert.ToInt32(cCadenaTrama2[16].ToString(), 16) * 1.6093 * 1000); //Aux1 pasa a ser el odometro
            nAux2 = Convert.ToInt32(cCadenaTrama2[8].ToString(), 16); // Aux2 pasa a ser la velocidad
            // Speed is rounded to one decimal after each scaling. For example, 0x3C = 60 gives
            // 96.558 → 96.6, then 96.6 × 0.5399 = 52.15… → 52.2.
            nAux = Math.Round(nAux2 * 1.6093, 1);
            nAux = Math.Round(nAux * 0.5399, 1); // Aux3 pasa a ser la velocidad
            // Field 13 is written after "A*" as a base-10 number, not as the hex digits received.
            int nChecksum = Convert.ToInt32(cCadenaTrama2[13].ToString(), 16);

            // Field 0 is the report type. "00" and "15" give event code 2, "05" gives 4, "12"
            // gives 20, "13" gives 21, "19" gives 17, "1A" gives 16, "0E" gives 12 and "0F" gives
            // 13. The default also uses 2.
            switch (cCadenaTrama2[0].ToString())
            {
                case "00"://General
                case "15":
                    // These frames put two spaces before `$GPRMC`, and the letter after ",0.0," is
                    // the E/W letter, not N/S as in `Prime_ATPlus`.
                    strTrama = "\0\u0004\u0002\0" + "         2"
                            + prefijo + strUnitId + "  $GPRMC," + sTime + ".00,A" + "," + sLat + "," + hemisferio.ToString()
                            + "," + sLon + "," + oriente.ToString() + "," + nAux.ToString() + "," + nOrientacion.ToString()
                            + "," + sDate + ",0.0," + oriente + ",A*" + nChecksum.ToString() + "\r\n    " + (nOdometroAux).ToString() + "\0";
                    break;
                case "05":
                    strTrama = "\0\u0004\u0002\0" + "         4"
                            + prefijo + strUnitId + "  $GPRMC," + sTime + ".00,A" + "," + sLat + "," + hemisferio.ToString()
                            + "," + sLon + "," + oriente.ToString() + "," + nAux.ToString() + "," + nOrientacion.ToString()
                            + "," + sDate + ",0.0," + oriente + ",A*" + nChecksum.ToString() + "\r\n    " + (nOdometroAux).ToString() + "\0";
                    break;
                case "12":
                    strTrama = "\0\u0004\u0002\0" + "        20" + prefijo + strUnitId + "  $GPRMC," + sTime + ".00,A"
                            + "," + sLat + "," + hemisferio.ToString() + "," + sLon + "," + oriente.ToString() + "," + nAux.ToString()
                            + "," + nOrientacion.ToString() + "," + sDate + ",0.0," + oriente + ",A*" + nChecksum.ToString() + "\r\n    " + (nOdometroAux).ToString() + "\0";
                    break;
                case "13":
                    strTrama = "\0\u0004\u0002\0" + "        21" + prefijo + strUnitId + "  $GPRMC," + sTime + ".00,A"
                            + "," + sLat + "," + hemisferio.ToString() + "," + sLon + "," + oriente.ToString() + "," + nAux.ToString()
                            + "," + nOrientacion.ToString() + "," + sDate + ",0.0," + oriente + ",A*" + nChecksum.ToString() + "\r\n    " + (nOdometroAux).ToString() + "\0";
                    break;
                case "19":
                    strTrama = "\0\u0004\u0002\0" + "        17" + prefijo + strUnitId + "  $GPRMC,"
                            + sTime + ".00,A" + "," + sLat + "," + hemisferio.ToString() + "," + sLon + "," + oriente.ToString() + ","
                            + nAux.ToString() + "," + nOrientacion.ToString() + "," + sDate + ",0.0," + oriente + ",A*" + nChecksum.ToString() + "\r\n    " + (nOdometroAux).ToString() + "\0";
                    break;
                case "1A":
                    strTrama = "\0\u0004\u0002\0" + "        16" + prefijo + strUnitId + "  $GPRMC,"
                            + sTime + ".00,A" + "," + sLat + "," + hemisferio.ToString() + "," + sLon + "," + oriente.ToString() + ","
                            + nAux.ToString() + "," + nOrientacion.ToString() + "," + sDate + ",0.0," + oriente + ",A*" + nChecksum.ToString() + "\r\n    " + (nOdometroAux).ToString() + "\0";
                    break;
                case "0E":
                    strTrama = "\0\u0004\u0002\0" + "        12" + prefijo + strUnitId + "  $GPRMC,"
                            + sTime + ".00,A" + "," + sLat + "," + hemisferio.ToString() + "," + sLon + "," + oriente.ToString() + ","
                            + nAux.ToString() + "," + nOrientacion.ToString() + "," + sDate + ",0.0," + oriente + ",A*" + nChecksum.ToString() + "\r\n    " + (nOdometroAux).ToString() + "\0";
                    break;
                case "0F":
                    strTrama = "\0\u0004\u0002\0" + "        13" + prefijo + strUnitId + "  $GPRMC,"
                            + sTime + ".00,A" + "," + sLat + "," + hemisferio.ToString() + "," + sLon + "," + oriente.ToString() + ","
                            + nAux.ToString() + "," + nOrientacion.ToString() + "," + sDate + ",0.0," + oriente + ",A*" + nChecksum.ToString() + "\r\n    " + (nOdometroAux).ToString() + "\0";
                    break;
                default://General
                    strTrama = "\0\u0004\u0002\0" + "         2" + prefijo + strUnitId + "  $GPRMC," + sTime + ".00,A"
                            + "," + sLat + "," + hemisferio.ToString() + "," + sLon + "," + oriente.ToString() + "," + nAux.ToString()
                            + "," + nOrientacion.ToString() + "," + sDate + ",0.0," + oriente + ",A*" + nChecksum.ToString() + "\r\n    " + (nOdometroAux).ToString() + "\0";
                    break;
            }

            return strTrama;
        }

        /// <summary>
        /// A failed decode logs the raw datagram and forwards nothing.
        /// </summary>
        private void udpARXX_OnDataIn(object sender, nsoftware.IPWorks.UdpportDataInEventArgs e)
        {
            string strIn = e.Datagram;

            try
            {
                strIn = Oigo_ARXX(strIn);
                // `nVehUnit` is shared static state written by `Oigo_ARXX`, so it must be read
                // right after the parse and then zeroed. Otherwise a later datagram whose parse
                // fails early would be registered under a stale unit.
                string VehId = nVehUnit.ToString();
                nVehUnit = 0;
                SetFlow("OIGO: " + strIn);
                // With `status` at 0, reports are only logged. Otherwise the sender's address and
                // port are recorded under the unit id and the frame is handed to `udpAppl`.
                if (status != 0)
                {
                    if (VehId.CompareTo("") != 0)
                    {
                        AddUnitToCollection(VehId, e.SourceAddress, e.SourcePort);
                    }
                    udpAppl.DataToSend = strIn;
                }
            }
            catch (Exception ex)
            {
                // If the parse threw, `strIn` still holds the raw datagram. If a later step threw,
                // it holds the converted frame.
                SetFlow("OIGO: " + strIn);
            }
        }

        private void dgOigo_SelectionChanged(object sender, EventArgs e)
        {
            // The guard skips the moments when the grid has no current row, such as while it is
            // being cleared or rebound.
            if (dgOigo.CurrentRow != null && dgOigo.CurrentRow.Index >= 0)
            {
                txtCmdName.Text = Convert.ToString(dgOigo.CurrentRow.Cells["colDescripcion4"].Value);
                txtCmdText.Text = Convert.ToString(dgOigo.CurrentRow.Cells["colComando4"].Value);
            }
        }

        private void btnSaveOigo_Click(object sender, EventArgs e)
        {
            // The relative path resolves against the process's current working directory.
            dsMain1.dtOIGO.WriteXml("OIGO.xml");
        }

        private void udpGV300_OnDataIn(object sender, nsoftware.IPWorks.UdpportDataInEventArgs e)
        {
            string strIn = e.Datagram;

            try
            {
                strIn = Queclink_GV300(strIn);
                // Here the unit id is taken from the converted frame, not from a static field.
                string VehId = GetUnitID(strIn);
                SetFlow("GV300: " + strIn);
                if (status != 0)
                {
                    if (VehId.CompareTo("") != 0)
                    {
                        AddUnitToCollection(VehId, e.SourceAddress, e.SourcePort);
                    }
                    udpAppl.DataToSend = strIn;
                }
            }
            catch (Exception ex)
            {
                SetFlow("GV300: " + strIn);
            }
        }

        /// <summary>
        /// This menu handler and the ones below each open a new modeless configuration window;
        /// repeated clicks open more instances.
        /// </summary>
        private void gV100ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            frmGV100 f = new frmGV100();
            f.Show();
        }

        private void gV200ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            frmGV200 f = new frmGV200();
            f.Show();
        }

        private void gV300ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            frmGV300 f = new frmGV300();
            f.Show();
        }

        private void gV500ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            frmGV500 f = new frmGV500();
            f.Show();
        }

        private void gL200ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            frmGL200 f = new frmGL200();
            f.Show();
        }

        private void aRXXToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmARXX f = new frmARXX();
            f.Show();
        }

        private void aTPLUSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmATPlus f = new frmATPlus();
            f.Show();
        }

        private void tT8850ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmTT8850 f = new frmTT8850();
            f.Show();
        }

        private void sP4603ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmSP4603 f = new frmSP4603();
            f.Show();
        }

        private void sT7200ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmSP7200 f = new frmSP7200();
            f.Show();
        }

        private void udpSP4603_OnDataIn(object sender, nsoftware.IPWorks.UdpportDataInEventArgs e)
        {
            string strIn = e.Datagram;

            try
            {
                strIn = SkyPatrol_SP4603(strIn);
                string VehId = GetUnitID(strIn);
                SetFlow("SP4603: " + strIn);
                if (status != 0)
                {
                    if (VehId.CompareTo("") != 0)
                    {
                        AddUnitToCollection(VehId, e.SourceAddress, e.SourcePort);
                    }
                    udpAppl.DataToSend = strIn;
                }
            }
            catch (Exception ex)
            {
                SetFlow("SP4603: " + strIn);
            }
        }

        private void udpATPlus_OnDataIn(object sender, nsoftware.IPWorks.UdpportDataInEventArgs e)
        {
            string strIn = e.Datagram;

            try
            {
                // Both statics are cleared first so values from an earlier datagram are never
                // reported for this one.
                nVehUnit = 0; nBattery = 0;
                strIn = Prime_ATPlus(strIn);
                string VehId = GetUnitID(strIn);
                SetFlow("Prime ATPlus: " + strIn + " ,Battery= " + nBattery.ToString());
                // The battery level is stored even when `status` is 0, so it is tracked whether or
                // not frames are forwarded.
                UpdateBatteryLevel(nVehUnit, nBattery);
                if (status != 0)
                {
                    if (VehId.CompareTo("") != 0)
                    {
                        AddUnitToCollection(VehId, e.SourceAddress, e.SourcePort);
                    }
                    udpAppl.DataToSend = strIn;
                }
            }
            catch (Exception ex)
            {
                // On failure, the battery update still runs with whatever `Prime_ATPlus` set
                // before throwing. That may be zero for both.
                SetFlow("Prime ATPlus: " + strIn + " ,Battery= " + nBattery.ToString());
                UpdateBatteryLevel(nVehUnit, nBattery);
            }
        }

        private void udpST7200_OnDataIn(object sender, nsoftware.IPWorks.UdpportDataInEventArgs e)
        {
            string strIn = e.Datagram;

            try
            {
                strIn = SkyPatrol_ST7200(strIn);
                string VehId = GetUnitID(strIn);
                SetFlow("ST7200: " + strIn);
                if (status != 0)
                {
                    if (VehId.CompareTo("") != 0)
                    {
                        AddUnitToCollection(VehId, e.SourceAddress, e.SourcePort);
                    }
                    udpAppl.DataToSend = strIn;
                }
            }
            catch (Exception ex)
            {
                SetFlow("ST7200: " + strIn);
            }
        }

        private void eco4LightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmECO4 f = new frmECO4();
            f.Show();
        }

        private void udpECO4_OnDataIn(object sender, nsoftware.IPWorks.UdpportDataInEventArgs e)
        {
            // ECO4 datagrams are forwarded unconverted. There is no try/catch, so anything thrown
            // by `GetUnitID`, `SetFlow` or `AddUnitToCollection` leaves this handler.
            string strIn = e.Datagram;
            string VehId = GetUnitID(strIn);
            SetFlow("ECO4: " + strIn);
            if (status != 0)
            {
                if (VehId.CompareTo("") != 0)
                {
                    AddUnitToCollection(VehId, e.SourceAddress, e.SourcePort);
                }
                udpAppl.DataToSend = strIn;
            }
        }

        private void cB303FToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmCB303F f = new frmCB303F();
            f.Show();
        }

        /// <summary>
        /// Returns the great-circle distance between two points given in decimal degrees, using the
        /// spherical law of cosines. The result is in statute miles unless `unit` selects another
        /// unit.
        /// </summary>
        public static double CalculateDistance(double lat1, double lon1, double lat2, double lon2, char unit)
        {
            double theta, dist;

            // A first point at exactly (0,0) counts as no previous position and yields 0.
            // Identical points also return 0 without evaluating `Acos`.
            if (lat1 == 0 && lon1 == 0)
                return 0;
            else
            {
                if ((lat1 == lat2) && (lon1 == lon2))
                {
                    return 0;
                }
                else
                {
                    theta = lon1 - lon2;
                    dist = Math.Sin(deg2rad(lat1)) * Math.Sin(deg2rad(lat2)) + Math.Cos(deg2rad(lat1)) * Math.Cos(deg2rad(lat2)) * Math.Cos(deg2rad(theta));
                    dist = Math.Acos(dist);
                    dist = rad2deg(dist);
                    // The central angle in degrees × 60 gives nautical miles, and × 1.1515 gives
                    // statute miles. For example, (0,1) to (0,0) gives 1° → 69.09 miles, or about
                    // 111.19 km with 'K'.
                    dist = dist * 60 * 1.1515;
                    // 'K' gives kilometres, 'N' nautical miles and 'M' metres. Any other character
                    // leaves the value in statute miles.
                    if (unit == 'K')
                    {
                        dist = dist * 1.609344;
                    }
                    else if (unit == 'N')
                    {
                        dist = dist * 0.8684;
                    }
                    else if (unit == 'M')
                    {
                        dist = dist * 1609.34;
                    }
                    return (dist);
                }
            }
        }

        public static double deg2rad(double deg)
        {
            return (deg * Math.PI / 180.0);
        }

        public static double rad2deg(double rad)
        {
            return (rad / Math.PI * 180.0);
        }

        /// <summary>
        /// Fetches the newest stored position and mileage for the vehicle whose unit number
        /// matches. It returns zeros when the query fails, and leaves the struct at its default
        /// when no row matches.
        /// </summary>
        private static LastCoords ReturnLastCoords(int VehId)
        {
            LastCoords oLastCoords = default(LastCoords);
            try
            {
                // Rows whose latitude or longitude equals 999 are skipped. Mileage is multiplied
                // by 1609.34, the same factor `CalculateDistance` uses for 'M'.
                string strSQL = "SELECT Top 1 Upd.Latitude, Upd.Longitude, Veh.Mileage*1609.34 as Mileage \r\n"
                        + "                           FROM dbo.VehicleUpdates Upd INNER JOIN dbo.Vehicles Veh On (Upd.VehID = Veh.VehID) \r\n"
                        + "                           Where Upd.VehID = (SELECT VehID FROM dbo.VehType Where UnitNumber = @UnitNumber) and (Latitude<>999 and Longitude<>999) Order By PCTime Desc";

                // `connection` is shared static state. It is opened only if needed and closed
                // again on both success and failure.
                if (connection.State != ConnectionState.Open)
                {
                    connection.Open();
                }

                SqlCommand cmd = new SqlCommand(strSQL, connection);
                cmd.Parameters.AddWithValue("@UnitNumber", VehId);
                SqlDataReader myReader = cmd.ExecuteReader();

                // `TOP 1` returns at most one row, so the loop body runs zero or one time.
                while (myReader.Read())
                {
                    oLastCoords.Latitude = Convert.ToDouble(myReader.GetValue(0).ToString());
                    oLastCoords.Longitude = Convert.ToDouble(myReader.GetValue(1).ToString());
                    oLastCoords.Mileage = Convert.ToDouble(myReader.GetValue(2).ToString());
                }

                myReader.Close(); cmd.Dispose();
                connection.Close();
            }
            catch (Exception e)
            {
                connection.Close();
                oLastCoords.Latitude = 0;
                oLastCoords.Longitude = 0;
                oLastCoords.Mileage = 0;
            }
            return oLastCoords;
        }

        public static decimal NmeaToDecimalLatitude(string strLatitud, char chLat)
        {
            string strDerecha, strIzq;

            // The two digits before '.' and everything after them are the minutes; the part before
            // them is the degrees. For example, "1923.4560" gives "19" and "23.4560", so 19 +
            // 23.456/60 = 19.390933 after rounding to six places. Input with no '.' or fewer than
            // two digits before it throws.
            strIzq = strLatitud.Substring(strLatitud.IndexOf('.') - 2);
            strDerecha = strLatitud.Remove(strLatitud.IndexOf('.') - 2);

            decimal dLatitude = decimal.Round(Convert.ToDecimal(strDerecha) + Convert.ToDecimal(strIzq) / 60, 6);

            // Only 'S' negates; any other character leaves the value positive.
            if (chLat == 'S')
            {
                dLatitude = dLatitude * -1;
            }

            return dLatitude;
        }

        public static decimal NmeaToDecimalLongitude(string strLongitud, char chLon)
        {
            string strDerecha, strIzq;

            // Same split as the latitude version. For example, "09907.4073" gives "099" and
            // "07.4073", which is 99.123455. 'W' makes it negative.
            strIzq = strLongitud.Substring(strLongitud.IndexOf('.') - 2);
            strDerecha = strLongitud.Remove(strLongitud.IndexOf('.') - 2);

            decimal dLongitude = decimal.Round(Convert.ToDecimal(strDerecha) + Convert.ToDecimal(strIzq) / 60, 6);

            if (chLon == 'W')
            {
                dLongitude = dLongitude * -1;
            }

            return dLongitude;
        }

        public static int RandomNumber(int min, int max)
        {
            // `max` is exclusive, and `min` greater than `max` throws
            // `ArgumentOutOfRangeException`.
            Random random = new Random();
            return random.Next(min, max);
        }

        public static string RandomString(int size)
        {
            StringBuilder builder = new StringBuilder();
            Random random = new Random();
            char ch;
            for (int i = 0; i < size; i++)
            {
                // `NextDouble` is in [0,1), so `Floor(26 × r + 65)` is always 65–90, the uppercase
                // letters 'A'–'Z'. A `size` of 0 returns an empty string.
                ch = Convert.ToChar(Convert.ToInt32(Math.Floor(26 * random.NextDouble() + 65)));
                builder.Append(ch);
            }
            return builder.ToString().ToUpper();
        }
    }
}
