// Natives of the data store, top stories, other factories and version (issue 9): NotImplementedException until then.
using System;
using System.Collections.Generic;
using HeadLineNative;

namespace HeadLineNative
{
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

    public unsafe partial struct CTopStories
    {
        public static void native_GetHeadLines(CTopStories* p, List<obveRa.CHeadLineME> v) { throw Later.Job("CTopStories"); }
    }
}

internal static unsafe partial class Module1
{
	internal static CDataStore* MakeDataStoreObject(CNewsTrade* p) { return MakeObservable<CDataStore>(p); }
	internal static CTopStories* MakeTopStoriesObject(CNewsTrade* p) { return MakeObservable<CTopStories>(p); }
	internal static CResourceRetrieval* MakeResourceRetrievalObject(CNewsTrade* p) { return MakeObservable<CResourceRetrieval>(p); }
	internal static CPrivateResource* MakePrivateResourceObject(CNewsTrade* p) { return MakeObservable<CPrivateResource>(p); }
	internal static CAccountCancellation* MakeAccountCancelObject(CNewsTrade* p) { return MakeObservable<CAccountCancellation>(p); }
	internal static CNLogWriter* MakeNLogWriterObject(CNewsTrade* p) { return MakeObservable<CNLogWriter>(p); }
    // CSDKVersionME
    internal static uint ana() { throw Later.Job("CSDKVersion"); }
    internal static uint anb() { throw Later.Job("CSDKVersion"); }
    internal static uint anc() { throw Later.Job("CSDKVersion"); }

}
