/*
 * Drives a pump over the LcCom1 command protocol: write methods check their arguments, scale them
 * to integers and send two-character command codes through SendCmd. Parse reads each reply against
 * the last code in cmd_pfc, fills pumpD and refreshes the PumpPage. The last flow and composition
 * values written are cached so repeated values are not resent, and OnShowInstruWin clears these
 * caches. Flow and pressure limits and scaling depend on the model index derived from the id code
 * set by ID. Set and Parse(float) separately forward values to an OnGetRI callback under the
 * channel number N.
 */
#region using

using System;
using System.Text;
using System.Windows.Forms;

using HardCtrl;
#endregion

namespace LcCom1
{
	public class Pump : LcCom1Ctrl, IPump
	{
        /// <summary>
        /// Last flow requested through wFlow, -1 after OnShowInstruWin; copied into FlowRate when
        /// the pump acknowledges command 10.
        /// </summary>
        private float w_fFlow;
		#region public

		public static string[] pumps = new string[]{"10mL","50mL","100mL","300mL","500mL"};
		public PumpD pumpD;
        /// <summary>
        /// Last percentage written for each of the four compounds, indexed by compound minus one;
        /// -1 means none written yet.
        /// </summary>
        private float[] w_percents = new float[4];

        #region ctor
        public Pump(Hard hard, string name, int index)
			:base(hard, name)
		{
			ID(index);
		}
		#endregion

		#region imp. IPump

		/// <summary>
		/// Indexes outside 0 to 4 keep the default code "10", the same as index 0.
		/// </summary>
		public void ID(int index)
		{
			string str = "10";	//Pump1, 10 mL
			switch (index)
			{
				case 0:
					str = "10";	//10 mL
					break;
				case 1:
					str = "11";	//50 mL
					break;
				case 2:
					str = "20";	//100 mL
					break;
				case 3:
					str = "21";	//300 mL
					break;
				case 4:
					str = "22";	//500 mL
					break;
			}
			id[0] = (byte)str[0];
			id[1] = (byte)str[1];
		}

        //index: 0=10mL, 1=50mL, 2=100mL, 3=300mL, 4=500mL
		public int Index
		{
            get
            {
                // Unknown codes read as 0, so Index round-trips with ID only for indexes 0 to 4.
                string s = Encoding.ASCII.GetString(id);
                switch (s)
                {
                    case "10":
                        return 0;
                    case "11":
                        return 1;
                    case "20":
                        return 2;
                    case "21":
                        return 3;
                    case "22":
                        return 4;
                }
                return 0;
            }
		}

		float f;
		public float FlowRate
		{
			get{return f;}
            private set { f = value; }
		}
        float h;
        public float Press
        {
            get { return h; }
            private set { h = value; }
        }
        float i;
        public float Total
        {
            get { return i; }
            set { i = value; }
        }

        public void OnShowInstruWin()
        {
            this.FlowRate = 0;
            this.w_fFlow = -1;
            for (int i = 0; i < this.w_percents.Length; i++)
                this.w_percents[i] = -1;
        }
		#endregion

		#region read
		public void rID()
		{
			SendCmd("01");
		}

        public void rSerialH()
        {
            SendCmd("02");
        }

        public void rSerialL()
        {
            SendCmd("03");
        }

        public void rStatus()
		{
			SendCmd("04");
		}

        public void rVersion()
        {
            SendCmd("06");
        }

        public void rCorrect()
		{
			SendCmd("09");
		}
		#endregion

		#region write

		public void wFlow(float fFlow)
		{
            // The cache is updated before the range check, so a flow out of range for the model is
            // still remembered, and an identical retry is skipped as well.
            if (fFlow < 0 || fFlow == w_fFlow) return;
            int n = this.Index;
            w_fFlow = fFlow;
            // Only models 0 to 2 have a flow limit, so indexes 3 and 4 never send. Model 0 sends
            // thousandths and the others hundredths, so 1.5 on model 0 sends 1500 and 12.34 on
            // model 1 sends 1234.
            if ((n == 0 && fFlow <= 9.999) ||
                (n == 1 && fFlow <= 49.99) || 
                (n == 2 && fFlow <= 99.99))
            {
                if (n == 0) fFlow *= 1000; else fFlow *= 100;
                SendCmd("10", Convert.ToInt32(fFlow));
            }
		}

		//compound = 1~4
		public void wPercent(int compound, float percent)
		{
            // A compound outside 1 to 4, an unchanged value or a percentage outside 0 to 100 sends
            // nothing. The compound digit travels as its ASCII byte and the percentage in tenths,
            // so compound 2 at 35.5 sends '2' and 355.
            if (compound < 1 || compound > 4) return;
            if (percent == w_percents[compound - 1]) return;
            if (percent < 0 || percent > 100) return;
            w_percents[compound - 1] = percent;
            percent *= 10;
            byte b = (byte)compound.ToString()[0];
            SendCmd("11", b, Convert.ToInt32(percent), ' ');
        }

        //max=True, 上限; max=False, 下限
		public void wPressure(bool max, float press)
		{
			if (press < 0) return;
            int n = this.Index;
            // Limits depend on the model: 42 for index 0, 25 for 1 and 20 for 2, while indexes 3
            // and 4 send nothing. The value goes in hundredths, so 20.5 sends 2050 as command 13
            // for the upper limit or 14 for the lower.
            if ((n == 0 && press<=42) ||
                (n == 1 && press<=25) || 
                (n == 2 && press<=20))
            {
                press *= 100;
                SendCmd(max ? "13" : "14", Convert.ToInt32(press));
            }
        }

