/*
 * Wraps a native news session in a managed object. init creates a lock and a connection-status
 * bridge. Only when a default observer handler is given does it also create an update bridge, and
 * it then builds the native session from the connection info and those pointers. Every other
 * public method forwards m_pCNewsTrade to Module1, and the Make* and Get* methods wrap a non-null
 * native result in a managed object and return null otherwise. Dispose and the finalizer both end
 * in native_clean_up, which releases the profile manager, then the session, then the bridges and
 * lock.
 */
using System;
using System.Runtime.InteropServices;
using HeadLineNative;
using System.Runtime.ExceptionServices;


namespace obveRa
{
    public partial class CNewsTradeME : IDisposable
    {
        /// <summary>
        /// Native session pointer, set in init and nulled by native_clean_up, which treats a null
        /// value as the sign that cleanup already ran.
        /// </summary>
        unsafe HeadLineNative.CNewsTrade* m_pCNewsTrade;
        /// <summary>
        /// Update bridge; it stays null when no default observer handler is passed, and is then
        /// handed to the native session as null.
        /// </summary>
        unsafe CNative2ManagedEventBridge* m_pNative2ManagedEventBridge;
        /// <summary>
        /// The lock is created first in init and given to the update bridge, and it is deleted last
        /// in cleanup, after everything that was built with it.
        /// </summary>
        unsafe HeadLineNative.CLock* m_pSyncLock;
        unsafe CCxnStatusNative2ManagedEventBridge* m_pCxnStatusNative2ManagedEventBridge;
        /// <summary>
        /// Cached profile manager wrapper, filled by the first successful GetProfileMgrObject call
        /// and disposed along with the session.
        /// </summary>
        CProfileMgrME m_ProfileMgr;



        CNewsTradeME(CNewsTradeME r)
        {
        }

        CNewsTradeME()
        {
        }

        public CNewsTradeME(CNewsTradeConnectionInfoME NewsTradeConnectionInfo, ConnectionStatusEventHandler ConnectionStatusUpdateHandler, ObserverUpdateEventHandler DefaultObserverUpdateHanlder, string logPath)
        {
            // Cleared before init, which never sets it, so the profile manager only comes from
            // GetProfileMgrObject.
            m_ProfileMgr = null;
            init(NewsTradeConnectionInfo, ConnectionStatusUpdateHandler, DefaultObserverUpdateHanlder, logPath);
        }

        public CNewsTradeME(CNewsTradeConnectionInfoME NewsTradeConnectionInfo, ConnectionStatusEventHandler ConnectionStatusUpdateHandler, ObserverUpdateEventHandler DefaultObserverUpdateHanlder)
        {
            // Same as the four-argument constructor with an empty log path; m_ProfileMgr keeps its
            // default null here without the explicit assignment.
            init(NewsTradeConnectionInfo, ConnectionStatusUpdateHandler, DefaultObserverUpdateHanlder, "");
        }

        /// <summary>
        /// Builds the native session with the bridges that carry its connection status and, to
        /// observables nobody observes, its updates back to the given handlers.
        /// </summary>
        void init(CNewsTradeConnectionInfoME NewsTradeConnectionInfo, ConnectionStatusEventHandler ConnectionStatusUpdateHandler, ObserverUpdateEventHandler DefaultObserverUpdateHanlder, string logPath)
        {
            unsafe
            {
                // The order matters: the lock must exist before the update bridge that receives
                // it, and both bridges before the session that receives them.
                m_pSyncLock = INativeMethods.new_CLock();
                m_pCxnStatusNative2ManagedEventBridge = Module1.new_CCxnStatusNative2ManagedEventBridge(new CCxnStatusCrossDomainBridge(ConnectionStatusUpdateHandler));
                // Without a handler nothing is attached, so new_CNewsTrade receives a null update
                // bridge.
                if (DefaultObserverUpdateHanlder != null)
                    m_pNative2ManagedEventBridge = INativeMethods.attach(null, new CCrossDomainBridge(null, DefaultObserverUpdateHanlder, m_pSyncLock));
                m_pCNewsTrade = Module1.new_CNewsTrade(NewsTradeConnectionInfo.NativeCNewsTradeConnectionInfo(),
                    m_pCxnStatusNative2ManagedEventBridge, m_pNative2ManagedEventBridge, logPath);
            }
        }

        void native_clean_up()
        {
            unsafe
            {
                // Returns early on a repeated run, for example Dispose called twice, because every
                // pointer below is nulled as it is released.
                if (m_pCNewsTrade == null) return;
                // The profile manager is disposed before the session it was obtained from. The
                // cast to object makes this a plain reference test rather than any overloaded
                // operator.
                if (null != (object)m_ProfileMgr) m_ProfileMgr.Dispose();
                m_ProfileMgr = null;
                // The session is released before the bridges and lock it was built with, so those
                // still exist while it is torn down.
                INativeMethods.delete(m_pCNewsTrade, 0);
                m_pCNewsTrade = null;
                // Detaches only when init attached, matching its conditional attach.
                if (m_pNative2ManagedEventBridge != null) INativeMethods.detach(null, m_pNative2ManagedEventBridge);
                m_pNative2ManagedEventBridge = null;
                Module1.delete_CCxnStatusNative2ManagedEventBridge(m_pCxnStatusNative2ManagedEventBridge);
                m_pCxnStatusNative2ManagedEventBridge = null;
                INativeMethods.delete(m_pSyncLock, 0);
                m_pSyncLock = null;
            }
        }

