/*
 * Wraps a native news story as an observable managed object. Its methods pass the held
 * m_pCNewsStory pointer to daldatra and convert UTF-8 text results to strings. ShowChain is a pair
 * of overloaded methods rather than a property. Only code inside the class can build instances.
 * Disposal runs Delete when explicit or ReleaseNative from the finalizer, with base disposal after
 * either.
 */
#pragma warning disable 1591

namespace obveRa
{
    public partial class CNewsStoryME : CObservableME
    {
        bool m_bOwnerShipTransferred = false;
        unsafe daldatra.CNewsStory* m_pCNewsStory = null;
        unsafe private CNewsStoryME(CNewsStoryME r) : base(null) { }
        unsafe private CNewsStoryME() : base(null) { }

        unsafe public string ResourceID() { return CEncodingHelper.UTF8ToString(daldatra.CNewsStory_ResourceID(m_pCNewsStory)); }
        unsafe public string StyleSheet() { return CEncodingHelper.UTF8ToString(daldatra.CNewsStory_StyleSheet(m_pCNewsStory)); }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        unsafe public bool ShowChain() { return daldatra.CNewsStory_GetShowChain(m_pCNewsStory); }
        unsafe public void ShowChain([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bShowChain) { daldatra.CNewsStory_SetShowChain(m_pCNewsStory, bShowChain); }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        unsafe public bool IsBegin() { return daldatra.CNewsStory_IsBegin(m_pCNewsStory); }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        unsafe public bool IsEnd() { return daldatra.CNewsStory_IsEnd(m_pCNewsStory); }
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        unsafe public bool GetStoryText() { return daldatra.CNewsStory_GetStoryText(m_pCNewsStory); }
        unsafe public string StoryText() { return CEncodingHelper.UTF8ToString(daldatra.CNewsStory_StoryText(m_pCNewsStory)); }

        [System.Runtime.CompilerServices.SpecialName]
        private CNewsStoryME op_Assign(CNewsStoryME a) { return this; }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override unsafe void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bDisposing)
        {
            // base.Dispose in finally runs whether or not Delete or ReleaseNative throws.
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
    }
}
