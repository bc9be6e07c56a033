/*
 * Parses the comma-separated ASCII replies of AISER pumps and autosamplers, and builds the command
 * text sent to them. dataReceived collects bytes from a 'P' or 'A' start letter up to a carriage
 * return, keeping the partial line in fields between calls. resolve then splits the line and
 * dispatches it to the first matching controller in ctrlPs. Pump lines go to PumpResolve, which
 * acts only on error replies; sampler lines go to ASamplerResolve, which parses status, parameter,
 * error, injection and end notices and passes some of them to the AutoSamplerAISer. The public
 * Pump* and Smpl* builders return command text with no line ending.
 */
using System;
using log4net;
using System.Text;
using System.Reflection;

namespace DalroLor
{
    /// <summary>
    /// AISR 三丰泵解析
    /// </summary>
    public class ProtocolAISer : Resolve
    {
        private static ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// True while bytes are being collected; it survives across dataReceived calls, so a line
        /// split over several reads is joined back together.
        /// </summary>
        private bool start = false;
        /// <summary>
        /// Holds the partial line and is reset to empty after each complete line is resolved.
        /// </summary>
        private byte[] validBytes = new byte[] { };
        /// <summary>
        /// Set to true at the start of every resolve and cleared by ASamplerResolve for Q2 status
        /// replies.
        /// </summary>
        bool showLog = true;

        public ProtocolAISer()
        {
        }

        public ProtocolAISer(CtrlP[] ctrlPs)
            : base(ctrlPs)
        {
        }

        /// <summary>
        /// 双向
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public override bool dataReceived(GeneralCtrls.Cmd cmd)
        {
            try
            {
                byte[] cp = cmd.cmd;
                for (int i = 0; i < cp.Length; i++)
                {
                    byte b = cp[i];
                    // Either start letter sets start but does not clear validBytes, so a 'P' or
                    // 'A' inside a line already being collected is appended as data.
                    if (b == Encoding.ASCII.GetBytes("P")[0])
                    {
                        start = true;
                    }
                    if (b == Encoding.ASCII.GetBytes("A")[0])
                    {
                        start = true;
                    }
                    // Bytes seen before the first start letter are dropped.
                    if (start)
                    { 
                        validBytes = GeneralCtrls.CommUtil.append(validBytes, new byte[] { b });
                        string skip = Encoding.ASCII.GetString(validBytes);
                        // The first collected byte is always the start letter, so a carriage
                        // return is never at index 0 and the > 0 test finds every line end. For
                        // example, the bytes of "AS,OK\r" complete at the CR, and resolve receives
                        // "AS,OK\r".
                        if (skip.IndexOf("\r") > 0)
                        {
                            // start is cleared before resolving, so bytes after the CR, such as an
                            // LF, are ignored until the next start letter.
                            start = false;
                            resolve(skip);
                            validBytes = new byte[] { };
                        }
                    }
                }
                // Returns true once the whole buffer has been scanned, even if no line completed.
                // It returns false only when an exception is caught, after the raw bytes are
                // logged as hex.
                return true;
            }
            catch (Exception ex)
            {
                log.Error(ex.Message + " " + Util.getBytesToX2Str(cmd.cmd, true));
                log.Error(ex.StackTrace);
            }
            return false;
        }


