// Natives of the ticker symbol lookup, the code list lookup and the entitled wires.
// Their server verbs (TICKER, CODELIST, WIRES) are described in stubs/NewsServer/Lookups.cs.
// Wire codes are comma-separated: "DJ" a base wire with all its sub-wires, "DJ/EQ" one sub-wire.
using System;
using System.Collections.Generic;
using System.Threading;
using HeadLineNative;

namespace HeadLineNative
{
    public unsafe partial struct CTickerSymbolLookup
    {
        internal IntPtr h;
        public struct ICompanyRecord { internal IntPtr h; }
    }

    internal class CompanyRecordObj : NativeObj { internal string Ticker, Name; }

    internal class TopicCodeObj : NativeObj { internal string Name, Description; }

    /// <summary>
    /// A ticker lookup: the server streams the matching companies in batches; each batch is
    /// announced to the observers and kept until InstantCompanyRecords takes it. End is set by
    /// the reply's final line. A new lookup drops what an earlier one still streams.
    /// </summary>
    internal unsafe class TickerLookupObj : ObservableObj
    {
        private readonly List<CompanyRecordObj> m_Records = new List<CompanyRecordObj>();
        private int m_Lookup;
        internal volatile bool End;

        internal TickerLookupObj(NewsTradeSession session) : base(session) { }

        internal bool LookUp(string name)
        {
            int n;
            lock (m_Records) { n = ++m_Lookup; m_Records.Clear(); End = false; }
            if (Request(line => OnLine(n, line), "TICKER", name ?? "")) return true;
            End = true;
            return false;
        }

        private void OnLine(int n, string[] line)
        {
            bool row = line[1] == "ROW";
            lock (m_Records)
            {
                if (n != m_Lookup) return;
                for (int i = 2; row && i + 2 < line.Length; i += 3)
                    m_Records.Add(new CompanyRecordObj { Ticker = line[i], Name = line[i + 2] });
                if (!row) End = true;
            }
            if (row) Notify(); else Done(line);
        }

        internal CTickerSymbolLookup.ICompanyRecord*[] Take()
        {
            lock (m_Records)
            {
                var r = new CTickerSymbolLookup.ICompanyRecord*[m_Records.Count];
                for (int i = 0; i < r.Length; i++) r[i] = Native.New<CTickerSymbolLookup.ICompanyRecord>(m_Records[i]);
                m_Records.Clear();
                return r;
            }
        }
    }

    /// <summary>A code list lookup: the server's topic codes, in place once the whole reply is in.</summary>
    internal unsafe class CodeListObj : ObservableObj
    {
        private volatile List<TopicCodeObj> m_Codes = new List<TopicCodeObj>();

        internal CodeListObj(NewsTradeSession session) : base(session) { }

        internal bool LookUp()
        {
            var codes = new List<TopicCodeObj>();
            return Request(line =>
            {
                if (line[1] == "ROW") { codes.Add(new TopicCodeObj { Name = line[2], Description = line[3] }); return; }
                if (line[1] == "OK") m_Codes = codes;
                Done(line);
            }, "CODELIST");
        }

        internal CTopicCode*[] Codes()
        {
            List<TopicCodeObj> codes = m_Codes;
            var r = new CTopicCode*[codes.Count];
            for (int i = 0; i < r.Length; i++) r[i] = Native.New<CTopicCode>(new TopicCodeObj { Name = codes[i].Name, Description = codes[i].Description });
            return r;
        }
    }

    /// <summary>One wire of a wire list: a base wire with its sub-wires, or a sub-wire.</summary>
    internal unsafe class WireObj : NativeObj
    {
        internal readonly string[] Row; // the server's row: id, ROW, base, sub, description, provider
        internal bool Included = true;
        internal readonly List<WireObj> Subs = new List<WireObj>();
        internal readonly CWireInfo* Ptr;

        internal WireObj(string[] row) { Row = row; Ptr = Native.New<CWireInfo>(this); }

        internal string Base { get { return Row[2]; } }
        internal string Sub { get { return Row[3]; } }
        internal string Description { get { return Row[4]; } }
        internal string Provider { get { return Row[5]; } }
        internal string Code { get { return Sub == "" ? Base : Base + "/" + Sub; } }

        /// <summary>A base wire with sub-wires is included when all of them are; setting it sets them all.</summary>
        internal bool Include
        {
            get { return Subs.Count > 0 ? Subs.TrueForAll(s => s.Included) : Included; }
            set { Included = value; foreach (WireObj s in Subs) s.Included = value; }
        }
    }

