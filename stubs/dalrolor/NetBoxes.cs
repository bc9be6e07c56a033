// Stand-in for the network boxes of DalroLor's editions 100 (LC-Net acquisition work site) and 300
// (GC-9860 gas chromatograph), which are not available here. Like the real boxes they are TCP
// clients of the plug-in's server (TcpCom); they connect to 127.0.0.1 only, on the port given.
//  - WebBox: "GCKC" + length (2, big endian) + "28AC334A04000090" + serial (2) + cmd + data + CRC8
//    (poly 0x07) of the bytes from offset 6 (as SendWeb builds them). Data(...) builds a data frame
//    (cmd 0x12): 19 header bytes ([18] = detector count), then per detector type, polarity, range,
//    freq and freq*10 samples, each 4 bytes: bit 4 of the first = sign, its low 3 bits the integer,
//    then 6 BCD decimals (values in V; the plug-in shows mV). Answers the parameter query (cmd 48)
//    with 48 + the 7 IPv4 addresses it holds.
//  - GcBox: ESC + ASCII + LF frames. After "CSDRQ" (sample data request) it sends "CSDP0v,v,…"
//    frames with the values given, one frame per 50 ms.
// Both record what they receive; Write sends raw bytes (malformed frames).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs.DalroLor
{
    public abstract class NetBox : IDisposable
    {
        protected readonly TcpClient client = new TcpClient();
        protected volatile bool running = true;
        readonly Thread thread;
        public readonly List<byte> received = new List<byte>();

        protected NetBox(int port)
        {
            client.Connect(IPAddress.Loopback, port);
            thread = new Thread(Run) { IsBackground = true };
            thread.Start();
        }
        public void Write(byte[] b) { lock (client) client.GetStream().Write(b, 0, b.Length); }
        protected abstract void Received();
        protected virtual void Tick() { }
        void Run()
        {
            NetworkStream ns = client.GetStream();
            byte[] b = new byte[1024];
            while (running)
            {
                try
                {
                    Tick();
                    if (!ns.DataAvailable) { Thread.Sleep(10); continue; }
                    int n = ns.Read(b, 0, b.Length);
                    if (n <= 0) return;
                    lock (received) received.AddRange(b.Take(n));
                    Received();
                }
                catch (Exception) { if (!running) return; }
            }
        }
        public void Dispose()
        {
            running = false;
            thread.Join(3000);
            client.Close();
        }
    }

    public class WebBox : NetBox
    {
        public byte[] ips = { 192, 168, 1, 20, 255, 255, 255, 0, 192, 168, 1, 1, 10, 0, 0, 1, 10, 0, 0, 2, 10, 0, 0, 3, 0, 0, 0, 0 };
        public readonly List<byte[]> frames = new List<byte[]>();
        ushort serial;

        public WebBox(int port) : base(port) { }

        public static byte Crc8(byte[] b, int start)
        {
            byte crc = 0;
            for (int i = start; i < b.Length; i++)
            {
                crc ^= b[i];
                for (int j = 0; j < 8; j++) crc = (byte)((crc & 0x80) != 0 ? (crc << 1) ^ 0x07 : crc << 1);
            }
            return crc;
        }

        public byte[] Frame(byte cmd, byte[] data)
        {
            int len = 16 + 2 + 1 + data.Length;
            serial++;
            List<byte> f = new List<byte>(Encoding.ASCII.GetBytes("GCKC")) { (byte)(len >> 8), (byte)len };
            f.AddRange(Encoding.ASCII.GetBytes("28AC334A04000090"));
            f.Add((byte)(serial >> 8)); f.Add((byte)serial); f.Add(cmd); f.AddRange(data);
            f.Add(Crc8(f.ToArray(), 6));
            return f.ToArray();
        }

        /// <summary>one data frame; detectors[k] = (type, values in V), freq*10 values each</summary>
        public byte[] Data(byte freq, params Tuple<byte, float[]>[] detectors)
        {
            List<byte> d = new List<byte>(new byte[18]) { (byte)detectors.Length };
            foreach (var dt in detectors)
            {
                d.AddRange(new byte[] { dt.Item1, 0, 1, freq });
                foreach (float v in dt.Item2)
                {
                    string dig = ((long)Math.Round(Math.Abs(v) * 1e6)).ToString("0000000");
                    byte[] q = new byte[4];
                    q[0] = (byte)((v < 0 ? 0x10 : 0) | (dig[0] - '0'));
                    for (int k = 0; k < 3; k++) q[k + 1] = (byte)(((dig[1 + 2 * k] - '0') << 4) | (dig[2 + 2 * k] - '0'));
                    d.AddRange(q);
                }
            }
            return Frame(0x12, d.ToArray());
        }

        protected override void Received()
        {
            lock (received)
                while (received.Count >= 7)
                {
                    int len = (received[4] << 8) | received[5];
                    if (received.Count < 7 + len) return;
                    byte[] f = received.Take(7 + len).ToArray();
                    received.RemoveRange(0, f.Length);
                    lock (frames) frames.Add(f);
                    if (f[24] == 48) Write(Frame(48, ips));
                }
        }
    }

    public class GcBox : NetBox
    {
        public readonly List<string> commands = new List<string>();
        readonly float[] values;
        bool sending;
        DateTime next;

        public GcBox(int port, float[] values) : base(port) { this.values = values; }

        public static byte[] Frame(string text) { return new byte[] { 0x1B }.Concat(Encoding.ASCII.GetBytes(text)).Concat(new byte[] { 0x0A }).ToArray(); }

        protected override void Tick()
        {
            if (!sending || DateTime.Now < next) return;
            next = DateTime.Now.AddMilliseconds(50);
            Write(Frame("CSDP0" + string.Join(",", values.Select(v => v.ToString(System.Globalization.CultureInfo.InvariantCulture)))));
        }

        protected override void Received()
        {
            lock (received)
                for (int e; (e = received.IndexOf(0x0A)) >= 0; )
                {
                    string s = Encoding.ASCII.GetString(received.Take(e).ToArray()).TrimStart('\x1B');
                    received.RemoveRange(0, e + 1);
                    lock (commands) commands.Add(s);
                    if (s == "CSDRQ") sending = true;
                }
        }
    }
}
