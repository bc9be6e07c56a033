/*
 * Provides a settings page for detector channels, with detector range and frequency,
 * external-start options, per-channel display flags and one file path per channel. The constructor
 * fills the labels, the fixed combo choices and a file dialog. ref_data moves values between the
 * shared ChnlData and the controls in either direction, then copies the external-start settings
 * onto every listed Channel. BatchCommand first pulls the page into data, then sends range and
 * frequency to the hardware of each listed channel whose Hard is a CyraNexHard.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using HardCtrl;
using GeneralCtrls;
using System.IO;

namespace CyraNex
{
    public class ChnlPage : CtrlPage
    {
        #region UIFACE
        private Panel pnlextUse;
        private Panel panel2;
        private PictureBox pbextTrail;
        private PictureBox pbextRise;
        private RadioButton rbextTrail;
        private RadioButton rbextRise;
        protected ComboBox cbdtFreq;
        protected ComboBox cbdtRange;
        protected Label lbdtRange;
        protected Label lbdtFreq;
        protected Label lbNote;
        protected ListBox lbChnls;
        protected RadioButton rbextStartStart;
        protected RadioButton rbextStartStop;
        protected RadioButton rbextStartOnly;
        protected CheckBox cbextUse;
        protected GroupBox gbDetector;
        private CheckBox cbChnlName;
        private CheckBox cbChnlSignal;
        protected GroupBox gbExternCtrl;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private GvTextBoxCtxBtnColumn gvTextBoxCtxBtnColumn1;
        protected MyGridView dgvCpFile;
        protected DataGridViewTextBoxColumn clmChnl;
        protected GvTextBoxCtxBtnColumn clmCpFile;
        private ContextMenuStrip cmsCp;
        private ToolStripMenuItem tsmiResetCp;
        private Button btnZero;
        private IContainer components = null;
        #endregion

        /// <summary>
        /// Source of every caption text set in the constructor.
        /// </summary>
        private CyraNexStrs strs = new CyraNexStrs();
        public ChnlPage()
        {
            InitializeComponent();
            gbDetector.Text = strs.Detector;
            lbdtRange.Text = strs.Range;
            lbdtFreq.Text = strs.Freq;
            // Range offers a single choice, 2500. Frequency offers 15, 30, 60 and 120, and index 1
            // (30) is the default. Stored data keeps only indexes, which _cbdtRange and _cbdtFreq
            // turn back into values.
            cbdtRange.Items.Add(_cbdtRange(0));
            cbdtRange.SelectedIndex = 0;
            for (int i = 0; i < 4; i++)
                cbdtFreq.Items.Add(_cbdtFreq(i));
            cbdtFreq.SelectedIndex = 1;
            lbNote.Text = strs.Note;
            gbExternCtrl.Text = strs.ExternCtrl;
            cbextUse.Text = strs.Use;
            rbextStartOnly.Text = strs.StartOnly;
            rbextStartStart.Text = strs.StartStart;
            rbextStartStop.Text = strs.StartStop;
            rbextRise.Text = strs.Rise;
            rbextTrail.Text = strs.Trail;
            cbChnlName.Text = strs.ChnlName;
            cbChnlSignal.Text = strs.ChnlSignal;
            clmCpFile.HeaderText = strs.ChromProcFile;
            clmChnl.HeaderText = strs.ChnlName;
            OpenFileDialog f = new OpenFileDialog();
            f.Title = strs.ChromProcFile;
            f.Filter = g.Filter(".cp");
            f.InitialDirectory = Environment.CurrentDirectory;
            // The configured dialog is parked on the column's Tag; nothing in this class opens it.
            clmCpFile.Tag = f;
            tsmiResetCp.Text = strs.Reset + "-" + strs.ChromProcFile;
            Name = strs.Channel;
            data = new ChnlData();
            Shared = true;
            InsPanel = new ChnlPanel(this);
        }

        #region CtrlPage
        /// <summary>
        /// Maps a range index to its value: index 0 gives 2500, and any other index gives -1.
        /// </summary>
        public static int _cbdtRange(int index)
        {
            if (index == 0) return 2500;
            return -1;
        }

        /// <summary>
        /// Maps a frequency index to its value, e.g. index 2 gives 60; indexes outside 0..3 give
        /// -1.
        /// </summary>
        public static int _cbdtFreq(int index)
        {
            if (index == 0) return 15;
            if (index == 1) return 30;
            if (index == 2) return 60;
            if (index == 3) return 120;
            return -1;
        }
        /// <summary>
        /// With read true this copies ChnlData into the controls; with read false it copies the
        /// controls into ChnlData. The base class runs first in both cases.
        /// </summary>
        protected override void ref_data(bool read)
        {
            base.ref_data(read);

            // The channel list is filled on the first call only, so later changes to ctrls never
            // reach it. The note shows when the channels reference more than one Hard object,
            // compared by reference.
            if (lbChnls.Items.Count == 0)
            {
                bool multiHard = false;
                Hard firstHard = null;
                for (int i = 0; i < ctrls.Length; i++)
                {
                    Channel chnl = ctrls[i] as Channel;
                    if (chnl == null) continue;
                    if (firstHard == null) firstHard = chnl.Hard;
                    else if (chnl.Hard != firstHard) multiHard = true;
                    lbChnls.Items.Add(chnl);
                }
                lbNote.Visible = multiHard;
            }

            ChnlData c = data as ChnlData;
            // Returning here also skips the final loop, so the channels keep their previous
            // external settings.
            if (c == null) return;
            if (read)
            {
                cbdtRange.SelectedIndex = c.dtRangeIndex;
                cbdtFreq.SelectedIndex = c.dtFreqIndex;
                cbextUse.Checked = c.extUse;
                // An extStyle outside 0..2 leaves the radio buttons as they were.
                if (c.extStyle == 0) rbextStartOnly.Checked = true;
                else if (c.extStyle == 1) rbextStartStart.Checked = true;
                else if (c.extStyle == 2) rbextStartStop.Checked = true;
                // Each entry is "N,path". The split happens at the first comma only, so
                // "3,C:\a,b.cp" gives "3" and "C:\a,b.cp". An entry with no comma yields the whole
                // string for both parts.
                List<string[]> cpFiles = new List<string[]>();
                for (int i = 0; i < c.cpFiles.Count; i++)
                {
                    string[] file = new string[2];
                    string t = c.cpFiles[i];
                    file[0] = t.Split(',')[0];
                    file[1] = t.Substring(t.IndexOf(',') + 1);
                    cpFiles.Add(file);
                }

                dgvCpFile.Rows.Clear();
                // One row per entry in ctrls, not only per Channel; after Clear the new row index
                // equals i. A row matches an entry by comparing the string of N; when several
                // entries match, the last one wins. The cell shows the bare file name, and the
                // full path stays in Tag.
                for (int i = 0; i < ctrls.Length; i++)
                {
                    int n = dgvCpFile.Rows.Add();
                    dgvCpFile.Rows[i].Cells[clmChnl.Index].Value = ctrls[i].Name;
                    dgvCpFile.Rows[i].Cells[clmChnl.Index].Tag = ctrls[i];
                    for (int k = 0; k < cpFiles.Count; k++)
                    {
                        if (ctrls[i].N.ToString().Equals(cpFiles[k][0]))
                        {
                            dgvCpFile.Rows[i].Cells[clmCpFile.Index].Value = Path.GetFileNameWithoutExtension(cpFiles[k][1]);
                            dgvCpFile.Rows[i].Cells[clmCpFile.Index].Tag = cpFiles[k][1];
                        }
                    }
                }

                cbChnlName.Checked = c.shChnlName;
                cbChnlSignal.Checked = c.shChnlSignal;
            }
            else
            {
                c.dtRangeIndex = cbdtRange.SelectedIndex;
                c.dtFreqIndex = cbdtFreq.SelectedIndex;
                c.extUse = cbextUse.Checked;
                // StartStop (2) is the fallback when neither of the other two radios is checked.
                c.extStyle = rbextStartOnly.Checked ? 0 : rbextStartStart.Checked ? 1 : 2;
                c.cpFiles.Clear();
                // Rows whose Tag is not a Channel are skipped. A path that was never set (null) or
                // was reset ("") is stored as "N," and gives the channel an empty CpFile.
                for (int i = 0; i < dgvCpFile.Rows.Count; i++)
                {
                    string str = "";
                    Channel chnl = dgvCpFile.Rows[i].Cells[clmChnl.Index].Tag as Channel;
                    if (chnl == null) continue;
                    string _fPath = (string)dgvCpFile.Rows[i].Cells[clmCpFile.Index].Tag;
                    str = chnl.N + "," + _fPath;
                    c.cpFiles.Add(str);
                    chnl.CpFile = _fPath == null ? "" : _fPath;
                }

                c.shChnlName = cbChnlName.Checked;
                c.shChnlSignal = cbChnlSignal.Checked;
            }

            // Runs after both directions, so every listed channel ends up with the data's extUse
            // and extStyle.
            for (int i = 0; i < lbChnls.Items.Count; i++)
            {
                Channel chnl = lbChnls.Items[i] as Channel;
                if (chnl == null) continue;
                chnl.extUse = c.extUse;
                chnl.extStyle = c.extStyle;
            }
        }

        /// <summary>
        /// A non-empty message from the base is passed through unchanged. Otherwise "" means
        /// success, and any exception is returned as its message instead of being thrown.
        /// </summary>
        public override string BatchCommand(bool set)
        {
            string info = base.BatchCommand(set);
            if (!string.IsNullOrEmpty(info)) return info;
            ChnlData c = data as ChnlData;
            try
            {
                if (set)
                {
                    ref_data(false);    // what the page shows goes into data first
                    // SetParas is called once per channel, so a Hard shared by several channels
                    // gets the same values several times.
                    for (int i = 0; i < lbChnls.Items.Count; i++)
                    {
                        Channel chnl = lbChnls.Items[i] as Channel;
                        if (chnl == null) continue;
                        CyraNexHard hard = chnl.Hard as CyraNexHard;
                        if (hard == null) continue;
                        hard.SetParas(ChnlPage._cbdtRange(c.dtRangeIndex), ChnlPage._cbdtFreq(c.dtFreqIndex));
                    }
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        /// <summary>
        /// Clears the file of every selected row. Both Value and Tag become "", which the next save
        /// turns into an empty CpFile.
        /// </summary>
        private void cmsCp_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < dgvCpFile.RowCount; i++)
            {
                DataGridViewRow r = dgvCpFile.Rows[i];
                if (!r.Selected) continue;
                DataGridViewCell c = null;
                if (sender == tsmiResetCp) c = r.Cells[clmCpFile.Index];
                c.Value = "";
                c.Tag = "";
            }
        }
        #endregion

        /// <summary>
        /// Gives each channel a fresh four-slot array of nulls.
        /// </summary>
        private void btnZero_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < ctrls.Length; i++)
                (ctrls[i] as Channel).zero = new float?[4];
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both the range combo and the rise/trail panel start disabled. StartStop, Rise and Use
        /// start checked until ref_data reads data.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.lbChnls = new System.Windows.Forms.ListBox();
            this.gbDetector = new System.Windows.Forms.GroupBox();
            this.cbdtFreq = new System.Windows.Forms.ComboBox();
            this.cbdtRange = new System.Windows.Forms.ComboBox();
            this.lbdtRange = new System.Windows.Forms.Label();
            this.lbdtFreq = new System.Windows.Forms.Label();
            this.gbExternCtrl = new System.Windows.Forms.GroupBox();
            this.pnlextUse = new System.Windows.Forms.Panel();
            this.rbextStartStart = new System.Windows.Forms.RadioButton();
            this.rbextStartStop = new System.Windows.Forms.RadioButton();
            this.rbextStartOnly = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pbextTrail = new System.Windows.Forms.PictureBox();
            this.pbextRise = new System.Windows.Forms.PictureBox();
            this.rbextTrail = new System.Windows.Forms.RadioButton();
            this.rbextRise = new System.Windows.Forms.RadioButton();
            this.cbextUse = new System.Windows.Forms.CheckBox();
            this.lbNote = new System.Windows.Forms.Label();
            this.cbChnlName = new System.Windows.Forms.CheckBox();
            this.cbChnlSignal = new System.Windows.Forms.CheckBox();
            this.dgvCpFile = new HardCtrl.MyGridView();
            this.clmChnl = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmCpFile = new GvTextBoxCtxBtnColumn();
            this.cmsCp = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiResetCp = new System.Windows.Forms.ToolStripMenuItem();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gvTextBoxCtxBtnColumn1 = new GvTextBoxCtxBtnColumn();
            this.btnZero = new System.Windows.Forms.Button();
            this.tpHardParas.SuspendLayout();
            this.tpShows.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.gbDetector.SuspendLayout();
            this.gbExternCtrl.SuspendLayout();
            this.pnlextUse.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbextTrail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbextRise)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCpFile)).BeginInit();
            this.cmsCp.SuspendLayout();
            this.SuspendLayout();
            // 
            // tpHardParas
            // 
            this.tpHardParas.Controls.Add(this.btnZero);
            this.tpHardParas.Controls.Add(this.dgvCpFile);
            this.tpHardParas.Controls.Add(this.lbNote);
            this.tpHardParas.Controls.Add(this.gbDetector);
            this.tpHardParas.Controls.Add(this.gbExternCtrl);
            this.tpHardParas.Size = new System.Drawing.Size(671, 207);
            // 
            // tpShows
            // 
            this.tpShows.Controls.Add(this.cbChnlSignal);
            this.tpShows.Controls.Add(this.cbChnlName);
            // 
            // tabControl1
            // 
            this.tabControl1.Size = new System.Drawing.Size(679, 237);
            // 
            // lbChnls
            // 
            this.lbChnls.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbChnls.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lbChnls.FormattingEnabled = true;
            this.lbChnls.ItemHeight = 14;
            this.lbChnls.Location = new System.Drawing.Point(3, 73);
            this.lbChnls.Name = "lbChnls";
            this.lbChnls.ScrollAlwaysVisible = true;
            this.lbChnls.Size = new System.Drawing.Size(158, 72);
            this.lbChnls.TabIndex = 1;
            // 
            // gbDetector
            // 
            this.gbDetector.Controls.Add(this.lbChnls);
            this.gbDetector.Controls.Add(this.cbdtFreq);
            this.gbDetector.Controls.Add(this.cbdtRange);
            this.gbDetector.Controls.Add(this.lbdtRange);
            this.gbDetector.Controls.Add(this.lbdtFreq);
            this.gbDetector.Location = new System.Drawing.Point(3, 3);
            this.gbDetector.Name = "gbDetector";
            this.gbDetector.Size = new System.Drawing.Size(164, 148);
            this.gbDetector.TabIndex = 4;
            this.gbDetector.TabStop = false;
            this.gbDetector.Text = "Detector";
            // 
            // cbdtFreq
            // 
            this.cbdtFreq.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbdtFreq.FormattingEnabled = true;
            this.cbdtFreq.Location = new System.Drawing.Point(72, 45);
            this.cbdtFreq.Name = "cbdtFreq";
            this.cbdtFreq.Size = new System.Drawing.Size(62, 22);
            this.cbdtFreq.TabIndex = 2;
            // 
            // cbdtRange
            // 
            this.cbdtRange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbdtRange.Enabled = false;
            this.cbdtRange.FormattingEnabled = true;
            this.cbdtRange.Location = new System.Drawing.Point(72, 20);
            this.cbdtRange.Name = "cbdtRange";
            this.cbdtRange.Size = new System.Drawing.Size(62, 22);
            this.cbdtRange.TabIndex = 2;
            // 
            // lbdtRange
            // 
            this.lbdtRange.AutoSize = true;
            this.lbdtRange.Location = new System.Drawing.Point(8, 23);
            this.lbdtRange.Name = "lbdtRange";
            this.lbdtRange.Size = new System.Drawing.Size(41, 14);
            this.lbdtRange.TabIndex = 1;
            this.lbdtRange.Text = "Range";
            // 
            // lbdtFreq
            // 
            this.lbdtFreq.AutoSize = true;
            this.lbdtFreq.Location = new System.Drawing.Point(8, 48);
            this.lbdtFreq.Name = "lbdtFreq";
            this.lbdtFreq.Size = new System.Drawing.Size(31, 14);
            this.lbdtFreq.TabIndex = 1;
            this.lbdtFreq.Text = "Freq";
            // 
            // gbExternCtrl
            // 
            this.gbExternCtrl.Controls.Add(this.pnlextUse);
            this.gbExternCtrl.Controls.Add(this.panel2);
            this.gbExternCtrl.Controls.Add(this.cbextUse);
            this.gbExternCtrl.Location = new System.Drawing.Point(173, 4);
            this.gbExternCtrl.Name = "gbExternCtrl";
            this.gbExternCtrl.Padding = new System.Windows.Forms.Padding(0);
            this.gbExternCtrl.Size = new System.Drawing.Size(148, 147);
            this.gbExternCtrl.TabIndex = 6;
            this.gbExternCtrl.TabStop = false;
            this.gbExternCtrl.Text = "ExternCtrl";
            // 
            // pnlextUse
            // 
            this.pnlextUse.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlextUse.Controls.Add(this.rbextStartStart);
            this.pnlextUse.Controls.Add(this.rbextStartStop);
            this.pnlextUse.Controls.Add(this.rbextStartOnly);
            this.pnlextUse.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlextUse.Location = new System.Drawing.Point(0, 38);
            this.pnlextUse.Name = "pnlextUse";
            this.pnlextUse.Size = new System.Drawing.Size(148, 64);
            this.pnlextUse.TabIndex = 4;
            // 
            // rbextStartStart
            // 
            this.rbextStartStart.AutoSize = true;
            this.rbextStartStart.Location = new System.Drawing.Point(8, 21);
            this.rbextStartStart.Name = "rbextStartStart";
            this.rbextStartStart.Size = new System.Drawing.Size(79, 18);
            this.rbextStartStart.TabIndex = 0;
            this.rbextStartStart.Text = "StartStart";
            this.rbextStartStart.UseVisualStyleBackColor = true;
            // 
            // rbextStartStop
            // 
            this.rbextStartStop.AutoSize = true;
            this.rbextStartStop.Checked = true;
            this.rbextStartStop.Location = new System.Drawing.Point(8, 40);
            this.rbextStartStop.Name = "rbextStartStop";
            this.rbextStartStop.Size = new System.Drawing.Size(78, 18);
            this.rbextStartStop.TabIndex = 0;
            this.rbextStartStop.TabStop = true;
            this.rbextStartStop.Text = "StartStop";
            this.rbextStartStop.UseVisualStyleBackColor = true;
            // 
            // rbextStartOnly
            // 
            this.rbextStartOnly.AutoSize = true;
            this.rbextStartOnly.Location = new System.Drawing.Point(8, 2);
            this.rbextStartOnly.Name = "rbextStartOnly";
            this.rbextStartOnly.Size = new System.Drawing.Size(76, 18);
            this.rbextStartOnly.TabIndex = 0;
            this.rbextStartOnly.Text = "StartOnly";
            this.rbextStartOnly.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.pbextTrail);
            this.panel2.Controls.Add(this.pbextRise);
            this.panel2.Controls.Add(this.rbextTrail);
            this.panel2.Controls.Add(this.rbextRise);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Enabled = false;
            this.panel2.Location = new System.Drawing.Point(0, 102);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(148, 45);
            this.panel2.TabIndex = 3;
            // 
            // pbextTrail
            // 
            this.pbextTrail.Image = Properties.Resources.下降沿;
            this.pbextTrail.Location = new System.Drawing.Point(118, 21);
            this.pbextTrail.Name = "pbextTrail";
            this.pbextTrail.Size = new System.Drawing.Size(20, 19);
            this.pbextTrail.TabIndex = 3;
            this.pbextTrail.TabStop = false;
            // 
            // pbextRise
            // 
            this.pbextRise.Image = Properties.Resources.上升沿;
            this.pbextRise.Location = new System.Drawing.Point(118, 1);
            this.pbextRise.Name = "pbextRise";
            this.pbextRise.Size = new System.Drawing.Size(20, 19);
            this.pbextRise.TabIndex = 3;
            this.pbextRise.TabStop = false;
            // 
            // rbextTrail
            // 
            this.rbextTrail.AutoSize = true;
            this.rbextTrail.Location = new System.Drawing.Point(8, 21);
            this.rbextTrail.Name = "rbextTrail";
            this.rbextTrail.Size = new System.Drawing.Size(47, 18);
            this.rbextTrail.TabIndex = 0;
            this.rbextTrail.Text = "Trail";
            this.rbextTrail.UseVisualStyleBackColor = true;
            // 
            // rbextRise
            // 
            this.rbextRise.AutoSize = true;
            this.rbextRise.Checked = true;
            this.rbextRise.Location = new System.Drawing.Point(8, 2);
            this.rbextRise.Name = "rbextRise";
            this.rbextRise.Size = new System.Drawing.Size(46, 18);
            this.rbextRise.TabIndex = 0;
            this.rbextRise.TabStop = true;
            this.rbextRise.Text = "Rise";
            this.rbextRise.UseVisualStyleBackColor = true;
            // 
            // cbextUse
            // 
            this.cbextUse.AutoSize = true;
            this.cbextUse.Checked = true;
            this.cbextUse.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbextUse.Location = new System.Drawing.Point(9, 18);
            this.cbextUse.Name = "cbextUse";
            this.cbextUse.Size = new System.Drawing.Size(46, 18);
            this.cbextUse.TabIndex = 2;
            this.cbextUse.Text = "Use";
            this.cbextUse.UseVisualStyleBackColor = true;
            // 
            // lbNote
            // 
            this.lbNote.AutoSize = true;
            this.lbNote.ForeColor = System.Drawing.Color.DarkRed;
            this.lbNote.Location = new System.Drawing.Point(14, 156);
            this.lbNote.Name = "lbNote";
            this.lbNote.Size = new System.Drawing.Size(34, 14);
            this.lbNote.TabIndex = 7;
            this.lbNote.Text = "Note";
            // 
            // cbChnlName
            // 
            this.cbChnlName.AutoSize = true;
            this.cbChnlName.Location = new System.Drawing.Point(17, 16);
            this.cbChnlName.Name = "cbChnlName";
            this.cbChnlName.Size = new System.Drawing.Size(80, 18);
            this.cbChnlName.TabIndex = 0;
            this.cbChnlName.Text = "ChnlName";
            this.cbChnlName.UseVisualStyleBackColor = true;
            // 
            // cbChnlSignal
            // 
            this.cbChnlSignal.AutoSize = true;
            this.cbChnlSignal.Location = new System.Drawing.Point(17, 40);
            this.cbChnlSignal.Name = "cbChnlSignal";
            this.cbChnlSignal.Size = new System.Drawing.Size(80, 18);
            this.cbChnlSignal.TabIndex = 0;
            this.cbChnlSignal.Text = "ChnlSignal";
            this.cbChnlSignal.UseVisualStyleBackColor = true;
            // 
            // dgvCpFile
            // 
            this.dgvCpFile.AllowUserToAddRows = false;
            this.dgvCpFile.AllowUserToDeleteRows = false;
            this.dgvCpFile.AllowUserToResizeRows = false;
            this.dgvCpFile.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.dgvCpFile.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvCpFile.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvCpFile.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCpFile.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmChnl,
            this.clmCpFile});
            this.dgvCpFile.ContextMenuStrip = this.cmsCp;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.PaleTurquoise;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvCpFile.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvCpFile.Location = new System.Drawing.Point(327, 22);
            this.dgvCpFile.Margin = new System.Windows.Forms.Padding(0);
            this.dgvCpFile.Name = "dgvCpFile";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvCpFile.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvCpFile.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvCpFile.RowTemplate.Height = 23;
            this.dgvCpFile.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvCpFile.ShowCellToolTips = false;
            this.dgvCpFile.Size = new System.Drawing.Size(248, 125);
            this.dgvCpFile.TabIndex = 8;
            // 
            // clmChnl
            // 
            this.clmChnl.HeaderText = "ChnlName";
            this.clmChnl.Name = "clmChnl";
            this.clmChnl.Width = 80;
            // 
            // clmCpFile
            // 
            this.clmCpFile.HeaderText = "CpFile";
            this.clmCpFile.Name = "clmCpFile";
            this.clmCpFile.ReadOnly = true;
            this.clmCpFile.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.clmCpFile.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.clmCpFile.Width = 120;
            // 
            // cmsCp
            // 
            this.cmsCp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiResetCp});
            this.cmsCp.Name = "cmsCp";
            this.cmsCp.Size = new System.Drawing.Size(137, 26);
            // 
            // tsmiResetCp
            // 
            this.tsmiResetCp.Name = "tsmiResetCp";
            this.tsmiResetCp.Size = new System.Drawing.Size(136, 22);
            this.tsmiResetCp.Text = "ResetCpFile";
            this.tsmiResetCp.Click += new System.EventHandler(this.cmsCp_Click);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "ChnlName";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // gvTextBoxCtxBtnColumn1
            // 
            this.gvTextBoxCtxBtnColumn1.HeaderText = "CpFile";
            this.gvTextBoxCtxBtnColumn1.Name = "gvTextBoxCtxBtnColumn1";
            this.gvTextBoxCtxBtnColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.gvTextBoxCtxBtnColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // btnZero
            // 
            this.btnZero.Location = new System.Drawing.Point(590, 23);
            this.btnZero.Name = "btnZero";
            this.btnZero.Size = new System.Drawing.Size(75, 23);
            this.btnZero.TabIndex = 20;
            this.btnZero.Text = "Zero";
            this.btnZero.UseVisualStyleBackColor = true;
            this.btnZero.Click += new System.EventHandler(this.btnZero_Click);
            // 
            // ChnlPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ChnlPage";
            this.Size = new System.Drawing.Size(679, 241);
            this.Controls.SetChildIndex(this.tabControl1, 0);
            this.tpHardParas.ResumeLayout(false);
            this.tpHardParas.PerformLayout();
            this.tpShows.ResumeLayout(false);
            this.tpShows.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.gbDetector.ResumeLayout(false);
            this.gbDetector.PerformLayout();
            this.gbExternCtrl.ResumeLayout(false);
            this.gbExternCtrl.PerformLayout();
            this.pnlextUse.ResumeLayout(false);
            this.pnlextUse.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbextTrail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbextRise)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCpFile)).EndInit();
            this.cmsCp.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
