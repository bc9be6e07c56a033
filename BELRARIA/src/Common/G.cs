/*
 * Holds program-wide state and static helpers for forms and grids. Initialize must run once at
 * start-up. It resolves the start directory and creates the Data, Export, Audit and Document
 * folders when they are missing. It then registers the executing assembly and the two hardware
 * assemblies in ass, builds Title, and creates the shared dialogs and report objects, which stay
 * null until then. The other methods use none of G's fields except ShowHelp, which reads
 * DIRECTORY; MoveSelRows builds on MoveRows, stepping each selected row one place at a time.
 * AppUtils derives from G and adds nothing, so the same statics are reached through either name.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BELRARIA.Account;
using BELRARIA.ChromProc;
using BELRARIA.Config;
using BELRARIA.Data;
using BELRARIA.Report;
using HardCtrl;

namespace BELRARIA.Common
{
    /// <summary>
    /// 选项对话框“应用”后的回调
    /// </summary>
    public delegate void ApplyOption();

    /// <summary>
    /// 表格行的移动方向
    /// </summary>
    public enum GvRowsUpDown { Top, Up, Down, Bottom }

    /// <summary>
    /// 全局：目录、共享对话框、报告和表格帮助函数。AppUtils 是同一个类的另一个名字。
    /// </summary>
    public class G
    {
        public static bool dis_noise = false, dis_drift = false;

        /// <summary>
        /// 启动目录（exe 所在目录，不带结尾分隔符），diSys 是它的 DirectoryInfo，FullName 以分隔符结尾。
        /// </summary>
        public static string DIRECTORY;
        public static DirectoryInfo diSys, diData, diExport, diAudit, diDocument;

        /// <summary>
        /// InsConfig.Load 在这里查找保存的 CtrlData 类型；第一项是主程序集，其后是程序自己加载的硬件插件（CyraNex、DalroLor）。
        /// </summary>
        public static Assembly[] ass = new Assembly[0];

        /// <summary>
        /// 0 公司名; 1 黄色主题; 2 图标; 3,4 空白（MainWin 状态栏）
        /// </summary>
        public static int version = 0;
        public static string Title = "";
        public static string company = "";
        public static char splt = '\0';
        /// <summary>
        /// 当前日期时间的文本（进样时间）
        /// </summary>
        public static string NowDT { get { return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); } }

        public static LoginDlg DlgLogin;
        public static RptStyle rptStyle;
        public static Rpt Rpt;
        public static Rpt Report { get { return Rpt; } }
        public static GvClmSetDlg DlgGvClmSet;
        public static OptionDlg DlgDisOption;
        public static N2kImportDlg DlgN2kImport;
        /// <summary>
        /// 读写 .cdf 文件；cdf 与 RwAia 是同一个实例，CdfData 是它读入/写出的记录
        /// </summary>
        public static RwAia cdf = new RwAia();
        public static RwAia RwAia { get { return cdf; } }
        public static CDF CdfData = new CDF();

        public static void Initialize()
        {
            // TrimEnd removes any trailing '/' or '\\', so the paths built below with "/Data/" and
            // similar suffixes never get a doubled separator.
            DIRECTORY = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
            diSys = new DirectoryInfo(DIRECTORY + Path.DirectorySeparatorChar);
            // CreateDirectory returns the existing folder when it is already there, so running
            // Initialize on an existing setup leaves folder contents untouched.
            diData = Directory.CreateDirectory(DIRECTORY + "/Data/");
            diExport = Directory.CreateDirectory(DIRECTORY + "/Export/");
            diAudit = Directory.CreateDirectory(DIRECTORY + "/Audit/");
            diDocument = Directory.CreateDirectory(DIRECTORY + "/Document/");

            g.Append(ref ass, Assembly.GetExecutingAssembly(), true);
            g.Append(ref ass, typeof(CyraNex.CyraNexHard).Assembly, true);
            g.Append(ref ass, typeof(DalroLor.DalroLorHard).Assembly, true);
            // ToString(2) formats only the major and minor parts of the assembly version.
            Title = StrsMainWin.Name + Assembly.GetExecutingAssembly().GetName().Version.ToString(2);
            company = Strs.MainWin.Company;

            // These dialog and report fields stay null until this point.
            DlgLogin = new LoginDlg();
            rptStyle = new RptStyle();
            Rpt = new Rpt();
            DlgGvClmSet = new GvClmSetDlg();
            DlgDisOption = new OptionDlg();
            DlgN2kImport = new N2kImportDlg();
        }

        /// <summary>
        /// 窗口的公共设置：对话框不进任务栏，在父窗口中央打开
        /// </summary>
        public static void Form_Apply0(Form form, bool main)
        {
            // A main window keeps its taskbar entry and default placement. Any other window loses
            // the taskbar entry and minimize box, is centred on its parent, and gets the main
            // window icon.
            form.ShowInTaskbar = main;
            if (!main)
            {
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = false;
                form.Icon = Images.RetIcon(Images.MainWin.Icon);
            }
        }

        /// <summary>
        /// 在窗口的菜单栏（没有菜单栏时用第一个工具栏）右侧重建各仪器的按钮，单击转到该仪器（MainWin.btnInstru_Click）
        /// </summary>
        public static void RelinkInstru(Form form)
        {
            ToolStrip ts = form.MainMenuStrip;
            // When there is no main menu, the first ToolStrip among the direct child controls is
            // used; the loop stops as soon as ts is set.
            for (int i = 0; ts == null && i < form.Controls.Count; i++) ts = form.Controls[i] as ToolStrip;
            // Nothing changes if no strip is found or the main window does not exist yet, because
            // the button click handler belongs to Program.WinMain.
            if (ts == null || Program.WinMain == null) return;

            // Buttons with an int Tag are the ones an earlier call added. Removing them first lets
            // the method run again without duplicates, and walking backwards keeps the indexes
            // valid during removal.
            for (int i = ts.Items.Count - 1; i >= 0; i--)
                if (ts.Items[i].Tag is int && ts.Items[i] is ToolStripButton) ts.Items.RemoveAt(i);
            // Buttons are added from the last instrument to the first. Right-aligned items are
            // laid out from the right edge in collection order, so the buttons read left to right
            // in array order.
            for (int i = ConfigDlg.instrus.Length - 1; i >= 0; i--)
            {
                ToolStripButton btn = new ToolStripButton(ConfigDlg.instrus[i].Name, Images.InstruWin.Icons[i], Program.WinMain.btnInstru_Click);
                // The Tag holds the instrument index and also marks the button for removal on the
                // next call.
                btn.Tag = i;
                btn.DisplayStyle = ToolStripItemDisplayStyle.Image;
                btn.Alignment = ToolStripItemAlignment.Right;
                ts.Items.Add(btn);
            }
        }

        public static void ShowHelp(string topic)
        {
            string file = DIRECTORY + "/Help.chm";
            // Without the help file, the topic text is shown in a message box instead.
            if (File.Exists(file)) Help.ShowHelp(null, file, HelpNavigator.KeywordIndex, topic);
            else MessageBox.Show(topic, Strs.Common.Help);
        }

        /// <summary>
        /// 把第 row 行移到顶/上一行/下一行/底，行对象不变（其 Index 随之改变）
        /// </summary>
        public static void MoveRows(DataGridView gv, GvRowsUpDown ud, int row)
        {
            // last is the index of the last real row, and the new-row placeholder is left out when
            // the grid has one. For example, 5 rows with AllowUserToAddRows give last = 3.
            int last = gv.Rows.Count - (gv.AllowUserToAddRows ? 2 : 1);
            if (row < 0 || row > last) return;
            // Up and Down target the neighbouring index, while Top and Bottom jump to 0 or to
            // last.
            int to = ud == GvRowsUpDown.Top ? 0 : ud == GvRowsUpDown.Up ? row - 1 : ud == GvRowsUpDown.Down ? row + 1 : last;
            // Moves that would leave the range or change nothing are ignored. For example, Up on
            // row 0 gives to = -1 and returns.
            if (to < 0 || to > last || to == row) return;
            DataGridViewRow r = gv.Rows[row];
            // The same row object is removed and re-inserted, so references to it stay valid and
            // only its Index changes.
            gv.Rows.Remove(r);
            gv.Rows.Insert(to, r);
        }

        /// <summary>
        /// 移动所有选中行，保持它们的先后次序，移动后仍选中
        /// </summary>
        public static void MoveSelRows(DataGridView gv, GvRowsUpDown ud)
        {
            DataGridViewRow[] rows = new DataGridViewRow[gv.SelectedRows.Count];
            gv.SelectedRows.CopyTo(rows, 0);
            // SelectedRows is not assumed to be in grid order, so the rows are sorted by Index
            // first.
            Array.Sort(rows, delegate (DataGridViewRow a, DataGridViewRow b) { return a.Index - b.Index; });
            bool down = ud == GvRowsUpDown.Down || ud == GvRowsUpDown.Bottom;
            // For downward moves the lowest row is handled first, so each row moves into space
            // already cleared and never has to pass a selected neighbour.
            if (down) Array.Reverse(rows);
            int last = gv.Rows.Count - (gv.AllowUserToAddRows ? 2 : 1);
            // Example for Up with rows at 0 and 2. Row 0 gets to = max(-1, 0) = 0 and stays; row 2
            // gets to = max(1, 1) = 1, so the block closes up without either row passing the
            // other. For Bottom with last = 5 and two rows, the targets are 5 and then 4.
            for (int i = 0; i < rows.Length; i++)
            {
                // 每行的目标位置不越过已移动的前一行
                int to = ud == GvRowsUpDown.Top ? i : ud == GvRowsUpDown.Bottom ? last - i :
                    down ? Math.Min(rows[i].Index + 1, last - i) : Math.Max(rows[i].Index - 1, i);
                while (rows[i].Index > to) MoveRows(gv, GvRowsUpDown.Up, rows[i].Index);
                while (rows[i].Index < to) MoveRows(gv, GvRowsUpDown.Down, rows[i].Index);
            }
            // Selection is cleared and then set again from the saved row objects, because their
            // Index values changed during the moves.
            gv.ClearSelection();
            for (int i = 0; i < rows.Length; i++) rows[i].Selected = true;
        }

        /// <summary>
        /// 表格当前可见列的序号，作为列设置对话框的默认值
        /// </summary>
        public static int[] DftColumns(DataGridView gv)
        {
            // Indexes follow column collection order, not DisplayIndex, and only columns with
            // Visible set are included.
            int[] dfts = new int[0];
            for (int i = 0; i < gv.Columns.Count; i++)
                if (gv.Columns[i].Visible) g.Append(ref dfts, i);
            return dfts;
        }

        /// <summary>
        /// 把复选框放到分组框的标题处，勾选与否决定组内其他控件是否可用
        /// </summary>
        public static void SetCheckBoxToGroupBox(ref CheckBox cb, GroupBox gb, string text)
        {
            // A new CheckBox is created only when the caller passes null, and the ref parameter
            // hands it back.
            if (cb == null) cb = new CheckBox();
            // This local copy is needed because an anonymous method cannot capture a ref
            // parameter.
            CheckBox check = cb;
            check.Text = text;
            check.AutoSize = true;
            // The group box title is cleared so that the checkbox text, placed at (8, 0) on the
            // frame line, takes its place.
            gb.Text = "";
            check.Parent = gb;
            check.Location = new Point(8, 0);
            check.BringToFront();
            EventHandler enable = delegate (object sender, EventArgs e)
            {
                // Every control in the group except the checkbox itself follows the checkbox's
                // Checked state.
                foreach (Control c in gb.Controls) if (c != check) c.Enabled = check.Checked;
            };
            check.CheckedChanged += enable;
            // Runs once right away so the controls match the initial Checked value before any
            // change event fires.
            enable(null, null);
        }

        public static int Width(Graphics g, string text, Font font)
        {
            // The width is rounded up so that space sized from it is never narrower than the
            // measured text. For example, 37.2 becomes 38.
            return (int)Math.Ceiling(g.MeasureString(text, font).Width);
        }

        /// <summary>
        /// 每个颜色分量加 off，限制在 0~255
        /// </summary>
        public static Color OffColor(Color color, int off)
        {
            // Alpha is kept and each channel is clamped separately. For example, (250, 10, 100)
            // with off 20 gives (255, 30, 120), and with off -20 gives (230, 0, 80).
            return Color.FromArgb(color.A, Math.Max(0, Math.Min(255, color.R + off)),
                Math.Max(0, Math.Min(255, color.G + off)), Math.Max(0, Math.Min(255, color.B + off)));
        }

        /// <summary>
        /// 把单元格里的图片按比例缩小（不放大）后居中画出
        /// </summary>
        public static void Gv_CellImage(Graphics g, Rectangle rc, object value)
        {
            Image img = value as Image;
            // Cells whose value is not an Image draw nothing.
            if (img == null) return;
            // f is capped at 1, so small images keep their size. For example, a 100×50 image in a
            // 40×40 cell gives f = min(1, 0.4, 0.8) = 0.4 and is drawn 40×20 with a top offset of
            // 10.
            float f = Math.Min(1f, Math.Min((float)rc.Width / img.Width, (float)rc.Height / img.Height));
            int w = (int)(img.Width * f), h = (int)(img.Height * f);
            g.DrawImage(img, rc.X + (rc.Width - w) / 2, rc.Y + (rc.Height - h) / 2, w, h);
        }
    }

    public class AppUtils : G { }
}

namespace HardCtrl
{
    /// <summary>
    /// HardCtrl.g 在本程序中的另一个名字
    /// </summary>
    class HardGlobals : g { }
}
