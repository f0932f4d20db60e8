// Saved profiles and their live headlines against the server stand-in.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using obveRa;
using Xunit;

namespace obveRa.Tests
{
    /// <summary>
    /// Logs in, takes the profile manager and retrieves the saved profiles, waiting for that
    /// retrieve to finish before a test starts.
    /// </summary>
    public sealed class ProfileSession : IDisposable
    {
        public readonly NewsServer.Server Server;
        public readonly TestSession T;
        public readonly CProfileMgrME Mgr;
        public readonly int Port;
        /// <summary>
        /// Queue of notifications: "mgr" for the manager, the profile name while an operation is
        /// pending, and the name with " done" once it is finished.
        /// </summary>
        readonly BlockingCollection<string> m_Updates = new BlockingCollection<string>();

        public ProfileSession(string user = "demo", string password = "demo123")
        {
            T = TestSession.LogIn(user, password, out Server, out Port);
            Mgr = T.Session.GetProfileMgrObject();
            Mgr.AddObserver(o => m_Updates.Add("mgr"));
            Assert.True(Mgr.Retrieve());
            Wait("mgr");
        }

        public void Wait(string what)
        {
            string s;
            // Skips any other updates until the wanted one arrives; each take waits at most ten
            // seconds.
            do Assert.True(m_Updates.TryTake(out s, 10000), "no update of " + what); while (s != what);
        }

        /// <summary>A new profile with the filter, saved and draining; its headlines go to the list.</summary>
        public CProfileME Drain(string filter, bool oldHistory, bool showAll, List<CHeadLineME> into)
        {
            // GetAvailableProfileName gives the first unused name, and the first profile in a
            // session is expected to be "Profile1".
            CProfileME p = Mgr.NewProfile(Mgr.GetAvailableProfileName());
            p.FilterString = filter;
            p.OldHistory = oldHistory;
            p.ShowAll = showAll;
            p.MetaDataType = METADATA_TYPE_ME.METADATA_TYPE_BOTH;
            string name = p.ProfileName();
            // The list is locked because the observer runs on another thread while the test polls
            // the same list; each notification adds every headline GetHeadLines currently returns.
            p.AddObserver(o => { lock (into) into.AddRange(p.GetHeadLines()); m_Updates.Add(p.IsOperationPending() ? name : name + " done"); });
            Assert.True(p.UpdateAndStartDraining());
            // Returns only after the profile has been saved and no operation is pending.
            Wait(name + " done");
            return p;
        }

        public static void Until(Func<bool> condition)
        {
            // Polls up to 200 times with 50 ms in between, about ten seconds, then asserts once
            // more so a timeout fails the test.
            for (int i = 0; i < 200 && !condition(); i++) System.Threading.Thread.Sleep(50);
            Assert.True(condition());
        }

        public static NewsServer.Story Story(string rid, string wire, string tickers, string codes, string headline)
        {
            // Builds the same fields a data-file story line is split into, with an empty third
            // field and the current time.
            return NewsServer.NewsData.ParseStory(new[] { "STORY", rid, "", wire, tickers, codes, headline }, DateTime.Now);
        }

        /// <summary>
        /// The session is disposed before the server is stopped.
        /// </summary>
        public void Dispose() { T.Dispose(); Server.Stop(); }
    }

    public class ProfileTests
    {
        [Fact]
        public void DrainingProfile_GetsBackFill_ThenPublishedMatches_NotOthers_AndDeleteFreesItsSlot()
        {
            using (ProfileSession s = new ProfileSession())
            {
                List<CHeadLineME> got = new List<CHeadLineME>();
                // With old history on, the two stored IBM stories arrive as back-fill.
                CProfileME p = s.Drain("/IBM", true, false, got);
                Assert.Equal(new[] { "DJ20260812-0001", "DJ20261203-0018" }, got.Select(h => h.ResourceID()));
                Assert.True(p.IsProfileDrainingState());
                Assert.True(p.IsProfileInSyncState());
                // The one draining profile uses one slot.
                Assert.Equal(1u, s.Mgr.ProfileSlotsInUse);
                Assert.Equal("NYSE:IBM", got[0].ValuedTickerSymbols());

                // The KO story does not match /IBM and the IBM one does, so the count reaches
                // three only through X2.
                s.Server.Publish(ProfileSession.Story("X1", "DJ/EQ", "KO", "DIV", "Beverage maker news"));
                s.Server.Publish(ProfileSession.Story("X2", "DJ/EQ", "IBM", "PRD", "Computer maker news"));
                ProfileSession.Until(() => { lock (got) return got.Count == 3; });
                Assert.Equal("X2", got.Last().ResourceID());
                Assert.True(got.Last().IsProfileMatchType());
                Assert.Equal(3, got.Count);

                // Deleting the profile frees its slot, and the manager no longer finds it by name.
                Assert.True(p.Delete());
                ProfileSession.Until(() => s.Mgr.IsAllProfileSlotsCleared);
                Assert.Null(s.Mgr.GetProfileByName("Profile1"));
            }
        }

