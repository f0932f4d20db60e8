/*
 * Wraps a native ticker-symbol lookup and the company records it yields. LookUp sends a name to
 * the native object, End reads whether it has finished, and InstantCompanyRecords wraps each
 * returned native record pointer in a CCompanyRecordME. Each record wrapper owns its native
 * record: Dispose, or failing that the finalizer, deletes it through INativeMethods.delete and
 * nulls the pointer. Ticker and CompanyName decode its UTF-8 fields. The lookup wrapper itself
 * releases according to its ownership flag and then runs the base Dispose.
 */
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
        /// Passed to native_release on cleanup; set once by the public constructor.
        /// </summary>
        private bool m_bOwnerShipTransferred;
        private CTickerSymbolLookup* m_pCTickerSymbolLookup;

        /// <summary>
        /// Copies nothing from other: the base gets a null pointer and m_pCTickerSymbolLookup stays
        /// null.
        /// </summary>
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



		[HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAsAttribute(UnmanagedType.U1)] bool disposing)
        {
                // true on an explicit Dispose call, false on the finalizer path; both run
                // native_clean_up.
                if (disposing) {
                        try {
                                clean_up();
                        }
                        finally {
                                // In finally so the base Dispose runs even if the native release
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




        public unsafe partial class CCompanyRecordME : IDisposable
        {
                /// <summary>
                /// Owned outright by this record wrapper; native_clean_up deletes it whichever
                /// Dispose path runs.
                /// </summary>
                private CTickerSymbolLookup.ICompanyRecord* m_pCompanyRecord;

                private void native_clean_up()
                {
                        INativeMethods.delete(m_pCompanyRecord, 0);
                        // Nulled so the wrapper holds no pointer to the deleted record.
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

		[HandleProcessCorruptedStateExceptions]
                protected virtual void Dispose ([MarshalAsAttribute(UnmanagedType.U1)] bool disposing)
                {
                        // There is no base class to hand on to, so both branches end with the
                        // native delete and nothing else.
                        if (disposing) {
                                clean_up();
                        }
                        else
                        {
                                finalized_clean_up();
                        }
                }

                public void Dispose()
                {
                        Dispose(true);
                        // Called after the delete, this keeps the finalizer from running
                        // Dispose(false) and deleting the same record a second time.
                        GC.SuppressFinalize(this);
                }
        }


}
}
#pragma warning restore 1591

namespace obveRa
{
    using System.Collections.Generic;
    using HeadLineNative;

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
            // Cleared after release so the wrapper keeps no pointer to the released lookup.
            m_pCTickerSymbolLookup = null;
        }

        public override bool IsError() { return native_IsError(); }

        public override string ErrorMessage() { return native_ErrorMessage(); }

        /// <summary>Starts a lookup of a partial or complete company name; false when it can't be sent.</summary>
        public bool LookUp(string name) { return INativeMethods.LookUp(m_pCTickerSymbolLookup, name); }

        /// <summary>True once the last lookup's records are all in (or it failed).</summary>
        public bool End { get { return INativeMethods.IsEnd(m_pCTickerSymbolLookup); } }

        /// <summary>The records that came in since the last call; the caller owns them.</summary>
        public List<CCompanyRecordME> InstantCompanyRecords()
        {
            List<CCompanyRecordME> records = new List<CCompanyRecordME>();
            // One wrapper per native pointer, and each takes ownership, so the caller should
            // Dispose each record or leave its deletion to the finalizer.
            foreach (CTickerSymbolLookup.ICompanyRecord* r in INativeMethods.InstantCompanyRecords(m_pCTickerSymbolLookup))
                records.Add(new CCompanyRecordME(r));
            return records;
        }

        public unsafe partial class CCompanyRecordME
        {
            /// <summary>
            /// Internal, so records are built only inside this assembly, from pointers the lookup
            /// hands back.
            /// </summary>
            internal CCompanyRecordME(CTickerSymbolLookup.ICompanyRecord* pCompanyRecord) { m_pCompanyRecord = pCompanyRecord; }

            /// <summary>
            /// Runs Dispose(false), which deletes the native record when Dispose() was never
            /// called.
            /// </summary>
            ~CCompanyRecordME() { Dispose(false); }

            /// <summary>
            /// Both accessors decode UTF-8 from the native record on every call, so they need the
            /// record not yet disposed.
            /// </summary>
            public string Ticker() { return CEncodingHelper.UTF8ToString(INativeMethods.Ticker(m_pCompanyRecord)); }

            public string CompanyName() { return CEncodingHelper.UTF8ToString(INativeMethods.CompanyName(m_pCompanyRecord)); }
        }
    }
}
