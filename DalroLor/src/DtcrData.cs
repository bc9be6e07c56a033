/*
 * Holds the detector controller's settings on top of the CtrlData base: wavelengths, response
 * time, frequency, program wavelength rows, scan range and the flags that show or hide instrument
 * controls. DefaultData resets the settings, LoadFrom copies them from another DtcrData, Save and
 * Load write and read them in one fixed binary order, and Print writes a few of them as labelled
 * lines. The shCtrl flags both show controls and decide which optional fields enter the stream, so
 * a reader must carry the same flags as the writer or every later field is read from the wrong
 * offset.
 */
using System;
using System.Collections.Generic;
using System.IO;

using System.Reflection;
using HardCtrl;
using log4net;
using System.Drawing.Printing;
using System.Drawing;

namespace DalroLor
{
    /// <summary>
    /// 检测控制器数据
    /// </summary>
    public class DtcrData : CtrlData, IProgWave
    {
        /// <summary>
        /// 最小波长
        /// </summary>
        public const ushort minWave = 190;
        /// <summary>
        /// 最大波长
        /// </summary>
        public const ushort maxWave = 700;

        /// <summary>
        /// 仪器工作模式
        /// </summary>
        public byte dtcrMode;
        /// <summary>
        /// 频率
        /// </summary>
        public List<int> freqItems = new List<int>();
        /// <summary>
        /// 响应时间多选项
        /// </summary>
        public List<float> ristTimeItems = new List<float>();
        /// <summary>
        /// 频率
        /// </summary>
        public int freq;
        /// <summary>
        /// 灯类型
        /// </summary>
        public byte lampType;
        /// <summary>
        /// 程序波长（自带程序）
        /// </summary>
        public ProgWaveRow[] pwRows = new ProgWaveRow[0];
        /// <summary>
        /// 操作结束模式（自带程序）
        /// </summary>
        public byte opeEnd;
        /// <summary>
        /// 波长
        /// </summary>
        public ushort waveLength;
        /// <summary>
        /// 波长
        /// </summary>
        public ushort waveLength1;
        /// <summary>
        /// 响应时间
        /// </summary>
        public float ristTime;

        /// <summary>
        /// 扫描模式1：波长扫描起始波长
        /// </summary>
        public float scWaveStart;
        /// <summary>
        /// 扫描模式2：波长扫描结束波长
        /// </summary>
        public float scWaveEnd;
        /// <summary>
        /// 扫描模式4：波长扫描步进步长
        /// </summary>
        public float scWaveStep;
        /// <summary>
        /// 扫描模式5：扫描工作模式(0:正常扫描,1：结果均值)		
        /// </summary>
        public byte scScanMode;
        /// <summary>
        /// 仪器控制界面控件的显示与隐藏
        /// </summary>
        public bool shCtrlWaveLength1 = false;
        /// <summary>
        /// 仪器控制界面控件的显示与隐藏
        /// </summary>
        public bool shCtrlRistTime = false;
        /// <summary>
        /// 仪器控制界面控件的显示与隐藏
        /// </summary>
        public bool shCtrlProgram = false;
        /// <summary>
        /// 仪器控制界面控件的显示与隐藏
        /// </summary>
        public bool shCtrlBtnSpecial = false;
        /// <summary>
        /// 仪器控制界面控件的显示与隐藏
        /// </summary>
        public bool shCtrlBtnZero = false;
        /// <summary>
        /// 仪器控制界面控件的显示与隐藏
        /// </summary>
        public bool shCtrlFreq = false;
        /// <summary>
        /// 仪器控制界面控件的显示与隐藏
        /// </summary>
        public bool shCtrlLamp = false;
        /// <summary>
        /// 仪器控制界面控件的显示与隐藏
        /// </summary>
        public bool shCtrlViewWave = false;
        /// <summary>
        /// 仪器控制界面控件的显示与隐藏
        /// </summary>
        public bool shCtrlScan = false;
        /// <summary>
        /// 仪器控制界面控件的显示与隐藏
        /// </summary>
        public bool shCtrlScStepEdit = false;
        /// <summary>
        /// 自动关灯
        /// </summary>
        public bool isEndCloseLamp;
        /// <summary>
        /// 输出光
        /// </summary>
        public bool shWaveLength = true;
        /// <summary>
        /// 频率
        /// </summary>
        public bool shFreq = true;
        /// <summary>
        /// 仪器控制界面控件的显示与隐藏
        /// </summary>
        public bool shCtrlEndCloseLamp = false;

