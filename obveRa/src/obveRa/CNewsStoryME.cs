/*
 * Wraps a native news story. Callers set the story with ResourceID(string) and the format with
 * StyleSheet(string), and can switch the chain display with ShowChain(bool). They then call
 * GetStoryText and read the text with StoryText, while IsBegin and IsEnd return native flags.
 * Every member forwards m_pCNewsStory to a CNewsStory native call, and CEncodingHelper decodes
 * string results from UTF-8. Disposal releases according to the ownership flag given at
 * construction and then runs the base Dispose.
 */
#pragma warning disable 1591

namespace obveRa
{
using HeadLineNative;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;

public unsafe partial class CNewsStoryME : CObservableME
{
        /// <summary>
        /// Passed to native_release on cleanup; set once by the public constructor.
        /// </summary>
        private bool m_bOwnerShipTransferred;
        private CNewsStory* m_pCNewsStory;

        /// <summary>
        /// Copies nothing from r: the base gets a null pointer and m_pCNewsStory stays null.
        /// </summary>
        private CNewsStoryME(CNewsStoryME r)
                : base((CObservable*)null)
        {
        }

        /// <summary>
        /// Private and parameterless, so a wrapper is only built from outside with a native
        /// pointer.
        /// </summary>
        private CNewsStoryME()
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

        /// <summary>
        /// The no-argument ResourceID and StyleSheet read the current values back, while the string
        /// overloads in the second part of the class set them; each pair works like a property
        /// split into two methods.
        /// </summary>
        public string ResourceID()
        {
                return CEncodingHelper.UTF8ToString( CNewsStory.native_ResourceID(m_pCNewsStory) );
        }

        public string StyleSheet()
        {
                return CEncodingHelper.UTF8ToString( CNewsStory.native_StyleSheet(m_pCNewsStory) );
        }

        /// <summary>
        /// Getter of a ShowChain pair; the bool overload below writes the same native setting.
        /// </summary>
        [return : MarshalAsAttribute(UnmanagedType.U1)]
        public bool ShowChain()
        {
                bool bRet = CNewsStory.native_ShowChain(m_pCNewsStory);
                return bRet;
        }

        public void ShowChain([MarshalAsAttribute(UnmanagedType.U1)] bool bShowChain)
        {
                CNewsStory.native_ShowChain(m_pCNewsStory, bShowChain);
        }

        [return : MarshalAsAttribute(UnmanagedType.U1)]
        public bool IsBegin()
        {
                bool bRet = CNewsStory.native_IsBegin(m_pCNewsStory);
                return bRet;
        }

        [return : MarshalAsAttribute(UnmanagedType.U1)]
        public bool IsEnd()
        {
                bool bRet = CNewsStory.native_IsEnd(m_pCNewsStory);
                return bRet;
        }

        /// <summary>
        /// Returns only the native call's bool; the text itself is read separately through
        /// StoryText, which returns whatever the native object holds at that time.
        /// </summary>
        [return : MarshalAsAttribute(UnmanagedType.U1)]
        public bool GetStoryText()
        {
                bool bRet = CNewsStory.native_GetStoryText(m_pCNewsStory);
                return bRet;
        }

        /// <summary>
        /// Decoded from UTF-8 on every call, so each read makes a new string.
        /// </summary>
        public string StoryText()
        {
                return CEncodingHelper.UTF8ToString( CNewsStory.native_StoryText(m_pCNewsStory) );
        }

        //--------------------
        private CNewsStoryME Assign(CNewsStoryME other)
        {
            return this;
        }



		[HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAsAttribute(UnmanagedType.U1)] bool disposing)
        {
                // true on an explicit Dispose call, false on the finalizer path; both run
                // native_clean_up.
                if (disposing) {
                        try {
                                clean_up();
                        }
                        finally {
                                // In finally so the base Dispose runs even if the native release
                                // throws.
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
    public unsafe partial class CNewsStoryME
    {
        public CNewsStoryME(HeadLineNative.CNewsStory* pCNewsStory, bool bOwnerShipTransferred)
            : base((HeadLineNative.CObservable*)pCNewsStory)
        {
            m_pCNewsStory = pCNewsStory;
            m_bOwnerShipTransferred = bOwnerShipTransferred;
        }

        private void native_clean_up()
        {
            native_release(m_bOwnerShipTransferred);
            // Nulled after release so the wrapper keeps no pointer to the released story.
            m_pCNewsStory = null;
        }

        /// <summary>Sets the story to read next (setter overloads of ResourceID and StyleSheet).</summary>
        public void ResourceID(string rid) { HeadLineNative.CNewsStory.native_ResourceID(m_pCNewsStory, rid); }

        /// <summary>PLAIN, HTML or XMLNEWS.</summary>
        public void StyleSheet(string format) { HeadLineNative.CNewsStory.native_StyleSheet(m_pCNewsStory, format); }

        public override bool IsError() { return native_IsError(); }

        public override string ErrorMessage() { return native_ErrorMessage(); }
    }
}
