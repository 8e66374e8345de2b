// Stand-in for the control suite's misc controls (outside code not available here): plain WinForms controls that show their text and raise their clicks.
using Infragistics.Win.UltraWinToolbars;

namespace Infragistics.Win.Misc
{
    public enum CollapseUIType { None }
    public enum GroupBoxViewStyle { Excel, Office2003, Office2007 }
    public enum SplitButtonDisplayStyle { DropDownButtonOnly }

    /// <summary>Base of the misc controls: keeps an appearance and paints its text.</summary>
    public class ControlBase : Control
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public DefaultableBoolean UseHotTracking { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The Appearance set on these controls is never read here, so their text is always
            // drawn left-aligned, vertically centred and cut with an ellipsis in the control's
            // ForeColor; Infragistics' controls apply their Appearance's colours and alignment.
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }
    }

    public class UltraLabel : ControlBase
    {
    }

    /// <summary>A push button; a click closes the form with DialogResult when one is set.</summary>
    public class UltraButtonBase : ControlBase, IButtonControl
    {
        public DialogResult DialogResult { get; set; }

        public void NotifyDefault(bool value)
        {
        }

        public void PerformClick()
        {
            OnClick(EventArgs.Empty);
        }

        protected override void OnClick(EventArgs e)
        {
            Form form = FindForm();
            if (form != null && DialogResult != DialogResult.None)
            {
                form.DialogResult = DialogResult;
            }
            base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            ButtonRenderer.DrawButton(e.Graphics, ClientRectangle, Text, Font, Focused, Enabled ? System.Windows.Forms.VisualStyles.PushButtonState.Normal : System.Windows.Forms.VisualStyles.PushButtonState.Disabled);
        }
    }

    public class UltraButton : UltraButtonBase
    {
    }

    /// <summary>A button that drops down the popup menu tool PopupItemKey of PopupItemProvider, after DroppingDown.</summary>
    public class UltraDropDownButton : UltraButtonBase
    {
        public event CancelEventHandler DroppingDown;

        public UIElementButtonStyle ButtonStyle { get; set; }
        public Appearance PressedAppearance { get; } = new Appearance();
        public string PopupItemKey { get; set; }
        public UltraToolbarsManager PopupItemProvider { get; set; }
        public SplitButtonDisplayStyle Style { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            CancelEventArgs args = new CancelEventArgs();
            DroppingDown?.Invoke(this, args);
            if (!args.Cancel && PopupItemProvider != null && PopupItemKey != null)
            {
                PopupItemProvider.ShowPopup(PopupItemKey, PointToScreen(new Point(0, Height)));
            }
        }
    }

    public class UltraGroupBox : ControlBase, ISupportInitialize
    {
        public GroupBoxViewStyle ViewStyle { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // ViewStyle is kept but not used: every group box is drawn as a standard WinForms
            // group box, whereas Infragistics draws it in the chosen view style.
            GroupBoxRenderer.DrawGroupBox(e.Graphics, ClientRectangle, Text, Font, System.Windows.Forms.VisualStyles.GroupBoxState.Normal);
        }
    }

    public class UltraExpandableGroupBoxPanel : Panel
    {
    }

    public class UltraExpandableGroupBox : UltraGroupBox
    {
        public Size ExpandedSize { get; set; }
    }

    /// <summary>A panel whose children live in ClientArea.</summary>
    public class UltraPanel : Control, ISupportInitialize
    {
        public UltraPanel()
        {
            ClientArea = new Panel { Dock = DockStyle.Fill };
            ClientArea.MouseClick += (s, e) => MouseClickClient?.Invoke(this, e);
            ClientArea.Paint += (s, e) =>
            {
                if (Appearance.ImageBackground != null)
                {
                    e.Graphics.DrawImage(Appearance.ImageBackground, ClientArea.ClientRectangle);
                }
            };
            Controls.Add(ClientArea);
        }

        public event MouseEventHandler MouseClickClient;

        public Panel ClientArea { get; }
        public Appearance Appearance { get; } = new Appearance();
        public bool AutoScroll { get => ClientArea.AutoScroll; set => ClientArea.AutoScroll = value; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class UltraSplitter : Splitter
    {
        public UIElementBorderStyle BorderStyle { get; set; }
        /// <summary>
        /// CollapseUIType and RestoreExtent are only kept: this splitter draws no collapse button
        /// and cannot collapse. Infragistics' UltraSplitter offers a collapse button.
        /// </summary>
        public CollapseUIType CollapseUIType { get; set; }
        public Appearance HotTrackingAppearance { get; set; }
        public int RestoreExtent { get; set; }
    }
}
