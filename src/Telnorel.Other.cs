// The part of the Basic runtime that the generated subs call outside the controls: the helper
// object b4p.Other, the file streams kept in b4p.htStreams, Basic's power operator and the number
// comparer.
namespace Telnorel {
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;

	public class Other {
		b4p b4p;
		public Other(b4p b4p) {
			this.b4p = b4p;
		}
		/// <summary>
		/// Up to length characters from start: fewer where the string ends first.
		/// </summary>
		public String SubString(String s, int start, int length) {
			return s.Substring(start, Math.Min(length, s.Length - start));
		}
		/// <summary>
		/// A file name relative to the program's folder loads that image; an Image, as the image
		/// lists hold, passes through.
		/// </summary>
		public Image GetBitmapFromString(object o) {
			if (o is Image) return (Image)o;
			return new Bitmap(LocalPath(Path.Combine(b4p.b4pdir, (String)o)));
		}
		/// <summary>
		/// Starts a program. On Linux and macOS a Windows path such as c:\windows\notepad.exe is
		/// started as /windows/notepad.exe.
		/// </summary>
		public void Shell(String file, String args) {
			if (Environment.OSVersion.Platform == PlatformID.Unix && file.Length > 1 && file[1] == ':') file = file.Substring(2);
			ProcessStartInfo info = new ProcessStartInfo(LocalPath(file), args);
			info.UseShellExecute = false;
			Process.Start(info);
		}
		public void Sound(String file) {
			new System.Media.SoundPlayer(LocalPath(file)).Play();
		}
		public String IsNumber(String s) {
			double d;
			return double.TryParse(s, NumberStyles.Float, b4p.cul, out d) ? "true" : "false";
		}
		/// <summary>
		/// Registry values: a string as it is, a number in cul, bytes as UTF-16 text up to the first
		/// zero character, null as "".
		/// </summary>
		public String GetStringFromObject(object o) {
			if (o == null) return "";
			if (o is byte[]) return Encoding.Unicode.GetString((byte[])o).Split('\0')[0];
			return Convert.ToString(o, b4p.cul);
		}
		public long DateTimeParse(String text, String format) {
			return DateTime.ParseExact(text, format, b4p.cul).Ticks;
		}
		/// <summary>
		/// Fills the ArrayList registered in htControls under listName with the full paths of the
		/// files in folder that match pattern, and gives their count.
		/// </summary>
		public int FileSearch(String listName, String folder, String pattern) {
			return Fill(listName, Directory.GetFiles(LocalPath(folder), pattern));
		}
		public int DirSearch(String listName, String folder, String pattern) {
			return Fill(listName, Directory.GetDirectories(LocalPath(folder), pattern));
		}
		int Fill(String listName, String[] paths) {
			ArrayList list = (ArrayList)b4p.htControls[listName];
			list.AddRange(paths);
			return paths.Length;
		}
		/// <summary>
		/// 0 compares with case, 1 without case, 2 as numbers.
		/// </summary>
		public IComparer GetComparar(int kind) {
			return new IComparer[] {b4p.caseCompare, b4p.caseNotCompare, b4p.numbersCompare}[kind];
		}
		static String LocalPath(String path) {
			return path.Replace('\\', Path.DirectorySeparatorChar);
		}
	}

	/// <summary>
	/// What every stream in htStreams is closed through.
	/// </summary>
	public interface IStream {
		void Close();
	}
	public class CStreamWriter : StreamWriter, IStream {
		public CStreamWriter(String path, bool append, Encoding encoding) : base(path, append, encoding) {}
	}
	public class CStreamReader : StreamReader, IStream {
		public CStreamReader(String path, Encoding encoding) : base(path, encoding) {}
	}
	public class CStreamRandom : FileStream, IStream {
		public CStreamRandom(String path, FileMode mode, FileAccess access) : base(path, mode, access) {}
	}

	/// <summary>
	/// Basic's power operator: x ^ n is written x * new DDouble(n), and the result is a double.
	/// </summary>
	public struct DDouble {
		double power;
		public DDouble(double power) {
			this.power = power;
		}
		public static double operator *(double x, DDouble n) {
			return Math.Pow(x, n.power);
		}
	}

	/// <summary>
	/// Compares two values as numbers read with the invariant culture.
	/// </summary>
	public class CCompareNumbers : IComparer {
		public int Compare(object x, object y) {
			return double.Parse(x.ToString(), CultureInfo.InvariantCulture).CompareTo(double.Parse(y.ToString(), CultureInfo.InvariantCulture));
		}
	}
}
