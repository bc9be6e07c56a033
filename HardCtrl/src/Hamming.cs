/*
 * Designs a windowed-sinc low-pass FIR filter and runs it over a sample stream in blocks of M
 * samples. SetWinWidth gets M from CalcuM, multiplies the ideal response from ideal_lp by the
 * window from hamming, and sizes the block buffer dds to M. GetData fills dds, and each full block
 * goes through filter, whose tail z carries the overlap into the next block. ResetZ drops z and
 * the buffered count, so stale data never mixes with a new filter.
 */
using System;
using System.Windows.Forms;

namespace HardCtrl {
    /// <summary>海明窗</summary>
	public class Hamming {
		double[] h = null; 
        double[] z = null;
		float[] dds = null;

        /// <summary>
        /// Created on first use and reused for every later call.
        /// </summary>
        static HammingDlg dlgHamming = null;
		public static DialogResult ShowDialog(Hamming hamming) {
			if (dlgHamming == null) dlgHamming = new HammingDlg();
			return dlgHamming.ShowDialog(hamming);
		}

		public event DataProced OnDataProced;
        public Hamming() {
            SetWinWidth(0.001f, 0.05f);
        }
        float n_Wa, n_Wb;
        public float Wa { get { return n_Wa; } set { n_Wa = value; } }
        public float Wb { get { return n_Wb; } set { n_Wb = value; } }
        /// <summary>
        /// Converts both edges in place to radians and sizes the filter from the transition width.
        /// Example: 0.001 and 0.05 give s ≈ 0.1539, 20.7345/s ≈ 134.7, ceiling 135, so M = 136.
        /// Since s &lt; π, M is at least 8. Bad input shows a message and returns -1.
        /// </summary>
        public static int CalcuM(ref float wa, ref float wb) {
            if (!(0 < wa && wa < 1 && 0 < wb && wb < 1)) {
                MessageBox.Show("频率要求: (0, 1)");
                return -1;
            }
            if (wa >= wb) {
                MessageBox.Show("频率： wa < wb");
                return -1;
            }
            wa = Convert.ToSingle(wa * Math.PI); // 换为自然频率
            wb = Convert.ToSingle(wb * Math.PI); // 换为自然频率
            float s = wb - wa;
            int M = (int)Math.Ceiling(20.734511513692635 / s) + 1;
            return M;
        }
        /// <summary> 重置滤波器 , wa, wb为相对频率(0, 1)</summary>
        /// <param name="wa">相对频率</param>
        /// <param name="wb">相对频率</param>
        public bool SetWinWidth(float wa, float wb) {
            Wa = wa;
            Wb = wb;
            int M = CalcuM(ref wa, ref wb);
            // On failure h and dds keep their previous contents.
            if (M <= 0) return false;
            // Cutoff is the midpoint of the two edges, already in radians after CalcuM.
            float wc = (wa+wb)/2;
            double[] h0 = ideal_lp(wc, M);
            double[] wnd = hamming(M);
			h = new double[M];
			for (int i = 0; i < M; i++) {
                h[i] = h0[i] * wnd[i];
			}
			// Creates dds when it is null; old contents are ignored because ResetZ zeroes
			// BufferLen.
			Array.Resize<float>(ref dds, M);
            ResetZ();
			return true;
		}
		public void ResetZ() {
            BufferLen = 0;
			z = null;
		}
		/// <summary> 窗长度M </summary>
		public int M { get { return dds.Length; } }
        private int n_BufferLen;
        /// <summary> 缓冲数据数目 </summary>
		public int BufferLen { get { return n_BufferLen; } private set { n_BufferLen = value; } }
        /// <summary> 缓冲数据 </summary>
		public float[] Buffer {
			get {
				float[] buf = new float[BufferLen];
				Array.Copy(dds, buf, BufferLen);
				return buf;
			}
		}
		/// <summary> 加入数据, 并触发Hammem处理事件(OnDataProced) </summary>
		/// <param name="dots">数据点 </param>
		public void GetData(params float[] dots) {
			if (dots.Length == 0) return;
			// Samples collect in dds until M are held; any remainder stays buffered for the next
			// call.
			int idx = 0;
			while (true) {
				// 加入数据
				while (BufferLen < M && idx < dots.Length) {
					dds[BufferLen++] = dots[idx++];
				}
				if (BufferLen < M) break;
				// 触发
				if (OnDataProced != null) {
					// The first full block only primes z, and its output is not raised. With no
					// subscriber, blocks are dropped and z does not advance.
					bool first = z == null;
					if (first) z = new double[M - 1];
					float[] outp = filter(h, dds, ref z);
					if (!first) OnDataProced(outp);
				}
				BufferLen = 0;
				// 加入剩余部分
				if (idx >= dots.Length) break;
			}
		}

        /// <summary> 生成理想的低通滤波器(相对频率:0~1) </summary>
        /// <returns> 理想的低通滤波器</returns>
        double[] ideal_lp(float wc, int M) {
            // (M-1)/2 is integer division, and the offset keeps k from ever being zero. For M =
            // 136, k runs from about -67 to 68 and never hits 0.
            double M2 = (M - 1) / 2 - 1.0E-6;
            double[] idLP = new double[M];
            for (int n = 0; n < M; n++) {
                double k = n - M2;
                idLP[n] = Math.Sin(wc * k) / (k * Math.PI);
            }
            return idLP;
        }
        double[] hamming(int M) {
            double[] w = new double[M];
            // M is at least 8, so M-1 is never zero.
            double q = 2 * Math.PI / (M - 1);
            for (int n = 0; n < M; n++) w[n] = 0.54 - 0.46 * Math.Cos(q * n);
            return w;
        }
        /// <summary> 运做滤波器 </summary>
        /// <param name="h">滤波器</param>
        /// <param name="x">输入数据</param>
        /// <param name="z">上次运算的尾巴, 若z不为空时修改</param>
        /// <returns> 运算完成的数据 </returns>
        float[] filter(double[] h, float[] x, ref double[] z) {
            int M = h.Length;
            float[] y = new float[M];
            for (int i = 0; i < M; i++) {
                // Convolution terms whose inputs lie inside this block.
                for (int j = 0; j <= i && j < M; j++) y[i] += Convert.ToSingle(h[j] * x[i - j]);
                // Adds the tail carried from the previous block to the first M-1 outputs.
                if (i < M - 1) y[i] = Convert.ToSingle(y[i] + z[i]);
            }
            // Cleared because the next loop accumulates with +=.
            for (int i = 0; i < z.Length; i++) z[i] = 0;
            for (int i = 0; i < M - 1; i++) {
			    int k = M - 1;
                // z[i] sums h[j]·x[M+i-j], the convolution terms that fall at position i of the
                // next block.
                for (int j = i + 1; j < M; j++) z[i] += h[j] * x[k--];
            }
            return y;
        }
	}
}
