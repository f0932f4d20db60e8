// The connection data types.
using obveRa;
using Xunit;

namespace obveRa.Tests
{
    public class ConnectionDataTests
    {
        [Fact]
        public void InetAddr_GivesHostPortAndIpInBothByteOrders_AndComparesByHostAndPort()
        {
            CInetAddrME a = new CInetAddrME("127.0.0.1", "80");
            Assert.Equal("127.0.0.1", a.GetHostNameString());
            Assert.Equal("80", a.GetPortString());
            Assert.True(a.IsValidIP());
            Assert.Equal(0x7F000001u, a.GetIP_LocalEndian());
            Assert.Equal(0x0100007Fu, a.GetIP_NetworkEndian());
            Assert.Equal((ushort)80, a.GetPort_LocalEndian());
            // Port 80 is 0x0050, and with its two bytes swapped it reads 0x5000.
            Assert.Equal((ushort)0x5000, a.GetPort_NetworkEndian());
            // Two separate instances built from the same host and port compare equal, while a
            // different port alone is enough to make them unequal.
            Assert.True(a == new CInetAddrME("127.0.0.1", "80"));
            Assert.True(a != new CInetAddrME("127.0.0.1", "81"));

            CInetAddrME named = new CInetAddrME("localhost", "1");
            // A host name is not a valid IP until AcquireIP resolves it, and "localhost" is
            // expected to resolve to the loopback address 127.0.0.1.
            Assert.False(named.IsValidIP());
            Assert.True(named.AcquireIP());
            Assert.True(named.IsValidIP());
            Assert.Equal(0x7F000001u, named.GetIP_LocalEndian());
            // The ".invalid" name cannot resolve, so AcquireIP reports false instead of throwing.
            Assert.False(new CInetAddrME("no-such-host.invalid", "1").AcquireIP());
        }

        [Fact]
        public void ConnectionInfo_HoldsCopiesOfTheAuthAndNetworkSettings()
        {
            CNewsTradeAuthInfoME auth = new CNewsTradeAuthInfoME("user", "pass", "new", "app", "1.2", "ACME");
            CAuthenticationInfoME proxyAuth = new CAuthenticationInfoME("pu", "pp");
            CNewsTradeNetworkSettingInfoME net = new CNewsTradeNetworkSettingInfoME(new CInetAddrME("news", "5000"),
                new CInetAddrME("proxy", "3128"), proxyAuth, "HTTP Proxy");
            CNewsTradeConnectionInfoME info = new CNewsTradeConnectionInfoME(auth, net);
            // The source objects are disposed right after the connection info is built, so the
            // reads below pass only if the connection info kept its own copies.
            auth.Dispose();
            net.Dispose();

            CNewsTradeAuthInfoME a = info.NewsTradeAuthInfo;
            Assert.Equal(new[] { "user", "pass", "new", "app", "1.2", "ACME" },
                new[] { a.UserName(), a.Password(), a.NewPassword(), a.AppName(), a.AppVersion(), a.CompanyName() });
            // The company name is optional: the five-argument constructor leaves it as an empty
            // string.
            Assert.Equal("", new CNewsTradeAuthInfoME("u", "p", "", "app", "1").CompanyName());

            CNewsTradeNetworkSettingInfoME n = info.NewsTradeNetworkSettingInfo;
            Assert.True(n.IsProxy());
            Assert.Equal("HTTP Proxy", n.ProxyProtocolName);
            Assert.Equal("proxy:3128", n.ProxyInetAddr(false).GetHostName_PortString());
            Assert.True(n.ProxyAuthInfo == proxyAuth);
            Assert.Equal("news:5000", n.ServerInetAddr().GetHostName_PortString());

            // Network gives an empty proxy host, port and protocol, which IsProxy reports as no
            // proxy.
            info.NewsTradeNetworkSettingInfo = TestSession.Network(7000);
            Assert.False(info.NewsTradeNetworkSettingInfo.IsProxy());
            Assert.Equal("127.0.0.1:7000", info.NewsTradeNetworkSettingInfo.ServerInetAddr().GetHostName_PortString());
        }
    }
}
