/*
 * Edits the system's hardware and instrument configuration and loads and saves it to sys.cfg. The
 * static hards and instrus arrays must be filled, normally by sysLoad, before the dialog loads. On
 * load, each hardware entry is cloned into tvConfig, with the hardware at level 0 and its controls
 * at level 1. Instrument clones are kept in the Tag of the first rows of the fixed 12-row gvIns
 * grid. A control is tied to an instrument through its insNo, where -1 means unassigned, and
 * tvCtrl lists the controls tied to the selected instrument. OK rebuilds both static arrays from
 * the tree and grid and logs audit entries for the differences, so the dialog should be opened
 * through ShowDialog(user), which sets the User that AddAudit reads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;

namespace BELRARIA.Config
{
    public partial class ConfigDlg : Form
    {
        /// <summary>
        /// Text table of edition codes with labels, grouped under headings; codes 0 to 3 match the
        /// explicit cases in initialize, and every other code falls to its default branch.
        /// </summary>
        public static string Editions =
            "\r\n" +
            "999:      (测试)  | for Test\r\n" +
            "0:      (VI2010)  | for VI2010\r\n" +
            "1:      (VI2010)  | for VI2010\r\n" +
            "2:      (LC10Tvp) | for LC10Tvp            //两块卡\r\n" +
            "3:      (LC-10Tvp) | for LC-10Tvp         //一块卡\r\n" +
            "4:      (LC-1180) | for LC-1180\r\n" +
            "\r\n" +
            "{工作站}\r\n" +
            "\r\n" +
            "100:      (LC-Net) | for LC-Net\r\n" +
            "101:      (N2000) | for N2000\r\n" +
            "102:      (10Tvp-N2000) | for 10Tvp-N2000\r\n" +
            "\r\n" +
            "{液相}\r\n" +
            "\r\n" +
            "200:      (LC-Tj10T) | for LC-Tj10T         //天津泵+10T检测器\r\n" +
            "201:     (LC-Dorvilix)|for LC-Dorvilix          //示例科技\r\n" +
            "202:     (LC-clairy)|for LC-clairy              //制备泵\r\n" +
            "203:     (LC-10Tv2.10)|for 10Tv2.10         //10Tv2.10版\r\n" +
            "205:     (AS-11)|for AS-11\r\n" +
            "\r\n" +
            "{气相}\r\n" +
            "\r\n" +
            "300:  (气相) | for GC\r\n" +
            "\r\n";

        /// <summary>
        /// Instrument of the selected grid row, or null when no row or an empty row is selected;
        /// the style, name and image handlers write straight into it.
        /// </summary>
        Instrument.Instru ins;
        /// <summary>
        /// Created on the first image click and then reused, so the folder last set on it carries
        /// over between clicks.
        /// </summary>
        OpenFileDialog ofdImage;
        /// <summary>
        /// Shared configuration read by sysSave and rebuilt by sysLoad and btnOK_Click.
        /// </summary>
        public static HardCtrl.Hard[] hards;
        public static Instrument.Instru[] instrus;

        public ConfigDlg()
        {
            // Controls must exist before the resource texts, image list and column layouts below
            // are applied to them.
            InitializeComponent();

            Common.AppUtils.Form_Apply0(this, false);

            Text = Common.ResourceStrings.ConfigDlg.Title;

            Icon = Common.Images.RetIcon(Common.Images.ConfigDlg.Icon);
            miProperty.Text = Common.ResourceStrings.ConfigDlg.Property;
            miAbout.Text = Common.ResourceStrings.Common.About;
            miEquipToIns.Text = Common.ResourceStrings.ConfigDlg.EquipToIns;
            miLocateIns.Text = Common.ResourceStrings.ConfigDlg.LocateIns;

            miSmooth.Text = Common.ResourceStrings.MyText.Smooth;
            miHamm.Text = Common.ResourceStrings.MyText.Hamming;
            miNone.Text = Common.ResourceStrings.MyText.None;

            miRemoveCtrl.Text = Common.ResourceStrings.ConfigDlg.RemoveCtrl;
            miRemoveAll.Text = Common.ResourceStrings.ConfigDlg.RemoveAll;

            lbInsNum.Text = Common.ResourceStrings.ConfigDlg.InsNum;
            lbStyle.Text = Common.ResourceStrings.ConfigDlg.Style;
            lbName.Text = Common.ResourceStrings.ConfigDlg.Name;

            // Both trees share one image list, so the icon indexes chosen in AddHard are also
            // valid in tvCtrl when TvCtrl_Refresh copies them.
            tvConfig.ImageList = tvCtrl.ImageList = Common.Images.IL.ImgList;
            tvConfig.SetHeaderTexts(new string[] { Common.ResourceStrings.ConfigDlg.tvConfig0, Common.ResourceStrings.ConfigDlg.tvConfig1, Common.ResourceStrings.ConfigDlg.tvConfig2 });
            // Column widths are fractions of the tree width and add up to 1.0, as they do for
            // tvCtrl below.
            tvConfig.SetHeaderWidths(new float[] { 0.55f, 0.15f, 0.3f });

            tvCtrl.SetHeaderTexts(new string[] { Common.ResourceStrings.ConfigDlg.tvCtrl0, Common.ResourceStrings.ConfigDlg.tvCtrl1 });
            tvCtrl.SetHeaderWidths(new float[] { 0.6f, 0.4f });

            btnHelp.Text = Common.ResourceStrings.Common.HelpF1;
            btnOK.Text = Common.ResourceStrings.Common.OK;
            btnCancel.Text = Common.ResourceStrings.Common.Cancel;

            // Twelve rows matches the maximum instrument count enforced in btnAddCut_Click; the
            // first setupedNum rows hold instruments.
            gvIns.RowCount = 12;
            for (int i = 0; i < gvIns.RowCount; i++)
                gvIns.Rows[i].Cells[clmIns.Index].Value = Common.ResourceStrings.General.Ins + " " + (i+1);

            // GetNames returns names in value order, and cbStyle_SelectionChangeCommitted casts
            // the selected index back to InsStyle, which works while the enum values run 0, 1, 2
            // and so on.
            string[] strs = Enum.GetNames(typeof(HardCtrl.InsStyle));
            for (int i = 0; i < strs.Length; i++)
                cbStyle.Items.Add(strs[i]);

            // Used by tvConfig_DrawNode to center the hardware number at the bottom of its cell.
            sfHardN.Alignment = StringAlignment.Center;
            sfHardN.LineAlignment = StringAlignment.Far;

            sfNear.Alignment = StringAlignment.Near;
            sfNear.LineAlignment = StringAlignment.Far;

            // These Tags are the FilterNo values written by miFilter_Click and tested in
            // cmsConfig_Opening, so the two places must stay in step.
            miNone.Tag = 0;
            miSmooth.Tag = 1;
            miHamm.Tag = 2;
        }

        private void ConfigDlg_Load(object sender, EventArgs e)
        {
            // Draw mode is Normal while nodes are added and switched to OwnerDrawText afterwards,
            // the same pattern TvCtrl_Refresh uses.
            tvConfig.DrawMode = TreeViewDrawMode.Normal;
            tvConfig.Nodes.Clear();

            // The tree holds clones, and the static hards array is replaced only in btnOK_Click,
            // so Cancel leaves the array in place.
            for (int i = 0; i < hards.Length; i++)
                AddHard((HardCtrl.Hard)hards[i].Clone());

            // Numbers hardware of the same type 1, 2, 3 and so on; exists in btnOK_Click matches
            // entries by Name and this N.
            ResetHardN();
            tvConfig.DrawMode = TreeViewDrawMode.OwnerDrawText;

            // Overwrites the field's default of 3 with the stored instrument count.
            setupedNum = instrus.Length;
            for (int i = 0; i < setupedNum; i++)
                gvIns.Rows[i].Tag = instrus[i].Clone();

            // A null sender matches neither button, so the count stays the same while images, row
            // Tags, the count label and the selection panel are synced.
            btnAddCut_Click(null, null);
        }

        private void ConfigDlg_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so F1 reaches this handler even when a child control has focus.
            if (e.KeyCode == Keys.F1)
                btnHelp_Click(null, null);
        }

        Account.User currentUser;
        public Account.User User { get { return currentUser; } private set { currentUser = value; } }
        public DialogResult ShowDialog(Account.User user)
        {
            // With no user the dialog is not shown; AddAudit reads User.name, so the parameterless
            // ShowDialog leaves User unset.
            if (user == null) return DialogResult.None;
            User = user;
            return ShowDialog();
        }

        private void tvConfig_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only hardware rows open the property dialog, through the same path as the Property
            // menu item.
            if (e.Node.Level == 0)
                cmsConfig_Click(miProperty, null);
        }

        /// <summary>
        /// Number of configured instruments, kept between 1 and 12 once the dialog is loaded.
        /// </summary>
        int setupedNum = 3;
        private void btnAddCut_Click(object sender, EventArgs e)
        {
            // The ++ and -- change the field before clamping, and the clamp then overwrites it. At
            // 12, pressing + gives Min(13, 12) = 12. At 1, pressing - gives Max(0, 1) = 1.
            if (sender == btnAdd) setupedNum = Math.Min(++setupedNum, 12);      //最大仪器数
            if (sender == btnCut) setupedNum = Math.Max(--setupedNum, 1);       //最小仪器数

            for (int i = 0; i < gvIns.RowCount; i++)                            //设置仪器图片和创建仪器数组
            {
                bool hasInstru = i < setupedNum;
                gvIns.Rows[i].Cells[clmInsImg.Index].Value = hasInstru ? Common.Images.ConfigDlg.HasInstru : Common.Images.ConfigDlg.NoInstru;

                // A newly enabled row gets a fresh instrument whose number is its row index, which
                // miLocateIns relies on when it selects a row by insNo.
                if (hasInstru && gvIns.Rows[i].Tag == null)
                    gvIns.Rows[i].Tag = new Instrument.Instru(i);

                // When a row drops out of range, every control tied to its instrument number is
                // set back to -1 before the instrument is discarded, so no control points at a
                // removed instrument.
                if (!hasInstru && gvIns.Rows[i].Tag != null)
                {
                    int no = (gvIns.Rows[i].Tag as Instrument.Instru).No;
                    for (int n = 0; n < tvConfig.Nodes.Count; n++)
                        for (int m = 0; m < tvConfig.Nodes[n].Nodes.Count; m++)
                        {
                            TreeNode node = tvConfig.Nodes[n].Nodes[m];
                            HardCtrl.Ctrl ctrl = node.Tag as HardCtrl.Ctrl;
                            if (ctrl.insNo == no) ctrl.insNo = -1;
                        }
                    gvIns.Rows[i].Tag = null;
                    tvConfig.Refresh();
                }
            }
            lbInsNumV.Text = setupedNum.ToString();

            // Refreshes the selection panel, because the selected row may have just gained or lost
            // its instrument.
            dgvIns_SelectionChanged(null, null);
        }

        private void dgvIns_SelectionChanged(object sender, EventArgs e)
        {
            // With zero selected rows the panel is cleared and disabled; TvCtrl_Refresh empties
            // tvCtrl because ins is null.
            if (gvIns.SelectedRows.Count != 1) { ins = null; gbIns.Enabled = tvCtrl.Enabled = false; TvCtrl_Refresh(); return; }

            ins = gvIns.SelectedRows[0].Tag as Instrument.Instru;
            gbIns.Text = gvIns.SelectedRows[0].Cells[clmIns.Index].Value.ToString();

            if (ins != null)
            {
                gbIns.Enabled = tvCtrl.Enabled = true;

                // The enum value is used as the combo index, the reverse of the cast in
                // cbStyle_SelectionChangeCommitted.
                cbStyle.SelectedIndex = (int)ins.insStyle;
                tbName.Text = ins.Name;
                pbCloseImg.Image = Common.Imgs.ImgFile(ins.imgClose);
                pbOpenImg.Image = Common.Imgs.ImgFile(ins.imgOpen);
            }
            else
            {
                gbIns.Enabled = tvCtrl.Enabled = false;
                cbStyle.SelectedIndex = -1;
                tbName.Text = "";
                pbCloseImg.Image = pbOpenImg.Image = null;
            }

            TvCtrl_Refresh();
        }

        private void cbStyle_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // SelectionChangeCommitted fires only for user changes, so setting SelectedIndex in
            // dgvIns_SelectionChanged does not write back here.
            ins.insStyle = (HardCtrl.InsStyle)cbStyle.SelectedIndex;
        }

        private void tbName_KeyUp(object sender, KeyEventArgs e)
        {
            // Copies the name on every key release, so the instrument always holds the current
            // text.
            ins.Name = tbName.Text;
        }

        private void pbImage_Click(object sender, EventArgs e)
        {
            PictureBox pb = sender as PictureBox;

            if (ofdImage == null)
            {
                ofdImage = new OpenFileDialog();
                ofdImage.Filter = "(*.jpg)|*.jpg";
                // The first default folder is the instruments' picture folder under the system
                // directory, with slashes turned into backslashes for the file dialog.
                string str = Common.AppUtils.diSys.FullName + Common.Images.dir + "仪器图片";
                ofdImage.InitialDirectory = str.Replace('/', '\\');
            }

            ofdImage.Title = pb == pbCloseImg ? Common.ResourceStrings.ConfigDlg.CloseImg : Common.ResourceStrings.ConfigDlg.OpenImg;
            string flname = pb == pbCloseImg ? ins.imgClose : ins.imgOpen;
            // If the instrument's current image file exists, the dialog opens in that file's
            // folder instead.
            if (File.Exists(flname)) ofdImage.InitialDirectory = Path.GetDirectoryName(Path.GetFullPath(flname));

            if (ofdImage.ShowDialog() != DialogResult.OK) return;
            // The image is loaded from the chosen file and its path is stored as the instrument's
            // close or open image, depending on which box was clicked.
            pb.Image = Image.FromFile(ofdImage.FileName);
            if (pb == pbCloseImg) ins.imgClose = ofdImage.FileName;
            else ins.imgOpen = ofdImage.FileName;
        }

        private void cmsConfig_Opening(object sender, CancelEventArgs e)
        {
            TreeNode node = tvConfig.SelectedNode;
            // Hardware-level items apply to level 0 nodes, and assignment items apply to level 1
            // controls.
            miProperty.Enabled = miAbout.Enabled = node != null && node.Level == 0;
            miEquipToIns.Enabled = node != null && node.Level == 1 && ins != null;
            // The short-circuit means the Ctrl cast is evaluated only for level 1 nodes; a
            // negative insNo means the control has no instrument to locate.
            miLocateIns.Enabled = node != null && node.Level == 1 && !((node.Tag as HardCtrl.Ctrl).insNo < 0);

            // The check marks show the channel's current FilterNo, where 1 is Smooth, 2 is Hamming
            // and 0 is None, matching the Tags set in the constructor.
            miSmooth.Checked = node != null && node.Tag is HardCtrl.IChannel && (node.Tag as HardCtrl.IChannel).FilterNo == 1;
            miHamm.Checked = node != null && node.Tag is HardCtrl.IChannel && (node.Tag as HardCtrl.IChannel).FilterNo == 2;
            miNone.Checked = node != null && node.Tag is HardCtrl.IChannel && (node.Tag as HardCtrl.IChannel).FilterNo == 0;

            // A filter item is shown only if the channel has that filter object. None and the
            // separator are shown for any channel.
            miSmooth.Visible = node != null && node.Level == 1 && node.Tag is HardCtrl.IChannel && (node.Tag as HardCtrl.IChannel).Smoo != null;
            miHamm.Visible = node != null && node.Level == 1 && node.Tag is HardCtrl.IChannel && (node.Tag as HardCtrl.IChannel).Hamm != null;
            miNone.Visible = spr.Visible = (node != null && node.Level == 1 && node.Tag is HardCtrl.IChannel);
        }

        private void cmsConfig_Click(object sender, EventArgs e)
        {
            // hard is null for a control node and ctrl is null for a hardware node; each branch
            // uses the one that matches the node levels enabled in cmsConfig_Opening.
            HardCtrl.Hard hard = tvConfig.SelectedNode.Tag as HardCtrl.Hard;
            if (sender == miProperty)
            {
                // After the hardware's own setup dialog is accepted, control names and the Linking
                // state may have changed, so child node texts, tvCtrl and hardware icons are
                // refreshed.
                if (hard.SetupDialog(this) == DialogResult.OK)
                {
                    for (int i = 0; i < tvConfig.SelectedNode.Nodes.Count; i++)
                    {
                        TreeNode node = tvConfig.SelectedNode.Nodes[i];
                        node.Text = (node.Tag as HardCtrl.Ctrl).Name;
                    }

                    TvCtrl_Refresh();
                    RefreshHardImage();
                }
            }

            HardCtrl.Ctrl ctrl = tvConfig.SelectedNode.Tag as HardCtrl.Ctrl;
            if (sender == miEquipToIns)
            {
                // Ties the control to the selected instrument; tvConfig.Refresh repaints its
                // owner-drawn instrument column.
                ctrl.insNo = ins.No;
                tvConfig.Refresh();
                TvCtrl_Refresh();
            }

            if (sender == miLocateIns)
            {
                // Row index equals instrument number, because each row's instrument is created
                // with its row index; selecting the row triggers dgvIns_SelectionChanged.
                gvIns.Rows[ctrl.insNo].Selected = true;
            }
        }

        private void miFilter_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tmi = sender as ToolStripMenuItem;
            // Only level 1 IChannel nodes show these items, so the casts expect a channel control.
            HardCtrl.Ctrl ctrl = tvConfig.SelectedNode.Tag as HardCtrl.Ctrl;
            (ctrl as HardCtrl.IChannel).FilterNo = (int)tmi.Tag;

            // Checked still holds the state cmsConfig_Opening set, since the items do not toggle
            // on click. Clicking the filter that is already active opens its parameter dialog;
            // clicking another one just switches the check mark.
            if(tmi.Checked)
            { 
                if (sender == miSmooth) HardCtrl.Smooth.ShowDialog((ctrl as HardCtrl.IChannel).Smoo);
                else if (sender == miHamm) HardCtrl.Hamming.ShowDialog((ctrl as HardCtrl.IChannel).Hamm);
            }

            if (!tmi.Checked) 
            {
                miSmooth.Checked = miHamm.Checked = miNone.Checked = false; 
                tmi.Checked = true; 
            }
        }

        private void cmsCtrl_Opening(object sender, CancelEventArgs e)
        {
            miRemoveCtrl.Enabled = tvCtrl.SelectedNode != null;
            miRemoveAll.Enabled = tvCtrl.Nodes.Count != 0;
        }

        private void cmsCtrl_Click(object sender, EventArgs e)
        {
            // Unassigning only changes insNo; the node is dropped when TvCtrl_Refresh rebuilds the
            // list below.
            if (sender == miRemoveCtrl) (tvCtrl.SelectedNode.Tag as HardCtrl.Ctrl).insNo = -1;
            if (sender == miRemoveAll)
            {
                for (int i = 0; i < tvCtrl.Nodes.Count; i++)
                    (tvCtrl.Nodes[i].Tag as HardCtrl.Ctrl).insNo = -1;
            }

            tvConfig.Refresh();
            TvCtrl_Refresh();
        }

        /// <summary>
        /// btnOK has DialogResult OK, so the form closes after this handler finishes.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            HardCtrl.Hard[] newHards = new HardCtrl.Hard[tvConfig.Nodes.Count];
            for (int i = 0; i < newHards.Length; i++)
                newHards[i] = tvConfig.Nodes[i].Tag as HardCtrl.Hard;

            // Only the first setupedNum rows become instruments, in row order.
            Instrument.Instru[] newIns = new Instrument.Instru[0];
            for (int i = 0; i < setupedNum; i++)
                HardCtrl.HardGlobals.Append(ref newIns, gvIns.Rows[i].Tag as Instrument.Instru);

            // Positions below min exist in both lists. Example: 2 old and 4 new instruments give
            // min 2, so instruments 3 and 4 are logged as added with their style, name and images.
            int min = Math.Min(instrus.Length, newIns.Length);

            for (int i = min; i < newIns.Length; i++)
            {
                Instrument.Instru neo = newIns[i];
                AddAudit(Common.ResourceStrings.ConfigDlg.AddIns + "<" + (i + 1) + ">");
                AddAudit_EquipIns(i, Common.ResourceStrings.ConfigDlg.Style + ": " + neo.insStyle);
                AddAudit_EquipIns(i, Common.ResourceStrings.ConfigDlg.Name + ": " + neo.Name);
                AddAudit_EquipIns(i, Common.ResourceStrings.ConfigDlg.CloseImg + ": " + neo.imgClose);
                AddAudit_EquipIns(i, Common.ResourceStrings.ConfigDlg.OpenImg + ": " + neo.imgOpen);
            }

            string str = "";
            // With 4 old and 2 new, the loop builds "3, 4, ", which is trimmed to "<3, 4>" for a
            // single removal entry.
            for (int i = min; i < instrus.Length; i++)
                str += (i + 1) + ", ";
            if (!string.IsNullOrEmpty(str))
            {
                str = "<" + str.Remove(str.Length - 2) + ">";
                AddAudit(Common.ResourceStrings.ConfigDlg.RemoveIns + str);
            }

            for (int i = 0; i < newHards.Length; i++)
            {
                HardCtrl.Hard org = newHards[i];
                // neo is the matching entry from the previous static array, found by Name and N,
                // and org is the edited tree entry; controls are compared by position up to the
                // shorter list.
                HardCtrl.Hard neo = exists(hards, org.Name, org.N);
                if (neo != null)
                {
                    for (int n = 0; n < org.nctrls.Length && n < neo.nctrls.Length; n++)
                    {
                        HardCtrl.Ctrl neoctrl = neo.nctrls[n];
                        HardCtrl.Ctrl orgctrl = org.nctrls[n];
                        if (orgctrl.Name != neoctrl.Name)
                        {
                            str = Common.ResourceStrings.ConfigDlg.Rename + orgctrl.Name;
                            AddAudit(Common.ResourceStrings.ConfigDlg.EquipChg + "{" + org.Name + "[" + org.N + "]." + neoctrl.Name + "} " + str);
                        }

                        if (orgctrl.insNo != neoctrl.insNo)
                        {
                            // Logs either the removal of the assignment or the new instrument
                            // number, shown 1-based.
                            str = orgctrl.insNo < 0 ? Common.ResourceStrings.ConfigDlg.RemoveCtrl : Common.ResourceStrings.General.Ins + "<" + (orgctrl.insNo + 1) + ">";
                            AddAudit(Common.ResourceStrings.ConfigDlg.EquipChg + "{" + org.Name + "[" + org.N + "]." + orgctrl.Name + "} " + str);
                        }
                    }
                }
                else
                {
                    AddAudit(Common.ResourceStrings.ConfigDlg.AddHard + org.Name + "[" + org.N + "]");
                }
            }

            // Old hardware with no Name and N match in the new list is logged as removed.
            for (int i = 0; i < hards.Length; i++)
            {
                HardCtrl.Hard neo = hards[i];
                HardCtrl.Hard org = exists(newHards, neo.Name, neo.N);
                if (org == null) AddAudit(Common.ResourceStrings.ConfigDlg.RemoveHard + neo.Name + "[" + neo.N + "]");
            }

            // The statics are replaced only after all comparisons, since the loops above read the
            // old hards and instrus.
            hards = newHards;
            instrus = newIns;
        }

        private HardCtrl.Hard exists(HardCtrl.Hard[] hards, string name, int n)
        {
            // Linear search that returns the first entry with the same Name and N, or null.
            for (int i = 0; i < hards.Length; i++)
                if (hards[i].Name == name && hards[i].N == n) return hards[i];
            return null;
        }

        private void AddAudit(string descript)
        {
            // User must be set through ShowDialog(user) before any audit entry is written.
            Main.MainWin.winAudit.AddAudit(Audit.Operate.Config, User.name, Audit.Target.System, -1, descript, "");
        }

        private void AddAudit_EquipIns(int insNo, string detail)
        {
            // insNo is zero-based and is shown 1-based.
            AddAudit(Common.ResourceStrings.ConfigDlg.EquipChg + "{" + Common.ResourceStrings.General.Ins + (insNo + 1) + "} " + detail);
        }

        private void AddHard(HardCtrl.Hard hard)
        {
            // Hardware icon reflects Linking; RefreshHardImage uses the same rule later.
            int imgIdx = hard.Linking ? Common.Images.IL.idxHard : Common.Images.IL.idxFolder;
            TreeNode tnHard = new TreeNode(hard.Name, imgIdx, imgIdx);
            tnHard.Tag = hard;
            tvConfig.Nodes.Add(tnHard);

            for (int i = 0; i < hard.nctrls.Length; i++)
            {
                HardCtrl.Ctrl ctrl = hard.nctrls[i];

                imgIdx = 0;
                // The first matching interface in this order picks the icon, so a control that
                // implements several gets the earliest one, and index 0 if none match.
                if (ctrl is HardCtrl.IValve) imgIdx = Common.Images.IL.idxValve;
                else if (ctrl is HardCtrl.IGc) imgIdx = Common.Images.IL.idxGc;
                else if (ctrl is HardCtrl.IProgTemp) imgIdx = Common.Images.IL.idxTempProg;
                else if (ctrl is HardCtrl.IPump) imgIdx = Common.Images.IL.idxPump;
                else if (ctrl is HardCtrl.ISampler) imgIdx = Common.Images.IL.idxSampler;
                else if (ctrl is HardCtrl.IAutoSampler) imgIdx = Common.Images.IL.idxAutoSampler;
                else if (ctrl is HardCtrl.IThermostat) imgIdx = Common.Images.IL.idxThermostat;
                else if (ctrl is HardCtrl.IDetector) imgIdx = Common.Images.IL.idxDetector;
                else if (ctrl is HardCtrl.IChannel) imgIdx = Common.Images.IL.idxChannel;

                TreeNode tnCtrl = new TreeNode(ctrl.Name, imgIdx, imgIdx);
                tnCtrl.Tag = ctrl;
                tnHard.Nodes.Add(tnCtrl);
            }
        }

        /// <summary>
        /// First sets every N to 1, then for each hardware still at 1, numbers later ones of the
        /// same runtime type 2, 3 and so on. Types A, B, A, A give 1, 1, 2, 3; entries already
        /// above 1 are skipped as starting points.
        /// </summary>
        private void ResetHardN()
        {
            for (int i = 0; i < tvConfig.Nodes.Count; i++)
                (tvConfig.Nodes[i].Tag as HardCtrl.Hard).N = 1;

            for (int i = 0; i < tvConfig.Nodes.Count; i++)
            {
                HardCtrl.Hard hardi = tvConfig.Nodes[i].Tag as HardCtrl.Hard;
                if (hardi.N > 1) continue;

                int n = 2;
                for (int j = i + 1; j < tvConfig.Nodes.Count; j++)
                {
                    HardCtrl.Hard hardj = tvConfig.Nodes[j].Tag as HardCtrl.Hard;
                    if (hardj.GetType() == hardi.GetType()) hardj.N = n++;
                }
            }
        }

        public void RefreshHardImage()
        {
            for (int i = 0; i < tvConfig.Nodes.Count; i++)
            {
                TreeNode tn = tvConfig.Nodes[i];
                HardCtrl.Hard hard = tn.Tag as HardCtrl.Hard;
                tn.ImageIndex = tn.SelectedImageIndex = hard.Linking ? Common.Images.IL.idxHard : Common.Images.IL.idxFolder;
            }
        }

        /// <summary> //绘制配置树
        /// </summary>
        private void tvConfig_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            Rectangle br = e.Bounds;
            Graphics g = e.Graphics;

            if (e.Node.Level == 0)
            {
                // The hardware number goes in the second column, which starts at Width0.
                Rectangle rect = new Rectangle(tvConfig.Width0, br.Top, tvConfig.Width1, br.Height + 1);
                string str = (e.Node.Tag as HardCtrl.Hard).N.ToString();
                g.DrawString(str, tvConfig.Font, Brushes.Black, rect, sfHardN);
            }
            
            if (e.Node.Level == 1)
            {
                HardCtrl.Ctrl ctrl = e.Node.Tag as HardCtrl.Ctrl;
                // Unassigned controls leave the instrument column blank.
                if (ctrl.insNo == -1) return;
                
                br = new Rectangle(tvConfig.Width0 + tvConfig.Width1, br.Top, tvConfig.Width2, br.Height + 1);
                string str = Common.ResourceStrings.General.Ins + " " + (ctrl.insNo+1);
                g.DrawString(str, tvConfig.Font, Brushes.Black, br, sfNear);
            }
        }

        /// <summary>
        /// Bottom-aligned and left-aligned; bottom-centered for the hardware number. Both are set
        /// in the constructor.
        /// </summary>
        StringFormat sfNear = new StringFormat();
        StringFormat sfHardN = new StringFormat();

        /// <summary> //绘制相关控件树
        /// </summary>
        private void tvCtrl_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            Rectangle br = e.Bounds;
            Graphics g = e.Graphics;

            if (e.Node.Level == 0)
            {
                HardCtrl.Ctrl ctrl = e.Node.Tag as HardCtrl.Ctrl;
                br = new Rectangle(tvCtrl.Width0, br.Top, tvCtrl.Width1, br.Height + 1);
                // The second column shows the owning hardware's name and its N, which tells apart
                // controls from hardware of the same type.
                string str = ctrl.Hard.Name + "." + ctrl.Hard.N;
                g.DrawString(str, tvCtrl.Font, Brushes.Black, br, sfNear);
            }
        }

        private void TvCtrl_Refresh()
        {
            // Always cleared first, so when no instrument is selected the list stays empty.
            tvCtrl.Nodes.Clear();
            if (ins == null) return;

            tvCtrl.DrawMode = TreeViewDrawMode.Normal;
            for (int i = 0; i < tvConfig.Nodes.Count; i++)
            {
                for (int j = 0; j < tvConfig.Nodes[i].Nodes.Count; j++)
                {
                    TreeNode node = tvConfig.Nodes[i].Nodes[j];
                    HardCtrl.Ctrl ctrl = node.Tag as HardCtrl.Ctrl;

                    if (ctrl.insNo != ins.No) continue;
                    else tvCtrl.Nodes.Add("", node.Text, node.ImageIndex, node.SelectedImageIndex).Tag = ctrl;
                }
            }

            tvCtrl.DrawMode = TreeViewDrawMode.OwnerDrawText;
        }

        public static void sysSave()
        {
            // Saving is handed to BaseClamp with OnWriteB as the callback that writes the content.
            SysVI.BaseClamp.Save(new SysVI.WriteB(OnWriteB), Common.AppUtils.diData.FullName + "/sys.cfg"); 
        }

        private static void OnWriteB(BinaryWriter bw)
        {
            // Hardware is written without a count, because on reading, initialize decides from the
            // edition how many hardware objects to load. This order must match OnReadB.
            bw.Write(HardCtrl.HardGlobals.Edition);
            for (int i = 0; i < hards.Length; i++) hards[i].Save(bw);

            bw.Write(instrus.Length);
            for (int i = 0; i < instrus.Length; i++) instrus[i].Save(bw);
        }

        public static void sysLoad()
        {
            string property = Common.AppUtils.diData.FullName + "/sys.cfg";
            // A missing file gives the defaults for the current edition. A failed load also gives
            // the defaults and writes an audit entry with an empty user name.
            if (!File.Exists(property))                    //若配置文件不存在
            {
                initialize(false, null);                   //根据软件版本初始化
            }
            else                                            //加载配置文件
            {
                string str = Common.ResourceStrings.ConfigDlg.sysLoadError;
                if (!SysVI.BaseClamp.Load(new SysVI.ReadB(OnReadB), property, new string[] { Common.ResourceStrings.ConfigDlg.Title, str }))
                {
                    initialize(false, null);
                    Main.MainWin.winAudit.AddAudit(Audit.Operate.Config, "", Audit.Target.System, -1, str, "");
                }
            }

                // Same numbering as ResetHardN, applied to the static array so N is set before the
                // dialog first opens.
                for (int i = 0; i < hards.Length; i++) hards[i].N = 1;

                for (int i = 0; i < hards.Length; i++)
                {
                    HardCtrl.Hard hardi = hards[i];
                    if (hardi.N > 1) continue;

                    int n = 2;
                    for (int j = i + 1; j < hards.Length; j++)
                    {
                        HardCtrl.Hard hardj = hards[j];
                        if (hardj.GetType() == hardi.GetType()) hardj.N = n++;
                    }
                }

        }

        private static void OnReadB(BinaryReader br)
        {
            uint edition = br.ReadUInt32();
            // A file saved by another edition throws instead of being read, since its hardware
            // layout may differ.
            if (edition != HardCtrl.HardGlobals.Edition) throw new Exception(Common.ResourceStrings.ConfigDlg.sysEdiError);

            // Reads the hardware in the layout of the current edition; the instrument defaults
            // made there are then replaced by the loaded count and data.
            initialize(true, br);

            Array.Resize(ref instrus, br.ReadInt32());
            for (int i = 0; i < instrus.Length; i++)
            {
                instrus[i] = new Instrument.Instru(i);
                instrus[i].Load(br);
            }
        }

        private static void initialize(bool read, BinaryReader br)
        {
            // Defaults to one hardware entry and two instruments; some edition cases resize hards.
            hards = new HardCtrl.Hard[1];
            instrus = new Instrument.Instru[2];

            for (int i = 0; i < instrus.Length; i++) instrus[i] = new Instrument.Instru(i);

            switch (HardCtrl.HardGlobals.Edition)                    //不同软件版本初始化方法
            {
                case 0:
                case 1:                                  //VI2010软件版
                    hards[0] = new CyraNex.CyraNexHard(0);
                    if (read) hards[0].Load(br);
                    break;
                case 2:                                 //LC-10Tvp软件版   //两个卡
                    Array.Resize(ref hards, 2);
                    hards[0] = new DalroLor.DalroLorHard(2);
                    hards[1] = new DalroLor.DalroLorHard(2);

                    if (read)
                    {
                        hards[0].Load(br);
                        hards[1].Load(br);
                    }
                    else
                    {
                        // Only for new defaults: controls on the second card that point at
                        // instrument 0 are moved to instrument 1, so each card starts on its own
                        // instrument.
                        for (int i = 0; i < hards[1].nctrls.Length; i++)
                            if (hards[1].nctrls[i].insNo == 0) hards[1].nctrls[i].insNo = 1;
                    }

                    break;
                case 3:                                 //LC-10Tvp软件版   //一个卡
                    Array.Resize(ref hards, 1);
                    hards[0] = new DalroLor.DalroLorHard(3);
                    if (read)
                    {
                        hards[0].Load(br);
                    }

                    break;
                default:                                //硬件类型~硬件版本初始化
                    // Any other edition gets a single DalroLorHard built from the edition number.
                    hards[0] = new DalroLor.DalroLorHard(HardCtrl.HardGlobals.Edition);
                    if (read) hards[0].Load(br);
                    break;
            }

            string root = Common.AppUtils.diSys.FullName + "/" + Common.Images.dir + "Pictures/";
            int gcNum = 0; int lcNum = 0;
            Instrument.Instru instru = null;
            // Numbers the defaults per style. The first GC gets no suffix because gcNum++ returns
            // 0; the second gets "2" because gcNum is 2 by then. The same applies to LC. Other
            // styles keep their names and images.
            for (int i = 0; i < instrus.Length; i++)
                switch ((instru = instrus[i]).insStyle)
                {
                    case HardCtrl.InsStyle.GC:
                        instru.Name = Common.ResourceStrings.General.Gc + (gcNum++ == 0 ? "" : gcNum.ToString());
                        instru.imgClose = root + "gcClosed.jpg";
                        instru.imgOpen = root + "gcOpened.jpg";
                        break;
                    case HardCtrl.InsStyle.LC:
                        instru.Name = Common.ResourceStrings.General.Lc + (lcNum++ == 0 ? "" : lcNum.ToString());
                        instru.imgClose = root + "LC-10T-close.jpg";
                        instru.imgOpen = root + "LC-10T-open.jpg";
                        break;
                }
        }
        private void btnHelp_Click(object sender, EventArgs e)
        {
            // The VI2010 help is the fallback, and only edition 2 gets different help text.
            string content = Common.ResourceStrings.Help.ConfigVI2010;                    //VI2010、VI2011帮助按钮
            switch (HardCtrl.HardGlobals.Edition)                    //不同软件版本初始化方法
            {
                case 0:
                case 3:                                  //VI2010软件版
                    content = Common.ResourceStrings.Help.ConfigVI2010;
                    break;
                case 2:                                 //LC-10Tvp软件版   //两个卡
                    content = Common.ResourceStrings.Help.Config10Tvp;
                    break;
            }
            Common.AppUtils.ShowHelp(content);
        }
    }
}
