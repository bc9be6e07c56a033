/*
 * Plain data holders for load parameters and temperature/flow values, each with a ToString
 * override. Callers set the public fields directly, and ToString reads them back as
 * space-separated name=value pairs in declaration order. Nothing here parses, validates or
 * converts a value. Float fields print with the current culture's number format, and bools print
 * as True or False, so the text varies with culture settings.
 */
using System;

namespace DalroLor.Protocol
{
    /// <summary>
    /// All five fields are kept as strings exactly as assigned, with no conversion to numbers.
    /// </summary>
    public class LoadParams    //load01
    {
        public string version;
        public string num;
        public string cp0;
        public string cp1;
        public string kc;
        public override String ToString()
        {
            // A null field concatenates as empty text, so a null version gives "version= num=..."
            // and the call does not throw.
            return "version=" + this.version + " num=" + this.num + " cp0=" + this.cp0 + " cp1=" + this.cp1 + " kc=" + this.kc;
        }
    }

    public class LoadParamsCO    //load Control1
    {
        public string FWversion;
        public float ovenInitTemp;
        public bool ovenOn;
        public bool cryoOn;
        public float ovenMax;
        public float equilibrationTime;
        public float initTime;
        public override String ToString()
        {
            // Each later append starts with its own space, so the result has no leading or
            // trailing space; for example, ovenOn true with ovenMax 250 yields "... ovenOn=True
            // ... ovenMax=250 ...".
            string buffer = "FWversion=" + this.FWversion;
            buffer += " ovenInitTemp=" + this.ovenInitTemp;
            buffer += " ovenOn=" + this.ovenOn;
            buffer += " cryoOn=" + this.cryoOn;
            buffer += " ovenMax=" + this.ovenMax;
            buffer += " equilibrationTime=" + this.equilibrationTime;
            buffer += " initTime=" + this.initTime;
            return buffer;
        }
    }

    /// <summary>
    /// The fields come in three triples of rate, finalTemp and finalTime: one unsuffixed, then A,
    /// then B. ToString keeps that grouping.
    /// </summary>
    public class LoadParams2CO    //load Control2 Oven
    {
        public float rate;
        public float finalTemp;
        public float finalTime;
        public float rateA;
        public float finalTempA;
        public float finalTimeA;
        public float rateB;
        public float finalTempB;
        public float finalTimeB;
        public override String ToString()
        {
            string buffer = "rate=" + this.rate;
            buffer += " finalTemp=" + this.finalTemp;
            buffer += " finalTime=" + this.finalTime;
            buffer += " rateA=" + this.rateA;
            buffer += " finalTempA=" + this.finalTempA;
            buffer += " finalTimeA=" + this.finalTimeA;
            buffer += " rateB=" + this.rateB;
            buffer += " finalTempB=" + this.finalTempB;
            buffer += " finalTimeB=" + this.finalTimeB;
            return buffer;
        }
    }

    /// <summary>
    /// Each setpoint temperature is paired with its own on flag for injector A and B and detector A
    /// and B. Both values are stored and printed whatever the flag holds.
    /// </summary>
    public class LoadParams3CO    //load Control3 Setpoints
    {
        public float injASetTemp;
        public bool injAOn;
        public float injBSetTemp;
        public bool injBOn;
        public float detASetTemp;
        public bool detAOn;
        public float detBSetTemp;
        public bool detBOn;
        public override String ToString()
        {
            string buffer = "injASetTemp=" + this.injASetTemp;
            buffer += " injAOn=" + this.injAOn;
            buffer += " injBSetTemp=" + this.injBSetTemp;
            buffer += " injBOn=" + this.injBOn;
            buffer += " detASetTemp=" + this.detASetTemp;
            buffer += " detAOn=" + this.detAOn;
            buffer += " detBSetTemp=" + this.detBSetTemp;
            buffer += " detBOn=" + this.detBOn;
            return buffer;
        }
    }
    /// <summary>
    /// Signals 1 and 2 each carry the same three values: range, zero and attn.
    /// </summary>
    public class LoadParams4CO //load Control4 PrintPl
    {
        public float sig1Range;
        public float sig1Zero;
        public float sig1Attn;
        public float sig2Range;
        public float sig2Zero;
        public float sig2Attn;
        public override String ToString()
        {
            string buffer = "sig1Range=" + this.sig1Range;
            buffer += " sig1Zero=" + this.sig1Zero;
            buffer += " sig1Attn=" + this.sig1Attn;
            buffer += " sig2Range=" + this.sig2Range;
            buffer += " sig2Zero=" + this.sig2Zero;
            buffer += " sig2Attn=" + this.sig2Attn;
            return buffer;
        }
    }

    /// <summary>
    /// Channels A and B each have an on flag plus on-time and off-time values, printed in that
    /// order.
    /// </summary>
    public class LoadParams6CO //load Control6 CarrierPurge
    {
        public bool purgeAOn;
        public float purgeAOnTime;
        public float purgeAOffTime;
        public bool purgeBOn;
        public float purgeBOnTime;
        public float purgeBOffTime;
        public override String ToString()
        {
            string buffer = "purgeAOn=" + this.purgeAOn;
            buffer += " purgeAOnTime=" + this.purgeAOnTime;
            buffer += " purgeAOffTime=" + this.purgeAOffTime;
            buffer += " purgeBOn=" + this.purgeBOn;
            buffer += " purgeBOnTime=" + this.purgeBOnTime;
            buffer += " purgeBOffTime=" + this.purgeBOffTime;
            return buffer;
        }
    }

    /// <summary>
    /// Holds five temperature values and two flow values and no on flags.
    /// </summary>
    public class TempFlow
    {
        public float ovenTemp;
        public float injATemp;
        public float injBTemp;
        public float detATemp;
        public float detBTemp;
        public float flowA;
        public float flowB;
        public override String ToString()
        {
            // Unset float fields keep their default of 0, so a fresh instance prints "ovenTemp=0
            // injATemp=0 ..." rather than empty values.
            string buffer = "ovenTemp=" + this.ovenTemp;
            buffer += " injATemp=" + this.injATemp;
            buffer += " injBTemp=" + this.injBTemp;
            buffer += " detATemp=" + this.detATemp;
            buffer += " detBTemp=" + this.detBTemp;
            buffer += " flowA=" + this.flowA;
            buffer += " flowB=" + this.flowB;
            return buffer;
        }
    }
}
