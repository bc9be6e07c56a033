/*
 * Runs the real desktop program end to end through reflection, driving its windows as a user
 * would. Each test hands its body to OnUi, which runs it on one STA thread. The body calls Start,
 * which runs Program.Main while a WinForms timer works through a queue of steps and closes message
 * boxes, keeping their text. Steps built with Do run inside the timer tick, while Later posts to
 * the main window so modal dialogs can open. The program's statics and the Data and Audit folders
 * outlive a run. Fresh clears the folders, and a second Start in the same test checks what the
 * first run saved.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using BELRARIA.Account;
using BELRARIA.Audit;
using BELRARIA.Common;
using BELRARIA.Config;
using BELRARIA.Main;
using HardCtrl;
using Xunit;

namespace Tests.Shell
{
    /// <summary>
    /// The shell's jobs, each run through Program.Main on one UI thread (the program's statics are
    /// shared, so the tests run one after another). A timer script drives the windows while
    /// Application.Run / ShowDialog loops run, and closes any message box, keeping its text.
    /// </summary>
    public class ShellTests
    {
        /// <summary>
        /// Work items for the single UI thread; they run strictly in the order added, so tests
        /// never overlap on the program's shared statics.
        /// </summary>
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        /// <summary>
        /// Runs once per process and starts the one consumer thread that every OnUi call feeds.
        /// </summary>
        static ShellTests()
        {
            // GetConsumingEnumerable blocks while the queue is empty, and nothing ever completes
            // the queue, so this thread waits for work for the life of the process.
            Thread t = new Thread(() => { foreach (Action a in queue.GetConsumingEnumerable()) a(); });
            // A background thread does not keep the test process alive after the last test.
            t.IsBackground = true;
            // The apartment state has to be set before Start; WinForms dialogs expect a
            // single-threaded apartment.
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
        }

        /// <summary>
        /// Blocks the calling test thread until the action has finished on the UI thread.
        /// </summary>
        internal static void OnUi(Action a)
        {
            Exception err = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            // Set sits in finally, so the waiting caller is released even when the action throws;
            // the exception travels back through err.
            queue.Add(() => { try { a(); } catch (Exception e) { err = e; } finally { done.Set(); } });
            // On timeout the assertion fails, but the action is still running on the UI thread and
            // holds up every later queued item.
            Assert.True(done.Wait(TimeSpan.FromMinutes(4)), "UI thread timed out");
            // Rethrowing through ExceptionDispatchInfo keeps the UI thread's original stack trace
            // in the test failure.
            if (err != null) ExceptionDispatchInfo.Capture(err).Throw();
        }

        /// <summary>
        /// The folder that the program's Data and Audit directories sit under.
        /// </summary>
        internal static string Dir { get { return AppDomain.CurrentDomain.BaseDirectory; } }
        /// <summary>
        /// The program's entry class, looked up by name in the assembly that holds MainWin.
        /// </summary>
        internal static Type Program { get { return typeof(MainWin).Assembly.GetType("BELRARIA.Program"); } }
        /// <summary>
        /// Reads the static WinMain property, which is null until Main has assigned a main window.
        /// </summary>
        internal static MainWin Win { get { return (MainWin)Program.GetProperty("WinMain").GetValue(null); } }

        /// <summary>
        /// Reads an instance field by name, public or not. A wrong name makes GetField return null,
        /// and the following GetValue call then throws.
        /// </summary>
        internal static object F(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }
        /// <summary>
        /// Invokes an instance method by name with the given arguments, again public or not.
        /// </summary>
        internal static void Call(object o, string name, params object[] args)
        {
            o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }
        /// <summary>
        /// Fetches a program text: first the static field named by group on Strs, then the string
        /// field named by name on that object. Assertions then match the program's own wording.
        /// </summary>
        static string S(string group, string name)
        {
            object grp = typeof(MainWin).Assembly.GetType("BELRARIA.Common.Strs").GetField(group).GetValue(null);
            return (string)grp.GetType().GetField(name).GetValue(grp);
        }
        /// <summary>
        /// Returns the first visible open form of type T, or null, so a form that is hidden but not
        /// yet disposed counts as gone.
        /// </summary>
        static T Open<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
        }
        /// <summary>
        /// The same lookup, matched on the simple type name.
        /// </summary>
        internal static Form Open(string typeName)
        {
            return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == typeName);
        }
        /// <summary>
        /// Counts the visible InstruPanel controls on the main window; the tests expect two with
        /// fresh data and three once an instrument is added.
        /// </summary>
        static int Panels()
        {
            return Win.Controls.OfType<InstruPanel>().Count(p => p.Visible);
        }

        /// <summary>
        /// Runs Program.Main while a timer performs the steps in turn; a step returns false to be
        /// tried again on the next tick, for a minute at most. Message boxes are closed and their texts kept.
        /// The report tests use these helpers too.
        /// </summary>
        internal static List<string> Start(params Func<bool>[] steps)
        {
            // Collects one entry per closed message box.
            List<string> msgs = new List<string>();
            // Steps are consumed front to back; each one stays at the head until it returns true.
            Queue<Func<bool>> q = new Queue<Func<bool>>(steps);
            Exception err = null;
            // A step can start a nested message loop (a modal dialog, for example), and the timer
            // keeps ticking inside it. The flag makes those nested ticks return at once instead of
            // re-entering the queue.
            bool busy = false;
            int step = 0;
            // Reset each time a step completes, so the 60-second limit applies to each step
            // separately.
            DateTime since = DateTime.Now;
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 150;
            t.Tick += delegate
            {
                if (busy) return;
                busy = true;
                try
                {
                    // The forms are copied to an array first, because closing one changes
                    // Application.OpenForms during the loop.
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                        if (f.GetType().Name == "MessageBoxForm")
                        {
                            // Joins every private string field of the box with "|", so its text
                            // and caption land in one entry that the tests search with Contains.
                            msgs.Add(string.Join("|", f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                                .Where(x => x.FieldType == typeof(string)).Select(x => x.GetValue(f))));
                            f.Close();
                        }
                    // Example: if step 3 keeps returning false for over a minute while MainWin and
                    // LoginDlg are visible, the tick throws "step 3, open: MainWin;LoginDlg".
                    if (q.Count > 0 && q.Peek()()) { q.Dequeue(); step++; since = DateTime.Now; }
                    else if (q.Count > 0 && DateTime.Now - since > TimeSpan.FromSeconds(60))
                        throw new TimeoutException("step " + step + ", open: " + string.Join(";", Application.OpenForms.Cast<Form>().Where(f => f.Visible).Select(f => f.GetType().Name)));
                }
                catch (Exception e)
                {
                    // Only the first error is kept; failures raised while unwinding do not hide
                    // it.
                    err = err ?? e;
                    // Emptying the queue stops any further steps from running after a failure.
                    q.Clear();
                    // Setting DialogResult on a modal form ends its ShowDialog loop; going through
                    // the forms in reverse unwinds nested dialogs from the last one in the list.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().ToArray())
                        if (f.Modal) f.DialogResult = DialogResult.Cancel;
                    // Closing the main window ends Main's message loop, so Main returns and Start
                    // can report the error.
                    if (Win != null) Win.Close();
                }
                finally { busy = false; }
            };
            t.Start();
            // Main is static and non-public and takes no arguments here. It returns only when its
            // main window closes, and all timer ticks run inside its message loop.
            Program.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            t.Stop();
            t.Dispose();
            // Step errors are rethrown only after Main has returned, on the thread that called
            // Start.
            if (err != null) ExceptionDispatchInfo.Capture(err).Throw();
            // Fails if the program exited while steps were still waiting, for example because the
            // main window closed early.
            Assert.Empty(q);
            return msgs;
        }

        /// <summary>
        /// A step that runs its action inside the tick and counts as done at once.
        /// </summary>
        internal static Func<bool> Do(Action a) { return () => { a(); return true; }; }
        /// <summary>
        /// Posts the action to the main window and returns at once. An action that opens a modal
        /// dialog then runs after the tick has ended and busy is false again, so later steps can
        /// drive that dialog.
        /// </summary>
        internal static Func<bool> Later(Action a) { return () => { Win.BeginInvoke(a); return true; }; }
        /// <summary>
        /// Ready once the main window exists and is visible and the splash form read from the
        /// program's static field is hidden.
        /// </summary>
        internal static Func<bool> Shown() { return () => Win != null && Win.Visible && !((Form)Program.GetField("splashForm").GetValue(null)).Visible; }
        static Func<bool> Close() { return Do(() => Win.Close()); }

        /// <summary>A new run of the program has a new audit window (the last run's exit disposed it).
        /// Only called once Main has run: touching MainWin first would build it before G.Initialize.</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void NewAuditWin()
        {
            // Replaces the window only when the previous run disposed it; a live window is left as
            // it is.
            if (MainWin.winAudit.IsDisposed) MainWin.winAudit = new AuditWin();
        }

        /// <summary>
        /// Gives each test fresh data: once Data and Audit are deleted, the next run starts from
        /// default settings and the built-in administrator.
        /// </summary>
        static void Fresh()
        {
            // Win is non-null only after an earlier test has run Main, which is the only case
            // where touching MainWin is allowed here.
            if (Win != null) NewAuditWin();
            foreach (string d in new[] { "Data", "Audit" })
                if (Directory.Exists(Path.Combine(Dir, d))) Directory.Delete(Path.Combine(Dir, d), true);
        }

        /// <summary>
        /// Checks that a first run shows the Output button and writes the config, account and audit
        /// files, and that a second run without the style reloads the renamed instrument.
        /// </summary>
        [Fact]
        public void Start_ShowsPanelsAndOutput_ClosingSavesAndRestartReloads()
        {
            OnUi(() =>
            {
                Fresh();
                // what the -hard:pump switch appends; Main then shows the Output button
                g.Append(ref g.opStyles, OutputStyle.Hard_Pump, true);
                // The finally restores an empty style list even if Start throws, so later runs do
                // not show the Output button.
                try
                {
                    Start(Shown(), Do(() =>
                    {
                        Assert.Equal(2, Panels());
                        Assert.True(Win.btnOutput.Visible);
                        Win.btnOutput.PerformClick();
                        Assert.NotNull(Open("OutputWin"));
                        // Renamed while the program runs; the second launch expects this name to
                        // be read back from disk.
                        ConfigDlg.instrus[0].Name = "Saved name";
                    }), Close());
                }
                finally { g.opStyles = new OutputStyle[0]; }
                // These files exist only if closing the main window saved settings, accounts and
                // the audit log.
                Assert.True(File.Exists(Path.Combine(Dir, "Data/sys.cfg")));
                Assert.True(File.Exists(Path.Combine(Dir, "Data/account.cfg")));
                Assert.NotEmpty(Directory.GetFiles(Path.Combine(Dir, "Audit"), "*.log"));

                // A second launch in the same process; it shares the statics but reads its state
                // from the files just written.
                Start(Shown(), Do(() =>
                {
                    Assert.False(Win.btnOutput.Visible);
                    Assert.Equal("Saved name", ConfigDlg.instrus[0].Name);
                    Assert.Equal(2, Panels());
                }), Close());
            });
        }

        /// <summary>
        /// Adds, modifies and deletes accounts through the dialogs, checks the login messages for
        /// wrong passkeys and missing rights, and confirms that the accounts survive a restart.
        /// </summary>
        [Fact]
        public void Accounts_AddModifyDelete_LoginChecks_SurviveRestart()
        {
            OnUi(() =>
            {
                Fresh();
                // refused starts as a dummy user, so the later null check proves that
                // ShowDialog(0) actually returned null.
                User got = null, refused = new User("x");
                List<string> msgs = Start(Shown(), Do(() =>
                {
                    // Fresh data holds one account, the administrator, with every right and an
                    // empty passkey.
                    Assert.Single(AccountDlg.users);
                    User admin = AccountDlg.users[0];
                    Assert.True(admin.arAccount && admin.arConfig && admin.arAudit && admin.arCalib && admin.arChrom && admin.PassOK(""));
                }),
                Later(() => ((ToolStripButton)F(Win, "btnAccount")).PerformClick()),
                () => Open<LoginDlg>() != null,
                Do(() => ((Button)F(Open<LoginDlg>(), "btnOK")).PerformClick()),
                () => Open<AccountDlg>() != null,
                Do(() =>
                {
                    // Adds Tester with the chromatogram right and with the access cell of row 1
                    // ticked; the later checks expect access[1] to be set and access[0] to be
                    // clear.
                    AccountDlg dlg = Open<AccountDlg>();
                    ((Button)F(dlg, "btnAdd")).PerformClick();
                    ((TextBox)F(dlg, "tbName")).Text = "Tester";
                    ((CheckBox)F(dlg, "cbChrom")).Checked = true;
                    ((DataGridView)F(dlg, "gvAccess")).Rows[1].Cells[0].Value = true;
                    // The passkey button opens a modal dialog, so its click is posted; clicked
                    // here, the dialog would loop with busy still set and no step could fill it
                    // in.
                    dlg.BeginInvoke(new Action(() => ((Button)F(dlg, "btnPass")).PerformClick()));
                }),
                () => Open("PassDlg") != null,
                Do(() =>
                {
                    Form pass = Open("PassDlg");
                    // The same passkey goes into both fields so that they match.
                    pass.Controls.Find("tbNew", false)[0].Text = pass.Controls.Find("tbAgain", false)[0].Text = "pw";
                    ((Button)pass.Controls.Find("btnOK", false)[0]).PerformClick();
                }),
                () => Open("PassDlg") == null,
                Do(() =>
                {
                    // A second user, Temp, exists only to be deleted on the next visit.
                    AccountDlg dlg = Open<AccountDlg>();
                    ((Button)F(dlg, "btnAdd")).PerformClick();
                    ((TextBox)F(dlg, "tbName")).Text = "Temp";
                    ((Button)F(dlg, "btnOK")).PerformClick();
                }),
                () => Open<AccountDlg>() == null,
                // second visit: delete the saved user Temp, modify the administrator
                Later(() => ((ToolStripButton)F(Win, "btnAccount")).PerformClick()),
                () => Open<LoginDlg>() != null,
                Do(() => ((Button)F(Open<LoginDlg>(), "btnOK")).PerformClick()),
                () => Open<AccountDlg>() != null,
                Do(() =>
                {
                    AccountDlg dlg = Open<AccountDlg>();
                    ListBox lb = (ListBox)F(dlg, "lbUsers");
                    // Users are listed in the order they were added (Admin, Tester, Temp), so
                    // index 2 is Temp; after the delete, index 0 is Admin.
                    lb.SelectedIndex = 2;
                    ((Button)F(dlg, "btnDel")).PerformClick();
                    lb.SelectedIndex = 0;
                    ((TextBox)F(dlg, "tbDescript")).Text = "changed";
                    ((Button)F(dlg, "btnOK")).PerformClick();
                }),
                () => Open<AccountDlg>() == null,
                Do(() =>
                {
                    // Deleting Temp leaves exactly Admin and Tester, in that order.
                    Assert.Equal(new[] { "Admin", "Tester" }, AccountDlg.users.Select(u => u.name));
                    User tester = AccountDlg.users[1];
                    Assert.True(tester.PassOK("pw") && !tester.PassOK("x") && tester.arChrom && !tester.arConfig && tester.access[1] && !tester.access[0]);
                    Assert.Equal("changed", AccountDlg.users[0].descript);
                    // Each add, delete and modify is expected to leave a User audit entry whose
                    // text starts with the matching program text.
                    string[] audit = AuditWin.arCurrent.Where(a => a.operate == Operate.User).Select(a => a.descript).ToArray();
                    Assert.Contains(S("AccountDlg", "AddUser") + "Tester", audit);
                    Assert.Contains(S("AccountDlg", "DelUser") + "Temp", audit);
                    Assert.Contains(S("AccountDlg", "Modify") + ": Admin", audit);
                }),
                // instrument 1: wrong passkey, then no access right; then cancel
                Later(() => refused = AppUtils.DlgLogin.ShowDialog(0)),
                () => Open<LoginDlg>() != null,
                Do(() =>
                {
                    // Selects Tester with a wrong passkey. OK is posted because it is expected to
                    // raise a message box, which the timer then closes and records.
                    LoginDlg dlg = Open<LoginDlg>();
                    ((ComboBox)F(dlg, "cbUser")).SelectedIndex = 1;
                    ((TextBox)F(dlg, "tbPasskey")).Text = "x";
                    dlg.BeginInvoke(new Action(() => ((Button)F(dlg, "btnOK")).PerformClick()));
                }),
                Do(() =>
                {
                    // Now the right passkey, but for instrument 0, which Tester may not use, so
                    // the expected message is the no-right one.
                    LoginDlg dlg = Open<LoginDlg>();
                    ((TextBox)F(dlg, "tbPasskey")).Text = "pw";
                    dlg.BeginInvoke(new Action(() => ((Button)F(dlg, "btnOK")).PerformClick()));
                }),
                Do(() => ((Button)F(Open<LoginDlg>(), "btnCancel")).PerformClick()),
                () => Open<LoginDlg>() == null,
                // instrument 2: the right passkey and the right
                Later(() => got = AppUtils.DlgLogin.ShowDialog(1)),
                () => Open<LoginDlg>() != null,
                Do(() =>
                {
                    // Instrument 1 is in Tester's access list, so OK closes the dialog and
                    // ShowDialog(1) returns Tester.
                    LoginDlg dlg = Open<LoginDlg>();
                    ((ComboBox)F(dlg, "cbUser")).SelectedIndex = 1;
                    ((TextBox)F(dlg, "tbPasskey")).Text = "pw";
                    ((Button)F(dlg, "btnOK")).PerformClick();
                }),
                () => got != null,
                Close());
                // Cancel after the two refused attempts makes ShowDialog return null.
                Assert.Null(refused);
                Assert.Equal("Tester", got.name);
                // Both refusals are expected among the texts of the closed message boxes.
                Assert.Contains(msgs, m => m.Contains(S("AccountDlg", "PassWrong")));
                Assert.Contains(msgs, m => m.Contains(S("AccountDlg", "NoRight")));

                // A restart has to read back both users, Tester's passkey and right from the saved
                // accounts.
                Start(Shown(), Do(() =>
                {
                    Assert.Equal(new[] { "Admin", "Tester" }, AccountDlg.users.Select(u => u.name));
                    Assert.True(AccountDlg.users[1].PassOK("pw") && AccountDlg.users[1].arChrom);
                }), Close());
            });
        }

        /// <summary>
        /// Drives the configuration tree: opens hardware properties, assigns a channel and filter
        /// to an instrument, adds a GC instrument, checks these after a restart, then corrupts
        /// sys.cfg and expects the default setup.
        /// </summary>
        [Fact]
        public void Config_TreeSetupAssignFilterInstruments_SavedReloaded_DamagedFallsBack()
        {
            OnUi(() =>
            {
                Fresh();
                // Kept so the same channel can be found by name after the reload builds new
                // objects.
                Ctrl channel = null;
                Start(Shown(),
                Later(() => ((ToolStripButton)F(Win, "btnConfig")).PerformClick()),
                () => Open<LoginDlg>() != null,
                Do(() => ((Button)F(Open<LoginDlg>(), "btnOK")).PerformClick()),
                () => Open<ConfigDlg>() != null,
                Do(() =>
                {
                    ConfigDlg dlg = Open<ConfigDlg>();
                    Assert.Single(dlg.tvConfig.Nodes);
                    TreeNode hard = dlg.tvConfig.Nodes[0];
                    Assert.Equal("CyraNexHard", hard.Tag.GetType().Name);
                    hard.TreeView.SelectedNode = hard;
                    // The property command opens DataDlg modally, so the handler call is posted
                    // rather than run in this tick.
                    dlg.BeginInvoke(new Action(() => Call(dlg, "cmsConfig_Click", F(dlg, "miProperty"), EventArgs.Empty)));
                }),
                () => Open("DataDlg") != null,
                Do(() => Open("DataDlg").DialogResult = DialogResult.Cancel),
                () => Open("DataDlg") == null,
                Do(() =>
                {
                    // Row 1 of the instrument grid is selected so that the channel is assigned to
                    // instrument number 1.
                    ConfigDlg dlg = Open<ConfigDlg>();
                    DataGridView gvIns = (DataGridView)F(dlg, "gvIns");
                    gvIns.ClearSelection();
                    gvIns.Rows[1].Selected = true;
                    TreeNode node = dlg.tvConfig.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Tag is IChannel);
                    channel = (Ctrl)node.Tag;
                    node.TreeView.SelectedNode = node;
                    // Menu handlers are invoked directly with their menu item as sender, without
                    // opening the context menu.
                    Call(dlg, "cmsConfig_Click", F(dlg, "miEquipToIns"), EventArgs.Empty);
                    Call(dlg, "miFilter_Click", F(dlg, "miSmooth"), EventArgs.Empty);
                    Assert.Equal(1, channel.insNo);
                    Assert.Equal(1, ((IChannel)channel).FilterNo);

                    ((Button)F(dlg, "btnAdd")).PerformClick();
                    gvIns.ClearSelection();
                    // Adding an instrument creates a third row at index 2, which is selected
                    // before it is edited.
                    gvIns.Rows[2].Selected = true;
                    ((TextBox)F(dlg, "tbName")).Text = "Third";
                    // Setting Text in code raises no KeyUp, so the handler is invoked directly for
                    // the name to be taken over.
                    Call(dlg, "tbName_KeyUp", null, null);
                    ((ComboBox)F(dlg, "cbStyle")).SelectedIndex = (int)InsStyle.GC;
                    // SelectionChangeCommitted fires only for user changes, so the handler is
                    // called after the index is set in code.
                    Call(dlg, "cbStyle_SelectionChangeCommitted", null, null);
                    ((Button)F(dlg, "btnOK")).PerformClick();
                }),
                () => Open<ConfigDlg>() == null,
                Do(() =>
                {
                    Assert.Equal(3, Panels());
                    Assert.Contains(AuditWin.arCurrent, a => a.operate == Operate.Config && a.descript.StartsWith(S("ConfigDlg", "AddIns")));
                }),
                Close());

                Start(Shown(), Do(() =>
                {
                    Assert.Equal(3, ConfigDlg.instrus.Length);
                    Assert.Equal("Third", ConfigDlg.instrus[2].Name);
                    Assert.Equal(InsStyle.GC, ConfigDlg.instrus[2].insStyle);
                    // After the reload the channel is a new object, so it is matched by name in
                    // the first hardware's control list.
                    Ctrl ch = ConfigDlg.hards[0].nctrls.First(c => c.Name == channel.Name);
                    Assert.Equal(1, ch.insNo);
                    Assert.Equal(1, ((IChannel)ch).FilterNo);
                    Assert.Equal(3, Panels());
                }), Close());

                // Overwrites the settings with a few bytes that do not form a saved configuration;
                // the next run is expected to report a load error and fall back to two
                // instruments.
                File.WriteAllBytes(Path.Combine(Dir, "Data/sys.cfg"), new byte[] { 0, 0, 0, 0, 9, 9 });
                // The audit array persists across runs in this process; Skip(before) confines the
                // check to entries added by the next run.
                int before = AuditWin.arCurrent.Length;
                List<string> msgs = Start(Shown(), Do(() =>
                {
                    Assert.Equal(2, ConfigDlg.instrus.Length);
                    Assert.Equal(2, Panels());
                    Assert.Contains(AuditWin.arCurrent.Skip(before), a => a.operate == Operate.Config && a.descript == S("ConfigDlg", "sysLoadError"));
                }), Close());
                Assert.Contains(msgs, m => m.Contains(S("ConfigDlg", "sysLoadError")));
            });
        }

        /// <summary>
        /// Checks that the display options apply through their callback, that the column dialog
        /// hides and reorders columns, and that the About window shows the readme and the file
        /// list.
        /// </summary>
        [Fact]
        public void OptionsColumnsAbout_OpenChangeApply()
        {
            OnUi(() =>
            {
                Fresh();
                Option opt = new Option();
                bool applied = false;
                // A stand-alone grid whose three columns A, B and C the column dialog edits.
                DataGridView gv = new DataGridView();
                gv.Columns.Add("A", "A"); gv.Columns.Add("B", "B"); gv.Columns.Add("C", "C");
                DialogResult res = DialogResult.None;
                Start(Shown(),
                Later(() => AppUtils.DlgDisOption.ShowDialog(opt, () => applied = true)),
                () => Open<OptionDlg>() != null,
                Do(() =>
                {
                    OptionDlg dlg = Open<OptionDlg>();
                    ((CheckBox)F(dlg, "cbGrid")).Checked = false;
                    ((ComboBox)F(dlg, "lsbblStyle")).SelectedIndex = (int)DashStyle.Dot;
                    ((Button)F(dlg, "btnApply")).PerformClick();
                    // Apply writes the choices into opt and calls the callback while the dialog
                    // stays open.
                    Assert.True(applied && !opt.grid && opt.blStyle == DashStyle.Dot);
                    ((Button)F(dlg, "btnClose")).PerformClick();
                }),
                () => Open<OptionDlg>() == null,
                Later(() => res = AppUtils.DlgGvClmSet.ShowDialog("T", gv, AppUtils.DftColumns(gv))),
                () => Open<GvClmSetDlg>() != null,
                Do(() =>
                {
                    GvClmSetDlg dlg = Open<GvClmSetDlg>();
                    DataGridView set = (DataGridView)F(dlg, "gvClmSet");
                    // Row 1 (column B) is unticked, so B is expected to end hidden.
                    set.Rows[1].Cells[0].Value = false;
                    set.ClearSelection();
                    set.Rows[2].Selected = true;
                    ((Button)F(dlg, "btnTop")).PerformClick();
                    // Row tags hold original column indices; moving row 2 to the top turns 0,1,2
                    // into 2,0,1.
                    Assert.Equal(new[] { "2", "0", "1" }, set.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Tag));
                    ((Button)F(dlg, "btnOK")).PerformClick();
                }),
                () => res == DialogResult.OK,
                // (Mono's DisplayIndex setter does not shift the other columns, so only visibility is checked on the grid)
                Do(() => Assert.True(gv.Columns["C"].Visible && gv.Columns["A"].Visible && !gv.Columns["B"].Visible)),
                Later(() => ((ToolStripButton)F(Win, "btnAbout")).PerformClick()),
                () => Open<AboutWin>() != null,
                Do(() =>
                {
                    AboutWin about = Open<AboutWin>();
                    // Compares only the first 20 characters of the readme text.
                    Assert.StartsWith(S("AboutDlg", "ME").Substring(0, 20), ((TextBox)F(about, "tbReadme")).Text);
                    Assert.Contains(((DataGridView)F(about, "gvFiles")).Rows.Cast<DataGridViewRow>(), r => (string)r.Cells[0].Value == "BELRARIA.exe");
                    about.Close();
                }),
                Close());
            });
        }

        /// <summary>A mouse click on a menu item as the window system delivers it (through the window procedure).</summary>
        static void Click(ToolStripItem item)
        {
            // Sends messages through XplatUI by reflection to the owning tool strip's handle, so
            // the strip's own hit testing picks the item under the point.
            Type xplat = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI"), msg = typeof(Form).Assembly.GetType("System.Windows.Forms.Msg");
            MethodInfo send = xplat.GetMethod("SendMessage", BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null);
            // The point packs y into the high 16 bits and x into the low 16 bits, at the item's
            // center; bounds at Left 40, Top 2, sized 60x20 give (12 << 16) | 70.
            IntPtr at = (IntPtr)((item.Bounds.Top + item.Height / 2) << 16 | (item.Bounds.Left + item.Width / 2));
            // The first two messages carry a wParam equal to their offset from 0x200, so 0 and
            // then 1.
            foreach (int m in new[] { 0x200, 0x201 }) send.Invoke(null, new object[] { item.Owner.Handle, Enum.ToObject(msg, m), (IntPtr)(m - 0x200), at });
            send.Invoke(null, new object[] { item.Owner.Handle, Enum.ToObject(msg, 0x202), IntPtr.Zero, at });
        }

        /// <summary>
        /// Clicks OK on any visible login dialog and succeeds once the named form is visible,
        /// repeating on each tick until it appears.
        /// </summary>
        static Func<bool> LoginShows(string form)
        {
            return () => { Form l = Open("LoginDlg"); if (l != null) ((Button)F(l, "btnOK")).PerformClick(); return Open(form) != null; };
        }

        /// <summary>
        /// Triggers a handler exception from a real menu click and expects the thread exception
        /// dialog while both windows stay open.
        /// </summary>
        [Fact]
        public void ExceptionInAHandler_ShowsTheExceptionDialog_AndTheProgramGoesOn()
        {
            OnUi(() =>
            {
                Fresh();
                // Set inside the step that finds and closes the exception dialog.
                bool shown = false;
                // The handler is called directly; it leads through a login to the ChmGnlWin
                // window.
                Start(Shown(), Later(() => Win.btnChmGnlProc_Click(null, null)), LoginShows("ChmGnlWin"),
                    // File > Export > CDF clicked with no chromatogram open: NullReferenceException in ChmGnlWin.miFile_Click
                    Do(() => { ((ToolStripMenuItem)F(Open("ChmGnlWin"), "miFile")).ShowDropDown(); ((ToolStripMenuItem)F(Open("ChmGnlWin"), "miFiExport")).ShowDropDown(); }),
                    Later(() => Click((ToolStripItem)F(Open("ChmGnlWin"), "miFiCDF"))),
                    () => { ThreadExceptionDialog d = Open<ThreadExceptionDialog>(); if (d != null) d.Close(); return shown = d != null; },
                    Do(() => Assert.True(Win.Visible && Open("ChmGnlWin") != null)),
                    Do(() => Open("ChmGnlWin").Close()), () => Open("ChmGnlWin") == null, Close());
                // Proves that the exception dialog was actually seen before the run ended.
                Assert.True(shown);
            });
        }

        /// <summary>
        /// Closes the audit window, opens it again, shows a print preview, and exits, expecting no
        /// open forms to be left afterwards.
        /// </summary>
        [Fact]
        public void AuditWindow_ClosedAndShownAgain_PreviewThenExitLeavesNoWindowToTheFinalizers()
        {
            OnUi(() =>
            {
                Fresh();
                // The print preview needs a valid printer, so the test fails early and says so.
                Assert.True(new System.Drawing.Printing.PrinterSettings().IsValid, "the preview needs a CUPS printer (see .ci/run)");
                // LEFT(0, null) opens the audit window behind a login; the window is reached
                // through the static winAudit field.
                Start(Shown(), Later(() => Win.LEFT(0, null)), LoginShows("AuditWin"),
                    Later(() => ((ToolStripItem)F(MainWin.winAudit, "miFiExit")).PerformClick()),
                    () => Open("AuditWin") == null,
                    Later(() => Win.LEFT(0, null)), LoginShows("AuditWin"),
                    Later(() => ((ToolStripItem)F(MainWin.winAudit, "btnFiPreview")).PerformClick()),
                    () => { Form p = Open("PrintPreviewDialog"); if (p != null) p.Close(); return p != null; },
                    () => Open("PrintPreviewDialog") == null,
                    Do(() => MainWin.winAudit.Close()), () => Open("AuditWin") == null, Close());
                // every window of the run is disposed at exit, none left for Mono's finalizers to crash on
                Assert.Empty(Application.OpenForms);
                // Runs a collection and waits for pending finalizers, so any finalizer trouble
                // shows up inside this test.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            });
        }
    }
}
