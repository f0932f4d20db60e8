// Natives of historic search and dates.
// A historic search keeps its settings here and asks the server for one page of matches at a
// time ("SEARCH", stubs/NewsServer/Search.cs): PageSize headlines counted from the newest (each
// page oldest first), until HeadLineLimit have come in all. Each page replaces the last; its
// observers hear of it.
using System;
using System.Collections.Generic;
using System.Globalization;
using HeadLineNative;

namespace HeadLineNative
{
    /// <summary>
    /// Keeps the settings of one historic search and fetches its matches a page at a time. GetPage
    /// sends SEARCH with the settings, the count already received as the offset and a page size. It
    /// gathers the ROW lines, and on the final line it swaps them into Page, adds to Received and
    /// sets More. The scope calls move dates between CDateTime handles and From/To under the same
    /// lock. The INativeMethods wrappers expose settings, paging and the current page, and the
    /// CDateTime natives wrap a DateTime.
    /// </summary>
    internal class SearchObj : ObservableObj
    {
        internal const uint PageSize = 10;
        internal const int AllHistory = 0, After = 1, Before = 2, Range = 3;
        internal string Filter = "", Wires = "";
        internal bool SuppressHLineOnly, Include;
        internal int MetaDataType = 3, Scope;
        /// <summary>
        /// Limit caps the headlines fetched over all pages; Received counts those already delivered
        /// and is also the offset sent with the next request.
        /// </summary>
        internal uint Limit = 100, Received;
        internal bool More;
        internal DateTime From, To;
        internal List<HeadLineObj> Page = new List<HeadLineObj>();
        /// <summary>
        /// Counts requests; a reply whose captured number no longer matches belongs to an older
        /// request and is dropped.
        /// </summary>
        private int m_Request;

        internal SearchObj(NewsTradeSession session) : base(session) { }

        /// <summary>Asks for the first page, or the next; false when there is none or it can't be sent.</summary>
        internal bool GetPage(bool first)
        {
            lock (this)
            {
                // A first page restarts the count at zero; a next page is refused when the last
                // reply did not report more.
                if (first) Received = 0; else if (!More) return false;
                int request = ++m_Request;
                // Cleared while the request is out, so IsNextPageAvailable reads false and a
                // further GetPage(false) returns false until the reply comes.
                More = false;
                // Rows gather in a list of their own, so Page keeps showing the previous page
                // until the final line replaces it whole.
                List<HeadLineObj> page = new List<HeadLineObj>();
                Action<string[]> onLine = f =>
                {
                    lock (this)
                    {
                        // A newer GetPage has started since this request was sent, so its lines
                        // must not touch Page or Received.
                        if (request != m_Request) return;
                        if (f[1] == "ROW") { page.Add(HeadLineObj.Parse(f, 2)); return; }
                        Page = page;
                        Received += (uint)page.Count;
                        // Needs an OK reply whose third field is "1" and room under Limit: with
                        // Limit 25, pages of 10, 10 and 5 bring Received to 25 and More to false.
                        More = f[1] == "OK" && f.Length > 2 && f[2] == "1" && Received < Limit;
                    }
                    // Only the final line of the current request reaches the observers, after the
                    // lock is released.
                    Done(f);
                };
                // The count is Limit less Received, kept from wrapping below zero by the inner
                // Math.Min, then capped at PageSize: Limit 25 with 20 received asks for 5 at
                // offset 20, and Limit lowered to 5 after 20 asks for 0. From is sent only for
                // After or Range, To only for Before or Range.
                return Request(onLine, "SEARCH", Filter, SuppressHLineOnly ? "1" : "0", MetaDataType.ToString(), Include ? "1" : "0", Wires,
                    Scope == After || Scope == Range ? Time(From) : "", Scope == Before || Scope == Range ? Time(To) : "",
                    Received.ToString(), Math.Min(PageSize, Limit - Math.Min(Limit, Received)).ToString());
            }
        }

        /// <summary>
        /// The invariant culture keeps the sent text independent of the machine's regional
        /// settings.
        /// </summary>
        static string Time(DateTime t) { return t.ToString(HeadLineObj.TimeFormat, CultureInfo.InvariantCulture); }

        /// <summary>Gives the time scope into the dates when it is the one asked for.</summary>
        internal unsafe bool GetScope(int scope, CDateTime* from, CDateTime* to)
        {
            lock (this)
            {
                // Answers only for the scope currently set; after Range, GetAfter returns false
                // and writes nothing.
                if (Scope != scope) return false;
                // For Before the single date comes in the from pointer, so it receives To; for
                // After and Range it receives From.
                if (from != null) Native.Of<DateTimeObj>(from).Value = scope == Before ? To : From;
                if (to != null) Native.Of<DateTimeObj>(to).Value = To;
                return true;
            }
        }

