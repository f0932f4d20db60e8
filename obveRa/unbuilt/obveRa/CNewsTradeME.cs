/*
 * Wraps a native news-trade engine pointer so managed callers can use it. The constructors pass
 * connection info, handlers and a log path to init. Nearly every method passes the stored pointer
 * to a matching MethodTableFixups call and returns the result. Methods that return objects wrap a
 * non-null native pointer in a managed class and return null when the native call returns null.
 * The profile manager wrapper is cached once it has been created. Explicit disposal and
 * finalization both end in native_clean_up.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;
using Microsoft.Win32.SafeHandles;
using Microsoft.VisualC;
using daldatra;

namespace obveRa
{
    public partial class CNewsTradeME : IDisposable
    {
        /// <summary>
        /// Native engine instance that each MethodTableFixups call in this class receives
        /// unchanged.
        /// </summary>
        private unsafe CNewsTrade* m_pCNewsTrade;
        private unsafe CNative2ManagedEventBridge* m_pNative2ManagedEventBridge;
        private unsafe CLock* m_pSyncLock;
        private unsafe CCxnStatusNative2ManagedEventBridge* m_pCxnStatusNative2ManagedEventBridge;
        /// <summary>
        /// Cached profile manager wrapper; it stays null until GetProfileMgrObject gets a non-null
        /// native pointer, and after that the same wrapper is returned on every call.
        /// </summary>
        private CProfileMgrME m_ProfileMgr;
        /// <summary>
        /// Ignores its argument and only runs the parameterless constructor, so no state is copied
        /// from r.
        /// </summary>
        private CNewsTradeME(CNewsTradeME r)
            : this()
        {
        }
        private CNewsTradeME()
        {
        }
        public CNewsTradeME(CNewsTradeConnectionInfoME NewsTradeConnectionInfo, ConnectionStatusEventHandler ConnectionStatusUpdateHandler, ObserverUpdateEventHandler DefaultObserverUpdateHanlder, string logPath)
            : this()
        {
            // Starts the cache empty so the first GetProfileMgrObject call asks the native side.
            this.m_ProfileMgr = null;
            this.init(NewsTradeConnectionInfo, ConnectionStatusUpdateHandler, DefaultObserverUpdateHanlder, logPath);
        }
        public CNewsTradeME(CNewsTradeConnectionInfoME NewsTradeConnectionInfo, ConnectionStatusEventHandler ConnectionStatusUpdateHandler, ObserverUpdateEventHandler DefaultObserverUpdateHanlder)
            : this()
        {
            // Same as the four-argument constructor but with an empty log path; m_ProfileMgr keeps
            // its default null.
            this.init(NewsTradeConnectionInfo, ConnectionStatusUpdateHandler, DefaultObserverUpdateHanlder, "");
        }
        /// <summary>
        /// OnDestroy and OnFinalize both run native_clean_up, so either route reaches the same
        /// cleanup.
        /// </summary>
        private void OnDestroy()
        {
            this.native_clean_up();
        }
        private void OnFinalize()
        {
            this.native_clean_up();
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Start()
        {
            // The native result is marshalled as a one-byte bool; the same applies to Resume and
            // IsServerInV8derMode.
            return MethodTableFixups.CNewsTrade_Start(this.m_pCNewsTrade);
        }
        public unsafe void Stop()
        {
            MethodTableFixups.CNewsTrade_Stop(this.m_pCNewsTrade);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Resume()
        {
            return MethodTableFixups.CNewsTrade_Resume(this.m_pCNewsTrade);
        }
        public unsafe void SetNextNewsTradeNetworkSettingInfo(CNewsTradeNetworkSettingInfoME NewsTradeNetworkSettingInfo)
        {
            // Converts the managed settings to their native form before forwarding; a null
            // argument throws NullReferenceException here, before the native call.
            MethodTableFixups.CNewsTrade_SetNextNewsTradeNetworkSettingInfo(this.m_pCNewsTrade,
                NewsTradeNetworkSettingInfo.NativeCNewsTradeNetworkSettingInfo());
        }
        public unsafe void EnableErrorAutoUpload([MarshalAs(UnmanagedType.U1)] bool bEnable)
        {
            MethodTableFixups.CNewsTrade_EnableErrorAutoUpload(this.m_pCNewsTrade, bEnable);
        }
        public unsafe void EnableLog([MarshalAs(UnmanagedType.U1)] bool bEnable)
        {
            MethodTableFixups.CNewsTrade_EnableLog(this.m_pCNewsTrade, bEnable);
        }
        public unsafe int DaysToExpire()
        {
            return MethodTableFixups.CNewsTrade_DaysToExpire(this.m_pCNewsTrade);
        }
        public unsafe int AccessLevel()
        {
            return MethodTableFixups.CNewsTrade_AccessLevel(this.m_pCNewsTrade);
        }
        public unsafe uint HistoricalDepth()
        {
            return MethodTableFixups.CNewsTrade_HistoricalDepth(this.m_pCNewsTrade);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsServerInV8derMode()
        {
            return MethodTableFixups.CNewsTrade_IsServerInV8derMode(this.m_pCNewsTrade);
        }
        public unsafe uint GetFilterStringLengthLimit()
        {
            return MethodTableFixups.CNewsTrade_GetFilterStringLengthLimit(this.m_pCNewsTrade);
        }
        /// <summary>
        /// Returns null when the native side gives no statistics, rather than a wrapper around a
        /// null pointer; unlike the Make methods below, the wrapper gets no second argument.
        /// </summary>
        public unsafe CNetStatME GetNetStatistic()
        {
            CNetStatME cnetStatME = (CNetStatME)null;
            CNetStat* cnetStatPtr = MethodTableFixups.CNewsTrade_GetNetStatistic(this.m_pCNewsTrade);
            if (cnetStatPtr != (CNetStat*)null)
                cnetStatME = new CNetStatME(cnetStatPtr);
            return cnetStatME;
        }
        public unsafe CBaseWireInfoListME GetEntitledWireList([MarshalAs(UnmanagedType.U1)] bool alphabetized)
        {
            CBaseWireInfoListME cbaseWireInfoListME = (CBaseWireInfoListME)null;
            CBaseWireInfoList* cbaseWireInfoListPtr = MethodTableFixups.CNewsTrade_GetEntitledWireList(this.m_pCNewsTrade, alphabetized);
            if (cbaseWireInfoListPtr != (CBaseWireInfoList*)null)
                cbaseWireInfoListME = new CBaseWireInfoListME(cbaseWireInfoListPtr);
            return cbaseWireInfoListME;
        }
        /// <summary>
        /// Same as GetEntitledWireList(false): the list is requested without alphabetizing.
        /// </summary>
        public unsafe CBaseWireInfoListME GetEntitledWireList()
        {
            CBaseWireInfoListME cbaseWireInfoListME = (CBaseWireInfoListME)null;
            CBaseWireInfoList* cbaseWireInfoListPtr = MethodTableFixups.CNewsTrade_GetEntitledWireList(this.m_pCNewsTrade, false);
            if (cbaseWireInfoListPtr != (CBaseWireInfoList*)null)
                cbaseWireInfoListME = new CBaseWireInfoListME(cbaseWireInfoListPtr);
            return cbaseWireInfoListME;
        }
        public unsafe CProfileMgrME GetProfileMgrObject()
        {
            // The comparison is typed as CObservableME, so any == operator that type defines
            // decides whether the cache counts as empty.
            if ((CObservableME)null == (CObservableME)this.m_ProfileMgr)
            {
                CProfileMgr* cprofileMgrPtr = MethodTableFixups.CNewsTrade_GetProfileMgrObject(this.m_pCNewsTrade);
                // If the native side returns null, the cache stays null and the next call asks
                // again.
                if (cprofileMgrPtr != (CProfileMgr*)null)
                    this.m_ProfileMgr = new CProfileMgrME(cprofileMgrPtr);
            }
            return this.m_ProfileMgr;
        }
        public unsafe CHistoricSearchME MakeHistoricSearchObject()
        {
            CHistoricSearchME chistoricSearchMe = (CHistoricSearchME)null;
            // Each Make method returns a fresh wrapper built with a true second argument, or null
            // when the native factory returns null.
            CHistoricSearch* chistoricSearchPtr = MethodTableFixups.CNewsTrade_MakeHistoricSearchObject(this.m_pCNewsTrade);
            if (chistoricSearchPtr != (CHistoricSearch*)null)
                chistoricSearchMe = new CHistoricSearchME(chistoricSearchPtr, true);
            return chistoricSearchMe;
        }
        public CNewsStoryME MakeNewsStoryObject(string ResourceID, [MarshalAs(UnmanagedType.U1)] bool bEnableChunking)
        {
            // Forwards to the three-argument overload with a fixed third argument of 64.
            return this.MakeNewsStoryObject(ResourceID, bEnableChunking, 64U);
        }
        public unsafe CDataStoreME MakeDataStoreObject()
        {
            CDataStoreME cdataStoreMe = (CDataStoreME)null;
            CDataStore* cdataStorePtr = MethodTableFixups.CNewsTrade_MakeDataStoreObject(this.m_pCNewsTrade);
            if (cdataStorePtr != (CDataStore*)null)
                cdataStoreMe = new CDataStoreME(cdataStorePtr, true);
            return cdataStoreMe;
        }
        public unsafe CTickerSymbolLookupME MakeTickerSymbolLookupObject()
        {
            CTickerSymbolLookupME cpTickerSymbolLookupMe = (CTickerSymbolLookupME)null;
            CTickerSymbolLookup* cpTickerSymbolLookupPtr = MethodTableFixups.CNewsTrade_MakeTickerSymbolLookupObject(this.m_pCNewsTrade);
            if (cpTickerSymbolLookupPtr != (CTickerSymbolLookup*)null)
                cpTickerSymbolLookupMe = new CTickerSymbolLookupME(cpTickerSymbolLookupPtr, true);
            return cpTickerSymbolLookupMe;
        }
        public unsafe CCodeListLookupME MakeCodeListLookupObject()
        {
            CCodeListLookupME codeListLookupMe = (CCodeListLookupME)null;
            CCodeListLookup* codeListLookupPtr = MethodTableFixups.CNewsTrade_MakeCodeListLookupObject(this.m_pCNewsTrade);
            if (codeListLookupPtr != (CCodeListLookup*)null)
                codeListLookupMe = new CCodeListLookupME(codeListLookupPtr, true);
            return codeListLookupMe;
        }
        public unsafe CTopStoriesME MakeTopStoriesObject()
        {
            CTopStoriesME cpTopStoriesMe = (CTopStoriesME)null;
            CTopStories* cpTopStoriesPtr = MethodTableFixups.CNewsTrade_MakeTopStoriesObject(this.m_pCNewsTrade);
            if (cpTopStoriesPtr != (CTopStories*)null)
                cpTopStoriesMe = new CTopStoriesME(cpTopStoriesPtr, true);
            return cpTopStoriesMe;
        }
        public unsafe CResourceRetrievalME MakeResourceRetrievalObject()
        {
            CResourceRetrievalME resourceRetrievalMe = (CResourceRetrievalME)null;
            CResourceRetrieval* resourceRetrievalPtr = MethodTableFixups.CNewsTrade_MakeResourceRetrievalObject(this.m_pCNewsTrade);
            if (resourceRetrievalPtr != (CResourceRetrieval*)null)
                resourceRetrievalMe = new CResourceRetrievalME(resourceRetrievalPtr, true);
            return resourceRetrievalMe;
        }
        public unsafe CPrivateResourceME MakePrivateResourceObject()
        {
            CPrivateResourceME cpPrivateResourceMe = (CPrivateResourceME)null;
            CPrivateResource* cpPrivateResourcePtr = MethodTableFixups.CNewsTrade_MakePrivateResourceObject(this.m_pCNewsTrade);
            if (cpPrivateResourcePtr != (CPrivateResource*)null)
                cpPrivateResourceMe = new CPrivateResourceME(cpPrivateResourcePtr, true);
            return cpPrivateResourceMe;
        }
        public unsafe CAccountCancellationME MakeAccountCancelObject()
        {
            CAccountCancellationME cpAccountCancellationMe = (CAccountCancellationME)null;
            CAccountCancellation* cpAccountCancellationPtr = MethodTableFixups.CNewsTrade_MakeAccountCancelObject(this.m_pCNewsTrade);
            if (cpAccountCancellationPtr != (CAccountCancellation*)null)
                cpAccountCancellationMe = new CAccountCancellationME(cpAccountCancellationPtr, true);
            return cpAccountCancellationMe;
        }
        public unsafe CNLogWriterME MakeNLogWriterObject()
        {
            CNLogWriterME cpnLogWriterMe = (CNLogWriterME)null;
            CNLogWriter* cpnLogWriterPtr = MethodTableFixups.CNewsTrade_MakeNLogWriterObject(this.m_pCNewsTrade);
            if (cpnLogWriterPtr != (CNLogWriter*)null)
                cpnLogWriterMe = new CNLogWriterME(cpnLogWriterPtr, true);
            return cpnLogWriterMe;
        }
        [SpecialName]
        private CNewsTradeME op_Assign(CNewsTradeME r)
        {
            // Returns this without reading r, so assignment copies nothing.
            return this;
        }
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Disposing goes straight to native_clean_up, while the finalizer path goes through
            // OnFinalize, which calls the same method.
            if (disposing)
            {
                this.native_clean_up();
            }
            else
            {
                this.OnFinalize();
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            // Suppressing finalization after cleanup stops the finalizer from running the cleanup
            // a second time.
            GC.SuppressFinalize((object)this);
        }

        ~CNewsTradeME()
        {
            // Passes false so cleanup takes the OnFinalize route.
            Dispose(false);
        }
    }
}
