#pragma warning disable 1591

namespace obveRa {
using HeadLineNative;
using System;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;

public unsafe partial class CTickerSymbolLookupME : CObservableME
{
        /// <summary>
        /// Marks whether the native lookup has been handed to another owner.
        /// </summary>
        private bool m_bOwnerShipTransferred;
        private CTickerSymbolLookup* m_pCTickerSymbolLookup;

        private CTickerSymbolLookupME(CTickerSymbolLookupME other)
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

        //--------------------
        private CTickerSymbolLookupME Assign(CTickerSymbolLookupME other)
        {
            return this;
        }



		/// <summary>
		/// Base disposal always runs after native cleanup, even when that cleanup throws.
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
                        try {
                                finalized_clean_up();
                        }
                        finally {
                                base.Dispose(false);
                        }
                }
        }
        #endregion //auto-generated




        public unsafe partial class CCompanyRecordME : IDisposable
        {
                private CTickerSymbolLookup.ICompanyRecord* m_pCompanyRecord;

                private void native_clean_up()
                {
                        INativeMethods.delete(m_pCompanyRecord, 0);
                        m_pCompanyRecord = null;
                }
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
		/// There is no try/finally here because there is no base to dispose.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
                protected virtual void Dispose ([MarshalAsAttribute(UnmanagedType.U1)] bool disposing)
                {
                        if (disposing) {
                                clean_up();
                        }
                        else
                        {
                                finalized_clean_up();
                        }
                }

                /// <summary>
                /// Finalization is suppressed only after the native cleanup has finished, so if
                /// cleanup throws, the finalizer still gets a chance to run.
                /// </summary>
                public void Dispose()
                {
                        Dispose(true);
                        GC.SuppressFinalize(this);
                }
        }


}
}
#pragma warning restore 1591

namespace obveRa
{
    public unsafe partial class CTickerSymbolLookupME
    {
        public CTickerSymbolLookupME(HeadLineNative.CTickerSymbolLookup* pCTickerSymbolLookup, bool bOwnerShipTransferred)
            : base((HeadLineNative.CObservable*)pCTickerSymbolLookup)
        {
            m_pCTickerSymbolLookup = pCTickerSymbolLookup;
            m_bOwnerShipTransferred = bOwnerShipTransferred;
        }

        private void native_clean_up()
        {
            native_release(m_bOwnerShipTransferred);
            m_pCTickerSymbolLookup = null;
        }

        public override bool IsError() { return native_IsError(); }

        public override string ErrorMessage() { return native_ErrorMessage(); }
    }
}
