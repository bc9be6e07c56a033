/*
 * Builds outgoing command frames and parses incoming frames for several instruments that share one
 * serial framing. Each frame holds 16 bytes: host byte, device port byte, function byte, checksum,
 * then 12 data bytes, wrapped in DLE STX ... DLE ETX with any 0x10 doubled. Incoming bytes flow
 * through dataReceived, which unstuffs and gathers a frame across calls, checks it with checkS,
 * and hands it to resolve, which picks a device parser by the port byte and caches the matching
 * control. Detector, single/dual pump and column-oven frames carry little-endian 32-bit integers,
 * while valve, quaternary-pump and autosampler frames carry ASCII hex text. The autosampler parser
 * keeps state between frames: 32-bit depths arrive in two halves joined through first4Value, and
 * programStatus and idleCount track progress across status replies.
 */
using System;
using System.Text;
using System.Collections;
using log4net;
using System.Reflection;
using GeneralCtrls;
using HardCtrl;

namespace DalroLor
{
    /// <summary>
    /// 1180解析类
    /// </summary>
    public class Protocol1180 : Resolve
    {
        /// <summary>
        /// Autosampler system-menu flags. QueryASmplSystem sends them as the function byte, and
        /// ASmplResolve compares the reply's third byte against the same numbers (0x01..0x14). The
        /// numbering jumps from 15 to 17, so these flags line up with the reply codes 0x0F and 0x11
        /// tested there.
        /// </summary>
        public const byte Flag_Sys_Spec = 1;                                  //注射器规格
        public const byte Flag_Sys_VialSensorDepth1 = 2;                      //小瓶传感器深度(1)
        public const byte Flag_Sys_VialSensorDepth2 = 3;                      //小瓶传感器深度(2) 
        public const byte Flag_Sys_AirSegment = 4;                            //空气段
        public const byte Flag_Sys_LiquidWaitT = 5;                           //液体等待时间
        public const byte Flag_Sys_TransferSegment = 6;                       //转换段
        public const byte Flag_Sys_ExtraVolume = 7;                           //额外体积
        public const byte Flag_Sys_ImpulseLength = 8;                         //脉冲宽度
        public const byte Flag_Sys_SmplLoopVolume = 9;                        //进样环体积
        public const byte Flag_Sys_UseVialSensor = 10;                        //使用小瓶传感器
        public const byte Flag_Sys_SyringType = 11;                           //注射器类型
        public const byte Flag_Sys_IPIN1 = 12;                                //装样-进样针深度（1）
        public const byte Flag_Sys_IPIN2 = 13;                                //装样-进样针深度（2）
        public const byte Flag_Sys_IPAN1 = 14;                                //装样-空气针深度（1）
        public const byte Flag_Sys_IPAN2 = 15;                                //装样-空气针深度（2）
        public const byte Flag_Sys_WPIN1 = 17;                                //清洗-进样针深度（1）
        public const byte Flag_Sys_WPIN2 = 18;                                //清洗-进样针深度（2）
        public const byte Flag_Sys_WPAN1 = 19;                                //清洗-空气针深度（1）
        public const byte Flag_Sys_WPAN2 = 20;                                //清洗-空气针深度（2）

        /// <summary>
        /// Analysis-page flags 32..43 are 0x20..0x2B, the reply codes that ASmplResolve routes to
        /// ParseAnalyEvent through its 0x20..0x3F range check. Only SetASmplAnaly uses 32 and 33,
        /// for the two halves of the method number.
        /// </summary>
        public const byte Flag_Analy_No1 = 32;                                //方法号(1)
        public const byte Flag_Analy_No2 = 33;                                //方法号(2)
        public const byte Flag_Analy_SmplIN1 = 34;                            //进样-进样针深度（1）
        public const byte Flag_Analy_SmplIN2 = 35;                            //进样-进样针深度（2）
        public const byte Flag_Analy_SmplAN1 = 36;                            //进样-空气针深度（1）
        public const byte Flag_Analy_SmplAN2 = 37;                            //进样-空气针深度（2）
        public const byte Flag_Analy_SmplWaitT = 38;                          //进样等待时间
        public const byte Flag_Analy_SmplAnalyT = 39;                         //进样分析时间
        public const byte Flag_Analy_SmplVolumn = 40;                         //进样体积
        public const byte Flag_Analy_SmplSpeed = 41;                          //进样速度
        public const byte Flag_Analy_Wash = 42;                               //清洗
        public const byte Flag_Analy_WashSpeed = 43;                          //清洗速度

        /// <summary>
        /// Status flags 65..73 are 0x41..0x49, the C codes handled in ASmplResolve's "04" branch.
        /// The exception is 0x48, whose reply is parsed under "03" because QueryASmplSeqInjection
        /// requests it with an "03" string.
        /// </summary>
        public const byte Flag_Ope_CurrVial = 65;                             //当前瓶号
        public const byte Flag_Ope_CurrInjection = 66;                        //当前进样次数
        public const byte Flag_Ope_CurrWashCycle = 67;                        //当前清洗次数
        public const byte Flag_Ope_CurrAnalysisTime =68;                      //当前分析时间
        public const byte Flag_Ope_InjectionVolume = 69;                      //进样量
        public const byte Flag_Ope_AnalysisTime = 70;                         //总分析时间
        public const byte Flag_Ope_VialError = 71;                            //错误瓶号
        public const byte Flag_Ope_Injections = 72;                           //进样总次数
        public const byte Flag_Ope_ProgramStatus = 73;                        //程序运行状态 0=空闲 1=忙碌

        /// <summary>
        /// 250 is 0xFA. ASmplResolve treats a reply with this third byte as a status text, whatever
        /// its function code.
        /// </summary>
        public const byte Flag_Sample_Status = 250;                           //进样别序列状态 

        #region 比例阀参数标识
        /// <summary>
        /// QueryValvePercent sends 0x60..0x63 as the function byte, and ValveResolve reads the
        /// reply's third byte against them to choose which channel's percentage to update.
        /// </summary>
        public const byte Flag_Valve_A = 0x60;                                //A比例
        public const byte Flag_Valve_B = 0x61;                                //B比例
        public const byte Flag_Valve_C = 0x62;                                //C比例
        public const byte Flag_Valve_D = 0x63;                                //D比例
        #endregion
        #region 四元泵参数标识
        /// <summary>
        /// QPumpResolve compares the reply's third byte with 0x64..0x68. The quaternary pump
        /// queries send these same values as the function byte, so each reply reaches its matching
        /// branch.
        /// </summary>
        public const byte Flag_Pump_MinPress = 0x64;                          //泵的下限
        public const byte Flag_Pump_MaxPress = 0x65;                          //泵的上限
        public const byte Flag_Pump_Status = 0x66;                            //泵状态
        public const byte Flag_Pump_Press = 0x67;                             //泵压力
        public const byte Flag_Pump_Flow = 0x68;                              //泵体积
        public const byte Flag_Pump_Run = 0x69;                               //泵状态
        public const byte Flag_Pump_Stop = 0x6A;                              //泵状态        
        #endregion

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// True when the previous byte was a DLE, so the current byte is read as a control byte
        /// (STX, ETX or a doubled DLE). It lives in a field so that a DLE at the end of one Cmd
        /// packet still affects the first byte of the next.
        /// </summary>
        private bool is10 = false;
        /// <summary>
        /// Set when DLE ETX arrives after a start; the same loop pass consumes and clears it, after
        /// the ETX has been appended.
        /// </summary>
        private bool isEnd = false;
        /// <summary>
        /// Set by DLE STX and never cleared here. An ETX counts as a frame end only after at least
        /// one start has been seen.
        /// </summary>
        private bool isStart = false;
        /// <summary>
        /// Holds the unstuffed bytes of the frame being built. It persists across dataReceived
        /// calls so a frame can span several packets, and it is replaced with an empty array at
        /// each DLE STX and after each finished frame.
        /// </summary>
        private byte[] validBytes = new byte[0];

        //解析控件存储
        private Ctrl[] resoCtrls = new CtrlP[7];

        #region 进样器参数变量
        //系统参数变量
        private SystemEvent systemEvent = new SystemEvent();
        //方法参数变量
        private AnalyEvent analyEvent = new AnalyEvent();
        //程序状态
        private ProgramStatus programStatus = new ProgramStatus();
        //idle计数，IDLE状态为零的次数计数，超过3次则为0
        private int idleCount = -1;
        //注射器深度值组合
        private string first4Value = "";
        #endregion
        //设备端口
        private static byte P_Dtcr = 0x70;
        /// <summary>
        /// These port bytes match cases in resolve's switch: 0x70 maps to id 6, 0x01 to 5, 0xD0 to
        /// 0, 0xA0 to 4 and 0xC2 to 3. The command builders put them in the second byte of every
        /// outgoing frame.
        /// </summary>
        private static byte P_Therm = 0x01;
        private static byte P_Valve = 0xD0;
        private static byte P_AutoSmpl = 0xA0;
        private static byte P_QPump = 0xC2;

        #region 构造方法
        public Protocol1180()
        {

        }

        /// <summary>
        /// The base constructor receives the controls; resolve later searches them through ctrlPs.
        /// </summary>
        public Protocol1180(CtrlP[] ctrlPs)
            : base(ctrlPs)
        {

        }
        #endregion

        #region 部分函数

