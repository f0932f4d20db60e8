using System;
using System.Runtime.ExceptionServices;
using HeadLineNative;

namespace obveRa
{
    public delegate void ConnectionStatusEventHandler(CConnectionStatusInfoME e);

    /// <summary>
    /// Hands a native connection status callback to a managed delegate and returns the value the
    /// handlers set in ReturnValue.
    /// </summary>
    public unsafe class CCxnStatusCrossDomainBridge : IDisposable 
    {
        //Constructors and Destructor	
        public CCxnStatusCrossDomainBridge(ConnectionStatusEventHandler updateHandlers)
        {
            m_UpdateHandlers=updateHandlers;	
        }
        //*****************************************
        public int Handle(CConnectionStatusInfo* rInfo)
        {
            CConnectionStatusInfoME rObj=null;
            rObj = new CConnectionStatusInfoME(rInfo);
            // All handlers in a multicast delegate run in order, and the last one to set
            // ReturnValue wins. Once native_clean_up has cleared the delegate, this call throws
            // NullReferenceException.
            m_UpdateHandlers(rObj);
            // Read only after every handler has returned.
            int rVal=rObj.ReturnValue;
            return  rVal;	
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

        ~CCxnStatusCrossDomainBridge()
        {
            Dispose(false);
        }

        //Data
        private  ConnectionStatusEventHandler m_UpdateHandlers;
        



        
        private void native_clean_up()
        {
            //Clearing delegate
            m_UpdateHandlers=null;			
        }
    }
}
