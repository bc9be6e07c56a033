/*
 * Runs the application as a single instance: a named mutex shows whether another copy holds it,
 * and if so that copy's main window is restored and brought forward while this process ends.
 * Otherwise the command-line switches set hardware output styles and display flags, and the UI
 * culture is fixed. The splash and main window are then created and the message loop runs until
 * the main window closes, after which any forms still open are disposed.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.Runtime.InteropServices;
using BELRARIA.Main;
using BELRARIA.Common;

namespace BELRARIA
{
    static class Program
    {
        /// <summary>
        /// Backing store for WinMain; it is assigned once, in Main, before the message loop starts.
        /// </summary>
        private static MainWin ch;

        #region 进程的处理
        [DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);
        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        /// <summary>
        /// The show command that makes a minimized instance's window come back at its normal size.
        /// </summary>
        private const int WS_SHOWNORMAL = 1;
        #endregion

        public static SplashForm splashForm = null;
        public static BELRARIA.Main.MainWin WinMain {
            get { return Program.ch; }
            private set { Program.ch = value; }
        }

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Initial ownership is not requested, so the WaitOne(0) below takes the mutex at once
            // if it is free and returns false without blocking if another process holds it.
            Mutex mutex = new System.Threading.Mutex(false, "MyWork");
            if (!mutex.WaitOne(0, false))
            {
                mutex.Close();
                mutex = null;
                //己经启动了一个，发到最上面去
                Process cur = Process.GetCurrentProcess();

                // Instances are matched by full executable path as well as process name, so an
                // unrelated program with the same process name is not raised, and the current
                // process is skipped by its Id.
                string fileName = cur.MainModule.FileName;
                Process[] ps = Process.GetProcessesByName(cur.ProcessName);
                foreach (Process p in ps)
                {
                    if (p.MainModule.FileName == fileName)
                        if (p.Id != cur.Id)
                        {
                            ShowWindowAsync(p.MainWindowHandle, WS_SHOWNORMAL);
                            SetForegroundWindow(p.MainWindowHandle);
                            // Only the first matching instance is raised; if none matches, Main
                            // falls through and ends without showing any window.
                            return;
                        }
                }
            }
            else
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                string[] args = Environment.GetCommandLineArgs();
                for (int i = 0; i < args.Length; i++)
                {
                    // Each argument is split on '-', so "-dis:noise-usr:admin" yields "",
                    // "dis:noise" and "usr:admin", and several switches can share one argument.
                    string[] args_temp = args[i].Split(new char[] { '-' });
                    for (int j = 0; j < args_temp.Length; j++)
                    {
                        // Trim and ToLower make matching case-insensitive; empty tokens, the
                        // executable path and unknown switches reach the default case and are
                        // ignored.
                        switch (args_temp[j].Trim().ToLower())
                        {
                            case "hard:pump":
                                HardCtrl.g.Append(ref HardCtrl.g.opStyles, HardCtrl.OutputStyle.Hard_Pump, true);
                                break;

                            case "hard:dtcr":
                                HardCtrl.g.Append(ref HardCtrl.g.opStyles, HardCtrl.OutputStyle.Hard_Dtcr, true);
                                break;
                            case "hard:usblink1":
                                HardCtrl.g.Append(ref HardCtrl.g.opStyles, HardCtrl.OutputStyle.Hard_UsbLink1, true);
                                break;
                            case "dis:noise":
                                Common.G.dis_noise = true;
                                break;
                            case "dis:drift":
                                Common.G.dis_drift = true;
                                break;
                            case "usr:admin":
                                HardCtrl.g.UsrAdmin = true;
                                break;
                            default: break;
                        }
                    }
                }

                // Set before any form is built, so forms created afterwards load their en-US
                // resources.
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");

                G.Initialize();
                splashForm = new SplashForm();
                splashForm.Show();
                Application.DoEvents();     // Mono maps and paints the splash only when messages are pumped
                WinMain = new MainWin();
                // The output button is shown only when opStyles is non-empty at this point, for
                // example after a hard: switch.
                WinMain.btnOutput.Visible = (HardCtrl.g.opStyles.Length != 0);
                // Removing the handler before adding it keeps it from being attached twice.
                Application.ThreadException -= ShowThreadException;
                Application.ThreadException += ShowThreadException;
                Application.Run(WinMain);
                // Keeps the mutex reachable until the message loop ends, so it cannot be collected
                // early and release ownership while this instance is still running.
                GC.KeepAlive(mutex);
                // The windows kept hidden (splash, chromatogram, audit, ...) are disposed here, not
                // left to the finalizers at exit, which Mono runs on controls in any order.
                foreach (Form f in new System.Collections.ArrayList(Application.OpenForms)) f.Dispose();
                
            }

        }

        /// <summary>What .NET does by default for an exception in an event handler: the exception
        /// dialog, and the program goes on unless the user quits.</summary>
        static void ShowThreadException(object sender, ThreadExceptionEventArgs e)
        {
            if (new ThreadExceptionDialog(e.Exception).ShowDialog() == DialogResult.Abort) Application.Exit();
        }
    }
}
