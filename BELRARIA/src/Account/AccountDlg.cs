/*
 * Edits the static account list in a modal dialog that works on clones. Load copies users into
 * edits, each selection change writes the shown user's controls back and then reads the next user,
 * and OK compares edits with the stored users by name to write add, modify and delete audit
 * records before replacing users. The users array and the company and owner strings are static and
 * shared through sysLoad, sysSave and InsColor. sysLoad must run before the dialog opens, because
 * Load selects index 0 and so needs at least one user; OnReadB refuses an empty list, and
 * initialize supplies one administrator.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BELRARIA.Audit;
using BELRARIA.Common;
using BELRARIA.Config;
using SysVI;

namespace BELRARIA.Account
{
    /// <summary>
    /// 用户账户：用户列表、用户信息、密码、签名、访问权限，公司和管理员。
    /// 编辑的是副本，确定后替换 users 并记入审计；账户文件在程序退出时保存（sysSave）。
    /// </summary>
    public class AccountDlg : Form
    {
        /// <summary>
        /// Shared account state. It is replaced as a whole on OK, filled by OnReadB or initialize,
        /// and written by OnWriteB. Index 0 is treated as the administrator.
        /// </summary>
        public static User[] users = new User[0];
        public static string company = "", owner = "";

        /// <summary>
        /// edits holds the clones shown in lbUsers, in the same order. added is the subset created
        /// in this session; it decides whether a name can be edited and whether OK logs an
        /// addition.
        /// </summary>
        User[] edits, added;
        /// <summary>
        /// The user whose values are in the controls now. Null means there is nothing to write back
        /// on the next selection change.
        /// </summary>
        User cur;
        /// <summary>
        /// The operator who opened the dialog, used only as the author of audit records.
        /// </summary>
        User User;

        GroupBox gbUserList, gbUserInfo, gbAccRight;
        ListBox lbUsers;
        Button btnAdd, btnDel, btnPass, btnSign, btnHelp, btnOK, btnCancel;
        Label lbName, lbDescript, lbCreate, lbModify, lbLogin, lbPassState, lbSign, lbCompany, lbOwner;
        TextBox tbName, tbDescript, tbSign, tbCompany, tbOwner;
        CheckBox cbAccount, cbConfig, cbAudit, cbCalib, cbChrom;
        DataGridView gvAccess;
        DataGridViewCheckBoxColumn clmAccess;
        DataGridViewTextBoxColumn clmInsName;
        OpenFileDialog ofdSign;

        public AccountDlg()
        {
            InitializeComponent();
            AppUtils.Form_Apply0(this, false);
            Icon = Images.RetIcon(Images.AccountDlg.Icon);

            Text = ResourceStrings.AccountDlg.Title;
            gbUserList.Text = ResourceStrings.AccountDlg.UserList;
            btnAdd.Text = ResourceStrings.Common.New;
            btnDel.Text = ResourceStrings.Common.Delete;
            gbUserInfo.Text = ResourceStrings.AccountDlg.UserInfo;
            lbName.Text = ResourceStrings.AccountDlg.UiName;
            lbDescript.Text = ResourceStrings.AccountDlg.UiDescript;
            lbSign.Text = ResourceStrings.AccountDlg.UiSign;
            gbAccRight.Text = ResourceStrings.AccountDlg.AccRight;
            cbAccount.Text = ResourceStrings.AccountDlg.Title;
            cbConfig.Text = ResourceStrings.ConfigDlg.Title;
            cbAudit.Text = ResourceStrings.AuditWin.Title;
            cbCalib.Text = ResourceStrings.CalGnlWin.Title;
            cbChrom.Text = ResourceStrings.ChmGnlWin.Title;
            clmAccess.HeaderText = ResourceStrings.AccountDlg.Access;
            clmInsName.HeaderText = ResourceStrings.AccountDlg.InsName;
            lbCompany.Text = ResourceStrings.AccountDlg.Company;
            lbOwner.Text = ResourceStrings.AccountDlg.Owner;
            btnHelp.Text = ResourceStrings.Common.HelpF1;
            btnOK.Text = ResourceStrings.Common.OK;
            btnCancel.Text = ResourceStrings.Common.Cancel;
        }

        public DialogResult ShowDialog(User user)
        {
            // 未登录（登录取消）时不打开
            if (user == null) return DialogResult.None;
            // Must be set before showing, because btnOK_Click logs its audit records under
            // User.name.
            User = user;
            return ShowDialog();
        }

        private void AccountDlg_Load(object sender, EventArgs e)
        {
            // Clones are edited so that Cancel discards everything; users itself is replaced only
            // in btnOK_Click.
            edits = new User[users.Length];
            added = new User[0];
            lbUsers.Items.Clear();
            for (int i = 0; i < users.Length; i++) lbUsers.Items.Add(edits[i] = users[i].Clone());
            tbCompany.Text = company;
            tbOwner.Text = owner;

            // One access row per configured instrument, so row i corresponds to access[i] of every
            // user.
            gvAccess.RowCount = ConfigDlg.instrus.Length;
            for (int i = 0; i < gvAccess.RowCount; i++)
                gvAccess.Rows[i].Cells[clmInsName.Index].Value = ConfigDlg.instrus[i].Name;

            // Items.Clear leaves no selection, so setting index 0 fires SelectedIndexChanged. With
            // cur null, the handler only reads the first user into the controls and writes nothing
            // back.
            cur = null;
            lbUsers.SelectedIndex = 0;
        }

        /// <summary>
        /// read=true 把用户显示到控件，false 把控件的值写回用户
        /// </summary>
        private void RefreshCtrls(User user, bool read)
        {
            if (read)
            {
                tbName.Text = user.name;
                // 已保存的用户以名字为标识（审计、个人文件），只有新用户可改名
                tbName.ReadOnly = Array.IndexOf(added, user) < 0;
                tbDescript.Text = user.descript;
                lbCreate.Text = ResourceStrings.AccountDlg.UiCreateDate + " " + user.dtCreate;
                lbModify.Text = ResourceStrings.AccountDlg.UiLastModifyDate + " " + user.dtLastModify;
                // MinValue marks a user who has never logged in, and it is shown as blank.
                lbLogin.Text = ResourceStrings.AccountDlg.UiLastLoginDate + " " + (user.dtLastLogin == DateTime.MinValue ? "" : user.dtLastLogin.ToString());
                refreshPassState(user);
                tbSign.Text = user.signGraph;
                cbAccount.Checked = user.arAccount;
                cbConfig.Checked = user.arConfig;
                cbAudit.Checked = user.arAudit;
                cbCalib.Checked = user.arCalib;
                cbChrom.Checked = user.arChrom;
                for (int i = 0; i < gvAccess.RowCount; i++) gvAccess.Rows[i].Cells[clmAccess.Index].Value = user.access[i];
            }
            else
            {
                // Commits a checkbox cell that is still being edited, so that its Value is current
                // when the loop below reads it.
                gvAccess.EndEdit();
                // Trimmed so that surrounding spaces do not create a different name in the match
                // by name done on OK.
                user.name = tbName.Text.Trim();
                user.descript = tbDescript.Text;
                user.signGraph = tbSign.Text;
                user.arAccount = cbAccount.Checked;
                user.arConfig = cbConfig.Checked;
                user.arAudit = cbAudit.Checked;
                user.arCalib = cbCalib.Checked;
                user.arChrom = cbChrom.Checked;
                for (int i = 0; i < gvAccess.RowCount; i++) user.access[i] = (bool)gvAccess.Rows[i].Cells[clmAccess.Index].Value;
            }
        }

        private void refreshPassState(User user)
        {
            lbPassState.Text = ResourceStrings.AccountDlg.UiPasskeyState + " " + (user.HasPass ? ResourceStrings.AccountDlg.psSubmit : ResourceStrings.AccountDlg.psBlank);
            btnPass.Text = user.HasPass ? ResourceStrings.AccountDlg.UiChangePass : ResourceStrings.AccountDlg.SetPassword;
        }

        private void lbUsers_SelectedIndexChanged(object sender, EventArgs e)
        {
            User user = lbUsers.SelectedItem as User;
            // Does nothing when nothing is selected, or when the same user is selected again, such
            // as after removal.
            if (user == null || user == cur) return;
            // Saves the control values into the previous user before switching, so edits survive
            // moving between users.
            if (cur != null) RefreshCtrls(cur, false);
            cur = user;
            RefreshCtrls(cur, true);
            // 第一个用户是管理员：不能删除，也不能去掉账户权限
            btnDel.Enabled = cbAccount.Enabled = lbUsers.SelectedIndex != 0;
        }

        private void btnAddDel_Click(object sender, EventArgs e)
        {
            if (sender == btnAdd)
            {
                // The default name is the anonymous prefix plus the count after adding; with 3
                // users the new one gets suffix 4.
                User user = new User(ResourceStrings.AccountDlg.Anony + (edits.Length + 1));
                // Added to both arrays. Membership in added keeps the name editable and makes OK
                // log an addition rather than compare with a stored user.
                HardCtrl.g.Append(ref edits, user);
                HardCtrl.g.Append(ref added, user);
                lbUsers.Items.Add(user);
                // Selecting the new item triggers the write-back of the previous user and the read
                // of this one.
                lbUsers.SelectedItem = user;
            }
            if (sender == btnDel)
            {
                int i = lbUsers.SelectedIndex;
                // Index 0 is the administrator; the button is normally disabled there, and this
                // check still blocks deletion.
                if (i == 0) { MessageBox.Show(ResourceStrings.AccountDlg.Admin, Text); return; }
                // Removes by reference. cur is the selected item, so both arrays lose exactly that
                // clone.
                edits = Array.FindAll(edits, u => u != cur);
                added = Array.FindAll(added, u => u != cur);
                // Cleared first so that the index change below does not write the controls into
                // the removed user.
                cur = null;
                lbUsers.Items.RemoveAt(i);
                // Selects the previous entry; i is at least 1 here, so the index never drops below
                // 0.
                lbUsers.SelectedIndex = i - 1;
            }
        }

        private void btnPass_Click(object sender, EventArgs e)
        {
            // PassDlg changes the clone in place, so cancelling the account dialog also discards a
            // password change.
            using (PassDlg dlg = new PassDlg(cur))
                if (dlg.ShowDialog(this) == DialogResult.OK) refreshPassState(cur);
        }

        private void btnSign_Click(object sender, EventArgs e)
        {
            if (ofdSign == null)
            {
                ofdSign = new OpenFileDialog();
                ofdSign.Title = ResourceStrings.AccountDlg.UiSign;
                ofdSign.Filter = "(*.jpg;*.png;*.bmp)|*.jpg;*.png;*.bmp";
            }
            // Only the file path is stored. tbSign is read-only, so this dialog is the only way to
            // set it.
            if (ofdSign.ShowDialog() == DialogResult.OK) tbSign.Text = ofdSign.FileName;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Flushes the user shown in the controls before comparing.
            if (cur != null) RefreshCtrls(cur, false);

            for (int i = 0; i < edits.Length; i++)
            {
                // Stored users are matched by name. This is why their names are read-only; new
                // users are recognised through added instead.
                User org = Array.Find(users, u => u.name == edits[i].name);
                if (Array.IndexOf(added, edits[i]) >= 0) addAudit(ResourceStrings.AccountDlg.AddUser + edits[i].name);
                else if (!same(org, edits[i]))
                {
                    // Only changed users get a new modification time. same compares the serialized
                    // forms, so any saved field counts, including the password digest and display
                    // options.
                    edits[i].dtLastModify = DateTime.Now;
                    addAudit(ResourceStrings.AccountDlg.Modify + ": " + edits[i].name);
                }
            }
            // A stored user whose name no longer appears in edits is logged as deleted.
            for (int i = 0; i < users.Length; i++)
                if (Array.Find(edits, u => u.name == users[i].name) == null) addAudit(ResourceStrings.AccountDlg.DelUser + users[i].name);

            // The edited clones become the live list. They reach disk only when sysSave runs.
            users = edits;
            company = tbCompany.Text;
            owner = tbOwner.Text;
            // An empty company leaves AppUtils.company as it was.
            if (company != "") AppUtils.company = company;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 两个用户保存的内容是否相同
        /// </summary>
        private static bool same(User a, User b)
        {
            // Serializes both users through User.Save and compares the bytes as Base64. Users that
            // differ only in dtLastLogin therefore count as different.
            MemoryStream ma = new MemoryStream(), mb = new MemoryStream();
            a.Save(new BinaryWriter(ma));
            b.Save(new BinaryWriter(mb));
            return Convert.ToBase64String(ma.ToArray()) == Convert.ToBase64String(mb.ToArray());
        }

        private void addAudit(string descript)
        {
            // Account changes are logged as system records with instrument number -1, which
            // InsColor maps to black.
            Main.MainWin.winAudit.AddAudit(Operate.User, User.name, Target.System, -1, descript, "");
        }

        private void AccountDlg_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1) btnHelp_Click(null, null);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            AppUtils.ShowHelp(ResourceStrings.Help.UserAccount);
        }

        /// <summary>
        /// 审计中按用户和仪器着色：该用户显示选项里仪器的颜色，系统记录为黑色
        /// </summary>
        public static Color InsColor(string user, int insNo)
        {
            // Negative instrument numbers mark system records.
            if (insNo < 0) return Color.Black;
            User u = Array.Find(users, x => x.name == user);
            // The modulo wraps instrument numbers past the palette; with 12 colours, instrument 13
            // uses colors[1]. Unknown user names fall back to black.
            return u == null ? Color.Black : u.Opt.colors[insNo % u.Opt.colors.Length];
        }

        public static void sysLoad()
        {
            string file = AppUtils.diData.FullName + "/account.cfg";
            // A missing file, or a false result from BaseClamp.Load, falls back to the default
            // administrator.
            if (!File.Exists(file) || !BaseClamp.Load(new ReadB(OnReadB), file,
                new string[] { ResourceStrings.AccountDlg.Title, ResourceStrings.AccountDlg.sysLoadError }))
                initialize();
            if (company != "") AppUtils.company = company;
        }

        public static void sysSave()
        {
            BaseClamp.Save(new WriteB(OnWriteB), AppUtils.diData.FullName + "/account.cfg");
        }

        /// <summary>
        /// The field order must match OnReadB exactly: company, owner, user count, then each user
        /// record.
        /// </summary>
        private static void OnWriteB(BinaryWriter bw)
        {
            bw.Write(company);
            bw.Write(owner);
            bw.Write(users.Length);
            for (int i = 0; i < users.Length; i++) users[i].Save(bw);
        }

        private static void OnReadB(BinaryReader br)
        {
            company = br.ReadString();
            owner = br.ReadString();
            User[] us = new User[br.ReadInt32()];
            for (int i = 0; i < us.Length; i++) (us[i] = new User("")).Load(br);
            // Rejects a file with no users, so the list is never empty and index 0 always exists.
            if (us.Length == 0) throw new InvalidDataException();
            // users is replaced only after every record has been read; company and owner are
            // already assigned by this point.
            users = us;
        }

        /// <summary>
        /// 没有账户文件（或载入失败）时：只有一个无密码、拥有全部权限的管理员
        /// </summary>
        private static void initialize()
        {
            User admin = new User("Admin");
            admin.descript = ResourceStrings.AccountDlg.Admin_Descript;
            admin.arAccount = admin.arConfig = admin.arAudit = admin.arCalib = admin.arChrom = true;
            // The length comes from the User default of 12 entries, so every instrument slot is
            // granted.
            for (int i = 0; i < admin.access.Length; i++) admin.access[i] = true;
            users = new User[] { admin };
            company = ResourceStrings.MainWin.Company;
            // The owner defaults to the administrator's name.
            owner = admin.name;
        }

        /// <summary>
        /// Builds the layout by hand with fixed pixel bounds; AutoScaleMode.None keeps those bounds
        /// unscaled.
        /// </summary>
        private void InitializeComponent()
        {
            gbUserList = new GroupBox(); gbUserInfo = new GroupBox(); gbAccRight = new GroupBox();
            lbUsers = new ListBox();
            btnAdd = new Button(); btnDel = new Button(); btnPass = new Button(); btnSign = new Button();
            btnHelp = new Button(); btnOK = new Button(); btnCancel = new Button();
            lbName = new Label(); lbDescript = new Label(); lbCreate = new Label(); lbModify = new Label();
            lbLogin = new Label(); lbPassState = new Label(); lbSign = new Label(); lbCompany = new Label(); lbOwner = new Label();
            tbName = new TextBox(); tbDescript = new TextBox(); tbSign = new TextBox(); tbCompany = new TextBox(); tbOwner = new TextBox();
            cbAccount = new CheckBox(); cbConfig = new CheckBox(); cbAudit = new CheckBox(); cbCalib = new CheckBox(); cbChrom = new CheckBox();
            gvAccess = new DataGridView();
            clmAccess = new DataGridViewCheckBoxColumn(); clmInsName = new DataGridViewTextBoxColumn();
            SuspendLayout();

            gbUserList.SetBounds(8, 8, 170, 392);
            lbUsers.SetBounds(8, 20, 154, 330); lbUsers.Name = "lbUsers";
            lbUsers.SelectedIndexChanged += new EventHandler(lbUsers_SelectedIndexChanged);
            btnAdd.SetBounds(8, 356, 74, 26); btnAdd.Name = "btnAdd"; btnAdd.Click += new EventHandler(btnAddDel_Click);
            btnDel.SetBounds(88, 356, 74, 26); btnDel.Name = "btnDel"; btnDel.Click += new EventHandler(btnAddDel_Click);
            gbUserList.Controls.AddRange(new Control[] { lbUsers, btnAdd, btnDel });

            gbUserInfo.SetBounds(186, 8, 426, 178);
            lbName.SetBounds(10, 24, 80, 18); tbName.SetBounds(96, 20, 150, 22); tbName.Name = "tbName";
            lbDescript.SetBounds(10, 50, 80, 18); tbDescript.SetBounds(96, 46, 320, 22); tbDescript.Name = "tbDescript";
            lbCreate.SetBounds(10, 76, 200, 18); lbModify.SetBounds(214, 76, 206, 18);
            lbLogin.SetBounds(10, 98, 200, 18);
            lbPassState.SetBounds(10, 124, 200, 18); btnPass.SetBounds(214, 120, 130, 26); btnPass.Name = "btnPass";
            btnPass.Click += new EventHandler(btnPass_Click);
            lbSign.SetBounds(10, 152, 80, 18); tbSign.SetBounds(96, 148, 280, 22); tbSign.ReadOnly = true; tbSign.Name = "tbSign";
            btnSign.SetBounds(382, 147, 34, 24); btnSign.Text = "..."; btnSign.Click += new EventHandler(btnSign_Click);
            gbUserInfo.Controls.AddRange(new Control[] { lbName, tbName, lbDescript, tbDescript, lbCreate, lbModify, lbLogin, lbPassState, btnPass, lbSign, tbSign, btnSign });

            gbAccRight.SetBounds(186, 190, 426, 210);
            CheckBox[] cbs = { cbAccount, cbConfig, cbAudit, cbCalib, cbChrom };
            string[] names = { "cbAccount", "cbConfig", "cbAudit", "cbCalib", "cbChrom" };
            for (int i = 0; i < cbs.Length; i++) { cbs[i].SetBounds(10, 22 + i * 24, 150, 22); cbs[i].Name = names[i]; }
            clmAccess.Width = 60; clmInsName.Width = 150; clmInsName.ReadOnly = true;
            gvAccess.Columns.AddRange(new DataGridViewColumn[] { clmAccess, clmInsName });
            gvAccess.SetBounds(170, 20, 248, 182); gvAccess.Name = "gvAccess";
            gvAccess.AllowUserToAddRows = gvAccess.AllowUserToDeleteRows = gvAccess.RowHeadersVisible = false;
            gbAccRight.Controls.AddRange(new Control[] { cbAccount, cbConfig, cbAudit, cbCalib, cbChrom, gvAccess });

            lbCompany.SetBounds(10, 414, 80, 18); tbCompany.SetBounds(96, 410, 200, 22); tbCompany.Name = "tbCompany";
            lbOwner.SetBounds(310, 414, 80, 18); tbOwner.SetBounds(396, 410, 216, 22); tbOwner.Name = "tbOwner";

            btnHelp.SetBounds(8, 444, 90, 26); btnHelp.Click += new EventHandler(btnHelp_Click);
            btnOK.SetBounds(426, 444, 90, 26); btnOK.Name = "btnOK"; btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.SetBounds(522, 444, 90, 26); btnCancel.Name = "btnCancel"; btnCancel.DialogResult = DialogResult.Cancel;

            AcceptButton = btnOK;
            CancelButton = btnCancel;
            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(620, 478);
            Controls.AddRange(new Control[] { gbUserList, gbUserInfo, gbAccRight, lbCompany, tbCompany, lbOwner, tbOwner, btnHelp, btnOK, btnCancel });
            Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            KeyPreview = true;
            MaximizeBox = false;
            Name = "AccountDlg";
            Load += new EventHandler(AccountDlg_Load);
            KeyDown += new KeyEventHandler(AccountDlg_KeyDown);
            ResumeLayout(false);
        }

        /// <summary>
        /// 设置或修改密码：已有密码时先核对原密码，新密码输入两次
        /// </summary>
        class PassDlg : Form
        {
            /// <summary>
            /// The account being changed; SetPass writes into it directly.
            /// </summary>
            User user;
            TextBox tbOri = new TextBox(), tbNew = new TextBox(), tbAgain = new TextBox();

            public PassDlg(User user)
            {
                this.user = user;
                Text = user.HasPass ? ResourceStrings.AccountDlg.UiChangePass : ResourceStrings.AccountDlg.SetPassword;
                string[] lbs = { ResourceStrings.AccountDlg.OriPass, ResourceStrings.AccountDlg.NewPass, ResourceStrings.AccountDlg.NewAgain };
                TextBox[] tbs = { tbOri, tbNew, tbAgain };
                string[] names = { "tbOri", "tbNew", "tbAgain" };
                for (int i = 0; i < tbs.Length; i++)
                {
                    Label lb = new Label();
                    lb.Text = lbs[i];
                    lb.SetBounds(10, 14 + i * 28, 100, 18);
                    tbs[i].SetBounds(114, 10 + i * 28, 150, 22);
                    tbs[i].PasswordChar = '*';
                    tbs[i].Name = names[i];
                    Controls.Add(lb);
                    Controls.Add(tbs[i]);
                }
                // The original password box is only active when a password exists; otherwise
                // btnOK_Click does not check it.
                tbOri.Enabled = user.HasPass;
                Button btnOK = new Button(), btnCancel = new Button();
                btnOK.Text = ResourceStrings.Common.OK; btnOK.Name = "btnOK"; btnOK.SetBounds(94, 96, 80, 26);
                btnOK.Click += new EventHandler(btnOK_Click);
                btnCancel.Text = ResourceStrings.Common.Cancel; btnCancel.SetBounds(184, 96, 80, 26);
                btnCancel.DialogResult = DialogResult.Cancel;
                Controls.Add(btnOK);
                Controls.Add(btnCancel);
                AcceptButton = btnOK;
                CancelButton = btnCancel;
                ClientSize = new Size(276, 132);
                FormBorderStyle = FormBorderStyle.FixedDialog;
                MaximizeBox = MinimizeBox = ShowInTaskbar = false;
                StartPosition = FormStartPosition.CenterParent;
                Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            }

            void btnOK_Click(object sender, EventArgs e)
            {
                // Checks in order: the old password, only if one is set, and then that both new
                // entries match. On a mismatch a message appears and the dialog stays open for
                // another try.
                if (user.HasPass && !user.PassOK(tbOri.Text)) MessageBox.Show(ResourceStrings.AccountDlg.cpWrong, Text);
                else if (tbNew.Text != tbAgain.Text) MessageBox.Show(ResourceStrings.AccountDlg.cpDiff, Text);
                else
                {
                    // An empty new password clears the password, because SetPass stores an empty
                    // string for it.
                    user.SetPass(tbNew.Text);
                    DialogResult = DialogResult.OK;
                }
            }
        }
    }
}
