/*
 * Supplies WinForms helpers: a tree view listing fixed drives and their folders, a double-buffered
 * panel, and a rich text box that can print a character range onto a page. FolderBrowser fills
 * folders one level ahead of what is visible. Initialize adds each fixed drive with its top-level
 * folders, and expanding a node lists the subfolders of that node's children. A node's file-system
 * path is rebuilt by joining the Text of the node and its ancestors. MyRichTextBox.Print converts
 * the page bounds to twips and sends EM_FORMATRANGE to the control, returning where the next page
 * should start.
 */
using System;
using System.Windows.Forms;
using HardCtrl;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Printing;
using G = GeneralCtrls.Global;

namespace BELRARIA.Common {
    public class FolderBrowser : TreeView {
        /// <summary>
        /// Raised only after the built-in re-initialize button has rebuilt the tree, not when
        /// Initialize is called directly.
        /// </summary>
        public event General_Proc OnInitialize;
        Button btnInitialize = new Button();
        public FolderBrowser() {
            ImageList = Images.IL.ImgList;
            BeforeExpand += new TreeViewCancelEventHandler(beforeExpand);
            btnInitialize.Click += new EventHandler(btnInitialize_Click);
            btnInitialize.Text = Strs.ChmGnlWin.ReInitialize;
            this.Controls.Add(btnInitialize);
        }
        void btnInitialize_Click(object sender, EventArgs e) {
            Initialize();
            if (OnInitialize != null) OnInitialize();
        }
        protected override void OnSizeChanged(EventArgs e) {
            base.OnSizeChanged(e);
            // Keeps the button at the top, 20 pixels in from the right edge, whenever the control
            // is resized.
            btnInitialize.Left = this.Width - btnInitialize.Width - 20;
            btnInitialize.Top = 0;
        }
        void beforeExpand(object sender, TreeViewCancelEventArgs e) {
            // Every node this class adds is a DirNode, so the cast holds unless a plain TreeNode
            // was added from outside.
            DirNode relNode = (DirNode)e.Node;
            // The children were already listed when this node was filled, so expanding lists the
            // children's own subfolders; they then show an expand glyph when they have any. The
            // flag stops a second expand from adding them again.
            if (!relNode.SubDirectoriesAdded) {
                for (int i = 0; i < relNode.Nodes.Count; i++)
                    AddDirs(relNode.Nodes[i]);
                relNode.SubDirectoriesAdded = true;
            }
        }
        public void AddSubdirectory(TreeNode dirNode, string name) {
            if (dirNode == null) return;
            // A name already present, by case-sensitive comparison, is ignored, so repeated calls
            // add no duplicates.
            for (int i = 0; i < dirNode.Nodes.Count; i++) if (dirNode.Nodes[i].Text == name) return;
            dirNode.Nodes.Add(new DirNode(name));
        }
        public void DelSubdirectory(TreeNode dirNode, string name) {
            if (dirNode == null) return;
            for (int i = 0; i < dirNode.Nodes.Count; i++) {
                TreeNode sub = dirNode.Nodes[i];
                if (sub.Text == name) dirNode.Nodes.Remove(sub);
            }
        }
        /// <summary>
        /// Renames only the first child whose text matches; returns false for a null node or when
        /// no child matches.
        /// </summary>
        public bool RenSubdirectory(TreeNode dirNode, string old, string name) {
            if (dirNode == null) return false;
            for (int i = 0; i < dirNode.Nodes.Count; i++) {
                TreeNode sub = dirNode.Nodes[i];
                if (sub.Text == old) {
                    sub.Text = name;
                    return true;
                }
            }
            return false;
        }
        public void Initialize() {
            Nodes.Clear();
            string[] drives = Environment.GetLogicalDrives();
            for (int i = 0; i < drives.Length; i++) {
                int type;
                // Where kernel32 is missing, DriveInfo is used instead; DriveType.Fixed has the
                // value 3, the same as DRIVE_FIXED.
                try { type = PlatformInvokeKernel32.GetDriveType(drives[i]); }
                catch (DllNotFoundException) { type = (int)new DriveInfo(drives[i]).DriveType; }	// Mono: no kernel32
                if (type == PlatformInvokeKernel32.DRIVE_FIXED) {
                    DirNode driveNode = new DirNode(drives[i]);
                    driveNode.ImageIndex = driveNode.SelectedImageIndex = Images.IL.idxDriver;
                    Nodes.Add(driveNode);
                    // Only the drive's top-level folders are listed now; deeper levels are added
                    // by beforeExpand.
                    AddDirs(driveNode);
                }
            }
        }
        public void AddDirs(TreeNode node) {
            try {
                DirectoryInfo dirInfo = new DirectoryInfo(GetPathFromNode(node));
                DirectoryInfo[] dirs = dirInfo.GetDirectories();
                for (int i = 0; i < dirs.Length; i++) {
                    string name = dirs[i].Name;
                    // System and hidden folders are left out of the tree.
                    if (name.Equals(".") || name.Equals("..") ||
                        (dirs[i].Attributes & FileAttributes.System) != 0 ||
                        (dirs[i].Attributes & FileAttributes.Hidden) != 0) continue;
                    node.Nodes.Add(new DirNode(name));
                }
            } catch {
            }
        }
        /// <summary>
        /// Example: a node "Users" under a drive node "C:\" gives Path.Combine("C:\", "Users") =
        /// "C:\Users"; a null node gives an empty string.
        /// </summary>
        public string GetPathFromNode(TreeNode node) {
            if (node == null) return "";
            else if (node.Parent == null) {
                return node.Text;
            } else return Path.Combine(GetPathFromNode(node.Parent), node.Text);
        }
    }
    class DirNode : TreeNode {
        /// <summary>
        /// True once the subfolders of this node's children have been listed.
        /// </summary>
        public bool SubDirectoriesAdded = false;
        public DirNode(string text)
            : base(text) {
            ImageIndex = Images.IL.idxFolder;
            SelectedImageIndex = Images.IL.idxFolderOpen;
        }
    }
    class PlatformInvokeKernel32 {
        /// <summary>
        /// The code GetDriveType returns for a fixed disk.
        /// </summary>
        public const int DRIVE_FIXED = 3;
        [DllImport("KERNEL32", CharSet = CharSet.Auto)]
        public static extern int GetDriveType(string lpRootPathName);
    }
    class DisPanel : Panel {
        public DisPanel() {
            this.DoubleBuffered = true;
        }
    }
    class MyRichTextBox : RichTextBox {
        protected override CreateParams CreateParams {
            get {
                CreateParams cp = base.CreateParams;
                // Uses the RICHEDIT50W window class when msftedit.dll can be loaded; otherwise the
                // default class is kept.
                if (GeneralCtrls.Global.LoadLibrary("msftedit.dll") != IntPtr.Zero) cp.ClassName = "RICHEDIT50W";
                return cp;
            }
        }
        [DllImport("USER32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);
        /// <summary>
        /// Converts the hundredths of an inch used by print bounds into twips (1440 per inch): a
        /// one-inch margin of 100 becomes 1440.
        /// </summary>
        const double anInch = 14.4;
        private struct CHARRANGE {
            public int cpMin;
            public int cpMax;
        };
        private struct RECT {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }
        private struct FORMATRANGE {
            public IntPtr hdc;
            public IntPtr hdcTarget;
            public RECT rc;
            public RECT rcPage;
            public CHARRANGE chrg;
        }
        const int WM_USER = 0x0400;
        const int EM_FORMATRANGE = WM_USER + 57;
        public int Print(int charFrom, int charTo, PrintPageEventArgs e) {
            RECT rcArea;
            rcArea.Top = (int)(e.MarginBounds.Top * anInch);
            rcArea.Bottom = (int)(e.MarginBounds.Bottom * anInch);
            rcArea.Left = (int)(e.MarginBounds.Left * anInch);
            rcArea.Right = (int)(e.MarginBounds.Right * anInch);
            RECT rcPage;
            rcPage.Top = (int)(e.PageBounds.Top * anInch);
            rcPage.Bottom = (int)(e.PageBounds.Bottom * anInch);
            rcPage.Left = (int)(e.PageBounds.Left * anInch);
            rcPage.Right = (int)(e.PageBounds.Right * anInch);
            // The Graphics object must not be drawn on until the handle is released below.
            IntPtr hdc = e.Graphics.GetHdc();
            FORMATRANGE fmtRange = new FORMATRANGE();
            fmtRange.chrg.cpMax = charTo;
            fmtRange.chrg.cpMin = charFrom;
            fmtRange.hdc = hdc;
            fmtRange.hdcTarget = hdc;
            fmtRange.rc = rcArea;
            fmtRange.rcPage = rcPage;
            IntPtr res = IntPtr.Zero;
            // A wparam of 1 makes the control render the text, not only measure it.
            IntPtr wparam = new IntPtr(1);
            // The structure is copied into unmanaged memory because the message takes a pointer;
            // it is freed once the call returns.
            IntPtr lparam = Marshal.AllocCoTaskMem(Marshal.SizeOf(fmtRange));
            Marshal.StructureToPtr(fmtRange, lparam, false);
            res = SendMessage(Handle, EM_FORMATRANGE, wparam, lparam);
            Marshal.FreeCoTaskMem(lparam);
            e.Graphics.ReleaseHdc(hdc);
            // The result is the index of the first character that did not fit, so it can be passed
            // back as charFrom for the next page.
            return res.ToInt32();
        }
    }
}// end of namespace
