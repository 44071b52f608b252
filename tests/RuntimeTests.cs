/*
 * Checks how the program wires its controls to its subs. Each listed menu item or button opens its
 * window, and closing the main window while the settings show only hides the panel. Combo
 * selections reach the serial port, and a key-press sub can swallow the key.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Telnorel.EnhancedControls;
using Xunit;

public class RuntimeTests : ProgramTest {
	[Fact]
	public void EveryWindowOpensFromItsMenuOrButton() {
		ProgramRun run = ProgramRun.Start(r => {
			r.Answer = said => "Yes";
			string[,] opens = {
				{"_mnuabout", "_frmabout"}, {"_butthelp", "_frmhelp"}, {"_mnuscancom", "_frmscancomports"}, {"_mnuworld", "_frmworldmap"},
				{"_mnuconverter", "_frmconverter"}, {"_mnumoon", "_frmmoon"}, {"_mnudecoded", "_frmgpsraw"}, {"_mnuweather", "_frmweather"},
				{"_mnucompass", "_frmcompass"}, {"_mnuwaypoint", "_frmwaypoint"}, {"_mnulightning", "_frmlightning"}, {"_mnugoogle", "_frmsavegoogle"},
				{"_buttgoomanage", "_frmfiles"}};
			for (int i = 0; i < opens.GetLength(0); i++) {
				r.Click(opens[i, 0]);
				Assert.True(r.Get<CEnhancedForm>(opens[i, 1]).Visible, opens[i, 1]);
			}
		});
		Assert.DoesNotContain(run.Dialogs, said => said.StartsWith("Basic4ppc|"));
	}

	[Fact]
	public void ClosingTheGpsWindowWithTheSettingsOpenOnlyHidesThem() {
		ProgramRun run = ProgramRun.Start(r => {
			r.Program.mainForm.Close();
			// On first start the settings panel is visible, so this Close hides the panel and
			// leaves the main window open.
			Assert.True(r.Program.mainForm.Visible);
			Assert.False(r.Get<Panel>("_pansetting").Visible);
		});
		Assert.Empty(run.Dialogs);
	}

	[Fact]
	public void AComboSelectionRunsItsSubWithIndexAndValue() {
		ProgramRun.Start(r => {
			// Rate index 3 is 38400 and port index 4 is COM5, because the port list counts from
			// COM1.
			r.Get<ComboBox>("_cmbgpsrate").SelectedIndex = 3;
			r.Get<ComboBox>("_cmbgpsport").SelectedIndex = 4;
			Assert.Equal(38400, r.Get<global::Serial.Serial>("_serial1").BitRate);
			Assert.Equal(5, r.Get<global::Serial.Serial>("_serial1").CommPort);
		});
	}

	[Fact]
	public void AKeypressSubThatSetsHandledSwallowsTheKey() {
		ProgramRun.Start(r => {
			MethodInfo press = typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic);
			KeyPressEventArgs weather = new KeyPressEventArgs('x');
			// The weather text box marks the key as handled, while the raw GPS box lets it
			// through.
			press.Invoke(r.Get<TextBox>("_txtweadata"), new object[] {weather});
			Assert.True(weather.Handled);
			KeyPressEventArgs raw = new KeyPressEventArgs('x');
			press.Invoke(r.Get<TextBox>("_txtgpsraw"), new object[] {raw});
			Assert.False(raw.Handled);
			Assert.True(r.Get<TextBox>("_txtgpsraw").Visible);
		});
	}
}
