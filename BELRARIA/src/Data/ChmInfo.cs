/*
 * Holds a chromatogram's attached metadata (instrument, analyst, per-user read and write lists,
 * and the audit trail) and writes it to or reads it from a binary stream. Save and Load must keep
 * the same field order. Load reuses the existing arrays and resizes them to counts that ReadCount
 * first checks against the bytes left in the stream. LstProc exposes the processing state stored
 * in the last audit trail entry.
 */
using System;
using System.IO;

using GeneralCtrls;
using SysVI;
using BELRARIA.Common;
using BELRARIA.Account;

namespace BELRARIA.Data
{	//2009年11月27日
	//文件附加结构类。
	public class ChmInfo
	{
		public string instru = "myLC";
		public string analyst = "?";
		public bool frozenUserRight = false;	//ignore current user right when set true
		public string[] canReadUsers = { "*" };		//"*": anyone. tell whether the user can read this chrom.
		public string[] canWriteUsers = { "*" };	//"*": anyone. tell whether the user can write this chrom.

		public AuditTrail[] trails = new AuditTrail[0];
		/// <summary>
		/// Joins the names with ", " and swaps "*" for the localized any-user text; e.g. {"*",
		/// "u1"} gives that text followed by ", u1", and an empty array gives "".
		/// </summary>
		public static string CanUsers(string[] users)
		{
			string strUser = "";
			for (int i = 0; i < users.Length; i++)
			{
				strUser += ((i == 0) ? "" : ", ");
				if (users[i] == "*") strUser += ResourceStrings.ChmGnlWin.AnyUser;
				else strUser += users[i];
			}
			return strUser;
		}

		/// <summary>
		/// 用户是否有打开（read）或保存（!read）本谱图的权限："*"表示任意用户。
		/// </summary>
		public bool UserCan(string user, bool read)
		{
			string[] users = read ? canReadUsers : canWriteUsers;
			// A "*" entry or an exact, case-sensitive match grants access; frozenUserRight is not
			// consulted here.
			return Array.IndexOf(users, "*") >= 0 || Array.IndexOf(users, user) >= 0;
		}

		public ChmProc LstProc
		{
			get
			{
				int trailLen = trails.Length;
				// An empty trail yields null, which Chrom.Parse answers by creating a fresh
				// ChmProc.
				if (trailLen == 0) return null;
				else return trails[trailLen - 1].proc;
			}
		}

		public void Save(BinaryWriter bw)
		{
			bw.Write(instru);
			bw.Write(analyst);
			bw.Write(frozenUserRight);
			// Each array is written as an Int32 count followed by its items, the layout Load reads
			// back.
			bw.Write(canReadUsers.Length);
			for (int i = 0; i < canReadUsers.Length; i++) bw.Write(canReadUsers[i]);
			bw.Write(canWriteUsers.Length);
			for (int i = 0; i < canWriteUsers.Length; i++) bw.Write(canWriteUsers[i]);

			bw.Write(trails.Length);
			for (int i = 0; i < trails.Length; i++)
				trails[i].Save(bw);
		}

		public void Load(BinaryReader br)
		{
			instru = br.ReadString();
			analyst = br.ReadString();
			frozenUserRight = br.ReadBoolean();
			Array.Resize<string>(ref canReadUsers, ReadCount(br));
			for (int i = 0; i < canReadUsers.Length; i++)
				canReadUsers[i] = br.ReadString();
			Array.Resize<string>(ref canWriteUsers, ReadCount(br));
			for (int i = 0; i < canWriteUsers.Length; i++)
				canWriteUsers[i] = br.ReadString();

			Array.Resize<AuditTrail>(ref trails, ReadCount(br));
			for (int i = 0; i < trails.Length; i++)
			{
				// Slots kept from an earlier load are reused in place; only slots added by the
				// resize are null and get new instances.
				if (trails[i] == null) trails[i] = new AuditTrail();
				trails[i].Load(br);
			}
		}

		//element count; each element takes at least one byte of the stream
		private static int ReadCount(BinaryReader br)
		{
			int count = br.ReadInt32();
			Stream s = br.BaseStream;
			// Each element needs at least one byte, so a count larger than the bytes left on a
			// seekable stream is rejected; e.g. count 50 with 20 bytes remaining throws before any
			// array is resized. Non-seekable streams only get the negative check.
			if (count < 0 || (s.CanSeek && count > s.Length - s.Position))
				throw new InvalidDataException();
			return count;
		}
	}
}
