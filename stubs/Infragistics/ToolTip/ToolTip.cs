// Stand-in for the control suite's tooltip manager (outside code not available here): keeps a tooltip per control and shows it with a WinForms tooltip.

namespace Infragistics.Win.UltraWinToolTip
{
    /// <summary>
    /// Keeps one tooltip info per control and shows its text in a WinForms ToolTip near the cursor
    /// until HideToolTip is called.
    /// </summary>
    public class UltraToolTipInfo
    {
        public string ToolTipTextFormatted { get; set; }
    }

    public class UltraToolTipManager : Component
    {
        private readonly ToolTip _toolTip = new ToolTip();
        private readonly Dictionary<Control, UltraToolTipInfo> _infos = new Dictionary<Control, UltraToolTipInfo>();
        private Control _shownOn;

        public UltraToolTipManager(IContainer container)
        {
            container?.Add(this);
        }

        public Appearance Appearance { get; set; } = new Appearance();
        public int AutoPopDelay { get => _toolTip.AutoPopDelay; set => _toolTip.AutoPopDelay = value; }
        public int InitialDelay { get => _toolTip.InitialDelay; set => _toolTip.InitialDelay = value; }
        public Control ContainingControl { get; set; }
        public ToolTipDisplayStyle DisplayStyle { get; set; }
        public ToolTipTextStyle ToolTipTextStyle { get; set; }

        public void SetUltraToolTip(Control control, UltraToolTipInfo info)
        {
            if (info == null)
            {
                _infos.Remove(control);
            }
            else
            {
                _infos[control] = info;
            }
        }

        /// <summary>Shows the control's tooltip text (markup tags removed) by the mouse.</summary>
        public void ShowToolTip(Control control)
        {
            if (_infos.TryGetValue(control, out UltraToolTipInfo info) && info.ToolTipTextFormatted != null)
            {
                // Tags are stripped and only line breaks are kept, so the tip shows as plain text,
                // unlike the real manager, which renders the formatted markup.
                string text = System.Text.RegularExpressions.Regex.Replace(info.ToolTipTextFormatted.Replace("<br/>", "\n"), "<[^>]+>", string.Empty);
                _shownOn = control;
                _toolTip.Show(text, control, control.PointToClient(Cursor.Position + new System.Drawing.Size(12, 16)));
            }
        }

        public void HideToolTip()
        {
            if (_shownOn != null)
            {
                _toolTip.Hide(_shownOn);
                _shownOn = null;
            }
        }
    }
}
