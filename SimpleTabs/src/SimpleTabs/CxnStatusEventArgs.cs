/*
 * Carries a connection state and its message text to subscribers of a status event; both values
 * are fixed at construction and read-only.
 */
using System;

namespace SimpleTabs
{
    public class CxnStatusEventArgs : EventArgs
    {
        public CxnStatusEventArgs(CxnStates state, string errmsg)
        {
            m_State = state;
            m_ErrMsg = errmsg;
        }
        public CxnStates State { get { return m_State; } }
        public string CxnErrorMessage { get { return m_ErrMsg; } }
        private CxnStates m_State;
        private string m_ErrMsg;
    }
}
