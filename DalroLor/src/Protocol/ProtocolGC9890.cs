/*
 * Builds ASCII command frames for a GC instrument and parses its ASCII replies into typed objects
 * or strings. Every outgoing command goes through ConvertSendCmd, which wraps the text between the
 * START and END bytes. Replies are parsed at fixed character offsets: most parsers skip the first
 * four characters and split the rest on commas, and a few use other offsets. GCResolve picks a
 * parser by the reply's prefix and tells successive "LA" replies apart by LACount, which LoadParam
 * resets to 0, so LoadParam must come before that sequence of replies. Parsers throw on short or
 * non-numeric replies rather than returning partial results.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GeneralCtrls;

namespace DalroLor.Protocol
{
    public class ProtocolGC9890:Resolve
    {
        static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private const byte START = 0x1b;//消息起始标志
        private const byte END = 0x0a;//消息结束标志

        /// <summary>
        /// Position of the next "LA" reply in the load-parameter sequence. LoadParam resets it, and
        /// GCResolve advances it for each reply that starts with "LA".
        /// </summary>
        private int LACount = 0;
        /// <summary>
        /// 构造函数
        /// </summary>
        public ProtocolGC9890() { }
        public ProtocolGC9890(CtrlP[] ctrlPs)
            : base(ctrlPs)
        { }
        /// <summary>
        /// 执行站点事件
        /// </summary>
        /// <param name="cmd">进站的指令</param>
        public override bool dataReceived(GeneralCtrls.Cmd cmd)
        {
            try
            {
                byte[] bytes = cmd.cmd;
                for (int i = 0; i < bytes.Length; i++)
                {
                    byte b = bytes[i];
                }
                return true;
            }
            catch (Exception e)
            {
                log.Error(e.Message + " " + Util.getBytesToX2Str(cmd.cmd, true));
                log.Error(e.StackTrace);
            }


            // Reached only after an exception has been logged together with a hex dump of the
            // incoming bytes.
            return false;
        }

        private void resolve(byte[] validBytes)
        {
            try
            {
            }
            catch (Exception e)
            {
                log.Error(e.Message);
                log.Error(e.StackTrace);
            }
        }

        /// <summary>
        /// Returns the reply's full ASCII text followed by a readable form of its parsed fields.
        /// The prefix tests run in order, so the first matching branch handles the reply. A reply
        /// with no known prefix comes back as its raw text only. Parse exceptions are not caught
        /// here and reach the caller.
        /// </summary>
        private string GCResolve(byte[] data)
        {
            string content = "";

            string res = Encoding.ASCII.GetString(data);

            content += res;

            if (res.StartsWith("LA"))
            {
                // The count picks the layout: 0 is the basic parameter set, and 1 to 4 and 6 are
                // the numbered CO layouts. Any other count adds nothing. Example: after LoadParam,
                // the third LA reply sees LACount 2 and is parsed by RespLoadParam2CO.
                switch (LACount)
                {
                    case 0:
                        LoadParams loadParam = RespLoadParam(data);
                        content += loadParam.ToString();
                        break;
                    case 1:
                        LoadParamsCO loadParamCO = RespLoadParamCO(data);
                        content += loadParamCO.ToString();
                        break;
                    case 2:
                        LoadParams2CO loadParam2CO = RespLoadParam2CO(data);
                        content += loadParam2CO.ToString();
                        break;
                case 3:
                        LoadParams3CO loadParam3CO = RespLoadParam3CO(data);
                        content += loadParam3CO.ToString();
                        break;
                case 4:
                        LoadParams4CO loadParam4CO = RespLoadParam4CO(data);
                        content += loadParam4CO.ToString();
                        break;
                case 6:
                        LoadParams6CO loadParam6CO = RespLoadParam6CO(data);
                        content += loadParam6CO.ToString();
                        break;
                    default:
                        break;
                }
                // Advanced even when no layout matched, so every LA reply moves the sequence on by
                // one.
                LACount++;
            }
            else if (res.StartsWith("CRK"))
            {
                string input = RespSendRemoteKeycode(data);
                content += input;
            }
            else if (res.StartsWith("CSD"))
            {
                float[] sampleData = RespSampleData(data);
                // Element 0 of the parsed array is the channel number, and the sample values
                // follow, each with a trailing comma.
                content += "通道" + sampleData[0] + "data=";
                for (int i = 1; i < sampleData.Length; i++)
                {
                    content += sampleData[i] + ",";
                }

            }
            else if (res.StartsWith("CIF"))
            {
                // Adds each fault name present in the reply, each followed by a comma. A reply
                // with no set bits adds nothing after the raw text.
                List<string> faults = RespFaultInfo(data);
                for (int i = 0; i < faults.Count; i++)
                {
                    content += faults[i] + ",";
                }
            }
            else if (res.StartsWith("CIC"))
            {
                int[] detectorType = RespInputConfig(data);
                // The two integers are the single-digit type codes read from characters 4 and 5 of
                // the reply.
                content += "检测器A类型：" + detectorType[0] + ",";
                content += "检测器B类型：" + detectorType[1];
            }
            else if (res.StartsWith("CAT"))
            {
                TempFlow tempFlow = RespAcquireTemp(data);
                content += tempFlow.ToString();
            }
            else if (res.StartsWith("CRI"))
            {
                RunInfo runInfo = RespRunInfo(data);
                content += runInfo.ToString();
            }

            return content;
         
        }
        public byte[] OutputTextReq()
        {
            return ConvertSendCmd("COTRQ");
        }

        public byte[] OutputTextSend(string text)
        {
            // Text of up to 20 characters is accepted and padded with spaces to exactly 20, so
            // "AB" is sent as "COTPRAB" followed by 18 spaces. A null text throws
            // NullReferenceException.
            if (text.Length > 20) throw new Exception("the text must <20");
            return ConvertSendCmd("COTPR" + text.PadRight(20, ' '));
        }

        public byte[] LoadParam()
        {
            // Resetting here makes GCResolve read the next LA reply as the basic parameter set.
            LACount = 0;
            return ConvertSendCmd("CLARQ");
        }

        public LoadParams RespLoadParam(byte[] data)
        {
            string res = Encoding.ASCII.GetString(data);
            // Skips the first four characters and splits the rest on commas. Only the first five
            // fields are read, and a reply with fewer than five throws IndexOutOfRangeException.
            string param = res.Substring(4);
            string[] paras = param.Split(',');
            return new LoadParams()
            {
                version = paras[0],
                num = paras[1],
                cp0 = paras[2],
                cp1 = paras[3],
                kc = paras[4]
            };
        }

        public byte[] LoadParamCO()
        {
            return ConvertSendCmd("CLACO");
        }

        public LoadParamsCO RespLoadParamCO(byte[] data)
        {
            string res = Encoding.ASCII.GetString(data);
            string param = res.Substring(4);
            string[] paras = param.Split(',');
            // Fields 2 and 3 are flags that are true only for the exact text "1". The numeric
            // fields use float.Parse, which follows the current culture's decimal separator and
            // throws FormatException on non-numeric text.
            return new LoadParamsCO()
            {
                FWversion = paras[0],
                ovenInitTemp = float.Parse(paras[1]),
                ovenOn = paras[2].Equals("1") ? true : false,
                cryoOn = paras[3].Equals("1") ? true : false,
                ovenMax = float.Parse(paras[4]),
                equilibrationTime = float.Parse(paras[5]),
                initTime = float.Parse(paras[6])
            };
        }

        public LoadParams2CO RespLoadParam2CO(byte[] data)
        {
            string res = Encoding.ASCII.GetString(data);
            string param = res.Substring(4);
            string[] paras = param.Split(',');
            // Nine numbers in this order: rate, final temperature and final time, then the same
            // three for group A and for group B.
            return new LoadParams2CO()
            {
                rate = float.Parse(paras[0]),
                finalTemp = float.Parse(paras[1]),
                finalTime = float.Parse(paras[2]),
                rateA = float.Parse(paras[3]),
                finalTempA = float.Parse(paras[4]),
                finalTimeA = float.Parse(paras[5]),
                rateB = float.Parse(paras[6]),
                finalTempB = float.Parse(paras[7]),
                finalTimeB = float.Parse(paras[8])
            };
        }

        public LoadParams3CO RespLoadParam3CO(byte[] data)
        {
            string res = Encoding.ASCII.GetString(data);
            string param = res.Substring(4);
            string[] paras = param.Split(',');
            // Four temperature and on/off pairs, in the order injector A, injector B, detector A,
            // detector B.
            return new LoadParams3CO()
            {
                injASetTemp = float.Parse(paras[0]),
                injAOn = paras[1].Equals("1") ? true : false,
                injBSetTemp = float.Parse(paras[2]),
                injBOn = paras[3].Equals("1") ? true : false,
                detASetTemp = float.Parse(paras[4]),
                detAOn = paras[5].Equals("1") ? true : false,
                detBSetTemp = float.Parse(paras[6]),
                detBOn = paras[7].Equals("1") ? true : false,
            };
        }

        public LoadParams4CO RespLoadParam4CO(byte[] data)
        {
            string res = Encoding.ASCII.GetString(data);
            string param = res.Substring(4);
            string[] paras = param.Split(',');
            // Only fields 1, 2, 4, 6, 7 and 9 are read; fields 0, 3, 5 and 8 are skipped. The
            // reply must still carry at least ten fields.
            return new LoadParams4CO()
            {
                sig1Range = float.Parse(paras[1]),
                sig1Zero = float.Parse(paras[2]),
                sig1Attn = float.Parse(paras[4]),
                sig2Range = float.Parse(paras[6]),
                sig2Zero = float.Parse(paras[7]),
                sig2Attn = float.Parse(paras[9]),
            };
        }

        public LoadParams6CO RespLoadParam6CO(byte[] data)
        {
            string res = Encoding.ASCII.GetString(data);
            string param = res.Substring(4);
            string[] paras = param.Split(',');
            // Two purge groups, A then B, each given as an on flag followed by its on time and off
            // time.
            return new LoadParams6CO()
            {
                purgeAOn = paras[0].Equals("1") ? true : false,
                purgeAOnTime = float.Parse(paras[1]),
                purgeAOffTime = float.Parse(paras[2]),
                purgeBOn = paras[3].Equals("1") ? true : false,
                purgeBOnTime = float.Parse(paras[4]),
                purgeBOffTime = float.Parse(paras[5]),
            };
        }

        public byte[] SendRemoteKeycodeReq()
        {
            return ConvertSendCmd("CRKRQ");
        }

        public byte[] SendRemoteKeycode(string text)
        {
            if (text.Length > 20) throw new Exception("the text must <20");
            // Unlike OutputTextSend, the text is appended without padding, so the frame length
            // follows the text length.
            return ConvertSendCmd("CRKPR" + text);
        }

        public string RespSendRemoteKeycode(byte[] data)
        {
            string res = Encoding.ASCII.GetString(data);
            // Drops the four leading characters and the final one. Example: a 10-character reply
            // yields characters 4 to 8. A reply shorter than 5 characters throws
            // ArgumentOutOfRangeException.
            return res.Substring(4, res.Length - 5);
        }

        public byte[] GetSampleData()
        {
            return ConvertSendCmd("CSDRQ");
        }

        public float[] RespSampleData(byte[] data)
        {
            string res = Encoding.ASCII.GetString(data);
            // Character 4 is a single channel digit. Everything from character 5 to the end is a
            // comma-separated value list. Example: if the characters from 5 on read "1.5,2", the
            // result is {channel, 1.5, 2}. An empty segment, such as one left by a trailing comma,
            // makes float.Parse throw.
            int channelNum = int.Parse(res.Substring(4, 1));
            string validD = res.Substring(5, res.Length - 5);
            string[] ds = validD.Split(',');
            float[] sampleData = new float[ds.Length + 1];
            sampleData[0] = channelNum;
            for (int i = 0; i < ds.Length; i++)
            {
                sampleData[i + 1] = float.Parse(ds[i]);
            }
            return sampleData;
          
        }
        // || 06h || CSTRQ || 只支持一路||
        public byte[] StartCycle()
        {
            return ConvertSendCmd("CSTRQ");
        }
        // || 02h || CCPRQ ||
        public byte[] ChannelSelectReq()
        {
            return ConvertSendCmd("CCPRQ");
        }
        // || 06h || CCPPR ||
        public byte[] ChannelSelect(bool enableChnl0, bool use0,bool enableChnl1,bool use1)
        {
            // Four single-digit flags in the order enable channel 0, use 0, enable channel 1, use
            // 1. Example: (true, false, true, true) sends "CCPPR1011".
            return ConvertSendCmd("CCPPR"+(enableChnl0?"1":"0")+(use0?"1":"0")+(enableChnl1?"1":"0")+(use1?"1":"0"));
        }
        // || 03h || CHR ||   
        public byte[] HostReady()
        {
            return ConvertSendCmd("CHRRQ");
        }
        public byte[] AcquireReleaseControlReq()
        {
            return ConvertSendCmd("CARRQ");
        }
        public byte[] AcquireReleaseControl(bool acquire)
        {
            return ConvertSendCmd("CARPR"+(acquire?"1":"0"));
        }

        // || 04h || CIFRQ ||
        public byte[] FaultInfo()
        {
            return ConvertSendCmd("CIFRQ");
        }
        public List<string> RespFaultInfo(byte[] data)
        {
            string res = Encoding.ASCII.GetString(data);
            // Fault bits start at character 5, one character each. Position i maps to a fixed
            // fault name, and positions past 15 are ignored.
            string faults = res.Substring(5);
            List<string> faultList = new List<string>();
            for (int i = 0; i < faults.Length; i++)
            {
                // Only the character '1' counts as set; any other character leaves that fault out.
                // Example: a lone '1' at position 15 yields ["ADC OFFSET"], and a lone '1' at
                // position 0 yields ["INET RAM TEST"].
                if (faults[i] == '1')
                {
                    switch (i)
                    {
                        case 15:
                            faultList.Add("ADC OFFSET");
                            break;
                        case 14:
                            faultList.Add("LINE SENSE");
                            break;
                        case 13:
                            faultList.Add("OVEN>MAX+20");
                            break;

                        case 12:
                            faultList.Add("OVEN TEMP RDG");
                            break;
                        case 11:
                            faultList.Add("INJA TEMP RDG");
                            break;
                        case 10:
                            faultList.Add("INJB TEMP RDG");
                            break;
                        case 9:
                            faultList.Add("DETA TEMP RDG");
                            break;
                        case 8:
                            faultList.Add("DETB TEMP RDG");
                            break;
                        case 7:
                            faultList.Add("DAC1 TEST");
                            break;
                        case 6:
                            faultList.Add("DAC2 TEST");
                            break;
                        case 5:
                            faultList.Add("ATTN1 TEST");
                            break;
                        case 4:
                            faultList.Add("ATTN2 TEST");
                            break;
                        case 3:
                            faultList.Add("INET CPU");
                            break;
                        case 2:
                            faultList.Add("INET ROM TEST");
                            break;
                        case 1:
                            faultList.Add("INET CPU RAM");
                            break;
                        case 0:
                            faultList.Add("INET RAM TEST");
                            break;
                        default:
                            break;
                    }
                }
            }

            return faultList;
        }
        public byte[] Retransmit()
        {
            return ConvertSendCmd("CIFRQ");
        }
        // || 03h || CDF ||
        public byte[] DefaultValue()
        {
            // Sent with no RQ or PR suffix, so the frame is START, "CDF", END.
            return ConvertSendCmd("CDF");
        }
        // || 04h || CIC ||
        public byte[] InputConfig()
        {
            return ConvertSendCmd("CICRQ");
        }
        public int[] RespInputConfig(byte[] data)
        {
            string res = Encoding.ASCII.GetString(data);
            string detA = res.Substring(4);
            // Characters 4 and 5 are each parsed as one decimal digit, giving the type of detector
            // A and then detector B. A non-digit throws FormatException, and a reply shorter than
            // 6 characters throws IndexOutOfRangeException.
            return new int[] { int.Parse(detA[0].ToString()), int.Parse(detA[1].ToString()) };
        }
        // || 05h || CAT ||
        public byte[] AcquireTemp()
        {
            return ConvertSendCmd("CATRQ");
        }

        public TempFlow RespAcquireTemp(byte[] data)
        {
            string res = Encoding.ASCII.GetString(data);
            // Drops four leading characters and the last one, then expects seven comma-separated
            // numbers: the oven, injector A, injector B, detector A and detector B temperatures,
            // then flows A and B.
            string tempFlow = res.Substring(4, res.Length - 5);
            string[] vs = tempFlow.Split(',');
            return new TempFlow()
            {
                ovenTemp=float.Parse(vs[0]),
                injATemp = float.Parse(vs[1]),
                injBTemp = float.Parse(vs[2]),
                detATemp = float.Parse(vs[3]),
                detBTemp = float.Parse(vs[4]),
                flowA = float.Parse(vs[5]),
                flowB = float.Parse(vs[6])
            };
        }

        public byte[] RunInfo()
        {
            return ConvertSendCmd("CRIRQ");
        }

        public RunInfo RespRunInfo(byte[] data)
        {
            string res = Encoding.ASCII.GetString(data);
            // Drops six leading characters and the last one. The flags are read from positions 14
            // down to 3 of what remains, so the reply needs at least 22 characters, and positions
            // 0 to 2 are not read.
            string runInfo = res.Substring(6, res.Length - 7);
            // A ready flag is true when its character is '0'. Host busy, the four
            // channel-to-detector assignments and oven door open are true when their character is
            // '1'.
            return new RunInfo()
            {
                hostBusy = runInfo[14].Equals('1'),
                detBReady = runInfo[13].Equals('0'),
                remoteReady = runInfo[12].Equals('0'),
                ovenReady = runInfo[11].Equals('0'),
                detAReady = runInfo[10].Equals('0'),
                injAReady = runInfo[9].Equals('0'),
                injBReady = runInfo[8].Equals('0'),
                chnl0UseDetA = runInfo[7].Equals('1'),
                chnl0UseDetB = runInfo[6].Equals('1'),
                chnl1UseDetA = runInfo[5].Equals('1'),
                chnl1UseDetB = runInfo[4].Equals('1'),
                ovenDoorOpen = runInfo[3].Equals('1')
            };
        }

        public byte[] SetSampleParamReq()
        {
            return ConvertSendCmd("CCDRQ");
        }
        public byte[] SetSampleParam(int value,int rate,string format,bool returnSampleData,bool enableTransferSampleDataFromGC)
        {
            //50~255
            if(value>255||value<50)  throw new Exception("value must between 50 and 255");
            // The range check above ensures the value has two or three digits, so PadLeft always
            // gives exactly three characters: 50 becomes " 50" and 255 stays "255".
            string v =value.ToString().PadLeft(3,' ');
            // Rate is appended as plain decimal digits and format as given, with no width check,
            // followed by the two flags as '1' or '0'. Example: (50, 2, "A", true, false) sends
            // "CCDPR 502A10".
            return ConvertSendCmd("CCDPR"+(v)+(rate)+format+(returnSampleData?"1":"0")+(enableTransferSampleDataFromGC?"1":"0"));
        }
        public byte[] InputKey()
        {
            return ConvertSendCmd("CIKRQ");
        }
        public byte[] Reset()
        {
            // The extra "#" goes after the END byte, so the bytes sent are START, "CTS#", END,
            // "#".
            return CommUtil.append(ConvertSendCmd("CTS#"),Encoding.ASCII.GetBytes("#"));
        }

        private byte[] ConvertSendCmd(string cmd)
        {
            // Example: "CLARQ" becomes the seven bytes 0x1B, 'C', 'L', 'A', 'R', 'Q', 0x0A.
            byte[] m = new byte []{    START    };
            m =CommUtil.append(m,Encoding.ASCII.GetBytes(cmd));
            return CommUtil.append(m, new byte[] { END });
        }
    }
}
