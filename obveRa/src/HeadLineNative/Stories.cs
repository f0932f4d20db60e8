// Natives of stories (CNewsStory, request STORY of the server stand-in's Stories.cs) and of
// renviTor's HTML helpers (amctools).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using HeadLineNative;

namespace HeadLineNative
{
    /// <summary>
    /// A story by resource id in a style sheet (PLAIN, HTML or XMLNEWS). Each GetStoryText asks
    /// the server; with chunking on it brings the next chunk of nChunkSize kilobytes (characters
    /// here) and IsEnd tells the last one, after which the next call starts over.
    /// </summary>
    internal class StoryObj : ObservableObj
    {
        /// <summary>
        /// Requests story text and highlights HTML. StoryObj sends STORY with the resource id,
        /// style sheet, chain flag, chunk size and an offset. On an OK reply it stores the text,
        /// whether that text began at zero, whether the server marked it last, and the offset for
        /// the next call. Changing the id, style sheet or chain flag resets that position.
        /// HighLighterObj wraps a document's filter terms in coloured spans and keeps the result
        /// beside the input, and the Module1 functions create and copy these objects behind native
        /// handles.
        /// </summary>
        internal string ResourceId, StyleSheet = "PLAIN", Text = "";
        internal bool ShowChain, Chunking, Begin, End;
        internal int ChunkChars, Offset;

        internal StoryObj(NewsTradeSession session) : base(session) { }

        internal void Reset() { lock (this) { Offset = 0; Text = ""; Begin = End = false; } }

        internal bool Get()
        {
            int offset;
            // Restarts at zero once the last chunk has arrived or when chunking is off; otherwise
            // continues where the last reply ended.
            lock (this) offset = End || !Chunking ? 0 : Offset;
            return Request(f =>
            {
                if (f[1] == "OK")
                    lock (this) { Text = f[2]; Begin = offset == 0; End = f[3] == "1"; Offset = offset + Text.Length; }
                Done(f);
            }, "STORY", ResourceId, StyleSheet, ShowChain ? "1" : "0", Chunking ? ChunkChars.ToString() : "0", offset.ToString());
        }
    }

    public unsafe partial struct CNewsStory
    {
        static StoryObj Of(CNewsStory* p) { return Native.Of<StoryObj>(p); }
        public static Std.NativeString* native_ResourceID(CNewsStory* p) { return Of(p).Str("rid", Of(p).ResourceId); }
        /// <summary>
        /// Changing what is asked for drops the chunk position, so the next GetStoryText starts
        /// from the beginning.
        /// </summary>
        public static void native_ResourceID(CNewsStory* p, string v) { Of(p).ResourceId = v ?? ""; Of(p).Reset(); }
        public static Std.NativeString* native_StyleSheet(CNewsStory* p) { return Of(p).Str("style", Of(p).StyleSheet); }
        public static void native_StyleSheet(CNewsStory* p, string v) { Of(p).StyleSheet = v ?? ""; Of(p).Reset(); }
        public static bool native_ShowChain(CNewsStory* p) { return Of(p).ShowChain; }
        public static void native_ShowChain(CNewsStory* p, bool v) { Of(p).ShowChain = v; Of(p).Reset(); }
        public static bool native_IsBegin(CNewsStory* p) { lock (Of(p)) return Of(p).Begin; }
        public static bool native_IsEnd(CNewsStory* p) { lock (Of(p)) return Of(p).End; }
        public static bool native_GetStoryText(CNewsStory* p) { return Of(p).Get(); }
        public static Std.NativeString* native_StoryText(CNewsStory* p) { StoryObj o = Of(p); lock (o) return o.Str("text", o.Text); }
    }
}

namespace amctools
{
    public struct CHtmlDocHighLighter { internal IntPtr h; }
    public struct CHtmlDocTagToLinkBuilder
    {
        internal IntPtr h;
        public struct ITagInfoObjects { internal IntPtr h; }
    }

    /// <summary>
    /// Marks the filter terms (blank-separated; a ticker's "/" dropped) as whole words in an HTML
    /// document's text, leaving tags, entities and the title, script and style text alone.
    /// </summary>
    internal class HighLighterObj : NativeObj
    {
        internal string Doc = "", Terms = "", Result = "";
        internal bool CaseSensitive, Bold;
        internal byte R = 255, G = 255, B;

        internal void CopyFrom(HighLighterObj o)
        {
            Doc = o.Doc; Terms = o.Terms; Result = o.Result; CaseSensitive = o.CaseSensitive; Bold = o.Bold; R = o.R; G = o.G; B = o.B;
        }

