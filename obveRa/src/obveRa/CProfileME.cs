/*
 * Wraps a native headline profile and adds a snapshot type and a metadata enum. CProfileME
 * forwards each setting and action to a CProfile native call on m_pCProfile, returns state as
 * enums or booleans, and moves received headlines into managed lists. It keeps no ownership flag,
 * and its clean_up steps are empty, so Dispose runs only the base Dispose. Delete is the one
 * member that lets go of native state: it frees a GCHandle stored on the native object.
 * CProfileInfoME copies a profile's name and two states into managed fields once.
 */
#pragma warning disable 1591

namespace obveRa {
using HeadLineNative;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;

public unsafe partial class CProfileME : CObservableME
{

        /// <summary>
        /// Unlike the sibling wrappers, no ownership flag sits beside this pointer; only a
        /// successful Delete sets it to null.
        /// </summary>
        private CProfile* m_pCProfile;

        /// <summary>
        /// Members are 0, 1 and 2 in declaration order, and native state values are cast onto them
        /// by number, so the order must match the native enumeration.
        /// </summary>
        public enum ProfileStatesME { Draining, Active, Suspended }
        /// <summary>
        /// Also cast from native values by number: 0 InSync, 1 OutOfSync, 2 SyncInProgress.
        /// </summary>
        public enum ProfileSyncStatesME { InSync, OutOfSync, SyncInProgress }

        /// <summary>
        /// Copies nothing from r: the base gets a null pointer and m_pCProfile stays null.
        /// </summary>
        private CProfileME(CProfileME r):base((CObservable*)null)
        {
        }

        private CProfileME()
                : base((CObservable*)null)
        {
        }

        public CProfileME(CProfile*  pCProfile):base((CObservable*)pCProfile)
        {
                // Stays false only if the try block throws; the finally then calls
                // base.Dispose(true) before the exception leaves the constructor.
                bool initWithSuccess = false;
                try {
                        m_pCProfile = pCProfile;
                        
                        initWithSuccess = true;
                }
                finally {
                        if (!initWithSuccess) {
                                base.Dispose(true);
                        }
                }
        }


        #region auto-generated
        //--------------------
        private void clean_up()
        {
        }

        /// <summary>
        /// Empty, like clean_up, so neither Dispose path touches m_pCProfile; only the base Dispose
        /// does any work.
        /// </summary>
        private void finalized_clean_up()
        {
        }

        [return : MarshalAsAttribute(UnmanagedType.U1)]
        public bool Include()
        {
                bool bRet = CProfile.native_Include(m_pCProfile);
                return bRet;
        }

        public string Wires()
        {
                return CEncodingHelper.UTF8ToString( CProfile.native_Wires(m_pCProfile) );
        }

        public bool OldHistory
        {
                // U1 describes the bool as a single byte for interop marshalling; the same
                // attribute recurs on each bool member.
                [return : MarshalAsAttribute(UnmanagedType.U1)]
                get {
                        return CProfile.native_OldHistory(m_pCProfile);
                }
                [param : MarshalAsAttribute(UnmanagedType.U1)]
                set {
                        CProfile.native_OldHistory(m_pCProfile, value);
                }
        }

        public bool ShowAll
        {
                [return : MarshalAsAttribute(UnmanagedType.U1)]
                get {
                        return CProfile.native_ShowAll(m_pCProfile);
                }
                [param : MarshalAsAttribute(UnmanagedType.U1)]
                set {
                        CProfile.native_ShowAll(m_pCProfile, value);
                }
        }

        public bool HLineTagOnly
        {
                [return : MarshalAsAttribute(UnmanagedType.U1)]
                get {
                        return CProfile.native_HLineTagOnly(m_pCProfile);
                }
                [param : MarshalAsAttribute(UnmanagedType.U1)]
                set {
                        CProfile.native_HLineTagOnly(m_pCProfile, value);
                }
        }

        public bool SuppressHLineOnly
        {
                [return : MarshalAsAttribute(UnmanagedType.U1)]
                get {
                        return CProfile.native_SuppressHLineOnly(m_pCProfile);
                }
                [param : MarshalAsAttribute(UnmanagedType.U1)]
                set {
                        CProfile.native_SuppressHLineOnly(m_pCProfile, value);
                }
        }

        public bool SuppressTempStories
        {
                [return : MarshalAsAttribute(UnmanagedType.U1)]
                get {
                        return CProfile.native_SuppressTempStories(m_pCProfile);
                }
                [param : MarshalAsAttribute(UnmanagedType.U1)]
                set {
                        CProfile.native_SuppressTempStories(m_pCProfile, value);
                }
        }

        public METADATA_TYPE_ME MetaDataType
        {
                get {
                        // Cast by number: a native 3 reads back as METADATA_TYPE_BOTH, which is
                        // also METADATA_TYPE_TICKERS_CODES.
                        return ( METADATA_TYPE_ME )CProfile.native_MetaDataType(m_pCProfile);
                }
                set {
                        CProfile.native_MetaDataType(m_pCProfile, (int)value);
                }
        }