        /// <summary>
        /// 收到数据
        /// </summary>
        /// <param name="cmd">返回指令包</param>
        public override Boolean dataReceived(Cmd cmd)
        {
            // Unstuffs one packet byte by byte and dispatches every complete 16-byte frame it
            // finds. Because all parser state is kept in fields, one packet may hold several
            // frames or only part of one. It returns false only when an exception escapes the
            // loop, and in that case the partial frame state is left as it was.
            try
            {
                byte[] data = cmd.cmd;
                // Example: the bytes 10 02, then 16 data bytes in which a 0x10 is sent as 10 10,
                // then 10 03, produce exactly one call to resolve with the 16 unstuffed bytes.
                for (int i = 0; i < data.Length; i++)
                {
                    byte temp = data[i];
                    //前一个是DLE
                    if (is10)
                    {
                        //开始字符
                        if (temp == Constant.STX)
                        {
                            // A DLE STX discards anything collected so far. The continue keeps STX
                            // out of validBytes, and the DLE that came before it was never kept
                            // either, because the frame is reset here.
                            isStart = true;                               //开始为true
                            validBytes = new byte[0];
                            continue;
                        }
                        //结束字符
                        else if (isStart && temp == Constant.ETX)
                        {
                            // The ETX itself is still appended below, together with the DLE
                            // already stored, so the trim after this loop pass removes exactly
                            // that trailing 10 03 pair.
                            isEnd = true;                                 //结束为true
                        }
                        //连续两个DLE则只为1个
                        else if (temp == Constant.DLE)
                        {
                            // The first DLE of a doubled pair was appended when it arrived.
                            // Dropping it here and appending the second one below leaves a single
                            // 0x10 in the data.
                            Array.Resize(ref validBytes, validBytes.Length - 1);
                        }
                        // is10 is cleared after any byte that follows a DLE. In the doubled case,
                        // it stays cleared so the following byte is treated as data.
                        is10 = false;
                    }
                    //是DLE
                    else if (temp == Constant.DLE) is10 = true;
                    //添加字符
                    Array.Resize(ref validBytes, validBytes.Length + 1);
                    // Every byte except STX is stored, including the single DLE that begins a
                    // control pair. Later steps then undo the stored DLE: the reset on STX, the
                    // shrink on a doubled DLE, or the two-byte trim on ETX.
                    validBytes[validBytes.Length - 1] = temp;

                    // A frame is accepted only when exactly 16 bytes remain after the trailing DLE
                    // ETX is removed and checkS passes. Anything else is logged with its hex and
                    // printable ASCII and then dropped.
                    if (isEnd)
                    {
                        isEnd = false;                                    //结束置为false
                        //去除最后两个字节
                        Array.Resize(ref validBytes, validBytes.Length - 2);
                        //一条解析语句为16个字节len
                        if (validBytes.Length == 16 && checkS(validBytes))
                        {
                            resolve(validBytes);
                        }
                        else
                            log.Error("无效数据，校验码不正确或有效长度不为16个字节(" + validBytes.Length + "字节)：10 02 " + Util.getBytesToX2Str(validBytes, true) + "10 03 <" + Encoding.ASCII.GetString(validBytes).Replace("\r\n", "").Replace("\r", "").Replace("\0", "") + ">");
                        // Clears the buffer whether the frame was accepted or not, so leftover
                        // bytes cannot join the next frame.
                        validBytes = new byte[0];
                    }
                }
                // True means the packet was scanned without an exception. It does not mean that
                // any frame was found or that any frame was valid.
                return true;
            }
            catch (Exception err)
            {
                // The whole packet is logged in hex so the failing bytes can be traced. is10,
                // isStart and validBytes keep whatever values they had when the exception was
                // thrown.
                log.Error(err.Message + " " + Util.getBytesToX2Str(cmd.cmd, true));
                log.Error(err.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// 解析
        /// </summary>
        /// <param name="validBytes"></param>
        private void resolve(byte[] validBytes)
        {
            // Collects the description from the device parser; it is only written to the debug
            // log.
            string returnMsg = "";
            int id = -1;
            try
            {
                byte bb = validBytes[0];
                // The second frame byte is the device port. It chooses both the parser and the
                // cached control slot.
                byte p = validBytes[1];

                // Maps the port byte to a slot in resoCtrls. Ports 0xC0 and 0xC1 both go to
                // PumpResolve, but they keep separate cache slots (1 and 2), so each one finds its
                // own control.
                switch (p)
                {
                    case 0xD0:                                              //比例阀
                        id = 0;
                        break;
                    case 0xC0:                                              //单泵(LC1 80)
                        id = 1;
                        break;
                    case 0xC1:                                              //双泵(LC1 85)
                        id = 2;
                        break;
                    case 0xC2:                                              // 四元泵(LC1 90)
                        id = 3;
                        break;
                    case 0xA0:                                              // 自动进样器(LC1 50)
                        id = 4;
                        break;
                    case 0x01:                                              // 柱温箱(LC1 30)
                        id = 5;
                        break;
                    case 0x70:
                        id = 6;
                        break;
                    default:
                        break;
                }
                //寻找Ctrl       
                if (resoCtrls[id] == null)
                {
                    // The search runs only while the slot is still null, which is on the first
                    // frame from this port, or every time if no control has matched yet. Once a
                    // control is found it stays cached for the life of this parser.
                    for (int i = 0; i < ctrlPs.Length; i++)
                    {
                        // A control matches only if it is in use, its hwc equals the frame's port
                        // byte, and its resolve field points to this parser instance. That way two
                        // parsers can handle the same port on different connections.
                        if (ctrlPs[i].IsInsUsing && ctrlPs[i].hwc == p && ctrlPs[i].resolve == this) //以查找则停止查找
                        {
                            resoCtrls[id] = ctrlPs[i];                         //存储寻找到的控件
                            break;
                        }
                    }
                }

                // Each device parser receives the slot id and reads its own control from
                // resoCtrls. When that control is missing or not in use, the parser returns a "not
                // present" message and does not parse.
                switch (id)
                {
                    case 0:
                        returnMsg = ValveResolve(id, validBytes);                         //比例阀
                        break;
                    case 1:
                        returnMsg = PumpResolve(id, validBytes);                        //单泵
                        break;
                    case 2:
                        returnMsg = PumpResolve(id, validBytes);                          //双泵
                        break;
                    case 3:
                        returnMsg = QPumpResolve(id, validBytes);                         //四元泵
                        break;
                    case 4:
                        returnMsg = ASmplResolve(id, validBytes);                         //进样器
                        break;
                    case 5:
                        returnMsg = ThermResolve(id, validBytes);                         //柱温箱
                        break;
                    case 6:
                        returnMsg = DtcrResolve(id, validBytes);                          //检测器
                        break;
                    default:
                        break;
                }

                if (resLog)
                    log.Debug("解析数据：[" + p.ToString("X2") + "][" + (resoCtrls[id] as CtrlP).com.Name + "]【解析】:10 02 " + Util.getBytesToX2Str(validBytes, true) + "10 03 " + returnMsg);
            }
            catch (Exception err)
            {
                log.Error(err.Message);
                log.Error(err.StackTrace);
            }
        }

        #endregion

        #region 打包校验解析
        /// <summary>
        /// 验证校验是否正确
        /// </summary>
        /// <param name="validBytes">16位验证</param>
        /// <returns></returns>
        private Boolean checkS(byte[] validBytes)
        {
            // The checksum is the byte-wise sum of all 16 bytes with the checksum byte counted as
            // zero, then inverted. Example: if the other 15 bytes sum to 0x2A mod 256, a valid
            // checksum byte is 0x2A XOR 0xFF = 0xD5.
            byte checkByte = validBytes[3];
            // The checksum slot is zeroed in the caller's array during the sum. It is restored
            // after the loop so resolve receives the frame exactly as it arrived.
            validBytes[3] = 0;                                                //需要先将有效值中校验字节改为0
            byte sum = 0;
            foreach (byte b in validBytes)
            {
                // The byte cast keeps the sum mod 256 on every step, which gives the same result
                // as summing in an int and keeping the low byte.
                sum = (byte)(sum + b);
            }
            validBytes[3] = checkByte;                                        //改回原来的
            byte bFirst = (byte)(sum ^ 0xff);
            return checkByte == bFirst;
        }
        #endregion

        #region 检测器控制器解析
        /// <summary>
        /// 检测器解析函数
        /// </summary>
        /// <param name="resolveMsg"></param>
        /// <returns></returns>
        public string DtcrResolve(int id, byte[] datas)
        {
            // The cast yields null when slot 6 holds a control of another type, and that case is
            // reported the same way as a missing detector.
            Detector1180 dtcr = resoCtrls[id] as Detector1180;
            if (dtcr == null || !dtcr.IsInsUsing) return "没有检测器";
            try
            {
                // Every frame is refused while channel 0 is not in use, including status notices,
                // because channel 0 holds the mAU values the acquisition branch reports.
                if (!dtcr.channels[0].IsInsUsing) return "通道未配置，不解析采集数据";
                byte funcCode = datas[2];
                switch (funcCode)
                {
                    // 0x80 status notice: only the wavelength is taken from it (low 10 bits of
                    // bytes 8..11), see GetDtcrStatus.
                    case 0x80:
                        DtcrStatus dtcrStatus = GetDtcrStatus(datas);
                        dtcr.ParseDtcrStatus(dtcrStatus);
                        return "状态通知:波长=" + dtcrStatus.wave;
                    // 0xA0 acquisition: the array comes back in the order [bytes 12..15, r from
                    // 4..7, s from 8..11]. The reference and sample values go to CommUtil.getUV
                    // only to build the log text.
                    case 0xA0:
                        float[] sampleData = GetDtcrSampleData(datas);
                        dtcr.ParseSampleData(sampleData);
                        return "数据采集:D=" + sampleData[0] + " r=" + sampleData[1] +
                            " s=" + sampleData[2] + " au=" + CommUtil.getUV(sampleData[1], sampleData[2]) + " 吸光度" + dtcr.channels[0].lst_mAu
                            + " 零点=" + dtcr.channels[0].zero_mAu + " 空白=" + dtcr.channels[0].blank_mAu;
                    // 0xA1 program blank: element 0 (bytes 12..15) is passed as the wavelength,
                    // and the absorbance is computed from r and s.
                    case 0xA1:
                        float[] progBlSd = GetDtcrProgBlank(datas);
                        dtcr.ParseProgBlank(progBlSd[0], CommUtil.getUV(progBlSd[1], progBlSd[2]));
                        return "空白程序:波长=" + progBlSd[0] + "r=" + progBlSd[1] + " s=" + progBlSd[2];
                    // 0xA2 scan blank returns only r and s, so only the computed absorbance is
                    // passed on.
                    case 0xA2:
                        float[] scanBlSd = GetDtcrScanBlank(datas);
                        dtcr.ParseScanWave(CommUtil.getUV(scanBlSd[0], scanBlSd[1]));
                        return "空白扫描:r=" + scanBlSd[0] + " s=" + scanBlSd[1];
                    default:
                        return "无法解析的操作：" + funcCode.ToString("X2");
                }
            }
            catch (Exception err)
            {
                log.Error(err.Message);
                log.Error(err.StackTrace);
                return err.Message + " " + CommUtil.getBytesToX2Str(datas, true);
            }
        }

        /// <summary>
        /// 设置检测器编程波长时间
        /// </summary>
        /// <param name="wave"></param>
        /// <param name="time"></param>
        /// <returns></returns>
        public byte[] SetDtcrProgWaveTime(float wave, float time)
        {
            // The payload is C,0,0,0, then time×60000 and the wavelength, each written as a 4-byte
            // little-endian integer. Example: time 1.5 gives 90000 = 0x15F90, sent as 90 5F 01 00.
            // Both values must format as whole numbers, because getDByString parses them with
            // Int32.Parse.
            byte C = 0x01;
            ArrayList A = this.getDByString((time * 60000).ToString());
            ArrayList B = this.getDByString(wave.ToString());
            ArrayList list = new ArrayList() { C, (byte)0x00, (byte)0x00, (byte)0x00 };
            list.AddRange(A);
            list.AddRange(B);
            return this.getSendBytes(P_Dtcr, 0x21, list);
        }

        /// <summary>
        /// 设置检测器波长
        /// </summary>
        /// <param name="wave"></param>
        /// <returns></returns>
        public byte[] SetDtcrWave(float wave)
        {
            // The wavelength is followed by two all-zero words, giving exactly 12 data bytes, so
            // getSendBytes adds no 0xFF padding.
            ArrayList A = this.getDByString(wave.ToString());
            ArrayList B = this.getDByString(null);
            ArrayList C = this.getDByString(null);
            ArrayList list = new ArrayList();
            list.AddRange(A);
            list.AddRange(B);
            list.AddRange(C);
            return this.getSendBytes(P_Dtcr, 0x22, list);
        }

        /// <summary>
        /// 设置检测器扫描波长
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public byte[] SetDtcrScanWave(float begin, float end, float step)
        {
            // The step is scaled by 100 before sending, for example 0.5 becomes 50. The step,
            // begin and end then fill the three 4-byte words in that order.
            ArrayList A = this.getDByString((step * 100).ToString());
            ArrayList B = this.getDByString(begin.ToString());
            ArrayList C = this.getDByString(end.ToString());
            ArrayList list = new ArrayList();
            list.AddRange(A);
            list.AddRange(B);
            list.AddRange(C);
            return this.getSendBytes(P_Dtcr, 0x23, list);
        }

        /// <summary>
        /// 查询供应商专用波长
        /// </summary>
        /// <returns></returns>
        public byte[] QueryDtcrSpecialWave()
        {
            // Sends function 0x24 with an all-zero payload; the request carries no data.
            ArrayList A = this.getDByString(null);
            ArrayList B = this.getDByString(null);
            ArrayList C = this.getDByString(null);
            ArrayList list = new ArrayList();
            list.AddRange(A);
            list.AddRange(B);
            list.AddRange(C);
            return this.getSendBytes(P_Dtcr, 0x24, list);
        }

        /// <summary>
        /// 设置检测器电源频率
        /// </summary>
        /// <param name="freq"></param>
        /// <returns></returns>
        public byte[] SetDtcrFreq(int freq)
        {
            // The frequency is sent as a plain integer in the first word, and the two remaining
            // words are zero.
            ArrayList A = this.getDByString(freq.ToString());
            ArrayList B = this.getDByString(null);
            ArrayList C = this.getDByString(null);
            ArrayList list = new ArrayList();
            list.AddRange(A);
            list.AddRange(B);
            list.AddRange(C);
            return this.getSendBytes(P_Dtcr, 0x25, list);
        }

        /// <summary>
        /// 设置检测器灯
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public byte[] SetDtcrLamp(byte cmd)
        {
            // The lamp command goes in the first data byte with three zero bytes after it,
            // followed by two zero words.
            ArrayList A = this.getDByString(null);
            ArrayList B = this.getDByString(null);
            ArrayList list = new ArrayList() { cmd, (byte)0x00, (byte)0x00, (byte)0x00 };
            list.AddRange(A);
            list.AddRange(B);
            return this.getSendBytes(P_Dtcr, 0x28, list);
        }

        /// <summary>
        /// 检测器状态控制
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public byte[] DtcrActivity(byte cmd)
        {
            // Translates a small index into the program code sent in the first data byte: 0→0x21,
            // 1→0x22, 2→0x24, 3→0x25, 4→0x26, and both 5 and 6→0x30. Any other index sends 0x00.
            byte programCode = (cmd == 0 ? (byte)0x21 : (cmd == 1 ? (byte)0x22 : (cmd == 2 ? (byte)0x24 : (cmd == 3 ? (byte)0x25 : (cmd == 4 ? (byte)0x26 : (cmd == 5 ? (byte)0x30 : (cmd == 6 ? (byte)0x30 : (byte)0x00)))))));

            byte A = programCode;
            byte B = 0x00;
            byte C = 0x00;
            byte D = 0x00;
            ArrayList d1 = this.getDByString(null);
            ArrayList d2 = this.getDByString(null);
            ArrayList list = new ArrayList() { A, B, C, D };
            list.AddRange(d1);
            list.AddRange(d2);

            return this.getSendBytes(P_Dtcr, 0x81, list);
        }

        /// <summary>
        /// 检测器启动波长扫描参数
        /// </summary>
        /// <returns></returns>
        public byte[] SetDtcrWaveScanRun()
        {
            // The same zero-filled list is appended twice. AddRange copies its elements, so the
            // payload is 0x21, three zeros, then eight zero bytes.
            ArrayList d1 = this.getDByString(null);
            ArrayList list = new ArrayList() { (byte)0x21, (byte)0x00, (byte)0x00, (byte)0x00 };
            list.AddRange(d1);
            list.AddRange(d1);
            return this.getSendBytes((byte)0x00, 0x81, list);
        }

        /// <summary>
        /// 解析状态数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private DtcrStatus GetDtcrStatus(byte[] data)
        {
            // Bytes 4..7 and 12..15 are copied out but not read. Only bytes 8..11 feed the result.
            byte[] h = new byte[] { data[4], data[5], data[6], data[7] };
            byte[] x = new byte[] { data[8], data[9], data[10], data[11] };
            byte[] r = new byte[] { data[12], data[13], data[14], data[15] };

            int waveI = getBytesToInt(x);
            // Only the low 10 bits count, so the result is always in 0..1023. Example: bytes FE 04
            // 00 00 give 0x04FE, and 0x04FE & 0x3FF = 0xFE = 254.
            int wave = waveI & 0x3FF;

            return new DtcrStatus
            {
                wave = wave
            };
        }

        /// <summary>
        /// 解析数据采集
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private float[] GetDtcrSampleData(byte[] data)
        {
            // The layout here differs from the status frame: r comes first (4..7), then s (8..11),
            // then the value returned first in the array (12..15).
            byte[] r = new byte[] { data[4], data[5], data[6], data[7] };
            byte[] s = new byte[] { data[8], data[9], data[10], data[11] };
            byte[] h = new byte[] { data[12], data[13], data[14], data[15] };
            float s_d = getBytesToInt(s);
            float r_d = getBytesToInt(r);

            return new float[] { getBytesToInt(h), r_d, s_d };
        }

        /// <summary>
        /// 自动零点/空白调节返回数据
        /// </summary>
        /// <param name="data">16字节数据</param>
        /// <returns>数组，按0号参数是波长，1号参数是r值，2号参数是s值</returns>
        private float[] GetDtcrProgBlank(byte[] data)
        {
            // Uses the same byte layout as acquisition data, but returns the third word first,
            // matching what the summary says about element 0.
            byte[] R = new byte[] { data[4], data[5], data[6], data[7] };
            byte[] S = new byte[] { data[8], data[9], data[10], data[11] };
            byte[] h = new byte[] { data[12], data[13], data[14], data[15] };
            float s = getBytesToInt(S);
            float r = getBytesToInt(R);
            float L_99 = getBytesToInt(h);
            return new float[] { L_99, r, s };
        }

        /// <summary>
        /// The third word is copied but left out of the result, so callers see only [r, s].
        /// </summary>
        private float[] GetDtcrScanBlank(byte[] data)
        {
            byte[] R = new byte[] { data[4], data[5], data[6], data[7] };
            byte[] S = new byte[] { data[8], data[9], data[10], data[11] };
            byte[] h = new byte[] { data[12], data[13], data[14], data[15] };
            float s = getBytesToInt(S);
            float r = getBytesToInt(R);
            return new float[] { r, s };
        }
        #endregion

        #region 泵控制器解析
        /// <summary>
        /// 双泵解析函数
        /// </summary>
        /// <param name="resolveMsg"></param>
        /// <returns></returns>
        public string PumpResolve(int id, byte[] datas)
        {
            // Serves both port 0xC0 and 0xC1 frames. The id passed in picks the cache slot, so
            // each pump uses its own control.
            Pump1180 pump = resoCtrls[id] as Pump1180;
            if (pump == null || !pump.IsInsUsing) return "没有泵";
            try
            {
                byte funcCode = datas[2];
                switch (funcCode)
                {
                    // Only the 0x80 status notice is decoded. Any other function code returns its
                    // hex value so it can be logged.
                    case 0x80:
                        PumpStatus pumpStatus = GetPumpStatus(datas);
                        pump.ParsePumpStatus(pumpStatus);
                        return "状态通知：压力=" + pumpStatus.press + " 流量=" + pumpStatus.flow + " 状态=" + pumpStatus.status;
                    default:
                        return "无法解析的操作:" + funcCode.ToString("X2");
                }
            }
            catch (Exception err)
            {
                log.Error(err.Message);
                log.Error(err.StackTrace);
                return err.Message + " " + CommUtil.getBytesToX2Str(datas, true);
            }
        }

        /// <summary>
        /// 设置压力流量下限
        /// </summary>
        /// <param name="flowLimit"></param>
        /// <returns></returns>
        public byte[] SetPumpPressLimitFlow(byte pumpHwc, byte B0, float minPressKpa/*下限*/, float maxPressKpa/*上限*/, float flow)
        {
            // Starts with the selector byte B0 and three zeros. B0 chooses whether the two data
            // words carry flow or the pressure limits.
            ArrayList list = new ArrayList() { B0, (byte)0x00, (byte)0x00, (byte)0x00 };
            switch (B0)
            {
                case 0x01:
                    // With B0 = 1 the flow is scaled by 1000 and rounded by the "0" format, for
                    // example 1.25 becomes 1250, and the second word is zero.
                    ArrayList l1 = this.getDByString((flow * 1000).ToString("0"));
                    ArrayList l2 = this.getDByString(null);
                    list.AddRange(l1);
                    list.AddRange(l2);
                    break;
                case 0x03:
                    // With B0 = 3 the lower and upper pressures are rounded to whole numbers and
                    // sent unscaled, lower first. Any other B0 throws before a frame is built.
                    ArrayList l3 = this.getDByString((minPressKpa).ToString("0"));
                    ArrayList l4 = this.getDByString((maxPressKpa).ToString("0"));

                    list.AddRange(l3);
                    list.AddRange(l4);
                    break;
                default:
                    throw new Exception("压力/流量设定 发送错误 B0=" + B0);
            }
            return this.getSendBytes(pumpHwc, 0x20, list);
        }

        /// <summary>
        /// 泵命令控制
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public byte[] PumpActivity(byte pumpHwc, byte cmd, params float[] p)
        {
            // Both data words default to zero, and b4 defaults to zero. Command codes other than
            // 0x03 and 0x30 are sent with no parameters.
            byte b4 = 0;
            ArrayList l5 = this.getDByString(null);
            ArrayList l6 = this.getDByString(null);
            switch (cmd)
            {
                // Command 0x03 needs exactly two parameters: p[0] scaled by 1000 and p[1] scaled
                // by 60000, each rounded. Example: p = {2, 0.5} sends 2000 and 30000.
                case 0x03:
                    if (p == null || p.Length != 2) throw new Exception("清洗命令错误，流量或时间为空");
                    l5 = this.getDByString((p[0] * 1000).ToString("0"));
                    l6 = this.getDByString((p[1] * 60000).ToString("0"));
                    break;
                // Command 0x30 needs exactly one parameter. It is rounded and placed in the second
                // header byte of the payload, not in a data word.
                case 0x30:
                    if (p == null || p.Length != 1) throw new Exception("中英文切换命令错误，不确定中文还是英文");
                    b4 = Convert.ToByte(p[0].ToString("0"), 10);
                    break;
            }
            ArrayList list = new ArrayList() { cmd, b4, (byte)0x00, (byte)0x00 };
            list.AddRange(l5);
            list.AddRange(l6);
            return this.getSendBytes(pumpHwc, 0x81, list);
        }

        /// <summary>
        /// 解析泵状态
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private PumpStatus GetPumpStatus(byte[] data)
        {
            // Bytes 5, 6 and 7 are not used for the result. Flow comes from 8..11 and pressure
            // from 12..15, both little-endian.
            byte status = data[4];
            byte A = data[5];
            byte B = data[6];
            byte[] v_a = new byte[] { data[8], data[9], data[10], data[11] };
            byte[] r = new byte[] { data[12], data[13], data[14], data[15] };
            // Both values are scaled down by 1000, so a raw 1500 becomes 1.5.
            return new PumpStatus
            {
                flow = getBytesToInt(v_a) / 1000f,
                press = getBytesToInt(r) / 1000f,
                status = status
            };
        }
        #endregion

        #region 自动柱温箱解析
        /// <summary>
        /// 柱温箱
        /// </summary>
        /// <param name="resolveMsg"></param>
        /// <returns></returns>
        public string ThermResolve(int id, byte[] datas)
        {
            // Like the other device parsers, it returns a message and parses nothing when slot 5
            // holds no in-use Thermostat1180.
            Thermostat1180 therm = resoCtrls[id] as Thermostat1180;
            if (therm == null || !therm.IsInsUsing) return "没有柱温箱";
            try
            {
                byte funcCode = datas[2];
                switch (funcCode)
                {
                    case 0x80:
                        ThermStatus thermStatus = GetThermStatus(datas);
                        therm.ParseThermStatus(thermStatus);
                        return "状态通知：柱温箱温度=" + thermStatus.temp;
                    default:
                        return "无法解析的操作:" + funcCode.ToString("X2");
                }
            }
            catch (Exception err)
            {
                log.Error(err.Message);
                log.Error(err.StackTrace);
                return err.Message + " " + CommUtil.getBytesToX2Str(datas, true);
            }
        }

        /// <summary>
        /// 设置柱温温度
        /// </summary>
        /// <param name="temp"></param>
        /// <returns></returns>
        public byte[] SetThermTemp(float temp)
        {
            //A再生时间（s）、B温度、C是否有效
            ArrayList B1 = this.getDByString("1");
            // The temperature is scaled by 1000 and its text must be a whole number for
            // Int32.Parse. Example: 35.5 gives "35500". The first word is fixed at 1 and the third
            // at 0.
            ArrayList B2 = this.getDByString((temp * 1000).ToString());
            ArrayList B3 = this.getDByString("0");
            ArrayList list = new ArrayList();
            list.AddRange(B1);
            list.AddRange(B2);
            list.AddRange(B3);
            return this.getSendBytes(P_Therm, 0x20, list);
        }

        public byte[] ThermActivity(byte cmd, params byte[] p)
        {
            // As in PumpActivity, only command 0x30 takes a parameter, and it goes in the second
            // payload byte. Its decimal text is parsed back, so the byte value is unchanged.
            byte b4 = 0;
            switch (cmd)
            {
                case 0x30:
                    if (p == null || p.Length != 1) throw new Exception("中英文切换命令错误，不确定中文还是英文");
                    b4 = Convert.ToByte(p[0].ToString("0"), 10);
                    break;
            }
            ArrayList d5 = this.getDByString(null);
            ArrayList d6 = this.getDByString(null);
            ArrayList list = new ArrayList() { cmd, b4, (byte)0x00, (byte)0x00 };
            list.AddRange(d5);
            list.AddRange(d6);

            return this.getSendBytes(P_Therm, 0x81, list);
        }

        /// <summary>
        /// 获取柱温箱状态
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ThermStatus GetThermStatus(byte[] data)
        {
            // Byte 4 holds the status. Time (8..11) and temperature (12..15) are little-endian and
            // scaled down by 1000, so 35500 reads as 35.5.
            byte status = data[4];
            byte[] time = { data[8], data[9], data[10], data[11] };
            byte[] temp = { data[12], data[13], data[14], data[15] };

            return new ThermStatus
            {
                status = status,
                time = getBytesToInt(time) / 1000f,
                temp = getBytesToInt(temp) / 1000f
            };
        }
        #endregion

        #region 比例阀解析
        /// <summary>
        /// 比例阀解析函数
        /// </summary>
        public string ValveResolve(int id, byte[] datas)
        {
            // Valve replies are ASCII text in bytes 4..15, not binary words. The fourth header
            // byte (the checksum) is copied into D but not used.
            Valve1180 valve = resoCtrls[id] as Valve1180;
            if (valve == null || !valve.IsInsUsing) return "没有比例阀";
            try
            {
                String confirmMsg = "";
                String returnMsg = "";
                //截取18为报文中的20-16位置
                byte[] data = new byte[datas.Length - 4];
                // The 12 data bytes become a 12-character ASCII string. Its first two characters
                // are the function code and the next two are the length.
                Array.Copy(datas, 4, data, 0, datas.Length - 4);

                byte A = datas[0];
                byte B = datas[1];
                byte C = datas[2];
                byte D = datas[3];
                confirmMsg = Encoding.ASCII.GetString(data);


                // Only replies whose text starts with "04" are decoded. Any other prefix is
                // returned untouched in the message.
                string funcCode = confirmMsg.Substring(0, 2);

                //信息长度
                if (funcCode.Equals("04"))
                {
                    // The text length holds 4×length/2 hex characters. Length "02" gives 4
                    // characters, for example "0258" in "04020258...". The code is then read from
                    // the two characters right after those four.
                    string length = confirmMsg.Substring(2, 2);
                    //信息内容
                    string msg = confirmMsg.Substring(4, 4 * int.Parse(length) / 2);
                    //确认码
                    string code = confirmMsg.Substring(8, 2);

                    if (C == 0x60)
                    {
                        // The value is in tenths of a percent. Example: "0258" = 600 gives 60.0.
                        // The third header byte, echoed from QueryValvePercent's function byte,
                        // picks channel 0..3.
                        float per = resolveByteStrToInt(16, msg, "四元梯度a", ref returnMsg) / 10f;
                        valve.ParsePercent(0, per);
                    }
                    else if (C == 0x61)
                    {
                        float per = resolveByteStrToInt(16, msg, "四元梯度b", ref returnMsg) / 10f;
                        valve.ParsePercent(1, per);
                    }
                    else if (C == 0x62)
                    {
                        float per = resolveByteStrToInt(16, msg, "四元梯度c", ref returnMsg) / 10f;
                        valve.ParsePercent(2, per);
                    }
                    else if (C == 0x63)
                    {
                        float per = resolveByteStrToInt(16, msg, "四元梯度d", ref returnMsg) / 10f;
                        valve.ParsePercent(3, per);
                    }
                    else
                        returnMsg = "无法解析的操作：" + confirmMsg;
                }
                else
                    returnMsg = "无法解析的操作：" + confirmMsg;
                // The raw ASCII text is wrapped in angle brackets, then followed by the decoded
                // description, for the debug log.
                return "<" + confirmMsg + ">" + returnMsg;
            }
            catch (Exception err)
            {
                log.Error(err.Message);
                log.Error(err.StackTrace);
                return err.Message + " " + CommUtil.getBytesToX2Str(datas, true);
            }
        }

        /// <summary>
        ///     设置比例阀A百分比
        /// </summary>
        /// <param name="abcd">byte 0代表A 1代表B 2代表C 3代表D</param>
        /// <param name="percent">float 0-100 精确到小数点后一位 如：60.0% 60.2% 不能有小数点 最后为 600 602</param>
        public byte[] SetValvePercent(byte abcd, int percent)
        {
            // The percentage is sent as four hex digits. Example: 600 (60.0%) gives "258", padded
            // to "0258", so channel A sends "0600DB0258". Values above 0xFFFF would exceed four
            // digits.
            string hexPercent = percent.ToString("X2").PadLeft(4, '0');
            string conStr = "";
            switch (abcd)
            {
                // The channels differ only in one hex pair after "0600" (DB, DC, DD, DE). An index
                // above 3 leaves the text empty, so only the header and 0xFF padding are sent.
                case 0: 
                    conStr = "0600DB" + hexPercent;
                    break;
                case 1:
                    conStr = "0600DC" + hexPercent;
                    break;
                case 2:
                    conStr = "0600DD" + hexPercent;
                    break;
                case 3:
                    conStr = "0600DE" + hexPercent;
                    break;
                default:
                    break;
            }
            ArrayList list = new ArrayList();
            list.AddRange(Encoding.ASCII.GetBytes(conStr));
            return this.getSendBytes(P_Valve, 0, list);
        }

        /// <summary>
        ///     更新比例阀百分比
        /// </summary>
        public byte[] SetValveUpdate()
        {
            //更新输出，使比例阀输出渐变到设定值
            ArrayList list = new ArrayList();
            // This fixed text goes to the valve port. SetQPumpFlowUpdate sends the same text to
            // the pump port instead.
            list.AddRange(Encoding.ASCII.GetBytes("0601300001"));
            return this.getSendBytes(P_Valve, 0, list);
        }


        /// <summary>
        ///     查询比例阀A的百分比
        /// </summary>
        /// <param name="abcd">0代表A 1代表B 2代表C 3代表D</param>
        /// <returns></returns>
        public byte[] QueryValvePercent(byte abcd)
        {
            // Unlike the setter, this sends the channel's flag 0x60..0x63 as the function byte.
            // ValveResolve reads that value back from the reply's third byte to know which channel
            // the reply belongs to.
            string conStr = "";
            byte hwc = 0x0;
            switch (abcd)
            {
                case 0:
                    conStr = "0400750001";
                    hwc = 0x60;
                    break;
                case 1:
                    conStr = "0400760001";
                    hwc = 0x61;
                    break;
                case 2:
                    conStr = "0400770001";
                    hwc = 0x62;
                    break;
                case 3:
                    conStr = "0400780001";
                    hwc = 0x63;
                    break;
                default:
                    break;
            }
            ArrayList list = new ArrayList();
            list.AddRange(Encoding.ASCII.GetBytes(conStr));
            return this.getSendBytes(P_Valve, hwc, list);
        }
        #endregion

        #region 自动进样器解析
        /// <summary>
        /// 自动进样器解析函数
        /// </summary>
        public string ASmplResolve(int id, byte[] datas)
        {
            // Reply bytes 4..15 are ASCII text, as for the valve. The third header byte C names
            // the value: it echoes the flag used by the query.
            AutoSampler1180 asmpl = resoCtrls[id] as AutoSampler1180;
            if (asmpl == null || !asmpl.IsInsUsing) return "没有进样器";
            try
            {
                String confirmMsg = "";
                String returnMsg = "";
                //截取18为报文中的20-16位置
                byte[] data = new byte[datas.Length - 4];
                Array.Copy(datas, 4, data, 0, datas.Length - 4);

                byte A = datas[0];
                byte B = datas[1];
                byte C = datas[2];
                byte D = datas[3];
                confirmMsg = Encoding.ASCII.GetString(data);


                string funcCode = confirmMsg.Substring(0, 2);
                // The default message stays in place unless a branch below matches C and
                // overwrites it. The 0xFA check and the function-code branches run one after
                // another, not as alternatives.
                returnMsg = "无法解析的操作 FuncCode=" + funcCode + " C=" + C;
                if (C==0xFA)
                {
                    // The whole 12-character text is stored as the status before being passed on,
                    // including any characters after the value.
                    programStatus.status = confirmMsg;
                    asmpl.ParseProgramStatus(programStatus);
                    returnMsg = "状态：" + confirmMsg;
                }
                //信息长度
                if (funcCode.Equals("03"))
                {
                    // "03" replies carry the menu values requested by QueryASmplSystem,
                    // QueryASmplAnaly, QueryASmplSyringSpe and QueryASmplSeqInjection. Each is
                    // decoded by its C code.
                    string length = confirmMsg.Substring(2, 2);
                    //信息内容
                    string msg = confirmMsg.Substring(4, 4 * int.Parse(length) / 2);
                    // The syringe size is read as tenths. Example: "0064" = 100 gives 10, which
                    // matches SetASmplSyringSpec multiplying by 10. The integer division drops any
                    // remainder.
                    if (C == 0x01)
                    {
                        int spec = resolveByteStrToInt(16, msg, "注射器规格", ref returnMsg);
                        asmpl.ParseSyringSpec(spec / 10);
                    }
                    else if (C == 0x02)
                    {
                        // The first half of a 32-bit depth is only stored and echoed, because
                        // resolveByteStrToInt with 0 parses nothing and returns -1. The value is
                        // used when the matching second half arrives.
                        first4Value = msg;
                        resolveByteStrToInt(0, msg, "小瓶传感器深度1", ref returnMsg);
                    }
                    else if (C == 0x03)
                    {
                        // The second half is put in front, so it forms the high 16 bits. Example:
                        // first "9D55", then second "0000" gives "00009D55" = 40277 steps, and
                        // ConvertStepsToMM turns that into 10 mm. Each first half must be queried
                        // right before its own second half, because all pairs share first4Value.
                        msg += first4Value;
                        int d = resolveByteStrToInt(32, msg, "小瓶传感器深度2", ref returnMsg);
                        systemEvent.vialSensorDepth = this.ConvertStepsToMM(d);
                    }
                    else if (C == 0x04)
                    {
                        int airSegment = resolveByteStrToInt(16, msg, "空气段", ref returnMsg);
                        // Tenths again: a raw 25 gives 2.5. Transfer segment, extra volume and the
                        // sample wait, analysis time and volume use the same /10 scale.
                        systemEvent.airSegment = airSegment / 10f;
                    }
                    else if (C == 0x05)
                    {
                        int liquidWaitTime = resolveByteStrToInt(16, msg, "液体等待时间", ref returnMsg);
                        systemEvent.liquidWaitTime = liquidWaitTime;
                    }
                    else if (C == 0x06)
                    {  
                        int delayTime = resolveByteStrToInt(16, msg, "转换段", ref returnMsg);
                        systemEvent.transferSegment = delayTime / 10f;
                    }
                    else if (C == 0x07)
                    {
                        int volume = resolveByteStrToInt(16, msg, "额外体积", ref returnMsg);
                        systemEvent.extraVolume = volume / 10f;
                    }
                    else if (C == 0x08)
                    {
                        int pulseLength = resolveByteStrToInt(16, msg, "脉冲宽度", ref returnMsg);
                        // Unlike the neighbouring fields, this uses integer division, so a raw 25
                        // gives 2 and not 2.5.
                        systemEvent.impulseLength = pulseLength / 10;
                    }
                    else if (C == 0x09)
                    {
                        int loopVolume = resolveByteStrToInt(16, msg, "进样环体积", ref returnMsg);
                        systemEvent.sampleLoopVolume = loopVolume;
                    }
                    else if (C == 0x0A)
                    {
                        // Any non-zero raw value counts as true. SetASmplSystem sends only 0 or 1.
                        bool useVialSensor = resolveByteStrToInt(16, msg, "使用小瓶传感器", ref returnMsg) == 0 ? false : true;
                        systemEvent.useVialSensor = useVialSensor;
                    }
                    else if (C == 0x0B)
                    {
                        // The device counts syringe types from 1, while systemEvent holds them
                        // from 0. SetASmplSystem adds the 1 back when writing.
                        int syringType = resolveByteStrToInt(16, msg, "注射器规格", ref returnMsg) - 1;
                        systemEvent.syringType = syringType;
                    }
                    else if (C == 0x0C)
                    {
                        first4Value = msg;
                        resolveByteStrToInt(0, msg, "IP进样针深度(1)", ref returnMsg);
                    }
                    else if (C == 0x0D)
                    {
                        msg += first4Value;
                        int d = resolveByteStrToInt(32, msg, "IP进样针深度(2)", ref returnMsg);
                        systemEvent.ipIN = this.ConvertStepsToMM(d);
                    }
                    else if (C == 0x0E)
                    {
                        first4Value = msg;
                        resolveByteStrToInt(0, msg, "IP空气针深度(1)", ref returnMsg);
                    }
                    else if (C == 0x0F)
                    {
                        msg += first4Value;
                        int d = resolveByteStrToInt(32, msg, "IP空气针深度(2)", ref returnMsg);
                        systemEvent.ipAN = this.ConvertStepsToMM(d);
                    }
                    else if (C == 0x11)
                    {
                        first4Value = msg;
                        resolveByteStrToInt(0, msg, "WP进样针深度(1)", ref returnMsg);
                    }
                    else if (C == 0x12)
                    {
                        msg += first4Value;
                        int d = resolveByteStrToInt(32, msg, "WP进样针深度(2)", ref returnMsg);
                        systemEvent.wpIN = this.ConvertStepsToMM(d);
                    }
                    else if (C == 0x13)
                    {
                        first4Value = msg;
                        resolveByteStrToInt(0, msg, "WP空气针深度(1)", ref returnMsg);
                    }
                    else if (C == 0x14)
                    {
                        msg += first4Value;
                        int d = resolveByteStrToInt(32, msg, "WP空气针深度(2)", ref returnMsg);
                        systemEvent.wpAN = this.ConvertStepsToMM(d);
                    }
                    else if (C == 0x22)
                    {
                        first4Value = msg;
                        resolveByteStrToInt(0, msg, "进样针深度(1)", ref returnMsg);
                    }
                    else if (C == 0x23)
                    {
                        msg += first4Value;
                        int d = resolveByteStrToInt(32, msg, "进样针深度(2)", ref returnMsg);
                        analyEvent.smplIN = this.ConvertStepsToMM(d);
                    }
                    else if (C == 0x24)
                    {
                        first4Value = msg;
                        resolveByteStrToInt(0, msg, "空气针深度(1)", ref returnMsg);
                    }
                    else if (C == 0x25)
                    {
                        msg += first4Value;
                        int d = resolveByteStrToInt(32, msg, "空气针深度(2)", ref returnMsg);
                        analyEvent.smplAN = this.ConvertStepsToMM(d);
                    }
                    else if (C == 0x26)
                    {
                        int p3 = resolveByteStrToInt(16, msg, "进样等待时间", ref returnMsg);
                        analyEvent.smplWaitTime = p3 / 10f;
                    }
                    else if (C == 0x27)
                    {
                        int p4 = resolveByteStrToInt(16, msg, "进样分析时间", ref returnMsg);
                        analyEvent.smplAnalyTime = p4 / 10f;
                    }
                    else if (C == 0x28)
                    {
                        int p5 = resolveByteStrToInt(16, msg, "进样体积", ref returnMsg);
                        analyEvent.smplVolume = p5 / 10f;
                    }
                    else if (C == 0x29)
                    {
                        int p6 = resolveByteStrToInt(16, msg, "进样速度", ref returnMsg);
                        // The raw speed is converted with ConvertDataToSpeed. Example: 1676 × 50 /
                        // 8380 = 10.
                        analyEvent.smplSpeed = this.ConvertDataToSpeed(p6);
                    }
                    else if (C == 0x2A)
                    {
                        returnMsg = "<" + confirmMsg + ">是否洗针:" + msg;
                        // The four hex digits are four separate wash switches, each read on its
                        // own. Example: "1010" gives washAfterWP 1, washBeforeWP 0, washAfterIP 1,
                        // washBeforeIP 0. SetASmplAnaly writes them as the decimal digits of its
                        // value.
                        int p3 = System.Convert.ToInt32(msg[0].ToString(), 16);
                        int p4 = System.Convert.ToInt32(msg[1].ToString(), 16);
                        int p5 = System.Convert.ToInt32(msg[2].ToString(), 16);
                        int p6 = System.Convert.ToInt32(msg[3].ToString(), 16);

                        analyEvent.washAfterWP = p3;
                        analyEvent.washBeforeWP = p4;
                        analyEvent.washAfterIP = p5;
                        analyEvent.washBeforeIP = p6;
                    }
                    else if (C == 0x2B)
                    {
                        int p7 = resolveByteStrToInt(16, msg, "清洗速度", ref returnMsg);
                        analyEvent.washSpeed = this.ConvertDataToSpeed(p7);
                    }
                    else if (C == 0x48)
                    {
                        int length2 = resolveByteStrToInt(16, msg, "进样总次数", ref returnMsg);
                        // The total injections per row arrive under "03" because
                        // QueryASmplSeqInjection asks for them with an "03" request. The status
                        // branches below compare the current injection with this total.
                        programStatus.injections = length2;
                    }
                }
                else if (funcCode.Equals("04"))
                {
                    // "04" replies are the status-page values requested by QueryASmplProgamStatus,
                    // whose flags 0x41..0x49 come back as C.
                    string length = confirmMsg.Substring(2, 2);
                    //信息内容
                    string msg = confirmMsg.Substring(4, 4 * int.Parse(length) / 2);
                    if (C == 0x49)
                    {
                        int currentStatus = resolveByteStrToInt(16, msg, "当前状态", ref returnMsg);
                        log.Debug("解析到状态=[" + currentStatus + "]" + (currentStatus==0?"空闲":"忙碌"));
                        // The comparison reads the previous reply's status, because the new value
                        // is stored only after this block. Trace: a busy reply, then idle replies,
                        // drives idleCount through 1, 2, 3, and the fourth idle reply pushes it to
                        // 4, which is reset to -1.
                        if (programStatus.currentStatus != currentStatus && currentStatus == 0)
                        {
                            log.Debug("状态由BUSY变为IDLE");
                            idleCount = 0;
                        }
                        if (idleCount>-1)
                        {
                            idleCount++;
                            log.Debug("状态为IDLE" + idleCount + "次");
                        }

                        if (idleCount > 3)
                        {
                            log.Debug("状态处于IDLE次数大于3次，计数归零");
                            idleCount = -1;
                        }
                        programStatus.currentStatus = currentStatus;
                    }
                    else if (C == 0x41)
                    {
                        int currentVial = resolveByteStrToInt(16, msg, "当前瓶号", ref returnMsg);
                        programStatus.currentVial = currentVial;
                    }
                    else if (C == 0x42)
                    {
                        int currentInjection = resolveByteStrToInt(16, msg, "当前进样次数", ref returnMsg);
                        // A new injection is signalled only when the count rises by exactly one
                        // from a positive value. A change from 2 to 3 triggers it, while 0 to 1 or
                        // 2 to 4 does not. The stored count is updated afterwards either way.
                        if (programStatus.currentInjection + 1 == currentInjection && programStatus.currentInjection > 0)
                        {
                            log.Debug("解析到当前进样次数：" + currentInjection + "，原进样次数：" + programStatus.currentInjection + "，表明下一针进样开始");
                            asmpl.ParseNextInject();
                        }
                        programStatus.currentInjection = currentInjection;
                    }
                    else if (C == 0x43)
                    {
                        int washCycle = resolveByteStrToInt(16, msg, "当前清洗次数", ref returnMsg);
                        programStatus.washCycle = washCycle;
                    }
                    else if (C == 0x44)
                    {
                        int analysisT = resolveByteStrToInt(16, msg, "当前分析时间", ref returnMsg);
                        // A row ends when the current injection has reached the total and the
                        // analysis time falls from a positive stored value to a raw 0. The stored
                        // value is in tenths, but the "> 0" test gives the same answer on either
                        // scale.
                        if (programStatus.currentInjection >= programStatus.injections && analysisT == 0 && programStatus.analysisT > 0)
                        {
                            log.Debug("当前进样针数为总进样数，分析时间>0变为0，表明该行进样结束");
                            asmpl.ParseNextInjectRow();
                        }
                        programStatus.analysisT = analysisT / 10f;
                    }
                    else if (C == 0x45)
                    {
                        int injectionVolume = resolveByteStrToInt(16, msg, "进样量", ref returnMsg);
                        programStatus.injectionVolume = injectionVolume / 10f;
                    }
                    else if (C == 0x46)
                    {
                        int analysisTotalT = resolveByteStrToInt(16, msg, "总分析时间", ref returnMsg);
                        programStatus.analysisTotalT = analysisTotalT / 10f;
                    }
                    else if (C == 0x47)
                    {
                        int vialError = resolveByteStrToInt(16, msg, "错误瓶号", ref returnMsg);
                        programStatus.vialError = vialError;
                    }
                }
                // Every autosampler reply with C in 0x02..0x1F pushes the whole systemEvent, and
                // 0x20..0x3F pushes the whole analyEvent. This includes first halves that changed
                // nothing, so unchanged fields are resent with their last values.
                if (C >= 0x02 && C < 0x20)
                    asmpl.ParseSystemEvent(systemEvent);
                else if (C >= 0x20 && C < 0x40)
                asmpl.ParseAnalyEvent(analyEvent);

                // Line breaks are stripped from the echoed text so the log entry stays on one
                // line.
                return "<" + confirmMsg.Replace("\r\n", "").Replace("\r", "") + ">" + returnMsg;
            }
            catch (Exception err)
            {
                log.Error(err.Message);
                log.Error(err.StackTrace);
                return err.Message + " " + CommUtil.getBytesToX2Str(datas, true);
            }
        }

        /// <summary>
        ///     进样器查询第一个位置注射器规格 1,4,5,10 对应  50,100,250,1000 
        /// </summary>
        /// <returns></returns>
        public byte[] QueryASmplSyringSpe()
        {
            // The function byte 0x01 comes back as C = 0x01, which ASmplResolve reads as the
            // syringe size.
            ArrayList list = new ArrayList();
            list.AddRange(Encoding.ASCII.GetBytes("03015F0001"));
            return this.getSendBytes(P_AutoSmpl, 0x01, list);
        }

        /// <summary>
        ///     进样器设置第一个位置注射器规格 1,4,5,10 对应  50,100,250,1000 
        /// </summary>
        /// <param name="i">1,4,5,10 对应  50,100,250,1000</param>
        public byte[] SetASmplSyringSpec(int spec/* 1,4,5,10 对应  50,100,250,1000 */)
        {
            // The size is sent as ten times its value in four hex digits. Example: 10 gives 100 =
            // "64", padded to "0064", so the text is "06015F0064".
            string specHex = (spec * 10).ToString("X2").PadLeft(4, '0');
            ArrayList list = new ArrayList();
            list.AddRange(Encoding.ASCII.GetBytes("06015F" + specHex));
            return this.getSendBytes(P_AutoSmpl, 00, list);
        }

        /// <summary>
        ///     查询系统菜单数据
        /// </summary>
        /// <value>
        ///     进样器设置查询第一个位置注射器规格的标识 
        /// </value>
        public byte[] QueryASmplSystem(byte flag)
        {
            // A flag outside the cases, such as Flag_Sys_Spec, leaves the text empty, so the frame
            // carries only the header and 0xFF padding.
            string conStr = "";
            switch (flag)
            {
                case Flag_Sys_VialSensorDepth1:
                    conStr = "0301850001";
                    break;
                case Flag_Sys_VialSensorDepth2:
                    conStr = "0301860001";
                    break;
                case Flag_Sys_AirSegment:
                    conStr = "0301870001";
                    break;
                case Flag_Sys_LiquidWaitT:
                    conStr = "0301880001";
                    break;
                case Flag_Sys_TransferSegment:
                    conStr = "0301890001";
                    break;
                case Flag_Sys_ExtraVolume:
                    conStr = "03018A0001";
                    break;
                case Flag_Sys_ImpulseLength:
                    conStr = "03018B0001";
                    break;
                case Flag_Sys_SmplLoopVolume:
                    conStr = "03018C0001";
                    break;
                case Flag_Sys_UseVialSensor:
                    conStr = "03018D0001";
                    break;
                case Flag_Sys_SyringType:
                    conStr = "03018E0001";
                    break;
                case Flag_Sys_IPIN1:
                    conStr = "0300F90001";
                    break;
                case Flag_Sys_IPIN2:
                    conStr = "0300FA0001";
                    break;
                case Flag_Sys_IPAN1:
                    conStr = "0300FB0001";
                    break;
                case Flag_Sys_IPAN2:
                    conStr = "0300FC0001";
                    break;
                case Flag_Sys_WPIN1:
                    conStr = "0301030001";
                    break;
                case Flag_Sys_WPIN2:
                    conStr = "0301040001";
                    break;
                case Flag_Sys_WPAN1:
                    conStr = "0301050001";
                    break;
                case Flag_Sys_WPAN2:
                    conStr = "0301060001";
                    break;
            }
            ArrayList list = new ArrayList();
            list.AddRange(Encoding.ASCII.GetBytes(conStr));
            // The flag is sent as the function byte so the reply echoes it as C. ASmplResolve uses
            // that value to choose the field.
            return this.getSendBytes(P_AutoSmpl, flag, list);
        }

        /// <summary>
        ///     进样器设置主菜单数据
        /// </summary>
        /// <param name="flag">进样器设置主菜单中第一个位置注射器规格的标识 如下:</param>
        /// <param name="value">赋的值</param>
        public byte[] SetASmplSystem(byte flag, float value)
        {
            string hexValue = "";
            string controlStr = "";
            switch (flag)
            {
                case Flag_Sys_VialSensorDepth1:
                    // Depths are sent as 32-bit step counts split into two 16-bit halves. The "1"
                    // flags send the low four hex digits and the "2" flags send the high four.
                    // Example: 10 mm gives 40277 steps = "00009D55", so "1" sends "9D55" and "2"
                    // sends "0000". Any fractional part of the depth is dropped before the
                    // conversion.
                    hexValue = ConvertMMToSteps((int)value).ToString("X2").PadLeft(8, '0');
                    controlStr = "060185" + hexValue.Substring(4, 4);
                    break;
                case Flag_Sys_VialSensorDepth2:
                    hexValue = ConvertMMToSteps((int)value).ToString("X2").PadLeft(8, '0');
                    controlStr = "060186" + hexValue.Substring(0, 4);
                    break;
                case Flag_Sys_AirSegment:
                    // Values in tenths are scaled by 10 and truncated. Example: 2.5 gives 25 =
                    // "19", padded to "0019". Values already in whole units are sent unscaled.
                    hexValue = ((int)(value * 10)).ToString("X2").PadLeft(4, '0');
                    controlStr = "060187" + hexValue;
                    break;
                case Flag_Sys_LiquidWaitT:
                    hexValue = ((int)(value)).ToString("X2").PadLeft(4, '0');
                    controlStr = "060188" + hexValue;
                    break;
                case Flag_Sys_TransferSegment:
                    hexValue = ((int)(value * 10)).ToString("X2").PadLeft(4, '0');
                    controlStr = "060189" + hexValue;
                    break;
                case Flag_Sys_ExtraVolume:
                    hexValue = ((int)(value * 10)).ToString("X2").PadLeft(4, '0');
                    controlStr = "06018A" + hexValue;
                    break;
                case Flag_Sys_ImpulseLength:
                    hexValue = ((int)(value * 10)).ToString("X2").PadLeft(4, '0');
                    controlStr = "06018B" + hexValue;
                    break;
                case Flag_Sys_SmplLoopVolume:
                    hexValue = ((int)(value)).ToString("X2").PadLeft(4, '0');
                    controlStr = "06018C" + hexValue;
                    break;
                case Flag_Sys_UseVialSensor:
                    // Only exactly 1 turns the sensor on. Any other value, including 2, sends
                    // "0000".
                    hexValue = value == 1 ? "0001" : "0000";
                    controlStr = "06018D" + hexValue;
                    break;
                case Flag_Sys_SyringType:
                    // Converts the 0-based type kept in systemEvent back to the device's 1-based
                    // number. Example: 0 is sent as "0001".
                    hexValue = ((int)(value + 1)).ToString("X2").PadLeft(4, '0');
                    controlStr = "06018E" + hexValue;
                    break;
                case Flag_Sys_IPIN1:
                    hexValue = ConvertMMToSteps((int)value).ToString("X2").PadLeft(8, '0');
                    controlStr = "0600F9" + hexValue.Substring(4, 4);
                    break;
                case Flag_Sys_IPIN2:
                    hexValue = ConvertMMToSteps((int)value).ToString("X2").PadLeft(8, '0');
                    controlStr = "0600FA" + hexValue.Substring(0, 4);
                    break;
                case Flag_Sys_IPAN1:
                    hexValue = ConvertMMToSteps((int)value).ToString("X2").PadLeft(8, '0');
                    controlStr = "0600FB" + hexValue.Substring(4, 4);
                    break;
                case Flag_Sys_IPAN2:
                    hexValue = ConvertMMToSteps((int)value).ToString("X2").PadLeft(8, '0');
                    controlStr = "0600FC" + hexValue.Substring(0, 4);
                    break;
                case Flag_Sys_WPIN1:
                    hexValue = ConvertMMToSteps((int)value).ToString("X2").PadLeft(8, '0');
                    controlStr = "060103" + hexValue.Substring(4, 4);
                    break;
                case Flag_Sys_WPIN2:
                    hexValue = ConvertMMToSteps((int)value).ToString("X2").PadLeft(8, '0');
                    controlStr = "060104" + hexValue.Substring(0, 4);
                    break;
                case Flag_Sys_WPAN1:
                    hexValue = ConvertMMToSteps((int)value).ToString("X2").PadLeft(8, '0');
                    controlStr = "060105" + hexValue.Substring(4, 4);
                    break;
                case Flag_Sys_WPAN2:
                    hexValue = ConvertMMToSteps((int)value).ToString("X2").PadLeft(8, '0');
                    controlStr = "060106" + hexValue.Substring(0, 4);
                    break;
            }
            ArrayList list = new ArrayList();
            list.AddRange(Encoding.ASCII.GetBytes(controlStr));
            // Setters send function byte 0, so their replies do not match any C-specific branch in
            // ASmplResolve.
            return this.getSendBytes(P_AutoSmpl, 0, list);
        }

        public byte[] LoadASmplAnalyNo(int no)
        {
            // The method number is written as given in four hex digits. The Flag_Analy_No pair in
            // SetASmplAnaly adds 1 first and splits the value across two codes.
            string conStr = "0601F6"+ no.ToString("X2").PadLeft(4, '0');
            ArrayList list = new ArrayList();
            list.AddRange(Encoding.ASCII.GetBytes(conStr));
            return this.getSendBytes(P_AutoSmpl, 0, list);
        }

        /// <summary>
        ///     查询分析数据
        /// </summary>
        /// <value>
        ///     查询数据标识第一个位置注射器规格渠道的标识 如下:
        /// </value>
        public byte[] QueryASmplAnaly(byte flag)
        {
            string conStr = "";
            switch (flag)
            {
                case Flag_Analy_SmplIN1:
                    conStr = "0301690001";
                    break;
                case Flag_Analy_SmplIN2:
                    conStr = "03016A0001";
                    break;
                case Flag_Analy_SmplAN1:
                    conStr = "03016B0001";
                    break;
                case Flag_Analy_SmplAN2:
                    conStr = "03016C0001";
                    break;
                case Flag_Analy_SmplWaitT:
                    conStr = "03016D0001";
                    break;
                case Flag_Analy_SmplVolumn:
                    conStr = "03016E0001";
                    break;
                case Flag_Analy_SmplAnalyT:
                    conStr = "03016F0001";
                    break;
                case Flag_Analy_Wash:
                    conStr = "0301710001";
                    break;
                case Flag_Analy_SmplSpeed:
                    conStr = "0301720001";
                    break;
                case Flag_Analy_WashSpeed:
                    conStr = "0301730001";
                    break;
            }
            ArrayList list = new ArrayList();
            list.AddRange(Encoding.ASCII.GetBytes(conStr));
            // As in QueryASmplSystem, the flag is echoed back as C and routes the reply to its
            // analysis field. Flags outside the switch send an empty text.
            return this.getSendBytes(P_AutoSmpl, flag, list);
        }

        /// <summary>
        ///     进样器设置分析页面数据
        /// </summary>
        /// <param name="flag">设置的位置（值）的标识</param>
        /// <param name="value">赋的值</param>
        public byte[] SetASmplAnaly(byte flag, float value)
        {
            string hexValue = "";
            string controlStr = "";
            switch (flag)
            {
                //方法号
                case Flag_Analy_No1:
                    // The method number is increased by 1 and split like the depths: No1 sends the
                    // low four hex digits and No2 the high four. Example: 0 gives "00000001", so
                    // No1 sends "0001" and No2 sends "0000".
                    hexValue = ((int)value + 1).ToString("X2").PadLeft(8, '0');

                    controlStr = "060167" + hexValue.Substring(4,4);
                    break;
                case Flag_Analy_No2:
                    hexValue = ((int)value + 1).ToString("X2").PadLeft(8, '0');

                    controlStr = "060168" + hexValue.Substring(0, 4);
                    break;

                //进样器进样深度值赋值 float to byte 特殊处理                       
                case Flag_Analy_SmplIN1:
                    // The needle depths use the same millimetre-to-step conversion and the same
                    // low/high split as the system-menu depths.
                    hexValue = ConvertMMToSteps((int)value).ToString("X2").PadLeft(8, '0');
                    controlStr = "060169" + hexValue.Substring(4, 4);
                    break;
                case Flag_Analy_SmplIN2:
                    hexValue = ConvertMMToSteps((int)value).ToString("X2").PadLeft(8, '0');
                    controlStr = "06016A" + hexValue.Substring(0, 4);
                    break;
                case Flag_Analy_SmplAN1:
                    hexValue = ConvertMMToSteps((int)value).ToString("X2").PadLeft(8, '0');
                    controlStr = "06016B" + hexValue.Substring(4, 4);
                    break;
                case Flag_Analy_SmplAN2:
                    hexValue = ConvertMMToSteps((int)value).ToString("X2").PadLeft(8, '0');
                    controlStr = "06016C" + hexValue.Substring(0, 4);
                    break;

                case Flag_Analy_SmplWaitT:
                    // Wait time, volume and analysis time are in tenths. Example: 3.5 gives 35 =
                    // "23", padded to "0023".
                    hexValue = ((int)(value * 10)).ToString("X2").PadLeft(4, '0');
                    controlStr = "06016D" + hexValue;
                    break;
                case Flag_Analy_SmplVolumn:
                    hexValue = ((int)(value * 10)).ToString("X2").PadLeft(4, '0');
                    controlStr = "06016E" + hexValue;
                    break;
                case Flag_Analy_SmplAnalyT:
                    hexValue = ((int)(value * 10)).ToString("X2").PadLeft(4, '0');
                    controlStr = "06016F" + hexValue;
                    break;
                case Flag_Analy_Wash:
                    // The value is written as decimal text, not hex, and padded to four
                    // characters. Each digit is one wash switch, matching how ASmplResolve reads
                    // the four characters one by one. Example: 1010 gives "1010".
                    hexValue = value.ToString().PadLeft(4, '0');
                    controlStr = "060171" + hexValue;
                    break;
                case Flag_Analy_SmplSpeed:
                    // Speeds are converted back to raw units. Example: 10 × 8380 / 50 = 1676 =
                    // "68C", padded to "068C".
                    hexValue = ConvertSpeedToData((int)value).ToString("X2").PadLeft(4, '0');
                    controlStr = "060172" + hexValue;
                    break;
                case Flag_Analy_WashSpeed:
                    hexValue = ConvertSpeedToData((int)value).ToString("X2").PadLeft(4, '0');
                    controlStr = "060173" + hexValue;
                    break;
            }
            ArrayList list = new ArrayList();
            list.AddRange(Encoding.ASCII.GetBytes(controlStr));
            return this.getSendBytes(P_AutoSmpl, 0, list);
        }

        public byte[] SetASmplAnalyUpdate()
        {
            ArrayList list = new ArrayList();
            // A fixed text with function byte 0. It has no parameters.
            list.AddRange(Encoding.ASCII.GetBytes("0601F70000"));
            return this.getSendBytes(P_AutoSmpl, 0, list);
        }

        /// <summary>
        ///     进样器查询序列页面下针数
        /// </summary>
        public byte[] QueryASmplSeqInjection()
        {
            ArrayList list = new ArrayList();
            list.AddRange(Encoding.ASCII.GetBytes("03017A0001"));
            // Requested with an "03" text but flag 0x48, so the reply lands in ASmplResolve's "03"
            // branch as the total injection count.
            return this.getSendBytes(P_AutoSmpl,0x48, list);
        }

        /// <summary>
        ///     进样器设置序列页面数据
        /// </summary>
        /// <param name="cmd">控制位数据</param>
        /// <param name="value">赋的值</param>
        public byte[] SetASmplSequence(byte cmd, int value)
        {
            string hexValue = "";
            string controlStr = "";
            switch (cmd)
            {
                // Commands 0..2 write one 16-bit value as four hex digits. Example: 12 gives
                // "000C".
                case 0x00:
                    hexValue = value.ToString("X2").PadLeft(4, '0');
                    controlStr = "060178" + hexValue;
                    break;
                case 0x01:
                    hexValue = value.ToString("X2").PadLeft(4, '0');
                    controlStr = "060179" + hexValue;
                    break;
                case 0x02:
                    hexValue = value.ToString("X2").PadLeft(4, '0');
                    controlStr = "06017A" + hexValue;
                    break;
                case 0x03:
                    // Commands 3/4 write value+1 as low/high halves. Commands 5/6 do the same with
                    // the same codes that the method-number flags of SetASmplAnaly use.
                    hexValue = (value + 1).ToString("X2").PadLeft(8, '0');
                    controlStr = "060176" + hexValue.Substring(4, 4);
                    break;
                case 0x04:
                    hexValue = (value + 1).ToString("X2").PadLeft(8, '0');
                    controlStr = "060177" + hexValue.Substring(0, 4);
                    break;
                case 0x05:
                    hexValue = (value + 1).ToString("X2").PadLeft(8, '0');
                    controlStr = "060167" + hexValue.Substring(4, 4);
                    break;
                case 0x06:
                    hexValue = (value + 1).ToString("X2").PadLeft(8, '0');
                    controlStr = "060168" + hexValue.Substring(0, 4);
                    break;
            }
            ArrayList list = new ArrayList();
            list.AddRange(Encoding.ASCII.GetBytes(controlStr));
            return this.getSendBytes(P_AutoSmpl, 0, list);
        }

        public byte[] StartASmplProgram()
        {
            ArrayList list = new ArrayList();
            // Start and stop are fixed texts with function byte 0. They differ only in their code
            // and last digit.
            list.AddRange(Encoding.ASCII.GetBytes("0601F30000"));
            return this.getSendBytes(P_AutoSmpl, 0, list);
        }

        public byte[] StopASmplProgram()
        {
            ArrayList list = new ArrayList();
            list.AddRange(Encoding.ASCII.GetBytes("0601F40001"));
            return this.getSendBytes(P_AutoSmpl, 0, list);
        }

        /// <summary>
        ///     进样器查询状态页面数据
        /// </summary>
        /// <param name="flag">用于查询状态的标识</param>
        public byte[] QueryASmplProgamStatus(byte flag)
        {
            // The status flags 0x41..0x49 come back as C and select the matching field in
            // ASmplResolve's "04" branch. Flag_Ope_Injections is not handled here;
            // QueryASmplSeqInjection requests that value.
            string conStr = "";
            switch (flag)
            {
                case Flag_Ope_CurrInjection:
                    conStr = "0400770001";
                    break;
                case Flag_Ope_CurrVial:
                    conStr = "0400760001";
                    break;
                case Flag_Ope_CurrWashCycle:
                    conStr = "0400780001";
                    break;
                case Flag_Ope_CurrAnalysisTime:
                    conStr = "0400790001";
                    break;
                case Flag_Ope_AnalysisTime:
                    conStr = "0400980001";
                    break;
                case Flag_Ope_InjectionVolume:
                    conStr = "0400970001";
                    break;
                case Flag_Ope_VialError:
                    conStr = "0400710001";
                    break;
                case Flag_Ope_ProgramStatus:
                    conStr = "0400750001";
                    break;
            }
            ArrayList list = new ArrayList();
            list.AddRange(Encoding.ASCII.GetBytes(conStr));
            return this.getSendBytes(P_AutoSmpl, flag, list);
        }

        public byte[] ResetASmpl(byte cmd)
        {
            string conStr = "";
            switch (cmd)
            {
                // Index 0 and 1 send the same code with different last digits, and 2 sends a
                // different code. Any other index sends an empty text.
                case 0:
                    conStr = "0601C50002";
                    break;
                case 1:
                    conStr = "0601C50001";
                    break;
                case 2:
                    conStr = "0601CC0000";
                    break;
            }
            ArrayList list = new ArrayList();
            list.AddRange(Encoding.ASCII.GetBytes(conStr));
            return this.getSendBytes(P_AutoSmpl, 0, list);
        }
        #endregion

        #region 四元梯度解析函数
        /// <summary>
        /// 四元泵解析
        /// </summary>
        /// <param name="resolveMsg"></param>
        /// <returns></returns>
        public string QPumpResolve(int id, byte[] datas)
        {
            // The quaternary pump answers with ASCII text like the valve and autosampler. C echoes
            // the query flag (0x64..0x68) and selects the value.
            PumpQuat pump = resoCtrls[id] as PumpQuat;
            if (pump == null || !pump.IsInsUsing) return "没有四元泵";
            try
            {
                //截取18为报文中的20-16位置
                byte[] data = new byte[datas.Length - 4];
                Array.Copy(datas, 4, data, 0, datas.Length - 4);

                //端口，命令码，命令LC8070,C2
                byte A = datas[0];
                byte B = datas[1];
                byte C = datas[2];
                byte D = datas[3];
                string confirmMsg = Encoding.ASCII.GetString(data);

                // "03" replies hold the limits and flow, and "04" replies hold pressure and
                // status. Any other prefix keeps the default "cannot parse" message.
                string funcCode = confirmMsg.Substring(0, 2);

                string returnMsg = "无法解析的操作 FuncCode=" + funcCode + " C=" + C;
                if (funcCode.Equals("03"))
                {
                    string length = confirmMsg.Substring(2, 2);
                    //信息内容
                    string msg = confirmMsg.Substring(4, 4 * int.Parse(length) / 2);
                    if (C == Flag_Pump_MinPress && this != null)
                    {
                        // The pressure limits are taken as whole numbers, with no scaling, which
                        // matches SetQPumpMinPress and SetQPumpMaxPress sending them truncated.
                        float minPress = resolveByteStrToInt(16, msg, "最小压", ref returnMsg);
                        pump.ParseMinPress(minPress);
                    }
                    else if (C == Flag_Pump_MaxPress && this != null)
                    {
                        float maxPress = resolveByteStrToInt(16, msg, "最大压", ref returnMsg);
                        pump.ParseMaxPress(maxPress);
                    }
                    else if (C == Flag_Pump_Flow)
                    {
                        // Flow is in thousandths. Example: "05DC" = 1500 gives 1.5, mirroring
                        // SetQPumpFlow.
                        float flow = resolveByteStrToInt(16, msg, "流量", ref returnMsg) / 1000f;
                        pump.ParseFlow(flow);
                    }
                }
                else if (funcCode.Equals("04"))
                {
                    string length = confirmMsg.Substring(2, 2);
                    string msg = confirmMsg.Substring(4, 4 * int.Parse(length) / 2);
                    string code = confirmMsg.Substring(8, 2);
                    if (C == Flag_Pump_Press)
                    {
                        // Pressure is in tenths: a raw 125 gives 12.5.
                        float press = resolveByteStrToInt(16, msg, "压力值", ref returnMsg) / 10f;
                        pump.ParsePress(press);
                    }
                    else if (C == Flag_Pump_Status)
                    {
                        // Convert.ToInt16 can return a negative value for text such as "FFFF", and
                        // the byte cast keeps only its low byte.
                        byte status = (byte)resolveByteStrToInt(16, msg, "状态", ref returnMsg);
                        pump.ParseStatus(status);
                    }
                }
                return "<" + confirmMsg.Replace("\r\n", "").Replace("\r", "") + ">" + returnMsg;
            }
            catch (Exception err)
            {
                log.Error(err.Message);
                log.Error(err.StackTrace);
                return err.Message + " " + CommUtil.getBytesToX2Str(datas, true);
            }
        }

        /// <summary>
        /// 四元泵查询下限
        /// </summary>
        /// <returns></returns>
        public byte[] QueryQPumpMinPress()
        {
            ArrayList list = new ArrayList();
            list.AddRange(Encoding.ASCII.GetBytes("0300C80001"));
            // The flag 0x64 goes in the function byte so the reply reaches the minimum-pressure
            // branch of QPumpResolve.
            return this.getSendBytes(P_QPump, 0x64, list);
        }

        /// <summary>
        /// 四元泵设置下限
        /// </summary>
        /// <param name="minPress"></param>
        /// <returns></returns>
        public byte[] SetQPumpMinPress(float minPress)
        {
            // The limit is truncated to a whole number and sent as four hex digits. Example: 40.9
            // gives 40 = "28", padded to "0028", so the text is "0600C80028".
            string hexPress = ((int)minPress).ToString("X2");
            string conPress = hexPress.PadLeft(4, '0');
            ArrayList list = new ArrayList();
            list.AddRange(Encoding.ASCII.GetBytes("0600C8" + conPress));
            return this.getSendBytes(P_QPump, 0x64, list);
        }

        /// <summary>
        /// 四元泵查询上限
        /// </summary>
        /// <returns></returns>
        public byte[] QueryQPumpMaxPress()
        {
            ArrayList list = new ArrayList();
            list.AddRange(Encoding.ASCII.GetBytes("0300C90001"));
            return this.getSendBytes(P_QPump, 0x65, list);
        }

        /// <summary>
        /// 四元泵设置上限
        /// </summary>
        /// <param name="maxPress"></param>
        /// <returns></returns>
        public byte[] SetQPumpMaxPress(float maxPress)
        {
            string hexPress = ((int)(maxPress)).ToString("X2");
            string conPress = hexPress.PadLeft(4, '0');
            ArrayList list = new ArrayList();
            list.AddRange(Encoding.ASCII.GetBytes("0600C9" + conPress));
            return this.getSendBytes(P_QPump, 0x65, list);
        }

        /// <summary>
        /// 四元泵查询流量
        /// </summary>
        /// <returns></returns>
        public byte[] QueryPumpFlow()
        {
            ArrayList list = new ArrayList();
            list.AddRange(Encoding.ASCII.GetBytes("0300DF0001"));
            return this.getSendBytes(P_QPump, 0x68, list);
        }

        /// <summary>
        /// 四元泵变更流量
        /// </summary>
        /// <returns></returns>
        public byte[] SetQPumpFlow(float flow)
        {
            // The flow is scaled by 1000 and truncated. Example: 1.5 gives 1500 = "5DC", padded to
            // "05DC". Flows above 65.535 would need more than four digits.
            string hexFlow = ((int)(flow * 1000)).ToString("X2");
            string conFlow = hexFlow.PadLeft(4, '0');
            ArrayList list = new ArrayList();
            list.AddRange(Encoding.ASCII.GetBytes("0600DF" + conFlow));
            return this.getSendBytes(P_QPump, 0x68, list);
        }

        /// <summary>
        /// 四元泵更新流量
        /// </summary>
        /// <returns></returns>
        public byte[] SetQPumpFlowUpdate()
        {
            ArrayList list = new ArrayList();
            // The same fixed text as SetValveUpdate, but sent to the pump port.
            list.AddRange(Encoding.ASCII.GetBytes("0601300001"));
            return this.getSendBytes(P_QPump, 0x00, list);
        }

        /// <summary>
        /// 四元泵运行
        /// </summary>
        public byte[] RunQPump()
        {
            ArrayList list = new ArrayList();
            // Run, stop and wash differ only in one code byte. None of them take parameters.
            list.AddRange(Encoding.ASCII.GetBytes("06012C0001"));
            return this.getSendBytes(P_QPump, 0x00, list);
        }

        /// <summary>
        ///停止四元泵
        /// </summary>
        public byte[] StopQPump()
        {
            ArrayList list = new ArrayList();
            list.AddRange(Encoding.ASCII.GetBytes("06012D0001"));
            return this.getSendBytes(P_QPump, 0x00, list);
        }

        /// <summary>
        ///清洗四元泵
        /// </summary>
        public byte[] WashQPump()
        {
            ArrayList list = new ArrayList();
            list.AddRange(Encoding.ASCII.GetBytes("06012E0001"));
            return this.getSendBytes(P_QPump, 0x00, list);
        }

        /// <summary>
        /// 四元泵查询是否有错误
        /// </summary>
        /// <returns></returns>
        public byte[] QueryQPumpStatus()
        {
            // The flag 0x66 routes the "04" reply to QPumpResolve's status branch. QueryQPumpPress
            // uses 0x67 the same way for pressure.
            ArrayList list = new ArrayList();
            list.AddRange(Encoding.ASCII.GetBytes("0400640001"));
            return this.getSendBytes(P_QPump, 0x66, list);
        }

        /// <summary>
        /// 四元泵查询压力数据
        /// </summary>
        /// <returns></returns>
        public byte[] QueryQPumpPress()
        {
            ArrayList list = new ArrayList();
            list.AddRange(Encoding.ASCII.GetBytes("0400660001"));
            return this.getSendBytes(P_QPump, 0x67, list);
        }
        #endregion

        #region 部分功能区

        /// <summary>
        /// 10进制转2进制
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private ArrayList getDByString(string str)
        {
            // A null string gives an all-zero word. The builders use it to fill unused 4-byte
            // slots.
            if (str == null) return new ArrayList() { (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00 };
            // Blank text is rejected with an exception. Text that is not an integer makes
            // Int32.Parse throw, so any decimal point in the caller's text also fails.
            if (str.Trim().Equals("")) throw new Exception("输入信息不得为空");
            ArrayList returnList = new ArrayList();
            //int
            int F = Int32.Parse(str);
            // The integer is written little-endian. Example: 254 gives FE 00 00 00, and 90000
            // gives 90 5F 01 00.
            returnList.Add((byte)(F & 0xFF));
            returnList.Add((byte)((F & 0xFF00) >> 8));
            returnList.Add((byte)((F & 0xFF0000) >> 16));
            returnList.Add((byte)((F & 0xFF000000) >> 24));

            return returnList;
        }

        /// <summary>
        /// 解析获取2进制数组
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        private int getBytesToInt(byte[] bytes)
        {
            // The bytes are read little-endian, the reverse of getDByString. Example: {0xE8, 0x03,
            // 0, 0} gives 1000.
            int size = bytes.Length;
            if (size < 1)
            {
                throw new Exception("byte数组长度小于1");
            }
            // The masks keep each byte in its own 8-bit lane, so bytes above 0x7F cannot spill
            // into higher bits.
            int addr = bytes[0] & 0xFF;
            if (size > 1)
            {
                addr |= ((bytes[1] << 8) & 0xFF00);
            }
            if (size > 2)
            {
                addr |= ((bytes[2] << 16) & 0xFF0000);
                addr |= (int)((bytes[3] << 24) & 0xFF000000);
            }
            return addr;
        }

        /// <summary>
        /// 发送数据的通用接口
        /// </summary>
        /// <param name="p">端口号</param>
        /// <param name="func">功能码</param>
        /// <param name="list">后前20个byte</param>
        /// <returns>byte数组</returns>
        private byte[] getSendBytes(byte p, byte func, ArrayList list)
        {
            // Prepends host byte, port, function code and a zero checksum slot to the caller's
            // list. The list is changed in place, so it cannot be reused for a second frame.
            ArrayList codeList = new ArrayList() { Constant.P_HOST, p, func, (byte)0x00 };
            //添加前四位
            list.InsertRange(0, codeList);
            //将剩余位置补齐
            if (list.Count < 16)
            {
                // Short payloads, such as the 10-character ASCII commands, are padded with 0xFF up
                // to 16 bytes. Payloads that already have 12 data bytes need no padding.
                for (int i = list.Count; i < 16; i++)
                {
                    list.Add((byte)0xff);
                }
            }
            int sum = 0;

            // The checksum is summed over the unstuffed 16 bytes with its slot still zero, as
            // checkS does on the receiving side, and is stored before the stuffing, so a checksum
            // of 0x10 is doubled too.
            for (int i = 0; i < list.Count; i++) sum = sum + (byte)list[i];
            // Only the low byte survives the cast below. Example: a total of 0x1234 XOR 0xFF is
            // 0x12CB, and its low byte 0xCB is the checksum that checkS expects.
            sum = sum ^ 0xff;
            //添加和校验
            list[3] = (byte)sum;

            //遇到dle插入一dle
            for (int i = 0; i < list.Count; i++)
            {
                // Inserting at i puts the extra DLE in front of the original one. The i++ then
                // skips past the original so it is not doubled a second time.
                if ((byte)list[i] == Constant.DLE)
                {
                    list.Insert(i, Constant.DLE);
                    i++;
                }
            }
            //添加头字段02和尾字段03
            byte[] sendBytes = new byte[list.Count + 4];
            // The frame is the start pair, the stuffed bytes, then the end pair. A 16-byte list
            // with no 0x10 gives 20 bytes.
            sendBytes[0] = Constant.DLE;
            sendBytes[1] = Constant.STX;
            sendBytes[list.Count + 2] = Constant.DLE;
            sendBytes[list.Count + 3] = Constant.ETX;

            for (int i = 0; i < list.Count; i++)
            {
                sendBytes[i + 2] = (byte)list[i];
            }

            return sendBytes;

        }

        /// <summary>
        /// 获得吸光度值
        /// </summary>
        /// <param name="r"></param>
        /// <param name="s"></param>
        /// <returns></returns>
        private float getUV(float r, float s)
        {
            // With r zero or negative, 0 is returned. Otherwise the result is -1000 × log10(s/r).
            // Example: s/r = 0.5 gives about 301.03.
            if (r <= 0) return 0;
            float UV = ((-1) * (float)Math.Log10((double)(s / r))) * 1000;
            return UV;
        }

        /// <summary>
        /// 解析获取指定int数据
        /// </summary>
        /// <param name="intValue">解析接收报文数值所需数值</param>
        /// <param name="strValue">报文数值段</param>
        /// <param name="info">信息内容说明</param>
        /// <param name="returnInfo">返回报文解析结果</param>
        private int resolveByteStrToInt(int intValue, string strValue, string info, ref string returnInfo)
        {
            // A base of 16 reads the text as a signed 16-bit value, so "FFFF" gives -1. A base of
            // 32 reads a signed 32-bit value. Any other base, such as the 0 used for first halves,
            // parses nothing and returns -1.
            int ConvertValue = -1;
            if (intValue == 16)
                ConvertValue = Convert.ToInt16(strValue, 16);
            else if (intValue == 32)
                ConvertValue = Convert.ToInt32(strValue, 16);
            // The description always includes the raw text and the value, even when nothing was
            // parsed. Callers pass it back to be logged.
            returnInfo = info + ":" + strValue + "(" + ConvertValue + ")";
            return ConvertValue;
        }

        /// <summary>
        /// 步数转MM
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private int ConvertStepsToMM(int data)
        {
            // The step count is divided by 4027.7 and rounded to whole millimetres. Example: 40277
            // gives 10, and 2000 gives 0.
            return (int)Math.Round(data / 4027.7, 0);
        }

        /// <summary>
        /// 速度值：(val*50/8380) 精确到个位
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private int ConvertDataToSpeed(int data)
        {
            // Converts a raw speed to a whole number. Example: 1676 × 50 / 8380 = 10.0, which
            // rounds to 10.
            return (int)Math.Round(((float)data) * 50 / 8380, 0);
        }

        /// <summary>
        /// MM转步数
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private int ConvertMMToSteps(int mm)
        {
            // The inverse of ConvertStepsToMM. Example: 10 mm × 4027.7 = 40277 steps. A round trip
            // returns the same whole millimetres.
            return (int)Math.Round(mm * 4027.7, 0);
        }

        /// <summary>
        /// 速度转速度值
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private int ConvertSpeedToData(int speed)
        {
            // The inverse of ConvertDataToSpeed. Example: 10 gives 1676, and converting 1676 back
            // gives 10.
            return (int)Math.Round(((float)speed) * 8380 / 50, 0);
        }
        #endregion
    }
}
