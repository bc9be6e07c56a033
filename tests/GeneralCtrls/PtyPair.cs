using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Tests.GeneralCtrls
{
    /// <summary>
    /// A serial line for tests: `socat pty,raw,echo=0,link=A pty,raw,echo=0,link=B` (A for the
    /// program's port setting, B for the device stand-in), plus the stubs/ptyserial LD_PRELOAD
    /// library that lets Mono's SerialPort open a pty. Dispose stops socat and removes the links.
    /// </summary>
    public sealed class PtyPair : IDisposable
    {
        public readonly string A, B;
        readonly string dir;
        readonly Process socat;

        public PtyPair()
        {
            dir = Path.Combine(Path.GetTempPath(), "pty" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            A = Path.Combine(dir, "A");
            B = Path.Combine(dir, "B");
            var psi = new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + A + " pty,raw,echo=0,link=" + B);
            psi.UseShellExecute = false;
            psi.EnvironmentVariables.Remove("LD_PRELOAD");
            socat = Process.Start(psi);
            for (int i = 0; i < 200 && !(File.Exists(A) && File.Exists(B)); i++) Thread.Sleep(50);
            if (!File.Exists(A) || !File.Exists(B)) { Dispose(); throw new Exception("socat did not create " + A + " / " + B); }
        }

        /// <summary>libptyserial.so, built from stubs/ptyserial/ptyserial.c with gcc when missing.</summary>
        public static string SoPath { get { return BuildSo(); } }

        /// <summary>True when this process runs with libptyserial.so preloaded (LD_PRELOAD).</summary>
        public static bool Preloaded
        {
            get { return File.Exists("/proc/self/maps") && File.ReadAllText("/proc/self/maps").Contains("libptyserial.so"); }
        }

        static string BuildSo([CallerFilePath] string here = "")
        {
            string src = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "..", "..", "stubs", "ptyserial"));
            string so = Path.Combine(src, "libptyserial.so");
            if (File.Exists(so)) return so;
            var gcc = Process.Start(new ProcessStartInfo("gcc", "-shared -fPIC -O2 -o \"" + so + "\" \"" + Path.Combine(src, "ptyserial.c") + "\" -ldl") { UseShellExecute = false });
            if (!gcc.WaitForExit(120000) || gcc.ExitCode != 0) throw new Exception("gcc could not build " + so);
            return so;
        }

        public void Dispose()
        {
            try { if (!socat.HasExited) { socat.Kill(); socat.WaitForExit(5000); } } catch (InvalidOperationException) { }
            socat.Dispose();
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }
    }
}