        internal unsafe void SetScope(int scope, CDateTime* from, CDateTime* to)
        {
            lock (this)
            {
                Scope = scope;
                // A null pointer leaves that date as it was; ResetToAllHistory thus keeps both
                // dates, but they are not sent while the scope is AllHistory.
                if (from != null) From = Native.Of<DateTimeObj>(from).Value;
                if (to != null) To = Native.Of<DateTimeObj>(to).Value;
            }
        }
    }

    public static unsafe partial class INativeMethods
    {
        // CHistoricSearch
        static SearchObj S(CHistoricSearch* p) { return Of<SearchObj>(p); }
        public static Std.NativeString* CHistoricSearch_FilterString(CHistoricSearch* p) { SearchObj o = S(p); lock (o) return o.Str("filter", o.Filter); }
        public static void CHistoricSearch_FilterString(CHistoricSearch* p, string v) { SearchObj o = S(p); lock (o) o.Filter = v ?? ""; }
        public static bool CHistoricSearch_SuppressHLineOnly(CHistoricSearch* p) { return S(p).SuppressHLineOnly; }
        public static void CHistoricSearch_SuppressHLineOnly(CHistoricSearch* p, bool v) { S(p).SuppressHLineOnly = v; }
        public static uint CHistoricSearch_HeadLineLimit(CHistoricSearch* p) { return S(p).Limit; }
        public static void CHistoricSearch_HeadLineLimit(CHistoricSearch* p, uint v) { S(p).Limit = v; }
        public static int CHistoricSearch_MetaDataType(CHistoricSearch* p) { return S(p).MetaDataType; }
        public static void CHistoricSearch_MetaDataType(CHistoricSearch* p, int v) { S(p).MetaDataType = v; }
        public static bool CHistoricSearch_Include(CHistoricSearch* p) { return S(p).Include; }
        public static Std.NativeString* CHistoricSearch_Wires(CHistoricSearch* p) { SearchObj o = S(p); lock (o) return o.Str("wires", o.Wires); }
        public static void CHistoricSearch_SetWires(CHistoricSearch* p, bool include, string wires) { SearchObj o = S(p); lock (o) { o.Include = include; o.Wires = wires ?? ""; } }
        public static void CHistoricSearch_ResetToAllHistory(CHistoricSearch* p) { S(p).SetScope(SearchObj.AllHistory, null, null); }
        public static void CHistoricSearch_After(CHistoricSearch* p, CDateTime* t) { S(p).SetScope(SearchObj.After, t, null); }
        public static void CHistoricSearch_Before(CHistoricSearch* p, CDateTime* t) { S(p).SetScope(SearchObj.Before, null, t); }
        public static void CHistoricSearch_Range(CHistoricSearch* p, CDateTime* from, CDateTime* to) { S(p).SetScope(SearchObj.Range, from, to); }
        public static bool CHistoricSearch_GetAfter(CHistoricSearch* p, CDateTime* t) { return S(p).GetScope(SearchObj.After, t, null); }
        public static bool CHistoricSearch_GetBefore(CHistoricSearch* p, CDateTime* t) { return S(p).GetScope(SearchObj.Before, t, null); }
        public static bool CHistoricSearch_GetRange(CHistoricSearch* p, CDateTime* from, CDateTime* to) { return S(p).GetScope(SearchObj.Range, from, to); }
        /// <summary>
        /// Starts again from offset zero, whereas GetNextPage continues from Received and only
        /// while More is set.
        /// </summary>
        public static bool CHistoricSearch_GetSearchPage(CHistoricSearch* p) { return S(p).GetPage(true); }
        public static bool CHistoricSearch_GetNextPage(CHistoricSearch* p) { return S(p).GetPage(false); }
        public static bool CHistoricSearch_IsNextPageAvailable(CHistoricSearch* p) { SearchObj o = S(p); lock (o) return o.More; }

        public static void CHistoricSearch_GetHeadLines(CHistoricSearch* p, List<obveRa.CHeadLineME> v)
        {
            SearchObj o = S(p);
            // Appends a wrapper for each headline of the current page to v, which is not cleared
            // first.
            lock (o) foreach (HeadLineObj h in o.Page) v.Add(h.Wrap());
        }

