/*
 * Runs the program through ProgramRun, has a Receiver feed it one NMEA fix, and checks the
 * converter screen and the KML export against coordinates that can be worked out by hand. The fed
 * Tokyo fix is 35.6812 N, 139.7671 E, as GpsTests also asserts, so the UTM zone, band and both
 * datum shifts follow from it. Degrees turns a displayed sexagesimal line back into decimal
 * degrees so it can be compared to four decimals.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using TextRegex = System.Text.RegularExpressions.Regex;
using Xunit;

public class ConverterTests : ProgramTest {
	/// <summary>
	/// The degrees of a "Name: dd°mm'ss.hh"" line.
	/// </summary>
	static double Degrees(string text, string name) {
		// The pattern needs two-digit minutes and seconds with two decimals, and a failed match
		// fails the test with the whole text as its message. For example, "Latitude: 35°40'52.32""
		// gives 35 + 40/60 + 52.32/3600 = 35.6812.
		var m = TextRegex.Match(text, name + @": (-?\d+)°(\d\d)'(\d\d\.\d\d)""");
		Assert.True(m.Success, text);
		return int.Parse(m.Groups[1].Value) + int.Parse(m.Groups[2].Value) / 60.0 + double.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture) / 3600;
	}

	[Fact]
	public void ConverterShowsUtmAndTheTokyoDatumCoordinatesOfTheFix() {
		using (Receiver gps = new Receiver()) {
			ProgramRun.Start(r => {
				r.OpenGps();
				r.Feed(gps, Receiver.Tokyo);
				r.Click("_mnuconverter");
				ComboBox datum = r.Get<ComboBox>("_cmbdatum");
				Assert.Equal("Tokyo | Japan", datum.Items[1]);
				// Index 1 is the Tokyo entry checked just above, and selecting it fills the
				// converted-coordinates label and the region box read below.
				datum.SelectedIndex = 1;
				string current = r.Get<Label>("_labcrcoords").Text;
				// Zone 54 is floor((139.7671 + 180) / 6) + 1, and band S is floor((35.6812 + 80) /
				// 8) = 14, the fifteenth 8° band counted from 80° S. Each bracketed digit accepts
				// either of two adjacent metre values.
				Assert.Matches(@"XZone: 54, UTMX: 38843[34]\.\d+\r\nYZone: S, UTMY: 394929[01]\.\d+$", current);
				Assert.Equal(35.6812, Degrees(current, "Latitude"), 4);
				string tokyo = r.Get<Label>("_labconvcoords").Text;
				Assert.StartsWith("Tokyo\r\n", tokyo);
				// The Tokyo-datum position lies about 0.0033° south and 0.0032° east of the WGS84
				// fix: 35.6812 becomes 35.677933 and 139.7671 becomes 139.770320.
				Assert.Equal(35.677933, Degrees(tokyo, "Latitude"), 4);
				Assert.Equal(139.770320, Degrees(tokyo, "Longitude"), 4);
				Assert.Equal("Region: Japan", r.Get<TextBox>("_txtdatum").Text);
				r.Click("_buttconvdata");
				Assert.Equal(" Datum Details|Semimajor: 6377397.155m\r\nFlattening: 1/299.1528128\r\ndelta X: -148m\r\ndelta Y: 507m\r\ndelta Z: 685m", r.LastDialog);
			});
		}
	}

	[Fact]
	public void PointsSouthOfTheEquatorGetTheFalseNorthingAndTheirLetter() {
		using (Receiver gps = new Receiver()) {
			ProgramRun.Start(r => {
				r.OpenGps();
				// 3351.9000 S, 15112.6000 W is 33.865° S, 151.21° W. The zone is floor((−151.21 +
				// 180) / 6) + 1 = 5, and the band is floor((−33.865 + 80) / 8) = 5, the letter H.
				// South of the equator, UTM northings count down from a false northing of
				// 10,000,000 m, so UTMY near 6,251,370 m lies about 3,748,630 m south of the
				// equator.
				r.Feed(gps, Receiver.Fix("010203.00", "3351.9000", "S", "15112.6000", "W", "12.0"));
				r.Click("_mnuconverter");
				Assert.Matches(@"XZone: 5, UTMX: 66557[34]\.\d+\r\nYZone: H, UTMY: 625137[01]\.\d+$", r.Get<Label>("_labcrcoords").Text);
			});
		}
	}

	[Fact]
	public void TheTokyoOptionMovesTokyoDatumPointsByThePublishedShift() {
		using (Receiver gps = new Receiver()) {
			ProgramRun.Start(r => {
				r.OpenGps();
				r.Feed(gps, Receiver.Tokyo);
				// With this box checked, the saved coordinates are about 0.0033° north and 0.0032°
				// west of the fed 35.6812, 139.7671. That is the reverse of the shift the
				// converter screen shows above.
				r.Click("_chktokyo");
				r.Get<TextBox>("_txtgooname").Text = "station";
				r.Click("_buttgoosave");
			});
		}
		string kml = File.ReadAllText(Path.Combine(ProgramRun.Dir, "documents/station.kml"));
		// KML writes longitude first, so group 1 is compared with the longitude and group 2 with
		// the latitude.
		var m = TextRegex.Match(kml, @"<coordinates>([0-9.]+),([0-9.]+),0</coordinates>");
		Assert.Equal(139.763881, double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), 5);
		Assert.Equal(35.684489, double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture), 5);
	}
}
