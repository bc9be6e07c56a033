/*
 * Holds one audit entry of a chromatogram and writes it to, or reads it from, a binary stream.
 * Load must read the fields in exactly the order Save writes them. proc is preceded by a presence
 * flag, so a null proc comes back as null.
 */
using System;
using System.IO;

namespace BELRARIA.Data
{
	/// <summary>审计追踪的类别：信号（打开/导入/保存）、积分、结果。</summary>
	public enum TrailStyle : byte { Singal, Integ, Result }

	//2009年11月27日
	//谱图的审计追踪记录（与系统日志Audit/AuditRow不同，随谱图文件保存）
	public class AuditTrail
	{
		public string user = "";
		public DateTime time = DateTime.Now;
		public TrailStyle style = TrailStyle.Singal;
		public string action = "";
		public string note = "";
		/// <summary>
		/// 保存时的处理参数（积分事件、结果设置、标签）；保存前为null。
		/// </summary>
		public ChmProc proc;

		public AuditTrail() { }

		public AuditTrail(string user, TrailStyle style, string action)
		{
			this.user = user;
			this.style = style;
			this.action = action;
		}

		public AuditTrail(string user, TrailStyle style, string action, string note)
			: this(user, style, action)
		{
			this.note = note;
		}

		public void Save(BinaryWriter bw)
		{
			bw.Write(user);
			// ToBinary keeps the DateTime Kind together with the ticks, and FromBinary restores
			// both.
			bw.Write(time.ToBinary());
			bw.Write((byte)style);
			bw.Write(action);
			bw.Write(note);
			bw.Write(proc != null);
			if (proc != null) proc.Save(bw);
		}

		public void Load(BinaryReader br)
		{
			user = br.ReadString();
			time = DateTime.FromBinary(br.ReadInt64());
			style = (TrailStyle)br.ReadByte();
			action = br.ReadString();
			note = br.ReadString();
			// Cleared first so that an entry reused for loading never keeps an earlier proc.
			proc = null;
			if (br.ReadBoolean())
			{
				proc = new ChmProc();
				proc.Load(br);
			}
		}
	}
}
