/*
 * Wraps a native top-stories object as an observable managed object and offers its headlines as a
 * new list. Copying is blocked, and disposal calls Delete explicitly or ReleaseNative from the
 * finalizer, with base disposal after either.
 */
using System.Collections.Generic;

#pragma warning disable 1591

namespace obveRa
{
    public partial class CTopStoriesME : CObservableME
    {
        bool m_bOwnerShipTransferred = false;
        unsafe daldatra.CTopStories *m_pCTopStories = null;

		//-------------------------
        unsafe private CTopStoriesME(CTopStoriesME a) : base(null) { }

		//functions
        public List<CHeadLineME> GetHeadLines()
        {
            // Fills a fresh list through the list-taking GetHeadLines overload, so each call
            // returns a separate list the caller can change.
            List<CHeadLineME> vect = new List<CHeadLineME>();
            GetHeadLines(vect);
            return vect;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private CTopStoriesME op_Assign(CTopStoriesME a) { return this; }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override unsafe void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bDisposing)
        {
            // base.Dispose sits in finally on both paths, so it runs even when Delete or
            // ReleaseNative throws.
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
