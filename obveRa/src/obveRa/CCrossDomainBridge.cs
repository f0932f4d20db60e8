using System;
using System.Runtime.ExceptionServices;
using HeadLineNative;

namespace obveRa
{
    /// <summary>
    /// Keeps the observable, its handler delegate and a lock pointer together for the native side.
    /// </summary>
    public unsafe class CCrossDomainBridge: IDisposable 
    {
        //Constructors and Destructor	
        public CCrossDomainBridge(CObservableME observable,ObserverUpdateEventHandler updateHandlers, CLock* rSyncLock)
        {
            m_UpdateHandlers=updateHandlers;	
            m_CObservableME=observable;
            // The lock pointer is stored but not owned. native_clean_up leaves it untouched, so
            // its owner must release it.
            m_rSyncLock = rSyncLock;
        }
        //*****************************************
        /// <summary>
        /// Called from the native side with an update for the observable this bridge belongs to.
        /// </summary>
        public void Handle()
        {
            Handle(m_CObservableME);
        }
        public void Handle(CObservableME observable)
        {
            m_UpdateHandlers(observable);
        }
        //*****************************************
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)//disposing==true, delete all unmanaged resources
            {
                this.native_clean_up();
            }
            else
            {
                //Access to a static member from a finalizer does not guarantee
                //the thread access to any another members of static members of delegates are not  thread safe.
                //However, they are application domain agile , so, no problems with cleaning
                //up here
                //releases these particular objects in the finalizer.
                native_clean_up();
            } 
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~CCrossDomainBridge()
        {
            Dispose(false);
        }

        //Data
        private  ObserverUpdateEventHandler m_UpdateHandlers;
        private  CObservableME m_CObservableME;
        private  CLock* m_rSyncLock;



        
        private void native_clean_up()
        {
            //Clearing delegate:
            m_UpdateHandlers=null;
            // Dropping the reference means the bridge no longer keeps the observable alive.
            m_CObservableME=null;
        }
    }
}
