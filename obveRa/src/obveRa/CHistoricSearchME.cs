/*
 * Wraps a native historic headline search. The properties and setters write the filter, wire list,
 * time scope, headline limit and metadata type straight through to the native object.
 * GetSearchPage and GetNextPage then ask it for pages, and GetHeadLines copies the last page into
 * a new managed list. The wrapper holds no query state of its own, so each getter reads back
 * whatever the native object currently has. Disposal follows the ownership flag given to the
 * public constructor: the native object is released by that flag and the base Dispose then runs in
 * a finally block.
 */
#pragma warning disable 1591

namespace obveRa
{
using HeadLineNative;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;

public unsafe partial class CHistoricSearchME : CObservableME
{
        /// <summary>
        /// Passed to native_release on cleanup; set once by the public constructor.
        /// </summary>
        private bool m_bOwnerShipTransferred;
        private CHistoricSearch* m_pCHistoricSearch;

        /// <summary>
        /// Copies nothing from r: the base gets a null pointer and m_pCHistoricSearch stays null.
        /// </summary>
        private CHistoricSearchME(CHistoricSearchME r)
                : base((CObservable*)null)
        {
        }

        /// <summary>
        /// Private and parameterless, so code outside the class cannot build a wrapper without a
        /// native pointer.
        /// </summary>
        private CHistoricSearchME()
                : base((CObservable*)null)
        {
        }



        #region auto-generated

        //--------------------
        private CHistoricSearchME Assign(CHistoricSearchME r)
        {
            return this;
        }

        //--------------------
        private void clean_up()
        {
                native_clean_up();
        }

        private void finalized_clean_up()
        {
                native_clean_up();
        }

