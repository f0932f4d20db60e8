using System;
using System.Runtime.ExceptionServices;
using HeadLineNative;

namespace obveRa
{
    public abstract unsafe partial class CObservableME : IDisposable 
    {
        //Constructors and Destructor	
        private CObservableME(CObservableME other)
        {
        }	
        //*****************************************
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A derived class that overrides Dispose(bool) should call this base version so
                // the base native state is released.
                native_base_clean_up();
            }
            else
            {
                native_base_clean_up();
            }
        }
        //*****************************************
        public void Dispose()
        {
            Dispose(true);
            // Stops the finalizer from repeating the base cleanup.
            GC.SuppressFinalize(this);
        }
        //*****************************************
        ~CObservableME()
        {
            Dispose(false);
        }
        //*****************************************
        public void Notify()
        {
            INativeMethods.notify(m_pCObservable);	
        }
        //*****************************************
        public bool IsObserversAllowed()
        {

            return  INativeMethods.IsObserversAllowed(m_pCObservable);
        }
        //*****************************************
        public void DisallowObservers(bool bAllowed)
        {
            INativeMethods.DisallowObservers(m_pCObservable,bAllowed);	
        }
        //*****************************************
        public static bool operator ==(CObservableME lhs, CObservableME rhs )
        {
            // The casts to object keep the null checks from calling this operator recursively. Two
            // wrappers are equal when they wrap the same native pointer, even if they are
            // different managed objects.
            if ((object)lhs==null && (object)rhs==null) return true;
            if ((object)lhs==null && (object)rhs!=null) return false;
            if ((object)lhs!=null && (object)rhs==null) return false;
            return  (lhs.m_pCObservable == rhs.m_pCObservable) ? true:false;
        }

        //*****************************************
        public static bool operator !=(CObservableME lhs, CObservableME rhs )
        {
            // Mirrors == exactly, so a != b is always the negation of a == b.
            if ((object)lhs==null && (object)rhs==null) return false;
            if ((object)lhs==null && (object)rhs!=null) return true;
            if ((object)lhs!=null && (object)rhs==null) return true;
            return (lhs.m_pCObservable !=  rhs.m_pCObservable) ? true:false;
        }
        private  CObservableME op_Assign(CObservableME r)
        {
            return this;
        }

        //Data
        //*********** members: ***********
        private CObservable* m_pCObservable;
        private ObserverUpdateEventHandler m_Observers;

        private CLock* m_pSyncLock;
        //*****************************************
        public abstract bool IsError();
        //*****************************************
        public abstract string ErrorMessage();

        private CNative2ManagedEventBridge* m_pNative2ManagedEventBridge;

        //*****************************************
        public object Tag
        {
            set {
                m_Tag = value;
            }
            get {
                return m_Tag;
            }
        }
        /// <summary>
        /// Tag is held only on the managed side and is never passed to native code.
        /// </summary>
        private object m_Tag;
    }
}
