/*
 * A TCP server channel built on Com. It listens on a port on every local address, accepts any
 * number of clients and runs one reader thread per client. Only data from the client whose remote
 * endpoint equals connIp reaches onDataReceived, and that client becomes the one send writes to.
 * open starts the listening thread; close stops it, aborts the newest client thread and closes
 * every accepted client. In test mode neither touches the network. Save and Load carry the open
 * flag, name, port and connIp.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Net;
using System.Net.Sockets;

namespace GeneralCtrls
{
    public class TcpCom : Com
    {
        private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Polled by the accept loop on every pass; stopListen clears it so the loop ends.
        /// </summary>
        private Boolean isListening = false;

        /// <summary>
        /// Picks the one client whose data is delivered and whose connection send uses. Load sets
        /// it and Save writes it; close resets it to null.
        /// </summary>
        public IPEndPoint connIp = null;   //链接上来的IP
        TcpListener tcpListener;       //监听者
        Thread listenThread;            //监听线程
        Thread clientThread;            //与Client交互线程

        int port = 0;             //本地监听端口
        /// <summary>
        /// Set by HandleClientComm each time a message from connIp is delivered, so send has a
        /// stream only after that endpoint has sent something.
        /// </summary>
        TcpClient connClient = null;    //链接上来的client
        NetworkStream ns;

        /// <summary>
        /// One entry is added per accepted connection and is not removed when that client
        /// disconnects. The list is emptied only when listening starts again.
        /// </summary>
        public List<IPEndPoint> clients = new List<IPEndPoint>();  //链接上来的IP
        List<TcpClient> tcpClients = new List<TcpClient>();  //链接上来的client，关闭时逐个断开

        /// <summary>
        /// Tcp服务器端
        /// </summary>
        public TcpCom()
        {

        }

        /// <summary>
        /// Tcp服务器端
        /// </summary>
        /// <param name="port"></param>
        public TcpCom(String name, int port)
        {
            Name = name;
            this.port = port;
            tcpListener = new TcpListener(IPAddress.Any, port);
            // The thread is created unstarted here. startListen starts it, or replaces it first if
            // it has run before, because a Thread cannot be started twice.
            listenThread = new Thread(new ThreadStart(ListenForClients));
        }

        /// <summary>
        /// 获取TCP简单描述
        /// </summary>
        /// <returns></returns>
        public override string GetDescrip() {
            return "TCP,端口:" + port;
        }

        /// <summary>
        /// 打开TcpServer
        /// </summary>
        /// <returns></returns>
        public override Boolean open()
        {
            log.Debug("准备开启TCP" + Name);
            // Makes a repeated open a no-op, so the listener is never started a second time.
            if (isOpen)
            {
                return true;
            }
            try
            {
                // In test mode one fixed endpoint is placed in clients and no socket is opened.
                if (test == true)
                {
                    clients.Clear();
                    clients.Add(new IPEndPoint(IPAddress.Parse("192.168.10.18"), 1234));//for debug
                }
                else
                {
                    startListen();
                }
                
                isOpen = true;
                return true;
            }
            catch (Exception e)
            {
                log.Error(e.Message);
                log.Error(e.StackTrace);
                // The failure is logged and rethrown with its message, so callers still see it.
                throw new Exception("开启Tcp服务器端失败 (" + e.Message + ")");
            }
        }

        /// <summary>
        /// 关闭Tcp
        /// </summary>
        /// <returns></returns>
        public override Boolean close()
        {
            if (!isOpen)
            {
                return true;
            }

            try
            {
                connIp = null;
                // Test mode never started a listener, so there is nothing to stop.
                if (test == false)
                {
                    stopListen();
                }
                if (ns != null) ns.Close();
                isOpen = false;
                return true;
            }
            catch (Exception e)
            {
                throw new Exception("关闭Tcp服务器端失败 (" + e.Message + ")");
            }
        }

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="cmd"></param>
        public override void send(Cmd cmd)
        {
            // In test mode the call does nothing. Otherwise it writes to the stream of the last
            // client that delivered data. formSend gets the bytes even when the stream reports it
            // cannot be written.
            byte[] bytes = cmd.cmd;
            if (test == false)
            {
                //获取一个能用来发送数据的网络流
                ns = connClient.GetStream();
                if (ns.CanWrite)
                {
                    ns.Write(bytes, 0, bytes.Length);
                    ns.Flush();
                }
                formSend(bytes);
            }

        }

        private void startListen()
        {
            log.Debug("Tcp开始监听，开启监听线程");
            isListening = true;
            // Any state other than Unstarted means this thread object has already been used.
            if (listenThread.ThreadState != ThreadState.Unstarted)
            {
                listenThread = new Thread(new ThreadStart(ListenForClients));
            }

            listenThread.Start();
        }

        private void stopListen()
        {
            log.Debug("Tcp关闭监听，关闭监听线程");
            isListening = false;
            // Not under Mono: an Interrupt right before the Abort can leave the ended thread's lock
            // held there, and the runtime aborts the process when it frees that thread.
            if (listenThread.ThreadState == ThreadState.WaitSleepJoin && Type.GetType("Mono.Runtime") == null)
                listenThread.Interrupt();
            listenThread.Abort();
            // Stopping the listener frees its port for another TcpCom after close.
            tcpListener.Stop();

            if (clientThread != null)
                clientThread.Abort();
            // Closing each client ends its thread's Read, the older clients' threads as well.
            lock (tcpClients)
            {
                foreach (TcpClient c in tcpClients) c.Close();
                tcpClients.Clear();
            }
        }

        private void ListenForClients()
        {
            try
            {
                log.Debug("tcpListener Start");
                // Pending is polled with a 10 ms sleep instead of a blocking Accept, so the loop
                // can notice isListening turning false.
                tcpListener.Start();
                clients.Clear();
                //阻塞直至有客户端连接
                while (isListening)
                {
                    //客户端连接
                    if (tcpListener.Pending())
                    {
                        // The endpoint goes into clients and the socket into tcpClients before its
                        // reader thread starts. This lets stopListen close it even if the thread
                        // has not run yet.
                        TcpClient client = tcpListener.AcceptTcpClient();
                        log.Debug(((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString());
                        clients.Add(((IPEndPoint)client.Client.RemoteEndPoint));
                        lock (tcpClients) tcpClients.Add(client);
                        // Only the newest client thread is kept in clientThread; stopListen closes
                        // every client, which ends the others.
                        clientThread = new Thread(HandleClientComm);
                        clientThread.Start(client);
                    }

                    Thread.Sleep(10);
                }
            }
            catch (Exception e)
            {
                log.Error(e.Message);
                log.Error(e.StackTrace);
            }

        }


        private void HandleClientComm(System.Object client)
        {
            try
            {
                TcpClient tcpClient = ((TcpClient)client);
                NetworkStream clientStream = tcpClient.GetStream();
                log.Debug("开始接收" + ((IPEndPoint)tcpClient.Client.RemoteEndPoint).Address.ToString());
                // Each Read fills at most 1024 bytes, so a longer message reaches onDataReceived
                // split over several calls. Only the first bytesRead bytes are passed on.
                byte[] message = new byte[1024];
                int bytesRead;
                // Read returns 0 when the client closes its side, which ends the loop, and the
                // finally closes this client, after a read error too. Its entry in clients stays in
                // the list.
                while ((bytesRead = clientStream.Read(message, 0, message.Length)) > 0)
                {
                    if (!(connIp == null))
                    {
                        // IPEndPoint equality compares both address and port, so a reconnect from
                        // a new source port is ignored until connIp changes.
                        if (((System.Net.IPEndPoint)tcpClient.Client.RemoteEndPoint).Equals(connIp) && (onDataReceived != null))
                        {
                            connClient = tcpClient;
                            Cmd m = new Cmd();
                            m.cmd = CommUtil.sub(message, 0, bytesRead);
                            onDataReceived(m);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log.Error(e.Message);
                log.Error(e.StackTrace);
            }
            finally
            {
                ((TcpClient)client).Close();
                // The lock matches the one used by ListenForClients and stopListen, which change
                // the same list from other threads.
                lock (tcpClients) tcpClients.Remove((TcpClient)client);
            }

        }

        public override void Save(System.IO.BinaryWriter bw)
        {
            //将TCP连接情况写入数据流
            bw.Write(isOpen);
            // The layout is a bool, then only when it is true: name string, local port int, remote
            // address string and remote port int. Load reads the fields back in this order.
            if (isOpen)
            {
                bw.Write(Name);
                bw.Write(port);
                bw.Write(connIp.Address.ToString());
                bw.Write(connIp.Port);
            }
        }

        public override void Load(System.IO.BinaryReader br)
        {
            // The flag is stored in needOpen instead of opening the server, so whoever loads the
            // channel decides when to call open.
            needOpen = br.ReadBoolean();
            if (needOpen)
            {
                Name = br.ReadString();
                port = br.ReadInt32();
                string ip = br.ReadString();
                int Port = br.ReadInt32();
                connIp = new IPEndPoint(IPAddress.Parse(ip), Port);
            }
        }
    }
}
