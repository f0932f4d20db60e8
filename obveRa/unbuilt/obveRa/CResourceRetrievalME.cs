/*
 * Wraps a native resource-retrieval object as an observable managed object with a private copy
 * constructor and assignment. Explicit disposal calls Delete, finalization calls ReleaseNative,
 * and base disposal follows either one in a finally block.
 */
namespace obveRa
{
    //---------------------------------------------------------------------------
    // This class is used to retrieve private resources.
	//---------------------------------------------------------------------------
    public partial class CResourceRetrievalME : CObservableME
    {
        bool m_bOwnerShipTransferred = false;
        unsafe daldatra.CResourceRetrieval *m_pCResourceRetrieval = null;

		//----------------------
        unsafe private CResourceRetrievalME(CResourceRetrievalME a) : base(null) {}
        /// <summary>
        /// Assignment is private and returns this without copying, so the native pointer is never
        /// shared through it.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        private CResourceRetrievalME op_Assign(CResourceRetrievalME a) { return this;}

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override unsafe void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bDisposing)
        {
            // Because base.Dispose sits in finally, it still runs if Delete or ReleaseNative
            // throws on either path.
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