        /// <summary>
        /// Backing field for the DtcrMode property; nothing else in this class reads or writes it.
        /// </summary>
        private DtcrMode bm;
        public HardCtrl.DtcrMode DtcrMode { get { return bm; } set { bm = value; } }

        /// <summary>
        /// One logger per type, shared by all instances and used by every catch block below.
        /// </summary>
        private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Shared label strings used only by Print.
        /// </summary>
        private static DalroLorStrs strs = new DalroLorStrs();

        public DtcrData() : base()
        {
        }

        #region IProgWave

        public float pwTotalTime
        {
            get
            {
                return 0.0f;
            }
        }
        public float pwCurWave(float time)
        {
            return 0.0f;
        }
        #endregion

        public override void DefaultData()
        {
            try
            {
                base.DefaultData();
                // insWinWidth comes from the base class and is set after base.DefaultData so this
                // value wins over any base default.
                this.insWinWidth = 150;
                waveLength = 254;
                ristTime = 1.0f;
                freq = 20;
                // Shrinking to zero clears the program rows but keeps the array non-null, so Save
                // then writes a row count of 0.
                Array.Resize<ProgWaveRow>(ref pwRows, 0);
                shWaveLength = true;
                shFreq = true;
                dtcrMode = (byte)0;

                // Defaults give start 200, end minWave (190), step 1 and scan mode 0, which the
                // field comment calls normal scanning.
                scWaveStart = 200; scWaveEnd = minWave; scWaveStep = 1; scScanMode = 0;

                isEndCloseLamp = false;
            }
            catch (Exception ex)
            {
                // The message and stack trace are logged, then the exception is thrown again so
                // the caller still sees the failure.
                log.Error(ex.Message);
                log.Error(ex.StackTrace);
                throw ex;
            }
        }

        public override bool LoadFrom(object obj)
        {
            try
            {
                // The base copy must succeed first; if it reports false, no detector field is
                // changed and false is passed up.
                if (!base.LoadFrom(obj)) return false;
                DtcrData da = (obj as DtcrData);

                waveLength = da.waveLength;
                waveLength1 = da.waveLength1;
                ristTime = da.ristTime;
                // Only the list reference is assigned, here and for freqItems, so both objects
                // share one list afterwards and a change made through either shows in both.
                this.ristTimeItems = da.ristTimeItems;
                freq = da.freq;
                this.freqItems = da.freqItems;
                // Resize keeps existing rows and leaves new slots null, which the loop fills; with
                // 2 rows here and 3 in the source, rows 0 and 1 are reused and row 2 is created
                // before each loads from the source.
                Array.Resize<ProgWaveRow>(ref pwRows, da.pwRows.Length);
                for (int i = 0; i < pwRows.Length; i++)
                {
                    if (pwRows[i] == null) pwRows[i] = new ProgWaveRow();
                    pwRows[i].LoadFrom(da.pwRows[i]);
                }

                shWaveLength = da.shWaveLength;
                dtcrMode = da.dtcrMode;
                scWaveStart = da.scWaveStart; scWaveEnd = da.scWaveEnd; scWaveStep = da.scWaveStep;
                scScanMode = da.scScanMode;

                isEndCloseLamp = da.isEndCloseLamp;

                return true;
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                log.Error(ex.StackTrace);
                throw ex;
            }
        }

