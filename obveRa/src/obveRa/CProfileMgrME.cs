/*
 * Wraps a native profile manager as an observable: it reports slot counts and the streaming delay,
 * lists profile names and states, and hands out CProfileME wrappers for new or named profiles.
 * Wrap keeps one wrapper per native profile by storing a GC handle in that profile's weak
 * associated data. As long as the native side returns the same pointer, repeated lookups give back
 * the same object until CProfileME.Delete frees the handle. Disposal runs an empty clean-up before
 * base disposal, and this class never releases the manager pointer.
 */
#pragma warning disable 1591

namespace obveRa {
using HeadLineNative;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;

public unsafe partial class CProfileMgrME : CObservableME
{
        /// <summary>
        /// Typed copy of the pointer given to the base. Unlike the other wrappers there is no
        /// ownership flag, so nothing here decides whether the native manager is released.
        /// </summary>
        private CProfileMgr* m_pCProfileMgr;

        private CProfileMgrME(CProfileMgrME r)
                : base((CObservable*)null)
        {
        }

        /// <summary>
        /// Gives the base a null observable and leaves the manager pointer null, so every native
        /// call made through such an instance passes null.
        /// </summary>
        private CProfileMgrME()
                : base((CObservable*)null)
        {
        }




        #region auto-generated
        //--------------------
        private void clean_up()
        {
        }

        [return : MarshalAsAttribute(UnmanagedType.U1)]
        public bool IsProfileSlotAvailable()
        {
                bool bRet = CProfileMgr.native_IsProfileSlotAvailable(m_pCProfileMgr);
                return bRet;
        }

        public bool IsAllProfileSlotsCleared
        {
                [return : MarshalAsAttribute(UnmanagedType.U1)]
                get {
                        return CProfileMgr.native_IsAllProfileSlotsCleared(m_pCProfileMgr);
                }
        }

        public uint ProfileSlotsAllowed
        {
                get {
                        return CProfileMgr.native_ProfileSlotsAllowed(m_pCProfileMgr);
                }
        }

        public uint ProfileSlotsInUse
        {
                get {
                        return CProfileMgr.native_ProfileSlotsInUse(m_pCProfileMgr);
                }
        }

        /// <summary>
        /// Static bounds for StreamingDelayParameter, read from the native side on each access.
        /// </summary>
        public static uint StreamingDelayParameterMin
        {
                get {
                        return CProfileMgr.native_StreamingDelayParameterMin();
                }
        }

        public static uint StreamingDelayParameterMax
        {
                get {
                        return CProfileMgr.native_StreamingDelayParameterMax();
                }
        }

        /// <summary>
        /// The setter passes the value on without checking it against the Min and Max bounds.
        /// </summary>
        public uint StreamingDelayParameter
        {
                get {
                        return CProfileMgr.native_StreamingDelayParameter(m_pCProfileMgr);
                }
                set {
                        CProfileMgr.native_StreamingDelayParameter(m_pCProfileMgr, value);
                }
        }

        [return : MarshalAsAttribute(UnmanagedType.U1)]
        public bool Retrieve()
        {
                bool bRet = CProfileMgr.native_Retrieve(m_pCProfileMgr);
                return bRet;
        }

        private CProfileMgrME Assign(CProfileMgrME other)
        {
            return this;
        }



		/// <summary>
		/// The finalizer path only disposes the base, because this class has no finalizer-time
		/// cleanup.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAsAttribute(UnmanagedType.U1)] bool disposing)
        {
                if (disposing) {
                        try {
                                clean_up();
                        }
                        finally {
                                base.Dispose(true);
                        }
                }
                else
                {
                        base.Dispose(false);
                }
        }
        #endregion //auto-generated
}
}
#pragma warning restore 1591

namespace obveRa
{
    using HeadLineNative;
    using System.Runtime.InteropServices;

    public unsafe partial class CProfileMgrME
    {
        /// <summary>
        /// Stores the pointer without a null check, and the same pointer goes to the base as an
        /// observable.
        /// </summary>
        public CProfileMgrME(HeadLineNative.CProfileMgr* pCProfileMgr)
            : base((HeadLineNative.CObservable*)pCProfileMgr)
        {
            m_pCProfileMgr = pCProfileMgr;
        }

        public override bool IsError() { return native_IsError(); }

        public override string ErrorMessage() { return native_ErrorMessage(); }

        /// <summary>Adds the name and states of each of the session's profiles.</summary>
        public void ProfileInfoList(System.Collections.Generic.List<CProfileInfoME> list) { CProfileMgr.native_ProfileInfoList(m_pCProfileMgr, list); }

        /// <summary>
        /// Returned as the native method gives it, with no CEncodingHelper UTF-8 decoding step,
        /// unlike the string members of CProfileME.
        /// </summary>
        public string GetAvailableProfileName() { return CProfileMgr.native_GetAvailableProfileName(m_pCProfileMgr); }

        /// <summary>
        /// A null native result comes back as null through Wrap rather than as an empty wrapper.
        /// </summary>
        public CProfileME NewProfile(string name) { return Wrap(CProfileMgr.native_NewProfile(m_pCProfileMgr, name)); }

        public CProfileME GetProfileByName(string name) { return Wrap(CProfileMgr.native_GetProfileByName(m_pCProfileMgr, name)); }

        /// <summary>
        /// One wrapper per native profile: its GC handle is kept as the profile's weak associated
        /// data, which CProfileME.Delete frees.
        /// </summary>
        private static CProfileME Wrap(CProfile* p)
        {
            // A null pointer yields null without reading or writing any weak associated data.
            if (p == null) return null;
            System.IntPtr h = CProfile.native_GetWeakAssoData(p);
            // A nonzero handle means a wrapper already exists. For example, calling
            // GetProfileByName twice for one name returns the same CProfileME both times, as long
            // as the native call returns the same pointer.
            if (h != System.IntPtr.Zero) return (CProfileME)GCHandle.FromIntPtr(h).Target;
            CProfileME profile = new CProfileME(p);
            // GCHandle.Alloc makes a normal (strong) handle, so the wrapper stays alive while the
            // native object holds it, until Delete reads and frees it.
            CProfile.native_SetWeakAssoData(p, GCHandle.ToIntPtr(GCHandle.Alloc(profile)));
            return profile;
        }
    }
}
