/*
 * Modal dialog for editing one integration event row: its start time, end time and value. The
 * ShowDialog overload copies an ItgRow into the text boxes, enables only the fields its operate
 * kind uses, and shows the form. OK parses the enabled fields back into the stored itgRow field,
 * Cancel closes the form, and the "..." button closes it with DialogResult.No instead of saving
 * anything.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using BELRARIA.Common;
using SysVI;
using HardCtrl;
using log4net;

namespace BELRARIA.ChromProc
{
	/// <summary>
	/// Summary description for ItgConfirmDlg.
	/// </summary>
	public class ItgConfirmDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lbTimeA;
		private System.Windows.Forms.TextBox tbTimeA;
		private System.Windows.Forms.Label lbTimeB;
		private System.Windows.Forms.TextBox tbTimeB;
		private System.Windows.Forms.Label lbValue;
		public System.Windows.Forms.TextBox tbValue;
		private System.Windows.Forms.Label lbUnit;
		private System.Windows.Forms.Button btnValue;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ItgConfirmDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			AppUtils.Form_Apply0(this, false);

			// Localized captions replace the placeholder texts set in InitializeComponent, so this
			// must run after that call.
			lbTimeA.Text = ResourceStrings.ChmGnlWin.StartTime;
			lbTimeB.Text = ResourceStrings.ChmGnlWin.EndTime;
			lbValue.Text = ResourceStrings.ChmGnlWin.Value;

			btnOK.Text = ResourceStrings.Common.OK;
			btnCancel.Text = ResourceStrings.Common.Cancel;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lbTimeA = new System.Windows.Forms.Label();
			this.tbTimeA = new System.Windows.Forms.TextBox();
			this.lbTimeB = new System.Windows.Forms.Label();
			this.tbTimeB = new System.Windows.Forms.TextBox();
			this.lbValue = new System.Windows.Forms.Label();
			this.tbValue = new System.Windows.Forms.TextBox();
			this.lbUnit = new System.Windows.Forms.Label();
			this.btnValue = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbTimeA
			// 
			this.lbTimeA.AutoSize = true;
			this.lbTimeA.Location = new System.Drawing.Point(13, 14);
			this.lbTimeA.Name = "lbTimeA";
			this.lbTimeA.Size = new System.Drawing.Size(42, 14);
			this.lbTimeA.TabIndex = 0;
			this.lbTimeA.Text = "TimeA";
			// 
			// tbTimeA
			// 
			this.tbTimeA.Location = new System.Drawing.Point(97, 10);
			this.tbTimeA.Name = "tbTimeA";
			this.tbTimeA.Size = new System.Drawing.Size(62, 22);
			this.tbTimeA.TabIndex = 1;
			// 
			// lbTimeB
			// 
			this.lbTimeB.AutoSize = true;
			this.lbTimeB.Location = new System.Drawing.Point(13, 39);
			this.lbTimeB.Name = "lbTimeB";
			this.lbTimeB.Size = new System.Drawing.Size(41, 14);
			this.lbTimeB.TabIndex = 0;
			this.lbTimeB.Text = "TimeB";
			// 
			// tbTimeB
			// 
			this.tbTimeB.Location = new System.Drawing.Point(97, 35);
			this.tbTimeB.Name = "tbTimeB";
			this.tbTimeB.Size = new System.Drawing.Size(62, 22);
			this.tbTimeB.TabIndex = 1;
			// 
			// lbValue
			// 
			this.lbValue.AutoSize = true;
			this.lbValue.Location = new System.Drawing.Point(13, 64);
			this.lbValue.Name = "lbValue";
			this.lbValue.Size = new System.Drawing.Size(37, 14);
			this.lbValue.TabIndex = 0;
			this.lbValue.Text = "Value";
			// 
			// tbValue
			// 
			this.tbValue.Location = new System.Drawing.Point(97, 60);
			this.tbValue.Name = "tbValue";
			this.tbValue.Size = new System.Drawing.Size(62, 22);
			this.tbValue.TabIndex = 1;
			// 
			// lbUnit
			// 
			this.lbUnit.AutoSize = true;
			this.lbUnit.Location = new System.Drawing.Point(163, 64);
			this.lbUnit.Name = "lbUnit";
			this.lbUnit.Size = new System.Drawing.Size(29, 14);
			this.lbUnit.TabIndex = 0;
			this.lbUnit.Text = "Unit";
			// 
			// btnValue
			// 
			this.btnValue.Location = new System.Drawing.Point(219, 59);
			this.btnValue.Name = "btnValue";
			this.btnValue.Size = new System.Drawing.Size(43, 24);
			this.btnValue.TabIndex = 2;
			this.btnValue.Text = "...";
			this.btnValue.UseVisualStyleBackColor = true;
			this.btnValue.Click += new System.EventHandler(this.btnValue_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(57, 97);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(70, 24);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(158, 97);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(70, 24);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// ItgConfirmDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(275, 131);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnValue);
			this.Controls.Add(this.tbValue);
			this.Controls.Add(this.lbUnit);
			this.Controls.Add(this.lbValue);
			this.Controls.Add(this.tbTimeB);
			this.Controls.Add(this.lbTimeB);
			this.Controls.Add(this.tbTimeA);
			this.Controls.Add(this.lbTimeA);
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "ItgConfirmDlg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ItgConfirmDlg";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		//========================================================
		public ItgRow itgRow;

		/// <summary>
		/// Callers read edits from the public itgRow field, which holds the row passed in here;
		/// btnOK_Click writes only into that field.
		/// </summary>
		public System.Windows.Forms.DialogResult ShowDialog(Form owner,string text,ref ItgRow itgRow,SignalUnit sigUnit)
		{
			this.Text = text;
			this.itgRow = itgRow;
			tbTimeA.Text = itgRow.timeA.ToString("0.000");
			tbTimeB.Text = itgRow.timeB.ToString("0.000");
			// Only float and string values are shown; a value of any other type leaves tbValue
			// unchanged.
			if (itgRow.value is float)tbValue.Text = ((float)itgRow.value).ToString("0.0000");
			if (itgRow.value is string)tbValue.Text = (string)itgRow.value;
			string unit = itgRow.vUnit(sigUnit);
			// An empty unit is shown as "[-]" rather than "[]".
			if (unit == "")unit = "-";
			lbUnit.Text = "["+unit+"]";
			// Every control is re-enabled first, so each operate kind starts from the same state;
			// kinds with no case below keep all fields editable.
			tbTimeA.Enabled = tbTimeB.Enabled = tbValue.Enabled = btnValue.Enabled = true;

			switch(itgRow.operate)
			{
				// Global and peak-separation settings carry a value but no time range, so the
				// times are cleared and locked.
				case ItgOperate.gblDtecDelay:
				case ItgOperate.gblPeakWidth:
				case ItgOperate.gblThreshold:
				case ItgOperate.pkSeperate:
					tbTimeB.Text = tbTimeA.Text = "";
					tbTimeA.Enabled = tbTimeB.Enabled = false;
					break;
				case ItgOperate.blTgntAreaF:
				case ItgOperate.blTgntSlopeF:
					tbTimeB.Text = tbTimeA.Text = "";
					tbTimeA.Enabled = tbTimeB.Enabled = false;
					btnValue.Enabled = false;
					break;
				case ItgOperate.pkWidth:
				case ItgOperate.pkThreshold:
				case ItgOperate.pkHalfWidth:
				case ItgOperate.pkArea:
					break;
				case ItgOperate.pkDtecNeg:
				case ItgOperate.pkAddPositive:
				case ItgOperate.pkAddNegtive:
				case ItgOperate.pkCut:
				case ItgOperate.pkV1:
				case ItgOperate.pkV2:
				case ItgOperate.pkSolventPeak:
				case ItgOperate.pkFlowMarker:
				case ItgOperate.blValley:
				case ItgOperate.blTogether:
				case ItgOperate.blForwHorz:
				case ItgOperate.blBackHorz:
				case ItgOperate.blFrontTgnt:
				case ItgOperate.blTailTgnt:
				case ItgOperate.evlNoise:
				case ItgOperate.evlDrift:
					tbValue.Text = "";
					tbValue.Enabled = btnValue.Enabled = false;
					break;
				// pkGroupAdd keeps its value editable as free text but without the "..." button.
				case ItgOperate.pkGroupAdd:
					btnValue.Enabled = false;
					break;
			}

			return ShowDialog(owner);
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				// pkGroupAdd keeps its value as text; other enabled values must parse as float.
				if (itgRow.operate == ItgOperate.pkGroupAdd)
					itgRow.value = tbValue.Text;
				else if (tbValue.Enabled)
					itgRow.value = float.Parse(tbValue.Text);
				// If a time fails to parse here, the value assigned above is already stored in
				// itgRow.
				if (tbTimeA.Enabled)itgRow.timeA = float.Parse(tbTimeA.Text);
				if (tbTimeB.Enabled)itgRow.timeB = float.Parse(tbTimeB.Text);
				// DialogResult is set only after every parse succeeds, so a bad entry shows the
				// error and leaves the dialog open.
				this.DialogResult = DialogResult.OK;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message,this.Text,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// btnCancel also has DialogResult.Cancel set in InitializeComponent, so the modal call
			// returns Cancel.
			this.Close();
		}

		private void btnValue_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult closes the modal form, and ShowDialog returns No without
			// changing itgRow.
			this.DialogResult = DialogResult.No;
		}
	}
}
