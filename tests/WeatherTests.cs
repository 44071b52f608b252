/*
 * Drives the weather window end to end through ProgramRun, against a Python script on a loopback
 * port set as the default web proxy, so the program's web requests reach that script. The
 * constructor starts the script and waits until it accepts connections. Dispose stops it and
 * writes back the weather.csv text read at construction, because the tests change the location
 * list. The first test runs the program twice, so the second run shows the report kept from the
 * first.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Telnorel.EnhancedControls;
using Xunit;

public class WeatherTests : ProgramTest, IDisposable {
	static string csv = Path.Combine(ProgramRun.Dir, "weather.csv");
	/// <summary>
	/// Read when the instance is created, before the test body can rewrite the file.
	/// </summary>
	string shipped = File.ReadAllText(csv);
	Process server;

	/// <summary>
	/// The weather site's stand-in on a free loopback port, reached as the proxy.
	/// </summary>
	public WeatherTests() {
		// Port 0 makes the system choose a free port. The listener is stopped at once so the
		// script can bind that port.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		string dir = ProgramRun.Dir;
		while (!File.Exists(Path.Combine(dir, "stubs/weather-server.py"))) dir = Path.GetDirectoryName(dir);
		server = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(dir, "stubs/weather-server.py") + "\" " + port) { UseShellExecute = false, RedirectStandardError = true });
		// Polls up to 100 times, 50 ms apart (about five seconds). If no connection succeeds, the
		// loop ends without failing.
		for (int i = 0; i < 100; i++) {
			try { new TcpClient("127.0.0.1", port).Close(); break; } catch (SocketException) { System.Threading.Thread.Sleep(50); }
		}
		WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
	}

	/// <summary>
	/// Kills the server before restoring the file, then runs the base cleanup last.
	/// </summary>
	public new void Dispose() {
		server.Kill();
		server.WaitForExit();
		File.WriteAllText(csv, shipped);
		base.Dispose();
	}

	[Fact]
	public void WeatherShowsTheReportAndKeepsItsLocationList() {
		string report = null;
		ProgramRun.Start(r => {
			r.Click("_buttweather");
			Assert.True(r.Get<CEnhancedForm>("_frmweather").Visible);
			CEnhancedTable table = r.Get<CEnhancedTable>("_tblwea");
			Assert.Equal("New York", table.GetCell(table.TableStyles[0].GridColumnStyles[0].MappingName, 0, true));
			Assert.Equal(47662d, table.GetCell(table.TableStyles[0].GridColumnStyles[1].MappingName, 3, false));
			ComboBox places = r.Get<ComboBox>("_cmbweather");
			places.SelectedIndex = places.Items.IndexOf("Tokyo");
			Assert.Equal("47662", r.Get<TextBox>("_txtwealocation").Text);
			r.Click("_buttweaupdate");
			report = r.Get<TextBox>("_txtweadata").Text;
			Assert.Equal("Updated: 2:00 PM JST on December 13, 2026\r\n\r\nTemperature: 11°C\r\nHumidity: 45%\r\nDew Point: 0°C\r\nWind: NW at 14 km/h\r\n"
				+ "Pressure: 1021 hPa\r\nConditions: Clear\r\nVisibility: 10 km\r\nUV: 2 out of 16\r\n\r\nClouds: \r\n Few 3000 ft\r\n\r\n"
				+ "Sunrise: 6:40 AM\r\nSunset: 4:29 PM\r\nMoonrise: 5:12 AM\r\nMoonset: 3:02 PM\r\n", report);
			Assert.False(r.Get<Button>("_imgbuttlastweather").Visible);
			r.Get<TextBox>("_txtwealocation").Text = "XX/Nowhere";
			r.Click("_buttweaupdate");
			// The stub answers this location with a failure, so the update shows the
			// connection-error dialog.
			Assert.Equal(" Weather|Connection error or device is offline.", r.LastDialog);
			r.Click("_buttweaselect");
			r.Click("_buttweaadd");
			r.Get<TextBox>("_txtaddloc").Text = "Paris";
			r.Get<TextBox>("_txtaddcode").Text = "07150";
			r.Click("_buttweadone");
			Assert.Contains("Paris", places.Items.Cast<string>());
			Assert.Contains("Paris,07150", File.ReadAllLines(csv));
			places.SelectedIndex = places.Items.IndexOf("Paris");
			r.Answer = said => "Yes";
			r.Click("_buttweadelete");
			Assert.Equal(" Weather Locations|Sure to delete Paris?", r.LastDialog);
			Assert.DoesNotContain("Paris", places.Items.Cast<string>());
			Assert.DoesNotContain("Paris,07150", File.ReadAllLines(csv));
			r.Click("_buttweawunderground");
			Assert.Equal("iexplore.exe http://mobile.wunderground.com", r.HostCalls(1)[0]);
			CEnhancedForm window = r.Get<CEnhancedForm>("_frmweather");
			// The first Close only hides the open location panel and leaves the window visible.
			// The second Close hides the window.
			window.Close();
			Assert.True(window.Visible);
			Assert.False(r.Get<Panel>("_panwealoc").Visible);
			window.Close();
			Assert.False(window.Visible);
		});
		ProgramRun.Start(r => {
			r.Click("_buttweather");
			Assert.Equal(report + "\r\n", r.Get<TextBox>("_txtweadata").Text);
			Assert.True(r.Get<Button>("_imgbuttlastweather").Visible);
		});
	}

	[Fact]
	public void TheLastLocationCannotBeDeleted() {
		// A single location. Dispose restores the shipped list afterwards.
		File.WriteAllText(csv, "Tokyo,47662\r\n");
		ProgramRun run = ProgramRun.Start(r => {
			r.Click("_buttweather");
			r.Click("_buttweadelete");
			Assert.Equal(new[] {"Tokyo"}, r.Get<ComboBox>("_cmbweather").Items.Cast<string>());
		});
		// Dialogs covers the whole run, so exactly one dialog was shown.
		Assert.Equal(new[] {" Weather Locations|The last record cannot be deleted."}, run.Dialogs);
	}
}
