using System.Drawing;
using System.Windows.Forms;
using TALLENEX.Shared.Controls.Forms;

namespace TALLENEX.Shared.Controls.WaitDialog
{
    /// <summary>
    /// Small borderless window with a message and a running progress bar, shown while a long
    /// job runs on the UI thread.
    /// </summary>
    public class WaitDialog : BaseFormLite
    {
        public WaitDialog(string message)
        {
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(300, 64);
            Label messageLabel = new Label { Dock = DockStyle.Top, Height = 32, TextAlign = ContentAlignment.MiddleCenter, Text = message };
            ProgressBar progressBar = new ProgressBar { Dock = DockStyle.Bottom, Height = 18, Style = ProgressBarStyle.Marquee };
            this.Controls.Add(messageLabel);
            this.Controls.Add(progressBar);
        }
    }
}
