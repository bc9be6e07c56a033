/*
 * Base setup dialog for the plug-ins. It builds OK and Cancel buttons whose DialogResult closes a
 * modal showing with that result, and maps Enter and Esc to them. ShowDialog(owner, hard) stores
 * the hardware in the protected field before showing, so a subclass can read it while the dialog
 * is up.
 */
using System.Drawing;
using System.Windows.Forms;

namespace HardCtrl {
	/// <summary>
	/// 硬件设置对话框: base of the plug-ins' setup dialogs; OK and Cancel close it with their result.
	/// </summary>
	public class SetupDlg : Form {
		protected Hard hard;
		protected Button btnOK;
		protected Button btnCancel;
		static Text strs = new Text();

		public SetupDlg() {
			btnOK = new Button();
			btnCancel = new Button();
			SuspendLayout();
			btnOK.Name = "btnOK";
			btnOK.Text = strs.OK;
			btnOK.DialogResult = DialogResult.OK;
			btnOK.Size = new Size(75, 23);
			btnOK.UseVisualStyleBackColor = true;
			btnCancel.Name = "btnCancel";
			btnCancel.Text = strs.Cancel;
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Size = new Size(75, 23);
			btnCancel.UseVisualStyleBackColor = true;
			Controls.Add(btnOK);
			Controls.Add(btnCancel);
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			Font = new Font("Tahoma", 9F);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ResumeLayout(false);
		}

		/// <summary>Shows the dialog for this hardware.</summary>
		public virtual DialogResult ShowDialog(IWin32Window owner, Hard hard) {
			// Stored first, because the modal ShowDialog below blocks until the dialog closes.
			this.hard = hard;
			return ShowDialog(owner);
		}
	}
}