    /// <summary>The wires an account is entitled to, each base wire followed by its sub-wires; all included at first.</summary>
    internal unsafe class WireListObj : NativeObj
    {
        internal readonly List<WireObj> Bases = new List<WireObj>();

        internal WireListObj(List<string[]> rows, bool alphabetized)
        {
            foreach (string[] row in rows)
            {
                WireObj w = new WireObj(row);
                if (w.Sub == "" || Bases.Count == 0) Bases.Add(w); else Bases[Bases.Count - 1].Subs.Add(w);
            }
            if (!alphabetized) return;
            Comparison<WireObj> byName = (a, b) => string.Compare(a.Description, b.Description, StringComparison.OrdinalIgnoreCase);
            Bases.Sort(byName);
            foreach (WireObj b in Bases) b.Subs.Sort(byName);
        }

        internal void CopyFrom(WireListObj r)
        {
            Clear();
            foreach (WireObj b in r.Bases)
            {
                WireObj c = new WireObj(b.Row) { Included = b.Included };
                foreach (WireObj s in b.Subs) c.Subs.Add(new WireObj(s.Row) { Included = s.Included });
                Bases.Add(c);
            }
        }

        /// <summary>Includes (or excludes) exactly the wires of the codes, and excludes (or includes) the others.</summary>
        internal void Set(string codes, bool include)
        {
            foreach (WireObj b in Bases) b.Include = !include;
            foreach (string c in (codes ?? "").Split(','))
                foreach (WireObj b in Bases)
                {
                    if (b.Code == c.Trim()) b.Include = include;
                    foreach (WireObj s in b.Subs) if (s.Code == c.Trim()) s.Include = include;
                }
        }

        /// <summary>The codes of the included (or excluded) wires: a base wire's code when all of it is.</summary>
        internal string Codes(bool include)
        {
            List<string> codes = new List<string>();
            foreach (WireObj b in Bases)
            {
                if (b.Include == include && (include || !b.Subs.Exists(s => s.Included))) codes.Add(b.Code);
                else codes.AddRange(b.Subs.FindAll(s => s.Included == include).ConvertAll(s => s.Code));
            }
            return string.Join(",", codes);
        }

        private void Clear()
        {
            foreach (WireObj b in Bases)
            {
                foreach (WireObj s in b.Subs) Native.Delete(s.Ptr);
                Native.Delete(b.Ptr);
            }
            Bases.Clear();
        }

        internal override void Release() { Clear(); base.Release(); }
    }

    public static unsafe partial class INativeMethods
    {
        // CTickerSymbolLookup
        public static bool LookUp(CTickerSymbolLookup* p, string name) { return Of<TickerLookupObj>(p).LookUp(name); }
        public static bool IsEnd(CTickerSymbolLookup* p) { return Of<TickerLookupObj>(p).End; }
        public static CTickerSymbolLookup.ICompanyRecord*[] InstantCompanyRecords(CTickerSymbolLookup* p) { return Of<TickerLookupObj>(p).Take(); }
        public static Std.NativeString* Ticker(CTickerSymbolLookup.ICompanyRecord* p) { CompanyRecordObj o = Of<CompanyRecordObj>(p); return o.Str("ticker", o.Ticker); }
        public static Std.NativeString* CompanyName(CTickerSymbolLookup.ICompanyRecord* p) { CompanyRecordObj o = Of<CompanyRecordObj>(p); return o.Str("name", o.Name); }

        // CCodeListLookup
        public static bool LookUp(CCodeListLookup* p) { return Of<CodeListObj>(p).LookUp(); }
        public static CTopicCode*[] TopicCodes(CCodeListLookup* p) { return Of<CodeListObj>(p).Codes(); }

