using System.Drawing;
using System.Windows.Forms;

namespace TALLENEX.Shared.Controls.Forms
{
    /// <summary>
    /// Base of the product's dialogs: the product's background colour and centred on the owner.
    /// </summary>
    public class BaseForm : Form
    {
        public BaseForm()
        {
            this.BackColor = Color.FromArgb(191, 219, 255);
            this.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
