/*
 * Edits stored login settings and reports the user's choice through LoginContinue. The constructor
 * stacks labelled fields 28 pixels apart and adds a direct/proxy radio pair whose state enables
 * the four proxy fields. Login copies the fields into the LoginInfo object, saves it and raises
 * the event with that same object. Exit raises the event with false and saves nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SimpleTabs
{
    public class LoginContinueEventArgs : EventArgs
    {
        public LoginContinueEventArgs(bool login, ILoginInfo loginInfo)
        {
            Login = login;
            LoginInfo = loginInfo;
        }
        /// <summary>True to log in with LoginInfo, false to exit the program.</summary>
        public bool Login { get; private set; }
        /// <summary>
        /// The object given to the constructor. After Exit it still holds the values as loaded,
        /// because edits are copied in only by Login.
        /// </summary>
        public ILoginInfo LoginInfo { get; private set; }
    }

    /// <summary>
    /// Edits the login settings. Login saves them and raises LoginContinue with Login true; Exit
    /// raises it with Login false. The handler closes the window.
    /// </summary>
    internal class LoginWnd : Form
    {
        /// <summary>
        /// The settings object that Login writes back and saves.
        /// </summary>
        private LoginInfo m_LoginInfo;
        internal TextBox m_txtUser, m_txtPassword, m_txtHost, m_txtPort, m_txtProxyHost, m_txtProxyPort, m_txtProxyUser, m_txtProxyPassword;
        internal RadioButton m_rdDirect, m_rdProxy;
        internal Button m_btnLogin, m_btnExit;

        public event EventHandler<LoginContinueEventArgs> LoginContinue;

        public LoginWnd(LoginInfo loginInfo)
        {
            m_LoginInfo = loginInfo;
            Text = "SimpleTabs Login";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // Without a close box the window is left only through Login or Exit, so the program
            // always hears which one.
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(330, 320);

            // Top of the next row. Field advances it after each row.
            int y = 10;
            m_txtUser = Field("User:", loginInfo.UserName, ref y);
            m_txtPassword = Field("Password:", loginInfo.Password, ref y);
            m_txtPassword.UseSystemPasswordChar = true;
            m_txtHost = Field("Server host:", loginInfo.ServerHost, ref y);
            m_txtPort = Field("Server port:", loginInfo.ServerPort, ref y);
            // Exactly one button starts checked, set from DirectConnection. Because the two share
            // a container, checking one clears the other.
            m_rdDirect = new RadioButton { Text = "Direct connection", Location = new Point(10, y), AutoSize = true, Checked = loginInfo.DirectConnection };
            m_rdProxy = new RadioButton { Text = "HTTP proxy", Location = new Point(170, y), AutoSize = true, Checked = !loginInfo.DirectConnection };
            // Only the proxy button is handled, since any toggle changes both buttons' Checked
            // state.
            m_rdProxy.CheckedChanged += delegate { EnableProxyFields(); };
            Controls.Add(m_rdDirect);
            Controls.Add(m_rdProxy);
            // The radio row takes 30 pixels, 2 more than a field row.
            y += 30;
            m_txtProxyHost = Field("Proxy host:", loginInfo.ProxyServerName, ref y);
            m_txtProxyPort = Field("Proxy port:", loginInfo.ProxyServerPort, ref y);
            m_txtProxyUser = Field("Proxy user:", loginInfo.ProxyUserName, ref y);
            m_txtProxyPassword = Field("Proxy password:", loginInfo.ProxyPassword, ref y);
            m_txtProxyPassword.UseSystemPasswordChar = true;
            // Checked was set in the initializers before CheckedChanged was hooked, so no event
            // ran. This call sets the proxy fields' starting state.
            EnableProxyFields();

            // Four fields (y=122), the radio row (152) and four more fields leave y at 264, so the
            // buttons sit at 269 within the 320-pixel client area.
            m_btnLogin = new Button { Text = "Login", Location = new Point(150, y + 5) };
            // Saving comes first, so the handler receives settings already stored.
            m_btnLogin.Click += delegate { SaveData(); OnLoginContinue(true); };
            m_btnExit = new Button { Text = "Exit", Location = new Point(240, y + 5) };
            m_btnExit.Click += delegate { OnLoginContinue(false); };
            Controls.Add(m_btnLogin);
            Controls.Add(m_btnExit);
            AcceptButton = m_btnLogin;
        }

        private TextBox Field(string label, string value, ref int y)
        {
            // The label sits 3 pixels lower than the box so their text lines up.
            Controls.Add(new Label { Text = label, Location = new Point(10, y + 3), AutoSize = true });
            TextBox txt = new TextBox { Text = value, Location = new Point(110, y), Width = 205 };
            Controls.Add(txt);
            y += 28;
            return txt;
        }

        private void EnableProxyFields()
        {
            // Disabled proxy fields keep their text, and SaveData still saves it.
            m_txtProxyHost.Enabled = m_txtProxyPort.Enabled = m_txtProxyUser.Enabled = m_txtProxyPassword.Enabled = m_rdProxy.Checked;
        }

        private void SaveData()
        {
            // Names, hosts and ports are trimmed. Both passwords are stored as typed.
            m_LoginInfo.UserName = m_txtUser.Text.Trim();
            m_LoginInfo.Password = m_txtPassword.Text;
            m_LoginInfo.ServerHost = m_txtHost.Text.Trim();
            m_LoginInfo.ServerPort = m_txtPort.Text.Trim();
            // Only the direct button is read. The proxy choice is its opposite.
            m_LoginInfo.DirectConnection = m_rdDirect.Checked;
            m_LoginInfo.ProxyServerName = m_txtProxyHost.Text.Trim();
            m_LoginInfo.ProxyServerPort = m_txtProxyPort.Text.Trim();
            m_LoginInfo.ProxyUserName = m_txtProxyUser.Text.Trim();
            m_LoginInfo.ProxyPassword = m_txtProxyPassword.Text;
            m_LoginInfo.Save();
        }

        private void OnLoginContinue(bool login)
        {
            // With no handler attached, neither button has any effect, and the window has no close
            // box.
            if (null != LoginContinue)
            {
                LoginContinue(this, new LoginContinueEventArgs(login, m_LoginInfo));
            }
        }
    }
}
