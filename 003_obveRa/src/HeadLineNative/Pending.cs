// Native functions whose jobs (profiles, search, headlines, dates, stories, lookups, wires, data
// store, top stories, SDK version, renviTor) come with later issues: they throw
// NotImplementedException until then.
using System;
using System.Collections.Generic;
using HeadLineNative;

namespace HeadLineNative
{
    internal static class Later
    {
        internal static Exception Job(string name) { return new NotImplementedException(name + " is not implemented yet"); }
    }

    public unsafe partial struct CProfile
    {
        internal IntPtr h;
        public enum EProfileStates { Draining, Active, Suspended }
        public enum EProfileSyncStates { InSync, OutOfSync, SyncInProgress }

        public static bool native_Include(CProfile* p) { throw Later.Job("CProfile"); }
        public static Std.NativeString* native_Wires(CProfile* p) { throw Later.Job("CProfile"); }
        public static bool native_OldHistory(CProfile* p) { throw Later.Job("CProfile"); }
        public static void native_OldHistory(CProfile* p, bool v) { throw Later.Job("CProfile"); }
        public static bool native_ShowAll(CProfile* p) { throw Later.Job("CProfile"); }
        public static void native_ShowAll(CProfile* p, bool v) { throw Later.Job("CProfile"); }
        public static bool native_HLineTagOnly(CProfile* p) { throw Later.Job("CProfile"); }
        public static void native_HLineTagOnly(CProfile* p, bool v) { throw Later.Job("CProfile"); }
        public static bool native_SuppressHLineOnly(CProfile* p) { throw Later.Job("CProfile"); }
        public static void native_SuppressHLineOnly(CProfile* p, bool v) { throw Later.Job("CProfile"); }
        public static bool native_SuppressTempStories(CProfile* p) { throw Later.Job("CProfile"); }
        public static void native_SuppressTempStories(CProfile* p, bool v) { throw Later.Job("CProfile"); }
        public static int native_MetaDataType(CProfile* p) { throw Later.Job("CProfile"); }
        public static void native_MetaDataType(CProfile* p, int v) { throw Later.Job("CProfile"); }
        public static uint native_IntersectLevel(CProfile* p) { throw Later.Job("CProfile"); }
        public static void native_IntersectLevel(CProfile* p, uint v) { throw Later.Job("CProfile"); }
        public static Std.NativeString* native_FilterString(CProfile* p) { throw Later.Job("CProfile"); }
        public static Std.NativeString* native_ProfileName(CProfile* p) { throw Later.Job("CProfile"); }
        public static bool native_StartDraining(CProfile* p) { throw Later.Job("CProfile"); }
        public static bool native_StopDraining(CProfile* p) { throw Later.Job("CProfile"); }
        public static bool native_Suspend(CProfile* p) { throw Later.Job("CProfile"); }
        public static bool native_Delete(CProfile* p) { throw Later.Job("CProfile"); }
        public static IntPtr native_GetWeakAssoData(CProfile* p) { throw Later.Job("CProfile"); }
        public static void native_SetWeakAssoData(CProfile* p, IntPtr v) { throw Later.Job("CProfile"); }
        public static bool native_Update(CProfile* p) { throw Later.Job("CProfile"); }
        public static bool native_UpdateAndStartDraining(CProfile* p) { throw Later.Job("CProfile"); }
        public static bool native_IsOperationPending(CProfile* p) { throw Later.Job("CProfile"); }
        public static bool native_IsReadOnly(CProfile* p) { throw Later.Job("CProfile"); }
        public static int native_ProfileState(CProfile* p) { throw Later.Job("CProfile"); }
        public static bool native_IsProfileDrainingState(CProfile* p) { throw Later.Job("CProfile"); }
        public static bool native_IsProfileActivedState(CProfile* p) { throw Later.Job("CProfile"); }
        public static bool native_IsProfileSuspendedState(CProfile* p) { throw Later.Job("CProfile"); }
        public static int native_ProfileSyncState(CProfile* p) { throw Later.Job("CProfile"); }
        public static bool native_IsProfileInSyncState(CProfile* p) { throw Later.Job("CProfile"); }
        public static bool native_IsProfileOutOfSyncState(CProfile* p) { throw Later.Job("CProfile"); }
        public static bool native_IsProfileSyncInProgressState(CProfile* p) { throw Later.Job("CProfile"); }
        public static void native_GetHeadLines(CProfile* p, List<obveRa.CHeadLineME> v) { throw Later.Job("CProfile"); }
        public static void native_ArchiveHeadLinesThreshold(CProfile* p, uint v) { throw Later.Job("CProfile"); }
        public static uint native_ArchiveHeadLinesThreshold(CProfile* p) { throw Later.Job("CProfile"); }
        public static int native_Relevance(CProfile* p) { throw Later.Job("CProfile"); }
        public static void native_Relevance(CProfile* p, int v) { throw Later.Job("CProfile"); }
    }

