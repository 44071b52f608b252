using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

/// <summary>
/// NMEA on the program's first-run port COM7: a pseudo-terminal that socat links at /dev/ttyS6,
/// fed with sentences the test writes.
/// </summary>
public class Receiver : IDisposable {
	const string Port = "/dev/ttyS6";
	Process socat;

	public Receiver() {
		socat = Process.Start(new ProcessStartInfo("socat", "-u STDIO pty,raw,echo=0,link=" + Port) { UseShellExecute = false, RedirectStandardInput = true });
		for (int i = 0; i < 100 && !File.Exists(Port); i++) Thread.Sleep(50);
	}

	/// <summary>
	/// Writes the raw text, with "$body*" completed by the body's checksum.
	/// </summary>
	public void Send(string text) {
		socat.StandardInput.Write(text);
		socat.StandardInput.Flush();
	}

	public static string Tokyo = Fix("123456.00", "3540.8720", "N", "13946.0260", "E", "40.0");
	public static string London = Fix("123456.00", "5130.0000", "N", "00007.2000", "W", "20.0");

	public static string Sentence(string body) {
		int sum = body.Aggregate(0, (s, c) => s ^ c);
		return "$" + body + "*" + sum.ToString("X2") + "\r\n";
	}

	public static string Fix(string time, string lat, string ns, string lon, string ew, string altitude) {
		return Sentence("GPRMC," + time + ",A," + lat + "," + ns + "," + lon + "," + ew + ",1.5,45.0,150324,,,A")
			+ Sentence("GPGGA," + time + "," + lat + "," + ns + "," + lon + "," + ew + ",1,08,0.9," + altitude + ",M,36.7,M,,");
	}

	public void Dispose() {
		if (!socat.HasExited) socat.Kill();
		socat.WaitForExit();
		File.Delete(Port);
	}
}
