/*
 * Drives a detector over the LcCom1 command protocol: read and write methods send two-character
 * command codes through SendCmd, and Parse interprets each reply against the last command code
 * kept in cmd_pfc. Replies fill the fields of dtcrD and then refresh the DtcrPage. Signal frames
 * are the exception: they carry readings and go to the owning LcCom1Hard instead. The code set by
 * ID selects the model and is read back by Index.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;

using HardCtrl;

namespace LcCom1
{
	public class Detector : LcCom1Ctrl
	{
		/// <summary>
		/// Model names in the order of the index used by ID and Index.
		/// </summary>
		public static string[] dtcrs = new string[]{"UV1000","UV1000D"};
		/// <summary>
		/// Display strings indexed by the three-digit time field of a status 2 reply.
		/// </summary>
		public static string[] times = new string[]{
            "0.1","0.2","0.5","1.0","2.0","3.0",
            "4.0","5.0","10.0"};
		//Time: 0=0.1,  1=0.2,  2=0.5,  3=1.0,  4=2.0,  5=3.0
		//      6=4.0	7=5.0	8=10.0
        public static string[] ranges = new string[]{
            "0.0001","0.0002","0.0005", "0.0010","0.0020","0.0050", 
            "0.0100","0.0200","0.0500", "0.1000","0.2000","0.5000", 
            "1.0000","2.0000","3.0000", "4.0000","5.0000","10.0000"};
		//Ranges: 0=0.0001, 1=0.0002, 2=0.0005, 3=0.0010, 4=0.0020, 5=0.0050, 
		//        6=0.0100, 7=0.0200, 8=0.0500, 9=0.1000, 10=0.2000, 11=0.5000,
		//        12=1.0000,13=2.0000,14=3.0000

		public DtcrData dtcrD;

		#region ctor
		public Detector(Hard hard, string name, int index)
			:base(hard, name)
		{
            ID(index);
        }
		#endregion

        /// <summary>
        /// Stores the model code as two ASCII bytes in id: index 1 gives "51", and index 0 or any
        /// other index gives "50".
        /// </summary>
        public void ID(int index)
        {
            string str = "50";        //UV1000
            switch (index)
            {
                case 0:
                    str = "50";
                    break;
                case 1:
                    str = "51";
                    break;
            }
            id[0] = (byte)str[0];
            id[1] = (byte)str[1];
        }

        public int Index
        { // UV1000: 0, UV1000D: 1
            // Decodes id back to a model index; any code other than "51" reads as 0.
            get
            {
                string s = Encoding.ASCII.GetString(id);
                switch (s)
                {
                    case "50": 
                        return 0;
                    case "51": 
                        return 1;
                }
                return 0;
            }
        }
		#region read
		public void rID(){SendCmd("01");}
        public void rSerialH() { SendCmd("02"); }
        public void rSerialL() { SendCmd("03"); }
        public void rStatus1() { SendCmd("04"); }
        public void rStatus2() { SendCmd("05"); }
        public void rVersion() { SendCmd("06"); }
		public void rRef(){SendCmd("07");}
		public void rSig() { SendCmd("08"); }
		public void rWave() { SendCmd("09"); }
		#endregion

		#region write
		/// <summary>
		/// Both wavelengths must lie in 190 to 700, except that wave2 may be 0; otherwise nothing
		/// is sent. The payload is wave2 padded to three digits followed by wave1, so wave1 254
		/// with wave2 0 sends "000254".
		/// </summary>
		public void wWave(int wave1, int wave2)
		{
            if (wave1 < 190 || wave1 > 700) return;
			if(wave2 != 0 && (wave2<190 || wave2>700)) return;

			string wave = wave2.ToString().PadLeft(3, '0');
			wave += wave1.ToString();
			SendCmd("10", wave);
		}

		#region Time
		public void wTime(int time)
        {
            SendCmd("11", time);
        }
        #endregion

		#region Range
		public void wRange(int range)
        {
            SendCmd("12", range);
        }
        #endregion

		public void wOpenLgt() { SendCmd("14"); }
		public void wCloseLgt() { SendCmd("15"); }
		public void wInitWave() { SendCmd("16"); }
		public void wAutoZero() { SendCmd("17"); }
		public void wAu(int work) { SendCmd("18", work); }
		public void wOutEvent(int out_event) { SendCmd("19", (byte)'0', out_event,'0'); }
		public void wLight(int light){ SendCmd("20", light); }
		#endregion

		#region parse

		/// <summary>
		/// Single-byte replies carry no payload; any longer reply must hold a six-character ASCII
		/// field starting at byte 6, and bytes 4 and 5 mark signal frames.
		/// </summary>
		public override void Parse(byte[] data)
		{
            #region < "OK" and "NACK" and "WAIT" >

            if (data.Length == 1)
            {
                // An OK reply to the light commands 14 and 15 records whether the detector is
                // working; other acknowledged commands change no state.
                if (data[0] == '#') //OK
                    switch (this.cmd_pfc)
                    {
                        case "14": 
                            this.working = true; 
                            break;
                        case "15": 
                            this.working = false; 
                            break;
                        default: break;
                    }
                else if (data[0] == '$') //NACK
                    MessageBox.Show(this.cmd_pfc + ": " + strs.NACK, this.Hard.Name + "." + this.Name,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                else if (data[0] == '%') //WAIT
                    MessageBox.Show(this.cmd_pfc + ": " + strs.WAIT, this.Hard.Name + "." + this.Name,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            #endregion

            #region < other: '&' >
            string hexs = Encoding.ASCII.GetString(data, 6, 6);
            // 信号帧 (pfc "90") 由检测器自行发出, 按帧中的 pfc 读; 其余按最后写出的命令读
            switch (data[4] == '9' && data[5] == '0' ? "90" : this.cmd_pfc)
            {
                case "01":
                    this.dtcrD.id = hexs;
                    break;
                case "02":
                    this.dtcrD.cSerialH = hexs;
                    break;
                case "03":
                    this.dtcrD.cSerialL = hexs;
                    break;
                // Status 1: the first character picks between the De and Wo texts, and the second
                // appends Close or Open. The last four are shown without leading zeros or spaces,
                // so "110025" gives Wo.Open: 25 in the strs wording.
                case "04":
                    string lgt="?";
                    switch (hexs[0])
                    {
                        case '0':
                            lgt = strs.De;
                            break;
                        case '1':
                            lgt = strs.Wo;
                            break;
                    }
                    switch (hexs[1])
                    {
                        case '0':
                            lgt += "." + strs.Close;
                            break;
                        case '1':
                            lgt += "." + strs.Open;
                            break;
                        default:
                            lgt += ". <?>"; break;
                    }
                    this.dtcrD.cStatus1 = lgt + ": " + hexs.Remove(0, 2).TrimStart(new char[] { '0', ' ' });
                    break;
                // Status 2 holds two three-digit indexes, time then range, so "003012" gives time
                // 1.0 and range 1.0000. Out-of-range indexes show "?", and non-digit text makes
                // int.Parse throw.
                case "05":
                    string time=hexs.Substring(0, 3);
                    int time_idx = int.Parse(time);
                    this.dtcrD.cStatus2 = strs.Time + "(S): " + (0<=time_idx && time_idx<times.Length ? times[time_idx] : "?");
                    string rng=hexs.Substring(3, 3);
                    int rng_idx = int.Parse(rng);
                    this.dtcrD.cStatus2 += ", " + strs.Range + "(Au/FS): " + (0 <= rng_idx && rng_idx < ranges.Length?ranges[rng_idx]:"?");
                    break;
                case "06":
                    this.dtcrD.version = hexs;
                    break;
                case "07":
                    this.dtcrD.ref_ = hexs.TrimStart(new char[] { }) + "H";
                    break;
                case "08":
                    this.dtcrD.sig_ = hexs.TrimStart(new char[] { }) + "H";
                    break;
                // The last three characters are the first wavelength and the first three the
                // second, which is left off when it is all zeros, so "000254" shows 254 and
                // "230254" shows "254, 230".
                case "09":
                    this.dtcrD.cWave = hexs.Substring(3, 3).TrimStart(new char[] { '0', ' ' });
                    string wave2 = hexs.Substring(0, 3).TrimStart(new char[] { '0', ' ' });
                    this.dtcrD.cWave += wave2=="" ? "": ", " + wave2;
                    break;
                // The payload is a hexadecimal count in thousandths and byte 3 is the channel
                // digit, so "0003E8" on channel '1' sends 1.0 to channel 1; Convert.ToInt32 throws
                // on non-hex text.
                case "90":
                    LcCom1Hard hard = this.Hard as LcCom1Hard;
                    float value = 0;
                    int value32 = Convert.ToInt32(hexs, 16);
                    value = value32 * 0.001f;
                    hard.GetData(data[3] - '0', value);
                    return;  // 信号只送通道, 不刷新页面
                case "91":
                    this.dtcrD.cEvent = hexs.TrimStart(new char[] { '0', ' ' });
                    break;
                case "92":
                    this.dtcrD.cError = hexs.TrimStart(new char[] { '0', ' ' });
                    break;
                // Unknown codes return here, so only recognised replies reach the page refresh
                // below.
                default: return;
            }
            #endregion

            (this.CtrlPage as DtcrPage).RefData(true);
        }
		#endregion
	}
}
