/*
 * Opens each link class of GeneralCtrls against a real peer and checks both directions of traffic
 * and how the link closes. Commands are queued on sendQueue and written once bgwRun(true) starts
 * the sender. Incoming bytes arrive through onDataReceived, which the tests hook to a
 * ManualResetEvent so they can block with a timeout. The serial test needs the pseudo-terminal
 * library preloaded. The TCP tests get free loopback ports from FreePort.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GeneralCtrls;
using Xunit;

namespace Tests.GeneralCtrls
{
    public class ComTests
    {
        /// <summary>
        /// Every blocking wait in these tests gives up after 20000 ms.
        /// </summary>
        const int Wait = 20000;

        /// <summary>
        /// Listening on port 0 lets the system choose a free port. It is read back and the listener
        /// stopped, so the link can bind that port.
        /// </summary>
        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// Keeps reading until n bytes have arrived, because one read can return fewer.
        /// </summary>
        static byte[] ReadN(Func<byte[], int, int, int> read, int n)
        {
            byte[] buf = new byte[n];
            for (int got = 0; got < n; ) got += read(buf, got, n - got);
            return buf;
        }

        [Fact]
        public void SpCom_SendsQueuedCmd_AndPassesPeerBytesWithFlag()
        {
            // Without the preload the pty pair can't be used, and the message gives the library
            // path.
            if (!PtyPair.Preloaded) throw new Exception("run the tests with LD_PRELOAD=" + PtyPair.SoPath);
            using (var pty = new PtyPair())
            using (var peer = new SerialPort(pty.B, 9600))
            {
                var com = new SpCom("LC-test", pty.A, 9600);
                Cmd got = null;
                var received = new ManualResetEvent(false);
                com.onDataReceived = c => { got = c; received.Set(); return true; };
                peer.ReadTimeout = Wait;
                peer.Open();
                try
                {
                    Assert.True(com.open());
                    Assert.True(com.IsOpen);
                    com.sendQueue.Enqueue(new Cmd("Q", new byte[] { 0x51, 0x31, 0x0d }, "query"));
                    com.bgwRun(true);
                    Assert.Equal(new byte[] { 0x51, 0x31, 0x0d }, ReadN(peer.Read, 3));
                    peer.Write(new byte[] { 0x06 }, 0, 1);
                    // The reply byte reaches the callback, tagged with "Q", the flag of the
                    // command it answers.
                    Assert.True(received.WaitOne(Wait));
                    Assert.Equal(new byte[] { 0x06 }, got.cmd);
                    Assert.Equal("Q", got.flag);
                    // Waits up to about 5 s for the link to drop the pending flag once the reply
                    // is in.
                    for (int i = 0; i < 500 && com.flag != null; i++) Thread.Sleep(10);
                    Assert.Null(com.flag);

                    // Link settings: saved while open, loaded into another link as needOpen.
                    var ms = new MemoryStream();
                    com.Save(new BinaryWriter(ms));
                    ms.Position = 0;
                    var loaded = new SpCom("N2000", "COM1", 9600);
                    loaded.Load(new BinaryReader(ms));
                    // The link was saved while open, so the loaded link is marked to open, and it
                    // gets the same description.
                    Assert.True(loaded.needOpen);
                    Assert.Equal(com.GetDescrip(), loaded.GetDescrip());
                }
                finally
                {
                    // The sender is stopped before the port is closed.
                    com.bgwRun(false);
                    com.close();
                }
                Assert.False(com.IsOpen);
            }
        }

        [Fact]
        public void TcpCom_ReceivesFromSelectedClient_AndReplies()
        {
            int port = FreePort();
            var com = new TcpCom("LC-Net", port);
            Cmd got = null;
            var received = new ManualResetEvent(false);
            com.onDataReceived = c => { got = c; received.Set(); return true; };
            var client = new TcpClient();
            var second = new TcpClient();
            int otherPort = FreePort();
            // A second server on its own port, used to check that closing one server leaves the
            // other running.
            var other = new TcpCom("GC-08", otherPort);
            try
            {
                Assert.True(com.open());
                Assert.True(other.open());
                // Connection is retried every 100 ms while the server starts. After about 100
                // tries the error is rethrown.
                for (int i = 0; !client.Connected; i++)
                {
                    try { client.Connect(IPAddress.Loopback, port); }
                    catch (SocketException) { if (i > 100) throw; Thread.Sleep(100); }
                }
                // Waits for the server to list the first client before connecting the second, so
                // clients[0] is the first client.
                for (int i = 0; i < 200 && com.clients.Count == 0; i++) Thread.Sleep(50);
                second.Connect(IPAddress.Loopback, port);
                for (int i = 0; i < 200 && com.clients.Count < 2; i++) Thread.Sleep(50);
                // The workstation chosen in SzTcpDlg.
                com.connIp = com.clients[0];
                NetworkStream ns = client.GetStream();
                ns.ReadTimeout = Wait;
                ns.Write(new byte[] { 1, 2, 3 }, 0, 3);
                Assert.True(received.WaitOne(Wait));
                Assert.Equal(new byte[] { 1, 2, 3 }, got.cmd);
                com.sendQueue.Enqueue(new Cmd(null, new byte[] { 9, 8 }, "reply"));
                com.bgwRun(true);
                // The reply goes only to the chosen client.
                Assert.Equal(new byte[] { 9, 8 }, ReadN(ns.Read, 2));
                // closing the server ends every client, the first as well as the newest
                com.bgwRun(false);
                com.close();
                foreach (TcpClient c in new[] { client, second })
                {
                    c.GetStream().ReadTimeout = Wait;
                    // A read of 0 bytes means the server closed the connection.
                    Assert.Equal(0, c.GetStream().Read(new byte[1], 0, 1));
                }
                // and leaves another server listening
                using (var late = new TcpClient())
                {
                    late.Connect(IPAddress.Loopback, otherPort);
                    for (int i = 0; i < 200 && other.clients.Count == 0; i++) Thread.Sleep(50);
                    // The other server still accepts connections and lists exactly one client.
                    Assert.Single(other.clients);
                }
            }
            finally
            {
                com.bgwRun(false);
                client.Close();
                second.Close();
                com.close();
                other.close();
            }
        }

        [Fact]
        public void SocketCom_PassesClientBytes()
        {
            int port = FreePort();
            var com = new SocketCom("127.0.0.1", port);
            var data = new MemoryStream();
            var received = new ManualResetEvent(false);
            // Bytes may arrive in several pieces, so they are added up under a lock, and the event
            // fires once 4 are in.
            com.onDataReceived = c => { lock (data) { data.Write(c.cmd, 0, c.cmd.Length); if (data.Length >= 4) received.Set(); } return true; };
            try
            {
                Assert.True(com.open());
                using (var client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, port);
                    client.GetStream().Write(new byte[] { 0x47, 0x43, 0x0d, 0x0a }, 0, 4);
                    Assert.True(received.WaitOne(Wait));
                    // the client is done: the listener closes its side too
                    client.Client.Shutdown(SocketShutdown.Send);
                    client.GetStream().ReadTimeout = Wait;
                    Assert.Equal(0, client.GetStream().Read(new byte[1], 0, 1));
                }
                lock (data) Assert.Equal(new byte[] { 0x47, 0x43, 0x0d, 0x0a }, data.ToArray());
            }
            finally
            {
                com.close();
            }
        }

        [Fact]
        public void SocketCom_ClosesWithAClientOn()
        {
            int port = FreePort();
            var com = new SocketCom("127.0.0.1", port);
            var received = new ManualResetEvent(false);
            com.onDataReceived = c => { received.Set(); return true; };
            object unhandled = null;
            UnhandledExceptionEventHandler h = (s, e) => unhandled = e.ExceptionObject;
            // An exception on the listener's thread would be caught here instead of going
            // unnoticed.
            AppDomain.CurrentDomain.UnhandledException += h;
            Assert.True(com.open());
            // The listener thread is read from the private mythread field so the test can join it.
            var listener = (Thread)typeof(SocketCom).GetField("mythread", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(com);
            using (var client = new TcpClient())
            {
                client.Connect(IPAddress.Loopback, port);
                client.GetStream().Write(new byte[] { 1 }, 0, 1);
                Assert.True(received.WaitOne(Wait));   // the listener now waits in Read
                Assert.True(com.close());
                Assert.True(listener.Join(Wait));      // its thread ends, and quietly: the test host lives on
                Assert.False(com.IsOpen);
            }
            // The handler is removed before the check, so it doesn't outlive the test.
            AppDomain.CurrentDomain.UnhandledException -= h;
            Assert.Null(unhandled);
        }
    }
}