        [Fact]
        public void WithoutOldHistory_NoBackFill_AndShowAllPushesMissesMarked()
        {
            using (ProfileSession s = new ProfileSession())
            {
                List<CHeadLineME> got = new List<CHeadLineME>();
                // Without old history there is no back-fill, and ShowAll pushes stories that fail
                // the filter as well, marked as misses.
                CProfileME p = s.Drain("/IBM", false, true, got);
                Assert.Empty(got);
                s.Server.Publish(ProfileSession.Story("X3", "RTR/US", "KO", "DIV", "Beverage maker news"));
                ProfileSession.Until(() => { lock (got) return got.Count == 1; });
                Assert.Equal("X3", got.Single().ResourceID());
                Assert.True(got[0].IsProfileMissType());
                Assert.Equal(CHeadLineME.PROFILE_MISS, got[0].HeadLineType());
            }
        }

        [Fact]
        public void AfterTheServerRestarts_ADrainingProfileIsSavedAndDrainedAgain()
        {
            using (ProfileSession s = new ProfileSession())
            {
                List<CHeadLineME> got = new List<CHeadLineME>();
                CProfileME p = s.Drain("/IBM", true, false, got);
                s.Server.Stop();
                // Stopping the server must produce a disconnected status.
                Assert.False(s.T.Next().Connected);
                NewsServer.Server again = new NewsServer.Server(Servers.DataFile);
                // The new server listens on the same port; the session reconnects without help,
                // and any statuses that are not connected are skipped.
                again.Start(s.Port);
                while (!s.T.Next().Connected) { }
                // The profile is expected to be saved again and back in sync without anything
                // further from the test.
                ProfileSession.Until(() => !p.IsOperationPending() && p.IsProfileInSyncState());
                again.Publish(ProfileSession.Story("X4", "DJ/EQ", "IBM", "PRD", "Computer maker news"));
                ProfileSession.Until(() => { lock (got) return got.Any(h => h.ResourceID() == "X4"); });
                // The back-fill is not delivered a second time, so only X4 is added to the first
                // two stories.
                Assert.Equal(new[] { "DJ20260812-0001", "DJ20261203-0018", "X4" }, got.Select(h => h.ResourceID()));
                again.Stop();
            }
        }

        [Fact]
        public void SlotLimitReached_UpdateComesBackAsError()
        {
            // The "limited" account has two profile slots, and both are filled by the two draining
            // profiles below.
            using (ProfileSession s = new ProfileSession("limited", "limited1"))
            {
                List<CHeadLineME> got = new List<CHeadLineME>();
                s.Drain("/IBM", false, false, got);
                s.Drain("/KO", false, false, got);
                Assert.False(s.Mgr.IsProfileSlotAvailable());
                CProfileME third = s.Mgr.NewProfile(s.Mgr.GetAvailableProfileName());
                BlockingCollection<bool> done = new BlockingCollection<bool>();
                third.AddObserver(o => done.Add(o.IsError()));
                // Update returns true once the request is sent; the slot error arrives later in
                // the notification.
                Assert.True(third.Update());
                bool error;
                Assert.True(done.TryTake(out error, 10000));
                Assert.True(error);
                Assert.Equal("All 2 profile slots are in use", third.ErrorMessage());
                // A rejected update leaves the profile out of sync.
                Assert.True(third.IsProfileOutOfSyncState());
            }
        }
    }
}