    public unsafe partial struct CProfileMgr
    {
        public static bool native_IsProfileSlotAvailable(CProfileMgr* p) { throw Later.Job("CProfileMgr"); }
        public static bool native_IsAllProfileSlotsCleared(CProfileMgr* p) { throw Later.Job("CProfileMgr"); }
        public static uint native_ProfileSlotsAllowed(CProfileMgr* p) { throw Later.Job("CProfileMgr"); }
        public static uint native_ProfileSlotsInUse(CProfileMgr* p) { throw Later.Job("CProfileMgr"); }
        public static uint native_StreamingDelayParameterMin() { throw Later.Job("CProfileMgr"); }
        public static uint native_StreamingDelayParameterMax() { throw Later.Job("CProfileMgr"); }
        public static uint native_StreamingDelayParameter(CProfileMgr* p) { throw Later.Job("CProfileMgr"); }
        public static void native_StreamingDelayParameter(CProfileMgr* p, uint v) { throw Later.Job("CProfileMgr"); }
        public static bool native_Retrieve(CProfileMgr* p) { throw Later.Job("CProfileMgr"); }
    }

    public unsafe partial struct CDataStore
    {
        public static bool native_Open(CDataStore* p, uint nStorageID, bool bGetLocalCopy) { throw Later.Job("CDataStore"); }
        public static bool native_Close(CDataStore* p) { throw Later.Job("CDataStore"); }
        public static bool native_Flush(CDataStore* p) { throw Later.Job("CDataStore"); }
        public static bool native_SetLength(CDataStore* p, uint n) { throw Later.Job("CDataStore"); }
        public static bool native_SeekFromBegin(CDataStore* p, uint n) { throw Later.Job("CDataStore"); }
        public static bool native_SeekFromEnd(CDataStore* p, uint n) { throw Later.Job("CDataStore"); }
        public static bool native_SeekFromCurrent(CDataStore* p, int n) { throw Later.Job("CDataStore"); }
        public static bool native_SeekToBegin(CDataStore* p) { throw Later.Job("CDataStore"); }
        public static bool native_SeekToEnd(CDataStore* p) { throw Later.Job("CDataStore"); }
        public static bool native_IsBusy(CDataStore* p) { throw Later.Job("CDataStore"); }
        public static bool native_IsAccessible(CDataStore* p) { throw Later.Job("CDataStore"); }
        public static int native_GetDataStorageMaxLimit(CDataStore* p) { throw Later.Job("CDataStore"); }
    }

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

    public unsafe partial struct CTopStories
    {
        public static void native_GetHeadLines(CTopStories* p, List<obveRa.CHeadLineME> v) { throw Later.Job("CTopStories"); }
    }

    public unsafe partial struct CTickerSymbolLookup
    {
        internal IntPtr h;
        public struct ICompanyRecord { internal IntPtr h; }
    }

