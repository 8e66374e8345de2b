using System.ComponentModel;
using System.Windows.Forms;

namespace TALLENEX.Shared.Controls.Forms
{
    /// <summary>
    /// Status bar at the foot of a <see cref="BaseRibbonForm"/>; starts with one panel that
    /// takes the status text.
    /// </summary>
    public class RibbonStatusBar : StatusBar, ISupportInitialize
    {
        public RibbonStatusBar()
        {
            this.Dock = DockStyle.Bottom;
            this.ShowPanels = true;
            this.Panels.Add(new StatusBarPanel { AutoSize = StatusBarPanelAutoSize.Spring });
        }

        void ISupportInitialize.BeginInit()
        {
            this.SuspendLayout();
        }

        void ISupportInitialize.EndInit()
        {
            this.ResumeLayout(false);
        }
    }
}
