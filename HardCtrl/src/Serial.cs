/*
 * Supplies unit label strings for display and a moving-average smoother for streamed float
 * samples. Smooth keeps a window of raw samples and a running sum, and it emits smoothed values in
 * batches of ten through its OnDataProced event. Buffer lets callers read values that have not
 * been sent yet.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace HardCtrl {
	/// <summary>
	/// Short unit suffixes without brackets; Unit inherits them and adds bracketed labels.
	/// </summary>
	public class unit {
        public const string time = "min";
        public const string mau = "mAu";
        public const string mv = "mV";
        public const string area = ".s";
    }
	public class Unit:unit {
        public const string Amount      = "[-]";
        public const string Volumn      = "[µL]";
        public const string mAu         = "[mAu]";
        public const string mV          = "[mV]";
        public const string Time        = "[min]";
        public const string Temp        = "[℃]";
        public const string Flow        = "[mL/min]";
        public const string Press       = "[psi]";
        public const string nm          = "[nm]";
    }

    /// <summary> 数据平滑处理 </summary>
    public class Smooth {
        /// <summary>
        /// Raw samples inside the current window; whole is kept equal to their sum.
        /// </summary>
        private Queue<float> dds = new Queue<float>();
        private int   winWidth;
        private int   halfWidth { get; set; }
        private float whole;
        /// <summary>
        /// Counts samples since the last full recomputation of whole.
        /// </summary>
        private int   iw = 0;
		private ArrayList values = new ArrayList();
		private DataProced al;
        /// <summary> 构造函数 </summary>
        public Smooth() {
			// A width of 19 gives halfWidth 9.
			WinWidth  = 19;
		}
        /// <summary> 平滑窗口宽度 </summary>
        public int WinWidth {
            get {
                return winWidth;
            }
            set {
                winWidth  = value;
                // Setting the width clears all buffered state, so any unsent smoothed values are
                // lost.
                halfWidth = value / 2;
                Reset();
            }
        }
        /// <summary> 重置 </summary>
        public void Reset() {
            dds .Clear();
            values.Clear();
            whole = 0;
            iw    = 0;
        }
        public float[] Buffer {
			get {
                // Returns the unsent smoothed values, followed by the raw queued samples from
                // index halfWidth onward, without changing any state.
                ArrayList al = (ArrayList)values.Clone();
				if (dds.Count > halfWidth) {
					float[] darr = dds.ToArray();
					for (int i = halfWidth; i < darr.Length; i++) {
						al.Add(darr[i]);
					}
				}
				return (float[])al.ToArray(typeof(float));
			}
		}
        /// <summary> 数据加入缓冲队列 </summary>
        /// <param name="dots">数据</param>
        public void GetData(params float[] dots) {
            if (dots.Length == 0) return;
            for (int i = 0; i < dots.Length; i++) {
                dds.Enqueue(dots[i]);
                whole += dots[i];
                // Every 10000 samples the sum is rebuilt from the queue, which discards rounding
                // drift from repeated float adds and subtracts.
                if (++iw >= 10000) {
                    iw = 0;
                    float[] darr = dds.ToArray();
                    whole = 0;
                    for (int j = 0; j < darr.Length; j++) whole += darr[j];
                }

                // The first halfWidth samples pass through unsmoothed. With width 19, samples 1–9
                // are emitted raw, samples 10–19 emit nothing, and from sample 20 each input emits
                // the mean of the latest 19.
                if (dds.Count <= halfWidth) {
                    add_value(dots[i]);
                    continue;
                }
                if (dds.Count > winWidth) {
                    while (dds.Count > winWidth) {
                        whole -= dds.Dequeue();
                    }
                    add_value(whole / dds.Count);
                }
            }
        }
		private void add_value(float value) {
			values.Add(value);
			// Values are delivered in groups of ten. While no handler is attached, they keep
			// accumulating here.
			if (values.Count >= 10 && al != null) {
				al((float[])values.ToArray(typeof(float)));
				values.Clear();
			}
		}
        /// <summary>
        /// One dialog instance is created on first use and reused afterwards.
        /// </summary>
        private static SmoothDlg dlgSmooth;
        public static DialogResult ShowDialog(Smooth smooth) {
            if (dlgSmooth == null) dlgSmooth = new SmoothDlg();
            return dlgSmooth.ShowDialog(smooth);
        }
        /// <summary> 添加/删除 数据平滑处理事件 </summary>
        public event DataProced OnDataProced {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				this.al += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				this.al -= value;
			}
		}
	}
}