        /// <summary>
        /// A story object for ResourceID; with chunking on, the text comes in chunks of
        /// nChunkSize kilobytes.
        /// </summary>
        public CNewsStoryME MakeNewsStoryObject(string ResourceID, [MarshalAs(UnmanagedType.U1)] bool bEnableChunking, uint nChunkSize)
        {
            unsafe
            {
                HeadLineNative.CNewsStory* pNewsStory = Module1.MakeNewsStoryObject(m_pCNewsTrade, ResourceID, bEnableChunking, nChunkSize);
                // true is passed here, as by every Make* factory in this class, while the
                // statistics, wire-list and profile-manager wrappers are built without it.
                return pNewsStory != null ? new CNewsStoryME(pNewsStory, true) : null;
            }
        }

        void OnDispose()
        {
            native_clean_up();
        }

        void OnFinalize()
        {
            native_clean_up();
        }

        [HandleProcessCorruptedStateExceptions]
        ~CNewsTradeME()
        {
            // Runs the same native cleanup as Dispose, reached through Dispose(false) and
            // OnFinalize.
            Dispose(false);
        }



        /// <summary>
        /// Start, Stop, Resume and the getters below pass m_pCNewsTrade unchecked, so call them
        /// only before Dispose, which nulls it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Start()
        {
            unsafe
            {
                return Module1.Start(m_pCNewsTrade);
            }
        }

