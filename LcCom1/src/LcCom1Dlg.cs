/*
 * Setup dialog for an LcCom1Hard: it picks one serial port and names the two pumps, the detector
 * and the two channels held at ctrls 0-4, with a type index for each pump and the detector.
 * ShowDialog copies hardware state into the controls, and the grid handlers keep tbLink.Tag (the
 * chosen port) and the Status column in step. The edits are written back only after OK.
 * btnOK_Click decides when the dialog closes, because btnOK itself has DialogResult None.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;


namespace LcCom1
{
    public class LcCom1Dlg : HardCtrl.SetupDlg
    {
        /// <summary>
        /// The strs field initializer has already run, so the localized texts are available here;
        /// both pump combos get the same item array, so their indices mean the same types.
        /// </summary>
        public LcCom1Dlg()
        {
            InitializeComponent();

            this.lbCurrent.Text = this.strs.Current;
            this.btnDisConn.Text = this.strs.DisConn;
            this.clmCOM.HeaderText = this.strs.COM;
            this.clmStatus.HeaderText = this.strs.Status;
            this.clmConnect.HeaderText = this.strs.Connect;
            this.lbPump0.Text = strs.Pump + "1";
            this.lbPump1.Text = strs.Pump + "2";
            this.lbDtcr.Text = strs.Detector;
            this.lbChnl0.Text = strs.Channel + "1";
            this.lbChnl1.Text = strs.Channel + "2";
            Object[] os = Pump.pumps;
            this.cbPump0.Items.AddRange(os);
            this.cbPump1.Items.AddRange(os);
            this.cbDtcr.Items.AddRange(Detector.dtcrs);


        }

        public override DialogResult ShowDialog(IWin32Window owner, HardCtrl.Hard hard)
        {
            this.hard = hard;
            this.Text = hard.Name + this.strs.Sets;
            // The ctrls lookups below read lcHard before the null check after the dialog, so a
            // non-LcCom1Hard fails here.
            LcCom1Hard lcHard = hard as LcCom1Hard;

         
            this.gvComList.Rows.Clear();

            // Each row's Tag holds its port name, which btnDisConn_Click matches against
            // tbLink.Tag; a port is marked equipped if any LcCom1Hard node in BaseHC.DlgTNC
            // already uses it.
            string[] port_names = SerialPort.GetPortNames();
            for (int i = 0; i < port_names.Length; i++)
            {
                DataGridViewRow row = this.gvComList.Rows[this.gvComList.Rows.Add()];
                row.Tag = row.Cells[this.clmCOM.Index].Value =  port_names[i];

                bool used = false;
                TreeNodeCollection hardNodes = HardCtrl.BaseHC.DlgTNC;

                for (int j = 0; j < hardNodes.Count; j++)
                    if (hardNodes[j].Tag is LcCom1Hard )
                        if ((hardNodes[j].Tag as LcCom1Hard ).PortName == port_names[i])
                            used = true;
                row.Cells[this.clmStatus.Index].Value = used ? this.strs.Equiped : "";
            }

            // Tag is the value read back on OK; Text only displays it.
            this.tbLink.Tag = this.tbLink.Text = lcHard.PortName;

            // Fixed layout: ctrls 0 and 1 are pumps, 2 the detector, 3 and 4 channels; a different
            // type at one of these positions makes its as-cast null and the Name reads below
            // throw.
            Pump p1 = lcHard.ctrls[0] as Pump, p2 = lcHard.ctrls[1] as Pump;
            Detector d = lcHard.ctrls[2] as Detector;
            Channel cl = lcHard.ctrls[3] as Channel, c2 = lcHard.ctrls[4] as Channel;
            this.tbPump0.Text = p1.Name; this.tbPump1.Text = p2.Name;
            this.tbDtcr.Text = d.Name;
            this.tbChnl0.Text = cl.Name; this.tbChnl1.Text = c2.Name;

            this.cbPump0.SelectedIndex = p1.Index;
            this.cbPump1.SelectedIndex = p2.Index;
            this.cbDtcr.SelectedIndex = d.Index;

            DialogResult dr = base.ShowDialog(owner, hard);
            if (DialogResult.OK == dr)
            {
                if (null == lcHard) return dr;
              
              
                // An empty or null Tag, as left by DisConn, stores an empty port name.
                lcHard.PortName = "";
                string com = this.tbLink.Tag as string;
                if (!string.IsNullOrEmpty(com))
                    lcHard.PortName = com;

                p1.Name = this.tbPump0.Text;
                // The combo index passed to ID is the same kind of index the combo was preset from
                // via Index.
                p1.ID(this.cbPump0.SelectedIndex);

                p2.Name = this.tbPump1.Text;
                p2.ID(this.cbPump1.SelectedIndex);

                d.Name = this.tbDtcr.Text ;
                d.ID(this.cbDtcr.SelectedIndex);

                cl.Name = this.tbChnl0.Text;
                c2.Name = this.tbChnl1.Text;
			
            }
            return dr;
        }

        


        #region

        /// <summary>
        /// Acts only on Connect-column clicks in rows whose Status is empty; it first releases the
        /// current link, then links the clicked port and marks it equipped, so the previous choice
        /// is unmarked before the new one is marked.
        /// </summary>
        private void gvComList_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            int line = e.RowIndex;
            if (line < 0 || e.ColumnIndex != this.clmConnect.Index) return;
            if ((string)this.gvComList.CurrentRow.Cells[this.clmStatus.Index].Value != "") return;
            this.btnDisConn_Click(null, null);

            string st = this.gvComList.Rows[line].Cells[this.clmCOM.Index].Value.ToString();
            this.tbLink.Tag =  this.tbLink.Text  = st;

            this.gvComList.CurrentRow.Cells[this.clmStatus.Index].Value = this.strs.Equiped;
        }

        /// <summary>
        /// Clears Status on the row whose Tag equals the linked port, then empties the link; with
        /// no link it only clears the text.
        /// </summary>
        private void btnDisConn_Click(object sender, EventArgs e)
        {
            if (this.tbLink.Tag != null)
            {
                for (int i = 0; i < this.gvComList.RowCount; i++)
                    if ((string)this.gvComList.Rows[i].Tag == (string)this.tbLink.Tag)
                        this.gvComList.Rows[i].Cells[this.clmStatus.Index].Value = "";
            }
            this.tbLink.Text = ""; this.tbLink.Tag = null;
        }
        #endregion

        #region
        public TextBox tbPump1;
        public Label lbPump1;
        public TextBox tbPump0;
        public Label lbPump0;
        #endregion

        #region

        protected System.Windows.Forms.DataGridView gvComList;
        protected System.Windows.Forms.Button btnDisConn;
        protected System.Windows.Forms.TextBox tbLink;
        protected System.Windows.Forms.Label lbCurrent;

        private System.Windows.Forms.DataGridViewTextBoxColumn clmCOM;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmStatus;
        private System.Windows.Forms.DataGridViewButtonColumn clmConnect;
        
        #endregion



        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;


        private ComboBox cbPump0;
        private ComboBox cbPump1;
        private Label lbChnl0;
        public TextBox tbChnl0;
        public Label lbChnl1;
        public TextBox tbChnl1;


        public Label lbDtcr;
        public TextBox tbDtcr;
        private ComboBox cbDtcr;

        #region

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tbPump1 = new System.Windows.Forms.TextBox();
            this.lbPump1 = new System.Windows.Forms.Label();
            this.tbPump0 = new System.Windows.Forms.TextBox();
            this.lbPump0 = new System.Windows.Forms.Label();
            this.gvComList = new System.Windows.Forms.DataGridView();
            this.clmCOM = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmConnect = new System.Windows.Forms.DataGridViewButtonColumn();
            this.btnDisConn = new System.Windows.Forms.Button();
            this.tbLink = new System.Windows.Forms.TextBox();
            this.lbCurrent = new System.Windows.Forms.Label();
            this.cbPump0 = new System.Windows.Forms.ComboBox();
            this.cbPump1 = new System.Windows.Forms.ComboBox();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lbChnl0 = new System.Windows.Forms.Label();
            this.tbChnl0 = new System.Windows.Forms.TextBox();
            this.lbChnl1 = new System.Windows.Forms.Label();
            this.tbChnl1 = new System.Windows.Forms.TextBox();
            this.lbDtcr = new System.Windows.Forms.Label();
            this.tbDtcr = new System.Windows.Forms.TextBox();
            this.cbDtcr = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.gvComList)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(177, 285);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.None;
            this.btnOK.Location = new System.Drawing.Point(80, 285);
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // tbPump1
            // 
            this.tbPump1.Location = new System.Drawing.Point(62, 172);
            this.tbPump1.Name = "tbPump1";
            this.tbPump1.Size = new System.Drawing.Size(115, 22);
            this.tbPump1.TabIndex = 13;
            // 
            // lbPump1
            // 
            this.lbPump1.AutoSize = true;
            this.lbPump1.Location = new System.Drawing.Point(7, 176);
            this.lbPump1.Name = "lbPump1";
            this.lbPump1.Size = new System.Drawing.Size(45, 14);
            this.lbPump1.TabIndex = 11;
            this.lbPump1.Text = "Pump1";
            // 
            // tbPump0
            // 
            this.tbPump0.Location = new System.Drawing.Point(62, 147);
            this.tbPump0.Name = "tbPump0";
            this.tbPump0.Size = new System.Drawing.Size(115, 22);
            this.tbPump0.TabIndex = 14;
            // 
            // lbPump0
            // 
            this.lbPump0.AutoSize = true;
            this.lbPump0.Location = new System.Drawing.Point(7, 151);
            this.lbPump0.Name = "lbPump0";
            this.lbPump0.Size = new System.Drawing.Size(45, 14);
            this.lbPump0.TabIndex = 12;
            this.lbPump0.Text = "Pump0";
            // 
            // gvComList
            // 
            this.gvComList.AllowUserToAddRows = false;
            this.gvComList.AllowUserToDeleteRows = false;
            this.gvComList.AllowUserToResizeRows = false;
            this.gvComList.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.gvComList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvComList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmCOM,
            this.clmStatus,
            this.clmConnect});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.LightCyan;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gvComList.DefaultCellStyle = dataGridViewCellStyle1;
            this.gvComList.Location = new System.Drawing.Point(5, 35);
            this.gvComList.Name = "gvComList";
            this.gvComList.ReadOnly = true;
            this.gvComList.RowHeadersVisible = false;
            this.gvComList.RowHeadersWidth = 11;
            this.gvComList.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gvComList.RowTemplate.Height = 18;
            this.gvComList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvComList.ShowCellToolTips = false;
            this.gvComList.Size = new System.Drawing.Size(254, 107);
            this.gvComList.TabIndex = 10;
            this.gvComList.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gvComList_CellMouseClick);
            // 
            // clmCOM
            // 
            this.clmCOM.HeaderText = "COM";
            this.clmCOM.Name = "clmCOM";
            this.clmCOM.ReadOnly = true;
            this.clmCOM.Width = 105;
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
            // btnDisConn
            // 
            this.btnDisConn.Location = new System.Drawing.Point(183, 6);
            this.btnDisConn.Name = "btnDisConn";
            this.btnDisConn.Size = new System.Drawing.Size(73, 24);
            this.btnDisConn.TabIndex = 9;
            this.btnDisConn.Text = "DisConn";
            this.btnDisConn.UseVisualStyleBackColor = true;
            this.btnDisConn.Click += new System.EventHandler(this.btnDisConn_Click);
            // 
            // tbLink
            // 
            this.tbLink.Location = new System.Drawing.Point(50, 8);
            this.tbLink.Name = "tbLink";
            this.tbLink.ReadOnly = true;
            this.tbLink.Size = new System.Drawing.Size(127, 22);
            this.tbLink.TabIndex = 8;
            // 
            // lbCurrent
            // 
            this.lbCurrent.AutoSize = true;
            this.lbCurrent.Location = new System.Drawing.Point(4, 11);
            this.lbCurrent.Name = "lbCurrent";
            this.lbCurrent.Size = new System.Drawing.Size(48, 14);
            this.lbCurrent.TabIndex = 7;
            this.lbCurrent.Text = "Current";
            // 
            // cbPump0
            // 
            this.cbPump0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPump0.FormattingEnabled = true;
            this.cbPump0.Location = new System.Drawing.Point(183, 147);
            this.cbPump0.Name = "cbPump0";
            this.cbPump0.Size = new System.Drawing.Size(76, 22);
            this.cbPump0.TabIndex = 15;
            // 
            // cbPump1
            // 
            this.cbPump1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPump1.FormattingEnabled = true;
            this.cbPump1.Location = new System.Drawing.Point(183, 172);
            this.cbPump1.Name = "cbPump1";
            this.cbPump1.Size = new System.Drawing.Size(76, 22);
            this.cbPump1.TabIndex = 15;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "Hard";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 105;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "Status";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Width = 70;
            // 
            // lbChnl0
            // 
            this.lbChnl0.AutoSize = true;
            this.lbChnl0.Location = new System.Drawing.Point(7, 226);
            this.lbChnl0.Name = "lbChnl0";
            this.lbChnl0.Size = new System.Drawing.Size(37, 14);
            this.lbChnl0.TabIndex = 12;
            this.lbChnl0.Text = "Chnl0";
            // 
            // tbChnl0
            // 
            this.tbChnl0.Location = new System.Drawing.Point(62, 222);
            this.tbChnl0.Name = "tbChnl0";
            this.tbChnl0.Size = new System.Drawing.Size(115, 22);
            this.tbChnl0.TabIndex = 14;
            // 
            // lbChnl1
            // 
            this.lbChnl1.AutoSize = true;
            this.lbChnl1.Location = new System.Drawing.Point(7, 251);
            this.lbChnl1.Name = "lbChnl1";
            this.lbChnl1.Size = new System.Drawing.Size(37, 14);
            this.lbChnl1.TabIndex = 11;
            this.lbChnl1.Text = "Chnl1";
            // 
            // tbChnl1
            // 
            this.tbChnl1.Location = new System.Drawing.Point(62, 247);
            this.tbChnl1.Name = "tbChnl1";
            this.tbChnl1.Size = new System.Drawing.Size(115, 22);
            this.tbChnl1.TabIndex = 13;
            // 
            // lbDtcr
            // 
            this.lbDtcr.AutoSize = true;
            this.lbDtcr.Location = new System.Drawing.Point(7, 201);
            this.lbDtcr.Name = "lbDtcr";
            this.lbDtcr.Size = new System.Drawing.Size(30, 14);
            this.lbDtcr.TabIndex = 11;
            this.lbDtcr.Text = "Dtcr";
            // 
            // tbDtcr
            // 
            this.tbDtcr.Location = new System.Drawing.Point(62, 197);
            this.tbDtcr.Name = "tbDtcr";
            this.tbDtcr.Size = new System.Drawing.Size(115, 22);
            this.tbDtcr.TabIndex = 13;
            // 
            // cbDtcr
            // 
            this.cbDtcr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDtcr.FormattingEnabled = true;
            this.cbDtcr.Location = new System.Drawing.Point(183, 197);
            this.cbDtcr.Name = "cbDtcr";
            this.cbDtcr.Size = new System.Drawing.Size(76, 22);
            this.cbDtcr.TabIndex = 15;
            // 
            // LcCom1Dlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.ClientSize = new System.Drawing.Size(264, 320);
            this.Controls.Add(this.cbDtcr);
            this.Controls.Add(this.cbPump1);
            this.Controls.Add(this.tbDtcr);
            this.Controls.Add(this.tbChnl1);
            this.Controls.Add(this.lbDtcr);
            this.Controls.Add(this.cbPump0);
            this.Controls.Add(this.lbChnl1);
            this.Controls.Add(this.tbPump1);
            this.Controls.Add(this.tbChnl0);
            this.Controls.Add(this.lbPump1);
            this.Controls.Add(this.lbChnl0);
            this.Controls.Add(this.tbPump0);
            this.Controls.Add(this.lbPump0);
            this.Controls.Add(this.gvComList);
            this.Controls.Add(this.btnDisConn);
            this.Controls.Add(this.tbLink);
            this.Controls.Add(this.lbCurrent);
            this.Name = "LcCom1Dlg";
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.lbCurrent, 0);
            this.Controls.SetChildIndex(this.tbLink, 0);
            this.Controls.SetChildIndex(this.btnDisConn, 0);
            this.Controls.SetChildIndex(this.gvComList, 0);
            this.Controls.SetChildIndex(this.lbPump0, 0);
            this.Controls.SetChildIndex(this.tbPump0, 0);
            this.Controls.SetChildIndex(this.lbChnl0, 0);
            this.Controls.SetChildIndex(this.lbPump1, 0);
            this.Controls.SetChildIndex(this.tbChnl0, 0);
            this.Controls.SetChildIndex(this.tbPump1, 0);
            this.Controls.SetChildIndex(this.lbChnl1, 0);
            this.Controls.SetChildIndex(this.cbPump0, 0);
            this.Controls.SetChildIndex(this.lbDtcr, 0);
            this.Controls.SetChildIndex(this.tbChnl1, 0);
            this.Controls.SetChildIndex(this.tbDtcr, 0);
            this.Controls.SetChildIndex(this.cbPump1, 0);
            this.Controls.SetChildIndex(this.cbDtcr, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gvComList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Closes with OK only when the two pump combos hold different indices; equal indices,
        /// including both unselected (-1), show the SamePump error and keep the dialog open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (this.cbPump0.SelectedIndex == this.cbPump1.SelectedIndex)
            {
                MessageBox.Show(this.strs.SamePump, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
                this.DialogResult = DialogResult.OK;
        }
        
        
        
        
        #endregion

        #region

        private System.ComponentModel.IContainer components = null;
		private LcCom1Strs strs = new LcCom1Strs();

        #endregion
    }
}
