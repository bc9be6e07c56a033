using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using log4net;
using System.Reflection;

namespace GeneralCtrls
{
    /// <summary>
    /// 通讯基类: SpCom(串口), UsbCom, TcpCom, SocketCom.
    /// Commands are queued in sendQueue and sent one by one by the background worker that
    /// bgwRun starts; after each command the worker waits cmd.sendInterval ms, or sendSleepMil
    /// when the command gives none.
    /// </summary>
    public abstract class Com
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 模拟模式: the links open without touching a device and send writes nothing.
        /// </summary>
        public static bool test = false;
        /// <summary>
        /// 记录发送命令(cmd.info)的日志
        /// </summary>
        public static bool sendcmdLog = false;
        /// <summary>
        /// 记录命令的字节(十六进制)
        /// </summary>
        public static bool cmdDetail = false;

        /// <summary>
        /// 接收数据处理: returns true when the data answered the command marked by flag.
        /// </summary>
        public delegate bool OnDataReceived(Cmd cmd);
        public delegate void OnDataSend(Cmd cmd);

        public String Name;
        /// <summary>
        /// The output window (-hard: switch) shows this link's traffic when the style is listed in g.opStyles.
        /// </summary>
        public HardCtrl.OutputStyle opStyle = HardCtrl.OutputStyle.Hard_Pump;
        /// <summary>
        /// 两条命令之间的间隔[ms]
        /// </summary>
        public int sendSleepMil;
        protected bool isOpen = false;
        public bool IsOpen { get { return isOpen; } }
        /// <summary>
        /// 载入配置时记录的状态; the main window opens the link when it is true.
        /// </summary>
        public bool needOpen = false;
        /// <summary>
        /// The flag of the last command sent, copied into the Cmd of the data received and
        /// cleared when onDataReceived returns true.
        /// </summary>
        public string flag;
        public OnDataReceived onDataReceived;
        public OnDataSend onDataSend;
        public Queue<Cmd> sendQueue = new Queue<Cmd>();

        private BackgroundWorker bgw;

        public virtual String GetDescrip()
        {
            return Name;
        }

        public abstract bool open();
        public abstract bool close();

        public virtual void send(Cmd cmd)
        {
            throw new NotSupportedException(Name + " 不支持发送");
        }

        /*发送线程: 开启或关闭*/
        public bool bgwRun(bool start)
        {
            try
            {
                if (start)
                {
                    if (bgw == null)
                    {
                        bgw = new BackgroundWorker();
                        bgw.WorkerSupportsCancellation = true;
                        bgw.DoWork += new DoWorkEventHandler(DoWork);
                    }
                    if (!bgw.IsBusy)
                    {
                        log.Debug(Name + "发送线程开启");
                        bgw.RunWorkerAsync();
                    }
                }
                else if (bgw != null && bgw.IsBusy)
                {
                    log.Debug(Name + "发送线程关闭");
                    bgw.CancelAsync();
                }
                return true;
            }
            catch (Exception e)
            {
                log.Error(e.Message);
                log.Error(e.StackTrace);
                throw new Exception(Name + "发送线程" + (start ? "启动" : "关闭") + "失败：" + e.Message);
            }
        }

        private void DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            while (!worker.CancellationPending)
            {
                Cmd cmd = null;
                lock (sendQueue)
                {
                    if (isOpen && sendQueue.Count > 0) cmd = sendQueue.Dequeue();
                }
                if (cmd == null)
                {
                    Thread.Sleep(5);
                    continue;
                }
                try
                {
                    // The answer to this command carries its flag.
                    flag = cmd.flag;
                    if (sendcmdLog) log.Debug(cmd.info);
                    send(cmd);
                }
                catch (Exception ex)
                {
                    log.Error(ex.Message);
                    log.Error(ex.StackTrace);
                }
                Thread.Sleep(cmd.sendInterval > 0 ? cmd.sendInterval : sendSleepMil);
            }
        }

        /*发送数据的记录*/
        protected void formSend(byte[] bytes)
        {
            if (cmdDetail) log.Debug("[" + Name + "]send:" + CommUtil.getBytesToX2Str(bytes, true));
            HardCtrl.g.DebugLine(opStyle, true, "[" + Name + "] " + CommUtil.getBytesToX2Str(bytes, true));
        }

        /*接收数据的记录*/
        protected void formReceive(byte[] bytes)
        {
            if (cmdDetail) log.Debug("[" + Name + "]receive:" + CommUtil.getBytesToX2Str(bytes, true));
            HardCtrl.g.DebugLine(opStyle, false, "[" + Name + "] " + CommUtil.getBytesToX2Str(bytes, true));
        }

        /// <summary>
        /// Format is a bool (open), then Name only when it is true.
        /// </summary>
        public virtual void Save(BinaryWriter bw)
        {
            bw.Write(isOpen);
            if (isOpen) bw.Write(Name);
        }

        public virtual void Load(BinaryReader br)
        {
            // The stored flag goes into needOpen; nothing is opened here.
            needOpen = br.ReadBoolean();
            if (needOpen) Name = br.ReadString();
        }
    }
}