        public void Stop()
        {
            unsafe
            {
                Module1.Stop(m_pCNewsTrade);
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool Resume()
        {
            unsafe
            {
                return Module1.Resume(m_pCNewsTrade);
            }

        }

        public void SetNextNewsTradeNetworkSettingInfo(CNewsTradeNetworkSettingInfoME NewsTradeNetworkSettingInfo)
        {
            unsafe
            {
                Module1.SetNextNewsTradeNetworkSettingInfo(m_pCNewsTrade, NewsTradeNetworkSettingInfo.NativeCNewsTradeNetworkSettingInfo());
            }
        }

        public void EnableErrorAutoUpload([MarshalAs(UnmanagedType.U1)] bool bEnable)
        {
            unsafe
            {
                Module1.EnableErrorAutoUpload(m_pCNewsTrade, bEnable);
            }
        }
        public void EnableLog([MarshalAs(UnmanagedType.U1)] bool bEnable)
        {
            unsafe
            {
                Module1.EnableLog(m_pCNewsTrade, bEnable);
            }
        }

        public int DaysToExpire()
        {
            unsafe
            {
                int result = Module1.DaysToExpire(m_pCNewsTrade);
                return result;
            }

        }

        public int AccessLevel()
        {
            unsafe
            {
                return Module1.AccessLevel(m_pCNewsTrade);
            }

        }

        public uint HistoricalDepth()
        {
            unsafe
            {
                return Module1.HistoricalDepth(m_pCNewsTrade);
            }

        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsServerInV8derMode()
        {
            unsafe
            {
                return Module1.IsServerInV8derMode(m_pCNewsTrade);
            }

        }

        public uint GetFilterStringLengthLimit()
        {
            unsafe
            {
                return Module1.GetFilterStringLengthLimit(m_pCNewsTrade);
            }

        }

        public CNetStatME GetNetStatistic()
        {
            // Stays null when the native call returns no statistics.
            CNetStatME ret = null;

            unsafe
            {
                HeadLineNative.CNetStat* pnetstat = Module1.GetNetStatistic(m_pCNewsTrade);

                if (pnetstat != null)
                {
                    ret = new CNetStatME(pnetstat);
                }


                return ret;
            }


        }

        public CBaseWireInfoListME GetEntitledWireList([MarshalAs(UnmanagedType.U1)] bool alphabetized)
        {
            CBaseWireInfoListME ret = null;

            unsafe
            {
                HeadLineNative.CBaseWireInfoList* pCBaseWireInfoList = Module1.GetEntitledWireList(m_pCNewsTrade, alphabetized);

                if (pCBaseWireInfoList != null)
                {
                    ret = new CBaseWireInfoListME(pCBaseWireInfoList);
                }


                return ret;
            }


        }

        public CBaseWireInfoListME GetEntitledWireList()
        {
            // Defaults to the list with alphabetized set to false.
            return GetEntitledWireList(false);
        }

        public CProfileMgrME GetProfileMgrObject()
        {
            unsafe
            {
                // The wrapper is created once and cached. If the native call returns null, the
                // field stays null and the next call asks again.
                if (null == m_ProfileMgr)
                {
                    HeadLineNative.CProfileMgr* pProfileMgr = Module1.GetProfileMgrObject(m_pCNewsTrade);
                    if (pProfileMgr != null)
                    {
                        m_ProfileMgr = new CProfileMgrME(pProfileMgr);
                    }
                }

                return m_ProfileMgr;
            }

        }

        public CHistoricSearchME MakeHistoricSearchObject()
        {
            CHistoricSearchME ret = null;

            unsafe
            {
                HeadLineNative.CHistoricSearch* pHistoricSearch = Module1.MakeHistoricSearchObject(m_pCNewsTrade);

                if (pHistoricSearch != null)
                {
                    ret = new CHistoricSearchME(pHistoricSearch, true);
                }


                return ret;
            }


        }

        public CNewsStoryME MakeNewsStoryObject(string ResourceID, [MarshalAs(UnmanagedType.U1)] bool bEnableChunking)
        {
            // Defaults nChunkSize to 64 for the three-argument overload.
            return MakeNewsStoryObject(ResourceID, bEnableChunking, 64u);
        }

        public CDataStoreME MakeDataStoreObject()
        {
            CDataStoreME ret = null;

            unsafe
            {
                HeadLineNative.CDataStore* pDataStore = Module1.MakeDataStoreObject(m_pCNewsTrade);

                if (pDataStore != null)
                {
                    ret = new CDataStoreME(pDataStore, true);
                }

                return ret;
            }

        }

        public CTickerSymbolLookupME MakeTickerSymbolLookupObject()
        {
            CTickerSymbolLookupME ret = null;

            unsafe
            {
                HeadLineNative.CTickerSymbolLookup* pTickerSymbolLookup = Module1.MakeTickerSymbolLookupObject(m_pCNewsTrade);

                if (pTickerSymbolLookup != null)
                {
                    ret = new CTickerSymbolLookupME(pTickerSymbolLookup, true);
                }

                return ret;
            }

        }

        public CCodeListLookupME MakeCodeListLookupObject()
        {
            CCodeListLookupME ret = null;

            unsafe
            {
                HeadLineNative.CCodeListLookup* pCCodeListLookup = Module1.MakeCodeListLookupObject(m_pCNewsTrade);

                if (pCCodeListLookup != null)
                {
                    ret = new CCodeListLookupME(pCCodeListLookup, true);
                }

                return ret;
            }

        }

        public CTopStoriesME MakeTopStoriesObject()
        {
            CTopStoriesME ret = null;

            unsafe
            {
                HeadLineNative.CTopStories* pTopStories = Module1.MakeTopStoriesObject(m_pCNewsTrade);


                if (pTopStories != null)
                {
                    ret = new CTopStoriesME(pTopStories, true);
                }


                return ret;
            }

        }

        public CResourceRetrievalME MakeResourceRetrievalObject()
        {
            CResourceRetrievalME ret = null;

            unsafe
            {
                HeadLineNative.CResourceRetrieval* pResourceRetrieval = Module1.MakeResourceRetrievalObject(m_pCNewsTrade);

                if (pResourceRetrieval != null)
                {
                    ret = new CResourceRetrievalME(pResourceRetrieval, true);
                }


                return ret;
            }


        }

        public CPrivateResourceME MakePrivateResourceObject()
        {
            CPrivateResourceME ret = null;

            unsafe
            {
                HeadLineNative.CPrivateResource* pPrivateResource = Module1.MakePrivateResourceObject(m_pCNewsTrade);

                if (pPrivateResource != null)
                {
                    ret = new CPrivateResourceME(pPrivateResource, true);
                }


                return ret;
            }


        }

        public CAccountCancellationME MakeAccountCancelObject()
        {
            CAccountCancellationME ret = null;

            unsafe
            {
                HeadLineNative.CAccountCancellation* paccCancelMgr = Module1.MakeAccountCancelObject(m_pCNewsTrade);

                if (paccCancelMgr != null)
                {
                    ret = new CAccountCancellationME(paccCancelMgr, true);
                }

                return ret;
            }

        }

        public CNLogWriterME MakeNLogWriterObject()
        {
            CNLogWriterME ret = null;

            unsafe
            {
                HeadLineNative.CNLogWriter* pCNLogWriter = Module1.MakeNLogWriterObject(m_pCNewsTrade);


                if (pCNLogWriter != null)
                {
                    ret = new CNLogWriterME(pCNLogWriter, true);
                }


                return ret;
            }


        }

        CNewsTradeME op_Assign(CNewsTradeME r)
        {
            return this;
        }

        /// <summary>
        /// Both branches run native_clean_up; disposing only chooses whether it goes through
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
            // After an explicit Dispose the cleanup has already run, so the finalizer is not
            // needed.
            GC.SuppressFinalize(this);
        }
    }

}
