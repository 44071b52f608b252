/*
 * Checks the first start in a clean folder. The GPS window is the main form with settings shown,
 * COM7 and the first rate are selected, the reminder timer runs and the weather list is filled.
 * Two menu items are disabled, tracks/csv exists, and no dialog appears.
 */
using System.IO;
using System.Windows.Forms;
using Telnorel.EnhancedControls;
using Xunit;

public class StartTests : ProgramTest {
	[Fact]
	public void FirstStartOpensTheGpsWindowWithTheSettingsPanel() {
		ProgramRun run = ProgramRun.Start(r => {
			Assert.Same(r.Get<CEnhancedForm>("_frmgps"), r.Program.mainForm);
			Assert.True(r.Get<Panel>("_pansetting").Visible);
			Assert.Equal("COM7", r.Get<ComboBox>("_cmbgpsport").Text);
			Assert.Equal(0, r.Get<ComboBox>("_cmbgpsrate").SelectedIndex);
			Assert.True(r.Get<Timer>("_timerreg").Enabled, "reminder");
			Assert.True(r.Get<ComboBox>("_cmbweather").Items.Count > 1, "weather");
			Assert.False(r.Get<MenuItem>("_mnubacklight").Enabled);
			Assert.False(r.Get<MenuItem>("_mnuminimize").Enabled);
			Assert.True(Directory.Exists(Path.Combine(ProgramRun.Dir, "tracks/csv")), "tracks");
		});
		Assert.Empty(run.Dialogs);
	}
}
