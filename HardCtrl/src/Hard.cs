using System;
using System.IO;
using System.Windows.Forms;

namespace HardCtrl {
	/// <summary>
	/// 硬件: one piece of hardware (a plug-in's box or instrument set) with its controls.
	/// ctrls holds every control the plug-in builds; nctrls the ones offered to the system
	/// (falls back to ctrls when a plug-in sets only ctrls).
	/// </summary>
	public class Hard : ICloneable {
		public string Name = "";
		/// <summary>Number among hardware of the same type, from 1 (set by the configuration).</summary>
		public int N = 1;
		public Ctrl[] ctrls = new Ctrl[0];
		private Ctrl[] n_ctrls;
		public Ctrl[] nctrls {
			get { return n_ctrls != null ? n_ctrls : ctrls; }
			set { n_ctrls = value; }
		}
		/// <summary>设置对话框, set by the plug-in's constructor.</summary>
		public SetupDlg dlgSetup;

		public Hard() { }
		public Hard(uint hardStyle) : this() { }

		public virtual object Clone() {
			return MemberwiseClone();
		}

		/// <summary>Whether the hardware link is present; without an override nothing is linked.</summary>
		public virtual bool Linking { get { return false; } }

		public DialogResult SetupDialog(IWin32Window owner) {
			return dlgSetup.ShowDialog(owner, this);
		}

		/// <summary>
		/// Called when the first control of this hardware comes into use by an instrument window
		/// (open) and when the last one goes out of use (close).
		/// </summary>
		public virtual void InstruWin(bool open) { }
		/// <summary>
		/// Called by Ctrl.InstruWin for each control that an instrument window opens or closes;
		/// IsInsUsing is already set. The base opens the hardware with the first control in use
		/// and closes it with the last.
		/// </summary>
		public virtual void InstruWin(bool open, Ctrl ctrl) {
			int n = 0;
			for (int i = 0; i < nctrls.Length; i++) if (nctrls[i] != null && nctrls[i].IsInsUsing) n++;
			if (open ? n == 1 : n == 0) InstruWin(open);
		}

		/// <summary> 保存: the number of controls, then each control. </summary>
		public virtual void Save(BinaryWriter bw) {
			bw.Write(nctrls.Length);
			for (int i = 0; i < nctrls.Length; i++) nctrls[i].Save(bw);
		}
		/// <summary> 装入: reads what Save wrote, control by control in the same order. </summary>
		public virtual void Load(BinaryReader br) {
			int n = br.ReadInt32();
			for (int i = 0; i < n && i < nctrls.Length; i++) nctrls[i].Load(br);
		}

		public override string ToString() { return Name; }
	}

	/// <summary>
	/// 控件: one device of a hardware (pump, detector, channel, sampler ...).
	/// </summary>
	public class Ctrl {
		private Hard hard;
		public Hard Hard { get { return hard; } }
		/// <summary>The page the instrument window built for this control.</summary>
		public CtrlPage CtrlPage { get; set; }
		/// <summary>Template page, cloned by the instrument window.</summary>
		public CtrlPage CtrlPageStyle { get; set; }
		public string Name { get; set; }
		/// <summary>Index in the instrument, set by IChannel.Set and the like.</summary>
		public int N;
		/// <summary>Instrument the control is assigned to; -1 = none.</summary>
		public int insNo = -1;
		public bool working = false;
		/// <summary>True while an open instrument window uses the control.</summary>
		public bool IsInsUsing { get; private set; }

		public Ctrl(Hard hard, string name) {
			this.hard = hard;
			Name = name;
		}

		/// <summary>
		/// An instrument window opens (true) or closes (false) this control: sets IsInsUsing and
		/// tells the hardware through Hard.InstruWin(open, ctrl). Repeated calls do nothing.
		/// </summary>
		public void InstruWin(bool open) {
			if (IsInsUsing == open) return;
			IsInsUsing = open;
			hard.InstruWin(open, this);
		}

		public virtual void LoadFrom(Ctrl ctrl) {
			Name = ctrl.Name;
			insNo = ctrl.insNo;
		}
		public virtual void Save(BinaryWriter bw) {
			bw.Write(Name);
			bw.Write(insNo);
		}
		public virtual void Load(BinaryReader br) {
			Name = br.ReadString();
			insNo = br.ReadInt32();
		}

		public override string ToString() { return Name; }
	}
}
