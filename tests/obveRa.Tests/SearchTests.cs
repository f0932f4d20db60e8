// Historic search against the server stand-in, and its headlines and their dates.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using obveRa;
using Xunit;

namespace obveRa.Tests
{
    /// <summary>
    /// Drives a historic search object against a local news server that is started for each test.
    /// The constructor logs in, makes the search and routes every observer update into a blocking
    /// queue. Each test then sets filters, wires, time scope or limits and calls Page, which sends
    /// the request and waits for that one update before the page's resource ids, error state,
    /// paging flags or headline accessors are checked. xUnit builds a new instance for each test,
    /// so every test gets its own server, session and search. Dispose tears them down in the
    /// reverse order of creation.
    /// </summary>
    public sealed class SearchTests : IDisposable
    {
        private readonly NewsServer.Server m_Server;
        private readonly TestSession m_T;
        private readonly CHistoricSearchME m_Search;
        /// <summary>
        /// The search's observer callback adds to this queue, so the test thread can block on it
        /// until the search reports.
        /// </summary>
        private readonly BlockingCollection<CObservableME> m_Updates = new BlockingCollection<CObservableME>();

        public SearchTests()
        {
            // The port output is discarded; the server is kept only so Dispose can stop it.
            m_T = TestSession.LogIn("demo", "demo123", out m_Server, out _);
            m_Search = m_T.Session.MakeHistoricSearchObject();
            // Passing the queue's Add as the observer turns every notification into one queue
            // item, and Page takes them one at a time.
            m_Search.AddObserver(m_Updates.Add);
        }

        /// <summary>Asks for the first or the next page and gives the resource ids of the page that arrives.</summary>
        private List<string> Page(bool next = false)
        {
            // next chooses between asking for the following page and starting again at the first
            // page; a false return fails the test before any waiting.
            Assert.True(next ? m_Search.GetNextPage() : m_Search.GetSearchPage());
            CObservableME o;
            // Waits at most 10000 ms, so a missing update fails with this message instead of
            // hanging the run.
            Assert.True(m_Updates.TryTake(out o, 10000), "no search result arrived");
            // Assert.Same checks reference identity, so an update from any other observable fails
            // here.
            Assert.Same(m_Search, o);
            // Headlines are read only after the notification and are reduced to resource ids, so
            // whole pages can be compared as plain lists.
            return m_Search.GetHeadLines().Select(h => h.ResourceID()).ToList();
        }

        public void Dispose() { m_Search.Dispose(); m_T.Dispose(); m_Server.Stop(); }

        [Fact]
        public void Search_ForAWordATickerAndATopicCode_GivesJustTheMatchingStories_APageOldestFirst()
        {
            m_Search.FilterString = "drugmaker";
            // Each filter change is followed by a fresh first-page request, and the expected
            // arrays fix both membership and order.
            Assert.Equal(new[] { "PRN20261124-0007", "RTR20261202-0016", "PRN20261212-0030" }, Page());
            m_Search.FilterString = "/IBM";
            Assert.Equal(new[] { "DJ20260812-0001", "DJ20261203-0018" }, Page());
            m_Search.FilterString = "ENRG";
            // SuppressHLineOnly stays set for the later filters in this test, because nothing
            // resets it.
            m_Search.SuppressHLineOnly = true;
            Assert.Equal(new[] { "DJ20261008-0004", "DJ20261201-0015" }, Page());
            m_Search.FilterString = "zebra";
            // A term with no match still produces a normal notification: an empty page, no error
            // and no further page.
            Assert.Empty(Page());
            Assert.False(m_Search.IsError());
            Assert.False(m_Search.IsNextPageAvailable);
        }

        [Fact]
        public void Paging_BringsPagesOfTen_AndStopsAtTheLimit()
        {
            // With a limit of 23 and pages of ten, the three requests give 10, 10 and 3 ids. After
            // the third page no further page is offered, and GetNextPage itself returns false.
            m_Search.HeadLineLimit = 23;
            List<string> all = Page();
            Assert.Equal("PRN20261212-0030", all.Last());
            Assert.True(m_Search.IsNextPageAvailable);
            all.AddRange(Page(true));
            List<string> last = Page(true);
            Assert.Equal(3, last.Count);
            Assert.False(m_Search.IsNextPageAvailable);
            Assert.False(m_Search.GetNextPage());
            all.AddRange(last);
            // Distinct over all 23 ids shows that the pages do not overlap.
            Assert.Equal(23, all.Distinct().Count());
            Assert.Equal("DJ20261124-0008", last[0]);
        }

