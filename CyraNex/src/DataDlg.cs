/*
 * Lets the user link one hardware item to a unit from CyraNexHard.sysUsbs and rename its four
 * controls. ShowDialog stores the item, fills the grid through RefreshHardList and the four name
 * boxes from hard.ctrls[0..3], then runs the modal loop. The Connect cells and the DisConn button
 * only change tbLink and the Status cells. Nothing reaches the hardware item until the user
 * presses OK, when tbLink becomes its product and the boxes become the control names. CyraNexStrs
 * supplies the localized texts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using GeneralCtrls;
using HardCtrl;

namespace CyraNex
{
    /// <summary>
    /// 硬件关联配置对话框
    /// </summary>
    public class DataDlg : SetupDlg
    {
        protected Label lbCurrent;
        /// <summary>
        /// Holds the unit chosen for the edited item; on OK its text is copied to
        /// CyraNexHard.product, and an empty text leaves the item unlinked.
        /// </summary>
        protected TextBox tbLink;
        protected Button btnDisConn;
        protected DataGridViewTextBoxColumn clmHard;
        protected DataGridViewTextBoxColumn clmStatus;
        protected DataGridViewButtonColumn clmConnect;
        protected MyGridView gvHardList;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        public Label lbSampler0;
        public TextBox tbSampler0;
        public Label lbSampler1;
        public TextBox tbSampler1;
        public Label lbChnl0;
        public TextBox tbChnl0;
        public Label lbChnl1;
        public TextBox tbChnl1;

        #region IDispose 接口
        /// <summary>释放资源</summary>
        /// <param name="disposing"> 如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 设计器生成的代码
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            this.lbCurrent = new Label();
            this.tbLink = new TextBox();
            this.btnDisConn = new Button();
            this.gvHardList = new MyGridView();
            this.clmHard = new DataGridViewTextBoxColumn();
            this.clmStatus = new DataGridViewTextBoxColumn();
            this.clmConnect = new DataGridViewButtonColumn();
            this.lbChnl0 = new Label();
            this.tbChnl0 = new TextBox();
            this.lbChnl1 = new Label();
            this.tbChnl1 = new TextBox();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            this.lbSampler0 = new Label();
            this.tbSampler0 = new TextBox();
            this.lbSampler1 = new Label();
            this.tbSampler1 = new TextBox();
            ((ISupportInitialize)(this.gvHardList)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(151, 248);
            this.btnCancel.Size = new Size(73, 24);
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(38, 248);
            this.btnOK.Size = new Size(73, 24);
            // 
            // lbCurrent
            // 
            this.lbCurrent.AutoSize = true;
            this.lbCurrent.Location = new Point(6, 10);
            this.lbCurrent.Name = "lbCurrent";
            this.lbCurrent.Size = new Size(48, 14);
            this.lbCurrent.TabIndex = 0;
            this.lbCurrent.Text = "Current";
            // 
            // tbLink
            // 
            this.tbLink.Location = new Point(52, 7);
            this.tbLink.Name = "tbLink";
            this.tbLink.ReadOnly = true;
            this.tbLink.Size = new Size(127, 22);
            this.tbLink.TabIndex = 1;
            // 
            // btnDisConn
            // 
            this.btnDisConn.Location = new Point(185, 5);
            this.btnDisConn.Name = "btnDisConn";
            this.btnDisConn.Size = new Size(73, 24);
            this.btnDisConn.TabIndex = 2;
            this.btnDisConn.Text = "DisConn";
            this.btnDisConn.UseVisualStyleBackColor = true;
            this.btnDisConn.Click += new EventHandler(this.btnDisConn_Click);
            // 
            // gvHardList
            // 
            this.gvHardList.AllowUserToAddRows = false;
            this.gvHardList.AllowUserToDeleteRows = false;
            this.gvHardList.AllowUserToResizeRows = false;
            this.gvHardList.BackgroundColor = Color.AliceBlue;
            this.gvHardList.BorderStyle = BorderStyle.None;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.gvHardList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gvHardList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvHardList.Columns.AddRange(new DataGridViewColumn[] {
                this.clmHard,
                this.clmStatus,
                this.clmConnect});
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = Color.LightCyan;
            dataGridViewCellStyle2.SelectionForeColor = Color.Black;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.gvHardList.DefaultCellStyle = dataGridViewCellStyle2;
            this.gvHardList.Location = new Point(7, 34);
            this.gvHardList.Margin = new Padding(0);
            this.gvHardList.Name = "gvHardList";
            this.gvHardList.ReadOnly = true;
            this.gvHardList.RowHeadersVisible = false;
            this.gvHardList.RowHeadersWidth = 11;
            this.gvHardList.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gvHardList.RowTemplate.Height = 18;
            this.gvHardList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gvHardList.ShowCellToolTips = false;
            this.gvHardList.Size = new Size(254, 107);
            this.gvHardList.TabIndex = 3;
            this.gvHardList.CellMouseClick += new DataGridViewCellMouseEventHandler(this.gvHardList_CellMouseClick);
            // 
            // clmHard
            // 
            this.clmHard.HeaderText = "Hard";
            this.clmHard.Name = "clmHard";
            this.clmHard.ReadOnly = true;
            this.clmHard.Width = 105;
            // 
            // clmStatus
            // 
            this.clmStatus.HeaderText = "Status";
            this.clmStatus.Name = "clmStatus";
            this.clmStatus.ReadOnly = true;
            this.clmStatus.Width = 70;
            // 
            // clmConnect
            // 
            this.clmConnect.HeaderText = "Connect";
            this.clmConnect.Name = "clmConnect";
            this.clmConnect.ReadOnly = true;
            this.clmConnect.Width = 60;
            // 
            // lbChnl0
            // 
            this.lbChnl0.AutoSize = true;
            this.lbChnl0.Location = new Point(9, 199);
            this.lbChnl0.Name = "lbChnl0";
            this.lbChnl0.Size = new Size(37, 14);
            this.lbChnl0.TabIndex = 5;
            this.lbChnl0.Text = "Chnl0";
            // 
            // tbChnl0
            // 
            this.tbChnl0.Location = new Point(64, 194);
            this.tbChnl0.Name = "tbChnl0";
            this.tbChnl0.Size = new Size(192, 22);
            this.tbChnl0.TabIndex = 6;
            // 
            // lbChnl1
            // 
            this.lbChnl1.AutoSize = true;
            this.lbChnl1.Location = new Point(9, 224);
            this.lbChnl1.Name = "lbChnl1";
            this.lbChnl1.Size = new Size(37, 14);
            this.lbChnl1.TabIndex = 5;
            this.lbChnl1.Text = "Chnl1";
            // 
            // tbChnl1
            // 
            this.tbChnl1.Location = new Point(64, 219);
            this.tbChnl1.Name = "tbChnl1";
            this.tbChnl1.Size = new Size(192, 22);
            this.tbChnl1.TabIndex = 6;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "Hard";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.Width = 110;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "Status";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.Width = 70;
            // 
            // lbSampler0
            // 
            this.lbSampler0.AutoSize = true;
            this.lbSampler0.Location = new Point(9, 149);
            this.lbSampler0.Name = "lbSampler0";
            this.lbSampler0.Size = new Size(57, 14);
            this.lbSampler0.TabIndex = 5;
            this.lbSampler0.Text = "Sampler0";
            // 
            // tbSampler0
            // 
            this.tbSampler0.Location = new Point(64, 144);
            this.tbSampler0.Name = "tbSampler0";
            this.tbSampler0.Size = new Size(192, 22);
            this.tbSampler0.TabIndex = 6;
            // 
            // lbSampler1
            // 
            this.lbSampler1.AutoSize = true;
            this.lbSampler1.Location = new Point(9, 174);
            this.lbSampler1.Name = "lbSampler1";
            this.lbSampler1.Size = new Size(57, 14);
            this.lbSampler1.TabIndex = 5;
            this.lbSampler1.Text = "Sampler1";
            // 
            // tbSampler1
            // 
            this.tbSampler1.Location = new Point(64, 169);
            this.tbSampler1.Name = "tbSampler1";
            this.tbSampler1.Size = new Size(192, 22);
            this.tbSampler1.TabIndex = 6;
            // 
            // DataDlg
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(268, 279);
            this.Controls.Add(this.tbSampler1);
            this.Controls.Add(this.tbChnl1);
            this.Controls.Add(this.lbSampler1);
            this.Controls.Add(this.lbChnl1);
            this.Controls.Add(this.tbSampler0);
            this.Controls.Add(this.lbSampler0);
            this.Controls.Add(this.tbChnl0);
            this.Controls.Add(this.lbChnl0);
            this.Controls.Add(this.gvHardList);
            this.Controls.Add(this.btnDisConn);
            this.Controls.Add(this.tbLink);
            this.Controls.Add(this.lbCurrent);
            this.Name = "DataDlg";
            this.Controls.SetChildIndex(this.lbCurrent, 0);
            this.Controls.SetChildIndex(this.tbLink, 0);
            this.Controls.SetChildIndex(this.btnDisConn, 0);
            this.Controls.SetChildIndex(this.gvHardList, 0);
            this.Controls.SetChildIndex(this.lbChnl0, 0);
            this.Controls.SetChildIndex(this.tbChnl0, 0);
            this.Controls.SetChildIndex(this.lbSampler0, 0);
            this.Controls.SetChildIndex(this.tbSampler0, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.lbChnl1, 0);
            this.Controls.SetChildIndex(this.lbSampler1, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.tbChnl1, 0);
            this.Controls.SetChildIndex(this.tbSampler1, 0);
            ((ISupportInitialize)(this.gvHardList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Localized texts for labels, headers and the Status values (Equiped, Connected).
        /// </summary>
        private CyraNexStrs strs = new CyraNexStrs();

        public DataDlg()
        {
            InitializeComponent();
            lbCurrent.Text = strs.Current;
            btnDisConn.Text = strs.DisConn;
            clmHard.HeaderText = strs.Hard;
            clmStatus.HeaderText = strs.Status;
            clmConnect.HeaderText = strs.Connect;
            // Concatenates the digit onto the text, so the boxes for ctrls[0] and ctrls[1] are
            // labelled with Sampler followed by "1" and "2".
            lbSampler0.Text = strs.Sampler + 1;
            lbSampler1.Text = strs.Sampler + 2;
            lbChnl0.Text = strs.Channel + 1;
            lbChnl1.Text = strs.Channel + 2;
        }

        /// <summary>
        /// Setup For usb
        /// </summary>
        public virtual void RefreshHardList()
        {
            //加载usb列表
            gvHardList.RowCount = CyraNexHard.sysUsbs.Count;
            // There is one row per entry in CyraNexHard.sysUsbs, and each row's Tag keeps the
            // unit name for later matching.
            for (int i = 0; i < gvHardList.RowCount; i++)
            {
                string usb = CyraNexHard.sysUsbs[i] as string;
                gvHardList.Rows[i].Cells[clmHard.Index].Value = usb;
                // 是否被hard1或 hard2关联
                bool have = false;
                // A unit counts as equipped when any node in BaseHC.DlgTNC carries a CyraNexHard
                // whose product equals it. This includes the item being edited, so its own current
                // unit is also marked.
                TreeNodeCollection nodes = BaseHC.DlgTNC;
                for (int j =  0; j < nodes.Count; j++)
                {
                    if (nodes[j].Tag is CyraNexHard)
                        if ((nodes[j].Tag as CyraNexHard).product  == usb) 
                            have = true;
                }
                // The empty string means free; gvHardList_CellMouseClick compares against exactly
                // "" before it allows a connect.
                gvHardList.Rows[i].Cells[clmStatus.Index].Value = have ? strs.Equiped : "";
                gvHardList.Rows[i].Tag = usb;
            }

            // 当前硬件的 usb
            CyraNexHard sh = hard as CyraNexHard;
            // hard must be a CyraNexHard here, because sh is used without a null check.
            tbLink.Text = sh.Linking ? sh.product : "";
        }

        public override DialogResult ShowDialog(IWin32Window owner, Hard hard)
        {
            this.hard = hard;
            this.Text = hard.Name + strs.Sets;
            RefreshHardList();

            // 更新其他内容
            tbSampler0.Text = hard.ctrls[0].Name;
            tbSampler1.Text = hard.ctrls[1].Name;
            tbChnl0.Text = hard.ctrls[2].Name;
            tbChnl1.Text = hard.ctrls[3].Name;

            // 显示窗体
            CyraNexHard.dlgCurTop = this;
            DialogResult dr = base.ShowDialog(owner);

            // Cancel leaves the item untouched, and all grid and textbox edits are discarded.
            if (dr == DialogResult.OK)
            {
                CyraNexHard sh = hard as CyraNexHard;
                if (sh == null) return dr;
                // Clearing product first makes an empty link mean unlinked. For example, DisConn
                // followed by OK writes "".
                sh.product = "";
                string usb = tbLink.Text;
                if (!string.IsNullOrEmpty(usb)) sh.product = usb;
                // Written back by the same indices used to fill the boxes, so ctrls[0..3] must
                // exist on the item.
                sh.ctrls[0].Name = tbSampler0.Text;
                sh.ctrls[1].Name = tbSampler1.Text;
                sh.ctrls[2].Name = tbChnl0.Text;
                sh.ctrls[3].Name = tbChnl1.Text;
            }

            return dr;
        }

        protected virtual void gvHardList_CellMouseClick(object sender,DataGridViewCellMouseEventArgs e)
        {
            int r = e.RowIndex;
            // Header clicks give row -1; only the Connect column of a data row continues.
            if (r < 0 || e.ColumnIndex != clmConnect.Index) return;
            // Checks the current row, which the click has just selected under FullRowSelect; rows
            // marked Equiped or Connected are refused.
            if (gvHardList.CurrentRow.Cells[clmStatus.Index].Value as string != "") return;
            // sim disconn
            btnDisConn_Click(null, null);

            string usb = gvHardList.Rows[r].Tag as string;
            tbLink.Text = usb;
            gvHardList.CurrentRow.Cells[clmStatus.Index].Value = strs.Connected;
        }

        protected virtual void btnDisConn_Click(object sender, EventArgs e)
        {
            // Every row whose Tag matches the link gets its Status cleared, including an Equiped
            // row, so the current unit becomes selectable again.
            if (!string.IsNullOrEmpty(tbLink.Text))
                // 清除关联
                for (int i = 0; i < gvHardList.RowCount; i++)
                {
                    if (gvHardList.Rows[i].Tag as string == tbLink.Text)
                        gvHardList.Rows[i].Cells[clmStatus.Index].Value = "";
                }
            tbLink.Text = "";
        }
    }

    /// <summary>
    /// Each field passes SS.ps one literal holding two texts separated by \0.
    /// </summary>
    public class CyraNexStrs : MyText
    {
        // dlg
        public string Hard = SS.ps("硬件\0HardWare");

        public string Range = SS.ps("范围[mV]\0Range[mV]");
        public string Note = SS.ps("硬件只有一个工作频率,\n若两通道分别配置给两仪器时,最后设置的为准!\0??");

        // channel page
        public string ExternCtrl = SS.ps("外部控制\0Extern Ctrl");
        public string Style = SS.ps("方式\0Style");
        public string StartOnly = SS.ps("仅开始\0Start-Only");
        public string StartStart = SS.ps("开始-开始\0Start-Start");
        public string StartStop = SS.ps("开始-结束\0Start-Stop");
        public string Rise = SS.ps("上升沿\0Rising Edge");
        public string Trail = SS.ps("下降沿\0Trailing Edge");
        public string ChnlName = SS.ps("通道名\0Channel Name");
        public string ChnlSignal = SS.ps("实时信号\0Real Signal");

        // hard
        public string UnplugFail = SS.ps("软拔出失败！\0Soft unplug fail!");
    }
}