        /// <summary>
        /// 【解析】设备返回值 并且传递给ctrlP
        /// </summary>
        /// <param name="data"></param>
        private void resolve(string data)
        {
            try
            {
                showLog = true;
                // CR and LF are removed before splitting. For example, "P1,E,33\r" becomes
                // ["P1","E","33"], and datas[0] is the address field.
                string[] datas = data.Replace("\r", "").Replace("\n", "").Split(',');
                string strLog = "";
                // Controllers are checked in order and the loop stops at the first match. A 'P'
                // line needs a Pump whose hwc.ToString() equals datas[0] exactly, letter included.
                // A line starting with 'A' takes the first SamplerP whatever its address.
                for( int i = 0;i<ctrlPs.Length;i++)
                    if ( (data.StartsWith("P")&&ctrlPs[i] is Pump && ctrlPs[i].hwc.ToString().Equals(datas[0])))
                    {
                        string hwc = datas[0].Replace("P", "");
                         strLog = PumpResolve(i, datas);
                        break;
                    }
                    else if (data.StartsWith("A") && ctrlPs[i] is SamplerP)
                    {
                        
                        strLog =  ASamplerResolve(i, datas);
                        break;
                    }
                    
                // One log line is written per parsed line, with CR and LF shown as escapes; strLog
                // stays empty when no controller matched.
                log.Debug("解析数据：["+datas[0]+"]【解析】:" + data.Replace("\r", "\\r").Replace("\n", "\\n")  + " " + strLog);
            }
            catch (Exception ex)
            {
                // Parse failures such as missing fields or non-numeric text are logged and
                // swallowed here, so one bad line does not stop dataReceived from scanning the
                // rest of the buffer.
                log.Error(ex.Message + " " + data.Replace("\r", "\\r").Replace("\n", "\\n") );
                log.Error(ex.StackTrace);
            }
            
        }

        #region 泵解析
        /// <summary>
        /// Only replies whose second field starts with 'E' are acted on; any other pump reply
        /// yields an empty log string.
        /// </summary>
        private string PumpResolve(int id, string[] data)
        {
            PumpAISer pump = ctrlPs[id] as PumpAISer;
            string strLog = "";
           
                if (data[1].StartsWith("E"))//错误回复
                {
                    PumpErrorReply(data);
                }
            

            return strLog;
        }

        /// <summary>
        /// Maps the error code in the third field to its text, and unknown codes give an empty
        /// string. For example, ["P1","E","33"] gives the in-operation message; a reply with fewer
        /// than three fields throws IndexOutOfRangeException.
        /// </summary>
        private string PumpErrorReply(string[] data)
        {
            string key = data[2];
            if (key.Equals("10"))
                return "Command not in the specified format";
            if (key.Equals("20"))
                return ("Outside of set value limits specified");
            if (key.Equals("21"))
                return ("Under set value limits specified");
            if (key.Equals("22"))
                return ("Over set value limits specified");
            if (key.Equals("33"))
                return ("In operation (unreceivable condition)");
            if (key.Equals("35"))
                return ("Prohibited command (conflicting operation command)");
            if (key.Equals("52"))
                return ("Error due to unconnected subordinate pumps (CTS error)");

            return "";

        }

        /// <summary>
        /// The numeric value is sent as the digit after "G" by PumpRunCommands.
        /// </summary>
        public enum PumpFlowMode
        {
            Constant = 0,
            Program = 1,
            ProgramInit = 2,
            Purge = 3
        }

        /// <summary>
        /// 设置AISER泵 运行命令
        /// </summary>
        /// <param name="hwc">地址</param>
        /// <param name="mode">模式</param>
        /// <param name="start">启动或停止</param>
        /// <returns></returns>
        public string PumpRunCommands(int hwc, PumpFlowMode mode, bool start)
        {
            // For example, hwc 1, Program, start gives "P1,G1,1"; SendAISer.SendCmd adds CR LF.
            return "P" + hwc + ",G" + (int)mode + "," + (start? 1:0); 
        }

        /// <summary>
        /// The numeric value is sent as the S2 argument; replies use other codes, which
        /// PumpRespSetValue maps back onto these members.
        /// </summary>
        public enum PumpAutoLearn
        {
            AutoLearnSave=0,
            NoAutoLearn = 1,
            AutoLearnNoSave = 2,
            ProgLearnALOn = 3,
            ProgLearnALOff = 4
        }
        /// <summary>
        /// 自动学习
        /// </summary>
        /// <param name="hwc"></param>
        /// <param name="autoLearn"></param>
        /// <returns></returns>
        public string PumpSetAutoPulseReduct(int hwc, PumpAutoLearn autoLearn)
        {
            // For example, hwc 2 with NoAutoLearn gives "P2,S2,1".
            return "P" + hwc + ",S2," + ((int)autoLearn) ;
        }

