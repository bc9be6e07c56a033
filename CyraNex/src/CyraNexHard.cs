using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using GeneralCtrls;
using HardCtrl;

namespace CyraNex
{
	/// <summary>
	/// CyraNex 采集盒 (VI2010): 两个进样器 ctrls[0,1], 两个通道 ctrls[2,3], 一条 USBXpress 连接.
	/// 默认进样器 i 与通道 i 配给仪器 i. 硬件只有一个工作频率 (两通道共用).
	/// </summary>
	public class CyraNexHard : Hard
	{
		/// <summary> 系统中的 USBXpress 设备 (序列号), DataDlg 列出 </summary>
		public static List<string>	sysUsbs = new List<string> ();
		/// <summary> 正在显示的设置窗, USB 插拔时刷新 </summary>
		public static DataDlg		dlgCurTop = null;

		static CyraNexStrs	strs = new CyraNexStrs ();
		static SamplerPage	samplerPage;
		static ChnlPage		chnlPage;

		private UsbCom	usb = new UsbCom ("VI2010", 0);
		private string	product_ = "";
		private int		range_mV = 2500;	// 量程
		private int		freq_Hz = 30;		// 设定的采样频率
		private float	freq = 0;			// 采集盒报来的采样频率

		public CyraNexHard (int style)
		{
			Name	= "VI2010";
			ctrls	= new Ctrl[4];
			ctrls[0]	= new Sampler (this, strs.Sampler + 1);
			ctrls[1]	= new Sampler (this, strs.Sampler + 2);
			ctrls[2]	= new Channel (this, strs.Channel + 1);
			ctrls[3]	= new Channel (this, strs.Channel + 2);
			ctrls[0].insNo	= ctrls[2].insNo = 0;
			ctrls[1].insNo	= ctrls[3].insNo = 1;
			if (samplerPage == null)	samplerPage = new SamplerPage ();
			if (chnlPage == null)	chnlPage = new ChnlPage ();
			ctrls[0].CtrlPageStyle	= ctrls[1].CtrlPageStyle = samplerPage;
			ctrls[2].CtrlPageStyle	= ctrls[3].CtrlPageStyle = chnlPage;
			dlgSetup	= new DataDlg ();
			usb.onDataReceived	= new Com.OnDataReceived (Read);
			BaseHC.AppendUnique (new MainWin_WndProc (MainWin_WndProc));
			BaseHC.AppendUnique (new General_Proc (MainWin_Closing));
			ScanUsbs ();
		}

		/// <summary> 连接持有 USB, 故不复制 (同 DalroLorHard) </summary>
		public override object Clone ()
		{
			return	this;
		}

		/// <summary> 已连接采集盒 </summary>
		public override bool Linking
		{
			get {	return	usb.IsOpen;	}
		}

		/// <summary> 采集盒的采样频率[Hz] (由数据帧报来) </summary>
		public float Freq
		{
			get {	return	freq;	}
		}

		/// <summary>
		/// 关联的 USB 设备 (序列号). 设置即连接, 设为 "" 即断开.
		/// </summary>
		public string product
		{
			get {	return	product_;	}
			set
			{
				if (value == null)	value = "";
				if (Linking && usb.currProduct != value)	Unlink ();
				product_	= value;
				if (product_ != "" && ! Linking)	Link ();
			}
		}

		private void Link ()
		{
			ScanUsbs ();
			if (! sysUsbs.Contains (product_))	return;
			usb.products	= new List<string> (sysUsbs);
			usb.currProduct	= product_;
			try
			{
				open ();
			}
			catch (Exception)
			{	// 软拔插一次再试 (setupapi, 仅 Windows)
				try
				{
					myUsb	mu = new myUsb ();
					mu.USB (false);
					mu.USB (true);
				}
				catch (Exception)
				{
					MessageBox.Show (strs.UnplugFail);
					return;
				}
				try	{	open ();	}
				catch (Exception ex)	{	System.Diagnostics.Debug.WriteLine (ex.Message);	}
			}
		}

		private void open ()
		{
			freq	= 0;
			usb.open ();
			// 采集盒用上次设定的量程与频率
			SetParas (range_mV, freq_Hz);
		}

		private void Unlink ()
		{
			usb.close ();
		}

