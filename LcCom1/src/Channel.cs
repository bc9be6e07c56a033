/*
 * Buffers incoming float samples for one channel and delivers them in batches of ten through the
 * OnGetData callback registered by Set, tagged with the channel number N. Set also clears the
 * Hamming filter state and resets the last reported frequency, so the next GetData call reports
 * frequency 20 through OnChgFreq, when one is set, before buffering.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using HardCtrl;

namespace LcCom1
{
	public class Channel : LcCom1Ctrl, IChannel
	{
		#region public
        ArrayList al = new ArrayList();
        float lstFreq;

		#region ctor
		public Channel(Hard hard, string name)
			:base(hard, name)
		{
		}
		#endregion

		#region Set

        private event ChgFreq OnChgFreq;

		private event HardCtrl.GetData OnGetData;

		public void Set(int insCtrlN, ChgFreq onChgFreq, GetData onGetData, 
            AnalyseInject onBegSample, AnalyseStop onEndSample, CtrlsEnabled onInjectEnabled, AnalyseStop onRestart)
		{
			this.N = insCtrlN;
			this.OnChgFreq = onChgFreq;
			this.OnGetData = onGetData;
            this.ClearBuffer(); this.lstFreq = -1;
        }
		#endregion

        public SignalUnit SigUnit
        {
            get { return SignalUnit.mV; }
        }

        public int FilterNo { get; set; }
        public string CpFile { get; set; }
        public System.TimeSpan RunTime { get; set; }
        public Smooth Smoo { get; set; }

        Hamming h;
        public Hamming Hamm
        {
            get { return h; }
            set { h = value; }
        }

        public void ClearBuffer()
        {
            if(this.Hamm!=null)
                this.Hamm.ResetZ();
        }

        public void GetData(float value)
        {
            float fq = 20;
            // Fires only when the fixed rate differs from the last reported one, so after Set it
            // fires once and then stays quiet until the next Set.
            if (fq != lstFreq && this.OnChgFreq != null)
                this.OnChgFreq(this.N, lstFreq = fq);

            this.al.Add(value);

            // The tenth value added since the last flush makes Count 10, so the ten values are
            // copied to a float array in arrival order and the buffer is emptied; with no
            // OnGetData set they are dropped.
            if (this.al.Count>=10){
                if (this.OnGetData != null)
                    this.OnGetData(this.N, (float[])this.al.ToArray(typeof(float)));
                this.al.Clear();
            }
        }

        #region < IChannel.set_strs(params string[] strs) >

        public void set_strs(Color color, params string[] strs)
        {
            string s2 = "";
            for (int i = 0; i < strs.Length; i++)
                s2 += strs[i] + "\n";
        }
        #endregion

		#endregion
	}
}
