/*
 * Wraps a native highlighter built from an HTML document and filter terms. Each property and
 * method forwards m_pCHtmlDocHighLighter to Module1, and returned text is converted from UTF-8
 * through CEncodingHelper. The highlight color is set as three bytes at once and read back one
 * channel at a time. Dispose and the finalizer both reach native_cleanup, which deletes the native
 * object and nulls the pointer.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;


namespace renviTor
{
    public partial class CHtmlDocHighLighterME : IDisposable
    {
        /// <summary>
        /// Native highlighter, created in the constructor and deleted in native_cleanup.
        /// </summary>
        unsafe amctools.CHtmlDocHighLighter* m_pCHtmlDocHighLighter;

        ~CHtmlDocHighLighterME()
        {
            Dispose(false);

        }

        void OnDispose()
        {
            native_cleanup();
        }

        /// <summary>
        /// Hands this object's pointer and r's pointer to Module1.op_Assign, this one first, and
        /// returns this. Each wrapper keeps its own pointer and releases it separately.
        /// </summary>
        public CHtmlDocHighLighterME op_Assign(CHtmlDocHighLighterME r)
        {
            unsafe
            {
                Module1.op_Assign(m_pCHtmlDocHighLighter, r.m_pCHtmlDocHighLighter);
                return this;
            }


        }

        /// <summary>
        /// Read-only here; the terms come from the constructor.
        /// </summary>
        public string FilterTerms
        {
            get
            {
                unsafe
                {
                    return CEncodingHelper.UTF8ToString(Module1.FilterTerms(m_pCHtmlDocHighLighter));
                }

            }
        }

        public bool CaseSensitive
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                unsafe
                {
                    return Module1.CaseSensitive(m_pCHtmlDocHighLighter);
                }

            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                unsafe
                {
                    Module1.CaseSensitive(m_pCHtmlDocHighLighter, value);
                }

            }
        }

        public bool Bold
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                unsafe
                {
                    return Module1.Bold(m_pCHtmlDocHighLighter);
                }

            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                unsafe
                {
                    Module1.Bold(m_pCHtmlDocHighLighter, value);
                }

            }
        }

        /// <summary>
        /// Sets all three channels in one call, which HighLightColorRed, HighLightColorGreen and
        /// HighLightColorBlue then read back one at a time.
        /// </summary>
        public void HighLightColor(byte R, byte G, byte B)
        {
            unsafe
            {
                Module1.HighLightColor(m_pCHtmlDocHighLighter, R, G, B);
            }

        }

        public byte HighLightColorRed()
        {
            unsafe
            {
                return Module1.HighLightColorRed(m_pCHtmlDocHighLighter);
            }

        }

        public byte HighLightColorGreen()
        {
            unsafe
            {
                return Module1.HighLightColorGreen(m_pCHtmlDocHighLighter);
            }

        }

        public byte HighLightColorBlue()
        {
            unsafe
            {
                return Module1.HighLightColorBlue(m_pCHtmlDocHighLighter);
            }

        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool HighLight()
        {
            unsafe
            {
                return Module1.HighLight(m_pCHtmlDocHighLighter);
            }

        }

        public string GetHighLightedDoc()
        {
            unsafe
            {
                // The native result is UTF-8 and is converted into a managed string.
                return CEncodingHelper.UTF8ToString(Module1.GetHighLightedDoc(m_pCHtmlDocHighLighter));
            }

        }

        public string GetOriginalDoc()
        {
            unsafe
            {
                return CEncodingHelper.UTF8ToString(Module1.GetOriginalDoc(m_pCHtmlDocHighLighter));
            }

        }

        void OnFinalize()
        {
            native_cleanup();
        }

        /// <summary>
        /// Both branches call native_cleanup; disposing only picks whether it goes through
        /// OnDispose or OnFinalize.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                OnDispose();
            }
            else
            {
                OnFinalize();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Stops the finalizer from running cleanup again after an explicit Dispose.
            GC.SuppressFinalize(this);
        }
    }

}

namespace renviTor
{
    public partial class CHtmlDocHighLighterME
    {
        /// <summary>A highlighter of the filter terms (blank-separated) in an HTML document.</summary>
        public unsafe CHtmlDocHighLighterME(string strHtmlDoc, string strFilterTerms)
        {
            m_pCHtmlDocHighLighter = Module1.CHtmlDocHighLighter(strHtmlDoc, strFilterTerms);
        }

        unsafe void native_cleanup()
        {
            Module1.delete(m_pCHtmlDocHighLighter);
            // Nulled after the delete so the field no longer refers to the released object.
            m_pCHtmlDocHighLighter = null;
        }
    }
}
