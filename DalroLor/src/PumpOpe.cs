/*
 * Modal pump-selection dialog. The caller constructs it with the pump list, calls Init to fill the
 * checked list with pump names and pre-check the current pump, then shows it. OK rebuilds
 * CheckedPumps from the ticked rows, while Cancel only sets the dialog result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using HardCtrl;

namespace DalroLor
{
    public class PumpOpe : Form
    {
        DalroLorStrs strs;
        private List<Pump> pumps;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckedListBox clbPump;
        private System.Windows.Forms.Label lbMsg;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// Stays null until OK is clicked or the caller sets it, so a cancelled dialog leaves the
        /// earlier selection in place.
        /// </summary>
        private List<Pump> bk;

        public List<Pump> CheckedPumps
        {
            get { return bk; }
            set { bk = value; }
        }

        public PumpOpe(List<Pump> pumps)
        {
            strs = new DalroLorStrs();
            InitializeComponent();

            this.btnOk.Text = strs.OK;
            this.btnCancel.Text = strs.Cancel;

            this.pumps = pumps;
        }

        public void Init(string msg, string caption, Pump currPump)
        {
            lbMsg.Text = msg;
            this.Text   = caption;
            clbPump.Items.Clear();
            // Rows are added in pump order, so row index i maps back to pumps[i] in btnOk_Click;
            // the pumps list must not change between Init and OK.
            for (int i = 0; i < pumps.Count; ++i)
            {
                clbPump.Items.Add(pumps[i].Name);
                if (pumps[i] == currPump) clbPump.SetItemChecked(i, true);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            // A fresh list is built on each OK, so an empty list means OK with nothing ticked.
            CheckedPumps = new List<Pump>();
            for (int i = 0; i < clbPump.Items.Count; ++i)
            {
                if (clbPump.GetItemChecked(i)) CheckedPumps.Add(pumps[i]);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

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
            this.clbPump = new System.Windows.Forms.CheckedListBox();
            this.lbMsg = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // clbPump
            // 
            this.clbPump.BackColor = System.Drawing.SystemColors.Control;
            this.clbPump.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.clbPump.CheckOnClick = true;
            this.clbPump.FormattingEnabled = true;
            this.clbPump.Location = new System.Drawing.Point(42, 54);
            this.clbPump.Name = "clbPump";
            this.clbPump.Size = new System.Drawing.Size(221, 96);
            this.clbPump.TabIndex = 0;
            // 
            // lbMsg
            // 
            this.lbMsg.AutoSize = true;
            this.lbMsg.Location = new System.Drawing.Point(40, 24);
            this.lbMsg.Name = "lbMsg";
            this.lbMsg.Size = new System.Drawing.Size(41, 12);
            this.lbMsg.TabIndex = 1;
            this.lbMsg.Text = "label1";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(42, 175);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(186, 175);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // PumpOpe
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(307, 210);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lbMsg);
            this.Controls.Add(this.clbPump);
            this.Name = "PumpOpe";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PumpOpe";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