		/// <summary>
		/// 设定量程[mV]与采样频率[Hz]; 已连接时发给采集盒 (见 Read 的帧格式).
		/// </summary>
		public void SetParas (int range_mV, int freq_Hz)
		{
			this.range_mV	= range_mV;
			this.freq_Hz	= freq_Hz;
			if (! Linking)	return;
			Cmd	cmd = new Cmd ();
			cmd.cmd	= new byte[10];
			cmd.cmd[0]	= (byte) 'S';
			cmd.cmd[1]	= (byte) range_mV;
			cmd.cmd[2]	= (byte) (range_mV >> 8);
			cmd.cmd[3]	= (byte) freq_Hz;
			cmd.cmd[4]	= (byte) (freq_Hz >> 8);
			usb.send (cmd);
		}

		/// <summary>
		/// 读取采集盒数据帧, 转成两通道的 Channel.Parse(mV, key).
		/// UsbCom 每次轮询写 10 字节 (全 0), 每次读 10 字节. 帧均为 10 字节:
		///   采集盒 → 主机, 每个采样点一帧:
		///     [0]     0xA5 帧头
		///     [1]     采样频率 Hz
		///     [2..4]  通道1, 24 位有符号数, 低字节在前; ±8388607 = ±量程 mV
		///     [5..7]  通道2, 同上
		///     [8]     外部启动按键: bit0 通道1, bit1 通道2 (1 = 按下)
		///     [9]     0
		///   主机 → 采集盒:
		///     全 0                                   轮询 (UsbCom), 无作用
		///     [0]='S' [1..2] 量程 mV [3..4] 频率 Hz (16 位, 低字节在前), 其余 0   设定
		/// 其他内容 (如打开后的首次读) 丢弃.
		/// </summary>
		private bool Read (Cmd cmd)
		{
			byte[]	f = cmd.cmd;
			if (f == null || f.Length < 10 || f[0] != 0xA5)	return	true;
			freq	= f[1];
			float	scale	= range_mV / 8388607f;
			(ctrls[2] as Channel).Parse (int24 (f, 2) * scale, (f[8] & 1) != 0);
			(ctrls[3] as Channel).Parse (int24 (f, 5) * scale, (f[8] & 2) != 0);
			return	true;
		}

		private static int int24 (byte[] b, int i)
		{
			return	(b[i] | (b[i + 1] << 8) | (b[i + 2] << 16)) << 8 >> 8;
		}

		/// <summary> 重新列出系统中的 USBXpress 设备 </summary>
		public static void ScanUsbs ()
		{
			UsbCom	scan = new UsbCom ("scan", 0);
			scan.scanUsbs ();
			sysUsbs.Clear ();
			sysUsbs.AddRange (scan.products);
		}

		/// <summary> USB 插拔 (WM_DEVICECHANGE): 重新列出, 断开已拔出的, 刷新设置窗 </summary>
		private void MainWin_WndProc (ref Message m)
		{
			if (m.Msg != 0x0219)	return;
			ScanUsbs ();
			if (Linking && ! sysUsbs.Contains (product_))	Unlink ();
			else if (! Linking && product_ != "")	Link ();
			if (dlgCurTop != null && dlgCurTop.Visible)	dlgCurTop.RefreshHardList ();
		}

		/// <summary> 程序退出: 断开 (UsbCom 的读线程不是后台线程) </summary>
		private void MainWin_Closing ()
		{
			if (Linking)	Unlink ();
		}

		/// <summary> 控件, 连接, 量程/频率, 各通道的滤波 </summary>
		public override void Save (BinaryWriter bw)
		{
			base.Save (bw);
			usb.Save (bw);
			bw.Write (range_mV);
			bw.Write (freq_Hz);
			for (int i = 2; i < 4; i++)
			{
				Channel	chnl = ctrls[i] as Channel;
				bw.Write (chnl.FilterNo);
				bw.Write (chnl.Smoo.WinWidth);
				bw.Write (chnl.Hamm.Wa);
				bw.Write (chnl.Hamm.Wb);
			}
		}

		public override void Load (BinaryReader br)
		{
			base.Load (br);
			usb.Load (br);
			range_mV	= br.ReadInt32 ();
			freq_Hz	= br.ReadInt32 ();
			for (int i = 2; i < 4; i++)
			{
				Channel	chnl = ctrls[i] as Channel;
				chnl.FilterNo	= br.ReadInt32 ();
				chnl.Smoo.WinWidth	= br.ReadInt32 ();
				float	wa = br.ReadSingle ();
				chnl.Hamm.SetWinWidth (wa, br.ReadSingle ());
			}
			// 上次连接着的重新连接
			product	= usb.needOpen ? usb.currProduct : "";
		}
	}
}