        [Fact]
        public void Wires_IncludedOrExcluded_ChooseTheStories()
        {
            string[] prn = { "PRN20261124-0007", "PRN20261201-0014", "PRN20261207-0021", "PRN20261212-0030" };
            m_Search.IncludeWires("PRN");
            // Include reports which mode the last call set: true after IncludeWires and false
            // after ExcludeWires.
            Assert.True(m_Search.Include());
            Assert.Equal("PRN", m_Search.Wires());
            Assert.Equal(prn, Page());
            // Excluding the other three wires must give the same four ids as including the one, so
            // both modes are checked against a single list.
            m_Search.ExcludeWires("DJ,RTR,BUS");
            Assert.False(m_Search.Include());
            Assert.Equal(prn, Page());
        }

        [Fact]
        public void TimeScope_LimitsTheStories_AndOnePastTheHistoricalDepthIsAnError()
        {
            CDateTimeME from = new CDateTimeME(2026, 12, 1, 0, 0), to = new CDateTimeME(2026, 12, 2, 23, 59);
            m_Search.Range(from, to);
            Assert.Equal(new[] { "PRN20261201-0014", "DJ20261201-0015", "RTR20261202-0016", "BUS20261202-0017" }, Page());
            // The getters fill these two objects in place.
            CDateTimeME a = new CDateTimeME(true), b = new CDateTimeME(true);
            // With a range set, GetAfter returns false. GetRange returns true and writes back
            // bounds equal to those given to Range.
            Assert.False(m_Search.GetAfter(a));
            Assert.True(m_Search.GetRange(a, b));
            Assert.True(a == from && b == to);

            CDateTimeME old = new CDateTimeME(true);
            // OffSet takes hours first: -400 * 24 is 9600 hours, which is 400 days back and past
            // the 365-day depth the session reports.
            Assert.True(old.OffSet(-400 * 24, 0, 0));
            m_Search.Before(old);
            // A scope past the depth still gives a notification, but it has no headlines and the
            // error flag is set.
            Assert.Empty(Page());
            Assert.True(m_Search.IsError());
            Assert.Equal("Time scope is past the historical depth of 365 days", m_Search.ErrorMessage());
            m_Search.ResetToAllHistory();
            // After ResetToAllHistory, GetBefore reports that no upper bound is set.
            Assert.False(m_Search.GetBefore(a));
        }

        [Fact]
        public void AFilterPastTheLengthLimit_ComesBackAsAnError()
        {
            // One character over the reported limit: 1024 + 1 = 1025. The cast is needed because
            // the limit is unsigned.
            m_Search.FilterString = new string('a', (int)m_T.Session.GetFilterStringLengthLimit() + 1);
            Assert.Empty(Page());
            Assert.Equal("Filter is longer than 1024 characters", m_Search.ErrorMessage());
        }

        [Fact]
        public void Headline_Accessors_MetadataType_AndItsDate()
        {
            m_Search.FilterString = "/IBM";
            Page();
            CHeadLineME h = m_Search.GetHeadLines().Last();
            Assert.Equal("Technology firms announce joint cloud partnership", h.HeadLineText());
            Assert.StartsWith("The partnership will", h.Synopsis());
            Assert.Equal("NYSE:IBM;NASDAQ:MSFT", h.TickerSymbols());
            Assert.True(h.MultipleTickerSymbols());
            Assert.Equal("IBM", h.PrimaryTickerSymbol());
            Assert.Equal("NYSE", h.PrimaryTickerExchange());
            Assert.Equal("PRD", h.StoryCodes());
            Assert.Equal(99, h.Relevance());
            Assert.Equal("DJNS / DJ", h.DisplayWireID());
            Assert.Equal("Dow Jones Newswires", h.WireDiscription());
            Assert.True(h.IsProfileMatchType());
            // Month, Day and the two DisplayDateTime formats are joined into one string, so every
            // part is checked in one assertion.
            Assert.Equal("12-3 Dec 03 07:05", h.Month() + "-" + h.Day() + " " + h.DisplayDateTime().Month3CharDay() + " " + h.DisplayDateTime().HourColonMinute());

            CDateTimeME t = h.PublishedDateTime(), later = new CDateTimeME(2026, 12, 3, 7, 5);
            Assert.True(t == later);
            // Adding 17 hours to 07:05 gives 00:05, so ToDateTime below must roll over to the next
            // day.
            Assert.True(later.OffSet(17, 0, 0));
            // All five comparison operators are checked on one ordered pair.
            Assert.True(later > t && t < later && t != later && t <= later && later >= t);
            Assert.Equal(new DateTime(2026, 12, 4, 0, 5, 0), later.ToDateTime());
            h.Dispose();

            // With codes-only metadata, the same headline comes back with an empty ticker string
            // but keeps its story code.
            m_Search.MetaDataType = METADATA_TYPE_ME.METADATA_TYPE_CODES_ONLY;
            Page();
            h = m_Search.GetHeadLines().Last();
            Assert.Equal("", h.TickerSymbols());
            Assert.Equal("PRD", h.StoryCodes());
        }
    }
}
