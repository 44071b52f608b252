/*
 * Exercises the GPS window's position features as a user would: saving a point of origin, opening
 * the position as a maps link, setting the device clock from GPS time, and listing COM ports from
 * the registry. Each test starts the program through ProgramRun.Start. Tests that need a fix open
 * the port with OpenGps and feed NMEA sentences from a Receiver.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

public class PositionTests : ProgramTest {
	/// <summary>
	/// The origin file holds latitude and then longitude, each in radians, which is how the degree
	/// conversions below read it.
	/// </summary>
	static string origin = Path.Combine(ProgramRun.Dir, "origin.txt");

	[Fact]
	public void OriginIsWrittenWithAFixAndAskedBeforeItIsReplaced() {
		using (Receiver gps = new Receiver()) {
			ProgramRun.Start(r => {
				r.Click("_buttorigin");
				Assert.Equal(" GPS Status|GPS data unstable or not available.", r.LastDialog);
				Assert.False(File.Exists(origin));
				r.OpenGps();
				r.Feed(gps, Receiver.Tokyo);
				r.Click("_buttorigin");
				Assert.Equal(" GPS|Present coordinates set as point of Origin.", r.LastDialog);
				string[] lines = File.ReadAllLines(origin);
				// The Tokyo fix 3540.8720 N is 35 + 40.872/60 = 35.6812 degrees, so the stored
				// radians turned back into degrees must match to six places.
				Assert.Equal(35.6812, double.Parse(lines[0]) * 180 / Math.PI, 6);
				Assert.Equal(139.7671, double.Parse(lines[1]) * 180 / Math.PI, 6);
				r.Feed(gps, Receiver.London);
				// A London fix has already arrived, so answering No must keep the Tokyo origin
				// exactly as it was.
				r.Answer = said => "No";
				r.Click("_buttorigin");
				Assert.Equal(" GPS Status|Point of origin alreday set. Reset it to present position?", r.LastDialog);
				Assert.Equal(lines, File.ReadAllLines(origin));
			});
		}
	}

	[Fact]
	public void OpenPositionInMapsUsesTheFixOrTheOrigin() {
		// With no fix yet, the first click can only use this origin, which is written in radians
		// with round-trip formatting.
		File.WriteAllLines(origin, new[] {(51.5 * Math.PI / 180).ToString("R"), (-0.12 * Math.PI / 180).ToString("R")});
		using (Receiver gps = new Receiver()) {
			ProgramRun.Start(r => {
				r.Click("_mnuopenge");
				string url = r.HostCalls(1)[0];
				Assert.StartsWith("iexplore.exe http://maps.google.com/?q=51.", url);
				Assert.Contains("%2C-0.1", url);
				r.OpenGps();
				r.Feed(gps, Receiver.Tokyo);
				r.Click("_mnuopenge");
				Assert.Equal("iexplore.exe http://maps.google.com/?q=35.6812%2C139.7671&iwloc=addr&ie=UTF8&om=&z=15&ll=35.6812%2C139.7671", r.HostCalls(2)[1]);
			});
		}
	}

	[Fact]
	public void SetDateAndTimeHandsTheGpsTimeInLocalTimeToSysTime() {
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		// The clock change can only be seen as SetDate and SetTime lines on the console, so output
		// is captured until the finally block restores it.
		Console.SetOut(output);
		// The fix's UTC time, 12:34:56 on 15/03/2024, is shifted by the machine's current UTC
		// offset so the expectations hold in any time zone.
		DateTime local = new DateTime(2024, 3, 15, 12, 34, 56) + TimeZoneInfo.Local.GetUtcOffset(DateTime.Now);
		try {
			using (Receiver gps = new Receiver()) {
				ProgramRun run = ProgramRun.Start(r => {
					r.OpenGps();
					r.Feed(gps, Receiver.Tokyo);
					r.Answer = said => "Yes";
					r.Click("_mnusetsystemdatetime");
				});
				Assert.Equal(" Confirmation|GPS date and time converted to local is \r\n" + local.ToString("dd/MM/yyyy HH:mm:ss") + "\r\nSet the device?", run.Dialogs[0]);
				Assert.Equal(" GPS Date and Time|GPS Date and Time set.", run.LastDialog);
			}
		} finally {
			Console.SetOut(console);
		}
		Assert.Contains("SetDate " + local.Month + "/" + local.Day + "/" + local.Year, output.ToString());
		Assert.Contains("SetTime " + local.Hour + ":" + local.ToString("mm:ss"), output.ToString());
	}

	[Fact]
	public void SearchGpsPortIsNotSupportedOnTheDesktop() {
		ProgramRun run = ProgramRun.Start(r => r.Click("_buttsearchgpsport"));
		Assert.Equal(new[] {" GPS Scan Result|Port scanning not supported on the desktop."}, run.Dialogs);
	}

	[Fact]
	public void ScanComPortsListsTheDeviceTheComDriversAndTheBluetoothLinks() {
		RegistryKey machine = Microsoft.Win32.Registry.LocalMachine;
		try {
			// ProgramRun's static constructor points the registry at a temporary path, and the
			// finally block removes the three trees created here.
			machine.CreateSubKey("Ident").SetValue("Name", "PocketGPS");
			RegistryKey gps = machine.CreateSubKey("Drivers\\Active\\01");
			gps.SetValue("Name", "COM4:");
			gps.SetValue("Key", "Drivers\\BuiltIn\\GPS");
			gps.SetValue("PnpId", "GPS-NMEA-1");
			RegistryKey cable = machine.CreateSubKey("Drivers\\Active\\02");
			cable.SetValue("Name", "COM1:");
			cable.SetValue("FriendlyName", "Serial Cable");
			machine.CreateSubKey("Drivers\\Active\\03").SetValue("Name", "USB1:");
			RegistryKey link = machine.CreateSubKey("Software\\Widcomm\\Connections\\0001");
			link.SetValue("BDName", "BT-GPS");
			link.SetValue("ComPortNumber", "8");
			ProgramRun.Start(r => {
				r.Click("_mnuscancom");
				Assert.True(r.Get<Form>("_frmscancomports").Visible);
				// The expected order is the device name, then COM1: before COM4: even though its
				// key comes second. Each port carries its FriendlyName, or else its PnpId, and
				// USB1: is left out. A blank line follows, then the Bluetooth link as COM plus its
				// ComPortNumber.
				Assert.Equal(new[] {"PocketGPS", "COM1: Serial Cable", "COM4: GPS-NMEA-1", "", "Bluetooth Serial Connections:", "COM8: BT-GPS"}, r.Get<ListBox>("_lbcom").Items.Cast<string>());
			});
		} finally {
			machine.DeleteSubKeyTree("Ident", false);
			machine.DeleteSubKeyTree("Drivers", false);
			machine.DeleteSubKeyTree("Software", false);
		}
	}
}
