using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using BELRARIA.Audit;
using BELRARIA.Common;
using BELRARIA.Main;
using Xunit;

namespace Tests.Report
{
    public class ReportTests
    {
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        static ReportTests()
        {
            Thread t = new Thread(() => { foreach (Action a in queue.GetConsumingEnumerable()) a(); });
            t.IsBackground = true;
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
        }
        static void OnUi(Action a)
        {
            Exception err = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            queue.Add(() => { try { a(); } catch (Exception e) { err = e; } finally { done.Set(); } });
            Assert.True(done.Wait(TimeSpan.FromMinutes(4)), "UI thread timed out");
            if (err != null) ExceptionDispatchInfo.Capture(err).Throw();
        }
        static string Dir { get { return AppDomain.CurrentDomain.BaseDirectory; } }
        static Type Program { get { return typeof(MainWin).Assembly.GetType("BELRARIA.Program"); } }
        static MainWin Win { get { return (MainWin)Program.GetProperty("WinMain").GetValue(null); } }
        const BindingFlags All = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        static object F(object o, string name) { return o.GetType().GetField(name, All).GetValue(o); }
        static void Call(object o, string name, params object[] args) { o.GetType().GetMethod(name, All).Invoke(o, args); }
        static Form Open(string typeName)
        {
            return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == typeName);
        }
        static List<string> Start(params Func<bool>[] steps)
        {
            List<string> msgs = new List<string>();
            Queue<Func<bool>> q = new Queue<Func<bool>>(steps);
            Exception err = null;
            bool busy = false;
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 150;
            t.Tick += delegate
            {
                if (busy) return;
                busy = true;
                try
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                        if (f.GetType().Name == "MessageBoxForm")
                        {
                            msgs.Add(string.Join("|", f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                                .Where(x => x.FieldType == typeof(string)).Select(x => x.GetValue(f))));
                            f.Close();
                        }
                    if (q.Count > 0 && q.Peek()()) q.Dequeue();
                }
                catch (Exception e)
                {
                    err = err ?? e;
                    q.Clear();
                    foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().ToArray())
                        if (f.Modal) f.DialogResult = DialogResult.Cancel;
                    if (Win != null) Win.Close();
                }
                finally { busy = false; }
            };
            t.Start();
            Program.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            t.Stop();
            t.Dispose();
            if (err != null) ExceptionDispatchInfo.Capture(err).Throw();
            Assert.Empty(q);
            return msgs;
        }
        static Func<bool> Do(Action a) { return () => { a(); return true; }; }
        static Func<bool> Later(Action a) { return () => { Win.BeginInvoke(a); return true; }; }
        static Func<bool> Shown() { return () => Win != null && Win.Visible && !((Form)Program.GetField("splashForm").GetValue(null)).Visible; }

        [Fact]
        public void Explore()
        {
            OnUi(() =>
            {
                List<string> msgs = Start(Shown(),
                    Later(() => ((ToolStripButton)F(Win, "btnAudit")).PerformClick()),
                    () => Open("LoginDlg") != null,
                    Do(() => ((Button)F(Open("LoginDlg"), "btnOK")).PerformClick()),
                    () => Open("AuditWin") != null,
                    Do(() => {
                        var pd = (System.Drawing.Printing.PrintDocument)F(AppUtils.Rpt, "prvDocu");
                        pd.BeginPrint += (s, e) => Console.WriteLine("BEGIN cancel=" + e.Cancel + " valid=" + pd.PrinterSettings.IsValid + " " + pd.PrinterSettings.PrinterName + " " + pd.PrintController);
                        pd.EndPrint += (s, e) => Console.WriteLine("END " + pd.PrintController);
                        pd.PrintPage += (s, e) => Console.WriteLine("PAGE");
                    }),
                    Later(() => ((ToolStripButton)F(MainWin.winAudit, "btnFiPrint")).PerformClick()),
                    () => Open("PrintDialog") != null || Application.OpenForms.Cast<Form>().Any(f => f.Visible && f.Modal),
                    Do(() =>
                    {
                        foreach (Form f in Application.OpenForms) Console.WriteLine("FORM " + f.GetType().FullName + " " + f.Text + " modal=" + f.Modal);
                        Form d = Application.OpenForms.Cast<Form>().Last(f => f.Visible);
                        d.AcceptButton.PerformClick();
                    }),
                    () => Application.OpenForms.Cast<Form>().Count(f => f.Visible && f.Modal) == 0,
                    Do(() => Thread.Sleep(2000)),
                    Do(() =>
                    {
                        Console.WriteLine("DOCS " + string.Join(",", Directory.GetFiles(Path.Combine(Dir, "Document"))));
                        foreach (AuditRow r in AuditWin.arCurrent) Console.WriteLine("ROW " + r.operate + " " + r.descript + " " + r.data);
                    }),
                    Do(() => Win.Close()));
                foreach (string m in msgs) Console.WriteLine("MSG " + m);
            });
        }
    }
}