        /// <summary>
        /// 泵设置流速 Constant flow setting：5 bytes
        /// </summary>
        /// <param name="hwc"></param>
        /// <param name="flow"></param>
        /// <returns></returns>
        public string PumpSetConstantFlow(int hwc, float flow)
        {
            // float.ToString uses the current culture for the decimal separator. The result is
            // left-padded with '0' to at least five characters and never cut short: 1.5 gives
            // "001.5", and 12.345 stays "12.345".
            return "P" + hwc + ",S3," + flow.ToString().PadLeft(5, '0');
        }
        /// <summary>
        /// 设置清洗流速 Purge flow setting： 5 bytes
        /// </summary>
        /// <param name="hwc"></param>
        /// <param name="flow"></param>
        /// <returns></returns>
        public string PumpSetPurgeFlow(int hwc, float flow)
        {
            // Uses the same padding as PumpSetConstantFlow; 0.5 gives "P1,S4,000.5" for hwc 1.
            return "P" + hwc + ",S4," + flow.ToString().PadLeft(5, '0');
        }

        /// <summary>
        /// 压力设置 Pressure limit setting： 3 bytes + 3 bytes
        /// </summary>
        /// <param name="hwc"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public string PumpSetPressLimit(int hwc, float min, float max)
        {
            // The maximum is written before the minimum, each padded to three characters. For
            // example, hwc 1 with min 0 and max 400 gives "P1,S6,400,000".
            return "P" + hwc + ",S6," + max.ToString().PadLeft(3, '0') + "," + min.ToString().PadLeft(3, '0');
        }
        /// <summary>
        /// Program data ( step 0 ) settings： 2 bytes + 5 bytes
        /// </summary>
        /// <param name="hwc"></param>
        /// <param name="num"></param>
        /// <param name="initFlow"></param>
        /// <returns></returns>
        public string PumpSetProgStep0(int hwc, int num, float initFlow)
        {
            // num is padded to two digits and initFlow to five characters. For example, hwc 1, num
            // 3 and initFlow 1 give "P1,S7,03,00001".
            return "P" + hwc + ",S7," + num.ToString().PadLeft(2, '0') + "," + initFlow.ToString().PadLeft(5, '0');
        }
        /// <summary>
        /// Program data setting： 6 bytes totaling (not including step 0 )executing program step： 2 bytes + Time: 4 bytes + Flow 5 bytes + Program Curve step setting：1 bytes
        /// </summary>
        /// <param name="hwc"></param>
        /// <param name="step"></param>
        /// <param name="time"></param>
        /// <param name="flow"></param>
        /// <param name="curveStep"></param>
        /// <returns></returns>
        public string PumpSetProg(int hwc, int step,float time, float flow, bool curveStep)
        {
            // curveStep true is sent as 0 and false as 1. For example, hwc 1, step 2, time 10,
            // flow 1.5 and curveStep false give "P1,S8,02,0010,001.5,1".
            return "P" + hwc + ",S8," + step.ToString().PadLeft(2,'0') +"," + time.ToString().PadLeft(4,'0') + "," + flow.ToString().PadLeft(5,'0') + "," + (curveStep?0:1);
        }

        /// <summary>
        /// 【AISER询问】泵型号 
        /// </summary>
        /// <returns></returns>
        public string PumpModelName(int hwc)
        {
            return "P" + hwc + ",Q1";
        }
        /// <summary>
        /// 【AISER应答】泵型号 
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private string[] PumpRespModelName(string[] data)
        {
            // Returns the fourth field and the fifth without its first character; a reply with
            // fewer than five fields throws IndexOutOfRangeException.
            return new string[] { data[3], data[4].Substring(1) };
        }

        /// <summary>
        /// 【AISER询问】泵实时数据 实际流速和压力值请求
        /// </summary>
        /// <param name="hwc"></param>
        /// <returns></returns>
        public string PumpReqStatus(int hwc)
        {
            return "P" + hwc + ",Q2";
        }

        public enum PumpOperateCode
        {
            Suspend =0,
            Comstant =1,
            Program =2,
            ProgramInit =3,
            Purge =4,
            Error =5,
            SlowDown =6
        }

