/*
 * Wraps a SerialPort set up from a port name, baud rate and parity, and polls it on its own
 * thread, which hands each chunk of received bytes to onDataReceived together with the current
 * flag. open checks the settings, sets 5-second timeouts, opens the port unless Com.test is set
 * and starts ReadCom. close closes the port and aborts that thread. send writes a Cmd's bytes,
 * getComList lists candidate port names, and Save and Load keep the settings in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Threading;
using System.IO;
using log4net;
using System.Reflection;

namespace GeneralCtrls
{
    public class SpCom : Com
    {

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private int sec = DateTime.Now.Second;

        public String port;
        public int baud;
        public Parity parity;

        private SerialPort sp;
        public SpCom() { }

        /// <summary>
        /// Parity defaults to Parity.None; sendSleepMil is not set by this overload.
        /// </summary>
        public SpCom(String name, String port, int baud) : this(name, port, baud, Parity.None) { }

        public SpCom(String name, String port, int baud, Parity parity)
        {
            this.port = port;
            this.baud = baud;
            this.parity = parity;
            this.Name = name;
            sp = new SerialPort();
        }

        public SpCom(String name, String port, int baud, Parity parity, int sendSleepMil)
        {
            this.port = port;
            this.baud = baud;
            this.parity = parity;
            this.Name = name;
            this.sendSleepMil = sendSleepMil;
            sp = new SerialPort();
        }

        public override String GetDescrip()
        {
            return port + ",baud:" + baud + ",parity:" + parity;
        }

        public override bool open()
        {
            log.Debug("准备开启串口" + Name + " " + GetDescrip() + ", sendSleepMil:" + sendSleepMil);
            // A repeat open while isOpen returns at once and starts no second reader.
            if (isOpen) return true;

            try
            {
                // An empty or null port name or a zero baud rate is rejected. The catch below
                // rewraps this message, as it does errors from SerialPort.Open.
                if (port == "" || port == null || baud == 0) throw new Exception("串口端口、波特率不得为空");
                sp.PortName = port;
                sp.BaudRate = baud;
                sp.Parity = parity;
                sp.ReadTimeout = 5000;
                sp.WriteTimeout = 5000;

                // In test mode the port stays closed, yet isOpen is set and ReadCom still starts;
                // its read is guarded by sp.IsOpen, so it only sleeps.
                if (!Com.test)
                    sp.Open();

                log.Debug("串口开始通信,stop bits:" + sp.StopBits + ",Data bits" + sp.DataBits);

                isOpen = true;

                readThread = new Thread(new ThreadStart(ReadCom));
                readThread.Start();
                return true;
            }
            catch (Exception e)
            {
                throw new Exception("开启串口失败,请关闭程序后重试 (" + e.Message + ")");
            }
        }

        public override bool close()
        {
            if (!isOpen) return true;
            try
            {
                if (!Com.test)
                {
                    sp.DiscardInBuffer();
                    sp.Close();
                }
                // ReadCom may sit in Read for up to the 5000 ms ReadTimeout; Abort ends it without
                // waiting.
                readThread.Abort();

                isOpen = false;

                log.Debug("串口已关闭");
                return true;
            }
            catch (Exception e)
            {
                // On failure isOpen is resynced from the port's real state and the error is shown
                // in a message box rather than thrown, so the caller gets only false.
                isOpen = sp.IsOpen;
                MessageBox.Show("关闭通讯出错 (" + e.Message + ")");
                return false;
            }
        }

        public override void send(Cmd cmd)
        {
            byte[] val = cmd.cmd;
            // In test mode nothing is written and onDataSend is not raised; outside it, a Write
            // past the 5000 ms WriteTimeout throws to the caller.
            if (!Com.test)
            {
                if (sp == null || !sp.IsOpen)
                    throw new Exception("请先开启串口");
                sp.Write(val, 0, val.Length);
                if (onDataSend != null) onDataSend(cmd);
            }
        }

        public List<String> getComList()
        {
            List<String> strs = new List<string>();
            if (test)
            {
                strs.Add("COM1");
                strs.Add("COM2");
                strs.Add("COM3");
            }
            else
            {
                // The data of each value under this Windows key is a port name such as COM1, so
                // the values are collected, not their names.
                RegistryKey keyCom = Registry.LocalMachine.OpenSubKey("Hardware\\DeviceMap\\SerialComm");
                if (keyCom != null)
                {
                    String[] sDeviceNames = keyCom.GetValueNames();
                    foreach (String each in sDeviceNames)
                    {
                        strs.Add((String)keyCom.GetValue(each));
                    }
                }
                // Falls back to SerialPort.GetPortNames when the key is missing or lists nothing.
                if (strs.Count == 0) strs.AddRange(SerialPort.GetPortNames());
            }
            return strs;
        }

         
        private void dataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                if (sp != null && sp.IsOpen && onDataReceived != null)
                {
                    // At most 100 bytes are taken per call, and the array is trimmed to the count
                    // read. Unlike ReadCom, this also passes the bytes to formReceive.
                    byte[] val = new byte[100];
                    int num = 0;
                    num = sp.Read(val, 0, val.Length);
                    System.Array.Resize(ref val, num);
                    formReceive(val);

                    Cmd rec = new Cmd();
                    rec.flag = flag;
                    rec.cmd = val;

                    log.Debug("dataReceived");

                    // flag rides on every received Cmd until a handler returns true; later chunks
                    // then carry null.
                    if (onDataReceived != null && onDataReceived(rec))
                        flag = null;
                    
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                log.Error(ex.StackTrace);
            }
        }

        private Thread readThread;

        private void ReadCom()
        {
            while (isOpen)
            {
                try
                {
                    if (sp != null && sp.IsOpen && onDataReceived != null)
                    {
                        byte[] val = new byte[100];
                        int num = 0;
                        // Blocks up to the 5000 ms ReadTimeout, and a timeout is swallowed below
                        // as "no data". A chunk holds whatever had arrived, up to 100 bytes, so
                        // 130 waiting bytes come out as at least two Cmds.
                        num = sp.Read(val, 0, val.Length);
                        System.Array.Resize(ref val, num);

                        Cmd rec = new Cmd();
                        rec.flag = flag;
                        rec.cmd = val;

                        if (onDataReceived != null && onDataReceived(rec))
                            flag = null;
                    }
                }
                catch (TimeoutException)
                {

                }
                catch (Exception ex)
                {
                    log.Error(ex.Message);
                    log.Error(ex.StackTrace);
                }

                // The 1 ms sleep keeps the loop from spinning when the guard above skips the read,
                // e.g. in test mode or with no handler.
                Thread.Sleep(1);
            }
        }

        public override void Save(BinaryWriter bw)
        {
            // Settings are written only when the port is open. Parity is not saved, so Load leaves
            // it at whatever the object already holds.
            bw.Write(isOpen);
            if (isOpen)
            {
                bw.Write(Name);
                bw.Write(port);
                bw.Write(baud);
            }
        }

        public override void Load(BinaryReader br)
        {
            // Reads in the order Save writes. The stored open state goes to needOpen, not isOpen,
            // so loading opens nothing.
            needOpen = br.ReadBoolean();
            if (needOpen)
            {
                Name = br.ReadString();
                port = br.ReadString();
                baud = br.ReadInt32();
            }
        }
    }
}
