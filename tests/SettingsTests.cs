/*
 * Checks that settings survive a restart and that exit is guarded. One run changes the settings,
 * confirms them with _buttsetting and exits from the menu; the next run must show them with the
 * panel hidden and no dialog. The exit test shows that active tracking blocks exit and that No
 * keeps the window without writing gps.ini. It also shows that Yes writes gps.ini and records the
 * exe path.
 */
using System.IO;
using System.Windows.Forms;
using Telnorel.EnhancedControls;
using Xunit;

public class SettingsTests : ProgramTest {
	[Fact]
	public void SettingsSavedOnExitComeBackAtTheNextStart() {
		ProgramRun.Start(r => {
			r.Get<ComboBox>("_cmbgpsport").SelectedIndex = 2;
			r.Get<ComboBox>("_cmbgpsrate").SelectedIndex = 1;
			r.Get<ComboBox>("_cmbsv").SelectedIndex = 1;
			r.Get<TextBox>("_txtzt").Text = "+09.00";
			r.Get<TextBox>("_txtauthor").Text = "Kim";
			r.Get<TextBox>("_txtdocument").Text = "trip";
			r.Get<TextBox>("_txtserver").Text = "photos.example";
			// A click toggles check boxes and menu items, so each one goes from its first-start
			// state to checked.
			r.Click("_chkampm");
			r.Click("_chktokyo");
			r.Click("_mnuimperial");
			r.Answer = said => "Yes";
			r.Click("_buttsetting");
			r.Click("_mnuexit");
		});
		ProgramRun run = ProgramRun.Start(r => {
			Assert.False(r.Get<Panel>("_pansetting").Visible);
			// Port index 2 is COM3 and rate index 1 is 9600.
			Assert.Equal("COM3", r.Get<ComboBox>("_cmbgpsport").Text);
			Assert.Equal("9600", r.Get<ComboBox>("_cmbgpsrate").Text);
			Assert.Equal(1, r.Get<ComboBox>("_cmbsv").SelectedIndex);
			Assert.Equal("+09.00", r.Get<TextBox>("_txtzt").Text);
			Assert.Equal("Kim", r.Get<TextBox>("_txtauthor").Text);
			Assert.Equal("trip", r.Get<TextBox>("_txtdocument").Text);
			Assert.Equal("photos.example", r.Get<TextBox>("_txtserver").Text);
			Assert.True(r.Get<CheckBox>("_chkampm").Checked);
			Assert.True(r.Get<CheckBox>("_chktokyo").Checked);
			Assert.True(r.Get<MenuItem>("_mnuimperial").Checked);
			Assert.False(r.Get<MenuItem>("_mnumetric").Checked);
		});
		Assert.Empty(run.Dialogs);
	}

	[Fact]
	public void ExitIsRefusedWhileTrackingAndAskedOtherwise() {
		using (Receiver gps = new Receiver()) {
			ProgramRun run = ProgramRun.Start(r => {
				r.OpenGps();
				r.Feed(gps, Receiver.Tokyo);
				r.Click("_buttsetting");
				r.Get<TextBox>("_txtwptname").Text = "exit";
				// Activating with a name starts tracking, so the exit below is refused and the
				// waypoint window stays open.
				r.Click("_buttwptactivate");
				r.Click("_mnuexit");
				Assert.Equal(" Tracks and Waypoints|Stop and save track and waypoint recording before closing Chikyu.", r.LastDialog);
				Assert.True(r.Get<CEnhancedForm>("_frmwaypoint").Visible);
				r.Answer = said => "Yes";
				r.Click("_buttwptstop");
				r.Answer = said => "No";
				r.Click("_mnuexit");
				Assert.Equal(" Confirmation|Sure to close Chikyu?", r.LastDialog);
				Assert.True(r.Program.mainForm.Visible);
				Assert.False(File.Exists(Path.Combine(ProgramRun.Dir, "gps.ini")));
				r.Answer = said => "Yes";
				r.Click("_mnuexit");
			});
			Assert.True(File.Exists(Path.Combine(ProgramRun.Dir, "gps.ini")));
			using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\ZalroVia\\Chikyu5")) {
				// The stored path uses backslashes, so they are turned into slashes before the
				// comparison.
				Assert.Equal(Path.Combine(ProgramRun.Dir, "chikyu.exe"), ((string)key.GetValue("Path")).Replace('\\', '/'));
			}
		}
	}
}
