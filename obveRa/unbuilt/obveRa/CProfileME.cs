/*
 * Exposes a native profile, made by the profile manager, as an observable managed object.
 * Properties and methods pass the m_pCProfile pointer to daldatra, convert UTF-8 text and cast
 * native integers to the nested state enums. Draining, suspending, updating and deleting are
 * single native calls whose bool results come straight back. Delete is the only member that ends
 * the wrapper's link: on native success it frees the GCHandle the native profile holds to this
 * object and clears the pointer. CProfileInfoME is a separate read-only snapshot of a profile's
 * name and two states.
 */
using System.Collections.Generic;
using System;

#pragma warning disable 1591

namespace obveRa
{
	//---------------------------------------------------------------------------
	//       CProfile is created by the CProfileMgr, and it cannot be 
	// constructed or destructed here in app's code.
	//---------------------------------------------------------------------------
    public partial class CProfileME : CObservableME
    {
        /// <summary>
        /// Native profile behind every member. The public constructor sets it, and a successful
        /// Delete clears it.
        /// </summary>
        unsafe daldatra.CProfile *m_pCProfile = null;

        //-------------------------
        unsafe private CProfileME(CProfileME r) : base(null) 
                                                {}
        /// <summary>
        /// Private constructors pass null to the base and leave m_pCProfile null. Only the
        /// pointer-taking constructor below sets it.
        /// </summary>
        unsafe private CProfileME() : base(null) {}
        /// <summary>
        /// The same pointer is cast through void* to CObservable* for the base, so the base
        /// receives the address unchanged, with no pointer adjustment.
        /// </summary>
        unsafe public CProfileME(daldatra.CProfile *pCProfile)
            : base((daldatra.CObservable*)((void*)(pCProfile)))
        {
            // succeeded turns true only once the body finishes, so base.Dispose(true) in finally
            // runs just when the body threw partway through.
            bool succeeded = false;
            try
            {
                m_pCProfile = pCProfile;
                succeeded = true;
            }
            finally
            {
                if (!succeeded)
                {
                    base.Dispose(true); //according to the coding pattern
                }
            }
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool Include() { return daldatra.CProfile_Include(m_pCProfile); }

        public unsafe string Wires() { return CEncodingHelper.UTF8ToString(daldatra.CProfile_Wires(m_pCProfile)); }

        /// <summary>
        /// Values mirror the native profile states by number. ProfileState() casts the native int
        /// straight to this type, so an unlisted native value such as 3 arrives as an unnamed enum
        /// value rather than an error.
        /// </summary>
        public enum ProfileStatesME
        {
            Draining = 0,
            Active = 1,
            Suspended = 2
        };
        /// <summary>
        /// Each flag property pairs a native getter and setter that share one function name and
        /// differ by argument count. The bool crosses as a single byte.
        /// </summary>
        public unsafe bool OldHistory
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get { return daldatra.CProfile_OldHistory(m_pCProfile); }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set { daldatra.CProfile_OldHistory(m_pCProfile, value); }
        }
        public unsafe bool ShowAll
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get { return daldatra.CProfile_ShowAll(m_pCProfile); }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set { daldatra.CProfile_ShowAll(m_pCProfile, value); }
        }
        public unsafe bool HLineTagOnly
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get { return daldatra.CProfile_HLineTagOnly(m_pCProfile); }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set { daldatra.CProfile_HLineTagOnly(m_pCProfile, value); }
        }
        public unsafe bool SuppressHLineOnly
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get { return daldatra.CProfile_SuppressHLineOnly(m_pCProfile); }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set { daldatra.CProfile_SuppressHLineOnly(m_pCProfile, value); }
        }

        public unsafe bool SuppressTempStories
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get { return daldatra.CProfile_SuppressTempStories(m_pCProfile); }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set { daldatra.CProfile_SuppressTempStories(m_pCProfile, value); }
        }

        /// <summary>
        /// The numbers must match the native sync states, because ProfileSyncState() and
        /// CProfileInfoME cast without any check.
        /// </summary>
        public enum ProfileSyncStatesME
        {
            InSync = 0,
            OutOfSync = 1,
            SyncInProgress = 2
        };

        /// <summary>
        /// Converts through int in both directions, so each METADATA_TYPE_ME value must equal the
        /// native code it stands for.
        /// </summary>
        public unsafe CProfileME.METADATA_TYPE_ME MetaDataType
        {
            get { return (CProfileME.METADATA_TYPE_ME)daldatra.CProfile_MetaDataType(m_pCProfile); }
            set { daldatra.CProfile_MetaDataType(m_pCProfile, (int)value); }
        }

        public unsafe uint IntersectLevel
        {
            get { return daldatra.CProfile_IntersectLevel(m_pCProfile); }
            set { daldatra.CProfile_IntersectLevel(m_pCProfile, value); }
        }

        /// <summary>
        /// Read-only here, because no setter passes a filter string to native code.
        /// </summary>
        public unsafe string FilterString
        {
            get { return CEncodingHelper.UTF8ToString(daldatra.CProfile_FilterString(m_pCProfile)); }
        }

        public unsafe string ProfileName() { return CEncodingHelper.UTF8ToString(daldatra.CProfile_ProfileName(m_pCProfile)); }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool StartDraining() { return daldatra.CProfile_StartDraining(m_pCProfile); }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool StopDraining() { return daldatra.CProfile_StopDraining(m_pCProfile); }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool Suspend() { return daldatra.CProfile_Suspend(m_pCProfile); }
        /// <summary>
        /// The wrapper is detached only when native deletion reports success. It reads the GCHandle
        /// stored in the native profile, clears the native slot and sets m_pCProfile to null before
        /// freeing the handle. On failure nothing changes and false is returned, so the wrapper
        /// keeps working. After a true result, the other members pass a null pointer to native
        /// code.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool Delete() { if (daldatra.CProfile_Delete(m_pCProfile))
                                      {
                                          IntPtr ptr = (IntPtr)daldatra.CProfile_GetUseSelf(m_pCProfile);
                                          daldatra.CProfile_SetUseSelf(m_pCProfile, null);
                                          m_pCProfile = null;
                                          System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
                                          handle.Free();
                                          return true;
                                      }
                                      else
                                         return false;}
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool Update() { return daldatra.CProfile_Update(m_pCProfile); }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool UpdateAndStartDraining() { return daldatra.CProfile_UpdateAndStartDraining(m_pCProfile); }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsOperationPending() { return daldatra.CProfile_IsOperationPending(m_pCProfile); }
        public unsafe bool IsReadOnly
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get { return daldatra.CProfile_IsReadOnly(m_pCProfile); }
        }
        public unsafe ProfileStatesME ProfileState() { return (ProfileStatesME)daldatra.CProfile_GetProfileState(m_pCProfile); }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsProfileDrainingState() { return daldatra.CProfile_IsProfileDrainingState(m_pCProfile); }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsProfileActivedState() { return daldatra.CProfile_IsProfileActivedState(m_pCProfile); }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsProfileSuspendedState() { return daldatra.CProfile_IsProfileSuspendedState(m_pCProfile); }
        public unsafe ProfileSyncStatesME ProfileSyncState() { return (ProfileSyncStatesME)daldatra.CProfile_ProfileSyncState(m_pCProfile); }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsProfileInSyncState() { return daldatra.CProfile_IsProfileInSyncState(m_pCProfile); }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsProfileOutOfSyncState() { return daldatra.CProfile_IsProfileOutOfSyncState(m_pCProfile); }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsProfileSyncInProgressState() { return daldatra.CProfile_IsProfileSyncInProgressState(m_pCProfile); }


        /// <summary>
        /// Fills a new list through the list-taking GetHeadLines overload and returns it. Each call
        /// yields a fresh list, so callers may keep or change it without affecting later calls.
        /// </summary>
        public List<CHeadLineME> GetHeadLines()
        {
            List<CHeadLineME> vect = new List<CHeadLineME>();
            GetHeadLines(vect);
            return vect;
        }

        /// <summary>
        /// With an argument this overload pair sets the native archive threshold, and without one
        /// it reads it back.
        /// </summary>
        public unsafe void ArchiveHeadLinesThreshold(uint nThreshold) { daldatra.CProfile_ArchiveHeadLinesThreshold(m_pCProfile, nThreshold); }
        public unsafe uint ArchiveHeadLinesThreshold() { return daldatra.CProfile_ArchiveHeadLinesThreshold(m_pCProfile); }
        public unsafe int Relevance
        {
            get { return daldatra.CProfile_Relevance(m_pCProfile); }
            set { daldatra.CProfile_Relevance(m_pCProfile, value); }
        }
        

        /// <summary>
        /// Private no-op assignment that returns this, so profiles cannot be copied between
        /// wrappers.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        private CProfileME op_Assign(CProfileME a) { return this; }

        /// <summary>
        /// Neither path deletes or releases the native profile; only base disposal runs. A
        /// successful Delete() is what detaches the profile.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override unsafe void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bDisposing)
        {
            if (bDisposing)
            {
                try
                {
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
    /// <summary>
    /// Read-only snapshot of a profile's name, state and sync state, taken once in the constructor.
    /// Later changes to the native profile do not show up here.
    /// </summary>
    public class CProfileInfoME
    {
        /// <summary>
        /// The name is converted from native UTF-8, and both states are cast by number into the
        /// CProfileME enums. For example, a native sync state of 2 becomes SyncInProgress.
        /// </summary>
        unsafe public CProfileInfoME(std.basic_string* rProfileName, daldatra.CProfile.EProfileStates eProfileState, daldatra.CProfile.EProfileSyncStates eProfileSyncState)
        {
            m_strProfileName = CEncodingHelper.UTF8ToString(rProfileName);
            m_ProfileState = (CProfileME.ProfileStatesME)eProfileState;
            m_ProfileSyncState = (CProfileME.ProfileSyncStatesME)eProfileSyncState;
        }

        string m_strProfileName;
        CProfileME.ProfileStatesME m_ProfileState;
        CProfileME.ProfileSyncStatesME m_ProfileSyncState;

        public string ProfileName { get { return m_strProfileName; } }
        public CProfileME.ProfileStatesME ProfileState { get { return m_ProfileState; } }
        /// <summary>
        /// The property name is spelled ProfileSynState. It returns the sync state saved at
        /// construction.
        /// </summary>
        public CProfileME.ProfileSyncStatesME ProfileSynState { get { return m_ProfileSyncState; } }
    }
}
