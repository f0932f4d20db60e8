/*
 * Opens a window for one story and fills it once the reply arrives. The constructor builds a bold
 * headline and a read-only text box, creates the story object, registers StoryUpdate as its
 * observer and requests the text. StoryUpdate prepares either the error or the story text and
 * hands it to the UI thread. Closing the window removes the observer before disposing the story.
 */
using System.Drawing;
using System.Windows.Forms;
using obveRa;

namespace LormeLor
{
    /// <summary>The story window: the ticker and headline, and the story's text once the server sends it.</summary>
    public class StoryForm : Form
    {
        readonly CNewsStoryME m_Story;
        internal readonly TextBox storyText = new TextBox();

        public StoryForm(CNewsTradeME nt, string resourceID, string tickerSymbol, string headLineText)
        {
            Text = tickerSymbol + " - " + headLineText;
            ClientSize = new Size(600, 420);
            Label headline = this.Put(new Label(), 8, 8, 584, tickerSymbol + "  " + headLineText);
            headline.Font = new Font(Font, FontStyle.Bold);
            headline.Height = 34;
            storyText.Multiline = storyText.ReadOnly = true;
            storyText.ScrollBars = ScrollBars.Vertical;
            storyText.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Put(storyText, 8, 46, 584, "Loading story " + resourceID + " ...").Height = 366;
            CreateHandle(); // for BeginInvoke before the window is shown
            m_Story = nt.MakeNewsStoryObject(resourceID, false);
            m_Story.AddObserver(StoryUpdate);
            // If the request cannot be made, the placeholder is replaced at once. Otherwise
            // "Loading story" stays until StoryUpdate runs.
            if (!m_Story.GetStoryText()) storyText.Text = "The story could not be requested.";
        }

        void StoryUpdate(CObservableME observable)
        {
            // Line endings are normalized in two steps. For "a\r\nb\nc", CRLF first becomes LF,
            // then every LF becomes CRLF, giving "a\r\nb\r\nc". Skipping the first step would turn
            // CRLF into CR CR LF.
            string text = m_Story.IsError() ? "Error: " + m_Story.ErrorMessage() : m_Story.StoryText().Replace("\r\n", "\n").Replace("\n", "\r\n");
            // The observer may run off the UI thread, so the text is set through BeginInvoke.
            BeginInvoke(new MethodInvoker(() => storyText.Text = text));
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The observer is removed before Dispose, so StoryUpdate is not called on a disposed
            // story.
            m_Story.RemoveObserver(StoryUpdate);
            m_Story.Dispose();
            base.OnFormClosed(e);
        }
    }
}
