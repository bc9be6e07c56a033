// Stand-in for the serial instruments of DalroLor's LC-10Tv2.10 / PREP editions (202/203), which
// are not available here: the Ple10 pump and the 10Tv2.10 UV detector.
// Each runs on the device end of a serial line (e.g. the B end of a socat pty pair) and speaks:
//  - pump: 10-byte frames 28 hwc c wr v0 v1 v2 v3 crc 29, crc = XOR of the first 7 bytes (as
//    SendPle10 builds them). Commands 20 run/stop (v0), 21 flow (big-endian float), 32/33 max/min
//    pressure and 35 unit are taken; after each command the pump answers with its state in the
//    same frame form: 20 status, 21 flow, 22 pressure (v0 v1 little-endian psi; this stand-in's
//    column gives 800 psi per mL/min while running). Frames with a wrong crc are ignored.
//  - detector: pushes C0 frames, C0 b1 b2 b3 = 24-bit sign-magnitude signal x1000, at the given
//    interval, playing the values it was given in a loop.
// Raw bytes can also be written (Write) to send malformed frames.
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;

namespace Stubs.DalroLor
{
    public abstract class SerialDevice : IDisposable
    {
        protected readonly SerialPort sp;
        protected volatile bool running = true;
        readonly Thread thread;

        protected SerialDevice(string port, int baud)
        {
            sp = new SerialPort(port, baud);
            sp.ReadTimeout = 200;
            sp.Open();
            thread = new Thread(Run) { IsBackground = true };
            thread.Start();
        }
        protected abstract void Run();
        public void Write(byte[] b) { lock (sp) sp.Write(b, 0, b.Length); }
        public void Dispose()
        {
            running = false;
            thread.Join(3000);
            sp.Close();
        }
    }

    public class Ple10Pump : SerialDevice
    {
        public byte hwc, status;
        public float flow;
        public ushort maxPsi, minPsi;
        public readonly List<byte[]> commands = new List<byte[]>();

        public Ple10Pump(string port, byte hwc) : base(port, 9600) { this.hwc = hwc; }

        public static byte[] Frame(byte hwc, byte c, byte[] v)
        {
            byte[] f = new byte[] { 0x28, hwc, c, 0, v[0], v[1], v[2], v[3], 0, 0x29 };
            for (int i = 0; i < 7; i++) f[8] ^= f[i];
            return f;
        }
        public ushort Psi { get { return (ushort)(status == 1 ? flow * 800 : 0); } }

        protected override void Run()
        {
            List<byte> buf = new List<byte>();
            while (running)
            {
                int b;
                try { b = sp.ReadByte(); } catch (TimeoutException) { continue; } catch (Exception) { if (!running) return; continue; }
                if (buf.Count == 0 && b != 0x28) continue;
                buf.Add((byte)b);
                if (buf.Count < 10) continue;
                byte[] f = buf.ToArray();
                buf.Clear();
                byte crc = 0;
                for (int i = 0; i < 7; i++) crc ^= f[i];
                if (crc != f[8] || f[9] != 0x29) continue;
                lock (commands) commands.Add(f);
                switch (f[2])
                {
                    case 0x20: status = f[4]; break;
                    case 0x21: flow = BitConverter.ToSingle(new byte[] { f[7], f[6], f[5], f[4] }, 0); break;
                    case 0x32: maxPsi = (ushort)(f[4] | f[5] << 8); break;
                    case 0x33: minPsi = (ushort)(f[4] | f[5] << 8); break;
                }
                byte[] fl = BitConverter.GetBytes(flow);
                Write(Frame(hwc, 0x20, new byte[] { status, 0, 0, 0 }));
                Write(Frame(hwc, 0x21, new byte[] { fl[3], fl[2], fl[1], fl[0] }));
                Write(Frame(hwc, 0x22, new byte[] { (byte)Psi, (byte)(Psi >> 8), 0, 0 }));
            }
        }
    }

    public class Uv10TDetector : SerialDevice
    {
        readonly float[] values;
        readonly int intervalMs;

        public Uv10TDetector(string port, float[] values, int intervalMs) : base(port, 9600)
        {
            this.values = values;
            this.intervalMs = intervalMs;
        }

        public static byte[] Frame(float v)
        {
            int m = (int)Math.Round(Math.Abs(v) * 1000) & 0x7FFFFF;
            return new byte[] { 0xC0, (byte)((m >> 16) | (v < 0 ? 0x80 : 0)), (byte)(m >> 8), (byte)m };
        }

        protected override void Run()
        {
            for (int i = 0; running; i = (i + 1) % values.Length)
            {
                try { Write(Frame(values[i])); } catch (Exception) { if (!running) return; }
                Thread.Sleep(intervalMs);
            }
        }
    }
}
