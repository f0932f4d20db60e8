/*
 * Wraps a native code-list lookup for managed callers. The public constructor keeps the native
 * pointer and a flag saying whether this wrapper took ownership of it. LookUp forwards the
 * request, and TopicCodes turns the native topic code pointers into a managed list. Both the
 * explicit and the finalizer Dispose paths go through native_clean_up, which releases by that flag
 * and drops the pointer. The base Dispose then runs in a finally block, so the base class is torn
 * down even when cleanup throws.
 */
#pragma warning disable 1591

namespace obveRa {
using HeadLineNative;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;

public unsafe partial class CCodeListLookupME : CObservableME
{
        /// <summary>
        /// Handed unchanged to native_release on cleanup, so this flag, set once in the public
        /// constructor, decides how the base class lets the native object go.
        /// </summary>
        private bool m_bOwnerShipTransferred;
        private CCodeListLookup* m_pCCodeListLookup;

        /// <summary>
        /// Copies nothing from other: the base gets a null pointer and m_pCCodeListLookup stays
        /// null.
        /// </summary>
        private CCodeListLookupME(CCodeListLookupME other)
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

        //--------------------
        private CCodeListLookupME Assign(CCodeListLookupME other)
        {
            return this;
        }



		[HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAsAttribute(UnmanagedType.U1)] bool disposing)
        {
                // true comes from an explicit Dispose call and false from the finalizer; both
                // branches run the same native_clean_up.
                if (disposing) {
                        try {
                                clean_up();
                        }
                        finally {
                                // Placed in finally so the base Dispose runs even if the native
                                // release throws.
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
    public unsafe partial class CCodeListLookupME
    {
        public CCodeListLookupME(HeadLineNative.CCodeListLookup* pCCodeListLookup, bool bOwnerShipTransferred)
            : base((HeadLineNative.CObservable*)pCCodeListLookup)
        {
            m_pCCodeListLookup = pCCodeListLookup;
            m_bOwnerShipTransferred = bOwnerShipTransferred;
        }

        private void native_clean_up()
        {
            native_release(m_bOwnerShipTransferred);
            // Cleared after the release so this wrapper keeps no pointer to the released object.
            m_pCCodeListLookup = null;
        }

        public override bool IsError() { return native_IsError(); }

        public override string ErrorMessage() { return native_ErrorMessage(); }

        /// <summary>Asks the server for its topic code list; false when it can't be sent. Observers hear when it is in.</summary>
        public bool LookUp() { return HeadLineNative.INativeMethods.LookUp(m_pCCodeListLookup); }

        /// <summary>The topic codes of the last completed lookup, each a copy the caller owns.</summary>
        public System.Collections.Generic.List<CTopicCodeME> TopicCodes()
        {
            System.Collections.Generic.List<CTopicCodeME> codes = new System.Collections.Generic.List<CTopicCodeME>();
            // One new CTopicCodeME per native pointer, in the order the native enumeration yields
            // them; an empty enumeration gives an empty list, never null.
            foreach (HeadLineNative.CTopicCode* c in HeadLineNative.INativeMethods.TopicCodes(m_pCCodeListLookup)) codes.Add(new CTopicCodeME(c));
            return codes;
        }
    }
}
