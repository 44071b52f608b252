/*
 * Feeds NMEA text through a Receiver into the running program and checks the GPS screen, the raw
 * view, the decoded list and the program fields that the decoded fix sets. The cases are a good
 * fix, loss of signal after idle timer ticks, text in front of a sentence, a bad checksum and a
 * sentence split across two feeds.
 */
using System.Windows.Forms;
using Telnorel.EnhancedControls;
using Xunit;

public class GpsTests : ProgramTest {
	[Fact]
	public void GpsScreenShowsTheFixAndLosesTheSignalAfterFiveEmptyTicks() {
		using (Receiver gps = new Receiver()) {
			ProgramRun.Start(r => {
				r.OpenGps();
				r.Feed(gps, Receiver.Tokyo);
				Assert.Equal("8", r.Get<CEnhancedImageButton>("_imgsat").Text);
				// The fed $GPGGA carries 3540.8720 in ddmm.mmmm form, and 35 + 40.872/60 =
				// 35.6812. The longitude 139°46'01.56" shown in the decoded list is 139 +
				// 46.026/60 = 139.7671.
				Assert.Equal(35.68120, double.Parse(r.Field("var_geo_lat")), 5);
				Assert.Equal(139.76710, double.Parse(r.Field("var_geo_lon")), 5);
				Assert.Equal("40.0", r.Field("var_geo_alt"));
				// Only a range is checked for the distance from the origin, and the waypoint
				// distance must be the very same text.
				Assert.InRange(double.Parse(r.Field("var_ogn_distance")), 14000000, 15000000);
				Assert.Equal(r.Field("var_ogn_distance"), r.Field("var_wdist"));
				// Five timer ticks with nothing fed must turn the GPS flag off, close the serial
				// port and clear the satellite count on the button.
				for (int i = 0; i < 5; i++) r.Tick("_timer1");
				Assert.Equal("false", r.Field("var_gpson"));
				Assert.False(r.Get<global::Serial.Serial>("_serial1").PortOpen);
				Assert.Equal("", r.Get<CEnhancedImageButton>("_imgsat").Text);
			});
		}
	}

	[Fact]
	public void RawViewShowsTheTextFromGpgga() {
		using (Receiver gps = new Receiver()) {
			ProgramRun.Start(r => {
				r.Click("_mnuraw");
				r.OpenGps();
				// "noise" sits in front of the sentence on the same line. The decoder in
				// stubs/DecodeGPS starts from the last '$' of each line, and the raw box is
				// expected to begin at "$GPGGA".
				r.Feed(gps, "noise" + Receiver.Tokyo);
				Assert.True(r.Get<TextBox>("_txtgpsraw").Visible);
				Assert.StartsWith("$GPGGA,123456.00,3540.8720", r.Get<TextBox>("_txtgpsraw").Text);
			});
		}
	}

	[Fact]
	public void DecodedListShowsStatusSatellitesQualityHdopAndPosition() {
		using (Receiver gps = new Receiver()) {
			ProgramRun.Start(r => {
				r.Click("_imgsat");
				r.OpenGps();
				r.Feed(gps, Receiver.Tokyo);
				global::ListView.Listview list = r.Get<global::ListView.Listview>("_lv1");
				string shown = "";
				// Each row's Param and Value cells are joined and the row ends in "\n", so each
				// Contains below matches one whole row. Some labels have a space after the colon
				// and some do not.
				for (int i = 0; i < list.RowCount; i++) shown += list.Cellget("Param", i) + list.Cellget("Value", i) + "\n";
				Assert.Contains("Status: A\n", shown);
				Assert.Contains("Satellites: 08\n", shown);
				Assert.Contains("Quality:GPS SPS\n", shown);
				Assert.Contains("HDOP:0.9\n", shown);
				Assert.Contains("Decimal Lat:N 35.6812\n", shown);
				// 46.026 minutes is 46' plus 0.026 × 60 = 1.56".
				Assert.Contains("Sexagesimal Lon:E 139°46'01.56\"\n", shown);
			});
		}
	}

	[Fact]
	public void DecoderDropsBadChecksumsReadsSouthWestNegativeAndJoinsSplitSentences() {
		using (Receiver gps = new Receiver()) {
			ProgramRun.Start(r => {
				r.OpenGps();
				// An extra '0' before '*' changes the XOR of the characters between '$' and '*'
				// but not the given checksum, so the sentence is dropped and the latitude stays
				// empty.
				r.Feed(gps, Receiver.Tokyo.Replace("*", "0*"));
				Assert.Equal("", r.Field("var_geo_lat"));
				string south = Receiver.Fix("010203.00", "3351.9000", "S", "15112.6000", "W", "12.0");
				// The first 30 characters carry no line end, so GPSStream keeps them pending and
				// decodes nothing until the rest arrives.
				r.Feed(gps, south.Substring(0, 30));
				Assert.Equal("", r.Field("var_geo_lat"));
				r.Feed(gps, south.Substring(30));
				// 3351.9000 S is −(33 + 51.9/60) = −33.865, and 15112.6000 W is −(151 + 12.6/60) =
				// −151.21.
				Assert.Equal(-33.865, double.Parse(r.Field("var_geo_lat")), 5);
				Assert.Equal(-151.21, double.Parse(r.Field("var_geo_lon")), 5);
			});
		}
	}
}
