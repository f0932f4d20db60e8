/*
 * Wraps the native profile manager as an observable managed object. Each member makes one daldatra
 * call on m_pCProfileMgr to report profile slot usage, read or set the streaming delay and its
 * static bounds, or call Retrieve. Copying is blocked, and disposal only runs base disposal on
 * either path.
 */
#pragma warning disable 1591

namespace obveRa
{
    /// <summary>
    /// Not partial, so every member of this class is in this file.
    /// </summary>
    public class CProfileMgrME : CObservableME
    {
        unsafe daldatra.CProfileMgr *m_pCProfileMgr = null;
        unsafe private CProfileMgrME(CProfileMgrME r) : base(null) {}
        unsafe private CProfileMgrME() : base(null) {}
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool IsProfileSlotAvailable() { return daldatra.CProfileMgr_IsProfileSlotAvailable(m_pCProfileMgr); }
        public unsafe bool IsAllProfileSlotsCleared
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get { return daldatra.CProfileMgr_IsAllProfileSlotsCleared(m_pCProfileMgr); }
        }
        public unsafe uint ProfileSlotsAllowed
        {
            get { return daldatra.CProfileMgr_ProfileSlotsAllowed(m_pCProfileMgr); }
        }
        public unsafe uint ProfileSlotsInUse
        {
            get { return daldatra.CProfileMgr_ProfileSlotsInUse(m_pCProfileMgr); }
        }
        /// <summary>
        /// Static, so the bounds come from native code without a manager instance and can be read
        /// before one exists.
        /// </summary>
        public static uint StreamingDelayParameterMin
        {
            get { return daldatra.CProfileMgr_StreamingDelayParameterMin(); }
        }

        public static uint StreamingDelayParameterMax
        {
            get { return daldatra.CProfileMgr_StreamingDelayParameterMax(); }
        }
        /// <summary>
        /// The setter passes the value on unchanged; this class makes no comparison against
        /// StreamingDelayParameterMin or StreamingDelayParameterMax.
        /// </summary>
        public unsafe uint StreamingDelayParameter
        {
            get { return daldatra.CProfileMgr_StreamingDelayParameter(m_pCProfileMgr); }
            set { daldatra.CProfileMgr_StreamingDelayParameter(m_pCProfileMgr, value); }
        }

        /// <summary>
        /// Returns the native call's bool result directly.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public unsafe bool Retrieve() { return daldatra.CProfileMgr_Retrieve(m_pCProfileMgr); }

        [System.Runtime.CompilerServices.SpecialName]
        private CProfileMgrME op_Assign(CProfileMgrME a) { return this; }

        /// <summary>
        /// Neither path deletes or releases a native object here; base disposal is the only work
        /// done.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override unsafe void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bDisposing)
        {
            if (bDisposing)
            {
                try
                {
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
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
    //--------------------------------------------------------------------
}
