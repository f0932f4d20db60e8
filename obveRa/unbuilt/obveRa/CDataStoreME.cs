/*
 * Exposes a native data store as an observable managed object. Each public method passes the held
 * m_pCDataStore pointer to the matching daldatra function and returns its result, with bool
 * results marshalled as one byte. Open, Close, Flush, SetLength and the seeks are separate native
 * calls on the same pointer, so open state and position live in native code, not in this class. A
 * private constructor and assignment method block copying. Dispose has two paths: Delete when
 * disposed explicitly, ReleaseNative from the finalizer, with base disposal after either.
 */
namespace obveRa
{
    public partial class CDataStoreME : CObservableME
    {
        bool m_bOwnerShipTransferred = false;
        /// <summary>
        /// Starts null; every wrapper method below passes it to native code as is, with no null
        /// check of its own.
        /// </summary>
        unsafe daldatra.CDataStore* m_pCDataStore = null;

		//-------------------------
        unsafe private CDataStoreME(CDataStoreME r) : base(null) { }
        /// <summary>
        /// U1 marshals the bool as a single byte. nStorageID and bGetLocalCopy go to the native
        /// Open unchanged, and its bool result comes straight back.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool Open(uint nStorageID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bGetLocalCopy) { return daldatra.CDataStore_Open(m_pCDataStore, nStorageID, bGetLocalCopy); }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool Close() { return daldatra.CDataStore_Close(m_pCDataStore); }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool Flush() { return daldatra.CDataStore_Flush(m_pCDataStore); }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SetLength(uint nLength) { return daldatra.CDataStore_SetLength(m_pCDataStore, nLength); }
        /// <summary>
        /// SeekFromBegin and SeekFromEnd take an unsigned distance, while SeekFromCurrent takes a
        /// signed one, so only the relative seek accepts a negative value such as -16.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SeekFromBegin(uint nLength) { return daldatra.CDataStore_SeekFromBegin(m_pCDataStore, nLength); }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SeekFromEnd(uint nLength) { return daldatra.CDataStore_SeekFromEnd(m_pCDataStore, nLength); }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SeekFromCurrent(int nOff) { return daldatra.CDataStore_SeekFromCurrent(m_pCDataStore, nOff); }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SeekToBegin() { return daldatra.CDataStore_SeekToBegin(m_pCDataStore); }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool SeekToEnd() { return daldatra.CDataStore_SeekToEnd(m_pCDataStore); }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsBusy() { return daldatra.CDataStore_IsBusy(m_pCDataStore); }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsAccessible() { return daldatra.CDataStore_IsAccessible(m_pCDataStore); }
        /// <summary>
        /// Returns a signed int, unlike the unsigned lengths passed to SetLength and the seeks, so
        /// mixing the two needs an explicit conversion.
        /// </summary>
        public unsafe int GetDataStorageMaxLimit() { return daldatra.CDataStore_GetDataStorageMaxLimit(m_pCDataStore); }

		//-------------------------
        [System.Runtime.CompilerServices.SpecialName]
        private CDataStoreME op_Assign(CDataStoreME r) { return this; }

		//-------------------------
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override unsafe void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bDisposing)
        {
            // Explicit disposal calls Delete, and finalization calls ReleaseNative instead.
            // base.Dispose is in finally on both paths, so it runs even when the native call
            // throws.
            if (bDisposing)
            {
                try
                {
                    Delete();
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
                    ReleaseNative();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    };
}