        public uint IntersectLevel
        {
                get {
                        return CProfile.native_IntersectLevel(m_pCProfile);
                }
                set {
                        CProfile.native_IntersectLevel(m_pCProfile, value);
                }
        }

        public string FilterString
        {
                get {
                        // Decoded from UTF-8 on every read; the setter passes the managed string
                        // to the native overload.
                        return CEncodingHelper.UTF8ToString( CProfile.native_FilterString(m_pCProfile) );
                }
                set {
                        CProfile.native_FilterString(m_pCProfile, value);
                }
        }

        public string ProfileName()
        {
                return CEncodingHelper.UTF8ToString( CProfile.native_ProfileName(m_pCProfile) );
        }

        [return : MarshalAsAttribute(UnmanagedType.U1)]
        public bool StartDraining()
        {
                bool bRet = CProfile.native_StartDraining(m_pCProfile);
                return bRet;
        }

        [return : MarshalAsAttribute(UnmanagedType.U1)]
        public bool StopDraining()
        {
                bool bRet = CProfile.native_StopDraining(m_pCProfile);
                return bRet;
        }

        [return : MarshalAsAttribute(UnmanagedType.U1)]
        public bool Suspend()
        {
                bool bRet = CProfile.native_Suspend(m_pCProfile);
                return bRet;
        }

        [return : MarshalAsAttribute(UnmanagedType.U1)]
        public bool Delete()
        {
                bool bRet;
                
                // Only a successful native delete touches the handle; on false, m_pCProfile and
                // the stored handle stay as they were.
                if ( CProfile.native_Delete(m_pCProfile) ) {
                        // The native object keeps a GCHandle in its weak association slot as an
                        // IntPtr, and the cast turns it back here; a zero slot makes the cast
                        // throw InvalidOperationException while m_pCProfile is still set.
                        GCHandle pGCHandle = (GCHandle) (IntPtr) CProfile.native_GetWeakAssoData(m_pCProfile);
                        // Zeroed before Free, so the native object never holds a handle value that
                        // has already been freed.
                        CProfile.native_SetWeakAssoData(m_pCProfile, (IntPtr)0);
                        // After this, later calls on the wrapper pass a null pointer to the native
                        // methods.
                        m_pCProfile = null;
                        // Freeing the handle ends whatever reference it held; the wrapper object
                        // itself stays alive as long as callers reference it.
                        pGCHandle.Free();
                        bRet = true;
                }
                else {
                        bRet = false;
                }

                return bRet;
        }

        [return : MarshalAsAttribute(UnmanagedType.U1)]
        public bool Update()
        {
                bool bRet = CProfile.native_Update(m_pCProfile);
                return bRet;
        }

        [return : MarshalAsAttribute(UnmanagedType.U1)]
        public bool UpdateAndStartDraining()
        {
                bool bRet = CProfile.native_UpdateAndStartDraining(m_pCProfile);
                return bRet;
        }

        [return : MarshalAsAttribute(UnmanagedType.U1)]
        public bool IsOperationPending()
        {
                bool bRet = CProfile.native_IsOperationPending(m_pCProfile);
                return bRet;
        }

        public bool IsReadOnly
        {
                [return : MarshalAsAttribute(UnmanagedType.U1)]
                get {
                        return CProfile.native_IsReadOnly(m_pCProfile);
                }
        }

        public ProfileStatesME ProfileState()
        {
                // Cast by number: a native 2 becomes Suspended.
                return ( ProfileStatesME )CProfile.native_ProfileState(m_pCProfile);
        }

        [return : MarshalAsAttribute(UnmanagedType.U1)]
        public bool IsProfileDrainingState()
        {
                bool bRet = CProfile.native_IsProfileDrainingState(m_pCProfile);
                return bRet;
        }

        [return : MarshalAsAttribute(UnmanagedType.U1)]
        public bool IsProfileActivedState()
        {
                bool bRet = CProfile.native_IsProfileActivedState(m_pCProfile);
                return bRet;
        }

        [return : MarshalAsAttribute(UnmanagedType.U1)]
        public bool IsProfileSuspendedState()
        {
                bool bRet = CProfile.native_IsProfileSuspendedState(m_pCProfile);
                return bRet;
        }

        public ProfileSyncStatesME ProfileSyncState()
        {
                // Cast by number: a native 0 becomes InSync.
                return ( ProfileSyncStatesME )CProfile.native_ProfileSyncState(m_pCProfile);
        }

        [return : MarshalAsAttribute(UnmanagedType.U1)]
        public bool IsProfileInSyncState()
        {
                bool bRet = CProfile.native_IsProfileInSyncState(m_pCProfile);
                return bRet;
        }

        [return : MarshalAsAttribute(UnmanagedType.U1)]
        public bool IsProfileOutOfSyncState()
        {
                bool bRet = CProfile.native_IsProfileOutOfSyncState(m_pCProfile);
                return bRet;
        }

