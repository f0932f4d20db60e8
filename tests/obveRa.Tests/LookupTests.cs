// Ticker lookup, code lists and wires against the server stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using obveRa;
using Xunit;

namespace obveRa.Tests
{
    public class LookupTests
    {
        [Fact]
        public void TickerLookup_StreamsEveryCompanyMatchingAPartialName_ThenEnds()
        {
            int port;
            NewsServer.Server server = Servers.Start(out port);
            using (TestSession t = new TestSession("demo", "demo123", port))
            using (CTickerSymbolLookupME lookup = t.Session.MakeTickerSymbolLookupObject())
            {
                // Before the session is started and logged in, LookUp returns false because the
                // request cannot be sent.
                Assert.False(lookup.LookUp("co")); // not logged in: can't be sent
                t.Session.Start();
                Assert.True(t.Next().Connected);
                List<string> got = new List<string>();
                ManualResetEventSlim end = new ManualResetEventSlim();
                // The observer runs once per batch: it drains the records that arrived since the
                // last call through InstantCompanyRecords, disposes each one, and signals when End
                // marks the last batch.
                lookup.AddObserver(o =>
                {
                    CTickerSymbolLookupME l = (CTickerSymbolLookupME)o;
                    foreach (CTickerSymbolLookupME.CCompanyRecordME r in l.InstantCompanyRecords())
                        using (r) got.Add(r.Ticker() + " " + r.CompanyName());
                    if (l.End) end.Set();
                });
                // The expected list below is the eight records from both batches, appended in the
                // order they arrived.
                Assert.True(lookup.LookUp("CO")); // eight matches: two batches
                // A timeout here means the last batch, with End set, never came within 15 seconds.
                Assert.True(end.Wait(15000));
                Assert.False(lookup.IsError());
                Assert.Equal(new[] { "MSFT Microsoft Corporation", "GE General Electric Company", "XOM Exxon Mobil Corporation",
                    "JPM JPMorgan Chase & Co.", "KO The Coca-Cola Company", "INTC Intel Corporation", "BA The Boeing Company",
                    "CSCO Cisco Systems Inc." }, got);
            }
            server.Stop();
        }

        [Fact]
        public void CodeList_GivesTheServersTopicCodesWithDescriptions()
        {
            NewsServer.Server server;
            // The port is discarded with out _ because the session is already connected to it.
            using (TestSession t = TestSession.LogIn("demo", "demo123", out server, out _))
            using (CCodeListLookupME lookup = t.Session.MakeCodeListLookupObject())
            {
                ManualResetEventSlim done = new ManualResetEventSlim();
                // A single notification means the code list has arrived.
                lookup.AddObserver(o => done.Set());
                Assert.True(lookup.LookUp());
                Assert.True(done.Wait(15000));
                List<CTopicCodeME> codes = lookup.TopicCodes();
                // The codes must match the server's topics in the same order, each compared as
                // "code description".
                Assert.Equal(server.Data.Topics.Select(c => c.Code + " " + c.Description), codes.Select(c => c.TopicCodeName() + " " + c.TopicCodeDescription()));
                // The clone is a separate object that is disposed on its own; index 1 is expected
                // to be the mergers and acquisitions topic.
                using (CTopicCodeME copy = (CTopicCodeME)codes[1].Clone()) Assert.Equal("Mergers and acquisitions", copy.TopicCodeDescription());
            }
            server.Stop();
        }

