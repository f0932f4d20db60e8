/*
 * Exposes a native data store to managed code. Each public method passes m_pCDataStore to the
 * matching CDataStore native call and returns its result unchanged. Open takes a storage ID and a
 * bGetLocalCopy flag, and the other calls cover closing, flushing, setting length, seeking, and
 * the busy, accessibility and size-limit queries. The wrapper keeps no position or length of its
 * own, so every answer reflects the native object's state at call time. Construction records the
 * pointer and an ownership flag; Dispose on either path releases by that flag, clears the pointer
 * and then always calls the base Dispose.
 */
#pragma warning disable 1591

namespace obveRa
{
using HeadLineNative;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;

public unsafe partial class CDataStoreME : CObservableME
{
        /// <summary>
        /// Passed to native_release when the wrapper is cleaned up; it is fixed by the public
        /// constructor and never changes.
        /// </summary>
        private bool m_bOwnerShipTransferred;
        private CDataStore* m_pCDataStore;

        /// <summary>
        /// Copies nothing from r: the base gets a null pointer and m_pCDataStore stays null.
        /// </summary>
        private CDataStoreME(CDataStoreME r)
                : base((CObservable*)null)
        {
        }



        #region auto-generated
        //--------------------
        private void clean_up()
        {
                native_clean_up();
        }

        private void finalized_clean_up()
        {
                native_clean_up();
        }

        /// <summary>
        /// U1 describes the bool return as a single byte for interop marshalling; it does not
        /// change the value managed callers see, and the same attribute recurs on each bool member
        /// here.
        /// </summary>
        [return : MarshalAsAttribute(UnmanagedType.U1)]
        public bool Open(uint nStorageID, [MarshalAsAttribute(UnmanagedType.U1)] bool bGetLocalCopy)
        {
                // The storage ID and flag go to the native call as given; the wrapper does no
                // range or state check first.
                bool bRet = CDataStore.native_Open(m_pCDataStore, nStorageID, bGetLocalCopy);
                return bRet;
        }

        [return : MarshalAsAttribute(UnmanagedType.U1)]
        public bool Close()
        {
                bool bRet = CDataStore.native_Close(m_pCDataStore);
                return bRet;
        }

        [return : MarshalAsAttribute(UnmanagedType.U1)]
        public bool Flush()
        {
                bool bRet = CDataStore.native_Flush(m_pCDataStore);
                return bRet;
        }

        [return : MarshalAsAttribute(UnmanagedType.U1)]
        public bool SetLength(uint nLength)
        {
                bool bRet = CDataStore.native_SetLength(m_pCDataStore, nLength);
                return bRet;
        }

        /// <summary>
        /// nLength is unsigned, so an offset counted from the start or from the end can never be
        /// negative here.
        /// </summary>
        [return : MarshalAsAttribute(UnmanagedType.U1)]
        public bool SeekFromBegin(uint nLength)
        {
                bool bRet = CDataStore.native_SeekFromBegin(m_pCDataStore, nLength);
                return bRet;
        }

        [return : MarshalAsAttribute(UnmanagedType.U1)]
        public bool SeekFromEnd(uint nLength)
        {
                bool bRet = CDataStore.native_SeekFromEnd(m_pCDataStore, nLength);
                return bRet;
        }

        [return : MarshalAsAttribute(UnmanagedType.U1)]
        public bool SeekFromCurrent(int nOff)
        {
                // nOff is signed, unlike the uint offsets of SeekFromBegin and SeekFromEnd, so a
                // value such as -16 reaches the native call as given.
                bool bRet = CDataStore.native_SeekFromCurrent(m_pCDataStore, nOff);
                return bRet;
        }

        [return : MarshalAsAttribute(UnmanagedType.U1)]
        public bool SeekToBegin()
        {
                bool bRet = CDataStore.native_SeekToBegin(m_pCDataStore);
                return bRet;
        }

        [return : MarshalAsAttribute(UnmanagedType.U1)]
        public bool SeekToEnd()
        {
                bool bRet = CDataStore.native_SeekToEnd(m_pCDataStore);
                return bRet;
        }

        [return : MarshalAsAttribute(UnmanagedType.U1)]
        public bool IsBusy()
        {
                bool bRet = CDataStore.native_IsBusy(m_pCDataStore);
                return bRet;
        }

        [return : MarshalAsAttribute(UnmanagedType.U1)]
        public bool IsAccessible()
        {
                bool bRet = CDataStore.native_IsAccessible(m_pCDataStore);
                return bRet;
        }

        /// <summary>
        /// Returns int while SetLength and the seek offsets take uint, so a limit above
        /// int.MaxValue cannot be reported through this method.
        /// </summary>
        public int GetDataStorageMaxLimit()
        {
                int nRet = CDataStore.native_GetDataStorageMaxLimit(m_pCDataStore);
                return nRet;
        }

        //--------------------
        private CDataStoreME Assign(CDataStoreME r)
        {
            return this;
        }



		/// <summary>
		/// The attribute lets this method handle corrupted-state exceptions such as access
		/// violations on .NET Framework; since there is no catch, such an exception still leaves
		/// the method, but only after the finally block has run.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAsAttribute(UnmanagedType.U1)] bool disposing)
        {
                // true on an explicit Dispose call, false on the finalizer path; both run the same
                // native_clean_up.
                if (disposing) {
                        try {
                                clean_up();
                        }
                        finally {
                                // In finally so the base Dispose runs even if releasing the native
                                // store throws.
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
}
#pragma warning restore 1591

namespace obveRa
{
    public unsafe partial class CDataStoreME
    {
        public CDataStoreME(HeadLineNative.CDataStore* pCDataStore, bool bOwnerShipTransferred)
            : base((HeadLineNative.CObservable*)pCDataStore)
        {
            // The base received the same pointer cast to CObservable*; this typed copy is what the
            // forwarding methods use.
            m_pCDataStore = pCDataStore;
            m_bOwnerShipTransferred = bOwnerShipTransferred;
        }

        private void native_clean_up()
        {
            native_release(m_bOwnerShipTransferred);
            // Nulled after release so the wrapper holds no pointer to a released store.
            m_pCDataStore = null;
        }

        public override bool IsError() { return native_IsError(); }

        public override string ErrorMessage() { return native_ErrorMessage(); }
    }
}