		[HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAsAttribute(UnmanagedType.U1)] bool disposing)
        {
                // true on an explicit Dispose call, false on the finalizer path; both reach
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
    using HeadLineNative;

    public unsafe partial class CHistoricSearchME
    {
        public CHistoricSearchME(HeadLineNative.CHistoricSearch* pCHistoricSearch, bool bOwnerShipTransferred)
            : base((HeadLineNative.CObservable*)pCHistoricSearch)
        {
            // Kept as the typed pointer every forwarding member uses; the base holds the same
            // address cast to CObservable*.
            m_pCHistoricSearch = pCHistoricSearch;
            m_bOwnerShipTransferred = bOwnerShipTransferred;
        }

        private void native_clean_up()
        {
            native_release(m_bOwnerShipTransferred);
            // Cleared after release so no member is left holding the released search.
            m_pCHistoricSearch = null;
        }

        public override bool IsError() { return native_IsError(); }

        public override string ErrorMessage() { return native_ErrorMessage(); }

        // A historic search: its filter, wires, time scope, limit and metadata type are set here;
        // GetSearchPage and GetNextPage ask for a page, which reaches the observers later
        // (GetHeadLines, IsError, ErrorMessage).
        public string FilterString
        {
            // The native getter returns UTF-8 that CEncodingHelper decodes into a new managed
            // string on every read; the setter hands the managed string to the native overload.
            get { return CEncodingHelper.UTF8ToString(INativeMethods.CHistoricSearch_FilterString(m_pCHistoricSearch)); }
            set { INativeMethods.CHistoricSearch_FilterString(m_pCHistoricSearch, value); }
        }

        public bool SuppressHLineOnly
        {
            get { return INativeMethods.CHistoricSearch_SuppressHLineOnly(m_pCHistoricSearch); }
            set { INativeMethods.CHistoricSearch_SuppressHLineOnly(m_pCHistoricSearch, value); }
        }

        /// <summary>How many headlines the pages bring in all.</summary>
        public uint HeadLineLimit
        {
            get { return INativeMethods.CHistoricSearch_HeadLineLimit(m_pCHistoricSearch); }
            set { INativeMethods.CHistoricSearch_HeadLineLimit(m_pCHistoricSearch, value); }
        }

        public METADATA_TYPE_ME MetaDataType
        {
            // Cast by number in both directions: METADATA_TYPE_ME members are 0 to 3 in
            // declaration order, so a native 2 reads back as METADATA_TYPE_CODES, and a number
            // outside 0 to 3 gives an unnamed enum value rather than an exception.
            get { return (METADATA_TYPE_ME)INativeMethods.CHistoricSearch_MetaDataType(m_pCHistoricSearch); }
            set { INativeMethods.CHistoricSearch_MetaDataType(m_pCHistoricSearch, (int)value); }
        }

        /// <summary>
        /// Each CDateTimeME is converted to its native form on every call; a null argument throws
        /// before any native call is made.
        /// </summary>
        public void After(CDateTimeME dt) { INativeMethods.CHistoricSearch_After(m_pCHistoricSearch, dt.NativeCDateTime()); }
        public void Before(CDateTimeME dt) { INativeMethods.CHistoricSearch_Before(m_pCHistoricSearch, dt.NativeCDateTime()); }
        /// <summary>
        /// Both bounds go over in one call, with from first and to second.
        /// </summary>
        public void Range(CDateTimeME from, CDateTimeME to) { INativeMethods.CHistoricSearch_Range(m_pCHistoricSearch, from.NativeCDateTime(), to.NativeCDateTime()); }
        public void ResetToAllHistory() { INativeMethods.CHistoricSearch_ResetToAllHistory(m_pCHistoricSearch); }
        /// <summary>The Get* calls fill the dates and return true when that time scope is the one set.</summary>
        public bool GetAfter(CDateTimeME dt) { return INativeMethods.CHistoricSearch_GetAfter(m_pCHistoricSearch, dt.NativeCDateTime()); }
        public bool GetBefore(CDateTimeME dt) { return INativeMethods.CHistoricSearch_GetBefore(m_pCHistoricSearch, dt.NativeCDateTime()); }
        public bool GetRange(CDateTimeME from, CDateTimeME to) { return INativeMethods.CHistoricSearch_GetRange(m_pCHistoricSearch, from.NativeCDateTime(), to.NativeCDateTime()); }

        /// <summary>
        /// Include reads a native flag; IncludeWires writes true and ExcludeWires writes false
        /// through the same SetWires call.
        /// </summary>
        public bool Include() { return INativeMethods.CHistoricSearch_Include(m_pCHistoricSearch); }
        public string Wires() { return CEncodingHelper.UTF8ToString(INativeMethods.CHistoricSearch_Wires(m_pCHistoricSearch)); }
        /// <summary>Searches only the wires of the comma-separated codes ("DJ" or "DJ/EQ").</summary>
        public void IncludeWires(string wires) { INativeMethods.CHistoricSearch_SetWires(m_pCHistoricSearch, true, wires); }
        /// <summary>Searches all wires but those of the codes; "" searches every wire.</summary>
        public void ExcludeWires(string wires) { INativeMethods.CHistoricSearch_SetWires(m_pCHistoricSearch, false, wires); }

        /// <summary>
        /// Both return the native call's bool unchanged; the wrapper keeps no record of which page
        /// was asked for.
        /// </summary>
        public bool GetSearchPage() { return INativeMethods.CHistoricSearch_GetSearchPage(m_pCHistoricSearch); }
        public bool GetNextPage() { return INativeMethods.CHistoricSearch_GetNextPage(m_pCHistoricSearch); }
        /// <summary>
        /// Read from the native object on every access, never cached.
        /// </summary>
        public bool IsNextPageAvailable { get { return INativeMethods.CHistoricSearch_IsNextPageAvailable(m_pCHistoricSearch); } }

        /// <summary>The headlines of the last page, each a copy the caller owns.</summary>
        public System.Collections.Generic.List<CHeadLineME> GetHeadLines()
        {
            // A fresh list on every call, so lists returned earlier are not changed when later
            // pages come in.
            System.Collections.Generic.List<CHeadLineME> list = new System.Collections.Generic.List<CHeadLineME>();
            // The native side fills the managed list it is given.
            INativeMethods.CHistoricSearch_GetHeadLines(m_pCHistoricSearch, list);
            return list;
        }
    }
}
