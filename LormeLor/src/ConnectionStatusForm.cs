/*
 * Shows a running, timestamped log of one session's connection progress and passes each outcome on
 * to the interaction object. Connecting clears the log, records the target and shows the window.
 * StatusUpdate logs every status, then hides the window and reports Connected, or shows it and
 * reports Disconnected. Cancel and Exit call the interaction directly.
 */
using System;
using System.Windows.Forms;

namespace LormeLor
{
    /// <summary>
    /// Follows the session's connection statuses: shown while connecting, disconnected (the
    /// session retries) or ended, hidden once connected. Cancel goes back to the login; Exit ends
    /// the program.
    /// </summary>
    public class ConnectionStatusForm : Form
    {
        readonly IConnectionStatusInteraction m_Interaction;
        internal readonly Label state = new Label();
        internal readonly ListBox statusList = new ListBox();

        public ConnectionStatusForm(IConnectionStatusInteraction interaction)
        {
            m_Interaction = interaction;
            Text = "LormeLor connection status";
            ClientSize = new System.Drawing.Size(420, 230);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // With no close box, the window is left only through Cancel, Exit or a connected
            // status.
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            this.Put(state, 10, 10, 400, "");
            this.Put(statusList, 10, 35, 400, "").Height = 150;
            this.Button(230, 195, 85, "Cancel", (s, e) => m_Interaction.CxnStatusCancel());
            this.Button(325, 195, 85, "Exit", (s, e) => m_Interaction.CxnStatusExit());
        }

        public void Connecting(string who)
        {
            statusList.Items.Clear();
            Note("Connecting: " + who);
            Show();
        }

        public void StatusUpdate(bool connected, bool final, string text)
        {
            // Connected takes precedence over final: connected=false with final=true gives
            // "Session ended: ". Final and non-final losses both reach the else branch, so both
            // show the window and report Disconnected.
            Note((connected ? "Connected: " : final ? "Session ended: " : "Disconnected, reconnecting: ") + text);
            if (connected)
            {
                Hide();
                m_Interaction.CxnStatusConnected();
            }
            else
            {
                Show();
                m_Interaction.CxnStatusDisconnected();
            }
        }

        void Note(string text)
        {
            state.Text = text;
            // Add returns the new entry's index, and setting TopIndex to it scrolls the list to
            // the newest line.
            statusList.TopIndex = statusList.Items.Add(DateTime.Now.ToString("HH:mm:ss  ") + text);
        }
    }
}
