// Replacement for the Serial add-on library of the BASIC compiler: a serial port read as text.
// On Windows it hands on to System.IO.Ports.SerialPort. Elsewhere Mono's SerialPort refuses
// pseudo-terminals, so the device /dev/ttyS<n-1> is opened as a file and read by a background
// thread into a buffer; there the bit rate stays as the device is set (e.g. with stty).
using System.IO;
using System.Text;
using System.Threading;

namespace Serial
{
    public class Serial
    {
        static readonly bool windows = global::System.Environment.OSVersion.Platform == global::System.PlatformID.Win32NT;
        global::System.IO.Ports.SerialPort port;
        volatile FileStream file;
        Thread reader;
        readonly StringBuilder buffer = new StringBuilder();

        public int CommPort { get; set; } = 1;
        public int BitRate { get; set; } = 9600;

        public bool PortOpen
        {
            get { return windows ? port != null && port.IsOpen : file != null; }
            set { if (value && !PortOpen) Open(); else if (!value && PortOpen) Close(); }
        }

        public int InBufferCount { get { if (windows) return port.BytesToRead; lock (buffer) return buffer.Length; } }

        public string InputString()
        {
            if (windows) return port.ReadExisting();
            lock (buffer) { string s = buffer.ToString(); buffer.Length = 0; return s; }
        }

        void Open()
        {
            if (windows)
            {
                port = new global::System.IO.Ports.SerialPort("COM" + CommPort, BitRate);
                port.Open();
                return;
            }
            file = new FileStream("/dev/ttyS" + (CommPort - 1), FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            lock (buffer) buffer.Length = 0;
            reader = new Thread(Read) { IsBackground = true };
            reader.Start(file);
        }

        void Close()
        {
            if (windows) { port.Close(); port = null; return; }
            FileStream f = file;
            file = null;
            f.Close();
        }

        // Reads the device until the port is closed or the device goes away.
        void Read(object state)
        {
            FileStream f = (FileStream)state;
            Decoder decoder = Encoding.ASCII.GetDecoder();
            byte[] bytes = new byte[256];
            char[] chars = new char[256];
            try
            {
                int n;
                while ((n = f.Read(bytes, 0, bytes.Length)) > 0 && file == f)
                {
                    int c = decoder.GetChars(bytes, 0, n, chars, 0);
                    lock (buffer) buffer.Append(chars, 0, c);
                }
            }
            catch (IOException) { }
            catch (global::System.ObjectDisposedException) { }
        }
    }
}
