/*
 * Wraps a native log-writer object as an observable managed object with copying blocked. Explicit
 * disposal calls Delete, finalization calls ReleaseNative, and either way base disposal follows in
 * a finally block.
 */
namespace obveRa
{
    //-----------------------------------------------------------
    public partial class CNLogWriterME : CObservableME
    {
        bool m_bOwnerShipTransferred = false;
        unsafe daldatra.CNLogWriter* m_pCNLogWriter = null;

		//----------------------------
        unsafe private CNLogWriterME(CNLogWriterME a) : base(null) { }
        /// <summary>
        /// Private assignment that returns this unchanged, so one wrapper's native pointer is never
        /// copied into another.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        private CNLogWriterME op_Assign(CNLogWriterME a) { return this; }

		//----------------------------
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override unsafe void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bDisposing)
        {
            // The finally blocks keep base disposal running even if Delete or ReleaseNative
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
