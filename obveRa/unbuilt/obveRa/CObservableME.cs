/*
 * Abstract base for managed wrappers over a native daldatra.CObservable. It forwards notify and
 * observer-allowance calls to the native object and carries an arbitrary Tag. The == and !=
 * operators compare instances by which native observable they wrap. Both Dispose and the finalizer
 * end in native_base_clean_up, and derived classes supply IsError and ErrorMessage.
 */
using obveRa;
using System;

namespace obveRa
{
	public abstract partial class CObservableME : IDisposable
	{
        unsafe daldatra.CObservable* m_pCObservable = null;
        ObserverUpdateEventHandler m_Observers = null;
        unsafe daldatra.CLock* m_pSyncLock = null;

        unsafe CNative2ManagedEventBridge * m_pNative2ManagedEventBridge = null;

        /// <summary>
        /// Opaque to this class. Nothing here reads it apart from the Tag property.
        /// </summary>
        object m_Tag = null; // Holds an attached object Tag

		#region Abstract methods
		abstract public bool IsError();
		abstract public string ErrorMessage();
		#endregion

		#region Constructor and Destructor
		/// <summary>
		/// Being private with an empty body, it cannot be used from outside the class to copy an
		/// instance.
		/// </summary>
		private CObservableME(CObservableME a)
		{

		}

		#endregion

        #region Cleanup
  
        /// <summary>
        /// Both release routines call the same native_base_clean_up, so cleanup is identical on the
        /// dispose and finalize paths.
        /// </summary>
        private void ReleaseOnDispose()
        {
            native_base_clean_up();
        }

        private void ReleaseOnFinalize()
        {
            native_base_clean_up();
        }
        #endregion

        #region Properties
                unsafe public void Notify()
                {
                        // Needs m_pCObservable to be non-null, as do the other forwarding methods.
                        m_pCObservable->notify();
                }

                unsafe public bool IsObserversAllowed()
                {
                        return m_pCObservable->IsObserversAllowed();
                }
                unsafe public void DisallowObservers(bool bAllowed)
                {
                        // Passes bAllowed through unchanged. Any meaning of true or false is
                        // decided by the native side.
                        m_pCObservable->DisallowObservers(bAllowed);
                }

                /// <summary>
                /// Two nulls are equal, and one null against a non-null is not. Otherwise the
                /// result is native pointer identity, so two separate wrappers over the same native
                /// observable compare equal. The casts to object avoid calling this operator
                /// recursively.
                /// </summary>
                public static unsafe bool operator ==(CObservableME lhs, CObservableME rhs)
                {
                        if (null == (object)lhs)
                        {
                                return null == (object)rhs;
                        }
                        else if (null == (object)rhs)
                        {
                                return false;
                        }
                        return (lhs.m_pCObservable == rhs.m_pCObservable) ? true : false;
                }

                public static unsafe bool operator !=(CObservableME lhs, CObservableME rhs)
                {
                        // Mirrors operator ==, including the rule that two nulls count as equal.
                        if (null == (object)lhs)
                        {
                                return null != (object)rhs;
                        }
                        else if (null == (object)rhs)
                        {
                                return true;
                        }
                        return lhs.m_pCObservable != rhs.m_pCObservable ? true : false;
                }

                public object Tag
                {
                        get { return m_Tag; }
                        set { m_Tag = value; }
                }

                /// <summary>
                /// Private and copies nothing. It only returns this.
                /// </summary>
                unsafe private CObservableME op_Assign(CObservableME a)
                {
                        return this;
                }
		#endregion

		#region IDisposable Members

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing
			)
		{
			// The disposing branch calls native_base_clean_up directly, and ReleaseOnFinalize
			// reaches the same routine.
			if (disposing)
			{
				{
					native_base_clean_up();
				}
			}
			else
			{
				ReleaseOnFinalize();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// Keeps the finalizer from running the release a second time.
			GC.SuppressFinalize(this);
		}

		~CObservableME()
		{
			Dispose(false);
		}
		#endregion
	}
}
