/*
 * Wraps a native resource-retrieval object as an observable, keeping a typed pointer beside the
 * one given to the base. Both explicit disposal and finalization route through native_clean_up,
 * which passes the ownership flag to native_release and then nulls the pointer, before base
 * disposal runs.
 */
#pragma warning disable 1591

namespace obveRa {
using HeadLineNative;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;

public unsafe partial class CResourceRetrievalME : CObservableME
{
        /// <summary>
        /// Marks whether the native retrieval object has been handed to another owner.
        /// </summary>
        private bool m_bOwnerShipTransferred;
        /// <summary>
        /// Set only by the public constructor and cleared by native_clean_up.
        /// </summary>
        private CResourceRetrieval* m_pCResourceRetrieval;

        /// <summary>
        /// Gives the base a null observable and copies nothing from other.
        /// </summary>
        private CResourceRetrievalME(CResourceRetrievalME other)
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
        private CResourceRetrievalME Assign(CResourceRetrievalME other)
        {
            return this;
        }



		/// <summary>
		/// Base disposal always runs through finally after native cleanup, even if that cleanup
		/// throws.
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
                                // The finalizer path runs the same native release as explicit
                                // disposal, with the same flag.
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
    public unsafe partial class CResourceRetrievalME
    {
        /// <summary>
        /// No null check is made; the flag given here is the one native_release later receives.
        /// </summary>
        public CResourceRetrievalME(HeadLineNative.CResourceRetrieval* pCResourceRetrieval, bool bOwnerShipTransferred)
            : base((HeadLineNative.CObservable*)pCResourceRetrieval)
        {
            m_pCResourceRetrieval = pCResourceRetrieval;
            m_bOwnerShipTransferred = bOwnerShipTransferred;
        }

        private void native_clean_up()
        {
            native_release(m_bOwnerShipTransferred);
            // Nulled after the release, so the typed pointer no longer refers to the released
            // object.
            m_pCResourceRetrieval = null;
        }

        public override bool IsError() { return native_IsError(); }

        public override string ErrorMessage() { return native_ErrorMessage(); }
    }
}
