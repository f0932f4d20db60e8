/*
 * Serves as the base for wrappers of native observables. It attaches a CCrossDomainBridge to the
 * native object so that native updates call FireObservers. FireObservers invokes the managed
 * observers added here or, when there are none, the native default handler. A native lock created
 * per instance guards the observer list, and the observers run outside that lock. Cleanup detaches
 * the bridge and frees the lock but never deletes the native observable; derived classes that own
 * it do that through native_release(true).
 */
using System;
using System.Runtime.ExceptionServices;
using HeadLineNative;

namespace obveRa
{
    public delegate void ObserverUpdateEventHandler(CObservableME Observable);

    public abstract unsafe partial class CObservableME : IDisposable 
    {
        //Constructors and Destructor	
        /// <summary>
        /// Wraps a native observable; its updates reach this wrapper through a bridge on the SDK's
        /// thread. A null pointer gives a wrapper with nothing to observe.
        /// </summary>
        protected CObservableME(CObservable* pCObservable)
        {
            m_pCObservable = pCObservable;
            // The lock is created even for a null pointer, so AddObserver and RemoveObserver work
            // on every instance.
            m_pSyncLock = INativeMethods.new_CLock();
            // With a null pointer no bridge is attached, so native code never calls FireObservers
            // and the observer list only collects handlers.
            if (pCObservable != null)
                m_pNative2ManagedEventBridge = INativeMethods.attach(pCObservable,
                    new CCrossDomainBridge(this, new ObserverUpdateEventHandler(FireObservers), m_pSyncLock));
        }
        /// <summary>
        /// The long is taken as the native address and cast back to a pointer.
        /// </summary>
        protected CObservableME(long pCObservable) : this((CObservable*)pCObservable)
        {
        }
        //*****************************************
        public void AddObserver(ObserverUpdateEventHandler handler)
        {
            // Combining delegates creates a new delegate, so the lock only has to cover the field
            // swap. Adding the same handler twice makes it run twice per update.
            lock (INativeMethods.SyncRoot(m_pSyncLock)) m_Observers += handler;
        }
        //*****************************************
        public void RemoveObserver(ObserverUpdateEventHandler handler)
        {
            // Removes the last added occurrence of handler; removing one that was never added
            // changes nothing.
            lock (INativeMethods.SyncRoot(m_pSyncLock)) m_Observers -= handler;
        }
        //*****************************************
        /// <summary>
        /// Detaches this wrapper from the native observable, and deletes that when the wrapper
        /// owns it. Derived classes call it before their own pointer is dropped.
        /// </summary>
        protected void native_release(bool bDelete)
        {
            // Detaching comes before any delete, and the null check makes a repeated call skip the
            // detach.
            if (m_pNative2ManagedEventBridge != null) INativeMethods.detach(m_pCObservable, m_pNative2ManagedEventBridge);
            m_pNative2ManagedEventBridge = null;
            // With bDelete false, the native observable is only forgotten, not freed.
            if (bDelete) INativeMethods.delete(m_pCObservable, 0);
            m_pCObservable = null;
        }
        //*****************************************
        protected bool native_IsError()
        {
            return INativeMethods.IsError(m_pCObservable);
        }
        protected string native_ErrorMessage()
        {
            // The native message is decoded from UTF-8 into a new string on each call.
            return CEncodingHelper.UTF8ToString(INativeMethods.ErrorMessage(m_pCObservable));
        }
        //*****************************************
        /// <summary>
        /// Runs the observers; with none added, the session's default handler gets the update.
        /// </summary>
        private void FireObservers(CObservableME observable)
        {
            ObserverUpdateEventHandler observers;
            // The list is read under the lock and invoked after the lock is released, so no lock
            // is held while handlers run. A handler that adds or removes observers changes the
            // next update, not this one.
            lock (INativeMethods.SyncRoot(m_pSyncLock)) observers = m_Observers;
            if (observers != null) observers(observable);
            else INativeMethods.notifyDefault(m_pCObservable, observable);
        }
        //*****************************************
        private void native_base_clean_up()
        {
            // Passes false, so the base class never deletes the native observable. It detaches the
            // bridge first, then deletes the lock and drops the observers.
            native_release(false);
            INativeMethods.delete(m_pSyncLock, 0);
            m_pSyncLock = null;
            m_Observers = null;
        }
        /// <summary>
        /// Being private, this copy constructor keeps code outside this class from copying one
        /// observable wrapper from another.
        /// </summary>
        private CObservableME(CObservableME other)
        {
        }	
        //*****************************************
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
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
            // The object casts compare references, so these checks never call this operator again;
            // null equals only null.
            if ((object)lhs==null && (object)rhs==null) return true;
            if ((object)lhs==null && (object)rhs!=null) return false;
            if ((object)lhs!=null && (object)rhs==null) return false;
            // Two non-null wrappers are equal when they wrap the same native pointer, which
            // includes two wrappers whose pointers are both null.
            return lhs.m_pCObservable == rhs.m_pCObservable;
        }

        //*****************************************
        public static bool operator !=(CObservableME lhs, CObservableME rhs )
        {
            if ((object)lhs==null && (object)rhs==null) return false;
            if ((object)lhs==null && (object)rhs!=null) return true;
            if ((object)lhs!=null && (object)rhs==null) return true;
            return lhs.m_pCObservable != rhs.m_pCObservable;
        }
        /// <summary>
        /// Private and returns this unchanged, so code outside the class cannot assign one
        /// observable into another.
        /// </summary>
        private  CObservableME op_Assign(CObservableME r)
        {
            return this;
        }

        //Data
        //*********** members: ***********
        private CObservable* m_pCObservable;
        /// <summary>
        /// Multicast delegate of observers. It is null while none is added, which makes
        /// FireObservers fall back to the native default handler.
        /// </summary>
        private ObserverUpdateEventHandler m_Observers;

        /// <summary>
        /// Native lock whose SyncRoot object guards m_Observers. It is deleted during cleanup.
        /// </summary>
        private CLock* m_pSyncLock;
        //*****************************************
        public abstract bool IsError();
        //*****************************************
        public abstract string ErrorMessage();

        /// <summary>
        /// The native bridge handle returned by attach. It is null when nothing was attached or
        /// after native_release.
        /// </summary>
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
        /// Managed-only value kept for callers. The native side never sees it, and cleanup does not
        /// clear it.
        /// </summary>
        private object m_Tag;
    }
}
