/*
 * Holds one channel's range, frequency, external-trigger, display-switch and correction-file
 * settings, with defaults, copying from another instance, binary save and load, and printing. Save
 * and Load handle the same fields in the same order after the base data, so Load reads back each
 * field that Save wrote. Print turns the stored indices back into text through ChnlPage lookups.
 */
using HardCtrl;
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

namespace CyraNex {
	/// <summary>
	/// 通道界面数据
	/// </summary>
	public class ChnlData : CtrlData {
		#region 用户数据
		public int dtRangeIndex,dtFreqIndex;	//量程索引、频率索引
		public bool extUse;				//外部触发设置
		public int extStyle;				//仅AD工作；AD与DA同时工作，AD与DA先后工作
		public Color color = Color.Blue;
		public string str = "?";
		public bool shChnlName,shChnlSignal;		//显示开关数据
		public List<string> cpFiles;			//修正文件
		#endregion
		#region 存取
		static CyraNexStrs strs = new CyraNexStrs();
		public override void DefaultData() {
			base.DefaultData();
			insWinWidth = 130;
			shChnlName = shChnlSignal = true;
			cpFiles = new List<string>();
			dtRangeIndex = 0;
			dtFreqIndex = 1;
			extUse = true;
			extStyle = 2;
		}
		/// <summary>
		/// Copies only after the base copy succeeds. A non-ChnlData argument leaves cd null, so the
		/// first access throws and the catch returns false. The cpFiles list is shared by
		/// reference, not duplicated.
		/// </summary>
		public override bool LoadFrom(object obj) {
			if (!base.LoadFrom(obj)) return false;
			ChnlData cd = obj as ChnlData;
			try {
				shChnlName = cd.shChnlName;
				shChnlSignal = cd.shChnlSignal;
				cpFiles = cd.cpFiles;
				dtRangeIndex = cd.dtRangeIndex;
				dtFreqIndex = cd.dtFreqIndex;
				extUse = cd.extUse;
				extStyle = cd.extStyle;
				return true;                
			} catch { return false; }
		}
		public override void Save(BinaryWriter bw) {
			base.Save(bw);
			bw.Write(shChnlName);
			bw.Write(shChnlSignal);
			bw.Write(cpFiles.Count);
			for(int i = 0; i < cpFiles.Count; i++) {
				bw.Write(cpFiles[i]);
			}
			bw.Write(dtRangeIndex);
			bw.Write(dtFreqIndex);
			bw.Write(extUse);
			bw.Write(extStyle);
		}
		public override void Load(BinaryReader br) {
			base.Load(br);
			shChnlName = br.ReadBoolean();
			shChnlSignal = br.ReadBoolean();
			// The count comes before the strings, as Save writes it. A fresh list replaces the old
			// one, so entries never pile up across loads.
			int c = br.ReadInt32();
			cpFiles = new List<string>();
			for(int i = 0; i < c; i++) {
				cpFiles.Add(br.ReadString());
			}
			dtRangeIndex = br.ReadInt32();
			dtFreqIndex = br.ReadInt32();
			extUse = br.ReadBoolean();
			extStyle = br.ReadInt32();
		}
		public override bool Print(Graphics g,bool vMode,int HEIGHT,Font ftItem,Font ftValue,Color clrItem,Color clrValue,ref float CurY) {
			for(int i = 0; i < 4; i++) {
				switch(i) {
				case 0: if(!Prt.StrLine(g,vMode,HEIGHT,"<" + strs.Channel + ">","",ftItem,ftValue,clrItem,clrValue,3,ref CurY)) return false; break;
				case 1: if(!Prt.StrLine(g,vMode,HEIGHT,strs.Range,ChnlPage._cbdtRange(dtRangeIndex).ToString(),ftItem,ftValue,clrItem,clrValue,0,ref CurY)) return false; break;
				case 2: if(!Prt.StrLine(g,vMode,HEIGHT,strs.Freq,ChnlPage._cbdtFreq(dtFreqIndex).ToString(),ftItem,ftValue,clrItem,clrValue,0,ref CurY)) return false; break;
				// extStyle 0 prints StartOnly, 1 prints StartStart, and any other value, such as
				// the default 2, prints StartStop. With extUse off, a cross is printed instead.
				case 3: if(!Prt.StrLine(g,vMode,HEIGHT,strs.ExternCtrl,extUse?(extStyle == 0 ? strs.StartOnly : (extStyle == 1?strs.StartStart : strs.StartStop)):"×",ftItem,ftValue,clrItem,clrValue,0,ref CurY)) return false; break;
				}
			}
			return true;
		}
		#endregion
	}
}