        [return : MarshalAsAttribute(UnmanagedType.U1)]
        public bool IsProfileSyncInProgressState()
        {
                bool bRet = CProfile.native_IsProfileSyncInProgressState(m_pCProfile);
                return bRet;
        }




        /// <summary>
        /// Allocates a fresh list each call and fills it through the overload below, so the result
        /// is never null; with nothing received it is empty.
        /// </summary>
        public List<CHeadLineME> GetHeadLines()
        {
                List<CHeadLineME> vHeadLines = null;
                
                vHeadLines = new List<CHeadLineME>();
                GetHeadLines(vHeadLines);
                
                return vHeadLines;
        }




        /// <summary>
        /// Moves the headlines the profile has received since the last call into vHeadLines.
        /// </summary>
        public void GetHeadLines(List<CHeadLineME> vHeadLines)
        {
                CProfile.native_GetHeadLines(m_pCProfile, vHeadLines);
        }

        /// <summary>
        /// Setter half of a threshold pair; the no-argument overload below reads the same native
        /// value.
        /// </summary>
        public void ArchiveHeadLinesThreshold(uint nThreshold)
        {
                CProfile.native_ArchiveHeadLinesThreshold(m_pCProfile, nThreshold);
        }

        public uint ArchiveHeadLinesThreshold()
        {
                uint nRet = CProfile.native_ArchiveHeadLinesThreshold(m_pCProfile);
                return nRet;
        }

        /// <summary>
        /// Signed, unlike IntersectLevel and the archive threshold, so negative values pass through
        /// to the native call.
        /// </summary>
        public int Relevance
        {
                get {
                        return CProfile.native_Relevance(m_pCProfile);
                }
                set {
                        CProfile.native_Relevance(m_pCProfile, value);
                }
        }

        private CProfileME Assign(CProfileME other)
        {
            return this;
        }



		[HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAsAttribute(UnmanagedType.U1)] bool disposing)
        {
                // true on an explicit Dispose call, false on the finalizer path; both clean-up
                // methods are empty.
                if (disposing) {
                        try {
                                clean_up();
                        }
                        finally {
                                // In finally so the base Dispose runs even if a clean-up step
                                // throws.
                                base.Dispose(true);
                        }
                }
                else
                {
                        try {
                                finalized_clean_up();
                        }
                        finally {
                                base.Dispose(false);
                        }
                }
        }
        #endregion //auto-generated
}


/// <summary>
/// A snapshot of one profile's name and states taken at construction; it holds no native pointer,
/// so its values stay readable after the profile itself is deleted.
/// </summary>
public unsafe class CProfileInfoME
{
        private string m_strProfileName;
        private CProfileME.ProfileStatesME m_ProfileState;
        private CProfileME.ProfileSyncStatesME m_ProfileSyncState;
        public CProfileInfoME(Std.NativeString* rProfileName, CProfile.EProfileStates eProfileState, CProfile.EProfileSyncStates eProfileSyncState)
        {
                // Decoded from UTF-8 once here; ProfileName returns this same string on each read.
                m_strProfileName = CEncodingHelper.UTF8ToString(rProfileName);
                // Cast by numeric value, not by name, so the native value 1 becomes Active.
                m_ProfileState = (CProfileME.ProfileStatesME)eProfileState;
                m_ProfileSyncState = (CProfileME.ProfileSyncStatesME)eProfileSyncState;
        }

        public string ProfileName {
                get { return m_strProfileName; }
        }
        
        public CProfileME.ProfileStatesME ProfileState {
                get { return m_ProfileState; }
        }
        
        public CProfileME.ProfileSyncStatesME ProfileSynState {
                get { return m_ProfileSyncState; }
        }
}
}
#pragma warning restore 1591
namespace obveRa
{
    /// <summary>Which metadata the headlines carry; profiles and searches name the same values two ways.</summary>
    public enum METADATA_TYPE_ME { METADATA_TYPE_NONE, METADATA_TYPE_TICKERS, METADATA_TYPE_CODES, METADATA_TYPE_BOTH,
        /// <summary>
        /// The aliases share values with the first four members, so a switch cannot have case
        /// labels for both names of one value, and ToString on such a value may print either name.
        /// </summary>
        METADATA_TYPE_TICKERS_ONLY = METADATA_TYPE_TICKERS, METADATA_TYPE_CODES_ONLY = METADATA_TYPE_CODES, METADATA_TYPE_TICKERS_CODES = METADATA_TYPE_BOTH }
}

namespace obveRa
{
    public unsafe partial class CProfileME
    {
        public override bool IsError() { return native_IsError(); }

        public override string ErrorMessage() { return native_ErrorMessage(); }

        /// <summary>Takes only the wires of the comma-separated codes.</summary>
        public void IncludeWires(string codes) { HeadLineNative.CProfile.native_IncludeWires(m_pCProfile, codes); }

        /// <summary>Takes every wire but those of the comma-separated codes; "" takes them all.</summary>
        public void ExcludeWires(string codes) { HeadLineNative.CProfile.native_ExcludeWires(m_pCProfile, codes); }
    }
}
