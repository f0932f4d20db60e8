/*
 * Gathers login and proxy settings and hands them to the login interaction as authentication info
 * plus network settings. The constructor lays out eight labelled text boxes, 30 pixels apart, with
 * the server host and port prefilled. Connect hides the form and calls LoginContinue. Exit calls
 * LoginCancel. The proxy type is "HTTP Proxy" only when a proxy host is entered.
 */
using System;
using System.Windows.Forms;
using obveRa;

namespace LormeLor
{
    /// <summary>
    /// The login dialog: user, password, the server's host and port, and an HTTP proxy when its
    /// host is given. Connect hands them on; Exit cancels.
    /// </summary>
    public class LoginForm : Form
    {
        readonly ILoginCredentialInteraction m_Interaction;
        internal readonly TextBox user = new TextBox(), password = new TextBox(), host = new TextBox(), port = new TextBox(),
            proxyHost = new TextBox(), proxyPort = new TextBox(), proxyUser = new TextBox(), proxyPassword = new TextBox();
        internal readonly Button connectBtn;

        public LoginForm(ILoginCredentialInteraction interaction)
        {
            m_Interaction = interaction;
            Text = "LormeLor log in";
            ClientSize = new System.Drawing.Size(300, 285);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            password.PasswordChar = proxyPassword.PasswordChar = '*';
            int y = 10;
            // Each tuple holds a label, its box and the box's starting text. Eight rows starting
            // at y=10 leave y at 250 after the loop, so the buttons sit at 255.
            foreach (Tuple<string, TextBox, string> f in new[] {
                Tuple.Create("User:", user, ""), Tuple.Create("Password:", password, ""),
                Tuple.Create("Server host:", host, "127.0.0.1"), Tuple.Create("Server port:", port, "5999"),
                Tuple.Create("Proxy host:", proxyHost, ""), Tuple.Create("Proxy port:", proxyPort, ""),
                Tuple.Create("Proxy user:", proxyUser, ""), Tuple.Create("Proxy password:", proxyPassword, "") })
            {
                this.Put(new Label(), 10, y + 3, 95, f.Item1);
                this.Put(f.Item2, 110, y, 180, f.Item3);
                y += 30;
            }
            // As the AcceptButton, Connect is also triggered by pressing Enter.
            AcceptButton = connectBtn = this.Button(110, y + 5, 85, "Connect", connectBtn_Click);
            this.Button(205, y + 5, 85, "Exit", (s, e) => m_Interaction.LoginCancel());
        }

        void connectBtn_Click(object sender, EventArgs e)
        {
            // The form is hidden rather than closed, so it and its entries are kept.
            Hide();
            // User, host and both ports are trimmed. Passwords and the proxy user are passed as
            // typed. A proxy host of only spaces trims to empty and so gives an empty proxy type.
            m_Interaction.LoginContinue(
                new CNewsTradeAuthInfoME(user.Text.Trim(), password.Text, "", "LormeLor", Program.TheAppVersion),
                new CNewsTradeNetworkSettingInfoME(new CInetAddrME(host.Text.Trim(), port.Text.Trim()),
                    new CInetAddrME(proxyHost.Text.Trim(), proxyPort.Text.Trim()), new CAuthenticationInfoME(proxyUser.Text, proxyPassword.Text),
                    proxyHost.Text.Trim().Length == 0 ? "" : "HTTP Proxy"));
        }
    }
}
