/*
 * Asks, as a modal dialog, whether a chosen welding standard applies to every weld or only to new
 * welds; the caller reads Option after the dialog closes.
 */
using System.Drawing;
using System.Windows.Forms;
using TALLENEX.Applications.StruWalker.Controls.Welding;

namespace TALLENEX.Applications.StruWalker.Forms
{
    /// <summary>Asks how a new welding standard is applied: to every weld, or to new welds only.</summary>
    public class WeldStandardChangeForm : Form
    {
        public enum StandardChangeOption { AllWelds, NewWeldsOnly }

        /// <summary>
        /// Only this button is kept, because the two radio buttons share a container and the other
        /// is always its opposite.
        /// </summary>
        private readonly RadioButton mAllWeldsButton;

        public WeldStandardChangeForm(Weld.WeldStandard standard)
        {
            Text = "Welding Standard";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(360, 130);
            // This button starts checked, so accepting without a change gives AllWelds.
            mAllWeldsButton = new RadioButton { Text = "Change every weld to " + standard, Location = new Point(12, 12), AutoSize = true, Checked = true };
            RadioButton newWeldsButton = new RadioButton { Text = "Use " + standard + " for new welds only", Location = new Point(12, 40), AutoSize = true };
            Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(192, 92) };
            Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(276, 92) };
            Controls.AddRange(new Control[] { mAllWeldsButton, newWeldsButton, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        public StandardChangeOption Option
        {
            // This reflects the current radio state whatever the dialog result was, so callers
            // should check for OK first.
            get { return mAllWeldsButton.Checked ? StandardChangeOption.AllWelds : StandardChangeOption.NewWeldsOnly; }
        }
    }
}
