/*
 * Holds the server and proxy settings used to log in and saves them as nine lines in
 * LoginInfo.txt, resolved against the current directory. Both passwords are encrypted with the
 * Windows data protection API for the current user and stored as Base64; the other values are
 * written as plain text. Save and Retrieve must keep the same line order. Both swallow every
 * exception, so a failed write is silent and a failed read leaves unread settings as they were.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace SimpleTabs
{
    internal class LoginInfo : ILoginInfo
    {
        private string m_UserName = String.Empty;
        private string m_Password = String.Empty;
        private string m_ServerHost = String.Empty;
        private string m_ServerPort = "443";
        private bool m_DirectInternetCxn = true;
        private string m_ProxyServerName = String.Empty;
        private string m_ProxyServerPort = "8888";
        private string m_ProxyUserName = String.Empty;
        private string m_ProxyPassword = String.Empty;

        private static string FileName
        {
            get { return "LoginInfo.txt"; }
        }

        /// <summary>
        /// Null and empty values pass through unencrypted, so an empty password is saved as an
        /// empty line.
        /// </summary>
        private static string Protect(string value)
        {
            if (String.IsNullOrEmpty(value)) return value;
            byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        /// <summary>
        /// Input that is not Base64, or cannot be decrypted for this Windows user, is returned
        /// unchanged, so a plain-text line is used as written.
        /// </summary>
        private static string Unprotect(string value)
        {
            if (String.IsNullOrEmpty(value)) return value;
            try
            {
                byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(value), null, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(data);
            }
            catch (FormatException) { return value; }
            catch (CryptographicException) { return value; }
        }

        #region ILoginInfo Members
        public string UserName
        {
            set { m_UserName = value; }
            get { return m_UserName; }
        }

        public string Password
        {
            get { return m_Password; }
            set { m_Password = value; }
        }

        public string ServerHost
        {
            get { return m_ServerHost; }
            set { m_ServerHost = value; }
        }

        public string ServerPort
        {
            get { return m_ServerPort; }
            set { m_ServerPort = value; }
        }

        public bool DirectConnection
        {
            get { return m_DirectInternetCxn; }
            set { m_DirectInternetCxn = value; }
        }

        public string ProxyServerName
        {
            get { return m_ProxyServerName; }
            set { m_ProxyServerName = value; }
        }

        public string ProxyServerPort
        {
            get { return m_ProxyServerPort; }
            set { m_ProxyServerPort = value; }
        }

        public string ProxyUserName
        {
            get { return m_ProxyUserName; }
            set { m_ProxyUserName = value; }
        }

        public string ProxyPassword
        {
            get { return m_ProxyPassword; }
            set { m_ProxyPassword = value; }
        }
        #endregion

        public void Save()
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                StringWriter sw = new StringWriter(sb);

                sw.WriteLine(UserName);
                sw.WriteLine(Protect(Password));
                sw.WriteLine(ServerHost);
                sw.WriteLine(ServerPort);
                // bool.ToString writes True or False, which bool.Parse in Retrieve accepts.
                sw.WriteLine(DirectConnection.ToString());
                sw.WriteLine(ProxyServerName);
                sw.WriteLine(ProxyServerPort);
                sw.WriteLine(ProxyUserName);
                sw.WriteLine(Protect(ProxyPassword));
                sw.Flush();

                System.IO.File.WriteAllText(FileName, sb.ToString());
            }
            catch (Exception) { }   // Ignore
        }

        /// <summary>
        /// Reads the lines in the order Save wrote them and stops at the first exception. A missing
        /// file changes nothing. With only eight lines, ProxyPassword becomes null, because
        /// ReadLine returns null and Unprotect passes it through. Fewer than five lines makes
        /// bool.Parse throw, keeping only the fields read so far.
        /// </summary>
        public void Retrieve()
        {
            try
            {

                string all = System.IO.File.ReadAllText(FileName);
                StringReader sr = new StringReader(all);
                UserName = sr.ReadLine();
                Password = Unprotect(sr.ReadLine());
                ServerHost = sr.ReadLine();
                ServerPort = sr.ReadLine();
                DirectConnection = bool.Parse(sr.ReadLine());
                ProxyServerName = sr.ReadLine();
                ProxyServerPort = sr.ReadLine();
                ProxyUserName = sr.ReadLine();
                ProxyPassword = Unprotect(sr.ReadLine());
            }
            catch (Exception) { }  // Ignore
        }
    }
}
