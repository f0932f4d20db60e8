/*
 * Opens a small fixed tool window in screen coordinates at the bottom-left corner of a given
 * control, showing text in a read-only multiline box where it can be selected.
 */
using System.Windows.Forms;

namespace LormeLor
{
    /// <summary>Shows a control's help text below it, in a box the text can be copied from.</summary>
    public class LearnMoreMessageBox : Form
    {
        internal readonly TextBox textBox = new TextBox();

        public LearnMoreMessageBox(Control control, string text)
        {
            Text = "Learn more";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Location = control.PointToScreen(new System.Drawing.Point(0, control.Height));
            ClientSize = new System.Drawing.Size(330, 125);
            textBox.Multiline = textBox.ReadOnly = true;
            this.Put(textBox, 5, 5, 320, text).Height = 85;
            // One OK button serves as both the Enter and the Escape button.
            AcceptButton = CancelButton = this.Button(240, 96, 85, "OK", (s, e) => Close());
        }
    }
}