    public static unsafe class CConst
    {
        public static int* CHEADLINE_FIELD_PROFILE_MATCH = Const(1);
        public static int* CHEADLINE_FIELD_PROFILE_MISS = Const(2);
        private static int* Const(int v) { int* p = (int*)System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(int)); *p = v; return p; }
    }

    public unsafe partial struct CHeadLine
    {
        public static void CHeadLine_op_equal(CHeadLine* l, CHeadLine* r) { throw Later.Job("CHeadLine"); }
        public static Std.NativeString* CHeadLine_ResourceID(CHeadLine* p) { throw Later.Job("CHeadLine"); }
        public static Std.NativeString* CHeadLine_DisplayDateTimeString(CHeadLine* p) { throw Later.Job("CHeadLine"); }
        public static CDateTime* CHeadLine_DisplayDateTime(CHeadLine* p) { throw Later.Job("CHeadLine"); }
        public static CDateTime* CHeadLine_PublishedDateTime(CHeadLine* p) { throw Later.Job("CHeadLine"); }
        public static Std.NativeString* CHeadLine_HeadLineText(CHeadLine* p) { throw Later.Job("CHeadLine"); }
        public static Std.NativeString* CHeadLine_Synopsis(CHeadLine* p) { throw Later.Job("CHeadLine"); }
        public static sbyte* CString_Data(Std.NativeString* s) { return Module1.rh(s); }
        public static int CString_Length(Std.NativeString* s) { return (int)Module1.rg(s); }
        public static Std.NativeString* CHeadLine_ValuedTickerSymbols(CHeadLine* p) { throw Later.Job("CHeadLine"); }
        public static bool CHeadLine_MultipleTickerSymbols(CHeadLine* p) { throw Later.Job("CHeadLine"); }
        public static void CHeadLine_PrimaryTickerSymbol(CHeadLine* p, ref string exchange, ref string name) { throw Later.Job("CHeadLine"); }
        public static void CHeadLine_ValuedPrimaryTickerSymbol(CHeadLine* p, ref string exchange, ref string name) { throw Later.Job("CHeadLine"); }
        public static Std.NativeString* CHeadLine_ValuedStoryCodes(CHeadLine* p) { throw Later.Job("CHeadLine"); }
        public static int CHeadLine_HeadLineType(CHeadLine* p) { throw Later.Job("CHeadLine"); }
        public static bool CHeadLine_IsProfileMatchType(CHeadLine* p) { throw Later.Job("CHeadLine"); }
        public static bool CHeadLine_IsProfileMissType(CHeadLine* p) { throw Later.Job("CHeadLine"); }
        public static Std.NativeString* CHeadLine_ProviderSvc(CHeadLine* p) { throw Later.Job("CHeadLine"); }
        public static Std.NativeString* CHeadLine_BaseWireID(CHeadLine* p) { throw Later.Job("CHeadLine"); }
        public static Std.NativeString* CHeadLine_WireID(CHeadLine* p) { throw Later.Job("CHeadLine"); }
        public static Std.NativeString* CHeadLine_DisplayWireID(CHeadLine* p) { throw Later.Job("CHeadLine"); }
        public static Std.NativeString* CHeadLine_ExtDisplayWireID(CHeadLine* p) { throw Later.Job("CHeadLine"); }
        public static Std.NativeString* CHeadLine_WireDiscription(CHeadLine* p) { throw Later.Job("CHeadLine"); }
        public static bool CHeadLine_IsUpdate(CHeadLine* p) { throw Later.Job("CHeadLine"); }
        public static int CHeadLine_AlertTakeNumber(CHeadLine* p) { throw Later.Job("CHeadLine"); }
        public static bool CHeadLine_IsCompleteStory(CHeadLine* p) { throw Later.Job("CHeadLine"); }
        public static int CHeadLine_Relevance(CHeadLine* p) { throw Later.Job("CHeadLine"); }
    }

    public static unsafe partial class INativeMethods
    {
        // CDateTime
        public static CDateTime* new_CDateTime(bool bBeginningOfTheDay) { throw Later.Job("CDateTime"); }
        public static void assign_CDateTime(CDateTime* l, CDateTime* r) { throw Later.Job("CDateTime"); }
        public static bool greather_than(CDateTime* l, CDateTime* r) { throw Later.Job("CDateTime"); }
        public static bool greather_thanEqual(CDateTime* l, CDateTime* r) { throw Later.Job("CDateTime"); }
        public static bool less_than(CDateTime* l, CDateTime* r) { throw Later.Job("CDateTime"); }
        public static bool less_thanEqual(CDateTime* l, CDateTime* r) { throw Later.Job("CDateTime"); }
        public static bool equal(CDateTime* l, CDateTime* r) { throw Later.Job("CDateTime"); }
        public static bool not_equal(CDateTime* l, CDateTime* r) { throw Later.Job("CDateTime"); }
        public static uint get_year(CDateTime* p) { throw Later.Job("CDateTime"); }
        public static void set_year(CDateTime* p, uint v) { throw Later.Job("CDateTime"); }
        public static uint get_month(CDateTime* p) { throw Later.Job("CDateTime"); }
        public static void set_month(CDateTime* p, uint v) { throw Later.Job("CDateTime"); }
        public static uint get_day(CDateTime* p) { throw Later.Job("CDateTime"); }
        public static void set_day(CDateTime* p, uint v) { throw Later.Job("CDateTime"); }
        public static uint get_hour(CDateTime* p) { throw Later.Job("CDateTime"); }
        public static void set_hour(CDateTime* p, uint v) { throw Later.Job("CDateTime"); }
        public static uint get_minute(CDateTime* p) { throw Later.Job("CDateTime"); }
        public static void set_minute(CDateTime* p, uint v) { throw Later.Job("CDateTime"); }
        public static uint get_second(CDateTime* p) { throw Later.Job("CDateTime"); }
        public static void set_second(CDateTime* p, uint v) { throw Later.Job("CDateTime"); }
        public static bool OffSet3(CDateTime* p, int h, int m, int s) { throw Later.Job("CDateTime"); }
        public static bool OffSet2(CDateTime* p, int m, int s) { throw Later.Job("CDateTime"); }
        public static bool OffSet1(CDateTime* p, int s) { throw Later.Job("CDateTime"); }

        // CBaseWireInfoList
        public static void assign_CBaseWireInfoList(CBaseWireInfoList* l, CBaseWireInfoList* r) { throw Later.Job("CBaseWireInfoList"); }
        public static int GetBaseWireInfoCount(CBaseWireInfoList* p) { throw Later.Job("CBaseWireInfoList"); }
        public static CBaseWireInfo* GetBaseWireInfoByIndex(CBaseWireInfoList* p, int n) { throw Later.Job("CBaseWireInfoList"); }
        public static void SetAllWires(CBaseWireInfoList* p, bool b) { throw Later.Job("CBaseWireInfoList"); }
        public static bool IsAllWiresIncluded(CBaseWireInfoList* p) { throw Later.Job("CBaseWireInfoList"); }
        public static void ToggleInclude(CBaseWireInfoList* p, CWireInfo* w) { throw Later.Job("CBaseWireInfoList"); }

        // CTopicCode
        public static CTopicCode* new_CTopicCode(CTopicCode* r) { throw Later.Job("CTopicCode"); }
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
    // CWireInfo, CBaseWireInfo
    internal static bool ajn(CWireInfo* p) { throw Later.Job("CWireInfo"); }
    internal static Std.NativeString* ajo(CWireInfo* p) { throw Later.Job("CWireInfo"); }
    internal static Std.NativeString* ajp(CWireInfo* p) { throw Later.Job("CWireInfo"); }
    internal static Std.NativeString* ajq(CWireInfo* p) { throw Later.Job("CWireInfo"); }
    internal static Std.NativeString* ajr(CWireInfo* p) { throw Later.Job("CWireInfo"); }
    internal static Std.NativeString* ajs(CWireInfo* p) { throw Later.Job("CWireInfo"); }
    internal static bool ajv(CWireInfo* p) { throw Later.Job("CWireInfo"); }
    internal static Std.NativeString* ajw(CWireInfo* p) { throw Later.Job("CWireInfo"); }
    internal static bool ajx(CWireInfo* p) { throw Later.Job("CWireInfo"); }
    internal static int amo(CBaseWireInfo* p) { throw Later.Job("CBaseWireInfo"); }
    internal static CWireInfo* amp(CBaseWireInfo* p, int n) { throw Later.Job("CBaseWireInfo"); }
    internal static CBaseWireInfoList* GetEntitledWireList(CNewsTrade* p, bool alphabetized) { throw Later.Job("CBaseWireInfoList"); }

    // CSDKVersionME
    internal static uint ana() { throw Later.Job("CSDKVersion"); }
    internal static uint anb() { throw Later.Job("CSDKVersion"); }
    internal static uint anc() { throw Later.Job("CSDKVersion"); }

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
