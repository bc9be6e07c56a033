/*
 * Drives a USB device through SiUSBXp.dll. scanUsbs fills products with one string per device, and
 * open takes the device number from currProduct's position in that list. The handle SI_Open
 * returns in hUsbDevice is used by every later read, write and close. Once open, a foreground
 * thread polls the device every 10 ms in dataReceived and passes what it reads to formReceive and
 * onDataReceived, while send writes a Cmd's bytes directly. With Com.test set, open and close
 * ignore the DLL's results and send writes nothing; Save and Load keep the name and the selected
 * product.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Runtime.InteropServices;
using HardCtrl;
using log4net;
using System.Reflection;

namespace GeneralCtrls
{
    public class UsbCom : Com
    {

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Filled by scanUsbs and never cleared, so each scan appends. An entry's index is the
        /// device number open passes to SI_Open.
        /// </summary>
        public List<string> products = new List<string>();
     
        public String currProduct = "";
        private uint hUsbDevice = 0;
        
        /// <summary>
        /// Milliseconds given to SI_SetTimeouts for both reads and writes, and also the size of the
        /// first read buffer after open.
        /// </summary>
        public const int TimeOut = 200;
        /// <summary>
        /// Status and option codes of the DLL functions below. This class compares results with
        /// SI_SUCCESS, SI_READ_TIMED_OUT and SI_RX_OVERRUN, and passes SI_RETURN_SERIAL_NUMBER and
        /// SI_MAX_DEVICE_STRLEN.
        /// </summary>
        public const int SI_SUCCESS = 0x00;
        public const int SI_DEVICE_NOT_FOUND = 0xFF;
        public const int SI_INVALID_HANDLE = 0x01;
        public const int SI_READ_ERROR = 0x02;
        public const int SI_RX_QUEUE_NOT_READY = 0x03;
        public const int SI_WRITE_ERROR = 0x04;
        public const int SI_RESET_ERROR = 0x05;
        public const int SI_INVALID_PARAMETER = 0x06;
        public const int SI_INVALID_REQUEST_LENGTH = 0x07;
        public const int SI_DEVICE_IO_FAILED = 0x08;
        public const int SI_INVALID_BAUDRATE = 0x09;
        public const int SI_FUNCTION_NOT_SUPPORTED = 0x0A;
        public const int SI_GLOBAL_DATA_ERROR = 0x0B;
        public const int SI_SYSTEM_ERROR_CODE = 0x0C;
        public const int SI_READ_TIMED_OUT = 0x0D;
        public const int SI_WRITE_TIMED_OUT = 0x0E;
        public const int SI_IO_PENDING = 0x0F;
        public const int SI_RETURN_SERIAL_NUMBER = 0x00;
        public const int SI_RETURN_DESCRIPTION = 0x01;
        public const int SI_RETURN_LINK_NAME = 0x02;
        public const int SI_RETURN_VID = 0x03;
        public const int SI_RETURN_PID = 0x04;
        public const int SI_RX_NO_OVERRUN = 0x00;
        public const int SI_RX_EMPTY = 0x00;
        public const int SI_RX_OVERRUN = 0x01;
        public const int SI_RX_READY = 0x02;
        public const int SI_MAX_DEVICE_STRLEN = 256;
        public const int SI_MAX_READ_SIZE = 4096;
        public const int SI_MAX_WRITE_SIZE = 4096;

        public const int SI_HELD_INACTIVE = 0x00;
        public const int SI_HELD_ACTIVE = 0x01;
        public const int SI_FIRMWARE_CONTROLLED = 0x02;
        public const int SI_RECEIVE_FLOW_CONTROL = 0x02;
        public const int SI_TRANSMIT_ACTIVE_SIGNAL = 0x03;
        public const int SI_STATUS_INPUT = 0x00;
        public const int SI_HANDSHAKE_LINE = 0x01;
        public const int SI_GPIO_0 = 0x01;
        public const int SI_GPIO_1 = 0x02;
        public const int SI_GPIO_2 = 0x04;
        public const int SI_GPIO_3 = 0x08;
        public const int SI_CP2101_VERSION = 0x01;
        public const int SI_CP2102_VERSION = 0x02;
        public const int SI_CP2103_VERSION = 0x03;

        public UsbCom(String name, int sendSleepMil)
        {
            this.Name = name;
            this.sendSleepMil = sendSleepMil;
            this.opStyle = OutputStyle.Hard_UsbLink1;
        }


        public override String GetDescrip()
        {
            return "USB " + currProduct;
        }

        public override bool open()
        {
            log.Debug("准备开启USB" + this.Name);
            if (isOpen)
            {
                log.Debug("已开启USB" + this.Name);
                return true;
            }
            if (currProduct == null || currProduct.Equals(string.Empty)) throw new Exception("未选择要连接的Usb");
            
            // With an empty list, device 0 is tried. If currProduct is not in a non-empty list,
            // IndexOf yields -1, and that value goes to SI_Open as is.
            int deviceNum = products.Count > 0 ? products.IndexOf(currProduct) : 0;
            // SI_Open is called before Com.test is looked at, so even in test mode the DLL is
            // loaded and called; only its result is ignored.
            if (UsbCom.SI_Open(deviceNum, ref hUsbDevice) == UsbCom.SI_SUCCESS || Com.test)
            {
                if (UsbCom.SI_SetTimeouts(UsbCom.TimeOut, UsbCom.TimeOut) == UsbCom.SI_SUCCESS || Com.test)
                {
                    // Makes the first read after open a 200-byte one, which dataReceived discards
                    // before dropping to 10-byte reads.
                    readByte = TimeOut;
                    isOpen = true;
                    // isOpen must be set first, because dataReceived loops only while it holds.
                    // The thread is not a background one, so it keeps the process running until
                    // close ends it.
                    receiveThread = new Thread(new ThreadStart(dataReceived));   
                    receiveThread.Start();
                    log.Debug("成功开启USB" + this.Name + "(" + hUsbDevice + ")");
                    return true;
                }
                throw new Exception("连接usb时,设置usb Timeout 失败");
            }
            throw new Exception("连接usb "+currProduct+" 失败");
        }

        public override bool close()
        {
            log.Debug("准备关闭USB" + this.Name);
            // SI_Close runs before isOpen is cleared. If it fails, isOpen stays true, the receive
            // thread keeps polling and false is returned.
            if (UsbCom.SI_Close(hUsbDevice) == UsbCom.SI_SUCCESS || Com.test)
            {
                isOpen = false;
                if (this.receiveThread != null) receiveThread.Abort();
                log.Debug("成功关闭USB" + this.Name);
                return true;
            }
            else
            {
                log.Debug("关闭USB " + this.Name + " 失败");
                return false;
            }
        }

        public override void send(Cmd cmd)
        {
            byte[] val = cmd.cmd;
            if (!Com.test)
            {
                int length = 0;
                // ref val[0] hands the native call the array's first element, so an empty Cmd
                // throws IndexOutOfRangeException before any write.
                int status = UsbCom.SI_Write(hUsbDevice, ref val[0], val.Length, ref length, 0);
                // A short or failed write is only logged, and formSend is still called with the
                // full buffer.
                if (length != val.Length || status != UsbCom.SI_SUCCESS)
                    log.Error("发送失败 状态" + status + " " + CommUtil.getBytesToX2Str(val, true));
                formSend(val);
            }
        }

        private Thread receiveThread;

        [DllImport("SiUSBXp.dll")]
        public static extern int SI_GetNumDevices(ref int lpdwNumDevices);

        [DllImport("SiUSBXp.dll")]
        public static extern int SI_GetProductString(int dwDeviceNum, StringBuilder lpvDeviceString, int dwFlags);

        [DllImport("SiUSBXp.dll")]
        public static extern int SI_Open(int dwDevice, ref uint cyHandle);

        [DllImport("SiUSBXp.dll")]
        public static extern int SI_Close(uint cyHandle);

        [DllImport("SiUSBXp.dll")]
        public static extern int SI_Read(uint cyHandle, ref byte lpBuffer,
                                                  int dwBytesToRead, ref int lpdwBytesReturned, int lpOverlapped);

        [DllImport("SiUSBXp.dll")]
        public static extern int SI_Write(uint cyHandle, ref byte lpBuffer,
                                                   int dwBytesToWrite, ref int lpdwBytesWritten, int lpOverlapped);

        [DllImport("SiUSBXp.dll")]
        public static extern int SI_SetTimeouts(int dwReadTimeout, int dwWriteTimeout);

        [DllImport("SiUSBXp.dll")]
        public static extern int SI_GetTimeouts(ref int dwReadTimeout, ref int dwWriteTimeout);

        [DllImport("SiUSBXp.dll")]
        public static extern int SI_CheckRXQueue(uint cyHandle, ref uint lpdwNumBytesInQueue, ref uint lpdwQueueStatus);

        /// <summary>
        /// Size of the next read buffer: 10 normally, 200 (TimeOut) right after open.
        /// </summary>
        int readByte = 10;

        public void dataReceived()
        {
            uint lpdwNumBytesInQueue = 0;
            uint lpdwQueueStatus = 0;
            int lpdwBytesReturned = 0;
            int lpdwBytesWritten = 0;
            // This 10-byte buffer is written to the device on every poll; this method never fills
            // it.
            byte[] lpBuffer = new Byte[10];

            while (isOpen)
            {
                try
                {
                    if (onDataReceived != null)
                    {

                        // A read is attempted only after all 10 bytes were written. With no
                        // handler set, each pass only sleeps.
                        if ((UsbCom.SI_Write(hUsbDevice, ref lpBuffer[0], 10, ref lpdwBytesWritten, 0) == UsbCom.SI_SUCCESS)
                            && (lpdwBytesWritten == 10))
                        {
                            int retVal = UsbCom.SI_CheckRXQueue(hUsbDevice, ref lpdwNumBytesInQueue, ref lpdwQueueStatus);

                            // An overrun is logged and the read skipped for this pass; the next
                            // pass checks the queue again.
                            if (lpdwQueueStatus == UsbCom.SI_RX_OVERRUN)
                            {
                                log.Debug("usb 状态为 SI_RX_OVERRUN");
                            }

                            if ((retVal == UsbCom.SI_SUCCESS) && (lpdwNumBytesInQueue > 0) && (lpdwQueueStatus != UsbCom.SI_RX_OVERRUN))
                            {
                                byte[] lpBuffer2 = new Byte[readByte];
                                lpdwBytesReturned = 0;
                                retVal = UsbCom.SI_Read(hUsbDevice, ref lpBuffer2[0], lpBuffer2.Length, ref lpdwBytesReturned, 0);

                                // On the first read after open, readByte is 200: the bytes read
                                // are dropped, readByte becomes 10, and continue skips the 10 ms
                                // sleep. Every later read asks for at most 10 bytes, so 25 queued
                                // bytes come out as at least three chunks.
                                if (readByte > 10)
                                {
                                    readByte = 10;
                                    continue;
                                }

                                // A read that timed out after 200 ms still counts if it returned
                                // bytes. The buffer is trimmed to that count.
                                if ((retVal == UsbCom.SI_SUCCESS || retVal == UsbCom.SI_READ_TIMED_OUT) && lpdwBytesReturned > 0)
                                {
                                    if (lpdwBytesReturned < lpBuffer2.Length) Array.Resize(ref lpBuffer2, lpdwBytesReturned);
                                    formReceive(lpBuffer2);
                                    Cmd cmd = new Cmd();
                                    cmd.cmd = lpBuffer2;
                                    // The handler gets only the bytes the read returned, and its
                                    // return value is ignored.
                                    onDataReceived(cmd);
                                }
                            }
                        }
                    }
                    // Polling interval. Exceptions below are logged, and the loop goes on while
                    // isOpen holds.
                    Thread.Sleep(10);
                }catch (Exception e)
                {
                    log.Error(e.Message);
                    log.Error(e.StackTrace);   
                }
            }
        }

        public void scanUsbs()
        {
            try
            {
                // Test mode adds a single entry and calls no DLL function.
                if (test)
                {
                    products.Add("test");
                    return;
                }
                int deviceNum = 0;
                StringBuilder builder = new StringBuilder(SI_MAX_DEVICE_STRLEN);

                log.Debug("SI_GetNumDevices");

                if (UsbCom.SI_GetNumDevices(ref deviceNum) == UsbCom.SI_SUCCESS)
                {
                    for (int i = 0; i < deviceNum; i++)
                    {
                        log.Debug("SI_GetProductString");
                        // Each string is asked for with SI_RETURN_SERIAL_NUMBER into a builder of
                        // SI_MAX_DEVICE_STRLEN characters. A failed call adds nothing, which
                        // shifts later entries so their index no longer equals i, the number open
                        // will pass to SI_Open.
                        if (UsbCom.SI_GetProductString(i, builder, SI_RETURN_SERIAL_NUMBER) == SI_SUCCESS)
                            products.Add(builder.ToString());
                    }
                }
            }
            catch (System.Exception e)
            {
                log.Error(e.Message);
                log.Error(e.StackTrace);   
                // Errors, including a missing DLL, are logged and shown in a message box; products
                // keeps whatever was added before the error.
                MessageBox.Show(e.Message);
            }
        }

        public override void Save(BinaryWriter bw)
        {
            // Writes the open flag, then Name and currProduct only when open.
            bw.Write(isOpen);
            if (isOpen)
            {
                bw.Write(Name);
                bw.Write(currProduct);
            }
        }

        public override void Load(BinaryReader br)
        {
            // Reads back in Save's order. The open flag goes to needOpen, so nothing is opened
            // here.
            needOpen = br.ReadBoolean();
            if (needOpen)
            {
                Name = br.ReadString();
                currProduct = br.ReadString();
            }
        }
    }
}
