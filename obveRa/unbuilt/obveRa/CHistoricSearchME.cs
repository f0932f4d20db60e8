/*
 * Wraps a native historic-search object as an observable managed object with copying blocked.
 * Explicit disposal calls Delete, finalization calls ReleaseNative, and base disposal follows in a
 * finally block on both paths.
 */
namespace obveRa
{
    public partial class CHistoricSearchME : CObservableME
	{
		private bool m_bOwnerShipTransferred = false;
        unsafe daldatra.CHistoricSearch *m_pCHistoricSearch = null;
    
		//-------------------------
        unsafe private CHistoricSearchME(CHistoricSearchME r) : base(null) {}
        /// <summary>
        /// Both constructors are private and pass null to the base, so instances can only be made
        /// by code inside the class.
        /// </summary>
        unsafe private CHistoricSearchME() : base(null) {}

		//-------------------------
        [System.Runtime.CompilerServices.SpecialName]
        private CHistoricSearchME op_Assign(CHistoricSearchME r)
		{
			return this;
		}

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
