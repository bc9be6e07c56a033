// Stand-in for the serial instruments of DalroLor's editions 4 (LC-1180), 200 (Laballiance TJ0
// pumps), 201 (Ourlab BJ0 pumps), 204 (10Tv2.11 trigger box) and 205 (AS-11 autosampler), which are
// not available here. Each runs on the device end of a serial line (the B end of a socat pty pair)
// and speaks the frames the plug-in's Send*/Resolve*/Protocol* classes speak:
//  - Lc1180Box: 10 02 body 10 03 with DLE doubling; body = 20 port func ~sum data[12]. Pump C0/C1
//    func 20 sets flow (int32 LE µL/min at 8) and thermostat 01 func 20 the temperature (m°C at 8);
//    each is answered with a func 80 status (pump: status 3, flow and pressure = 4 MPa per mL/min;
//    oven: temperature). Valve D0 ASCII "0600DB…DE" + 4 hex sets A-D (tenths of %), polls (func
//    60-63) are answered "0402" + 4 hex. Autosampler A0 ASCII registers: "0601F3…" (start) pushes status text
//    "INJECT" (flag FA); the status poll of the current injection (flag 42) is answered with 1, 2,
//    3… (one more on each poll while the program runs); other polls with 0. Detector 70 streams
//    A0 samples (mode 0, r = 1000, s = 1000·10^(-A/1000) for the given absorbances A).
//  - Tj0Pump: ASCII commands without terminator (CS, CC, RH, RU, ST, FO0150, UP/LP + 4, #); replies
//    "CSOK,…/", "CCOK,press,flow/", "RHOK,1/", "RUOK/", …; flow is taken from FO (hundredths).
//  - Bj0Pump: '!' addr(2) key code(2) value(6) sum(3, decimal, of bytes 0-11 mod 256) '\n'; code 10
//    sets the flow (µL/min), 15/16 run/stop; 04 is answered with "04" + run flag + flow (5 digits),
//    and after it a "90" pressure push (hundredths of MPa, 3 per mL/min).
//  - As11Sampler: ASCII "AS,…\r\n"; answers "AS,Q2" with "AS,Q2,<status>,0,0,0", "AS,OK"/"AS,S3,…"
//    with "AS,OK", and "AS,G0,nn" (inject vial nn) with "AS,IN,nn,1"; status 3 (pause) until a run.
//  - ByteRecorder: records every byte (the trigger box: 11-byte 27 06 … 2E pulses).
// Every device records what it received; Write sends raw bytes (malformed frames).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Stubs.DalroLor
{
    public class Lc1180Box : SerialDevice
    {
        public readonly List<byte[]> bodies = new List<byte[]>();
        readonly float[] absorbances;
        public readonly int[] valve = new int[4];
        int injection, sent;
        bool program;

        public Lc1180Box(string port, params float[] absorbances) : base(port, 115200) { this.absorbances = absorbances; sp.ReadTimeout = 20; }

        /// <summary>10 02, body (DLE doubled), 10 03; body = 20 port func ~sum + 12 data bytes</summary>
        public static byte[] Frame(byte port, byte func, byte[] data)
        {
            byte[] b = new byte[16];
            b[0] = 0x20; b[1] = port; b[2] = func;
            for (int i = 0; i < 12; i++) b[4 + i] = i < data.Length ? data[i] : (byte)0x20;
            byte sum = 0;
            foreach (byte x in b) sum += x;
            b[3] = (byte)(sum ^ 0xFF);
            List<byte> f = new List<byte> { 0x10, 0x02 };
            foreach (byte x in b) { f.Add(x); if (x == 0x10) f.Add(0x10); }
            f.Add(0x10); f.Add(0x03);
            return f.ToArray();
        }
        static byte[] Ints(params int[] v) { return v.SelectMany(BitConverter.GetBytes).ToArray(); }
        public static int Int(byte[] body, int at) { return BitConverter.ToInt32(body, at); }

        protected override void Run()
        {
            List<byte> buf = new List<byte>();
            bool dle = false, inFrame = false;
            DateTime next = DateTime.Now;
            while (running)
            {
                if (absorbances != null && absorbances.Length > 0 && DateTime.Now >= next)
                {
                    float a = absorbances[sent++ % absorbances.Length];
                    Write(Frame(0x70, 0xA0, Ints(1000, (int)Math.Round(1000 * Math.Pow(10, -a / 1000)), 0)));
                    next = DateTime.Now.AddMilliseconds(50);
                }
                int c;
                try { c = sp.ReadByte(); } catch (TimeoutException) { continue; } catch (Exception) { if (!running) return; continue; }
                if (dle)
                {
                    dle = false;
                    if (c == 0x02) { inFrame = true; buf.Clear(); continue; }
                    if (c == 0x03 && inFrame) { inFrame = false; Answer(buf.ToArray()); continue; }
                    if (c == 0x10 && inFrame) { buf.Add(0x10); continue; }
                }
                if (c == 0x10) { dle = true; continue; }
                if (inFrame) buf.Add((byte)c);
            }
        }

        void Answer(byte[] b)
        {
            if (b.Length != 16) return;
            lock (bodies) bodies.Add(b);
            string text = Encoding.ASCII.GetString(b, 4, 12);
            if ((b[1] == 0xC0 || b[1] == 0xC1) && b[2] == 0x20 && b[4] == 1)
                Write(Frame(b[1], 0x80, Ints(3, Int(b, 8), Int(b, 8) * 4)));
            else if (b[1] == 0xD0 && text.StartsWith("0600D"))
                valve[text[5] - 'B'] = Convert.ToInt32(text.Substring(6, 4), 16);
            else if (b[1] == 0xD0 && text.StartsWith("04"))
                Write(Frame(0xD0, b[2], Encoding.ASCII.GetBytes("0402" + valve[b[2] - 0x60].ToString("X4") + "00")));
            else if (b[1] == 0x01 && b[2] == 0x20)
                Write(Frame(0x01, 0x80, Ints(0, 0, Int(b, 8))));
            else if (b[1] == 0xA0 && text.StartsWith("0601F3"))
            {
                program = true;
                Write(Frame(0xA0, 0xFA, Encoding.ASCII.GetBytes("INJECT")));
            }
            else if (b[1] == 0xA0 && text.StartsWith("0601F4")) program = false;
            else if (b[1] == 0xA0 && text.StartsWith("04"))
            {
                int v = b[2] == 0x42 && program ? ++injection : 0;
                Write(Frame(0xA0, b[2], Encoding.ASCII.GetBytes("0402" + v.ToString("X4"))));
            }
        }
    }

    public class Tj0Pump : SerialDevice
    {
        public readonly List<string> commands = new List<string>();
        public float flow;
        public bool run;
        static readonly Regex cmd = new Regex(@"^(CS|CC|RH|RU|ST|#|FO\d{4}|UP[ \d]{4}|LP[ \d]{4})");

        public Tj0Pump(string port) : base(port, 9600) { }

        protected override void Run()
        {
            string buf = "";
            while (running)
            {
                int c;
                try { c = sp.ReadByte(); } catch (TimeoutException) { continue; } catch (Exception) { if (!running) return; continue; }
                buf += (char)c;
                Match m = cmd.Match(buf);
                if (!m.Success) { if (buf.Length > 8) buf = buf.Substring(1); continue; }
                buf = buf.Substring(m.Length);
                string s = m.Value, head = s.Substring(0, Math.Min(2, s.Length));
                lock (commands) commands.Add(s);
                if (head == "FO") flow = int.Parse(s.Substring(2)) / 100f;
                if (head == "RU" || head == "ST") run = head == "RU";
                string reply = head == "CS" ? "OK," + (flow * 100).ToString("0") + ",6000,0,PSI,1," + (run ? 1 : 0) + ",0"
                    : head == "CC" ? "OK," + (flow * 100).ToString("0.0") + "," + flow.ToString("0.00")
                    : head == "RH" ? "OK,1" : "OK";
                Write(Encoding.ASCII.GetBytes((head == "#" ? "#" : head) + reply + "/"));
            }
        }
    }

    public class Bj0Pump : SerialDevice
    {
        public readonly List<string> commands = new List<string>();
        public readonly string addr;
        public int flowUl;
        public bool run;

        public Bj0Pump(string port, byte hwc) : base(port, 9600) { addr = hwc.ToString("X2"); }

        public static byte[] Frame(string addr, string code, string value)
        {
            string s = "!" + addr + "0" + code + value;
            int sum = Encoding.ASCII.GetBytes(s).Sum(b => b);
            return Encoding.ASCII.GetBytes(s + (sum & 0xFF).ToString("000") + "\n");
        }

        protected override void Run()
        {
            string buf = "";
            while (running)
            {
                int c;
                try { c = sp.ReadByte(); } catch (TimeoutException) { continue; } catch (Exception) { if (!running) return; continue; }
                if (c == '!') buf = "";
                buf += (char)c;
                if (c != '\n') continue;
                if (buf.Length != 16 || Encoding.ASCII.GetString(Frame(buf.Substring(1, 2), buf.Substring(4, 2), buf.Substring(6, 6))) != buf) continue;
                string code = buf.Substring(4, 2), value = buf.Substring(6, 6);
                lock (commands) commands.Add(buf);
                if (code == "10") flowUl = int.Parse(value.Trim());
                if (code == "15" || code == "16") run = code == "15";
                if (code == "04")
                {
                    Write(Frame(addr, "04", (run ? "1" : "0") + flowUl.ToString("00000")));
                    Write(Frame(addr, "90", (run ? flowUl * 3 / 10 : 0).ToString().PadLeft(6)));
                }
            }
        }
    }

    public class As11Sampler : SerialDevice
    {
        public readonly List<string> commands = new List<string>();
        public int status = 3;

        public As11Sampler(string port) : base(port, 9600) { }

        protected override void Run()
        {
            string buf = "";
            while (running)
            {
                int c;
                try { c = sp.ReadByte(); } catch (TimeoutException) { continue; } catch (Exception) { if (!running) return; continue; }
                if (c != '\r' && c != '\n') { buf += (char)c; continue; }
                if (buf.Length == 0) continue;
                string s = buf; buf = "";
                lock (commands) commands.Add(s);
                string[] f = s.Split(',');
                if (f[0] != "AS" || f.Length < 2) continue;
                string reply = f[1] == "Q2" ? "AS,Q2," + status + ",0,0,0"
                    : f[1] == "G0" ? "AS,IN," + f[2] + ",1" : "AS,OK";
                if (f[1] == "G0") status = 2;
                Write(Encoding.ASCII.GetBytes(reply + "\r\n"));
            }
        }
    }

    public class ByteRecorder : SerialDevice
    {
        public readonly List<byte> bytes = new List<byte>();

        public ByteRecorder(string port) : base(port, 9600) { }

        protected override void Run()
        {
            while (running)
            {
                int c;
                try { c = sp.ReadByte(); } catch (TimeoutException) { continue; } catch (Exception) { if (!running) return; continue; }
                lock (bytes) bytes.Add((byte)c);
            }
        }
    }
}
