// The news session against the server stand-in.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using obveRa;
using Xunit;

namespace obveRa.Tests
{
    /// <summary>
    /// Exercises the news session's life cycle against a local news server. The cases are login,
    /// refused login, no listener, a lost and restored connection, resume, switching network
    /// settings, logging, and connecting through an HTTP proxy. Each test builds a TestSession with
    /// an account and a port and calls Start, then reads the queued status reports with Next,
    /// checking the Connected and Final flags, the host and the description. A Final status ends a
    /// run of the session, while a report that is neither Connected nor Final is followed by
    /// further attempts. Servers are stopped only after the session's using block has closed.
    /// </summary>
    public class SessionTests
    {
        [Fact]
        public void Start_LogsIn_ReportsConnected_AndTheAccountFigures_ThenStopEndsFinal()
        {
            int port;
            NewsServer.Server server = Servers.Start(out port);
            using (TestSession t = new TestSession("demo", "demo123", port))
            {
                // Start's return value and the first status are checked separately; the status is
                // what carries the connection result.
                Assert.True(t.Session.Start());
                Status s = t.Next();
                Assert.True(s.Connected);
                Assert.False(s.Final);
                Assert.Equal("127.0.0.1:" + port, s.ServerHost);
                // Days to expiry are counted from today, so the expected value is computed when
                // the test runs.
                Assert.Equal((int)(new DateTime(2099, 12, 31) - DateTime.Today).TotalDays, t.Session.DaysToExpire());
                Assert.Equal(3, t.Session.AccessLevel());
                // This 365-day depth and the 1024-character filter limit are the bounds that the
                // search tests deliberately exceed.
                Assert.Equal(365u, t.Session.HistoricalDepth());
                Assert.False(t.Session.IsServerInV8derMode());
                Assert.Equal(1024u, t.Session.GetFilterStringLengthLimit());
                Assert.NotNull(t.Session.GetNetStatistic());

                // Stop produces one more report, which is Final and not connected.
                t.Session.Stop();
                s = t.Next();
                Assert.True(s.Final);
                Assert.False(s.Connected);
            }
            server.Stop();
        }

        [Fact]
        public void RefusedLogin_EndsFinal_WithTheServersReason()
        {
            int port;
            NewsServer.Server server = Servers.Start(out port);
            using (TestSession t = new TestSession("expired", "expired1", port))
            {
                t.Session.Start();
                Status s = t.Next();
                Assert.True(s.Final);
                Assert.False(s.Connected);
                Assert.Equal("Account expired expired on 2020-01-01", s.Description);
                // The session has ended: a later Stop reports nothing more.
                t.Session.Stop();
                Status more;
                // TryTake waits 1500 ms, and the test passes only if nothing arrives in that time.
                Assert.False(t.Statuses.TryTake(out more, 1500));
            }
            server.Stop();
        }

        [Fact]
        public void NothingListening_ReportsNotConnected_AndRetriesUntilStop()
        {
            // No server is started on this port, so every attempt reports that it cannot connect.
            int port = Servers.FreePort();
            using (TestSession t = new TestSession("demo", "demo123", port))
            {
                t.Session.Start();
                // Two non-final failures in a row show that the session keeps retrying instead of
                // ending.
                for (int i = 0; i < 2; i++)
                {
                    Status s = t.Next();
                    Assert.False(s.Connected);
                    Assert.False(s.Final);
                    Assert.StartsWith("Cannot connect to 127.0.0.1:" + port, s.Description);
                }
                t.Session.Stop();
                Status last;
                // Retry reports queued before Stop may arrive first, so statuses are drained until
                // the Final one.
                while ((last = t.Next()).Final == false) { }
                Assert.Equal("Session stopped", last.Description);
            }
        }

        [Fact]
        public void LostConnection_ReportsNotConnected_AndReconnects()
        {
            int port;
            NewsServer.Server server;
            using (TestSession t = TestSession.LogIn("demo", "demo123", out server, out port))
            {
                // Stopping the server under a connected session gives a non-final report whose
                // description mentions the loss.
                server.Stop();
                Status lost = t.Next();
                Assert.False(lost.Connected);
                Assert.False(lost.Final);
                Assert.Contains("lost", lost.Description);
                // A new server on the same port lets a later attempt succeed. The loop below skips
                // failure reports but fails if one of them is Final.
                NewsServer.Server again = new NewsServer.Server(Servers.DataFile);
                again.Start(port);
                Status s;
                while (!(s = t.Next()).Connected) Assert.False(s.Final);
                t.Session.Stop();
                again.Stop();
            }
        }

