/*
 * Holds one detector channel's settings, writes and reads them as an untagged binary sequence,
 * copies them from another channel, and prints them as report lines. Save and Load must visit the
 * fields in exactly the same order. LoadFrom copies the scalar settings and the processing-file
 * list, but only after the base class accepts the source. Print draws four lines through
 * Prt.StrLine and stops at the first one that fails, while the other methods log any exception's
 * message and stack trace and rethrow it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Reflection;

using log4net;
using HardCtrl;

namespace DalroLor
{
    public class ChnlData : CtrlData
    {
         private static readonly ILog log =
        LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        static DalroLorStrs strs = new DalroLorStrs();

        public Color color = Color.Blue;
        
        public string str = "?";

        public bool shChnlName;
        public bool shChnlSignal;
        public List<String> cpFiles;    //色谱处理文件  [index]:[file],[index]:[file]

        public int dtRangeIndex;
        public int dtFreqIndex;

        public bool extUse;
        /// <summary>
        /// Selects the external-control mode shown by Print: 0 is start only, 1 is start-start, and
        /// any other value is start-stop; it is shown only while extUse is true.
        /// </summary>
        public int extStyle;
        public HdSets[] hdSets = new HdSets[0];
        public bool shCtrlRS;

        #region ICtrlData 成员

        /// <summary>
        /// The default extStyle of 2 prints as start-stop, and cpFiles starts empty, so Save writes
        /// a count of zero.
        /// </summary>
        public override void DefaultData()
        {
            try
            {
                dtRangeIndex = 0;
                dtFreqIndex = 1;
                extUse = true;
                extStyle = 2;
                insWinWidth = 180;
                shChnlName = shChnlSignal = true;
                cpFiles = new List<string>();
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                log.Error(ex.StackTrace);
                throw ex;
            }
        }

        public override bool LoadFrom(object obj)
        {
            try
            {
                // If the base rejects obj, false is returned before any channel field is touched.
                if (!base.LoadFrom(obj)) return false;
                ChnlData cdata = obj as ChnlData;
                dtRangeIndex = cdata.dtRangeIndex;
                dtFreqIndex = cdata.dtFreqIndex;
                extUse = cdata.extUse;
                extStyle = cdata.extStyle;
                shChnlName = cdata.shChnlName;
                shChnlSignal = cdata.shChnlSignal;
                // The list reference is shared, not copied, so later edits through either object
                // show in both until Load replaces the list.
                cpFiles = cdata.cpFiles;
                return true;
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                log.Error(ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// Layout: two Int32 indexes, extUse, extStyle, the two display flags, then the file count
        /// followed by each length-prefixed string, then the hdSets count followed by each entry's
        /// own data; cpFiles must not be null here.
        /// </summary>
        public override void Save(BinaryWriter bw)
        {
            try
            {
                bw.Write(this.dtRangeIndex);
                bw.Write(this.dtFreqIndex);
                bw.Write(this.extUse);
                bw.Write(this.extStyle);
                bw.Write(this.shChnlName);
                bw.Write(this.shChnlSignal);
                bw.Write(this.cpFiles.Count);
                for (int i = 0; i < cpFiles.Count; i++)
                {
                    bw.Write(cpFiles[i]);
                }
                bw.Write(hdSets.Length);
                for (int i = 0; i < hdSets.Length; i++)
                    hdSets[i].Save(bw);
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                log.Error(ex.StackTrace);
                throw ex;
            }
        }

        public override void Load(BinaryReader br)
        {
            try
            {
                this.dtRangeIndex = br.ReadInt32();
                this.dtFreqIndex = br.ReadInt32();
                this.extUse = br.ReadBoolean();
                this.extStyle = br.ReadInt32();
                this.shChnlName = br.ReadBoolean();
                this.shChnlSignal = br.ReadBoolean();

                int cpcount = br.ReadInt32();
                this.cpFiles = new List<string>();
                for (int i = 0; i < cpcount; i++)
                {
                    this.cpFiles.Add(br.ReadString());
                }

                // HdSets is a struct, so Resize adds default entries and Load fills each one in
                // place.
                Array.Resize(ref hdSets, br.ReadInt32());
                for (int i = 0; i < hdSets.Length; i++)
                    hdSets[i].Load(br);
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                log.Error(ex.StackTrace);
                throw ex;
            }
        }

        public override bool Print(Graphics g, bool vMode, int HEIGHT, Font ftItem, Font ftValue, Color clrItem, Color clrValue, ref float CurY)
        {
            #region	信息
            for (I = 0; I < 4; I++)
                switch (I)
                {
                    case 0://检测器
                        if (!Prt.StrLine(g, vMode, HEIGHT,
                            "<" + strs.Channel + ">", "", ftItem, ftValue, clrItem, clrValue, Prt.Indent, ref CurY)) return false;
                        break;
                    case 1:
                        if (!Prt.StrLine(g, vMode, HEIGHT,
                            strs.ExternCtrl + ":",
                            extUse ? (extStyle == 0 ? strs.StartOnly : extStyle == 1 ? strs.StartStart : strs.StartStop) : "×",
                            ftItem, ftValue, clrItem, clrValue, Prt.ItmVal, ref CurY)) return false;

                        break;
                    case 2:
                        string text = "";
                        // Entries are joined with no separator, so any separation comes from
                        // HdSets.ToString itself.
                        for (int iH = 0; iH < hdSets.Length; iH++)
                            text += hdSets[iH].ToString();
                        if (!Prt.StrLine(g, vMode, HEIGHT,
                            strs.Filter + ":", text,
                            ftItem, ftValue, clrItem, clrValue, Prt.ItmVal, ref CurY)) return false;
                        break;
                    case 3:
                        string cpText = "";
                        for (int c = 0; c < cpFiles.Count; c++)
                        {
                            // Each entry is split as "[index]:[path]": only the first character is
                            // parsed as the zero-based channel index, which is shown one-based,
                            // and the path starts at position 2. For "1:proc.cpf" this gives
                            // channel 2 and name "proc", printed as "{" + strs.Channel +
                            // "2:proc}".
                            int cindex = int.Parse(cpFiles[c].Substring(0, 1)) + 1;
                            string fname = Path.GetFileNameWithoutExtension(cpFiles[c].Substring(2));
                            // A blank path prints as strs.None instead of an empty name.
                            if (fname.Trim().Equals(String.Empty)) fname = strs.None;
                            cpText +=
                                "{" + strs.Channel + cindex + ":" + fname + "}";
                        }
                        if (!Prt.StrLine(g, vMode, HEIGHT,
                            strs.ChromProcFile + ":", cpText,
                            ftItem, ftValue, clrItem, clrValue, Prt.ItmVal, ref CurY)) return false;
                        break;
                }

            #endregion
            return true;
        }
        #endregion
    }
}
