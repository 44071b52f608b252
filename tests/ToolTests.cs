/*
 * Checks the tool windows: the lightning timer's distance and time, refusing a wrong registration
 * key, and the about and help texts. It also checks the programs that sketchpad, calculator and
 * update start, which appear as host log lines.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Telnorel.EnhancedControls;
using TextRegex = System.Text.RegularExpressions.Regex;
using Xunit;

public class ToolTests : ProgramTest {
	[Fact]
	public void LightningGivesTimeAndDistanceFromTheElapsedTime() {
		ProgramRun run = ProgramRun.Start(r => {
			r.Click("_mnulightning");
			Assert.True(r.Get<CEnhancedForm>("_frmlightning").Visible);
			r.Click("_buttlightstart");
			Assert.True(r.Get<Timer>("_timerlightning").Enabled);
			int start = Environment.TickCount;
			// At least 400 ms pass before the one tick, so the five-digit distance must land
			// between 130 and 400 metres.
			r.Pump(() => Environment.TickCount - start > 400);
			r.Tick("_timerlightning");
			r.Click("_buttlightstop");
			Assert.False(r.Get<Timer>("_timerlightning").Enabled);
			var distance = TextRegex.Match(r.Get<Button>("_imgbuttres").Text, @"^Distance: (\d{5}) meters, (\d+) feet$");
			Assert.True(distance.Success, r.Get<Button>("_imgbuttres").Text);
			int metres = int.Parse(distance.Groups[1].Value);
			Assert.InRange(metres, 130, 400);
			// Feet and seconds both come from the metres. For example, 200 m gives Round(656.2) =
			// 656 feet, and Round(200 / 0.33074 / 1000, 2) = 0.6, shown as "0.6 sec".
			Assert.Equal(Math.Round(metres * 3.281), double.Parse(distance.Groups[2].Value));
			Assert.Equal(Math.Round(metres / 0.33074 / 1000, 2).ToString(CultureInfo.InvariantCulture) + " sec", r.Get<Button>("_imgbutttime").Text);
			Assert.Equal(System.Drawing.Color.White.ToArgb(), r.Layer("_frmlightning", "foreLayer").GetPixel(60, 50).ToArgb());
		});
		Assert.Empty(run.Dialogs);
	}

	[Fact]
	public void AWrongRegistrationKeyIsRefusedAndCancelChangesNothing() {
		ProgramRun run = ProgramRun.Start(r => {
			// InputText fills the input box and presses OK, while null presses Cancel. Neither may
			// stop the reminder timer or disable the menu item.
			r.InputText = "WRONG-KEY";
			r.Click("_mnuregister");
			Assert.True(r.Get<Timer>("_timerreg").Enabled);
			r.InputText = null;
			r.Click("_mnuregister");
			Assert.True(r.Get<Timer>("_timerreg").Enabled);
			Assert.True(r.Get<MenuItem>("_mnuregister").Enabled);
		});
		Assert.Equal(new[] {"Registration|input", " Error|Wrong registration key!", "Registration|input"}, run.Dialogs);
	}

	[Fact]
	public void AboutNamesTheVersionAndTheNetVersion() {
		ProgramRun.Start(r => {
			r.Click("_mnuabout");
			Assert.True(r.Get<CEnhancedForm>("_frmabout").Visible);
			Assert.StartsWith("Chikyu for Windows\r\nBeta 0.99", r.Get<Label>("_lababout").Text);
			Assert.EndsWith(".NET Ver " + Environment.Version, r.Get<Label>("_lababout").Text);
		});
	}

	[Fact]
	public void HelpOpensWithItsText() {
		ProgramRun.Start(r => {
			r.Click("_butthelp");
			Assert.True(r.Get<CEnhancedForm>("_frmhelp").Visible);
			Assert.Contains("Compass", r.Get<TextBox>("_txthelp").Text);
		});
	}

	[Fact]
	public void SketchpadCalculatorAndUpdateStartTheirPrograms() {
		ProgramRun.Start(r => {
			r.Click("_mnusketchpad");
			r.Click("_mnucalc");
			r.Click("_mnuupdate");
			// The lines are sorted so the check does not depend on the order in which they are
			// logged.
			Assert.Equal(new[] {"calc.exe", "iexplore.exe http://downloads.example/chikyu/chikyu.cab", "notepad.exe"}, r.HostCalls(3).OrderBy(s => s));
		});
	}
}
