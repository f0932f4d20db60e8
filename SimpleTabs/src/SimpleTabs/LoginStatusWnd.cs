using System;
using System.Drawing;
using System.Windows.Forms;

namespace SimpleTabs
{
    public class LoginStatusEventArgs : EventArgs
    {
        public LoginStatusEventArgs(bool exit) { Exit = exit; }
        /// <summary>True when the user asked to exit, false when the session is Connected.</summary>
        public bool Exit { get; private set; }
    }

    /// <summary>
    /// Lists each connection state's message as it comes. Connected raises LoginStatus with Exit
    /// false; the Exit button raises it with Exit true, at any time (after a refused login too).
    /// </summary>
    internal class LoginStatusWnd : Form
    {
        private ICxnStatusMonitor m_Monitor;
        internal ListBox m_lstStates;
        internal Button m_btnExit;

        public event EventHandler<LoginStatusEventArgs> LoginStatus;

        public LoginStatusWnd(ICxnStatusMonitor monitor)
        {
            Text = "SimpleTabs Login Status";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(330, 200);
            m_lstStates = new ListBox { Location = new Point(10, 10), Size = new Size(310, 145), IntegralHeight = false };
            m_btnExit = new Button { Text = "Exit", Location = new Point(245, 165) };
            m_btnExit.Click += delegate { OnLoginStatus(true); };
            Controls.Add(m_lstStates);
            Controls.Add(m_btnExit);

            // States are followed from construction, so the first one, raised by Start before the
            // window shows, is listed too. The window stops following them once it is closed.
            m_Monitor = monitor;
            m_Monitor.CxnStatusChanged += OnCxnStatusChanged;
            FormClosed += delegate { m_Monitor.CxnStatusChanged -= OnCxnStatusChanged; };
        }

        private void OnCxnStatusChanged(object sender, CxnStatusEventArgs e)
        {
            // An empty message (LoggingIn from Start) is shown as the state's name.
            m_lstStates.Items.Add(e.CxnErrorMessage.Length > 0 ? e.CxnErrorMessage : e.State.ToString());
            m_lstStates.TopIndex = m_lstStates.Items.Count - 1;
            if (CxnStates.Connected == e.State)
            {
                OnLoginStatus(false);
            }
        }

        private void OnLoginStatus(bool exit)
        {
            if (null != LoginStatus)
            {
                LoginStatus(this, new LoginStatusEventArgs(exit));
            }
        }
    }
}
