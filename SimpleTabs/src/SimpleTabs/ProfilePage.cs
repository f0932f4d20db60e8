/*
 * Binds one news profile to a tab page. Start creates the profile and a story reader from a
 * DorraNoNews instance and subscribes to their notifications, and Shutdown unsubscribes and
 * releases both. SaveData copies the filter box, check boxes and metadata radio buttons into the
 * profile, and LoadData reads them back when the control loads. Profile and reader notifications
 * are passed with BeginInvoke to the UI thread, where headlines and story text go to the
 * HeadlineContext view and errors go to a message box. Start must be called before the control
 * loads, because LoadData and TabName read m_Profile.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using obveRa;


namespace SimpleTabs
{
    public partial class ProfilePage : UserControl, ITab
    {
        private DorraNoNews m_DorraNoNews;
        private CProfileME m_Profile;
        private CNewsStoryME m_StoryRead;

        public ProfilePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each object gets its observer right after it is created. The headline view's
        /// ReadStoryEvent is wired last, so any story request finds m_StoryRead already set.
        /// </summary>
        public void Start(DorraNoNews news)
        {
            m_DorraNoNews = news;
            string profileName = m_DorraNoNews.ProfileMgr.GetAvailableProfileName();

            m_Profile = m_DorraNoNews.ProfileMgr.NewProfile(profileName);
            m_Profile.AddObserver(new ObserverUpdateEventHandler(ProfileEventHandler));

            m_StoryRead = m_DorraNoNews.MakeStoryReader();
            m_StoryRead.AddObserver(new ObserverUpdateEventHandler(StoryReadEventHandler));

            m_HLContext.ReadStoryEvent += new ReadStoryEventHandler(OnReadStoryEvent);
        }

        public void Shutdown()
        {
            // A new delegate for the same method and instance compares equal to the one given to
            // AddObserver, which is how the earlier registration is named here. After Shutdown
            // both fields are null, so TabName or a late notification would throw.
            m_Profile.RemoveObserver(new ObserverUpdateEventHandler(ProfileEventHandler));
            m_Profile.Delete();
            m_Profile = null;

            m_StoryRead.RemoveObserver(new ObserverUpdateEventHandler(StoryReadEventHandler));
            m_StoryRead.Dispose();
            m_StoryRead = null;
        }

        public event EventHandler TabPageClose;

        public string TabName
        {
            get
            {
                return m_Profile.ProfileName();
            }
        }

        /// <summary>
        /// Sets the resource id and style sheet on the reader before asking for text. The text is
        /// not taken from this call; StoryReadEventHandler reads it from the reader when notified.
        /// </summary>
        private void OnReadStoryEvent(string rid, string format)
        {
            m_StoryRead.ResourceID(rid);
            m_StoryRead.StyleSheet(format);
            m_StoryRead.GetStoryText();
        }

        /// <summary>
        /// Runs on whatever thread the reader notifies from. The error or story text is read here,
        /// then BeginInvoke posts it to the thread that owns the control, where the UI may be
        /// changed.
        /// </summary>
        private void StoryReadEventHandler(CObservableME Observable)
        {
            if (Observable.IsError())
            {
                this.BeginInvoke(new TextMessageHandler(ProfileErrorHandler), "Story read error: " + m_StoryRead.ErrorMessage());
            }
            else
            {
                this.BeginInvoke(new TextMessageHandler(StoryReadHandler), m_StoryRead.StoryText());
            }
        }

        private void StoryReadHandler(string story)
        {
            m_HLContext.StoryText = story;
        }

        /// <summary>
        /// Follows the same pattern for the profile. An error shows as "&lt;profile name&gt; error:
        /// &lt;message&gt;"; otherwise the profile's headline list goes to ProfileHeadlinesHandler
        /// on the UI thread.
        /// </summary>
        private void ProfileEventHandler(CObservableME Observable)
        {
            if (Observable.IsError())
            {
                this.BeginInvoke(new TextMessageHandler(ProfileErrorHandler), string.Format("{0} error: {1}", m_Profile.ProfileName(), m_Profile.ErrorMessage()));
            }
            else
            {
                this.BeginInvoke(new HeadlinesHandler(ProfileHeadlinesHandler), m_Profile.GetHeadLines());
            }
        }

        private delegate void HeadlinesHandler(List<CHeadLineME> headlines);
        private void ProfileHeadlinesHandler(List<CHeadLineME> headlines)
        {
            m_HLContext.AddNewHeadlines(headlines);
        }

        private delegate void TextMessageHandler(string errmsg);
        private void ProfileErrorHandler(string errmsg)
        {
            MessageBox.Show(errmsg);
        }

        private void ProfilePage_Load(object sender, EventArgs e)
        {
            LoadData();
        }

        /// <summary>
        /// Copies the profile into the controls. A MetaDataType matching none of the four values
        /// leaves the radio group as it was, which after construction is None.
        /// </summary>
        private void LoadData()
        {
            m_txtFilterString.Text = m_Profile.FilterString;
            m_chkBackFills.Checked = m_Profile.OldHistory;
            m_chkShowAll.Checked = m_Profile.ShowAll;
            if (m_Profile.MetaDataType == METADATA_TYPE_ME.METADATA_TYPE_NONE)
            {
                m_rdMetaDataNone.Checked = true;
            }
            else if (m_Profile.MetaDataType == METADATA_TYPE_ME.METADATA_TYPE_TICKERS)
            {
                m_rdMetaDataTickerOnly.Checked = true;
            }
            else if (m_Profile.MetaDataType == METADATA_TYPE_ME.METADATA_TYPE_CODES)
            {
                m_rdMetaDataCodesOnly.Checked = true;
            }
            else if (m_Profile.MetaDataType == METADATA_TYPE_ME.METADATA_TYPE_BOTH)
            {
                m_rdMetaDataTickerCodes.Checked = true;
            }
        }
        /// <summary>
        /// Does the reverse of LoadData. The filter is trimmed, so "  abc " is stored as "abc".
        /// </summary>
        private void SaveData()
        {
            m_Profile.FilterString = m_txtFilterString.Text.Trim();
            m_Profile.OldHistory = m_chkBackFills.Checked;
            m_Profile.ShowAll = m_chkShowAll.Checked;
            if (m_rdMetaDataNone.Checked)
            {
                m_Profile.MetaDataType = METADATA_TYPE_ME.METADATA_TYPE_NONE;
            }
            else if (m_rdMetaDataTickerOnly.Checked)
            {
                m_Profile.MetaDataType = METADATA_TYPE_ME.METADATA_TYPE_TICKERS;
            }
            else if (m_rdMetaDataCodesOnly.Checked)
            {
                m_Profile.MetaDataType = METADATA_TYPE_ME.METADATA_TYPE_CODES;
            }
            else if (m_rdMetaDataTickerCodes.Checked)
            {
                m_Profile.MetaDataType = METADATA_TYPE_ME.METADATA_TYPE_BOTH;
            }
        }
        /// <summary>
        /// Headlines are cleared and settings saved before Update, so the update carries the new
        /// settings. If the profile is not yet draining, StartDraining follows Update; otherwise
        /// Update alone runs.
        /// </summary>
        private void m_btnSubmit_Click(object sender, EventArgs e)
        {
            m_HLContext.ClearHeadlines();
            SaveData();
            if (m_Profile.IsProfileDrainingState())
            {
                m_Profile.Update();
            }
            else
            {
                m_Profile.Update();
                m_Profile.StartDraining();
            }
        }

        /// <summary>
        /// Works like Submit, but never starts draining.
        /// </summary>
        private void m_btnUpdate_Click(object sender, EventArgs e)
        {
            m_HLContext.ClearHeadlines();
            SaveData();
            m_Profile.Update();
        }

        /// <summary>
        /// Raises TabPageClose with null event args; with no subscriber, nothing happens.
        /// </summary>
        private void m_btnClose_Click(object sender, EventArgs e)
        {
            if (TabPageClose != null)
            {
                TabPageClose(this, null);
            }
        }

        /// <summary>
        /// The dialog is seeded with the profile's wire codes, as included or excluded according to
        /// Include(). On OK, choosing all wires calls ExcludeWires with an empty string; otherwise
        /// the shorter code string is sent, and ties go to include. Example: included "A,B" (3
        /// characters) against excluded "C,D,E,F" (7) calls IncludeWires("A,B").
        /// </summary>
        private void m_btnSelectWires_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            WiresSelectionWnd wndws = new WiresSelectionWnd(m_DorraNoNews.EntitledWires);
            if (m_Profile.Include())
            {
                wndws.IncludedWireCodes = m_Profile.Wires();
            }
            else
            {
                wndws.ExcludedWireCodes = m_Profile.Wires();
            }
            if (wndws.ShowDialog() == DialogResult.OK)
            {
                if (wndws.AllWiresIncluded)
                {
                    m_Profile.ExcludeWires("");
                }
                else
                {
                    string includedCodes = wndws.IncludedWireCodes;
                    string excludedCodes = wndws.ExcludedWireCodes;
                    if (includedCodes.Length <= excludedCodes.Length)
                    {
                        m_Profile.IncludeWires(includedCodes);
                    }
                    else
                    {
                        m_Profile.ExcludeWires(excludedCodes);
                    }
                }
            }
        }
    }
}
