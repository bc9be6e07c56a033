// Stand-in for the serial LC set that LcCom1 drives (pumps "10"/"11"/"20"/"21"/"22", UV
// detector "50"/"51", collector "98", sampler "99"), which is not available here.
// It runs on the device end of a serial line (the B end of a socat pty pair) and speaks LcCom1's
// 16-byte frames:
//  - host frame: '!', id(2), ai, pfc(2), value(6), checksum(3: sum of bytes 0..11 mod 256 as
//    decimal digits), LF. A frame with a wrong checksum is answered '$' (NACK), an unknown id or
//    command '$' too; a write command is taken and answered '#' (OK).
//  - read commands (01..09) are answered by one '&' frame: id, ai '0', the same pfc, the 6-char
//    payload, checksum, LF (pump 04 = run flag + flow as last set, detector 09 = wave2 wave1).
//  - detector: while its Au output is on (command 18 with 1), it streams '&' frames with pfc "90"
//    (byte 4 = '9', unsolicited), payload = signal x1000 as 6 hex digits, byte 3 = channel digit,
//    at Hz frames a second, playing the given values in a loop.
// Every frame is written in one write, and writes are spaced by 40 ms, so the host (which takes
// whatever bytes are waiting as one reply) sees each as one chunk.
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace Stubs.LcCom1
{
    public class LcCom1Device : IDisposable
    {
        readonly SerialPort sp;
        volatile bool running = true;
        readonly Thread reader, streamer;

        /// <summary>Host frames received with a valid checksum, in order.</summary>
        public readonly List<byte[]> commands = new List<byte[]>();
        /// <summary>Pump state by id: flow (raw value of command 10), pressure limits (13/14, hundredths MPa), running.</summary>
        public readonly Dictionary<string, PumpState> pumps = new Dictionary<string, PumpState>();
        public string wave = "000000";   // detector: wave2 (3) + wave1 (3), as set by command 10
        public int time, range, light, lamp;
        public volatile bool au;         // detector output on: signal frames are streamed
        public float[] signal = new float[] { 1f };
        public int Hz = 20;
        public string dtcrId = "51";     // id the signal frames carry (the host's default detector)

        public class PumpState { public int flow, pressMax, pressMin; public bool running; }

        public LcCom1Device(string port)
        {
            foreach (string id in new[] { "10", "11", "20", "21", "22" }) pumps[id] = new PumpState();
            sp = new SerialPort(port, 9600);
            sp.ReadTimeout = 200;
            sp.Open();
            reader = new Thread(Read) { IsBackground = true };
            reader.Start();
            streamer = new Thread(Stream) { IsBackground = true };
            streamer.Start();
        }

        public static byte[] Frame(char lead, string id, char ai, string pfc, string value)
        {
            byte[] f = Encoding.ASCII.GetBytes(lead + id + ai + pfc + value.PadLeft(6) + "000\n");
            int sum = 0;
            for (int i = 0; i <= 11; i++) sum += f[i];
            byte[] cks = Encoding.ASCII.GetBytes((sum % 256).ToString().PadLeft(3, '0'));
            Array.Copy(cks, 0, f, 12, 3);
            return f;
        }

        int lastWrite = Environment.TickCount;
        /// <summary>Writes spaced by 40 ms: the host takes whatever is waiting as one reply, so a reply
        /// and a streamed frame must not run together.</summary>
        public void Write(byte[] b)
        {
            lock (sp)
            {
                int wait = 40 - (Environment.TickCount - lastWrite);
                if (wait > 0) Thread.Sleep(wait);
                sp.Write(b, 0, b.Length);
                lastWrite = Environment.TickCount;
            }
        }

        void Read()
        {
            List<byte> buf = new List<byte>();
            while (running)
            {
                int b;
                try { b = sp.ReadByte(); } catch (TimeoutException) { continue; } catch (Exception) { if (!running) return; continue; }
                if (buf.Count == 0 && b != '!') continue;
                buf.Add((byte)b);
                if (buf.Count < 16) continue;
                byte[] f = buf.ToArray();
                buf.Clear();
                string s = Encoding.ASCII.GetString(f);
                if (s != Encoding.ASCII.GetString(Frame('!', s.Substring(1, 2), s[3], s.Substring(4, 2), s.Substring(6, 6)))) { Write(new byte[] { (byte)'$' }); continue; }
                lock (commands) commands.Add(f);
                string reply = Answer(s.Substring(1, 2), s[3], s.Substring(4, 2), s.Substring(6, 6));
                if (reply == null) Write(new byte[] { (byte)'$' });
                else if (reply == "#") Write(new byte[] { (byte)'#' });
                else Write(Frame('&', s.Substring(1, 2), '0', s.Substring(4, 2), reply));
            }
        }

        /// <summary>"#" for a taken write, a 6-char payload for a read, null for NACK.</summary>
        string Answer(string id, char ai, string pfc, string v)
        {
            int n;
            int.TryParse(v.Trim(), out n);
            PumpState p;
            if (pumps.TryGetValue(id, out p))
                switch (pfc)
                {
                    case "01": return id.PadLeft(6, '0');
                    case "04": return (p.running ? "1" : "0") + p.flow.ToString().PadLeft(5, '0');
                    case "06": return "V1.0.0";
                    case "10": p.flow = n; return "#";
                    case "13": p.pressMax = n; return "#";
                    case "14": p.pressMin = n; return "#";
                    case "15": p.running = true; return "#";
                    case "16": p.running = false; return "#";
                    case "11": case "17": case "18": case "19": case "40": case "41": case "42": case "43": case "44": return "#";
                    default: return null;
                }
            if (id == "50" || id == "51")
                switch (pfc)
                {
                    case "01": return id.PadLeft(6, '0');
                    case "04": return lamp.ToString() + light.ToString() + "0000";
                    case "05": return time.ToString().PadLeft(3, '0') + range.ToString().PadLeft(3, '0');
                    case "06": return "V1.0.0";
                    case "09": return wave;
                    case "10": wave = v; return "#";
                    case "11": time = n; return "#";
                    case "12": range = n; return "#";
                    case "14": lamp = 1; return "#";
                    case "15": lamp = 0; return "#";
                    case "18": au = n == 1; return "#";
                    case "20": light = n; return "#";
                    case "16": case "17": case "19": return "#";
                    default: return null;
                }
            if (id == "98" || id == "99") return "#";
            return null;
        }

        void Stream()
        {
            int i = 0;
            while (running)
            {
                Thread.Sleep(1000 / Hz);
                if (!au) continue;
                float v = signal[i++ % signal.Length];
                try { Write(Frame('&', dtcrId, '0', "90", ((int)Math.Round(v * 1000)).ToString("X6"))); } catch (Exception) { }
            }
        }

        public void Dispose()
        {
            running = false;
            reader.Join(3000);
            streamer.Join(3000);
            sp.Close();
        }
    }
}