        /// <summary>
        /// Reads the operation code, present step, flow and pressure from fields 2 to 5.
        /// </summary>
        private PumpStatusBean PumpRespStatus(string[] data)
        {
            string operateCode = data[2];
            string presentStep = data[3];
            string presentFlow = data[4];
            string presentPress = data[5];
            PumpOperateCode state = PumpOperateCode.Suspend;
            // Reply codes are not the enum values: 3 maps to Program, 4 to ProgramInit, 5 to
            // Purge, 9 to Error and 13 to SlowDown. Codes 2, 6, 7, 8 and any other code keep the
            // initial Suspend. byte.Parse throws on text that is not a number from 0 to 255.
            switch (byte.Parse(operateCode))
			{
                case 0:
                    state = PumpOperateCode.Suspend; break;
                case 1:
                    state = PumpOperateCode.Comstant; break;
                case 2: break;
                case 3:
                    state = PumpOperateCode.Program; break;
                case 4:
                    state = PumpOperateCode.ProgramInit; break;
                case 5:
                    state = PumpOperateCode.Purge; break;
                case 6: break;
                case 7: break;
                case 8: break;
                case 9:
                    state = PumpOperateCode.Error; break;
                case 13:
                    state = PumpOperateCode.SlowDown; break;
                default:
                    break;
			}
            // The step is parsed as int and the flow and pressure as float under the current
            // culture; a malformed field throws FormatException.
            return new PumpStatusBean(state,int.Parse(presentStep),float.Parse(presentFlow),float.Parse(presentPress));
        }

        /// <summary>
        /// 【AISER询问】泵设置值数据  当前设置值请求
        /// </summary>
        /// <param name="hwc"></param>
        /// <returns></returns>
        public string PumpReqSetValue(int hwc)
        {
            return "P" + hwc + ",Q3";
        }
        /// <summary>
        /// 【AISER应答】泵设置值数据 请求当前设置值
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public PumpSetupValueBean PumpRespSetValue(string[] data)
        {
            // Reply codes differ from the values PumpSetAutoPulseReduct sends. 1 gives
            // AutoLearnNoSave, 2 gives NoAutoLearn, 3 gives AutoLearnSave, 4 gives ProgLearnALOn
            // and 5 gives ProgLearnALOff; any other code keeps the AutoLearnNoSave default.
            PumpAutoLearn autoPulseReductionStatus = PumpAutoLearn.AutoLearnNoSave;
            switch (int.Parse(data[2]))
	        {
                case 1: autoPulseReductionStatus = PumpAutoLearn.AutoLearnNoSave; break;
                case 2: autoPulseReductionStatus = PumpAutoLearn.NoAutoLearn; break;
                case 3: autoPulseReductionStatus = PumpAutoLearn.AutoLearnSave; break;
                case 4: autoPulseReductionStatus = PumpAutoLearn.ProgLearnALOn; break;
                case 5: autoPulseReductionStatus = PumpAutoLearn.ProgLearnALOff; break;
            }
            float constantFlowSetting = float.Parse(data[3]);
            float purgeFlowSetting = float.Parse(data[4]);
            // The executing step is kept as raw text, unlike the numeric fields around it.
            string executingProgampStep = data[5];
            float minPressSetting = float.Parse(data[6]);
            float maxPressSetting = float.Parse(data[7]);
            return new PumpSetupValueBean(autoPulseReductionStatus, constantFlowSetting,purgeFlowSetting, executingProgampStep,minPressSetting,maxPressSetting);
        }

        /// <summary>
        /// 【AISER询问】泵程式值  特定流速程式数据的请求
        /// </summary>
        /// <param name="hwc"></param>
        /// <param name="step"></param>
        /// <returns></returns>
        public string PumpFileData(int hwc, int step)
        {
            // For example, hwc 1 and step 5 give "P1,Q4,05".
            return "P" + hwc + ",Q4," + step.ToString().PadLeft(2, '0');
        } 

        /// <summary>
        /// 【AISER应答】泵程式值  特定流速程式数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public float[] PumpRespFileDataStep0(string[] data)
        {
            // The step number is widened to float so that it can share one array with the time
            // value.
            int step = int.Parse(data[2]);
            float time = float.Parse(data[3]);
            return new float[] { step, time };
        }

