/*
 * Holds an observable, the update handler delegate for it, and a native lock pointer. On disposal
 * it drops both managed references. Whether disposal comes through Dispose() or the finalizer
 * path, the effect on the fields is the same.
 */
using obveRa;
using System;

namespace obveRa
{
    public class CCrossDomainBridge : IDisposable
    {
        ObserverUpdateEventHandler m_UpdateHandlers;
        CObservableME m_CObservableME;
        /// <summary>
        /// Stored exactly as passed to the constructor. Disposal clears only the two managed
        /// references and leaves this pointer set.
        /// </summary>
        unsafe daldatra.CLock* m_rSyncLock;

        #region Constructors
        unsafe public CCrossDomainBridge(
                CObservableME        observable,
                ObserverUpdateEventHandler updateHandlers,
                daldatra.CLock* rSyncLock
                )
        {
                m_UpdateHandlers = updateHandlers;
                m_CObservableME = observable;
                m_rSyncLock = rSyncLock;
        }
        #endregion
        private void ReleaseOnDispose()
        {
                m_UpdateHandlers = null;
                m_CObservableME = null;
        }

        private void ReleaseOnFinalize()
        {
                m_UpdateHandlers = null;
                m_CObservableME = null;
        }
        #region IDisposable Members

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing
            )
        {
            // The disposing branch clears the two references inline. The other branch reaches the
            // same result through ReleaseOnFinalize.
            if (disposing)
            {
                m_UpdateHandlers = null;
                m_CObservableME = null;
            }
            else
            {
                ReleaseOnFinalize();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // The class declares no finalizer, so this call has no finalizer of its own to cancel.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
