/*
 * Carries a group of readiness and status flags, all false until set, and renders them as one line
 * of text.
 */
namespace DalroLor.Protocol
{
    public class RunInfo
    {
        public bool hostBusy = false;

        public bool detBReady = false;
        public bool remoteReady = false;
        public bool ovenReady = false;
        public bool detAReady = false;
        public bool injAReady = false;
        public bool injBReady = false;

        /// <summary>
        /// Which detectors channels 0 and 1 use; nothing here stops both or neither flag of a
        /// channel from being true.
        /// </summary>
        public bool chnl0UseDetA = false;
        public bool chnl0UseDetB = false;
        public bool chnl1UseDetA = false;
        public bool chnl1UseDetB = false;
        public bool ovenDoorOpen = false;

        /// <summary>
        /// Builds space-separated name=value pairs in field order, with bools printed as True or
        /// False, e.g. "hostBusy=False detBReady=True ...".
        /// </summary>
        public override string ToString()
        {
            string str = "hostBusy=" + hostBusy;
            str += " detBReady=" + detBReady;
            str += " remoteReady=" + remoteReady;
            str += " ovenReady=" + ovenReady;
            str += " detAReady=" + detAReady;
            str += " injAReady=" + injAReady;
            str += " injBReady=" + injBReady;
            str += " chnl0UseDetA=" + chnl0UseDetA;
            str += " chnl0UseDetB=" + chnl0UseDetB;
            str += " chnl1UseDetA=" + chnl1UseDetA;
            str += " chnl1UseDetB=" + chnl1UseDetB;
            str += " ovenDoorOpen=" + ovenDoorOpen;
            return str;
        }
    }
}
