/*
 * Plain value holders for pump status, pump setup, pump program steps, sampler status and sampler
 * parameters, using enum types imported statically from ProtocolAISer. Each is filled through its
 * constructor with no checks. Each ToString concatenates the fields as name=value text.
 */
using System;
using static DalroLor.ProtocolAISer;

namespace DalroLor
{
    public class PumpStatusBean
    {
        public PumpOperateCode operateCode;
        public Int32 step;
        public Single flow;
        public Single press;

        public PumpStatusBean(PumpOperateCode operateCode, Int32 step, Single flow, Single press)
        {
            this.operateCode = operateCode;
            this.step = step;
            this.flow = flow;
            this.press = press;
        }

        /// <summary>
        /// Concatenation prints an enum by its member name, or by its number when the value is not
        /// a defined member. Floats follow the current culture's number format.
        /// </summary>
        public override String ToString()
        {
            String str = "";
            str += "operateCode=" + this.operateCode;
            str += " step=" + this.step;
            str += " flow=" + this.flow;
            str += " press=" + this.press;
            return str;
        }
    }

    /// <summary>
    /// Holds setup values as given; nothing checks that minPress is below maxPress.
    /// </summary>
    public class PumpSetupValueBean
    {
        public PumpAutoLearn autoLearn;
        public Single constFlow;
        public Single purgeFlow;
        public String preliminary;
        public Single maxPress;
        public Single minPress;

        public PumpSetupValueBean(PumpAutoLearn autoLearn, Single constFlow, Single purgeFlow, String preliminary, 
            Single maxPress, Single minPress)
        {
            this.autoLearn = autoLearn;
            this.constFlow = constFlow;
            this.purgeFlow = purgeFlow;
            this.preliminary = preliminary;
            this.maxPress = maxPress;
            this.minPress = minPress;
        }

        /// <summary>
        /// A null preliminary appends nothing after its label, because string concatenation treats
        /// null as empty.
        /// </summary>
        public override String ToString()
        {
            String str = "";
            str += "autoLearn=" + this.autoLearn;
            str += " constFlow=" + this.constFlow;
            str += " purgeFlow=" + this.purgeFlow;
            str += " preliminary=" + this.preliminary;
            str += "maxPress=" + this.maxPress;
            str += "minPress=" + this.minPress;
            return str;
        }
    }

    public class PumpFileDataBean
    {
        public Int32 step;
        public Single time;
        public Single flow;
        public Int32 curve;

        /// <summary>
        /// Values are stored as passed; nothing checks that step or curve is in range or that time
        /// is non-negative.
        /// </summary>
        public PumpFileDataBean(Int32 step, Single time, Single flow, Int32 curve)
        {
            this.step = step;
            this.time = time;
            this.flow = flow;
            this.curve = curve;
        }

        public override String ToString()
        {
            String str = "";
            str += "step=" + this.step;
            str += " time=" + this.time;
            str += " flow=" + this.flow;
            str += " curve=" + this.curve;
            return str;
        }
    }

    public class SmplStatusBean
    {
        public SmplStatus status;
        public Int32 sampleNum;
        public Int32 injNum;
        public Single remainIntervalTime;

        /// <summary>
        /// The counts and remaining interval time are stored unchecked, so a negative or stale
        /// value passes straight through to ToString.
        /// </summary>
        public SmplStatusBean(SmplStatus status, Int32 sampleNum, Int32 injNum, Single remainIntervalTime)
        {
            this.status = status;
            this.sampleNum = sampleNum;
            this.injNum = injNum;
            this.remainIntervalTime = remainIntervalTime;
        }

        public override String ToString()
        {
            String str = "";
            str += "status=" + this.status;
            str += " sampleNum=" + this.sampleNum;
            str += " injNum=" + this.injNum;
            str += " remainIntervalTime=" + this.remainIntervalTime;
            return str;
        }
    }

    public class SmplParamBean
    {
        public Int32 washCycle;
        public Int32 injVolume;
        public Single interval;
        public Int32 injCount;

        /// <summary>
        /// Leaves all four fields at zero so they can be assigned one by one afterwards.
        /// </summary>
        public SmplParamBean()
        {
        }

        public SmplParamBean(Int32 washCycle, Int32 injVolume, Single interval, Int32 injCount)
        {
            this.washCycle = washCycle;
            this.injVolume = injVolume;
            this.interval = interval;
            this.injCount = injCount;
        }

        /// <summary>
        /// Every label after the first is preceded by a space, giving text such as "washCycle=2
        /// injVolume=20".
        /// </summary>
        public override String ToString()
        {
            String str = "";
            str += "washCycle=" + this.washCycle;
            str += " injVolume=" + this.injVolume;
            str += " interval=" + this.interval;
            str += " injCount=" + this.injCount;
            return str;
        }
    }

}
