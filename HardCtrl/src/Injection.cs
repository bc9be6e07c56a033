/*
 * Holds the settings and sample details for one injection, and copies them between instances or to
 * and from binary streams. Save and Load handle the sample fields in one fixed order. sl_Save and
 * sl_Load add the use, injNum and print flags after those fields, so a stream must be read by the
 * same pair that wrote it.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace HardCtrl {
    /// <summary>进样类</summary>
	public class Injection {
		/// <summary>
		/// True when fileFmt contains at least one non-blank character.
		/// </summary>
		public bool OK { get { return !string.IsNullOrEmpty(fileFmt.Trim()); } }

		/// <summary>启动进样后，时间少2秒发送自由电平</summary>
		public int time = 2;
        /// <summary>
        /// Copies every field except icLink, so the target keeps its own link.
        /// </summary>
        public void LoadFrom(Injection injection) {
            this.time = injection.time;
            this.sampleIdFmt = injection.sampleIdFmt;
            this.amount = injection.amount;
            this.volumn = injection.volumn;
            this.fileFmt = injection.fileFmt;
            this.icFile = injection.icFile;
            this.SampleId = injection.SampleId;
            this.InjVolumn = injection.InjVolumn;
            this.InjDateTime = injection.InjDateTime;
            use = injection.use;
            injNum = injection.injNum;
            injNo = injection.injNo;
            print = injection.print;
        }

        public string sampleIdFmt = "%u %i";// -- 样品编号格式
        public float amount = 1;// -- 浓度 单样品
        public float volumn = 1;// -- 体积 单样品
		/// <summary> 文件名格式 </summary>
		public string fileFmt = "%N %3n%T";
		/// <summary> 生成的文件名 </summary>
		public string icFile = "";

		/// <summary>样品ID </summary>
        public string SampleId = "?";

		/// <summary>进样体积uL </summary>
		public string InjVolumn = "?";

		/// <summary>进样时间 </summary>
		public string InjDateTime = "?";

        #region 程序参数
        public bool use = true;
        // 保持为<=1                     
        public int injNum = 1;
        // 从1开始, 当前自动编号
        public int injNo = 1;
        /// <summary> 自动打印报告 </summary>
        public bool print = false;


        public object icLink = null;

        #endregion 程序参数

        #region 二进制存储信息
		/// <summary> 保存信息 </summary>
        public virtual void Save(BinaryWriter bw) {
            // The write order must match Load field for field. Strings are length-prefixed, so any
            // shift in order misreads everything after it.
            bw.Write(time);
            bw.Write(sampleIdFmt);
            bw.Write(amount);
            bw.Write(volumn);

            bw.Write(fileFmt);
            bw.Write(icFile);
            bw.Write(SampleId);
            bw.Write(InjVolumn);
            bw.Write(InjDateTime);
        }
		/// <summary> 装入信息 </summary>
        public virtual void Load(BinaryReader br) {
            time = br.ReadInt32();
            sampleIdFmt = br.ReadString();
            amount = br.ReadSingle();
            volumn = br.ReadSingle();

            fileFmt = br.ReadString();
            icFile = br.ReadString();
            SampleId = br.ReadString();
            InjVolumn = br.ReadString();
            InjDateTime = br.ReadString();
        }

        /// <summary>
        /// injNo and icLink are not written, so after sl_Load they keep the values the instance
        /// already held. Because Save and Load are virtual, an override changes what comes before
        /// the flags.
        /// </summary>
        public void sl_Save(BinaryWriter bw) {
            Save(bw);
            bw.Write(use);
            bw.Write(injNum);
            bw.Write(print);
        }
        public void sl_Load(BinaryReader br) {
            Load(br);
            use = br.ReadBoolean();
            injNum = br.ReadInt32();
            print = br.ReadBoolean();
        }
        #endregion 二进制存储信息
	}
}