        // CDateTime: today at 00:00:00, or at 23:59:00 when not the beginning of the day.
        static DateTimeObj D(CDateTime* p) { return Of<DateTimeObj>(p); }
        public static CDateTime* new_CDateTime(bool bBeginningOfTheDay) { return new_CDateTime(DateTime.Today.AddMinutes(bBeginningOfTheDay ? 0 : 23 * 60 + 59)); }
        public static CDateTime* new_CDateTime(uint y, uint mo, uint d, uint h, uint mi, uint s) { return new_CDateTime(new DateTime((int)y, (int)mo, (int)d, (int)h, (int)mi, (int)s)); }
        static CDateTime* new_CDateTime(DateTime t) { DateTimeObj o = new DateTimeObj(); o.Value = t; return Native.New<CDateTime>(o); }
        public static void assign_CDateTime(CDateTime* l, CDateTime* r) { D(l).Value = D(r).Value; }
        public static bool greather_than(CDateTime* l, CDateTime* r) { return D(l).Value > D(r).Value; }
        public static bool greather_thanEqual(CDateTime* l, CDateTime* r) { return D(l).Value >= D(r).Value; }
        public static bool less_than(CDateTime* l, CDateTime* r) { return D(l).Value < D(r).Value; }
        public static bool less_thanEqual(CDateTime* l, CDateTime* r) { return D(l).Value <= D(r).Value; }
        public static bool equal(CDateTime* l, CDateTime* r) { return D(l).Value == D(r).Value; }
        public static bool not_equal(CDateTime* l, CDateTime* r) { return D(l).Value != D(r).Value; }
        public static uint get_year(CDateTime* p) { return (uint)D(p).Value.Year; }
        public static void set_year(CDateTime* p, uint v) { DateTime t = D(p).Value; Set(p, (int)v, t.Month, t.Day, t.Hour, t.Minute, t.Second); }
        public static uint get_month(CDateTime* p) { return (uint)D(p).Value.Month; }
        public static void set_month(CDateTime* p, uint v) { DateTime t = D(p).Value; Set(p, t.Year, (int)v, t.Day, t.Hour, t.Minute, t.Second); }
        public static uint get_day(CDateTime* p) { return (uint)D(p).Value.Day; }
        public static void set_day(CDateTime* p, uint v) { DateTime t = D(p).Value; Set(p, t.Year, t.Month, (int)v, t.Hour, t.Minute, t.Second); }
        public static uint get_hour(CDateTime* p) { return (uint)D(p).Value.Hour; }
        public static void set_hour(CDateTime* p, uint v) { DateTime t = D(p).Value; Set(p, t.Year, t.Month, t.Day, (int)v, t.Minute, t.Second); }
        public static uint get_minute(CDateTime* p) { return (uint)D(p).Value.Minute; }
        public static void set_minute(CDateTime* p, uint v) { DateTime t = D(p).Value; Set(p, t.Year, t.Month, t.Day, t.Hour, (int)v, t.Second); }
        public static uint get_second(CDateTime* p) { return (uint)D(p).Value.Second; }
        public static void set_second(CDateTime* p, uint v) { DateTime t = D(p).Value; Set(p, t.Year, t.Month, t.Day, t.Hour, t.Minute, (int)v); }

        /// <summary>Sets the fields, the day kept within the month; a value out of range leaves the date as it was.</summary>
        static void Set(CDateTime* p, int y, int mo, int d, int h, int mi, int s)
        {
            // The day is clamped to the target month: 31 January with set_month(2) in 2023 becomes
            // 28 February; month 13 makes DaysInMonth throw and the date stays unchanged.
            try { D(p).Value = new DateTime(y, mo, Math.Min(d, DateTime.DaysInMonth(y, mo)), h, mi, s); }
            catch (ArgumentOutOfRangeException) { }
        }

        /// <summary>Moves the date by the offset; false (and unmoved) past the calendar's ends.</summary>
        public static bool OffSet3(CDateTime* p, int h, int m, int s)
        {
            // Negative parts move backwards and parts over 59 carry over: 23:59:00 with OffSet3(0,
            // 1, 30) gives 00:00:30 the next day.
            try { D(p).Value = D(p).Value.Add(new TimeSpan(h, m, s)); return true; }
            catch (ArgumentOutOfRangeException) { return false; }
        }
        public static bool OffSet2(CDateTime* p, int m, int s) { return OffSet3(p, 0, m, s); }
        public static bool OffSet1(CDateTime* p, int s) { return OffSet3(p, 0, 0, s); }
    }
}

internal static unsafe partial class Module1
{
	/// <summary>
	/// Each search object gets its own SearchObj bound to the session of the given CNewsTrade.
	/// </summary>
	internal static CHistoricSearch* MakeHistoricSearchObject(CNewsTrade* p) { return Native.New<CHistoricSearch>(new SearchObj(Session(p))); }
}
