using System.Windows.Forms;

namespace TALLENEX.Shared.Controls.Forms
{
    /// <summary>
    /// Base of the product's small dialogs: a plain form centred on its owner, keeping the
    /// system colours.
    /// </summary>
    public class BaseFormLite : Form
    {
        public BaseFormLite()
        {
            this.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