        /// <summary>
        /// 【AISER应答】泵程式值  特定流速程式数据 可以提取每一个piston的数据，从 piston 1开始
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public PumpFileDataBean PumpRespFileData(string[] data)
        {
            // Parses step, time, flow and the curve-step flag from fields 2 to 5. The flag stays
            // as the raw integer, where PumpSetProg takes a bool and sends 0 for true.
            int step = int.Parse(data[2]);
            float time = float.Parse(data[3]);
            float flow = float.Parse(data[4]);
            int curveStep = int.Parse(data[5]);
            return new PumpFileDataBean( step, time, flow, curveStep);
        } 

        /// <summary>
        /// 【AISER应答】循环计数
        /// </summary>
        /// <param name="hwc"></param>
        /// <returns></returns>
        public string PumpCumCircuCount(int hwc)
        {
            return "P" + hwc + ",Q5";
        }
        /// <summary>
        /// 【AISER询问】循环计数
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public long PumpRespCumCircuCount(string[] data)
        {
            // The count is parsed as long, and a non-numeric field throws FormatException.
            return long.Parse(data[2]);
        }

        public enum PumpResetMode
        {
            Reset =0,
            InitAndResetMemory =1,
            ClearError =2,
            ClearCorrectValue =3
        }

        /// <summary>
        /// 【AISER应答】设备参数重设
        /// </summary>
        /// <param name="hwc"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public string PumpReset(int hwc, PumpResetMode mode)
        {
            // For example, ClearError on hwc 1 gives "P1,R,2".
            return "P" + hwc + ",R,"  + (int)mode;
        }

        /// <summary>
        /// 【AISER应答】执行终止 泵流速程式终止 
        /// </summary>
        /// <param name="hwc"></param>
        /// <returns></returns>
        public string PumpProgTerminate(int hwc)
        {
            return "P" + hwc + ",F1";
        }


        public enum PumpErrorDescript
        {
            ErrorAfterMaxPress =0,
            ErrorAfterMinPress =1,
            CheckValveError =2,
            IrregularRotationError =3
        }
        
        /// <summary>
        /// 【AISER应答】错误发生通知
        /// </summary>
        /// <param name="hwc"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public string PumpTerminateByError(int hwc, PumpErrorDescript error)
        {
            // Error codes start at 61: ErrorAfterMaxPress gives 61 and IrregularRotationError
            // gives 64, as in "P1,E,64".
            return "P" + hwc + ",E," + (61 + (int)error);
        }

        /// <summary>
        /// 【AISER应答】运行常压流速
        /// </summary>
        /// <param name="hwc"></param>
        /// <param name="start"></param>
        /// <returns></returns>
        public string PumpRunConstFlow(int hwc, bool start)
        {
            // Produces the same text as PumpRunCommands(hwc, PumpFlowMode.Program, start), because
            // Program has the value 1.
            return "P" + hwc + ",G1," + (start ? "1" : "0");
        }

        /// <summary>
        /// 【AISER应答】 设置流速从step 0开始
        /// </summary>
        /// <param name="hwc"></param>
        /// <returns></returns>
        public string PumpStartProgFlowStep0(int hwc)
        {
            return "P" + hwc + ",G4,1";
        }
        /// <summary>
        /// 【AISER应答】 设置流速从step 1开始
        /// </summary>
        /// <param name="hwc"></param>
        /// <returns></returns>
        public string PumpStartProgFlow(int hwc)
        {
            return "P" + hwc + ",G3,1";
        }
        /// <summary>
        /// AISER设置 停止流速步进
        /// </summary>
        /// <param name="hwc"></param>
        /// <returns></returns>
        public string PumpStopProgFlow(int hwc)
        {
            // Sends the same G4 code as PumpStartProgFlowStep0, with the flag 0 instead of 1.
            return "P" + hwc + ",G4,0";
        }


        #endregion


