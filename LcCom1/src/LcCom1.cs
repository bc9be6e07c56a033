/*
 * Drives a liquid-chromatography setup over one serial port: two pumps, a detector and two data
 * channels, plus the detector's settings page and its data record. Commands from the controls are
 * queued by SendCmd and written one at a time by tmrSend_Tick, spaced at least a second apart.
 * Replies come back through sp_DataReceived, or through the mono_poll thread on Mono, and are
 * routed to the control that sent the command or to the control whose id matches. The command,
 * listening and closing fields are shared state between the sender, the receiver and the
 * port-closing code in InstruWin.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using HardCtrl;

namespace LcCom1
{
    public class LcCom1Hard : Hard
    {
        /// <summary>
        /// Static, so every LcCom1Hard instance and both pumps share the same two page objects.
        /// </summary>
        private static PumpPage pumpPage = new PumpPage();
        private static DtcrPage dtcrPage = new DtcrPage();
        public static LcCom1Dlg dlgLcCom1;
        public SerialPort sp;
        /// <summary>
        /// Control that sent the last written command; one-byte acknowledgements are handed to it.
        /// </summary>
        public Ctrl command;

        private LcCom1Strs strs = new LcCom1Strs();
        private Queue<KeyValuePair<LcCom1Ctrl, byte[]>> cmds = new Queue<KeyValuePair<LcCom1Ctrl, byte[]>>();
        /// <summary>
        /// Tick of the last send, plus one; tmrSend_Tick compares against it to space out writes.
        /// </summary>
        private int lstTick = Environment.TickCount;
        private Timer tmrSend = new Timer();
        public bool listening = false, closing = false;
        private byte[] data = new byte[16];

        public string PortName = "";

        //--- 构造 ---
        public LcCom1Hard()
        {
            //--- 发送定时器 ---
            tmrSend.Interval = 800;
            tmrSend.Tick += new EventHandler(tmrSend_Tick);
            tmrSend.Enabled = false;

            //--- 串口 ---
            sp = new SerialPort();
            sp.BaudRate = 9600;
            sp.DataBits = 8;
            sp.StopBits = StopBits.One;
            try { sp.ReceivedBytesThreshold = 1; } catch (NotImplementedException) { }  //--- Mono 未实现 ---
            sp.DataReceived += new SerialDataReceivedEventHandler(sp_DataReceived);

            //--- 名称 ---
            Name = "液相串口";

            //--- 通道 ---
            ctrls = new Ctrl[5];
            // Order matters: GetData maps external inputs 0 and 1 to indices 3 and 4, and Clone
            // copies controls by index.
            ctrls[0] = new Pump(this, strs.Pump + "1", 0);
            ctrls[1] = new Pump(this, strs.Pump + "2", 1);
            ctrls[2] = new Detector(this, strs.Detector, 1);
            ctrls[3] = new Channel(this, strs.Channel + "1");
            ctrls[4] = new Channel(this, strs.Channel + "2");

            ctrls[0].CtrlPageStyle = ctrls[1].CtrlPageStyle = pumpPage;
            ctrls[2].CtrlPageStyle = dtcrPage;

            dlgSetup = new LcCom1Dlg();
        }

        public override object Clone()
        {
            // A fresh instance gets its own port, timer and queue; only the port name and
            // per-control settings are carried over.
            LcCom1Hard theHard = new LcCom1Hard();

            theHard.PortName = PortName;

            // Relies on the constructor building the same five controls in the same order on both
            // sides.
            for (int i = 0; i < theHard.ctrls.Length; i++)
                theHard.ctrls[i].LoadFrom(ctrls[i]);

            return theHard;
        }

        //--- 串口连接 ---
        public override bool Linking
        {
            get 
            {
                // True only when the saved port name appears among the ports the system reports
                // right now.
                string[] serialNames = SerialPort.GetPortNames();
                for(int i = 0; i<serialNames.Length; i++)
                    if (serialNames[i] == PortName) return true;
                return false;
            }
        }

        //--- 带图形界面 ---
        public override void InstruWin(bool open)
        {
            try {
                if (open) {
                    if (!sp.IsOpen && !string.IsNullOrEmpty(PortName)) {
                        sp.PortName = PortName;
                        sp.Open();
                        // On Mono the DataReceived event is not raised, so a background thread
                        // polls the port instead.
                        if (Type.GetType("Mono.Runtime") != null) new System.Threading.Thread(mono_poll) { IsBackground = true }.Start();
                    }
                    tmrSend.Enabled = true;
                }
                else {
                    tmrSend.Enabled = false;
                    if (sp.IsOpen) {
                        // Tells the receive path to stop, then pumps UI messages until any handler
                        // already running clears listening, so the port is not closed under an
                        // active Read.
                        closing = true;
                        while (listening) Application.DoEvents();
                        sp.Close();
                        closing = false;
                    }
                }
            }
            catch (Exception ex) {
                // Open or close failures, such as a busy or missing port, are shown to the user
                // rather than thrown.
                MessageBox.Show(ex.Message);
            }
        }


        //--- Mono 不触发 DataReceived: 轮询串口, 有数据时调用同一接收函数 ---
        void mono_poll()
        {
            // Calls the same handler as the event with null arguments every 20 ms while bytes are
            // waiting; once the port closes, the loop or the thrown exception ends the thread.
            try { while (sp.IsOpen) { if (!closing && sp.BytesToRead > 0) sp_DataReceived(sp, null); System.Threading.Thread.Sleep(20); } }
            catch (Exception) { }  //--- 串口已关闭 ---
        }

        /* 命令列表管理 */
        public void SendCmd(LcCom1Ctrl ctrl, byte[] cmd)
        { cmds.Enqueue(new KeyValuePair<LcCom1Ctrl, byte[]>(ctrl, cmd)); tmrSend_Tick(null, null); }

        //--- 序列发送 ---
        void tmrSend_Tick(object sender, EventArgs e)
        {
            if (!sp.IsOpen) return;  //--- 串口关闭 ---
            if (cmds.Count == 0) return;  //--- 没有命令 ---

            //--- 快速发送,发现错误 ---
            int now = Environment.TickCount;
            // Example: last write at tick 5000 sets lstTick to 5001; a tick at 5900 gives 899 and
            // waits, one at 6001 gives 1000 and sends.
            if (now - lstTick < 1000) return;

            KeyValuePair<LcCom1Ctrl, byte[]> next = cmds.Dequeue();
            byte[] cmd = next.Value;
            //--- 回答属于写出的命令 ---
            command = next.Key;
            // Records the two characters at offsets 4 and 5 on the sending control, so every
            // command must be at least six bytes long.
            next.Key.cmd_pfc = "" + (char)cmd[4] + (char)cmd[5];
            sp.Write(cmd, 0, cmd.Length);
            // Throttles only the rate of writes. It does not wait for a reply, so a command can go
            // out before the previous one is answered.
            lstTick = now + 1;
        }

        /* 接收数据并分析 */
        void sp_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Set by InstruWin while closing the port; bailing out here keeps the wait loop there
            // from stalling.
            if (closing) return;
            try
            {
                listening = true;  //--- 进入接收函数 ---

                // Reads everything buffered at this moment and treats its length as the reply
                // type.
                byte[] data = new byte[sp.BytesToRead];
                sp.Read(data, 0, data.Length);
                switch (data.Length)
                {
                    case 1:
                        byte b0 = data[0];  //--- 第一个字节 ---
                        switch (b0)  //--- 特定回答 ---
                        {
                            case 0x23:  //--- 已接收 ---
                            case 0x24:  //--- 发送错误 ---
                            case 0x25:  //--- 接收错误 ---
                                (command as LcCom1Ctrl).Parse(data);
                                // After an acknowledgement, tries to send the next queued command;
                                // the one-second spacing in tmrSend_Tick still applies.
                                tmrSend_Tick(null, null);  //--- 送下个命令 ---
                                break;
                            default:
                                MessageBox.Show("单字节: " + BitConverter.ToString(data));
                                break;
                        }
                        break;
                    case 16:  //--- 16字节回答 ---
                        short ch_sum = 0;  //--- 检查和 ---
                        // Sums bytes 0 to 11 in a short (at most 12 × 255 = 3060, so no overflow)
                        // and keeps the low byte.
                        for (int i = 0; i <= 11; i++) ch_sum += data[i];
                        ch_sum %= 256;
                        // The device sends the checksum as three ASCII decimal digits in bytes 12
                        // to 14. Example: a sum of 300 gives 300 % 256 = 44, so the bytes must be
                        // '0', '4', '4'.
                        string chksum = ch_sum.ToString().PadLeft(3, '0');
                        if (data[12] != chksum[0] || data[13] != chksum[1] || data[14] != chksum[2])
                        {
                            // A frame with a bad checksum is dropped silently, and no next command
                            // is sent from here.
                            break;  //--- 检验错误 ---
                        }

                        // Every control whose two id bytes equal bytes 1 and 2 parses the frame,
                        // so more than one control can take the same reply.
                        for (int i = 0; i < ctrls.Length; i++)  //--- 设备达识 ---
                        {
                            LcCom1Ctrl hardC = ctrls[i] as LcCom1Ctrl;
                            if (hardC.id[0] == data[1] && hardC.id[1] == data[2])
                                hardC.Parse(data);
                        }

                        // When byte 4 equals 0x39, the next command is not started from here and
                        // waits for the timer.
                        if (data[4] != 0x39) tmrSend_Tick(null, null);  //--- 送下个命令 ---
                        break;

                    default:
                        // Any other length is shown raw in hex.
                        MessageBox.Show(data.Length + "字节,内容:\n" + BitConverter.ToString(data));
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { listening = false; }  //--- 退出接收函数 ---
        }


        /* 接收外部数据 */
        public void GetData(int insCtrlN, float value)
        {
            // Only inputs 0 and 1 exist; any other index is ignored.
            if (insCtrlN < 0 || insCtrlN > 1) return;
            Channel theCtrl = ctrls[3 + insCtrlN] as Channel;
            theCtrl.GetData(value);
        }


        /// <summary>
        /// Writes the port name after the base data; Load must read in the same order.
        /// </summary>
        public override void Save(BinaryWriter bw)
        {
            base.Save(bw);
            bw.Write(PortName);
        }

        public override void Load(BinaryReader br)
        {
            base.Load(br);
            PortName = br.ReadString();
        }

    }

    /// <summary>
    /// Detector page: a one-column grid of read-only device values, with editing controls placed
    /// beside the matching rows.
    /// </summary>
    public class DtcrPage : CtrlPage
    {
        //--- 界面变量 ---
        private DataGridViewRowCollection gvrc;

        /// <summary>
        /// Row indices of the grid; the constructor sets RowCount to 11 to match, and the Top
        /// offsets below are computed from them.
        /// </summary>
        private readonly int
            r_id = 0, r_serialH = 1, r_serialL = 2, r_status1 = 3, r_status2 = 4, r_version = 5,
            r_ref = 6, r_sig = 7, r_wave = 8, r_event = 9, r_error = 10;
        LcCom1Strs strs = new LcCom1Strs();

        #region 界面变量

        private DataGridView gvDtcr;
        private DataGridViewTextBoxColumn clmdtRead;
        private TextBox tbWave1;
        private TextBox tbWave2;
        private ComboBox cbTimes;
        private ComboBox cbRanges;
        private Button btnOpenLgt;
        private Button btnCloseLgt;
        private Button btnInitWave;
        private Button btnAutoZero;
        private Button btnAuStop;
        private Button btnAuStart;
        private TextBox tbOutEvent;
        private ComboBox cbLight;
        private System.ComponentModel.IContainer components = null;

        #endregion

        //--- 构造 ---
        public DtcrPage()
        {
            InitializeComponent();
            g.Gv_Apply(gvDtcr);
            clmdtRead.HeaderText = strs.Read;

            //--- 界面初始化 ---
            gvrc = gvDtcr.Rows;  //--- 行集合

            gvDtcr.RowCount = 11;  //--- 行数 ---
            gvrc[r_id].HeaderCell.Value = "ID";
            gvrc[r_serialH].HeaderCell.Value = strs.Serial + ".H";
            gvrc[r_serialL].HeaderCell.Value = strs.Serial + ".L";
            gvrc[r_status1].HeaderCell.Value = strs.Status + "1";
            gvrc[r_status2].HeaderCell.Value = strs.Status + "2";
            gvrc[r_version].HeaderCell.Value = strs.Version;
            gvrc[r_ref].HeaderCell.Value = "ref*";
            gvrc[r_sig].HeaderCell.Value = "sig*";
            gvrc[r_wave].HeaderCell.Value = strs.Wave + "[nm]";
            gvrc[r_event].HeaderCell.Value = strs.Event;
            gvrc[r_error].HeaderCell.Value = strs.Error;
            btnAuStop.Text = "Au" + strs.Stop;
            btnAuStart.Text = "Au" + strs.Start;
            btnOpenLgt.Text = strs.OpenLgt;
            btnCloseLgt.Text = strs.CloseLgt;
            btnInitWave.Text = strs.InitWave;
            btnAutoZero.Text = strs.AutoZero;
            cbLight.Items.Add(strs.DeLgt);
            cbLight.Items.Add(strs.WoLgt);

            cbTimes.Items.AddRange(Detector.times);
            cbRanges.Items.AddRange(Detector.ranges);

            //--- 设备界面位置 ---
            int top_mostUp = gvDtcr.Top + gvDtcr.ColumnHeadersHeight - 2,
                heightY = gvDtcr.RowTemplate.Height;
            // Lines each control up with its grid row. Example: a header height H and rows of 23
            // put the wave boxes at gvDtcr.Top + H − 2 + 8 × 23 − 3.
            cbLight.Top = btnOpenLgt.Top = btnCloseLgt.Top = top_mostUp + r_status1 * heightY - 3;
            cbTimes.Top = cbRanges.Top = top_mostUp + r_status2 * heightY + 3;
            tbWave1.Top = tbWave2.Top = top_mostUp + r_wave * heightY - 3;
            tbOutEvent.Top = top_mostUp + r_event * heightY + 3;

            Name = strs.Detector;

            //--- 数据对象 ---
            data = new DtcrData();
            // This page keeps its own DtcrData object instead of sharing one.
            Shared = false;
        }

        //--- 数据刷新函数 ---
        override protected void ref_data(bool read)
        {
            // Runs through Invoke so the grid and combo boxes are touched on the UI thread,
            // whichever thread triggered the refresh.
            EventHandler beCalled = delegate(object sender, EventArgs e)
            {
                Detector theCtrl = ctrls[0] as Detector;
                if (theCtrl == null) return; //--- 没有控件 ---

                DtcrData theD = data as DtcrData;  //--- 数据对象 ---

                if (read)  //--- 数据 => 界面 ---
                {
                    int cln_read0 = clmdtRead.Index;  //--- 读取列 ---

                    gvrc[r_id].Cells[cln_read0].Value = theD.id;
                    gvrc[r_serialH].Cells[cln_read0].Value = theD.cSerialH;
                    gvrc[r_serialL].Cells[cln_read0].Value = theD.cSerialL;
                    gvrc[r_status1].Cells[cln_read0].Value = theD.cStatus1;
                    gvrc[r_status2].Cells[cln_read0].Value = theD.cStatus2;
                    gvrc[r_version].Cells[cln_read0].Value = theD.version;
                    gvrc[r_ref].Cells[cln_read0].Value = theD.ref_;
                    gvrc[r_sig].Cells[cln_read0].Value = theD.sig_;
                    gvrc[r_wave].Cells[cln_read0].Value = theD.cWave;
                    gvrc[r_event].Cells[cln_read0].Value = theD.cEvent;
                    gvrc[r_error].Cells[cln_read0].Value = theD.cError;

                    // Each stored index must fall within the combo box's items, or setting
                    // SelectedIndex throws.
                    cbLight.SelectedIndex = theD.light;
                    cbTimes.SelectedIndex = theD.time;
                    cbRanges.SelectedIndex = theD.range;
                    tbWave1.Text = theD.wave1;
                    tbWave2.Text = theD.wave2;
                    tbOutEvent.Text = theD.out_event;
                }
                else  //--- 界面 => 数据 ---
                {
                    // Writing back hands the page's data object itself to the detector, not a
                    // copy.
                    theCtrl.dtcrD = theD;
                }
            };

            //--- 界面刷新 ---
            base.ref_data(read);
            Invoke(beCalled);
        }
        #region 事件响应

        private void gvDtcr_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            int rowN = e.RowIndex, clnN = e.ColumnIndex;
            // Header clicks have a negative row index and are ignored.
            if (rowN < 0) return;

            Detector theCtrl = ctrls[0] as Detector;

            if (clnN == clmdtRead.Index) //--- 点中读取列 ---
            {
                // Only rows up to the wave row have a read command; clicks on the event and error
                // rows do nothing.
                if (rowN == r_id)       theCtrl.rID();
                else if (rowN == r_serialH)  theCtrl.rSerialH();
                else if (rowN == r_serialL)  theCtrl.rSerialL();
                else if (rowN == r_status1)  theCtrl.rStatus1();
                else if (rowN == r_status2)  theCtrl.rStatus2();
                else if (rowN == r_version) theCtrl.rVersion();
                else if (rowN == r_ref)     theCtrl.rRef();
                else if (rowN == r_sig)     theCtrl.rSig();
                else if (rowN == r_wave)     theCtrl.rWave();
            }
        }

        /// <summary>
        /// Shared by both wave boxes, so pressing Enter in either one sends both values.
        /// </summary>
        private void tbWave_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter) return;  //--- 不是回车 ---

            Detector theCtrl = ctrls[0] as Detector;
            DtcrData theD = theCtrl.dtcrD;
            // The text is stored even when it is not a number; the command goes out only when both
            // boxes parse as integers.
            theD.wave1 = tbWave1.Text;
            theD.wave2 = tbWave2.Text;

            int theValue, theValue2;
            if(!int.TryParse(theD.wave1, out theValue)) return;
            if(!int.TryParse(theD.wave2, out theValue2)) return;
            theCtrl.wWave(theValue, theValue2);
        }

        private void cbs_SelectionChangeCommitted(object sender, EventArgs e)
        {
            Detector theCtrl = ctrls[0] as Detector;
            DtcrData theD = theCtrl.dtcrD;
            ComboBox cb = sender as ComboBox;
            int n = cb.SelectedIndex;

            // Stores the new index in the detector data and sends it in one step.
            // SelectionChangeCommitted fires only on user changes, so ref_data setting
            // SelectedIndex sends no commands.
            if (cb == cbTimes) theCtrl.wTime(theD.time = n);
            if (cb == cbRanges) theCtrl.wRange(theD.range = n);
            if (cb == cbLight) theCtrl.wLight(theD.light = n);
        }

        private void btnLgt_Click(object sender, EventArgs e)
        {
            Detector theCtrl = ctrls[0] as Detector;
            if (sender == btnOpenLgt) theCtrl.wOpenLgt();
            if (sender == btnCloseLgt) theCtrl.wCloseLgt();
        }

        private void btnInitWave_Click(object sender, EventArgs e)
        {
            Detector theCtrl = ctrls[0] as Detector;
            theCtrl.wInitWave();
        }

        private void btnAutoZero_Click(object sender, EventArgs e)
        {
            Detector theCtrl = ctrls[0] as Detector;
            theCtrl.wAutoZero();
        }

        private void btnAu_Click(object sender, EventArgs e)
        {
            Detector theCtrl = ctrls[0] as Detector;
            // The stop button sends 0 and the start button sends 1.
            theCtrl.wAu(sender == btnAuStop ? 0 : 1);
        }

        private void tbOutEvent_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter) return;  //--- 不是回车 ---

            Detector theCtrl = ctrls[0] as Detector;
            DtcrData theD = theCtrl.dtcrD;
            // Kept even if unparsable, but a command is sent only for an integer.
            theD.out_event = tbOutEvent.Text;

            int theValue;
            if (!int.TryParse(theD.out_event, out theValue)) return;
            theCtrl.wOutEvent(theValue);
        }
        #endregion


        #region 组件设计器生成的代码

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The vertical positions set here are replaced in the constructor to match the grid rows;
        /// only the horizontal ones remain in effect.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.gvDtcr = new System.Windows.Forms.DataGridView();
            this.clmdtRead = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbWave1 = new System.Windows.Forms.TextBox();
            this.tbWave2 = new System.Windows.Forms.TextBox();
            this.cbTimes = new System.Windows.Forms.ComboBox();
            this.cbRanges = new System.Windows.Forms.ComboBox();
            this.btnOpenLgt = new System.Windows.Forms.Button();
            this.btnCloseLgt = new System.Windows.Forms.Button();
            this.btnInitWave = new System.Windows.Forms.Button();
            this.btnAutoZero = new System.Windows.Forms.Button();
            this.btnAuStop = new System.Windows.Forms.Button();
            this.btnAuStart = new System.Windows.Forms.Button();
            this.tbOutEvent = new System.Windows.Forms.TextBox();
            this.cbLight = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.gvDtcr)).BeginInit();
            this.SuspendLayout();
            // 
            // gvDtcr
            // 
            this.gvDtcr.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvDtcr.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmdtRead});
            this.gvDtcr.Dock = System.Windows.Forms.DockStyle.Left;
            this.gvDtcr.Location = new System.Drawing.Point(0, 0);
            this.gvDtcr.Name = "gvDtcr";
            this.gvDtcr.RowHeadersWidth = 120;
            this.gvDtcr.RowTemplate.Height = 23;
            this.gvDtcr.Size = new System.Drawing.Size(268, 250);
            this.gvDtcr.TabIndex = 0;
            this.gvDtcr.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gvDtcr_CellMouseClick);
            // 
            // clmdtRead
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.clmdtRead.DefaultCellStyle = dataGridViewCellStyle1;
            this.clmdtRead.HeaderText = "Read";
            this.clmdtRead.Name = "clmdtRead";
            this.clmdtRead.ReadOnly = true;
            this.clmdtRead.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmdtRead.Width = 130;
            // 
            // tbWave1
            // 
            this.tbWave1.Location = new System.Drawing.Point(273, 178);
            this.tbWave1.Name = "tbWave1";
            this.tbWave1.Size = new System.Drawing.Size(56, 22);
            this.tbWave1.TabIndex = 1;
            this.tbWave1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbWave_KeyDown);
            // 
            // tbWave2
            // 
            this.tbWave2.Location = new System.Drawing.Point(335, 178);
            this.tbWave2.Name = "tbWave2";
            this.tbWave2.Size = new System.Drawing.Size(56, 22);
            this.tbWave2.TabIndex = 1;
            this.tbWave2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbWave_KeyDown);
            // 
            // cbTimes
            // 
            this.cbTimes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTimes.FormattingEnabled = true;
            this.cbTimes.Location = new System.Drawing.Point(274, 138);
            this.cbTimes.Name = "cbTimes";
            this.cbTimes.Size = new System.Drawing.Size(55, 22);
            this.cbTimes.TabIndex = 2;
            this.cbTimes.SelectionChangeCommitted += new System.EventHandler(this.cbs_SelectionChangeCommitted);
            // 
            // cbRanges
            // 
            this.cbRanges.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRanges.FormattingEnabled = true;
            this.cbRanges.Location = new System.Drawing.Point(335, 138);
            this.cbRanges.Name = "cbRanges";
            this.cbRanges.Size = new System.Drawing.Size(69, 22);
            this.cbRanges.TabIndex = 2;
            this.cbRanges.SelectionChangeCommitted += new System.EventHandler(this.cbs_SelectionChangeCommitted);
            // 
            // btnOpenLgt
            // 
            this.btnOpenLgt.Location = new System.Drawing.Point(335, 109);
            this.btnOpenLgt.Name = "btnOpenLgt";
            this.btnOpenLgt.Size = new System.Drawing.Size(55, 23);
            this.btnOpenLgt.TabIndex = 3;
            this.btnOpenLgt.Text = "Open";
            this.btnOpenLgt.UseVisualStyleBackColor = true;
            this.btnOpenLgt.Click += new System.EventHandler(this.btnLgt_Click);
            // 
            // btnCloseLgt
            // 
            this.btnCloseLgt.Location = new System.Drawing.Point(396, 109);
            this.btnCloseLgt.Name = "btnCloseLgt";
            this.btnCloseLgt.Size = new System.Drawing.Size(55, 23);
            this.btnCloseLgt.TabIndex = 3;
            this.btnCloseLgt.Text = "Close";
            this.btnCloseLgt.UseVisualStyleBackColor = true;
            this.btnCloseLgt.Click += new System.EventHandler(this.btnLgt_Click);
            // 
            // btnInitWave
            // 
            this.btnInitWave.Location = new System.Drawing.Point(480, 109);
            this.btnInitWave.Name = "btnInitWave";
            this.btnInitWave.Size = new System.Drawing.Size(116, 23);
            this.btnInitWave.TabIndex = 3;
            this.btnInitWave.Text = "InitWave";
            this.btnInitWave.UseVisualStyleBackColor = true;
            this.btnInitWave.Click += new System.EventHandler(this.btnInitWave_Click);
            // 
            // btnAutoZero
            // 
            this.btnAutoZero.Location = new System.Drawing.Point(480, 137);
            this.btnAutoZero.Name = "btnAutoZero";
            this.btnAutoZero.Size = new System.Drawing.Size(116, 23);
            this.btnAutoZero.TabIndex = 3;
            this.btnAutoZero.Text = "AutoZero";
            this.btnAutoZero.UseVisualStyleBackColor = true;
            this.btnAutoZero.Click += new System.EventHandler(this.btnAutoZero_Click);
            // 
            // btnAuStop
            // 
            this.btnAuStop.Location = new System.Drawing.Point(480, 8);
            this.btnAuStop.Name = "btnAuStop";
            this.btnAuStop.Size = new System.Drawing.Size(55, 23);
            this.btnAuStop.TabIndex = 3;
            this.btnAuStop.Text = "AuStop";
            this.btnAuStop.UseVisualStyleBackColor = true;
            this.btnAuStop.Click += new System.EventHandler(this.btnAu_Click);
            // 
            // btnAuStart
            // 
            this.btnAuStart.Location = new System.Drawing.Point(541, 8);
            this.btnAuStart.Name = "btnAuStart";
            this.btnAuStart.Size = new System.Drawing.Size(55, 23);
            this.btnAuStart.TabIndex = 3;
            this.btnAuStart.Text = "AuStart";
            this.btnAuStart.UseVisualStyleBackColor = true;
            this.btnAuStart.Click += new System.EventHandler(this.btnAu_Click);
            // 
            // tbOutEvent
            // 
            this.tbOutEvent.Location = new System.Drawing.Point(274, 206);
            this.tbOutEvent.Name = "tbOutEvent";
            this.tbOutEvent.Size = new System.Drawing.Size(55, 22);
            this.tbOutEvent.TabIndex = 5;
            this.tbOutEvent.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbOutEvent_KeyDown);
            // 
            // cbLight
            // 
            this.cbLight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLight.FormattingEnabled = true;
            this.cbLight.Location = new System.Drawing.Point(274, 110);
            this.cbLight.Name = "cbLight";
            this.cbLight.Size = new System.Drawing.Size(55, 22);
            this.cbLight.TabIndex = 2;
            this.cbLight.SelectionChangeCommitted += new System.EventHandler(this.cbs_SelectionChangeCommitted);
            // 
            // DtcrPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.Controls.Add(this.tbOutEvent);
            this.Controls.Add(this.btnAutoZero);
            this.Controls.Add(this.btnInitWave);
            this.Controls.Add(this.btnAuStart);
            this.Controls.Add(this.btnAuStop);
            this.Controls.Add(this.btnCloseLgt);
            this.Controls.Add(this.btnOpenLgt);
            this.Controls.Add(this.cbRanges);
            this.Controls.Add(this.cbLight);
            this.Controls.Add(this.cbTimes);
            this.Controls.Add(this.tbWave2);
            this.Controls.Add(this.tbWave1);
            this.Controls.Add(this.gvDtcr);
            this.Name = "DtcrPage";
            this.Size = new System.Drawing.Size(607, 250);
            ((System.ComponentModel.ISupportInitialize)(this.gvDtcr)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
    /// <summary>
    /// Detector state: the operator's settings, which are saved, and the last values read from the
    /// device, which are shown but not saved.
    /// </summary>
    public class DtcrData : CtrlData
    {
        //--- 操作类 ---
        public int light, time, range;
        public string wave1 = "", wave2 = "", out_event="";

        //--- 通讯类 ---
        public string id, cSerialH, cSerialL, cStatus1, cStatus2, version,
                    ref_, sig_, cWave, cEvent, cError;

        /// <summary>
        /// obj must be a DtcrData. Unlike Save, this copies the read-back values too.
        /// </summary>
        public override bool LoadFrom(object obj)
        {
            DtcrData d = obj as DtcrData;

            //--- 操作类 ---
            light = d.light;
            wave1 = d.wave1;
            wave2 = d.wave2;
            time = d.time;
            range = d.range;
            out_event = d.out_event;

            //--- 通讯类 ---
            id = d.id;
            cSerialH = d.cSerialH;
            cSerialL = d.cSerialL;
            cStatus1 = d.cStatus1;
            cStatus2 = d.cStatus2;
            version = d.version;
            ref_ = d.ref_;
            sig_ = d.sig_;
            cWave = d.cWave;
            cEvent = d.cEvent;
            cError = d.cError;

            return base.LoadFrom(obj);
        }


        /// <summary>
        /// Only the operator fields are written, so the read values come back null after Load until
        /// they are read again.
        /// </summary>
        public override void Save(BinaryWriter bw)
        {
            base.Save(bw);
            bw.Write(light);
            bw.Write(wave1);
            bw.Write(wave2);
            bw.Write(time);
            bw.Write(range);
            bw.Write(out_event);
        }

        /// <summary>
        /// Field order must match Save exactly: light, wave1, wave2, time, range, out_event.
        /// </summary>
        public override void Load(BinaryReader br)
        {
            base.Load(br);
            light = br.ReadInt32();
            wave1 = br.ReadString();
            wave2 = br.ReadString();
            time = br.ReadInt32();
            range = br.ReadInt32();
            out_event = br.ReadString();
        }
    }
}
