/*
 * Wraps a native private-resource object as an observable managed object whose copy constructor
 * and assignment are private. Explicit disposal calls Delete, finalization calls ReleaseNative,
 * and base disposal then runs in a finally block.
 */
#pragma warning disable 1591

namespace obveRa
{
    public partial class CPrivateResourceME : CObservableME
    {
        bool m_bOwnerShipTransferred = false;
        unsafe daldatra.CPrivateResource *m_pCPrivateResource = null;

		//---------------------------------------
        unsafe private CPrivateResourceME(CPrivateResourceME a) : base(null) { }
        /// <summary>
        /// Returns this without copying, so assignment between wrappers never shares a native
        /// pointer.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        private CPrivateResourceME op_Assign(CPrivateResourceME a) { return this; }

		//---------------------------------------
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override unsafe void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bDisposing)
        {
            // On both paths the finally block guarantees base disposal even when the native
            // teardown call throws.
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
