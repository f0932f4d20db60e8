// Natives of stories and renviTor (issue 7): NotImplementedException until then.
using System;
using System.Collections.Generic;
using HeadLineNative;

namespace HeadLineNative
{
    public unsafe partial struct CNewsStory
    {
        public static Std.NativeString* native_ResourceID(CNewsStory* p) { throw Later.Job("CNewsStory"); }
        public static Std.NativeString* native_StyleSheet(CNewsStory* p) { throw Later.Job("CNewsStory"); }
        public static bool native_ShowChain(CNewsStory* p) { throw Later.Job("CNewsStory"); }
        public static void native_ShowChain(CNewsStory* p, bool v) { throw Later.Job("CNewsStory"); }
        public static bool native_IsBegin(CNewsStory* p) { throw Later.Job("CNewsStory"); }
        public static bool native_IsEnd(CNewsStory* p) { throw Later.Job("CNewsStory"); }
        public static bool native_GetStoryText(CNewsStory* p) { throw Later.Job("CNewsStory"); }
        public static Std.NativeString* native_StoryText(CNewsStory* p) { throw Later.Job("CNewsStory"); }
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
}

internal static unsafe partial class Module1
{
	internal static CNewsStory* MakeNewsStoryObject(CNewsTrade* p, string resourceId, bool bEnableChunking, uint nChunkSize) { return MakeObservable<CNewsStory>(p); }
    // renviTor
    internal static void op_Assign(amctools.CHtmlDocHighLighter* l, amctools.CHtmlDocHighLighter* r) { throw Later.Job("CHtmlDocHighLighter"); }
    internal static Std.NativeString* FilterTerms(amctools.CHtmlDocHighLighter* p) { throw Later.Job("CHtmlDocHighLighter"); }
    internal static bool CaseSensitive(amctools.CHtmlDocHighLighter* p) { throw Later.Job("CHtmlDocHighLighter"); }
    internal static void CaseSensitive(amctools.CHtmlDocHighLighter* p, bool v) { throw Later.Job("CHtmlDocHighLighter"); }
    internal static bool Bold(amctools.CHtmlDocHighLighter* p) { throw Later.Job("CHtmlDocHighLighter"); }
    internal static void Bold(amctools.CHtmlDocHighLighter* p, bool v) { throw Later.Job("CHtmlDocHighLighter"); }
    internal static void HighLightColor2(amctools.CHtmlDocHighLighter* p, byte r, byte g, byte b) { throw Later.Job("CHtmlDocHighLighter"); }
    internal static byte HighLightColorRed(amctools.CHtmlDocHighLighter* p) { throw Later.Job("CHtmlDocHighLighter"); }
    internal static byte HighLightColorGreen(amctools.CHtmlDocHighLighter* p) { throw Later.Job("CHtmlDocHighLighter"); }
    internal static byte HighLightColorBlue(amctools.CHtmlDocHighLighter* p) { throw Later.Job("CHtmlDocHighLighter"); }
    internal static bool HighLight(amctools.CHtmlDocHighLighter* p) { throw Later.Job("CHtmlDocHighLighter"); }
    internal static Std.NativeString* GetHighLightedDoc(amctools.CHtmlDocHighLighter* p) { throw Later.Job("CHtmlDocHighLighter"); }
    internal static Std.NativeString* GetOriginalDoc(amctools.CHtmlDocHighLighter* p) { throw Later.Job("CHtmlDocHighLighter"); }
    internal static amctools.CHtmlDocTagToLinkBuilder.ITagInfoObjects* CTagInfoObjects() { throw Later.Job("CTagInfoObjects"); }
    internal static void delete(void* p) { Native.Delete(p); }
}
