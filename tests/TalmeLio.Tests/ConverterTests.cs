/*
 * Checks each device converter on frmMain against output frames written out by hand. Expected
 * frames are built with Frame, and sample reports from Reports are varied with Set or Replace.
 * Headers checks only the 10-character event code, so one call covers many report types. Some
 * converters also leave values in private static fields of frmMain, which Static reads. Tests that
 * change shared static state (the connection, the Coban flags, the settings) put it back in
 * finally blocks, because every test shares one frmMain type and its statics.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using Xunit;

namespace TalmeLio.Tests
{
    /// <summary>
    /// Each converter on its device's report. Expected frames are written out by hand from the
    /// report values: ddmm.mmmm / dddmm.mmmm with N/S/E/W, km/h times 0.5399 as knots, ddmmyy,
    /// the event code right-aligned in 10, the unit id right-aligned in 22, the mileage after CRLF.
    /// </summary>
    public class ConverterTests
    {
        /// <summary>
        /// 14 spaces plus the 8-digit unit id make 22 characters, the right-aligned width the
        /// converters write; GetUnitID reads "86489303" back out of it.
        /// </summary>
        private static readonly string Id = new string(' ', 14) + "86489303";

        /// <summary>
        /// The header is 4 + 10 + 22 = 36 characters before rest. The one or two leading spaces in
        /// rest differ between converters and are part of the expected output.
        /// </summary>
        private static string Frame(string code, string rest) => "\0\u0004\u0002\0" + code.PadLeft(10) + Id + rest;

        /// <summary>
        /// Splitting on every comma numbers the fields from 0, with the report type at 0, and the
        /// last field keeps its trailing "$". Set(r, (0, "+RESP:GTSOS")) turns the sample into an
        /// SOS report with every other field equal. An index past the end throws.
        /// </summary>
        private static string Set(string report, params (int field, string value)[] changes)
        {
            string[] fields = report.Split(',');
            // Applied in order, so a later change to the same index wins.
            foreach (var change in changes) fields[change.field] = change.value;
            return string.Join(",", fields);
        }

        /// <summary>
        /// Compares characters 4 to 13 only, the right-aligned event code, so code "21" must appear
        /// as eight spaces then "21". Positions and checksums that change with the report type are
        /// not checked.
        /// </summary>
        private static void Headers(Func<string, string> convert, params (string report, string code)[] cases)
        {
            foreach (var c in cases)
                Assert.Equal(c.code.PadLeft(10), convert(c.report).Substring(4, 10));
        }

        /// <summary>
        /// Reads a private static of frmMain by name. The value is whatever the last converter call
        /// left, so each read must follow the call it checks.
        /// </summary>
        private static T Static<T>(string name) => Priv.Get<T>(typeof(frmMain), name);

        [Fact]
        public void GL200()
        {
            Assert.Equal(Frame("2", " $GPRMC,183045.00,A,1925.956480,N,09907.992540,W,24.6,180,150324,0.0,W,A*20\r\n    1523400\0"),
                frmMain.Queclink_GL200(Reports.GL200));
            // nBattery and nVehUnit are set as a side effect of the conversion above.
            Assert.Equal(85m, Static<decimal>("nBattery"));
            Assert.Equal(86489303, Static<int>("nVehUnit"));

            // Up to 21 fields: speed 6, heading 7, lon 9, lat 10, time 11, mileage 16.
            string stt = "+RESP:GTSTT,02010C,359710086489303,86489303,41,0,12.5,90,520.0,-70.669265,-33.448891,20240315183045,0730,0001,1A2B,3C4D,1523.4,,20240315183047,0A20$";
            // Worked numbers: 12.5 km/h * 0.5399 = 6.749, giving "6.7". -33.448891 is 33 degrees
            // and 0.448891*60 = 26.93346 minutes, giving "3326.933460,S". -70.669265 gives 70
            // degrees and 40.1559 minutes, so "07040.155900,W". Mileage 1523.4 becomes 1523400.
            // Field 4 is 41, which gives code 17.
            string sttFrame = Frame("17", " $GPRMC,183045.00,A,3326.933460,S,07040.155900,W,6.7,90,150324,0.0,W,A*20\r\n    1523400\0");
            Assert.Equal(sttFrame, frmMain.Queclink_GL200(stt));
            // The report has 20 fields; one more makes 21 and the frame stays the same.
            Assert.Equal(sttFrame, frmMain.Queclink_GL200(stt.Replace("0A20$", "0A20,X$")));

            string r = Reports.GL200;
            // For GTSTT the code depends on field 4: 11 and 12 give 16, while the sample's 41
            // gives 17. GTIGF, GTIGL and GTIDA all share 21.
            Headers(frmMain.Queclink_GL200,
                (Set(r, (0, "+RESP:GTINF")), "2"), (Set(r, (0, "+RESP:GTSOS")), "4"),
                (Set(r, (0, "+RESP:GTIGN")), "20"), (Set(r, (0, "+RESP:GTIGF")), "21"),
                (Set(r, (0, "+RESP:GTIGL")), "21"), (Set(r, (0, "+RESP:GTIDA")), "21"),
                (Set(r, (0, "+RESP:GTSTT"), (4, "11")), "16"), (Set(r, (0, "+RESP:GTSTT"), (4, "12")), "16"),
                (Set(r, (0, "+RESP:GTSTT")), "17"));
        }

        [Fact]
        public void GV300()
        {
            string frame = Frame("2", " $GPRMC,183045.00,A,1902.486400,N,09812.376380,W,33.6,270,150324,0.0,W,A*100\r\n    2318900\0");
            Assert.Equal(frame, frmMain.Queclink_GV300(Reports.GV300));
            // A "+BUFF:" prefix converts exactly as "+RESP:" does.
            Assert.Equal(frame, frmMain.Queclink_GV300(Reports.GV300.Replace("+RESP:GT", "+BUFF:GT")));

            string r = Reports.GV300;
            // GTHBM depends on field 5: "11" gives 12 and the sample value gives 13.
            Headers(frmMain.Queclink_GV300,
                (Set(r, (0, "+RESP:GTSOS")), "4"), (Set(r, (0, "+RESP:GTIGN")), "20"),
                (Set(r, (0, "+RESP:GTIGF")), "21"), (Set(r, (0, "+RESP:GTIGL")), "21"), (Set(r, (0, "+RESP:GTIDA")), "21"),
                (Set(r, (0, "+RESP:GTHBM"), (5, "11")), "12"), (Set(r, (0, "+RESP:GTHBM")), "13"),
                (Set(r, (0, "+RESP:GTSTT"), (4, "12")), "16"), (Set(r, (0, "+RESP:GTSTT")), "17"));
        }

        [Fact]
        public void GV100()
        {
            Assert.Equal(Frame("2", "  $GPRMC,183045.00,A,3326.933460,S,07040.155900,W,25,180,150324,0.0,W,A*00\r\n    1523400\0"),
                frmMain.Queclink_GV100(Reports.GV100));

            // GTSTT is short: speed 6, heading 7, lon 9, lat 10, time 11, no mileage.
            string stt = "+RESP:GTSTT,060100,359710086489303,GV100-86489303,11,1,45.6,180,520.0,-70.669265,-33.448891,20240315183045,0730,0001,1A2B,3C4D,00,20240315183047,0A1F$";
            // 45.6 km/h * 0.5399 = 24.62, which appears rounded to whole knots as "25". Mileage is
            // "0" because this report has none.
            Assert.Equal(Frame("16", "  $GPRMC,183045.00,A,3326.933460,S,07040.155900,W,25,180,150324,0.0,W,A*0A\r\n    0\0"),
                frmMain.Queclink_GV100(stt));

            string r = Reports.GV100;
            Headers(frmMain.Queclink_GV100,
                (Set(r, (0, "+RESP:GTRTL")), "2"), (Set(r, (0, "+RESP:GTSOS")), "4"),
                (Set(r, (0, "+RESP:GTIGN")), "20"), (Set(r, (0, "+RESP:GTIGF")), "21"),
                (Set(stt, (4, "12")), "16"), (Set(stt, (4, "42")), "17"));
        }

        [Fact]
        public void GV200()
        {
            Assert.Equal(Frame("2", "  $GPRMC,183045.00,A,1925.956480,N,09907.992540,W,25,180,150324,0.0,W,A*00\r\n    1523400\0"),
                frmMain.Queclink_GV200(Reports.GV200));

            string stt = "+RESP:GTSTT,350302,359710086489303,86489303,11,1,62.3,270,2150.0,-98.206273,19.041440,20240315183045,0334,0020,1A2B,3C4D,00,20240315183047,0A1F$";
            // 62.3 km/h * 0.5399 = 33.64, giving "34". 19.041440 gives 1902.486400,N, and
            // -98.206273 gives 98 degrees and 12.37638 minutes, west.
            Assert.Equal(Frame("16", "  $GPRMC,183045.00,A,1902.486400,N,09812.376380,W,34,270,150324,0.0,W,A*0A\r\n    0\0"),
                frmMain.Queclink_GV200(stt));

            string r = Reports.GV200;
            Headers(frmMain.Queclink_GV200,
                (Set(r, (0, "+RESP:GTSOS")), "4"), (Set(r, (0, "+RESP:GTIGN")), "20"), (Set(r, (0, "+RESP:GTIGF")), "21"),
                (Set(stt, (4, "12")), "16"), (Set(stt, (4, "21")), "17"));
        }

        [Fact]
        public void GV500()
        {
            // The protocol version (field 1) is dropped first, so the fields shift by one.
            Assert.Equal(Frame("2", "  $GPRMC,183045.00,A,3326.933460,S,07040.155900,W,25,180,150324,0.0,S,A*20\r\n    1523400\0"),
                frmMain.Queclink_GV500(Reports.GV500));
            Headers(frmMain.Queclink_GV500, (Set(Reports.GV500, (0, "+RESP:GTSOS")), "4"));
        }

        [Fact]
        public void GL100()
        {
            // The speed field is left out: GL100 passes its km/h value through unconverted.
            string frame = frmMain.Queclink_GL100(Reports.GL100);
            // Checked from both ends so that the speed field between them is not compared.
            Assert.StartsWith(Frame("2", "  $GPRMC,183045.00,A,2612.246180,S,02802.838300,E,"), frame);
            Assert.EndsWith(",180,150324,0.0,S,A*3C\r\n    0\0", frame);
            Headers(frmMain.Queclink_GL100, (Set(Reports.GL100, (0, "+RESP:GTSOS")), "4"));
        }

        [Fact]
        public void ATPlus()
        {
            Assert.Equal(Frame("2", " $GPRMC,183047.00,A,1902.486400,N,09812.376380,W,34,270,150324,0.0,N,A*0A\r\n    1523000\0"),
                frmMain.Prime_ATPlus(Reports.ATPlus));
            // The STT sample yields the same frame as the plain report, except for code 16.
            Assert.Equal(Frame("16", " $GPRMC,183047.00,A,1902.486400,N,09812.376380,W,34,270,150324,0.0,N,A*0A\r\n    1523000\0"),
                frmMain.Prime_ATPlus(Reports.ATPlusSTT));
            // Field 19 with decimals still converts.
            Assert.EndsWith("\r\n    1523400\0", frmMain.Prime_ATPlus(Set(Reports.ATPlus, (19, "1523.4"))));

            // Up to 21 fields, as an ignition report: speed 6, heading 7, lon 9, lat 10, time 11, mileage 16.
            string ign = "+RESP:GTIGN,350302,359710086489303,86489303,0,1,62.3,270,2150.0,-98.206273,19.041440,20240315183045,0334,0020,1A2B,3C4D,1523.4,,,85,0A1F$";
            // The time comes from field 11 (183045) here, where the samples above produce 183047.
            // 62.3 km/h gives 34 knots.
            Assert.Equal(Frame("20", " $GPRMC,183045.00,A,1902.486400,N,09812.376380,W,34,270,150324,0.0,N,A*0A\r\n    1523400\0"),
                frmMain.Prime_ATPlus(ign));

            string r = Reports.ATPlus;
            // GTRTL, GTNMR and GTINF all give 2. For STT, field 4 of 21 gives 16 and 42 gives 17.
            Headers(frmMain.Prime_ATPlus,
                (Set(r, (0, "+RESP:GTRTL")), "2"), (Set(r, (0, "+RESP:GTNMR")), "2"), (Set(r, (0, "+RESP:GTINF")), "2"),
                (Set(r, (0, "+RESP:GTSOS")), "4"),
                (Set(Reports.ATPlusSTT, (4, "21")), "16"), (Set(Reports.ATPlusSTT, (4, "42")), "17"));
        }

        [Fact]
        public void TT8850()
        {
            Assert.Equal(Frame("2", " $GPRMC,183047.00,A,2612.246180,S,02802.838300,E,25,180,150324,0.0,E,A*0A\r\n    0\0"),
                frmMain.TT8850(Reports.TT8850));
            // Read right after the TT8850 call, so the 85 comes from this report, not from GL200.
            Assert.Equal(85m, Static<decimal>("nBattery"));

            string r = Reports.TT8850;
            // The status value sits between an empty field and ",1,1,", so Replace edits it in
            // place. 21 and 41 both give 16, while the sample's 0 gives 17.
            Headers(frmMain.TT8850,
                (r.Replace("GTFRI", "GTINF"), "2"), (r.Replace("GTFRI", "GTSOS"), "4"),
                (r.Replace("GTFRI", "GTSTT").Replace(",,0,1,1,", ",,21,1,1,"), "16"),
                (r.Replace("GTFRI", "GTSTT").Replace(",,0,1,1,", ",,41,1,1,"), "16"),
                (r.Replace("GTFRI", "GTSTT"), "17"));
        }

        [Fact]
        public void TTPLUS()
        {
            Assert.Equal(Frame("2", " $GPRMC,183045.00,A,1925.9565,N,09907.9925,W,13.3,180.1,150324,0.0,W,A*3C\r\n    1523400\0"),
                frmMain.TTPLUS(Reports.TTPLUS));
            // The TTPLUS input already carries a padded event code ("2" right-aligned in 10 plus a
            // space); swapping it for "20" changes the output header to 20.
            Headers(frmMain.TTPLUS, (Reports.TTPLUS.Replace("         2 ", "        20 "), "20"));
        }

        [Fact]
        public void Enfora_takes_its_date_from_the_clock_six_hours_ahead()
        {
            // The date is read from the clock before and after the call, so the test passes even
            // if a day boundary falls between them. The frame must equal the report with its date
            // field swapped for either value.
            string before = DateTime.Now.AddHours(6).ToString("ddMMyy");
            string frame = frmMain.Enfora(Reports.Enfora);
            string after = DateTime.Now.AddHours(6).ToString("ddMMyy");
            Assert.Contains(frame, new[] { Reports.Enfora.Replace(",150324,", "," + before + ","), Reports.Enfora.Replace(",150324,", "," + after + ",") });
        }

        [Fact]
        public void SP4603()
        {
            string frame = Frame("2", " $GPRMC,183045.00,A,3326.933460,S,07040.155900,W,45,180,150324,0.0,W,A*0\r\n    1523400\0");
            Assert.Equal(frame, frmMain.SkyPatrol_SP4603(Reports.SP4603));
            // With ten or more fields COT, ADC and DTT move one field on.
            Assert.Equal(frame, frmMain.SkyPatrol_SP4603(Reports.SP4603.Replace(",COT:", ",RFI:0,COT:")));

            string r = Reports.SP4603;
            // Field 3 holds a hex event value: 9C gives 20, 1C gives 21, 98 gives 4 and A0 gives
            // 2.
            Headers(frmMain.SkyPatrol_SP4603,
                (Set(r, (3, "9C")), "20"), (Set(r, (3, "1C")), "21"), (Set(r, (3, "98")), "4"), (Set(r, (3, "A0")), "2"));
        }

        [Fact]
        public void ST7200()
        {
            Assert.Equal(Frame("2", "  $GPRMC,183045.00,A,2612.246180,S,02802.838300,E,25,180,150324,0.0,S,A*00\r\n    1523400\0"),
                frmMain.SkyPatrol_ST7200(Reports.ST7200));
        }

        [Fact]
        public void ARXX()
        {
            // 28 mph is 45.1 km/h, 24.3 knots; 947 miles is 1524007 m; checksum 0x3C is 60.
            Assert.Equal(Frame("2", "  $GPRMC,183045.00,A,1925.9560,N,09907.9920,W,24.3,180,150324,0.0,W,A*60\r\n    1524007\0"),
                frmMain.Oigo_ARXX(Reports.ARXX));
            Assert.Equal(86489303, Static<int>("nVehUnit"));
            // Latitude and longitude are signed: FFD823EA is -2612246, south; 002AC496 is 2802838, east.
            Assert.Contains(",A,2612.2460,S,02802.8380,E,",
                frmMain.Oigo_ARXX(Reports.ARXX.Replace("001D6344" + "FF68D0E8", "FFD823EA" + "002AC496")));

            // The first two characters are the event value in hex, so each case prefixes a new
            // one: 15 and 33 both give 2, 05 gives 4, 12 gives 20, 13 gives 21, 19 gives 17, 1A
            // gives 16, 0E gives 12 and 0F gives 13.
            string rest = Reports.ARXX.Substring(2);
            Headers(frmMain.Oigo_ARXX,
                ("15" + rest, "2"), ("05" + rest, "4"), ("12" + rest, "20"), ("13" + rest, "21"),
                ("19" + rest, "17"), ("1A" + rest, "16"), ("0E" + rest, "12"), ("0F" + rest, "13"), ("33" + rest, "2"));
        }

        [Fact]
        public void TEMP_reads_unit_and_both_temperatures_and_returns_the_report()
        {
            // TEMP hands the report back unchanged; its effect is the three statics read below,
            // and -18.2 shows that negative temperatures survive.
            Assert.Equal(Reports.TMP, frmMain.TEMP(Reports.TMP));
            Assert.Equal(86489303, Static<int>("nVehUnit"));
            Assert.Equal(4.5m, Static<decimal>("nTemp1"));
            Assert.Equal(-18.2m, Static<decimal>("nTemp2"));
        }

        [Fact]
        public void COBAN_303F()
        {
            // Without a database the stored position is zeros, so the distance and mileage are 0.
            FieldInfo connection = typeof(frmMain).GetField("connection", BindingFlags.Static | BindingFlags.NonPublic);
            // The real connection is saved and put back in finally, so later tests keep it.
            object saved = connection.GetValue(null);
            // A new SqlConnection with no connection string.
            connection.SetValue(null, new System.Data.SqlClient.SqlConnection());
            try
            {
                // Set true first, so the assert below shows that a full report clears it.
                frmMain.bCobanHeartBeat = true;
                string frame = frmMain.COBAN_303F(Reports.Coban);
                string stable = Frame("2", " $GPRMC,183045.00,A,2612.24620,S,02802.83830,E,25,180,150324,0.0,E,");
                Assert.StartsWith(stable, frame);
                // Only the shape after the fixed part is checked: one capital letter, "*", two
                // digits, CRLF, four spaces, "0" and NUL.
                Assert.Matches("^[A-Z]\\*[0-9]{2}\r\n    0\0$", frame.Substring(stable.Length));
                Assert.False(frmMain.bCobanHeartBeat);
                Assert.True(frmMain.bFuelActive);
                Assert.Equal(45m, Static<decimal>("nFuel"));

                string r = Reports.Coban;
                // The event keyword picks the code: "help me" gives 4, "acc on" 20, "acc off" 21
                // and "move" 17.
                Headers(frmMain.COBAN_303F,
                    (r.Replace(",tracker,", ",help me,"), "4"), (r.Replace(",tracker,", ",acc on,"), "20"),
                    (r.Replace(",tracker,", ",acc off,"), "21"), (r.Replace(",tracker,", ",move,"), "17"));
            }
            finally
            {
                connection.SetValue(null, saved);
                // Both statics are reset so that the next test starts from false.
                frmMain.bFuelActive = false;
                frmMain.bCobanHeartBeat = false;
            }
        }

        [Fact]
        public void COBAN_303F_short_report_is_a_heartbeat_only_when_the_setting_is_on()
        {
            // Settings.Default of the program; changes here stay in memory and are reset in
            // finally.
            var settings = Priv.Settings;
            try
            {
                settings["bCB303FHeartBeat"] = true;
                // The short report comes back unchanged either way; only bCobanHeartBeat follows
                // the setting.
                Assert.Equal(Reports.CobanHeartBeat, frmMain.COBAN_303F(Reports.CobanHeartBeat));
                Assert.True(frmMain.bCobanHeartBeat);

                settings["bCB303FHeartBeat"] = false;
                Assert.Equal(Reports.CobanHeartBeat, frmMain.COBAN_303F(Reports.CobanHeartBeat));
                Assert.False(frmMain.bCobanHeartBeat);
            }
            finally
            {
                settings["bCB303FHeartBeat"] = false;
                frmMain.bCobanHeartBeat = false;
            }
        }

        private static object BareForm()
        {
            // Makes a frmMain without running its constructor, so there are no controls, handle or
            // sockets. Only methods that need no constructed state can be called on it.
            object form = FormatterServices.GetUninitializedObject(typeof(frmMain));
            // Keeps the finalizer from running on the object that was never constructed.
            GC.SuppressFinalize(form);
            return form;
        }

        [Fact]
        public void ReplaceChars_turns_escapes_into_characters()
        {
            // <n> up to 255 becomes that character and <CR><LF> become CRLF. "<256>" and the
            // unclosed "<CR" stay as literal text.
            Assert.Equal("\0\u0004\u0002\0AT$TTDEVID?\r\n\u00FF<256><CR",
                Priv.Call(BareForm(), "ReplaceChars", "<0><4><2><0>AT$TTDEVID?<CR><LF><255><256><CR"));
        }

        [Fact]
        public void GetUnitID_takes_the_token_before_GPRMC()
        {
            object form = BareForm();
            string rest = "$GPRMC,183045.00,A,1925.9565,N,09907.9925,W,24.6,180.0,150324,0.0,W,A*3C\r\n    1523400\0";
            // One or two spaces before $GPRMC both yield the id.
            Assert.Equal("86489303", Priv.Call(form, "GetUnitID", Frame("2", " " + rest)));
            Assert.Equal("86489303", Priv.Call(form, "GetUnitID", Frame("2", "  " + rest)));
            // A report with no GPRMC gives an empty string, not null.
            Assert.Equal("", Priv.Call(form, "GetUnitID", Reports.TMP));
        }
    }
}
