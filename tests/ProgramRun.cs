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

	public static string HostLog = Path.Combine(Path.GetTempPath(), "chikyu-tests-hosts.log");

	static ProgramRun() {
		Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "chikyu-tests-registry"));
		Environment.SetEnvironmentVariable("CHIKYU_HOST_LOG", HostLog);
	}

	/// <summary>
	/// Removes what runs leave in the program's folder, the host log and the Path an exit records.
	/// </summary>
	public static void Clean() {
		foreach (string file in new[] {"gps.ini", "origin.txt", "lastweather.txt"}) File.Delete(Path.Combine(Dir, file));
		foreach (string dir in new[] {"documents", "combined", "tracks"}) if (Directory.Exists(Path.Combine(Dir, dir))) Directory.Delete(Path.Combine(Dir, dir), true);
		File.Delete(HostLog);
		using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\ZalroVia\\Chikyu5", true)) {
			if (key != null) key.DeleteValue("Path", false);
		}
	}

	/// <summary>
	/// The lines the host program stand-ins logged, once count of them are there.
	/// </summary>
	public string[] HostCalls(int count) {
		Pump(() => File.Exists(HostLog) && File.ReadAllLines(HostLog).Length >= count);
		return File.ReadAllLines(HostLog);
	}

	public static ProgramRun Start(Action<ProgramRun> work) {
		ProgramRun run = new ProgramRun();
		// Mono does not tick a timer again while its tick runs, so the dialogs that the work
		// opens are answered by a second timer.
		Timer answer = new Timer();
		answer.Interval = 20;
		answer.Tick += delegate { run.AnswerDialogs(); };
		answer.Start();
		Timer timer = new Timer();
		timer.Interval = 20;
		timer.Tick += delegate {
			if (run.Program != null) return;
			CEnhancedForm main = Application.OpenForms.OfType<CEnhancedForm>().FirstOrDefault();
			if (main == null) return;
			run.Program = main.b4p;
			try {
				work(run);
			} catch (Exception e) {
				run.failure = e;
			}
			if (run.Program.quitFlag) return;
			run.Program.quitFlag = true;
			run.Program.mainForm.Close();
		};
		timer.Start();
		new b4p(new string[0]);
		timer.Dispose();
		answer.Dispose();
		if (run.failure != null) throw new Exception("Test failed inside the program's loop; dialogs:\n" + string.Join("\n", run.Dialogs), run.failure);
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
	/// <summary>
	/// A click on a button, menu item or check box (which a click toggles).
	/// </summary>
	public void Click(string name) {
		object o = Program.htControls[name];
		if (o is MenuItem) ((MenuItem)o).PerformClick();
		else typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, new object[] {EventArgs.Empty});
	}
	/// <summary>
	/// Runs one of the program's subs, for the rules the jobs rest on.
	/// </summary>
	public string Call(string sub, params string[] args) {
		return (string)typeof(b4p).GetMethod(sub, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Program, args);
	}
	/// <summary>
	/// What a window's drawing layer (or its fore layer) holds.
	/// </summary>
	public System.Drawing.Bitmap Layer(string form, string layer = "layer") {
		return (System.Drawing.Bitmap)typeof(CEnhancedForm).GetField(layer, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Get<CEnhancedForm>(form));
	}
	public void Tick(string name) {
		typeof(Timer).GetMethod("OnTick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Program.htControls[name], new object[] {EventArgs.Empty});
	}
	public string Field(string name) {
		return (string)typeof(b4p).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Program);
	}
	/// <summary>
	/// Lets the program's loop run until the condition holds.
	/// </summary>
	public void Pump(Func<bool> until) {
		for (int i = 0; i < 250 && !until(); i++) {
			Application.DoEvents();
			System.Threading.Thread.Sleep(20);
		}
		Assert.True(until(), "the program did not get there");
	}
	/// <summary>
	/// Opens the GPS with its button and feeds the text through one tick of _timer1, which the
	/// test ticks itself.
	/// </summary>
	public void OpenGps() {
		Click("_buttopengps");
		Get<Timer>("_timer1").Enabled = false;
	}
	public void Feed(Receiver gps, string text) {
		gps.Send(text);
		Pump(() => Get<global::Serial.Serial>("_serial1").InBufferCount >= text.Length);
		Tick("_timer1");
	}
	public string LastDialog {
		get { return Dialogs.LastOrDefault() ?? ""; }
	}
}
