/*
 * Records a track from fed fixes and checks the GPX track, GPX waypoint and CSV files that the
 * stop writes under tracks. Tracking needs a name, here picked from _cmbwptname. Each _timer2 tick
 * then samples the latest fed fix, and pausing stops that timer until resume.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using TextRegex = System.Text.RegularExpressions.Regex;
using System.Windows.Forms;
using Telnorel.EnhancedControls;
using Xunit;

public class TrackTests : ProgramTest {
	/// <summary>
	/// Some file text is written with Environment.NewLine and some GPX text with literal \r\n, so
	/// the checks use both.
	/// </summary>
	static string NewLine = Environment.NewLine;

	static string Read(string file) {
		return File.ReadAllText(Path.Combine(ProgramRun.Dir, "tracks", file));
	}

	[Fact]
	public void TrackRecordingWritesCompleteGpxAndCsvFiles() {
		using (Receiver gps = new Receiver()) {
			ProgramRun.Start(r => {
				r.OpenGps();
				r.Feed(gps, Receiver.Tokyo);
				r.Click("_buttwaypoint");
				Assert.True(r.Get<CEnhancedForm>("_frmwaypoint").Visible);
				r.Click("_buttwptactivate");
				Assert.Equal(" Tracking|No file name specified.", r.LastDialog);
				r.Get<ComboBox>("_cmbwptname").SelectedIndex = 0;
				Assert.Equal("walk", r.Get<TextBox>("_txtwptname").Text);
				r.Click("_buttwptactivate");
				Assert.Equal("true", r.Field("var_tracking"));
				// Each new fix is ten seconds later, 0.008' further north and one metre higher
				// than the last.
				r.Feed(gps, Receiver.Fix("123506.00", "3540.8800", "N", "13946.0260", "E", "41.0"));
				r.Tick("_timer2");
				r.Feed(gps, Receiver.Fix("123516.00", "3540.8880", "N", "13946.0260", "E", "42.0"));
				r.Tick("_timer2");
				// Pausing stops _timer2 and relabels the button Resume, and the second click
				// restarts it.
				r.Click("_buttwptpause");
				Assert.False(r.Get<Timer>("_timer2").Enabled);
				Assert.Equal("Resume", r.Get<Button>("_buttwptpause").Text);
				r.Click("_buttwptpause");
				Assert.True(r.Get<Timer>("_timer2").Enabled);
				r.Answer = said => "Yes";
				r.Click("_buttwptstop");
				Assert.Equal(" Tracks and Waypoints|Track and waypoint files saved.", r.LastDialog);
				Assert.Equal("4", r.Field("var_samples"));
				r.Get<ComboBox>("_cmbwptname").SelectedIndex = 1;
				r.Get<ComboBox>("_cmbwptname").SelectedIndex = 0;
				Assert.StartsWith(" Tracking|A GPX tracking file with this name already exists.", r.LastDialog);
			});
		}
		string track = Read("trk/track-walk.gpx");
		Assert.StartsWith("<?xml", track);
		Assert.Contains("<name>walk</name>", track);
		Assert.Equal(4, TextRegex.Matches(track, "<trkpt lat=\"35.68").Count);
		// 3540.8800 N is 35 + 40.88/60 = 35.6813333333333 and 13946.0260 E is 139 + 46.026/60 =
		// 139.7671. The time uses the dd/MM/yyyy date.
		Assert.Contains("<trkpt lat=\"35.6813333333333\" lon=\"139.7671\">\r\n    <ele>41.0</ele>\r\n    <time>15/03/2024T12:35:06Z</time>", track);
		Assert.EndsWith("  </trkpt>" + NewLine + "    </trkseg>\r\n  </trk>\r\n</gpx>" + NewLine, track);
		string waypoints = Read("wpt/waypoint-walk.gpx");
		Assert.Contains("<name>Start</name>", waypoints);
		Assert.Equal(6, TextRegex.Matches(waypoints, "<wpt ").Count);
		Assert.EndsWith("<name>Finish</name>\r\n    <sym>http://www.torvetro.net/gooicons/finish.png</sym>\r\n  </wpt></gpx>" + NewLine, waypoints);
		string[] rows = Read("csv/walk.csv").Split(new[] {NewLine}, StringSplitOptions.RemoveEmptyEntries);
		Assert.Equal("Date,Time,Latitude,Longitude,Altitude,Distance,Speed,Course,#Sats", rows[0]);
		// The CSV has the header plus four sample rows. In row 2 the speed 1.5 and course 45.0
		// come from RMC, and the 08 satellites come from GGA.
		Assert.Equal(5, rows.Length);
		Assert.EndsWith(",35.6813333333333,139.7671,41.0,14,1.5,45.0,08", rows[2]);
	}
}