        [Fact]
        public void Resume_ReconnectsAStoppedSession()
        {
            int port;
            NewsServer.Server server;
            using (TestSession t = TestSession.LogIn("demo", "demo123", out server, out port))
            {
                t.Session.Stop();
                Assert.True(t.Next().Final);
                // Resume is called after the Final status of Stop and leads to a Connected report.
                Assert.True(t.Session.Resume());
                Assert.True(t.Next().Connected);
                t.Session.Stop();
            }
            server.Stop();
        }

        [Fact]
        public void NextNetworkSettings_AreUsedOnTheNextConnect_AndErrorsAreUploaded()
        {
            int port;
            NewsServer.Server server = Servers.Start(out port);
            int nothing = Servers.FreePort();
            using (TestSession t = new TestSession("demo", "demo123", nothing))
            {
                // Error upload is switched on before Start, so the first failed connect is sent
                // once a connection exists.
                t.Session.EnableErrorAutoUpload(true);
                t.Session.Start();
                Assert.False(t.Next().Connected);
                // The new settings only take effect on a later attempt, so reports are read until
                // one is Connected.
                t.Session.SetNextNewsTradeNetworkSettingInfo(TestSession.Network(port));
                Status s;
                while (!(s = t.Next()).Connected) { }
                Assert.Equal("127.0.0.1:" + port, s.ServerHost);
                // Polls up to 50 times at 100 ms, about five seconds, because the uploaded error
                // can arrive after the Connected report.
                for (int i = 0; i < 50 && server.RecordedErrors.Count == 0; i++) Thread.Sleep(100);
                lock (server.RecordedErrors)
                    Assert.StartsWith("demo: Cannot connect to 127.0.0.1:" + nothing, server.RecordedErrors[0]);
                t.Session.Stop();
            }
            server.Stop();
        }

        [Fact]
        public void EnableLog_WritesTheSessionLog_AtTheLogPath()
        {
            int port;
            NewsServer.Server server = Servers.Start(out port);
            string dir = Path.Combine(Path.GetTempPath(), "obveRa-log-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            using (TestSession t = new TestSession("demo", "demo123", port, dir))
            {
                t.Session.EnableLog(true);
                t.Session.Start();
                Assert.True(t.Next().Connected);
                t.Session.Stop();
                // The Final status is taken before logging is switched off, so the stop line is in
                // the file read below.
                t.Next();
                t.Session.EnableLog(false);
            }
            // The log file is named NewsTrade.log and is written in the directory given to
            // TestSession.
            string log = File.ReadAllText(Path.Combine(dir, "NewsTrade.log"));
            Assert.Contains("Connected to 127.0.0.1:" + port, log);
            Assert.Contains("Session stopped", log);
            server.Stop();
        }

        [Fact]
        public void ThroughAnHttpProxy_WithCredentials()
        {
            int port;
            NewsServer.Server server = Servers.Start(out port);
            int proxyPort = Servers.FreePort();
            string conf = Path.GetTempFileName();
            // The proxy listens on a free loopback port, accepts only the loopback address and
            // needs basic-auth credentials.
            File.WriteAllText(conf, "Port " + proxyPort + "\nListen 127.0.0.1\nAllow 127.0.0.1\nBasicAuth proxyuser proxypass\nLogLevel Critical\n");
            Process proxy = Process.Start(new ProcessStartInfo("tinyproxy", "-d -c " + conf) { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
            try
            {
                // A fixed one-second pause gives the proxy process time to start listening.
                Thread.Sleep(1000);
                // Server address, proxy address, proxy credentials and the proxy type string.
                CNewsTradeNetworkSettingInfoME net = new CNewsTradeNetworkSettingInfoME(new CInetAddrME("127.0.0.1", port.ToString()),
                    new CInetAddrME("127.0.0.1", proxyPort.ToString()), new CAuthenticationInfoME("proxyuser", "proxypass"), "HTTP Proxy");
                // The connection is made from the settings passed next, which reach the server
                // through the proxy.
                using (TestSession t = new TestSession("demo", "demo123", 1))
                {
                    t.Session.SetNextNewsTradeNetworkSettingInfo(net);
                    t.Session.Start();
                    Assert.True(t.Next().Connected);
                    t.Session.Stop();
                }
                // The same settings object is changed in place with a wrong password and reused
                // for a second session, which the proxy must refuse.
                net.ProxyAuthInfo = new CAuthenticationInfoME("proxyuser", "wrong");
                using (TestSession t = new TestSession("demo", "demo123", 1))
                {
                    t.Session.SetNextNewsTradeNetworkSettingInfo(net);
                    t.Session.Start();
                    Status s = t.Next();
                    Assert.False(s.Connected);
                    Assert.Contains("Proxy refused", s.Description);
                    t.Session.Stop();
                }
            }
            finally
            {
                // The proxy and server are shut down even when an assertion above fails.
                proxy.Kill();
                server.Stop();
            }
        }
    }
}
