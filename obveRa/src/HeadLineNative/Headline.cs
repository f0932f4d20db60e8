// Headlines of searches, profiles and the top stories, and the dates they carry.
//
// On the wire a headline is thirteen fields, after the "ROW" of a reply or the leading fields of a
// push: resourceId, time (yyyy-MM-ddTHH:mm:ss), wireId ("DJ/EQ": base wire / sub-wire),
// headline, synopsis, tickers ("EXCHANGE:TICKER;EXCHANGE:TICKER", empty unless the metadata type
// asks for tickers), story codes ("EARN,DIV", empty unless it asks for codes), relevance (1-99),
// type (CHEADLINE_FIELD_PROFILE_MATCH or _MISS), provider service, wire description, take number
// (1, or more for an update of a story) and headline-only (1 when the story has no body).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace HeadLineNative
{
    /// <summary>
    /// Each constant is an unmanaged int allocated once in the static initializer; comparisons
    /// dereference it.
    /// </summary>
    public static unsafe class CConst
    {
        public static int* CHEADLINE_FIELD_PROFILE_MATCH = Const(1);
        public static int* CHEADLINE_FIELD_PROFILE_MISS = Const(2);
        private static int* Const(int v) { int* p = (int*)System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(int)); *p = v; return p; }
    }

    /// <summary>The value behind a CDateTime: a local date and time to the second.</summary>
    internal class DateTimeObj : NativeObj
    {
        /// <summary>
        /// Set from HeadLineObj.TimeObject just before its pointer is handed out.
        /// </summary>
        internal DateTime Value;
    }

    /// <summary>
    /// Managed state behind a native CHeadLine pointer, filled by Parse or CopyFrom.
    /// </summary>
    internal unsafe class HeadLineObj : NativeObj
    {
        internal const string TimeFormat = "yyyy-MM-ddTHH:mm:ss";

        internal string ResourceId = "", WireId = "", Text = "", Synopsis = "", Tickers = "", Codes = "", ProviderSvc = "", WireDescription = "";
        internal DateTime Time;
        internal int Relevance, Type = 1, Take = 1;
        internal bool HeadLineOnly;
        /// <summary>
        /// A native CDateTime created on first request, reused after that, and freed in Release.
        /// </summary>
        private CDateTime* m_Time;

        /// <summary>Reads a headline from its wire fields, starting at f[start].</summary>
        internal static HeadLineObj Parse(string[] f, int start)
        {
            HeadLineObj h = new HeadLineObj();
            // F returns "" for fields past the end, and N returns 0 for empty or non-numeric ones.
            // For example, a row ending after the synopsis gets empty tickers, relevance 0, type 0
            // and take 0.
            string F(int i) { return start + i < f.Length ? f[start + i] : ""; }
            int N(int i) { int v; return int.TryParse(F(i), out v) ? v : 0; }
            h.ResourceId = F(0);
            // A time not in exactly this format leaves Time at DateTime.MinValue.
            DateTime.TryParseExact(F(1), TimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out h.Time);
            h.WireId = F(2); h.Text = F(3); h.Synopsis = F(4); h.Tickers = F(5); h.Codes = F(6);
            h.Relevance = N(7); h.Type = N(8); h.ProviderSvc = F(9); h.WireDescription = F(10);
            // Only the exact string "1" sets HeadLineOnly.
            h.Take = N(11); h.HeadLineOnly = F(12) == "1";
            return h;
        }

        /// <summary>A new native headline that its CHeadLineME owns.</summary>
        internal obveRa.CHeadLineME Wrap()
        {
            // The wrapper owns a separate copy, so later changes to this object do not reach it.
            HeadLineObj copy = new HeadLineObj();
            copy.CopyFrom(this);
            return new obveRa.CHeadLineME(Native.New<CHeadLine>(copy));
        }

        internal void CopyFrom(HeadLineObj b)
        {
            ResourceId = b.ResourceId; WireId = b.WireId; Text = b.Text; Synopsis = b.Synopsis;
            Tickers = b.Tickers; Codes = b.Codes; ProviderSvc = b.ProviderSvc; WireDescription = b.WireDescription;
            Time = b.Time; Relevance = b.Relevance; Type = b.Type; Take = b.Take; HeadLineOnly = b.HeadLineOnly;
        }

        internal CDateTime* TimeObject()
        {
            if (m_Time == null) m_Time = Native.New<CDateTime>(new DateTimeObj());
            // Refreshed on every call, so the one native object always carries the current Time.
            // DisplayDateTime and PublishedDateTime return the same pointer.
            Native.Of<DateTimeObj>(m_Time).Value = Time;
            return m_Time;
        }

        internal string[] TickerList()
        {
            // Empty entries are dropped: "EX:ABC;;EX:XYZ" gives two tickers, and "" gives none.
            return Tickers.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Frees the native time before the base release, and clears the field.
        /// </summary>
        internal override void Release()
        {
            Native.Delete(m_Time);
            m_Time = null;
            base.Release();
        }
    }

    public unsafe partial struct CHeadLine
    {
        static HeadLineObj H(CHeadLine* p) { return Native.Of<HeadLineObj>(p); }
        /// <summary>
        /// Hands the value to the object's Str under a per-field key and returns the native string
        /// Str gives back.
        /// </summary>
        static Std.NativeString* S(CHeadLine* p, string key, string value) { return H(p).Str(key, value); }

        /// <summary>
        /// Copies the parsed fields only; the left headline keeps its own native time object.
        /// </summary>
        public static void CHeadLine_op_equal(CHeadLine* l, CHeadLine* r) { H(l).CopyFrom(H(r)); }
        public static Std.NativeString* CHeadLine_ResourceID(CHeadLine* p) { return S(p, "rid", H(p).ResourceId); }
        /// <summary>
        /// Uses a space where the wire format has the T.
        /// </summary>
        public static Std.NativeString* CHeadLine_DisplayDateTimeString(CHeadLine* p) { return S(p, "time", H(p).Time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)); }
        public static CDateTime* CHeadLine_DisplayDateTime(CHeadLine* p) { return H(p).TimeObject(); }
        public static CDateTime* CHeadLine_PublishedDateTime(CHeadLine* p) { return H(p).TimeObject(); }
        public static Std.NativeString* CHeadLine_HeadLineText(CHeadLine* p) { return S(p, "text", H(p).Text); }
        public static Std.NativeString* CHeadLine_Synopsis(CHeadLine* p) { return S(p, "synopsis", H(p).Synopsis); }
        public static sbyte* CString_Data(Std.NativeString* s) { return Module1.NativeStringData(s); }
        public static int CString_Length(Std.NativeString* s) { return (int)Module1.NativeStringByteLength(s); }
        public static Std.NativeString* CHeadLine_ValuedTickerSymbols(CHeadLine* p) { return S(p, "tickers", H(p).Tickers); }
        public static bool CHeadLine_MultipleTickerSymbols(CHeadLine* p) { return H(p).TickerList().Length > 1; }

        /// <summary>The first of the headline's tickers, split at its colon into exchange and name.</summary>
        public static void CHeadLine_PrimaryTickerSymbol(CHeadLine* p, ref string exchange, ref string name)
        {
            // With no tickers, exchange and name are left as the caller passed them.
            string[] t = H(p).TickerList();
            if (t.Length == 0) return;
            int colon = t[0].IndexOf(':');
            exchange = colon < 0 ? "" : t[0].Substring(0, colon);
            // "EX:ABC" gives exchange "EX" and name "ABC". Without a colon, IndexOf returns -1, so
            // the exchange is "" and the name is the whole entry.
            name = t[0].Substring(colon + 1);
        }
        public static void CHeadLine_ValuedPrimaryTickerSymbol(CHeadLine* p, ref string exchange, ref string name) { CHeadLine_PrimaryTickerSymbol(p, ref exchange, ref name); }
        public static Std.NativeString* CHeadLine_ValuedStoryCodes(CHeadLine* p) { return S(p, "codes", H(p).Codes); }
        public static int CHeadLine_HeadLineType(CHeadLine* p) { return H(p).Type; }
        /// <summary>
        /// Compared with the dereferenced constants 1 and 2. A type parsed as 0 from a missing
        /// field matches neither.
        /// </summary>
        public static bool CHeadLine_IsProfileMatchType(CHeadLine* p) { return H(p).Type == *CConst.CHEADLINE_FIELD_PROFILE_MATCH; }
        public static bool CHeadLine_IsProfileMissType(CHeadLine* p) { return H(p).Type == *CConst.CHEADLINE_FIELD_PROFILE_MISS; }
        public static Std.NativeString* CHeadLine_ProviderSvc(CHeadLine* p) { return S(p, "svc", H(p).ProviderSvc); }
        /// <summary>
        /// "DJ/EQ" gives "DJ", and an id with no slash is returned whole.
        /// </summary>
        public static Std.NativeString* CHeadLine_BaseWireID(CHeadLine* p) { return S(p, "base", H(p).WireId.Split('/')[0]); }
        public static Std.NativeString* CHeadLine_WireID(CHeadLine* p) { return S(p, "wire", H(p).WireId); }
        public static Std.NativeString* CHeadLine_DisplayWireID(CHeadLine* p) { return S(p, "dwire", H(p).ProviderSvc + " / " + H(p).WireId); }
        public static Std.NativeString* CHeadLine_ExtDisplayWireID(CHeadLine* p)
        {
            HeadLineObj h = H(p);
            // The story codes are appended only when there are any, for example "svc / DJ/EQ /
            // EARN,DIV".
            return S(p, "xwire", h.ProviderSvc + " / " + h.WireId + (h.Codes == "" ? "" : " / " + h.Codes));
        }
        public static Std.NativeString* CHeadLine_WireDiscription(CHeadLine* p) { return S(p, "wdesc", H(p).WireDescription); }
        /// <summary>
        /// A take parsed as 0 from a missing field does not count as an update.
        /// </summary>
        public static bool CHeadLine_IsUpdate(CHeadLine* p) { return H(p).Take > 1; }
        public static int CHeadLine_AlertTakeNumber(CHeadLine* p) { return H(p).Take; }
        public static bool CHeadLine_IsCompleteStory(CHeadLine* p) { return H(p).HeadLineOnly; }
        public static int CHeadLine_Relevance(CHeadLine* p) { return H(p).Relevance; }
    }
}
