/*
 * Keeps a calibration's compound list (the inherited cmpds array) together with its unit,
 * description and two recalibration modes, and sorts calibration level points into compounds by
 * retention time. Add_LvDot finds the compound whose retention time is nearest to the new point.
 * It adds the point there when the point falls inside that compound's window; otherwise, if
 * allowed, it creates a compound and keeps cmpds sorted. SaveToFile and LoadFromFile write and
 * read the same field order. Loading links each compound's internal standard by array index, and
 * only after every compound has been read.
 */
using System;
using SysVI;
using HardCtrl;

using Strs = BELRARIA.Common.Strs;
using System.IO;
using G = BELRARIA.Common.G;

// CaliGnl：1 与 CaliStd，CaliSam的区别为：是否为干扰物峰。

namespace BELRARIA.Data
{
	public class CaliGnl : caliGnl
	{
		public CaliGnl() {;}
		
		public string fullName = Strs.General.NoName, cmpdUnit = "g/L", descript = "1111";
		public RecaliMode rmRT = RecaliMode.RESET, rmResp = RecaliMode.Off;
		
		// 加入一个水平点：落在最近化合物的保留时间窗口内则加到该化合物，否则（允许时）新建化合物。
		public Compound Add_LvDot(bool canAddNew, int level, float pkRT, float respArea, float respHeight, float respSqArea,
		                          string uArea, string uHeight, string uSqArea) {
			// isNew stays true until a window match is found, so with an empty cmpds array the
			// point can only start a new compound.
			bool isNew = true;
			Compound cmpd = null;
			float minDiff = float.MaxValue;
			for (int i = 0; i < cmpds.Length; i++) {
				float diff = Math.Abs(cmpds[i].info.pkRT - pkRT);
				// The strict "<" means that when two compounds are equally near, the first one in
				// array order is kept.
				if (diff < minDiff) {
					minDiff = diff;
					cmpd = cmpds[i];
				}
			}
			if (cmpd != null) {
				float left = cmpd.info.pkRT - cmpd.info.winLeft;
				float right = cmpd.info.pkRT + cmpd.info.winRight;
				// Both ends of the window are open. For example, with pkRT 5.0, winLeft 0.2 and
				// winRight 0.3, only 4.8 < rt < 5.3 joins; a point at exactly 4.8 counts as new.
				if (left < pkRT && pkRT < right) {
					isNew = false;
					cmpd.Add_LvDot(level, pkRT, respArea, respHeight, respSqArea, rmRT, rmResp, uArea, uHeight, uSqArea);
				}
			}
			// When canAddNew is false and nothing matched, the nearest compound (or null) is still
			// returned, although the point was not added to it.
			if (canAddNew && isNew) {
				cmpd = new Compound(this);
				cmpd.info.used = true;
				cmpd.info.pkRT = pkRT;
				cmpd.Add_LvDot(level, pkRT, respArea, respHeight, respSqArea, rmRT, rmResp, uArea, uHeight, uSqArea);
				Array.Resize(ref cmpds, cmpds.Length + 1);
				cmpds[cmpds.Length - 1] = cmpd;
				// Sorting after the append keeps cmpds in Compound's own comparison order, so
				// indexes into it can shift after each insert.
				Array.Sort(cmpds);
			}
			return cmpd;
		}
		
		public void SetRecaliMode() {
			for (int i = 0; i < cmpds.Length; i++)
				cmpds[i].SetRecaliMode(rmResp);
			// Every compound gets rmResp first, so the base recalculation works on the updated
			// modes.
			base.CalculateFunc();
		}
		
		public void ClearLevels() {
			for (int i = 0; i < cmpds.Length; i++)
				cmpds[i].ClearLevels();
		}
		
		public void ClearLevel(int L) {
			for (int i = 0; i < cmpds.Length; i++)
				cmpds[i].ClearLevel(L);
		}
		
		public void SaveToFile(BinaryWriter bw) {
			bw.Write(cmpdUnit);
			bw.Write((byte)rmRT);
			bw.Write((byte)rmResp);
			bw.Write(descript);
			// The array is sorted before it is written, so the saved order is the order whose
			// positions LoadFromFile later uses to resolve istd_no.
			Array.Sort(cmpds);
			bw.Write(cmpds.Length);
			for (int i = 0; i < cmpds.Length; i++)
				cmpds[i].SaveToFile(bw);
		}
		
		public void LoadFromFile(BinaryReader br) {
			cmpdUnit = br.ReadString();
			rmRT = (RecaliMode)br.ReadByte();
			rmResp = (RecaliMode)br.ReadByte();
			descript = br.ReadString();
			// Resize keeps the existing Compound objects; only the null slots get new ones, and
			// every slot is then overwritten from the stream.
			Array.Resize(ref cmpds, br.ReadInt32());
			for (int i = 0; i < cmpds.Length; i++) {
				if (cmpds[i] == null) cmpds[i] = new Compound(this);
				cmpds[i].LoadFromFile(br);
			}
			// 内标关联
			for (int i = 0; i < cmpds.Length; i++) {
				int no = cmpds[i].info.istd_no;
				cmpds[i].info.istd = no == -1 ? null : cmpds[no];
			}
		}
	}
	
}
