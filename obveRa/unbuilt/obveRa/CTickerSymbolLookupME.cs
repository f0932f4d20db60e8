/*
 * Wraps a native ticker-symbol lookup as an observable managed object with copying blocked.
 * Disposal has two paths: Delete when disposed explicitly, ReleaseNative from the finalizer, then
 * base disposal. The nested CCompanyRecordME wraps one native company record as a plain
 * IDisposable whose native object keeps a GCHandle back to the wrapper.
 */
#pragma warning disable 1591

namespace obveRa
{
    public partial class CTickerSymbolLookupME : CObservableME
    {
        bool m_bOwnerShipTransferred = false;
        unsafe daldatra.CTickerSymbolLookup *m_pCTickerSymbolLookup = null;
        unsafe private CTickerSymbolLookupME(CTickerSymbolLookupME a) : base(null) { }

        [System.Runtime.CompilerServices.SpecialName]
        private CTickerSymbolLookupME op_Assign(CTickerSymbolLookupME a) { return this; }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override unsafe void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bDisposing)
        {
            // base.Dispose in finally runs even if Delete or ReleaseNative throws.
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

        public class CCompanyRecordME : System.IDisposable
        {
            /// <summary>
            /// Both disposal paths read the GCHandle from this native record, but only explicit
            /// disposal deletes the record.
            /// </summary>
            unsafe daldatra.CTickerSymbolLookup.ICompanyRecord* m_pCompanyRecord;

            [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected virtual unsafe void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bDisposing)
            {
                if (bDisposing)
                {
                    // Explicit dispose frees the GCHandle as the finalizer path does, then deletes
                    // the native record itself.
                    System.IntPtr self = (System.IntPtr)daldatra.CTickerSymbolLookup_ICompanyRecord_GetUseSelf(m_pCompanyRecord);
                    daldatra.CTickerSymbolLookup_ICompanyRecord_SetUseSelf(m_pCompanyRecord, null);
                    ((System.Runtime.InteropServices.GCHandle)self).Free();
                    daldatra.CTickerSymbolLookup_ICompanyRecord_Delete(m_pCompanyRecord);
                }
                else
                {
                    // The finalizer path frees only the GCHandle and leaves the native record
                    // undeleted. The slot is cleared first so native code stops referring to the
                    // handle.
                    System.IntPtr ptr = (System.IntPtr)daldatra.CTickerSymbolLookup_ICompanyRecord_GetUseSelf(m_pCompanyRecord);
                    daldatra.CTickerSymbolLookup_ICompanyRecord_SetUseSelf(m_pCompanyRecord, null);
                    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)ptr;
                    handle.Free();
                }
            }

            /// <summary>
            /// SuppressFinalize after Dispose(true) keeps the finalizer from freeing the already
            /// freed handle a second time.
            /// </summary>
            public void Dispose()
            {
                Dispose(true);
                System.GC.SuppressFinalize(this);
            }

            ~CCompanyRecordME()
            {
                Dispose(false);
            }
        };
    };
}
