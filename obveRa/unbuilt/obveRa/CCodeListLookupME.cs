/*
 * Wraps a native code-list lookup object as an observable managed object with copying blocked.
 * Explicit disposal calls Delete, finalization calls ReleaseNative, and either way base disposal
 * follows in a finally block.
 */
#pragma warning disable 1591

namespace obveRa
{
    public partial class CCodeListLookupME : CObservableME
    {
        bool m_bOwnerShipTransferred = false;
        unsafe daldatra.CCodeListLookup *m_pCCodeListLookup = null;

		//-------------------------
        unsafe private CCodeListLookupME(CCodeListLookupME a) : base(null) { }
        /// <summary>
        /// Private assignment method that returns this without copying anything, so no two wrappers
        /// share one native pointer through assignment.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        private CCodeListLookupME op_Assign(CCodeListLookupME a) { return this; }

		//-------------------------
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override unsafe void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bDisposing)
        {
            // The finally blocks make base disposal run even when Delete or ReleaseNative throws.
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