        [Fact]
        public void EntitledWires_ListOnlyTheAccountsWires_Alphabetized()
        {
            NewsServer.Server server;
            // The "limited" account is entitled to exactly two base wires, DJ and RTR.
            using (TestSession t = TestSession.LogIn("limited", "limited1", out server, out _))
            using (CBaseWireInfoListME wires = t.Session.GetEntitledWireList(true))
            {
                Assert.Equal(2, wires.GetBaseWireInfoCount());
                // With everything included, the inclusive list names only the whole base wires,
                // joined by commas.
                Assert.Equal("DJ,RTR", wires.GetInclusiveWires());
                Assert.True(wires.IsAllWiresIncluded());
                CBaseWireInfoME dj = wires.GetBaseWireInfoByIndex(0);
                Assert.Equal("Dow Jones Newswires", dj.WireDescription());
                // The display ID joins the provider service and the base wire ID: "DJNS / DJ".
                Assert.Equal("DJNS / DJ", dj.DisplayWireID());
                CWireInfoME sub = dj.GetSubWireByIndex(0);
                Assert.True(sub.IsSubWire());
                Assert.Equal("Commodities DJ CMD DJNS", sub.WireDescription() + " " + sub.BaseWireID() + " " + sub.SubWireID() + " " + sub.ProviderSvc());
                // After Stop, GetEntitledWireList returns null, while the list obtained earlier
                // stays usable until its using block disposes it.
                t.Session.Stop();
                Assert.Null(t.Session.GetEntitledWireList()); // not logged in
            }
            server.Stop();
        }

        [Fact]
        public void ToggleBaseWire_SetsItsSubWires_AndTheBaseFollowsItsSubWires()
        {
            NewsServer.Server server;
            using (TestSession t = TestSession.LogIn("limited", "limited1", out server, out _))
            using (CBaseWireInfoListME wires = t.Session.GetEntitledWireList())
            {
                CBaseWireInfoME dj = wires.GetBaseWireInfoByIndex(0);
                // Toggling a base wire excludes it together with all its sub-wires, so only RTR
                // stays inclusive and DJ moves to the exclusive list.
                wires.ToggleInclude(dj);
                Assert.Equal("RTR", wires.GetInclusiveWires());
                Assert.Equal("DJ", wires.GetExclusiveWires());
                // Including one sub-wire leaves its base excluded, because not all of the base's
                // sub-wires are included, and the inclusive list names it as "DJ/EQ". Without the
                // true argument, sub-wire 0 is EQ, whereas the alphabetized list in the previous
                // test put CMD first.
                wires.ToggleInclude(dj.GetSubWireByIndex(0));
                Assert.True(dj.GetSubWireByIndex(0).GetInclude());
                Assert.False(dj.GetInclude());
                Assert.Equal("DJ/EQ,RTR", wires.GetInclusiveWires());
                // Once all three DJ sub-wires are included, the base wire counts as included again
                // and so does the whole list.
                wires.ToggleInclude(dj.GetSubWireByIndex(1));
                wires.ToggleInclude(dj.GetSubWireByIndex(2));
                Assert.True(dj.GetInclude());
                Assert.True(wires.IsAllWiresIncluded());
            }
            server.Stop();
        }

        [Fact]
        public void InclusiveAndExclusiveCodes_GiveTheSameSelectionBack()
        {
            NewsServer.Server server;
            using (TestSession t = TestSession.LogIn("demo", "demo123", out server, out _))
            using (CBaseWireInfoListME wires = t.Session.GetEntitledWireList())
            {
                // The space after a comma is dropped in the output, and the codes keep the order
                // in which they were given.
                wires.SetInclusiveWires("DJ/EQ,RTR, PRN/TECH");
                string inc = wires.GetInclusiveWires(), exc = wires.GetExclusiveWires();
                Assert.Equal("DJ/EQ,RTR,PRN/TECH", inc);
                // The exclusive list is the complement: each entitled sub-wire that was not
                // chosen, plus BUS as a whole base wire with nothing chosen.
                Assert.Equal("DJ/FX,DJ/CMD,PRN/HLTH,BUS", exc);
                // The selection is cleared first, so the inclusive list read back comes only from
                // the exclusive codes.
                wires.SetAllWires(false);
                wires.SetExclusiveWires(exc);
                Assert.Equal(inc, wires.GetInclusiveWires());
                wires.SetInclusiveWires(inc);
                Assert.Equal(exc, wires.GetExclusiveWires());
                // The server picks the same stories of the sub-wires with either list (a story on a
                // bare base wire goes with "DJ", the whole base wire, only).
                foreach (NewsServer.Story s in server.Data.Stories.Where(x => x.SubWireId != ""))
                    Assert.Equal(NewsServer.NewsData.WireChosen(s, true, inc), NewsServer.NewsData.WireChosen(s, false, exc));
            }
            server.Stop();
        }
    }
}
