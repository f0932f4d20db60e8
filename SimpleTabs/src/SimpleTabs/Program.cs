/*
 * Starts the client. It shows a login window; on continue it creates a DorraNoNews, starts it with
 * the login details and shows a status window. When that window reports, the program either exits
 * or opens the main window on the same DorraNoNews.
 */
using System;
using System.Windows.Forms;
using VCCSharpSimpleInTabs.Properties;

namespace SimpleTabs
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            LoginInfo linfo = new LoginInfo();
            linfo.Retrieve();

            LoginWnd wnd = new LoginWnd(linfo);
            wnd.LoginContinue += OnLoginContinue;

            wnd.Show();
            // Runs the message loop with no main form, so closing a window does not end the
            // program; the loop ends when Application.Exit is called.
            Application.Run();
        }

        static void OnLoginContinue(object sender, LoginContinueEventArgs e)
        {
            (sender as Form).Close();

            // The login window is already closed, so a declined login must exit, since no window
            // would remain.
            if (e.Login)
            {
                DorraNoNews news = new DorraNoNews();
                LoginStatusWnd wndlogin = new LoginStatusWnd(news);
                // Tag keeps the DorraNoNews so OnLoginStatus can recover it from the sender and
                // pass it to MainWnd.
                wndlogin.Tag = news;
                wndlogin.LoginStatus += OnLoginStatus;

                news.Start(e.LoginInfo);

                wndlogin.Show();
            }
            else
            {
                Application.Exit();
            }
        }

        static void OnLoginStatus(object sender, LoginStatusEventArgs e)
        {
            if (e.Exit)
            {
                Application.Exit();
            }
            else
            {
                LoginStatusWnd wndlogin = sender as LoginStatusWnd;
                DorraNoNews news = wndlogin.Tag as DorraNoNews;
                wndlogin.Close();

                MainWnd wndmain = new MainWnd(news);
                wndmain.Show();
            }
        }
    }
}
