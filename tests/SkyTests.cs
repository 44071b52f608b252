/*
 * Checks the astronomy subs against known values by calling them through ProgramRun.Call and
 * reading the program's fields. It covers moon phase times, sidereal time across a date change,
 * GPS date and time formats, the compass's sun and moon reports, the moon phase list and the world
 * map drawing. Call passes and returns strings, so numbers are parsed with the invariant culture.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using TextRegex = System.Text.RegularExpressions.Regex;
using System.Windows.Forms;
using Telnorel.EnhancedControls;
using Xunit;

public class SkyTests : ProgramTest {
	static double Minutes(string jd, DateTime utc) {
		// OLE Automation date 0 is 1899-12-30 00:00, which is Julian date 2415018.5, and a day has
		// 1440 minutes. For example, 2024-04-08 18:21 is OADate 45390.7646, which gives JD
		// 2460409.2646.
		return Math.Abs(double.Parse(jd, CultureInfo.InvariantCulture) - (utc.ToOADate() + 2415018.5)) * 1440;
	}

	[Fact]
	public void NewAndFullMoonsComeWithinMinutesOfThePublishedTimes() {
		ProgramRun.Start(r => {
			// Six values of k give six lunations around 2024-04-15. Each expected time only needs
			// the closest of them, so the test does not depend on how k is counted.
			string[] news = new[] {"-1", "0", "1", "2", "3", "4"}.Select(k => r.Call("_neumond", "2024", "4", "15", k)).ToArray();
			string[] fulls = new[] {"-1", "0", "1", "2", "3", "4"}.Select(k => r.Call("_vollmond", "2024", "4", "15", k)).ToArray();
			Assert.InRange(news.Min(jd => Minutes(jd, new DateTime(2024, 4, 8, 18, 21, 0))), 0, 3);
			Assert.InRange(news.Min(jd => Minutes(jd, new DateTime(2024, 5, 8, 3, 22, 0))), 0, 3);
			Assert.InRange(fulls.Min(jd => Minutes(jd, new DateTime(2024, 4, 23, 23, 49, 0))), 0, 3);
			Assert.InRange(fulls.Min(jd => Minutes(jd, new DateTime(2024, 3, 25, 7, 0, 0))), 0, 3);
		});
	}

	[Fact]
	public void SiderealTimeCountsFromTheUtDateWhereTheLocalDateDiffers() {
		ProgramRun.Start(r => {
			// A first run saves offset +08.00 and _cmbsv index 1 and exits, so the second run
			// starts with both.
			r.Get<TextBox>("_txtzt").Text = "+08.00";
			r.Get<ComboBox>("_cmbsv").SelectedIndex = 1;
			r.Answer = said => "Yes";
			r.Click("_buttsetting");
			r.Click("_mnuexit");
		});
		using (Receiver gps = new Receiver()) {
			ProgramRun.Start(r => {
				r.OpenGps();
				r.Feed(gps, Receiver.Tokyo);
				// _juliandate takes DateTime ticks as text. For local midnight on 2026-12-24,
				// var_jd must fall on 15:00 UT of the 23rd, so the sidereal time counts from that
				// earlier UT date.
				r.Call("_juliandate", new DateTime(2026, 12, 24).Ticks.ToString(CultureInfo.InvariantCulture));
				Assert.Equal(new DateTime(2026, 12, 23, 15, 0, 0).ToOADate() + 2415018.5, double.Parse(r.Field("var_jd"), CultureInfo.InvariantCulture), 6);
				Assert.InRange(double.Parse(r.Field("var_sl"), CultureInfo.InvariantCulture) * 180 / Math.PI, 96.92, 96.96);
			});
		}
	}

	[Fact]
	public void GpsDateAndTimeShowInTheTwentyFourHourAndAmPmSettings() {
		ProgramRun.Start(r => {
			// Turning on AM/PM puts the month first and uses a 12-hour clock, so 18:34:56 becomes
			// 06:34:56 PM.
			Assert.Equal("15/03/2024", r.Call("_gps2date", "150324"));
			Assert.Equal("18:34:56", r.Call("_gps2time", "183456.00"));
			r.Click("_chkampm");
			Assert.Equal("03/15/2024", r.Call("_gps2date", "150324"));
			Assert.Equal("06:34:56 PM", r.Call("_gps2time", "183456.00"));
		});
	}

	[Fact]
	public void CompassAsksWithoutAFixAndShowsSunAndMoonForTheFix() {
		using (Receiver gps = new Receiver()) {
			ProgramRun.Start(r => {
				r.Answer = said => "No";
				r.Click("_buttcompass");
				Assert.StartsWith(" GPS Status|The compass can only be used as a rough sun compass", r.LastDialog);
				Assert.False(r.Get<CEnhancedForm>("_frmcompass").Visible);
				r.OpenGps();
				r.Feed(gps, Receiver.London);
				r.Click("_buttcompass");
				Assert.True(r.Get<CEnhancedForm>("_frmcompass").Visible);
				r.Click("_buttcompsun");
				// The times are zero-padded HH:mm, so an ordinal comparison proves that rise,
				// transit and set come in that order.
				Match sun = TextRegex.Match(r.LastDialog, @"^ Sun\|Azimuth: .*°\r\nAltitude: .*°\r\nDistance: ([0-9.]+) AU\r\nMax elevation: .*\r\nLight time: 0\dm\d\ds\r\nRise: (\d\d:\d\d)\r\nTransit: (\d\d:\d\d)\r\nSet: (\d\d:\d\d)$");
				Assert.True(sun.Success, r.LastDialog);
				Assert.InRange(double.Parse(sun.Groups[1].Value, CultureInfo.InvariantCulture), 0.98, 1.02);
				Assert.True(string.CompareOrdinal(sun.Groups[2].Value, sun.Groups[3].Value) < 0 && string.CompareOrdinal(sun.Groups[3].Value, sun.Groups[4].Value) < 0, r.LastDialog);
				r.Click("_buttcompmoon");
				// Singleline lets the unlabelled line match any text. The distance has thousands
				// separators, so it is parsed with AllowThousands.
				Match moon = TextRegex.Match(r.LastDialog, @"^ Moon\|Azimuth: .*\r\nMoon age: [0-9.]+ days\r\n.*\r\nDistance: ([0-9,]+) km\r\nMax elevation: .*\r\nRise: \d\d:\d\d\r\nTransit: \d\d:\d\d\r\nSet: \d\d:\d\d$", RegexOptions.Singleline);
				Assert.True(moon.Success, r.LastDialog);
				Assert.InRange(double.Parse(moon.Groups[1].Value, NumberStyles.AllowThousands, CultureInfo.InvariantCulture), 356000, 407000);
				// 1.75 hours is 1 hour plus 0.75 × 60 = 45 minutes.
				Assert.Equal("01:45", r.Call("_hours2hhmm", "1.75"));
				// The sun sets at 15:53.7 UT in London on 2024-12-21 (altitude -0.8333°).
				r.Call("_juliandate", new DateTime(2024, 12, 21, 12, 0, 0).Ticks.ToString(CultureInfo.InvariantCulture));
				// Each step uses what the step before left in fields. The Julian date feeds the
				// sun position, the sun's ecliptic coordinates feed the conversion, and var_raz
				// and var_dez feed _riseset.
				r.Call("_sunposition");
				r.Call("_ecliptic2equator", r.Field("var_l_sun"), r.Field("var_b_sun"));
				r.Call("_riseset", r.Field("var_raz"), r.Field("var_dez"), "0.247744", "0");
				// var_lst minus var_zt, in minutes, is read as the set time and must fall between
				// 15:49 and 15:58.
				Assert.InRange((double.Parse(r.Field("var_lst"), CultureInfo.InvariantCulture) - double.Parse(r.Field("var_zt"), CultureInfo.InvariantCulture)) * 60, 15 * 60 + 49, 15 * 60 + 58);
				r.Click("_mnuworld");
				// 00007.2000 W is 7.2 arcminutes west, and 0.2' is 12", so the map shows
				// -00°07'12.00".
				Assert.Contains("Longitude: -00°07'12.00\"", r.Get<Label>("_labw").Text);
			});
		}
	}

	[Fact]
	public void MoonPhasesListThirtyDaysAndTheNewAndFullMoons() {
		ProgramRun.Start(r => {
			r.Click("_mnumoon");
			global::ListView.Listview list = r.Get<global::ListView.Listview>("_lv3");
			Assert.Equal(30, list.RowCount);
			// The first row must be today's date or at most one day earlier.
			DateTime first = DateTime.ParseExact(list.Cellget("Day", 0), "yyyy/MM/dd", CultureInfo.InvariantCulture);
			Assert.InRange((DateTime.Today - first).TotalDays, 0, 1);
			Assert.InRange(double.Parse(list.Cellget("Age [d]", 0), CultureInfo.InvariantCulture), 0, 29.6);
			Assert.InRange(double.Parse(list.Cellget("Phase [°]", 0), CultureInfo.InvariantCulture), 0, 180);
			Assert.InRange(double.Parse(list.Cellget("Size [']", 0), CultureInfo.InvariantCulture), 29, 34);
			// Selecting a row computes that day's moon, with its distance in km and var_ho in
			// radians.
			list.SelectRow(5);
			Assert.InRange(double.Parse(r.Field("var_r_moon"), CultureInfo.InvariantCulture), 356000, 407000);
			Assert.InRange(double.Parse(r.Field("var_ho"), CultureInfo.InvariantCulture), -Math.PI / 2, Math.PI / 2);
			string age = list.Cellget("Age [d]", 0);
			// Local noon recomputes the rows, so the first row's age changes.
			r.Click("_mnumoonnoon");
			Assert.Equal(" Moon Phases (Local Noon)", r.Get<Button>("_labmoon").Text);
			Assert.False(r.Get<MenuItem>("_mnumoonnoon").Enabled);
			Assert.NotEqual(age, list.Cellget("Age [d]", 0));
			r.Click("_mnunewfullmoon");
			Assert.StartsWith(" New & Full Moon|New Moon: \r\n", r.LastDialog);
			Assert.Equal(12, TextRegex.Matches(r.LastDialog, @"\d{4}/\d\d/\d\d - \d\d:\d\d LT").Count);
		});
	}

	[Fact]
	public void WorldMapShowsThePositionTimeZoneSunAndMoon() {
		ProgramRun.Start(r => {
			r.Click("_mnuworld");
			Assert.True(r.Get<CEnhancedForm>("_frmworldmap").Visible);
			Assert.Matches(@"^Latitude: 00°00'00.00""\r\nLongitude: 00°00'00.00""\r\nTime Zone: .*H, DST: 0H\r\nSun altitude: -?[0-9.]+°\r\nMoon altitude: -?[0-9.]+°\r\n$", r.Get<Label>("_labw").Text);
			System.Drawing.Bitmap map = r.Layer("_frmworldmap");
			// The red mark for position 0,0 sits at 120,80, the middle of the x 0 to 240 and y 20
			// to 140 area searched for the yellow sun.
			Assert.Equal(System.Drawing.Color.Red.ToArgb(), map.GetPixel(120, 80).ToArgb());
			bool sun = false;
			for (int x = 0; x < 240; x++) for (int y = 20; y < 140; y++) sun |= map.GetPixel(x, y).ToArgb() == System.Drawing.Color.Yellow.ToArgb();
			Assert.True(sun);
		});
	}
}