        #region 进样器解析
        /// <summary>
        /// 进样器解析
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private string ASamplerResolve(int id, string[] data)
        { 
           // The Q2, IN, F1 and F2 branches call into sampler, so they need the controller chosen
           // by resolve to be an AutoSamplerAISer; the as cast yields null otherwise.
           AutoSamplerAISer sampler = ctrlPs[id] as AutoSamplerAISer;
           string strLog = "";
           // Dispatches on the exact second field, and an unrecognised key returns an empty log
           // string. Only the Q2 branch clears showLog.
           if (data[1].Equals("Q2"))//状态应答Status response key-in： "AS,Q1CRLF"
           {
               SmplStatusBean cureentStatus = SmplCurrentStatus(data);
               sampler.ParseStatus(cureentStatus);
               strLog += cureentStatus.ToString();
               showLog = false;
           }
           else if (data[1].Equals("Q3"))//参数回复values setting response： "AS,Q3,31,9,900,2CRLF"
           {
               SmplParamBean cumCircuCount = SmplParamValue(data);
               strLog +=  cumCircuCount.ToString();
           }
           else if (data[1].Equals("OK"))//正常回复normal response key： "AS,OKCRLF"
           {
               strLog += "OK";
           }
           else if (data[1].Equals("E"))  //错误回复error response with error details： "AS,E,1CRLF"
           {
               string smplError =    SmplError( data);
               strLog += smplError;
           }
           else if (data[1].Equals("IN"))
           {
               // inject[0] is the sample number from field 2, and inject[1] is the injection
               // number from field 3.
               int[] inject = SmplInjection(data);
               sampler.ParseInject(inject);
               strLog += "sample num=" + inject[0] + " inject num=" + inject[1];
           }
           else if (data[1].Equals("F1"))
           {
               sampler.ParseEndSeq();
               strLog += "Sequence End";
           }
           else if (data[1].Equals("F2"))
           {
               sampler.ParseNoVial();
               strLog += "检测到没有瓶";
           }
               
           return strLog;
        }

        /// <summary>
        /// 【AISER应答】进样紧急终止 （进样启动）
        /// </summary>
        /// <returns></returns>
        public string SmplInject(int operate)
        {
            // SmplInject and SmplWash share the G1 code, so SmplWash(true) produces the same text
            // as SmplInject(1).
            return "AS,G1," + operate; 
        }
        /// <summary>
        /// 【AISER应答】清洗紧急终止 （清洗启动）
        /// </summary>
        /// <returns></returns>
        public string SmplWash(bool start)
        {
            return "AS,G1," + (start?1:0);
        }

        /// <summary>
        /// 【AISER应答】SmplSetting参数设置   ? Wash time: 1+? Injection volume: 3+? Wash interval time: 3+? Repeat End： 2+
        /// </summary>
        /// <param name="washTimes"></param>
        /// <param name="injVolume"></param>
        /// <param name="intervalTime"></param>
        /// <param name="repeat"></param>
        /// <returns></returns>
        public string SmplSet(int washTimes, int injVolume, float intervalTime, int repeat)
        {
            // Both counts must be 1 to 9 so that they fit in one digit; out-of-range values throw
            // before any text is built.
            if (washTimes > 9 || washTimes < 1) throw new Exception("Wash times must between 1 and 9");
            if (repeat > 9||repeat < 1) throw new Exception("Repeat times must between 1 and 9");
            // intervalTime is sent in tenths: 1.5 becomes 15 and is padded to "015". With
            // washTimes 2, injVolume 3 and repeat 9, the result is "AS,S3,2,003,015,9".
            return "AS,S3," + washTimes + "," + injVolume.ToString().PadLeft(3, '0') + "," + (intervalTime*10).ToString().PadLeft(3, '0') + "," + repeat;//2,003,003,9
        }

        /// <summary>
        /// 【AISER应答】smpl state检索 (特定clock間隔程式设置)
        /// </summary>
        /// <returns></returns>
        public string SmplCurrentStatus()
        {
            // The reply, keyed Q2, is parsed by the private overload of the same name that takes
            // the split fields.
            return "AS,Q2" ;
        }
        /// <summary>
        /// 【AISER应答】normal response （进样 清洗 设置 等等）
        /// </summary>
        /// <returns></returns>
        public string SmplOk()
        {
            return "AS,OK";
        }