        internal bool HighLight()
        {
            // Terms split on blanks, tabs and commas, lose leading slashes and are escaped;
            // longest first so that, with terms "A" and "A.B", the alternation tries "A.B" before
            // "A" can match at the same place.
            string[] terms = Terms.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(t => t.TrimStart('/')).Where(t => t != "").OrderByDescending(t => t.Length).Select(Regex.Escape).ToArray();
            Result = Doc;
            // With no usable terms the result is the document unchanged and false is returned.
            if (terms.Length == 0) return false;
            // The lookarounds make whole-word matches: "IBM" is marked in "(IBM)" but not in
            // "IBMX".
            Regex words = new Regex(@"(?<!\w)(" + string.Join("|", terms) + @")(?!\w)", CaseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase);
            // $1 puts back the text as found, so case-insensitive matches keep their own case; the
            // defaults 255, 255, 0 give #FFFF00.
            string mark = string.Format("<span style=\"background-color:#{0:X2}{1:X2}{2:X2}{3}\">$1</span>", R, G, B, Bold ? ";font-weight:bold" : "");
            bool skip = false, found = false;
            // Splitting with a capturing group keeps each tag or entity at an odd index, between
            // text pieces at even indices.
            string[] parts = Regex.Split(Doc, @"(<[^>]*>|&#?\w+;)");
            for (int i = 0; i < parts.Length; i++)
            {
                Match tag = Regex.Match(parts[i], @"^<(/?)(title|script|style)\b", RegexOptions.IgnoreCase);
                // An opening title, script or style tag turns skipping on and its closing tag
                // turns it off; other tags and entities leave it as is, and only text outside such
                // elements is replaced.
                if (i % 2 == 1) skip = tag.Success ? tag.Groups[1].Value == "" : skip;
                else if (!skip && words.IsMatch(parts[i])) { parts[i] = words.Replace(parts[i], mark); found = true; }
            }
            Result = string.Concat(parts);
            // True only when at least one text piece got a mark.
            return found;
        }
    }
}

internal static unsafe partial class Module1
{
	internal static CNewsStory* MakeNewsStoryObject(CNewsTrade* p, string resourceId, bool bEnableChunking, uint nChunkSize)
	{
		StoryObj o = new StoryObj(Session(p));
		o.ResourceId = resourceId ?? "";
		o.Chunking = bEnableChunking;
		// Kilobytes become characters in a long and are capped at int.MaxValue; 4 gives 4096.
		o.ChunkChars = (int)Math.Min(nChunkSize * 1024L, int.MaxValue);
		return Native.New<CNewsStory>(o);
	}
    // renviTor
    static amctools.HighLighterObj Of(amctools.CHtmlDocHighLighter* p) { return Native.Of<amctools.HighLighterObj>(p); }
    internal static amctools.CHtmlDocHighLighter* CHtmlDocHighLighter(string doc, string terms)
    {
        amctools.HighLighterObj o = new amctools.HighLighterObj();
        o.Doc = doc ?? ""; o.Terms = terms ?? "";
        return Native.New<amctools.CHtmlDocHighLighter>(o);
    }
    /// <summary>
    /// Copies every setting and the last result from r into l, each keeping its own handle.
    /// </summary>
    internal static void op_Assign(amctools.CHtmlDocHighLighter* l, amctools.CHtmlDocHighLighter* r) { Of(l).CopyFrom(Of(r)); }
    internal static Std.NativeString* FilterTerms(amctools.CHtmlDocHighLighter* p) { return Of(p).Str("terms", Of(p).Terms); }
    internal static bool CaseSensitive(amctools.CHtmlDocHighLighter* p) { return Of(p).CaseSensitive; }
    internal static void CaseSensitive(amctools.CHtmlDocHighLighter* p, bool v) { Of(p).CaseSensitive = v; }
    internal static bool Bold(amctools.CHtmlDocHighLighter* p) { return Of(p).Bold; }
    internal static void Bold(amctools.CHtmlDocHighLighter* p, bool v) { Of(p).Bold = v; }
    internal static void HighLightColor(amctools.CHtmlDocHighLighter* p, byte r, byte g, byte b) { Of(p).R = r; Of(p).G = g; Of(p).B = b; }
    internal static byte HighLightColorRed(amctools.CHtmlDocHighLighter* p) { return Of(p).R; }
    internal static byte HighLightColorGreen(amctools.CHtmlDocHighLighter* p) { return Of(p).G; }
    internal static byte HighLightColorBlue(amctools.CHtmlDocHighLighter* p) { return Of(p).B; }
    internal static bool HighLight(amctools.CHtmlDocHighLighter* p) { return Of(p).HighLight(); }
    internal static Std.NativeString* GetHighLightedDoc(amctools.CHtmlDocHighLighter* p) { return Of(p).Str("result", Of(p).Result); }
    internal static Std.NativeString* GetOriginalDoc(amctools.CHtmlDocHighLighter* p) { return Of(p).Str("doc", Of(p).Doc); }
    internal static amctools.CHtmlDocTagToLinkBuilder.ITagInfoObjects* CTagInfoObjects() { return Native.New<amctools.CHtmlDocTagToLinkBuilder.ITagInfoObjects>(new NativeObj()); }
    internal static void delete(void* p) { Native.Delete(p); }
}
