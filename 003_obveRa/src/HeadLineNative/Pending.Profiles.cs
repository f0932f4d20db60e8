// Natives of the profiles (issue 6): NotImplementedException until then.
using System;
using System.Collections.Generic;
using HeadLineNative;

namespace HeadLineNative
{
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
}