        public enum SmplStatus
        {
            ReturnStartPoint = 0,
            RunSeq = 1,
            Pause =2,
            WashCycle=3,
            ErrorGenerate=4,
            Waiting=5
        }
        /// <summary>
        /// 【AISER询问】查询进样状态 bytes: 1 + 2 + 2 + emgCode byte: 1 + smplTimeMinute: 2 +smplTimeSec: 2 + intervalSecHead : 2 + passIntervalSec: 2 + intervalRestSec10: 2
        /// 解析smplTimeMinute到intervalRestSec10 有单位，故 缺少另一个变量
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private SmplStatusBean SmplCurrentStatus(string[] data)
        {
            // Codes 1 to 5 map to ReturnStartPoint through ErrorGenerate, and 9 maps to Waiting.
            // Code 1 and any unlisted code both leave ReturnStartPoint.
            SmplStatus emgCode = SmplStatus.ReturnStartPoint;
            switch (int.Parse(data[2]))
	        {
                case 1:
                    emgCode = SmplStatus.ReturnStartPoint; break;
                case 2:
                    emgCode = SmplStatus.RunSeq; break;
                case 3:
                    emgCode = SmplStatus.Pause; break;
                case 4:
                    emgCode = SmplStatus.WashCycle; break;
                case 5:
                    emgCode = SmplStatus.ErrorGenerate; break;
                case 9:
                    emgCode = SmplStatus.Waiting; break;
                default:
                    break;
	        }

            // Only fields 2 to 5 are read, and any later fields in the reply are ignored.
            int smplTimeMinute = int.Parse(data[3]);
            int smplTimeSec = int.Parse(data[4]);
            // Field 5 is in tenths of a second, so "123" becomes 12.3.
            float intervalSecHead = int.Parse(data[5]) / 10.0f;

            return new SmplStatusBean(emgCode, smplTimeMinute, smplTimeSec, intervalSecHead);
        }
        /// <summary>
        /// 【AISER应答】SmplSetting参数回复 requset for Smpl value settings
        /// </summary>
        /// <returns></returns>
        public string SmplParamValue()
        {
            // The reply, keyed Q3, is parsed by the private SmplParamValue overload.
            return "AS,Q3";
        }
        /// <summary>
        /// 【AISER询问】设置参数回复
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private SmplParamBean SmplParamValue(string[] data)
        {
            int wash = int.Parse(data[2]);
            int injVolume  = int.Parse(data[3]);
            // The interval comes back in tenths, the inverse of the scaling in SmplSet, so "015"
            // gives 1.5.
            float intervalTime = float.Parse(data[4])/10.0f;
            int repeat = int.Parse(data[5]);
            return new SmplParamBean(wash, injVolume, intervalTime, repeat);
        }
        /// <summary>
        /// 【AISER询问】错误信息通知 Error occur notice
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private string SmplError(string[] data)
        {
            // The fields, each followed by a comma, form the fallback text for unknown codes. For
            // example, ["AS","E","7"] returns "AS,E,7,".
            string smplError = "";
            foreach (string item in data)
                smplError = smplError + item + ",";
 
            switch (int.Parse(data[2]))
            {
                case 1:
                    smplError = "X axis error"; break;
                case 2:
                    smplError = "Y axis error"; break;
                case 3:
                    smplError = "Z axis error"; break;
                case 4:
                    smplError = "syringe pump error"; break;
                case 5:
                    smplError = "6-way valve error"; break;
                case 6:
                    smplError = "1-2-way valve error"; break;
                default:
                    break;
            }
            return smplError;
        }
        /// <summary>
        /// 【AISER询问】进样通知
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private int[] SmplInjection(string[] data)
        {
            // Fields 2 and 3 must be integers; a reply with fewer than four fields throws
            // IndexOutOfRangeException.
            return new int[] { int.Parse(data[2]), int.Parse(data[3]) };
        }
        /// <summary>
        /// 【AISER应答】进样命令
        /// </summary>
        /// <param name="no"></param>
        /// <returns></returns>
        public string SmplInjectStart(int no)
        {
            // Vials 0 to 50 are accepted and padded to two digits. For example, 5 gives "AS,G0,05";
            // SendAISer.SendCmd adds CR LF.
            if (no > 50 || no < 0) throw new Exception("Vial no error:" + no);
            return "AS,G0," + no.ToString().PadLeft(2, '0');
        }

        #endregion


    }

}
