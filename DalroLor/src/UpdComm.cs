/*
 * Plain data classes describe an instrument's temperature program steps, external event times,
 * hardware version, detector settings, electronic pressure settings and the status it reports
 * back. Each class has only public fields and a public parameterless constructor, and some add a
 * constructor that copies each argument into the field of the same name. TempADInfo groups the
 * status types by holding a TempProgStatus and lists of ExtProgStatus and GCDtcrInfo.
 */
using System;
using System.Xml.Serialization;
using System.IO.Ports;
using System.Collections.Generic;

namespace DalroLor
{
    //温度程序
    public class TempProg
	{
        public float rate;
        public float endTemp;
        public float holdTime;
        /// <summary>
        /// XmlSerializer can only create types that have a public parameterless constructor, so
        /// removing these empty constructors would stop it from handling these classes.
        /// </summary>
        public TempProg()
        { }

        /// <summary>
        /// All three parameters are floats, so swapping positional arguments still compiles but
        /// stores values in the wrong fields.
        /// </summary>
        public TempProg(float rate, float endTemp, float holdTime)
        {
            this.rate = rate;
            this.endTemp = endTemp;
            this.holdTime = holdTime;
        }
	}
    //外部事件
    public class ExtEvent
    {
        public float time0;
        public float time1;
        public float time2;
        public float time3;
        public ExtEvent() { }
        /// <summary>
        /// The four times are stored in argument order; a misordered call compiles without warning.
        /// </summary>
        public ExtEvent(float time0, float time1, float time2, float time3)
        {
            this.time0 = time0;
            this.time1 = time1;
            this.time2 = time2;
            this.time3 = time3;
        }
    }
    //炉体与主机版本信息
    public class HardVersion
    {
        public byte type;
        public string version;

        public HardVersion() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="T:HardVersion"/> class.
        /// </summary>
        /// <param name="type">Type.</param>
        /// <param name="version">Version.</param>
        public HardVersion(byte type, string version)
        {
            this.type = type;
            this.version = version;
        }
    }
    //检测器信息
    public class GCDtcrInfo
    {
        public byte tag;
        public byte polar;
        public byte range;
        public byte deduct;
        public byte freq;
        /// <summary>
        /// No constructor sets volts, so it stays null until assigned and must be checked before
        /// enumerating.
        /// </summary>
        public List<float> volts;

        public GCDtcrInfo() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="T:GCDtcrInfo"/> class.
        /// 检测器信息
        /// </summary>
        /// <param name="tag">Tag.</param>
        /// <param name="polar">Polar.</param>
        /// <param name="range">Range.</param>
        /// <param name="deduct">Deduct.</param>
        /// <param name="freq">Freq.</param>
        public GCDtcrInfo(byte tag, byte polar, byte range,
            byte deduct, byte freq)
        {
            this.tag = tag;
            this.polar = polar;
            this.range = range;
            this.deduct = deduct;
            this.freq = freq;
        }
    }
    //电子压力
    public class EpcParam
    {
        public byte epcMode;
        //控制气体
        public byte gas;
        //控制模式
        public byte mode;
        //控制值
        public float value;

        //初始反压值
        public float initMin;

        /// <summary>
        /// Like volts, progs is null after construction.
        /// </summary>
        public List<EpcProg> progs;
        public EpcParam() { }
    }
    //电子压力程序
    public class EpcProg
    {
        //升压速率(kPa/min)
        public float rate;
        //数值
        public float value;
        //保持时间
        public float holdTime;
        public EpcProg() { }
    }
    //中英名称
    public class CEName
    {
        public string cn;
        public string en;
        public CEName() { }
        public CEName(string cn, string en)
        {
            this.cn = cn;
            this.en = en;
        }
    }
    //反馈消息--Start--------------
    //温控的实时AD
    public class TempADInfo
    {
        /// <summary>
        /// All three lists in TempADInfo start as null, not empty.
        /// </summary>
        public List<float> ctrlTemps;
        //仪器状态
        public InsStatus insStatus;
        //温度程序状态
        public TempProgStatus tempProgStatus;
        //外部事件程序状态
        public List<ExtProgStatus> extProgStatusList;
	    //检测器信息
        public List<GCDtcrInfo> gcDtcrInfoList;
        public TempADInfo() { }
    }
    //温度程序状态
    public class TempProgStatus
    {
        public bool cylindInit;
        public bool up;
        public bool hold;
        public bool down;
        /// <summary>
        /// Being a byte, num only holds 0 to 255.
        /// </summary>
        public byte num;
        public TempProgStatus() { }
    }
    //外部事件状态
    public class ExtProgStatus
    {
        public bool start;//外部事件状态-开始
        public bool extEvent; //外部事件状态-事件
        /// <summary>
        /// This num is an int, while TempProgStatus.num is a byte, so code copying between them
        /// needs a cast.
        /// </summary>
        public int num;
        public ExtProgStatus() { }
    }

    //电子压力状态
    public class EpcInfo
    {
        //组序号
        public byte num;
        //电子反压类型
        public byte type;

        //入口反压设定值
        public float inpress;

        //出口反压设定值
        public float outpress;

        /// <summary>
        /// This class does not state the units of flow and rate.
        /// </summary>
        public float flow;
        
        public float rate;

        //状态
        public byte status;
        public EpcInfo() { }
    }
    //反馈消息--End--------------
}
