/*
 * Tracks a list of forms so they can be closed, hidden or restored together. HideAllForms saves
 * each form's visibility in a caller's dictionary keyed by window title, and ShowAllForms reads it
 * back, so it needs a dictionary filled by an earlier hide.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace LormeLor
{
    public class FormTracker : IFormTracker
    {
        private List<Form> newsTradeCleanableFrms = new List<Form>();
  
        public void AddForm(Form frm)
        {
            newsTradeCleanableFrms.Add(frm);
        }

        public void RemoveForm(Form frm)
        {
            newsTradeCleanableFrms.Remove(frm);
        }
        public void CloseAllForms()
        {
            foreach(Form frm in newsTradeCleanableFrms)  
            {
                frm.Close();
            }
            newsTradeCleanableFrms.Clear();
        }  

        public void HideAllForms(Dictionary<string, bool> visibilityMemory)
        {
            foreach(Form frm in newsTradeCleanableFrms)
            {
                // Add throws if two tracked forms share a title or the dictionary still holds
                // entries from a previous hide.
                visibilityMemory.Add(frm.Text, frm.Visible);
                frm.Visible = false;
            }
        }

        public void ShowAllForms(Dictionary<string, bool> visibilityMemory)
        {
            foreach (Form frm in newsTradeCleanableFrms)
            {
                // Throws if a form was added or retitled since the hide.
                frm.Visible = visibilityMemory[frm.Text];
            }
        }

        public void Copy( FormTracker rhs )
        {
            newsTradeCleanableFrms.Clear();
            // Both trackers then hold references to the same Form objects.
            foreach (Form frm in rhs.newsTradeCleanableFrms)
            {
                newsTradeCleanableFrms.Add(frm);
            }

        }
        
    } // end of FormTracker class
} // end of LormeLor
