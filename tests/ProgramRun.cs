using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Telnorel;
using Telnorel.EnhancedControls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as it starts itself, new b4p(args), and does a test's work inside its
/// message loop through the controls a user would use. Every dialog the program shows is answered
/// (by Answer, else with its first button) and kept in Dialogs as "caption|text".
/// </summary>
public class ProgramRun {
	public b4p Program;
	public List<string> Dialogs = new List<string>();
	public Func<string, string> Answer = text => null;
	public string InputText;
	Exception failure;
	HashSet<Form> answered = new HashSet<Form>();
	Stopwatch clock = Stopwatch.StartNew();

	public static string Dir = Path.GetDirectoryName(new Uri(typeof(b4p).Assembly.CodeBase).LocalPath);

	static ProgramRun() {
		Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "chikyu-tests-registry"));
	}

	public static ProgramRun Start(Action<ProgramRun> work) {
		ProgramRun run = new ProgramRun();
		Timer timer = new Timer();
		timer.Interval = 20;
		timer.Tick += delegate {
			run.AnswerDialogs();
			if (run.Program != null) return;
			CEnhancedForm main = Application.OpenForms.OfType<CEnhancedForm>().FirstOrDefault();
			if (main == null) return;
			run.Program = main.b4p;
			try {
				work(run);
			} catch (Exception e) {
				run.failure = e;
			}
			run.Program.quitFlag = true;
			run.Program.mainForm.Close();
		};
		timer.Start();
		new b4p(new string[0]);
		timer.Dispose();
		if (run.failure != null) throw new Exception("Test failed inside the program's loop", run.failure);
		return run;
	}

	void AnswerDialogs() {
		if (clock.Elapsed.TotalSeconds > 120) throw new TimeoutException(string.Join("\n", Dialogs));
		foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) {
			if (!f.Visible || f is CEnhancedForm || answered.Contains(f)) continue;
			answered.Add(f);
			FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
			List<Button> buttons = Controls(f).OfType<Button>().ToList();
			if (text == null) {
				TextBox box = Controls(f).OfType<TextBox>().Single();
				Dialogs.Add(f.Text + "|input");
				box.Text = InputText ?? "";
				buttons.First(b => b.Text == (InputText == null ? "Cancel" : "OK")).PerformClick();
				continue;
			}
			string said = f.Text + "|" + text.GetValue(f);
			Dialogs.Add(said);
			string choice = Answer(said);
			(buttons.FirstOrDefault(b => b.Text.Replace("&", "") == choice) ?? buttons.First()).PerformClick();
		}
	}

	static IEnumerable<Control> Controls(Control parent) {
		foreach (Control c in parent.Controls) {
			yield return c;
			foreach (Control d in Controls(c)) yield return d;
		}
	}

	public T Get<T>(string name) {
		return (T)Program.htControls[name];
	}
	public void Click(string name) {
		object o = Program.htControls[name];
		if (o is MenuItem) ((MenuItem)o).PerformClick();
		else ((Button)o).PerformClick();
	}
	public void Tick(string name) {
		typeof(Timer).GetMethod("OnTick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Program.htControls[name], new object[] {EventArgs.Empty});
	}
	public string Field(string name) {
		return (string)typeof(b4p).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Program);
	}
	public string LastDialog {
		get { return Dialogs.LastOrDefault() ?? ""; }
	}
}