        // CBaseWireInfoList
        public static void assign_CBaseWireInfoList(CBaseWireInfoList* l, CBaseWireInfoList* r) { Of<WireListObj>(l).CopyFrom(Of<WireListObj>(r)); }
        public static int GetBaseWireInfoCount(CBaseWireInfoList* p) { return Of<WireListObj>(p).Bases.Count; }
        public static CBaseWireInfo* GetBaseWireInfoByIndex(CBaseWireInfoList* p, int n) { return (CBaseWireInfo*)Of<WireListObj>(p).Bases[n].Ptr; }
        public static void SetAllWires(CBaseWireInfoList* p, bool b) { foreach (WireObj w in Of<WireListObj>(p).Bases) w.Include = b; }
        public static bool IsAllWiresIncluded(CBaseWireInfoList* p) { return Of<WireListObj>(p).Bases.TrueForAll(w => w.Include); }
        public static void ToggleInclude(CBaseWireInfoList* p, CWireInfo* w) { WireObj o = Of<WireObj>(w); o.Include = !o.Include; }
        public static void SetWires(CBaseWireInfoList* p, string codes, bool include) { Of<WireListObj>(p).Set(codes, include); }
        public static string GetWires(CBaseWireInfoList* p, bool include) { return Of<WireListObj>(p).Codes(include); }

        // CTopicCode
        public static CTopicCode* new_CTopicCode(CTopicCode* r)
        {
            TopicCodeObj o = Of<TopicCodeObj>(r);
            return Native.New<CTopicCode>(new TopicCodeObj { Name = o.Name, Description = o.Description });
        }

        public static Std.NativeString* TopicCodeName(CTopicCode* p) { TopicCodeObj o = Of<TopicCodeObj>(p); return o.Str("name", o.Name); }
        public static Std.NativeString* TopicCodeDescription(CTopicCode* p) { TopicCodeObj o = Of<TopicCodeObj>(p); return o.Str("description", o.Description); }
    }
}

internal static unsafe partial class Module1
{
	internal static CTickerSymbolLookup* MakeTickerSymbolLookupObject(CNewsTrade* p) { return Native.New<CTickerSymbolLookup>(new TickerLookupObj(Session(p))); }
	internal static CCodeListLookup* MakeCodeListLookupObject(CNewsTrade* p) { return Native.New<CCodeListLookup>(new CodeListObj(Session(p))); }
    // CWireInfo, CBaseWireInfo: a base wire is a wire entry too (its CBaseWireInfo* is its CWireInfo*).
    static WireObj W(CWireInfo* p) { return Native.Of<WireObj>(p); }
    internal static bool CWireInfo_IsSubWire(CWireInfo* p) { return W(p).Sub != ""; }
    internal static Std.NativeString* CWireInfo_BaseWireID(CWireInfo* p) { return W(p).Str("base", W(p).Base); }
    internal static Std.NativeString* CWireInfo_SubWireID(CWireInfo* p) { return W(p).Str("sub", W(p).Sub); }
    internal static Std.NativeString* CWireInfo_DisplayWireID(CWireInfo* p) { return W(p).Str("display", W(p).Provider + " / " + W(p).Code); }
    internal static Std.NativeString* CWireInfo_WireDescription(CWireInfo* p) { return W(p).Str("description", W(p).Description); }
    internal static Std.NativeString* CWireInfo_ProviderSvc(CWireInfo* p) { return W(p).Str("provider", W(p).Provider); }
    internal static bool CWireInfo_Entitled(CWireInfo* p) { return true; } // the list holds the entitled wires only
    internal static Std.NativeString* CWireInfo_ExtDisplayWireID(CWireInfo* p) { return W(p).Str("xdisplay", W(p).Provider + " / " + W(p).Code + " / " + W(p).Description); }
    internal static bool CWireInfo_GetInclude(CWireInfo* p) { return W(p).Include; }
    internal static int CBaseWireInfo_GetSubWireCount(CBaseWireInfo* p) { return W((CWireInfo*)p).Subs.Count; }
    internal static CWireInfo* CBaseWireInfo_GetSubWireByIndex(CBaseWireInfo* p, int n) { return W((CWireInfo*)p).Subs[n].Ptr; }

    /// <summary>
    /// Asks the server for the account's wires and waits for the reply (up to 15 s; so not from an
    /// observer callback, which runs on the thread that delivers it). Null when not logged in or
    /// on an error.
    /// </summary>
    internal static CBaseWireInfoList* GetEntitledWireList(CNewsTrade* p, bool alphabetized)
    {
        List<string[]> rows = new List<string[]>();
        string[] final = null;
        ManualResetEvent done = new ManualResetEvent(false);
        if (!Session(p).Request(l => { if (l[1] == "ROW") rows.Add(l); else { final = l; done.Set(); } }, "WIRES")) return null;
        if (!done.WaitOne(15000) || final[1] != "OK") return null;
        return Native.New<CBaseWireInfoList>(new WireListObj(rows, alphabetized));
    }
}
