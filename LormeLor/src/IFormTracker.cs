/*
 * Declares methods that add and remove a Windows Forms Form.
 */
using System.Windows.Forms;

namespace LormeLor
{
    public interface IFormTracker
    {
        void AddForm(Form frm);
        void RemoveForm(Form frm);
    }
}
