/*
 * Dialog that searches ticker symbols by company name and gathers the rows the user checks into
 * one slash-prefixed string. The constructor gets a lookup object from the passed CNewsTradeME and
 * registers TickerSymbolUpdate as its observer. Each notification is copied into a response
 * message and marshalled to the UI thread, where TickerSymbolUpdateProcessor appends rows and
 * updates the column header. Before each new search and on Done, the checked rows are added to the
 * accumulated string, so picks from several searches are kept. Closing the form removes the
 * observer and disposes the lookup object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using obveRa;

namespace LormeLor
{
    public partial class SymbolLookup : Form
    {
        /// <summary>
        /// Matches TickerSymbolUpdateProcessor's signature so BeginInvoke can queue it with the
        /// response as its argument.
        /// </summary>
        public delegate void TickerSymbolUpdateProcessorHandler(TickerSymbolLookupResponseMessage response);


        /// <summary>
        /// Empty until the first checked ticker is added; AccumulateTickers uses the empty case to
        /// skip the leading space, so checking IBM and MSFT gives "/IBM /MSFT".
        /// </summary>
        string accumulatedSelectedTickers = "";

        public SymbolLookup(CNewsTradeME nt)
        {
            InitializeComponent();
            tickerSymbolLookup = nt.MakeTickerSymbolLookupObject();
            // From here on, every notification from the lookup object runs TickerSymbolUpdate
            // until the form closes.
            tickerSymbolLookup.AddObserver(TickerSymbolUpdate);
        }

        
        private void TickerSymbolUpdate(CObservableME Observable)
        {
            // This local shadows the field of the same name and refers to the object that sent the
            // notification.
            CTickerSymbolLookupME tickerSymbolLookup = Observable as CTickerSymbolLookupME;
            // End, the error state, the error text and the records are read now, on the notifying
            // thread, so the processor works from this snapshot.
            TickerSymbolLookupResponseMessage response = new TickerSymbolLookupResponseMessage(tickerSymbolLookup.End,
                                                                                                tickerSymbolLookup.IsError(),
                                                                                                tickerSymbolLookup.ErrorMessage(),
                                                                                                tickerSymbolLookup.InstantCompanyRecords());
            // BeginInvoke queues the processor on the thread that owns the form's handle, so the
            // controls are only touched there. The callback returns without waiting for it.
            this.BeginInvoke(new TickerSymbolUpdateProcessorHandler(TickerSymbolUpdateProcessor), response);
            return;

        }

        private void TickerSymbolUpdateProcessor(TickerSymbolLookupResponseMessage response)
        {
            // Only the final response restores the idle image and re-enables Look Up. This runs
            // before the error check, so a final error response still resets them.
            if (response.IsEnd)
            {
                activityIndicator.Image = LormeLor.Properties.Resources.logoImage;
                btnLookUp.Enabled = true;
            }

            if (response.isError)
            {
                // An error response shows its message and adds no rows.
                MessageBox.Show(response.ErrorMessage);
                return;
            }

            try
            {
                List<CTickerSymbolLookupME.CCompanyRecordME> tickerSymbols = response.TickerSymbols;

                foreach (CTickerSymbolLookupME.CCompanyRecordME rec in tickerSymbols)
                {
                    // Rows are appended, never replaced, so the header count below is the running
                    // total since the last Clear in LookUp.
                    ListViewItem newItem = tickerSymbolList.Items.Add(rec.Ticker());
                    newItem.SubItems.Add(rec.CompanyName());
                }

                // For example, a partial batch that brings the total to 12 shows "Streaming
                // records - 12", and the final response with 40 rows shows "Company Name - 40
                // found".
                if(response.IsEnd)
                    nameColumn.Text = "Company Name - " + tickerSymbolList.Items.Count.ToString() + " found";
                else
                    nameColumn.Text = "Streaming records - " + tickerSymbolList.Items.Count.ToString();


            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        private void SymbolLookup_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing stops notifications to this form, then disposes the lookup object and clears
            // the field.
            tickerSymbolLookup.RemoveObserver(TickerSymbolUpdate);
            tickerSymbolLookup.Dispose();
            tickerSymbolLookup = null;
        }

        private void lookUpBtn_Click(object sender, EventArgs e)
        {
            LookUp();
        }

        private void doneBtn_Click(object sender, EventArgs e)
        {
            AccumulateTickers();
            // When the form is shown with ShowDialog, setting DialogResult closes it, and the
            // caller can then read selectedTickers.
            this.DialogResult = DialogResult.OK;
        }

        public string selectedTickers
        {
            get
            {
                return accumulatedSelectedTickers;
            }
        }

        private void searchingName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // The empty-name check applies only to the Enter path; the Look Up button calls
                // LookUp with whatever text is present.
                if (searchingName.Text.Length == 0)
                {
                   MessageBox.Show("Please enter a partial or complete company name to search", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                LookUp();

            }
        }

        private void LookUp()
        {
            // Checked rows from the previous results are saved before Clear wipes them, which is
            // how picks carry across searches.
            AccumulateTickers();
            tickerSymbolList.Items.Clear();
            // When LookUp returns false, the indicator and the button keep their idle state.
            if (!tickerSymbolLookup.LookUp(searchingName.Text))
            {
                MessageBox.Show("Ticker symbol lookup failed", "Error");
                return;
            }
            // The activity image and the disabled button stay until a response with IsEnd arrives.
            activityIndicator.Image = LormeLor.Properties.Resources.ntActivity;
            btnLookUp.Enabled = false;
        }

        private void AccumulateTickers()
        {
            foreach (ListViewItem item in tickerSymbolList.Items)
            {
                if (item.Checked && item.Text.Length > 0)
                {
                    // The first ticker gets no leading space; each later one is appended as " /"
                    // plus the ticker.
                    if (0 == accumulatedSelectedTickers.Length)
                    {
                        accumulatedSelectedTickers = "/" + item.Text;
                    }
                    else
                    {
                        accumulatedSelectedTickers += " /" + item.Text;
                    }
                }
            }

        }

        private void learnMore_Click(object sender, MouseEventArgs e)
        {
            Control control = sender as Control;
            string text = learnMoreToolTip.GetToolTip(control);
            // The modal box shows the same text as the link's tooltip, and using disposes it once
            // it closes.
            using (LearnMoreMessageBox learnMore = new LearnMoreMessageBox(control, text))
                learnMore.ShowDialog();

        }
    }
}
