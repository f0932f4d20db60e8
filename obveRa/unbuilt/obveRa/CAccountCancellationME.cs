/*
 * Wraps a native account-cancellation object, held by pointer, as an observable managed object and
 * blocks copying of the wrapper. Disposal has two paths: explicit disposal calls Delete,
 * finalization calls ReleaseNative, and each then runs base disposal in a finally block.
 */
namespace obveRa
{
    public partial class CAccountCancellationME : CObservableME
    {
        bool m_bOwnerShipTransferred = false;
        unsafe daldatra.CAccountCancellation* m_pCAccountCancellation = null;

		//--------------------------------------------------
        unsafe private CAccountCancellationME(CAccountCancellationME a) : base(null) { }
        [System.Runtime.CompilerServices.SpecialName]
        private CAccountCancellationME op_Assign(CAccountCancellationME a) { return this; }

        /// <summary>
        /// base.Dispose sits in finally on both paths, so base disposal still runs if Delete or
        /// ReleaseNative throws.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override unsafe void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bDisposing)
        {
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
