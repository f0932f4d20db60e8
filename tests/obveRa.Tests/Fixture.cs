// Test helpers: the news server stand-in in process, and a session whose connection statuses
// are collected for the test to wait on.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using obveRa;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace obveRa.Tests
{
    /// <summary>
    /// Holds the fields copied out of each status inside the callback, so the test thread can read
    /// them after the callback has returned.
    /// </summary>
    public class Status
    {
        public bool Connected, Final;
        public string Description;
        public string ServerHost;
    }

    public sealed class TestSession : IDisposable
    {
        /// <summary>
        /// Filled from the session's status callback, which may run on another thread; Next takes
        /// the statuses in the order they arrived.
        /// </summary>
        public readonly BlockingCollection<Status> Statuses = new BlockingCollection<Status>();
        public readonly CNewsTradeME Session;

        public TestSession(string user, string password, int port, string logPath = "", ObserverUpdateEventHandler defaultHandler = null)
        {
            Session = new CNewsTradeME(new CNewsTradeConnectionInfoME(
                new CNewsTradeAuthInfoME(user, password, "", "tests", "1.0"), Network(port)),
                s => Statuses.Add(new Status { Connected = s.Connected, Final = s.Final, Description = s.StatusDescription,
                    ServerHost = s.NetworkSettingsInfo.ServerInetAddr().GetHostName_PortString() }),
                defaultHandler, logPath);
        }

        /// <summary>Starts the server stand-in in process and a session logged in to it.</summary>
        public static TestSession LogIn(string user, string password, out NewsServer.Server server, out int port)
        {
            // The server is started with port 0 and returns the port it actually listens on, which
            // is handed back through the out parameter.
            server = Servers.Start(out port);
            TestSession t = new TestSession(user, password, port);
            // Start must succeed and the first status must be a connected one, so callers always
            // begin logged in.
            Assert.True(t.Session.Start());
            Assert.True(t.Next().Connected);
            return t;
        }

        public static CNewsTradeNetworkSettingInfoME Network(int port)
        {
            return new CNewsTradeNetworkSettingInfoME(new CInetAddrME("127.0.0.1", port.ToString()),
                new CInetAddrME("", ""), new CAuthenticationInfoME("", ""), "");
        }

        public Status Next()
        {
            Status s;
            // Waits at most 15 seconds and fails with a message, so a missing status does not hang
            // the test run.
            Assert.True(Statuses.TryTake(out s, 15000), "no connection status arrived");
            return s;
        }

        public void Dispose() { Session.Dispose(); }
    }

    public static class Servers
    {
        public static string DataFile
        {
            // The data file is looked up next to the test assembly, in the application base
            // directory.
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "news-data.txt"); }
        }

        public static NewsServer.Server Start(out int port)
        {
            NewsServer.Server server = new NewsServer.Server(DataFile);
            port = server.Start(0);
            return server;
        }

        /// <summary>
        /// Binding to loopback port 0 lets the OS assign a free port, which is read back and
        /// released again; it is free only at that moment and can be taken before the caller uses
        /// it.
        /// </summary>
        public static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }
    }
}
