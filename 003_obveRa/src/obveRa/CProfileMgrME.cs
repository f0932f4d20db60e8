#pragma warning disable 1591

namespace obveRa {
using HeadLineNative;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;

public unsafe partial class CProfileMgrME : CObservableME
{
        private CProfileMgr* m_pCProfileMgr;

        private CProfileMgrME(CProfileMgrME r)
                : base((CObservable*)null)
        {
        }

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
                        bool nativeRetVal_ = CProfileMgr.native_IsAllProfileSlotsCleared(m_pCProfileMgr);
                        return nativeRetVal_;
                }
        }

        public uint ProfileSlotsAllowed
        {
                get {
                        uint nativeRetVal_ = CProfileMgr.native_ProfileSlotsAllowed(m_pCProfileMgr);
                        return nativeRetVal_;
                }
        }

        public uint ProfileSlotsInUse
        {
                get {
                        uint nativeRetVal_ = CProfileMgr.native_ProfileSlotsInUse(m_pCProfileMgr);
                        return nativeRetVal_;
                }
        }

        /// <summary>
        /// Static bounds for StreamingDelayParameter, read from the native side on each access.
        /// </summary>
        public static uint StreamingDelayParameterMin
        {
                get {
                        uint nativeRetVal_ = CProfileMgr.native_StreamingDelayParameterMin();
                        return nativeRetVal_;
                }
        }

        public static uint StreamingDelayParameterMax
        {
                get {
                        uint nativeRetVal_ = CProfileMgr.native_StreamingDelayParameterMax();
                        return nativeRetVal_;
                }
        }

        /// <summary>
        /// The setter passes the value on without checking it against the Min and Max bounds.
        /// </summary>
        public uint StreamingDelayParameter
        {
                get {
                        uint nativeRetVal_ = CProfileMgr.native_StreamingDelayParameter(m_pCProfileMgr);
                        return nativeRetVal_;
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
    public unsafe partial class CProfileMgrME
    {
        public CProfileMgrME(HeadLineNative.CProfileMgr* pCProfileMgr)
            : base((HeadLineNative.CObservable*)pCProfileMgr)
        {
            m_pCProfileMgr = pCProfileMgr;
        }

        public override bool IsError() { return native_IsError(); }

        public override string ErrorMessage() { return native_ErrorMessage(); }
    }
}
