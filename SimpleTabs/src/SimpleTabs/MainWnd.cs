using System;
using System.Drawing;
using System.Windows.Forms;

namespace SimpleTabs
{
    /// <summary>
    /// Holds the profile and search tabs of one session. Closing it shuts down every tab, stops
    /// the session and ends the program.
    /// </summary>
    internal class MainWnd : Form
    {
        private DorraNoNews m_DorraNoNews;
        internal TabControl m_Tabs;
        internal Button m_btnNewProfile, m_btnNewSearch;

        public MainWnd(DorraNoNews news)
        {
            m_DorraNoNews = news;
            SuspendLayout();
            Text = "SimpleTabs";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(940, 775);
            m_btnNewProfile = new Button { Text = "New Profile", Location = new Point(5, 5), AutoSize = true };
            m_btnNewProfile.Click += delegate { OpenTab(new ProfilePage()); };
            m_btnNewSearch = new Button { Text = "New Search", Location = new Point(100, 5), AutoSize = true };
            m_btnNewSearch.Click += delegate { OpenTab(new SearchPage()); };
            m_Tabs = new TabControl { Location = new Point(0, 35), Size = new Size(940, 740) };
            m_Tabs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(m_btnNewProfile);
            Controls.Add(m_btnNewSearch);
            Controls.Add(m_Tabs);
            // Scaled with the font as the pages are, so they fit whatever font the system has.
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ResumeLayout(false);
        }

        internal void OpenTab<T>(T page) where T : UserControl, ITab
        {
            // Start runs before the page is added, because its Load reads what Start creates.
            page.Start(m_DorraNoNews);
            page.TabPageClose += OnTabPageClose;
            page.Dock = DockStyle.Fill;
            TabPage tp = new TabPage(page.TabName);
            tp.Controls.Add(page);
            m_Tabs.TabPages.Add(tp);
            m_Tabs.SelectedTab = tp;
        }

        private void OnTabPageClose(object sender, EventArgs e)
        {
            ((ITab)sender).Shutdown();
            TabPage tp = (TabPage)((Control)sender).Parent;
            m_Tabs.TabPages.Remove(tp);
            tp.Dispose();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            foreach (TabPage tp in m_Tabs.TabPages)
            {
                ((ITab)tp.Controls[0]).Shutdown();
            }
            m_DorraNoNews.Stop();
            base.OnFormClosed(e);
            // The message loop has no main form, so the program ends here.
            Application.Exit();
        }
    }
}
