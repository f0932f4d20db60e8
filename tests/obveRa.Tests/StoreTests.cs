// Data store, top stories, the other factories and the SDK version.
using System;
using System.Collections.Concurrent;
using obveRa;
using Xunit;

namespace obveRa.Tests
{
    /// <summary>
    /// Checks a session's data store, its top-stories feed, the remaining factory methods, the SDK
    /// version numbers and IPv6 address handling against a local news server. Observable objects
    /// report through AddObserver into one blocking queue. Wait takes the next update, requires it
    /// to come from the expected object and requires that object to report no error. The data store
    /// test walks through open, length, seek, flush, close and reopening, checking which operations
    /// fail at each step.
    /// </summary>
    public class StoreTests
    {
        private readonly BlockingCollection<CObservableME> m_Updates = new BlockingCollection<CObservableME>();

        private void Wait(CObservableME o)
        {
            CObservableME u;
            Assert.True(m_Updates.TryTake(out u, 10000), "no update arrived");
            Assert.Same(o, u);
            // On failure, the assertion message shows the object's error text.
            Assert.False(o.IsError(), o.ErrorMessage());
        }

        [Fact]
        public void DataStore_KeepsAFlushedLengthAcrossReopening_AndRefusesALengthOverTheLimit()
        {
            int port;
            NewsServer.Server server = Servers.Start(out port);
            using (TestSession t = new TestSession("demo", "demo123", port))
            {
                CDataStoreME store = t.Session.MakeDataStoreObject();
                store.AddObserver(m_Updates.Add);
                // Opening before the session has started fails immediately and sets the error
                // flag.
                Assert.False(store.Open(3, true));
                Assert.True(store.IsError());
                Assert.True(t.Session.Start());
                Assert.True(t.Next().Connected);

                // Once connected, Open returns true and its result arrives later as an update.
                Assert.True(store.Open(3, true));
                Wait(store);
                Assert.True(store.IsAccessible());
                Assert.False(store.IsBusy());
                Assert.Equal(4096, store.GetDataStorageMaxLimit());
                // 4097 is one over the reported maximum of 4096, so the length is refused and the
                // error flag is set.
                Assert.False(store.SetLength(4097));
                Assert.True(store.IsError());
                Assert.True(store.SetLength(100));
                // With length 100, seeking 40 from the end lands at 60 and moving back 60 reaches
                // 0. One more step back would go before the start, so it fails.
                Assert.True(store.SeekFromEnd(40));
                Assert.True(store.SeekFromCurrent(-60));
                Assert.False(store.SeekFromCurrent(-1));
                Assert.True(store.Flush());
                Wait(store);
                Assert.True(store.Close());
                Assert.False(store.IsAccessible());
                // After Close, both seeking and Flush fail.
                Assert.False(store.SeekToBegin());
                Assert.False(store.Flush());

                Assert.True(store.Open(3, true));
                Wait(store);
                // Reopening slot 3 with true keeps the flushed length of 100, so position 100 is
                // reachable and 101 is not.
                Assert.True(store.SeekFromBegin(100));
                Assert.False(store.SeekFromBegin(101));
                Assert.True(store.Open(3, false));
                Wait(store);
                // After opening with false, even position 1 is out of range.
                Assert.False(store.SeekFromBegin(1));

                Assert.True(store.Open(8, true));
                // Slot 8 is accepted by Open, but the update carries an error, so it is taken
                // directly because Wait would fail on it.
                m_Updates.Take();
                Assert.Equal("No storage slot 8", store.ErrorMessage());
                store.Dispose();
            }
            server.Stop();
        }

        [Fact]
        public void TopStories_ArriveNewestFirst_AndTheOtherFactoriesGiveObjects()
        {
            NewsServer.Server server;
            using (TestSession t = TestSession.LogIn("limited", "limited1", out server, out _))
            {
                CTopStoriesME top = t.Session.MakeTopStoriesObject();
                top.AddObserver(m_Updates.Add);
                Wait(top);
                var lines = top.GetHeadLines();
                // Expects at most ten headlines, and only those from the DJ and RTR stories in the
                // server's data.
                Assert.Equal(Math.Min(10, server.Data.Stories.FindAll(s => s.BaseWireId == "DJ" || s.BaseWireId == "RTR").Count), lines.Count);
                Assert.All(lines, h => Assert.Contains(h.BaseWireID(), new[] { "DJ", "RTR" }));
                // Ordinal comparison of the display strings shows that the first headline is later
                // than the last.
                Assert.True(string.CompareOrdinal(lines[0].DisplayDateTimeString(), lines[lines.Count - 1].DisplayDateTimeString()) > 0);
                top.Dispose();

                CObservableME[] made = { t.Session.MakeResourceRetrievalObject(), t.Session.MakePrivateResourceObject(),
                    t.Session.MakeAccountCancelObject(), t.Session.MakeNLogWriterObject() };
                // Each factory product starts with no error and an empty message and is disposed
                // straight away.
                foreach (CObservableME o in made)
                {
                    Assert.False(o.IsError());
                    Assert.Equal("", o.ErrorMessage());
                    o.Dispose();
                }
            }
            server.Stop();
            Version v = typeof(CNewsTradeME).Assembly.GetName().Version;
            // The SDK's major, minor and build numbers must match the assembly's version parts.
            Assert.Equal(new[] { (uint)v.Major, (uint)v.Minor, (uint)v.Build },
                new[] { CSDKVersionME.VersionMajor(), CSDKVersionME.VersionMinor(), CSDKVersionME.BuildNumber() });
        }

        [Fact]
        public void InetAddr_AnIPv6AddressIsNoValidIP()
        {
            // AcquireIP returns false for the IPv6 loopback address.
            Assert.False(new CInetAddrME("::1", "1").AcquireIP());
        }
    }
}
