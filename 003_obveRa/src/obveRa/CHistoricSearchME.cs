#pragma warning disable 1591

namespace obveRa
{
using HeadLineNative;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;

public unsafe partial class CHistoricSearchME : CObservableME
{
        /// <summary>
        /// Marks whether the native object has been handed to another owner; this file never reads
        /// or sets it.
        /// </summary>
        private bool m_bOwnerShipTransferred;
        private CHistoricSearch* m_pCHistoricSearch;

        private CHistoricSearchME(CHistoricSearchME r)
                : base((CObservable*)null)
        {
        }

        /// <summary>
        /// The base is given a null observable pointer, so no native object is wrapped until the
        /// pointer field is set elsewhere.
        /// </summary>
        private CHistoricSearchME()
                : base((CObservable*)null)
        {
        }



        #region auto-generated

        //--------------------
        private CHistoricSearchME Assign(CHistoricSearchME r)
        {
            return this;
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
		/// The attribute lets a corrupted-state exception from native code be caught here, so the
		/// finally block can still run base disposal.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAsAttribute(UnmanagedType.U1)] bool disposing)
        {
                // Explicit disposal and finalization reach the same native cleanup, but in both
                // paths the base is always disposed afterwards, even if that cleanup throws.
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
}
}
#pragma warning restore 1591

namespace obveRa
{
    public unsafe partial class CHistoricSearchME
    {
        public CHistoricSearchME(HeadLineNative.CHistoricSearch* pCHistoricSearch, bool bOwnerShipTransferred)
            : base((HeadLineNative.CObservable*)pCHistoricSearch)
        {
            m_pCHistoricSearch = pCHistoricSearch;
            m_bOwnerShipTransferred = bOwnerShipTransferred;
        }

        private void native_clean_up()
        {
            native_release(m_bOwnerShipTransferred);
            m_pCHistoricSearch = null;
        }

        public override bool IsError() { return native_IsError(); }

        public override string ErrorMessage() { return native_ErrorMessage(); }
    }
}
