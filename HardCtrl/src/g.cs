/*
 * Holds application-wide helpers: licence flags read from an ET199 hardware key, grid and
 * colour-dialog helpers, file filter strings, array and geometry utilities, and routing for a
 * debug output window. The General, Gpc and Dad properties each call CHECK. CHECK runs at most
 * once every 500 ms until one full key session completes, and after that it never runs again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace HardCtrl {
    public class g {
        #region //Windows API
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr PostMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);
        #endregion

        public static uint Edition = (uint)0;
        public static byte Lang = 0;
        public static object dog = new object();
        /// <summary>
        /// Set only after a key session reaches output parsing. Early returns leave it false, so
        /// the check is retried later.
        /// </summary>
        private static bool chk = false;
        private static bool general = false;
        private static bool gpc = false;
        private static bool dad = false;

        private static int lstTick = 0;

        public static void CHECK() {
            if (chk) return;
            int tick = Environment.TickCount;
            // Math.Abs keeps the 500 ms throttle working when TickCount wraps to negative values.
            if (Math.Abs(tick - lstTick) < 500) return;
            lstTick = tick;

            lock (dog) {
                uint number = 0;
                // The first call passes a null buffer and only fills in the device count.
                uint ret = Et199.ETEnum(null, ref number);
                if (ret != 0xF0000004 && ret != 0) return;

                // The device list uses 56 bytes per device.
                byte[] et199_id = new byte[56 * number];
                if (Et199.ETEnum(et199_id, ref number) != Et199.ET_SUCCESS) return;
                if (Et199.ETOpen(et199_id) != Et199.ET_SUCCESS) return;

                uint pcb_length = 0;
                byte[] puc_customer = new byte[4];
                ret = Et199.ETControl(et199_id, 21u, null, 0, puc_customer, 4, ref pcb_length);
                if (ret != Et199.ET_SUCCESS) {
                    Et199.Msg(ret, "GET_CUSTOMER_NAME");
                    return;
                }

                string customer = Et199.HexStr(puc_customer);
                // Any other customer value ends the check and leaves every flag false.
                if (customer != "292EFB73") return;
                byte[] puc_atr = new byte[16];
                ret = Et199.ETControl(et199_id, 20u, null, 0, puc_atr, 16, ref pcb_length);
                if (ret != Et199.ET_SUCCESS) {
                    Et199.Msg(ret, "GET_DEVICE_ATR");
                    return;
                }

                byte ver = puc_atr[0];
                // Module flags come from the high three bits of the second ATR byte: 0x80 general,
                // 0x40 gpc, 0x20 dad.
                general =       (puc_atr[1] & 0x80) != 0;
                gpc =           (puc_atr[1] & 0x40) != 0;
                dad =           (puc_atr[1] & 0x20) != 0;

                byte[] puc_pin = System.Text.Encoding.ASCII.GetBytes("12341234");
                ret = Et199.ETVerifyPin(et199_id, puc_pin, 8, 0);
                if (ret != Et199.ET_SUCCESS) {
                    Et199.Msg(ret, "Verify: USER_PIN");
                    return;
                }

                Input input = new Input(){
                    time = (DateTime.Now).Ticks
                };
                byte[] inputs = input.Bytes;

                Output output = new Output();
                byte[] outputs = new byte[20];
                // The current time in ticks is sent to the key program, and the reply is cut to
                // the length the key reports.
                ret = Et199.ETExecute(et199_id, "0001", inputs, inputs.Length, outputs, outputs.Length, ref pcb_length);
                if (ret != Et199.ET_SUCCESS) {
                    Et199.Msg(ret, "ETExecute");
                    return;
                }

                Array.Resize(ref outputs, (int)pcb_length);
                output.Parse(outputs);
                // A reply that fails parsing clears every module flag but leaves Edition
                // unchanged. A valid reply sets Edition to its version, with negative versions
                // becoming 0.
                if (!output.ok) Reset();
                if (output.ok) {
                    if (output.version >= 0) Edition = (uint)output.version; else Edition = 0;
                }
                Et199.ETClose(et199_id);
            }
            chk = true;
        }

        public static void Reset() {
            bool bReset = false;
            dad = bReset;
            gpc = bReset;
            general = bReset;
        }
        public static bool General {
            get {
                CHECK();
                return general;
            }
        }
        public static bool Gpc {
            get {
                CHECK();
                return gpc;
            }
        }
        public static bool Dad {
            get {
                CHECK();
                return dad;
            }
        }
        public static bool HasModule {
            get {
                // Each operand calls CHECK, so this can start a key session.
                return General || Gpc || Dad;
            }
        }

        public static bool UsrAdmin = false;

        public static ColorDialog dlgColor = new ColorDialog();
        public static bool gvColorColumn_CellMouseDoubleClick(object sender, int column, System.Windows.Forms.DataGridViewCellMouseEventArgs e) {
            // Only a double-click on the given column's data rows opens the dialog. Header clicks
            // have a RowIndex of -1. The result is true only when the user confirms a colour.
            if (e.ColumnIndex == column && e.RowIndex >= 0) {
                DataGridViewCellStyle style = (sender as DataGridView).Rows[e.RowIndex].Cells[column].Style;
                dlgColor.Color = style.BackColor;
                if (dlgColor.ShowDialog() != System.Windows.Forms.DialogResult.OK) return false;
                // Setting the selection colour too keeps the chosen colour visible while the row
                // is selected.
                style.BackColor = style.SelectionBackColor = dlgColor.Color;
                return true;
            }
            else return false;
        }

        public const string pf_ic = ".ic";
        public const string pf_cp = ".cp";
        public static string Filter(string ext) {
            return Filter("", ext);
        }
        /// <summary>
        /// For example, Filter("Data", ".ic") gives "Data(*.ic)|*.ic".
        /// </summary>
        public static string Filter(string name, string ext) {
            return name + "(*" + ext + ")|*" + ext;
        }

        /// <summary>
        /// Seeding by day of year makes every run on the same day produce the same sequence.
        /// </summary>
        public static Random rdm = new Random(DateTime.Now.DayOfYear);

        public static void Append<T>(ref T[] array, T item) {
            Append(ref array, item, false);
        }
        /// <summary>
        /// A null array becomes empty first. With unique set, an item already present by Equals is
        /// skipped. Each append reallocates the array to grow it by one.
        /// </summary>
        public static void Append<T>(ref T[] array, T item, bool unique) {
            int length;
            if (array == null) array = new T[0];
            if (unique && Array.IndexOf(array, item) >= 0) return;
            length = array.Length;
            Array.Resize<T>(ref array, length + 1);
            array[length] = item;
        }
        public static float yFromX(PointF pt1, PointF pt2, float x) {
            // Linear interpolation through two points, extended past them as well. For (0,0) and
            // (10,20) at x=5, the result is 10. Equal X values give a float division by zero.
            return pt1.Y + (x - pt1.X) * (pt2.Y - pt1.Y) / (pt2.X - pt1.X);
        }
        public static bool Equal(Color color1, Color color2) {
            int argb1 = color1.ToArgb();
            int argb2 = color2.ToArgb();
            // Comparing ARGB values treats a named colour and an unnamed colour with the same
            // channels as equal, unlike Color's == operator.
            return argb1 == argb2;
        }

        private static OutputWin winOutput;
        public static OutputStyle[] opStyles = new OutputStyle[0];
        public static void ShowOutputWin() {
            if (winOutput == null) winOutput = new OutputWin();
            if (!winOutput.Visible) winOutput.ShowWin();
        }
        public static void DebugLine(OutputStyle style, bool send, string line) {
            // Output appears only if the window has been opened, is visible, and the style has
            // been enabled in opStyles. Lines get a short-time prefix, while DebugText appends raw
            // text.
            if (winOutput == null || !winOutput.Visible || Array.IndexOf(opStyles, style) < 0) return;
            string time = DateTime.Now.ToShortTimeString();
            winOutput.Append(send, true, time + " " + line);
        }
        public static void DebugText(OutputStyle style, bool send, string text) {
            if (winOutput == null || !winOutput.Visible || Array.IndexOf(opStyles, style) < 0) return;
            winOutput.Append(send, false, text);
        }

        /// <summary>
        /// Gives plain grids the look of MyGridView: no user-added rows, centred headers, the
        /// same colours and row height.
        /// </summary>
        public static void Gv_Apply(params DataGridView[] gvs) {
            foreach (DataGridView gv in gvs) {
                gv.AllowUserToAddRows = gv.AllowUserToDeleteRows = gv.AllowUserToResizeRows = false;
                gv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                gv.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                gv.RowHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                gv.BackgroundColor = Color.AliceBlue;
                gv.RowTemplate.Height = 18;
                gv.DefaultCellStyle.SelectionBackColor = Color.PaleTurquoise;
                gv.DefaultCellStyle.SelectionForeColor = Color.Black;
            }
        }

        public static bool MsgCancel(string text, string caption) {
            // Returns true when the user picks Cancel.
            return MessageBox.Show(text, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel;
        }
    }
}