        public override void Save(BinaryWriter bw)
        {
            try
            {
                base.Save(bw);
                // Field order here is the file format; Load reads the same fields in the same
                // order and with the same types.
                bw.Write(waveLength);
                // The second wavelength (2 bytes) and the response time (4 bytes) are written only
                // when their control flags are on.
                if (shCtrlWaveLength1)
                    bw.Write(waveLength1);
                if (shCtrlRistTime)
                    bw.Write(ristTime);

                // The row count goes out as a 4-byte int before the rows so Load can size the
                // array before reading them.
                bw.Write(pwRows.Length);
                for (int i = 0; i < pwRows.Length; i++)
                    pwRows[i].Save(bw);

                bw.Write(shWaveLength);
                bw.Write(dtcrMode);
                if (shCtrlScan)
                {
                    // When scanning is shown this block adds 13 bytes (three floats and a byte),
                    // which shifts the offset of freq and isEndCloseLamp after it.
                    bw.Write(scWaveStart); bw.Write(scWaveEnd); bw.Write(scWaveStep); bw.Write(scScanMode);
                }

                bw.Write(freq);
                bw.Write(isEndCloseLamp);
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
                base.Load(br);
                // Each read matches a write in Save; the optional reads check the same flags,
                // which are set before Load runs, never from the stream.
                waveLength = br.ReadUInt16();
                if (shCtrlWaveLength1)
                    waveLength1 = br.ReadUInt16();
                if (shCtrlRistTime)
                    ristTime = br.ReadSingle();

                // The count read from the stream sets the array size; existing rows are reused and
                // null slots filled, as in LoadFrom.
                Array.Resize<ProgWaveRow>(ref pwRows, br.ReadInt32());
                for (int i = 0; i < pwRows.Length; i++)
                {
                    if (pwRows[i] == null) pwRows[i] = new ProgWaveRow();
                    pwRows[i].Load(br);
                }

                shWaveLength = br.ReadBoolean();
                dtcrMode = br.ReadByte();
                if (shCtrlScan)
                {
                    scWaveStart = br.ReadSingle(); scWaveEnd = br.ReadSingle(); scWaveStep = br.ReadSingle(); scScanMode = br.ReadByte();
                }
                // freq is read after the optional scan block, matching its place in Save.
                freq = br.ReadInt32();

                isEndCloseLamp = br.ReadBoolean();
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                log.Error(ex.StackTrace);
                throw ex;
            }
        }


        public override bool Print(System.Drawing.Graphics g, bool vMode, int HEIGHT, Font ftItem, Font ftValue, System.Drawing.Color clrItem, System.Drawing.Color clrValue, ref float CurY)
        {
            for (; I < 5; I++)
            {
                switch (I)
                {
                    case 0:
                        if (!Prt.StrLine(g, vMode, HEIGHT, "<" + strs.Detector + ">", "", ftItem, ftValue, clrItem, clrValue, 3, ref CurY)) return false;
                        break;
                    case 1:
                        if (!Prt.StrLine(g, vMode, HEIGHT, strs.WaveLength + ":", this.waveLength.ToString(), ftItem, ftValue, clrItem, clrValue, 0, ref CurY)) return false;
                        break;
                    case 2:
                        // With the flag off, step 2 prints nothing but still advances to step 3.
                        if (shCtrlWaveLength1)
                        {
                            if (!Prt.StrLine(g, vMode, HEIGHT, strs.WaveLength + ":", this.waveLength1.ToString(), ftItem, ftValue, clrItem, clrValue, 0, ref CurY)) return false;
                        }
                        break;
                    case 3:
                        if (!Prt.StrLine(g, vMode, HEIGHT, strs.RistTime + ":", this.ristTime.ToString(), ftItem, ftValue, clrItem, clrValue, 0, ref CurY)) return false;
                        break;
                    case 4:
                        if (!Prt.StrLine(g, vMode, HEIGHT, strs.Freq + ":", this.freq.ToString(), ftItem, ftValue, clrItem, clrValue, 0, ref CurY)) return false;
                        break;

                    default: break;
                }
            }
            return true;
        }
    }
}
