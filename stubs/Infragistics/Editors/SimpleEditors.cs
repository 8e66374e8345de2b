// Stand-in for the control suite's check editor, option set, picture box and control container editor (outside code not
// available here): plain WinForms controls that hold their state and raise the WinForms events.

namespace Infragistics.Win.UltraWinEditors
{
    public class UltraCheckEditor : CheckBox, ISupportInitialize
    {
        public Color BackColorInternal { get => BackColor; set => BackColor = value; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>A row of radio buttons, one per item; CheckedIndex is the checked one.</summary>
    public class UltraOptionSet : Control, ISupportInitialize
    {
        private readonly FlowLayoutPanel _panel = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = true };
        private int _checkedIndex = -1;

        public UltraOptionSet()
        {
            Controls.Add(_panel);
        }

        public ValueListItemsCollection Items { get; } = new ValueListItemsCollection();
        public Appearance Appearance { get; set; } = new Appearance();
        public UIElementBorderStyle BorderStyle { get; set; }

        public int CheckedIndex
        {
            get => _checkedIndex;
            set
            {
                _checkedIndex = value;
                ShowItems();
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            ShowItems();
        }

        private void ShowItems()
        {
            if (_panel.Controls.Count != Items.Count)
            {
                _panel.Controls.Clear();
                foreach (ValueListItem item in Items)
                {
                    RadioButton radio = new RadioButton { Text = item.DisplayText, AutoSize = true };
                    radio.CheckedChanged += (s, e) =>
                    {
                        if (radio.Checked)
                        {
                            _checkedIndex = _panel.Controls.IndexOf(radio);
                        }
                    };
                    _panel.Controls.Add(radio);
                }
            }
            foreach (RadioButton radio in _panel.Controls.OfType<RadioButton>())
            {
                radio.Checked = _panel.Controls.IndexOf(radio) == _checkedIndex;
            }
        }
    }

    public class UltraPictureBox : PictureBox
    {
        public new object Image { get => base.Image; set => base.Image = value as Image; }
        public Color BorderShadowColor { get; set; }
        public new UIElementBorderStyle BorderStyle { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }
    }

    /// <summary>Pairs an editing control and a rendering control (and the property of each that carries the value) for a grid column.</summary>
    public class UltraControlContainerEditor : Component, ISupportInitialize
    {
        public UltraControlContainerEditor(IContainer container)
        {
            container?.Add(this);
        }

        public string Name { get; set; }
        public Control ContainingControl { get; set; }
        public Control EditingControl { get; set; }
        public string EditingControlPropertyName { get; set; }
        public Control RenderingControl { get; set; }
        public string RenderingControlPropertyName { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