        //start=True, start; start=False, stop
		public void wControl(bool start)
		{
			if (start) SendCmd("15");
            else SendCmd("16");
		}

        //对此测得压力值进行设备零位修正为0MPa
        public void wPressZero()
        {
            SendCmd("17");
        }

        //0~100
        public void wPressFreq(int freq)
        {
            if (freq < 0 || freq > 100) return;
            SendCmd("18", freq);
        }

        //0=Local, 1=Analog, 2=RS232, 3=External, 4=Repeated, 5=Calibration
        public void wMode(int mode)
        {
            if (mode < 0 || mode > 5) return;
            SendCmd("19", mode);
        }

        /// <summary>
        /// Modes above 5 wrap to 0 before sending, so repeated NextMode calls cycle 0 to 5 and
        /// back.
        /// </summary>
        public void CurrentMode()
        {
            if(this.pumpD.mode > 5)
                this.pumpD.mode = 0;
            this.wMode(this.pumpD.mode);
        }

        public void NextMode()
        {
            this.pumpD.mode++;
            this.CurrentMode();
        }

        //no=1, A1; no=2, A2; no=3, B1; no=4, B2
        public void wCorrect(int correct, char no)
        {
            if (correct < 0 || correct > 999999) return;
            SendCmd("40", (byte)no, correct, ' ');
        }

        public void wSerialH(int serial)
        {
            if (serial < 0 || serial > 9999) return;
            SendCmd("41", (byte)'0', serial, '0');//ID, Test Month, 
        }

        public void wSerialL(int serial)
        {
            if (serial < 0 || serial > 999999) return;
            SendCmd("42", (byte)'0', serial, '0');
        }

        public void wStartDate(string date)
        {
            // The date must be exactly six digit characters; anything else is dropped without
            // sending.
            if (String.IsNullOrEmpty(date) || date.Length != 6) return;
            for (int i = 0; i < date.Length; i++)
                if (!Char.IsDigit(date[i])) return;
            this.SendCmd("43", date);
        }

        public void wSealTotal(int total)
        {
            if (total < 0 || total > 999999) return;
            this.SendCmd("44", (byte)'0', total, '0');
        }
		#endregion

		#region parse
		public override void Parse(byte[] data)
		{
            #region < "OK" and "NACK" and "WAIT" >
            // Acknowledgements apply the effect of the last command locally: the requested flow
            // becomes FlowRate, start and stop set the running flags, and zeroing resets Press.
            if (data.Length == 1)
            {
                if (data[0] == '#') //OK
                    switch (this.cmd_pfc)
                    {
                        case "10": this.FlowRate = this.w_fFlow; break;
                        case "15": this.working = this.pumpD.running = true; break;
                        case "16": this.working = this.pumpD.running = false; break;
                        case "17": this.Press = 0; break;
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
            switch (this.cmd_pfc)
            {
                case "01":
                    this.pumpD.id = hexs;
                    break;
                case "02":
                    this.pumpD.cSerialH = hexs;
                    break;
                case "03":
                    this.pumpD.cSerialL = hexs;
                    break;
                case "04":
                    // The first payload character must be 1 or 0, for running or stopped; anything
                    // else throws.
                    if (hexs[0] == '1')
                        this.pumpD.running = true;
                    else if (hexs[0] == '0')
                        this.pumpD.running = false;
                    else throw new Exception("命令04异常！");
                    string flow = hexs.Substring(1).TrimStart(new char[] { });
                    float f;
                    if (!string.IsNullOrEmpty(flow) && Single.TryParse(flow, out f))
                    {
                        // Undoes the wFlow scaling, so payload 101500 (running, 01500) on index 0 gives 1.5.
                        if (this.Index == 0) f /= 1000;
                        else f /= 100;
                        this.pumpD.cFlow = f;
                    }
                    break;
                case "06":
                    this.pumpD.version = hexs;
                    break;
                case "09":
                    this.pumpD.cCorrect =
                        hexs + '-' + data[3];
                    break;
                // Pressure arrives in hundredths: leading zeros go, the digits are padded to three
                // and a point goes before the last two, so "002050" shows 20.50 and "000005" shows
                // 0.05.
                case "90":
                    hexs = hexs.TrimStart(new char[] {'0',' '}).PadLeft(3, '0');
                    this.pumpD.cPressure =
                        hexs.Insert(hexs.Length - 2, ".") + '-' + data[3];
                    break;
                case "92":
                    this.pumpD.cEvent = hexs.TrimStart(new char[] { '0', ' ' });
                    break;
                case "93":
                    this.pumpD.cError = hexs.TrimStart(new char[] { '0', ' ' });
                    break;
                default: return;
            }
            #endregion

            (this.CtrlPage as PumpPage).RefData(true);
        }
        #endregion

        public void StartStop(byte status)
        {
        }
		#endregion


		#region impa II

		#region OnGetRI

		private event HardCtrl.GetRI OnGetRI;
		#endregion
		public void Set(int insPump, HardCtrl.GetRI onGetRI)
		{
			this.N = insPump;
            this.OnGetRI = onGetRI;
		}

		/// <summary>
		/// Forwards a value to the OnGetRI callback with this pump's channel number, and does
		/// nothing until Set has supplied a callback.
		/// </summary>
		public void Parse(float value)
		{
			if (this.OnGetRI != null) this.OnGetRI(N, value);
		}
		#endregion
	}
}
