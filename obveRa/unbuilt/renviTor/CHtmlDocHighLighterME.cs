/*
 * Wraps a native HTML highlighter object, and every member passes the stored pointer to a
 * MethodTableFixups call. Case sensitivity, bold and an RGB highlight colour are set and read
 * through the pointer. HighLight runs the native step and reports whether it succeeded. Filter
 * terms and the original and highlighted documents come back as UTF-8 and are converted to managed
 * strings by CEncodingHelper.UTF8ToString. Disposal splits into native_dispose and
 * native_finalize.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;
using Microsoft.VisualC;
using bellero;

namespace renviTor
{
    public partial class CHtmlDocHighLighterME : IDisposable
    {
        private unsafe CHtmlDocHighLighter* m_pCHtmlDocHighLighter;

        [SpecialName]
        public unsafe CHtmlDocHighLighterME op_Assign(CHtmlDocHighLighterME r)
        {
            // Copies r's native state into this object's native instance; each wrapper keeps its
            // own pointer, and a null r throws NullReferenceException.
            MethodTableFixups.CHtmlDocHighLighter_Assign(this.m_pCHtmlDocHighLighter,
                r.m_pCHtmlDocHighLighter);
            return this;
        }

        /// <summary>
        /// Read-only here: the terms can't be changed through this wrapper.
        /// </summary>
        public unsafe string FilterTerms
        {
            get
            {
                return CEncodingHelper.UTF8ToString(MethodTableFixups.CHtmlDocHighLighter_FilterTerms(this.m_pCHtmlDocHighLighter));
            }
        }

        public unsafe bool CaseSensitive
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // The getter and setter call same-named native functions that differ only in
                // whether a value is passed.
                return MethodTableFixups.CHtmlDocHighLighter_CaseSensitive(this.m_pCHtmlDocHighLighter);
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                MethodTableFixups.CHtmlDocHighLighter_CaseSensitive(this.m_pCHtmlDocHighLighter, value);
            }
        }

        public unsafe bool Bold
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return MethodTableFixups.CHtmlDocHighLighter_Bold(this.m_pCHtmlDocHighLighter);
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                MethodTableFixups.CHtmlDocHighLighter_Bold(this.m_pCHtmlDocHighLighter, value);
            }
        }

        /// <summary>
        /// The colour is set as three byte components from 0 to 255 and read back one channel at a
        /// time, so pure red is (255, 0, 0).
        /// </summary>
        public unsafe void HighLightColor(byte R, byte G, byte B)
        {
            MethodTableFixups.CHtmlDocHighLighter_HighLightColor(this.m_pCHtmlDocHighLighter, R, G, B);
        }

        public unsafe byte HighLightColorRed()
        {
            return MethodTableFixups.CHtmlDocHighLighter_HighLightColorRed(this.m_pCHtmlDocHighLighter);
        }

        public unsafe byte HighLightColorGreen()
        {
            return MethodTableFixups.CHtmlDocHighLighter_HighLightColorGreen(this.m_pCHtmlDocHighLighter);
        }

        public unsafe byte HighLightColorBlue()
        {
            return MethodTableFixups.CHtmlDocHighLighter_HighLightColorBlue(this.m_pCHtmlDocHighLighter);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool HighLight()
        {
            // The native success flag is marshalled as a one-byte bool.
            return MethodTableFixups.CHtmlDocHighLighter_HighLight(this.m_pCHtmlDocHighLighter);
        }

        public unsafe string GetHighLightedDoc()
        {
            return CEncodingHelper.UTF8ToString(MethodTableFixups.CHtmlDocHighLighter_GetHighLightedDoc(this.m_pCHtmlDocHighLighter));
        }

        public unsafe string GetOriginalDoc()
        {
            return CEncodingHelper.UTF8ToString(MethodTableFixups.CHtmlDocHighLighter_GetOriginalDoc(this.m_pCHtmlDocHighLighter));
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Disposing selects native_dispose, and the finalizer path selects native_finalize.
            if (disposing)
            {
                this.native_dispose();
            }
            else
            {
                this.native_finalize();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            // Stops the finalizer from running native_finalize after native_dispose has already
            // run.
            GC.SuppressFinalize(this);
        }
    }
}
