/*
 * Modal dialog that lists topic code names with checkboxes and returns the checked ones. The
 * constructor adds one row per CTopicCodeME and keeps its description in the row's Tag, which is
 * shown when the row is selected. Add rebuilds the selection from the checked rows and returns OK.
 * Cancel empties it and returns Cancel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using obveRa;

namespace LormeLor
{
    public partial class TopicCodeSelectionForm : Form
    {
        #region construction stuff

        /// <summary>
        /// SelectedList returns this same list instance, not a copy.
        /// </summary>
        private List<string> selectedTopicCodes = new List<string>();

        public TopicCodeSelectionForm(List<CTopicCodeME> tclist)
        {
            InitializeComponent();

            foreach (CTopicCodeME tc in tclist)
            {
                ListViewItem item = topicCodeList.Items.Add(tc.TopicCodeName());
                // The Tag holds the description text that topicCodeList_ItemSelectionChanged shows
                // later.
                item.Tag = tc.TopicCodeDescription();
            }
        }
        #endregion

        private void cancelBtn_Click(object sender, EventArgs e)
        {
            selectedTopicCodes.Clear();
            this.DialogResult = DialogResult.Cancel;
        }

        private void addBtn_Click(object sender, EventArgs e)
        {
            // The selection is cleared first, so it holds only the rows checked when Add is
            // pressed.
            selectedTopicCodes.Clear();
            foreach (ListViewItem item in topicCodeList.Items)
            {
                if (item.Checked)
                {
                    selectedTopicCodes.Add(item.Text);
                }
            }

            this.DialogResult = DialogResult.OK;
        }

        #region public properites

        public bool anySelected
        {
            get
            {
                // True only after Add found at least one checked row; Cancel always leaves it
                // false.
                return (0 != selectedTopicCodes.Count);
            }
        }

        public List<string> SelectedList
        {
            get
            {
                return selectedTopicCodes;
            }
        }

        #endregion

        #region UI events

        private void topicCodeList_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Deselection events are ignored, so the label keeps the last description until
            // another row is selected.
            if (e.IsSelected)
            {
                topicCodeDescription.Text = e.Item.Tag.ToString();
            }
        }

        #endregion

        private void learnMore_Click(object sender, MouseEventArgs e)
        {
            Control control = sender as Control;
            string text = learnMoreToolTip.GetToolTip(control);
            using (LearnMoreMessageBox learnMore = new LearnMoreMessageBox(control, text))
                learnMore.ShowDialog();

        }
    }
}
