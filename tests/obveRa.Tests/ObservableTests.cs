// Observables, their observers and the session's default handler.
using System.Collections.Concurrent;
using System.Threading;
using obveRa;
using Xunit;

namespace obveRa.Tests
{
    public class ObservableTests
    {
        /// <summary>
        /// Each handler appends one entry, so the order of entries shows the order in which the
        /// handlers ran.
        /// </summary>
        private readonly BlockingCollection<string> m_Calls = new BlockingCollection<string>();
        /// <summary>
        /// The entry ends in "True" when the handler ran on a thread other than the one that
        /// created this test instance.
        /// </summary>
        private void First(CObservableME o) { m_Calls.Add("first " + (o.Tag ?? "") + " " + (Thread.CurrentThread.ManagedThreadId != m_TestThread)); }
        private void Second(CObservableME o) { m_Calls.Add("second"); }
        private void Default(CObservableME o) { m_Calls.Add("default " + o.Tag); }
        /// <summary>
        /// Captured when the test instance is constructed, which is the thread that First compares
        /// against.
        /// </summary>
        private readonly int m_TestThread = Thread.CurrentThread.ManagedThreadId;

        private string Take()
        {
            string s;
            // Returns null after five seconds with nothing queued, so a test can assert that no
            // handler ran.
            return m_Calls.TryTake(out s, 5000) ? s : null;
        }

        [Fact]
        public void Notify_RunsTheObserversOnTheSdkThread_RemoveObserverAndDisallowStopThem()
        {
            // Port 1 and a session that is never started: only the observables are used, and
            // Default is passed as the session's default handler.
            using (TestSession t = new TestSession("demo", "demo123", 1, "", Default))
            {
                CHistoricSearchME search = t.Session.MakeHistoricSearchObject();
                search.Tag = "search";
                Assert.False(search.IsError());
                Assert.Equal("", search.ErrorMessage());
                CObservableME same = search;
                // == is true for the same object and false for another search object made by the
                // same session.
                Assert.True(search == same);
                Assert.False(search == t.Session.MakeHistoricSearchObject());

                search.AddObserver(new ObserverUpdateEventHandler(First));
                search.AddObserver(new ObserverUpdateEventHandler(Second));
                // Observers run in the order they were added.
                search.Notify();
                Assert.Equal("first search True", Take());
                Assert.Equal("second", Take());

                // A fresh delegate for the same method and target compares equal to the one added,
                // so it removes First.
                search.RemoveObserver(new ObserverUpdateEventHandler(First));
                search.Notify();
                Assert.Equal("second", Take());

                search.DisallowObservers(true);
                Assert.False(search.IsObserversAllowed());
                // While observers are disallowed, Notify runs nothing, not even the default
                // handler, so Take times out and returns null.
                search.Notify();
                Assert.Null(Take());

                search.DisallowObservers(false);
                search.RemoveObserver(new ObserverUpdateEventHandler(Second));
                search.Notify();
                // With no observers left, Notify falls back to the session's default handler.
                Assert.Equal("default search", Take());
                search.Dispose();
            }
        }
    }
}
