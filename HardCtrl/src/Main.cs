/*
 * Declares delegate types only, for callbacks taking a window handle, a message by reference,
 * float points, nothing, an int or a MsgStatus, or returning tree nodes or Hard objects.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace HardCtrl {
	public delegate void MainWin_Load(IntPtr handle);
	public delegate void MainWin_WndProc(ref Message m);
	public delegate void DataProced(float[] dots);
	public delegate void General_Proc();
	public delegate TreeNodeCollection GetDlgTNC();
	public delegate Hard[] GetSysHards();
	public delegate void PressF(int n);
	public delegate void SetStatus(MsgStatus msgStatus);
}
