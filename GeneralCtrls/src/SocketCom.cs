/*
 * Runs a TCP listener that turns each chunk of bytes read from a connected client into a Cmd for
 * the onDataReceived handler. open checks ip and port, binds and listens through bind, then starts
 * BeginListen on a background thread that serves one client at a time. close clears isOpen before
 * closing the socket, so that thread can tell a deliberate stop from a link error. The socket
 * field and isOpen are the state both threads share.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Net;
using System.Threading;
using System.IO;
using HardCtrl;

using log4net;
using System.Reflection;

namespace GeneralCtrls
{
    public class SocketCom : Com
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Listening socket made by bind; close sets it back to null, so the next open binds a
        /// fresh one.
        /// </summary>
        private Socket socket;
        private Thread mythread;

        public String ip;
        public int port;
        public SocketCom()
        {
        }

        public SocketCom(String ip, int port)
        {
            this.ip = ip;
            this.port = port;
        }

        public override bool open()
        {
            try
            {
                // A socket still bound from an earlier open is kept as is, and no second listener
                // thread is started.
                if (this.socket != null && this.socket.IsBound) return true;
                // Port 0 counts as unset. A malformed ip throws later in IPAddress.Parse, and
                // either error reaches the caller wrapped by the catch below.
                if (this.ip == null || this.port == 0) throw new Exception("未设置ip或端口号");
                bind();
                mythread = new Thread(new ThreadStart(BeginListen));
                // As a background thread it does not keep the process alive on exit.
                mythread.IsBackground = true;
                mythread.Start();
                log.Debug("开启socket成功");
                isOpen = true;
                return true;
            }
            catch (Exception e)
            {
                log.Error(e.Message);
                log.Error(e.StackTrace);   
                throw new Exception("开启Socket失败 (" + e.Message + ")");
            }
        }

        public override bool close()
        {
            try
            {
                // Set first: the listener thread ends on any exception once the link is closed.
                isOpen = false;
                if (this.socket != null && this.socket.Connected)
                {
                    socket.Shutdown(SocketShutdown.Both);
                    socket.Close();
                }
                // A listening socket is never Connected: closing it ends a blocked Accept and frees the port.
                else if (this.socket != null) socket.Close();
                // This runs after the socket is closed, so a thread blocked in Accept or Read has
                // already been woken with isOpen false.
                mythread.Abort();
                this.socket = null;
                return true;
            }
            catch (Exception e)
            {
                log.Error(e.Message);
                log.Error(e.StackTrace);   
                throw new Exception("关闭Socket失败 (" + e.Message + ")"+e.StackTrace);
            }
        }

        private void bind()
        {
            IPEndPoint ie = new IPEndPoint(IPAddress.Parse(ip), port);
            socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            if (!this.socket.IsBound)
                this.socket.Bind(ie);
            // Up to 5 pending connections are queued while BeginListen is busy with the current
            // client.
            socket.Listen(5);
        }

        private void BeginListen()
        {
            while (true)
            {
                try
                {
                    log.Debug("socket.Accept()");
                    Socket sock = socket.Accept();
                    log.Debug("握手成功" + sock.RemoteEndPoint.ToString());
                    if (sock.Connected)
                    {
                        NetworkStream networkStream = new NetworkStream(sock);
                        log.Debug("开始接收");
                        byte[] myReadBuffer = new byte[1024];
                        int numberOfBytesRead = 0;
                        // Read blocks until data arrives and returns 0 once the client closes its
                        // side, which ends this client and goes back to Accept. A chunk is
                        // whatever one Read returned, up to 1024 bytes, so one device message may
                        // span several Cmds or share one.
                        while ((numberOfBytesRead = networkStream.Read(myReadBuffer, 0,
                                myReadBuffer.Length)) > 0)
                        {
                            Cmd cmd = new Cmd();
                            cmd.cmd = CommUtil.sub(myReadBuffer, 0, numberOfBytesRead);
                            onDataReceived(cmd);
                        }
                        networkStream.Close();
                    }
                    sock.Close();
                }
                catch (Exception) when (!isOpen)
                {
                    // close() aborts this thread; under Mono the Accept or Read it interrupts throws a
                    // SocketException or IOException instead, and the abort does not go on after the catch.
                    return;
                }
                catch (Exception e) when (e is SocketException || e is IOException)
                {
                    // A client that resets its link (IOException on Read) is dropped and the next one
                    // accepted. Other exceptions end this thread.
                    log.Error(e.Message);
                    log.Error(e.StackTrace);   
                }
            }
        }
    }
}
