/*
 * Runs a news session and turns its connection callbacks into a state machine, publishing each
 * change through CxnStatusChanged with a short status text. Start builds the connection settings
 * from the login info, starts the session and reports LoggingIn. Session callbacks are posted with
 * BeginInvoke to the thread that constructed this object, so state changes and events happen
 * there. After the first successful connect, profiles are retrieved, any existing ones are
 * deleted, and a thread-pool timer polls until the slots are empty before the state becomes
 * Connected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using obveRa;

namespace SimpleTabs
{
    public class DorraNoNews : ICxnStatusMonitor
    {
        /// <summary>
        /// Creating the handle binds the control to the constructing thread, which must pump
        /// messages; the BeginInvoke calls below post to that thread and throw if no handle exists.
        /// </summary>
        public DorraNoNews()
        {
            m_MessageDispatcher = new Control();
            m_MessageDispatcher.CreateControl();
        }

        /// <summary>
        /// m_LoginInfo must be set before GetCxnInfo reads it. The field is written directly,
        /// bypassing CxnState, so the event carries an empty message and fires even if the state
        /// was already LoggingIn.
        /// </summary>
        internal void Start(ILoginInfo loginInfo)
        {
            m_LoginInfo = loginInfo;
            m_NewsTradeSession = new CNewsTradeME(GetCxnInfo(), 
                new ConnectionStatusEventHandler(CxnStatusChangedHandler), 
                    new ObserverUpdateEventHandler(DefaultEventHandler));
            m_NewsTradeSession.EnableLog(true);
            m_NewsTradeSession.Start();
            m_CxnState = CxnStates.LoggingIn;
            OnCxnStatusChangedFire("");
        }

        /// <summary>
        /// CxnState is left unchanged here; it becomes Stopped only when a final status arrives.
        /// The queued handlers check for the cleared field, while ProfileMgr and the Make and wire
        /// members dereference it and need a started session.
        /// </summary>
        internal void Stop()
        {
            m_NewsTradeSession.Stop();
            m_NewsTradeSession = null;
        }
        /// <summary>
        /// With DirectConnection true, the proxy address, credentials and type stay empty strings;
        /// otherwise they come from the proxy settings with type "HTTP Proxy". Ports pass through
        /// as strings.
        /// </summary>
        private CNewsTradeConnectionInfoME GetCxnInfo()
        {
            CNewsTradeAuthInfoME authInfo = new CNewsTradeAuthInfoME(m_LoginInfo.UserName, 
                    m_LoginInfo.Password, "",
                        Application.ProductName, Application.ProductVersion);         
            
            CInetAddrME proxyCxn = new CInetAddrME("","");
            CAuthenticationInfoME proxyAuthInfo = new CAuthenticationInfoME("","");
            string proxyType = "";

            if (!m_LoginInfo.DirectConnection)
            {
                proxyCxn = new CInetAddrME(m_LoginInfo.ProxyServerName, m_LoginInfo.ProxyServerPort);
                proxyAuthInfo = new CAuthenticationInfoME(m_LoginInfo.ProxyUserName, m_LoginInfo.ProxyPassword);
                proxyType = "HTTP Proxy";
            }

            CNewsTradeNetworkSettingInfoME netInfo = new CNewsTradeNetworkSettingInfoME(
                new CInetAddrME(m_LoginInfo.ServerHost, m_LoginInfo.ServerPort), proxyCxn, proxyAuthInfo, proxyType );
            return new CNewsTradeConnectionInfoME(authInfo, netInfo);
        }
      
        /// <summary>
        /// Setting the current state again fires nothing. Each change fires once with that state's
        /// fixed text; for example, LoggingIn to Authenticated gives "Authenticated", and a state
        /// not listed gives "Unknown State".
        /// </summary>
        private CxnStates CxnState
        {
            get { return m_CxnState; }
            set 
            {
                if (value != m_CxnState)
                {
                    m_CxnState = value;
                    if (CxnStates.Stopped == m_CxnState)
                    {
                        OnCxnStatusChangedFire("Session has terminated");
                    }

                    else if (CxnStates.LoggingIn == m_CxnState)
                    {
                        OnCxnStatusChangedFire("Logging In");
                    }

                    else if (CxnStates.Authenticated == m_CxnState)
                    {
                        OnCxnStatusChangedFire("Authenticated");
                    }

                    else if (CxnStates.ProfilesRetrieving == m_CxnState)
                    {
                        OnCxnStatusChangedFire("Profiles Retrieval");
                    }

                    else if (CxnStates.ProfilesCleaning == m_CxnState)
                    {
                        OnCxnStatusChangedFire("Profiles Cleaning");
                    }

                    else if (CxnStates.Disconnected == m_CxnState)
                    {
                        OnCxnStatusChangedFire("Disconnected");
                    }

                    else if (CxnStates.Connected == m_CxnState)
                    {
                        OnCxnStatusChangedFire("Connected");
                    }

                    else OnCxnStatusChangedFire("Unknown State");
                }
            }
        }

     
        private void OnCxnStatusChangedFire(string msg)
        {
            OnCxnStatusChangedFire(m_CxnState, msg);
        }

        /// <summary>
        /// Passing the state explicitly lets RetryFailed be reported without storing it. Handlers
        /// run synchronously on the calling thread.
        /// </summary>
        private void OnCxnStatusChangedFire(CxnStates state, string msg)
        {
            if (null != CxnStatusChanged)
            {
                CxnStatusChanged(this, new CxnStatusEventArgs(state, msg));
            }
        }

        public event EventHandler<CxnStatusEventArgs> CxnStatusChanged;

        /// <summary>
        /// Only queues the status onto the dispatcher thread, so state and the retry count are
        /// touched there in posting order.
        /// </summary>
        private void CxnStatusChangedHandler(CConnectionStatusInfoME e)
        {
            m_MessageDispatcher.BeginInvoke(new ConnectionStatusEventHandler(OnCxnStatusChanged), e);
        }
        /// <summary>
        /// A final status wins over the connected flag. A connect in any state not handled below
        /// throws.
        /// </summary>
        private void OnCxnStatusChanged(CConnectionStatusInfoME e)
        {
            if (e.Final)
            {
                CxnState =  CxnStates.Stopped;
            }
            else if (e.Connected)
            {
                m_RetryFailedCount = 0;
                // A connect queued before Stop cleared the session asks nothing of it.
                if (null == m_NewsTradeSession) return;
                // Subscribers see Authenticated and ProfilesRetrieving back to back. Profile
                // notifications are posted, so they run after this returns, when the state already
                // passes OnProfileMgrEventHandler's check.
                if (CxnState == CxnStates.LoggingIn)
                {
                    CxnState = CxnStates.Authenticated;
                    CProfileMgrME pm = m_NewsTradeSession.GetProfileMgrObject();
                    pm.AddObserver(new ObserverUpdateEventHandler(ProfilesMgrEventHandler));
                    pm.Retrieve();
                    CxnState = CxnStates.ProfilesRetrieving;
                }
                else if (CxnState == CxnStates.ProfilesRetrieving)
                {
                    CProfileMgrME pm = m_NewsTradeSession.GetProfileMgrObject();
                    pm.Retrieve();
                }
                else if (CxnState == CxnStates.ProfilesCleaning)
                {
                    CProfileMgrME pm = m_NewsTradeSession.GetProfileMgrObject();
                    pm.Notify();
                }
                else if (CxnState == CxnStates.Disconnected)
                {
                    CxnState = CxnStates.Connected;
                }
                else throw new Exception("Unrealized state.");
            }
            else
            {
                // Example: losing a Connected session gives count 1 and a Disconnected event. The
                // next failure reports RetryFailed with "Reconnect failed 2 times." while the
                // stored state stays Disconnected.
                ++m_RetryFailedCount;
                if (CxnState == CxnStates.Connected)
                {
                    CxnState = CxnStates.Disconnected;
                }
                else
                {
                    OnCxnStatusChangedFire(CxnStates.RetryFailed, string.Format("Reconnect failed {0} times.", m_RetryFailedCount));
                }
            }
        }

        private void DefaultEventHandler(CObservableME Observable)
        {
        }
        private void ProfilesMgrEventHandler(CObservableME Observable)
        {
            m_MessageDispatcher.BeginInvoke(new ObserverUpdateEventHandler(OnProfileMgrEventHandler), Observable);
        }
        private void OnProfileMgrEventHandler(CObservableME Observable)
        {
            // Profile notifications are acted on only while retrieving, and later ones, or ones
            // queued before Stop cleared the session, are ignored.
            if (CxnStates.ProfilesRetrieving == CxnState && null != m_NewsTradeSession)
            {
                CProfileMgrME pm = m_NewsTradeSession.GetProfileMgrObject();
                // The state becomes ProfilesCleaning before deleting, so further profile
                // notifications are ignored while every listed profile is deleted.
                if (pm.IsAllProfileSlotsCleared)
                {
                    pm.RemoveObserver(new ObserverUpdateEventHandler(ProfilesMgrEventHandler));
                    CxnState = CxnStates.Connected;
                }
                else
                {
                    CxnState = CxnStates.ProfilesCleaning;
                    List<CProfileInfoME> pinfos = new List<CProfileInfoME>();
                    pm.ProfileInfoList(pinfos);
                    foreach (CProfileInfoME pi in pinfos)
                    {
                        CProfileME p = pm.GetProfileByName(pi.ProfileName);
                        p.Delete();
                    }
                    // The one-argument Timer constructor uses the timer itself as the callback
                    // state, which CheckProfileCleaningStatus casts back so it can dispose it.
                    System.Threading.Timer timer = new System.Threading.Timer(new System.Threading.TimerCallback(CheckProfileCleaningStatus));
                    // Polls every 100 ms on a thread-pool thread until all slots are cleared, the
                    // state leaves ProfilesCleaning or Stop clears the session.
                    timer.Change(100, 100);
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, so the move to Connected is posted back to the dispatcher,
        /// keeping the state change and its event on that thread.
        /// </summary>
        private void CheckProfileCleaningStatus(object state)
        {
            System.Threading.Timer timer = (System.Threading.Timer)state;
            // Stop clears the session from the UI thread at any time, so it is read once here.
            CNewsTradeME session = m_NewsTradeSession;
            if (CxnStates.ProfilesCleaning == CxnState && null != session)
            {
                CProfileMgrME pm = session.GetProfileMgrObject();
                if (pm.IsAllProfileSlotsCleared)
                {
                    pm.RemoveObserver(new ObserverUpdateEventHandler(ProfilesMgrEventHandler));
                    m_MessageDispatcher.BeginInvoke(new EventHandler((object sender, EventArgs e) => 
                            {
                                CxnState = CxnStates.Connected;
                            }), 
                        
                    null, null);
                    timer.Dispose();
                }
            }
            else
            {
                // Leaving ProfilesCleaning, for example through a final status, or a stopped
                // session ends the polling.
                timer.Dispose();
            }
        }

        public CProfileMgrME ProfileMgr
        {
            get { return m_NewsTradeSession.GetProfileMgrObject(); }
        }
        public CNewsStoryME MakeStoryReader()
        {
            return m_NewsTradeSession.MakeNewsStoryObject("", false);
        }
        public CHistoricSearchME MakeSearchObject()
        {
            return m_NewsTradeSession.MakeHistoricSearchObject();
        }
        public CBaseWireInfoListME EntitledWires { get { return m_NewsTradeSession.GetEntitledWireList(); } }
        private Control m_MessageDispatcher;
        private ILoginInfo m_LoginInfo;
        private CNewsTradeME m_NewsTradeSession;
        private CxnStates m_CxnState = CxnStates.Stopped;
        /// <summary>
        /// Failures since the last successful connect; it is reset on every connect.
        /// </summary>
        private uint m_RetryFailedCount;
    }    
}
