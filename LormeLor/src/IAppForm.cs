/*
 * Declares one method that returns a Windows Forms Form.
 */
using System.Windows.Forms;

namespace LormeLor
{
    public interface IAppForm
    {
        Form AppForm();
    }
}
