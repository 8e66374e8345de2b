// Stand-in for the control suite's editor buttons (outside code not available here): buttons held left or right of an
// editor; a click raises the button's Click and the editor's EditorButtonClick, a drop-down button shows its control.

namespace Infragistics.Win.UltraWinEditors
{
    public delegate void EditorButtonEventHandler(object sender, EditorButtonEventArgs e);
    public delegate void BeforeEditorButtonDropDownEventHandler(object sender, BeforeEditorButtonDropDownEventArgs e);

    public class EditorButtonEventArgs : EventArgs
    {
        public EditorButtonEventArgs(EditorButtonBase button, object context)
        {
            Button = button;
            Context = context;
        }

        public EditorButtonBase Button { get; }
        public object Context { get; }
    }

    public class BeforeEditorButtonDropDownEventArgs : EventArgs
    {
    }

    public abstract class EditorButtonBase
    {
        private string _text;

        public Appearance Appearance { get; set; } = new Appearance();
        public string Key { get; set; }
        public UIElementButtonStyle ButtonStyle { get; set; }

        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                if (View != null)
                {
                    View.Text = DisplayText;
                }
            }
        }

        /// <summary>The editor control the button sits on (null in a grid editor).</summary>
        internal EditorButtonControlBase Owner { get; set; }

        /// <summary>The WinForms button that shows this one on its owner.</summary>
        internal Button View { get; set; }

        internal virtual string DisplayText => _text ?? string.Empty;

        internal abstract void PerformClick();

        /// <summary>A click from a grid cell passes the cell as the context.</summary>
        internal virtual void PerformClick(object context) => PerformClick();
    }

    public class EditorButton : EditorButtonBase
    {
        public EditorButton()
        {
        }

        public EditorButton(string key)
        {
            Key = key;
        }

        public event EditorButtonEventHandler Click;

        internal override string DisplayText => string.IsNullOrEmpty(Text) ? "..." : Text;

        internal override void PerformClick() => PerformClick(null);

        internal override void PerformClick(object context)
        {
            EditorButtonEventArgs args = new EditorButtonEventArgs(this, context);
            Click?.Invoke(Owner, args);
            Owner?.OnEditorButtonClick(args);
        }
    }

    public class DropDownEditorButton : EditorButtonBase
    {
        public Control Control { get; set; }

        internal override string DisplayText => "\u25BE";

        /// <summary>Shows <see cref="Control"/> in a drop-down under the owner (at the mouse when there is no owner).</summary>
        public void DropDown()
        {
            if (Control == null)
            {
                return;
            }
            Owner?.OnBeforeEditorButtonDropDown(new BeforeEditorButtonDropDownEventArgs());
            Control.Visible = true;
            ToolStripDropDown drop = new ToolStripDropDown { Padding = Padding.Empty };
            drop.Items.Add(new ToolStripControlHost(Control) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false, Size = Control.Size });
            if (Owner != null)
            {
                drop.Show(Owner, new Point(0, Owner.Height));
            }
            else
            {
                drop.Show(Cursor.Position);
            }
        }

        internal override void PerformClick()
        {
            DropDown();
        }
    }

    /// <summary>The buttons on one side of an editor; buttons added to a control's collection show on it.</summary>
    public class EditorButtonsCollection : Collection<EditorButtonBase>
    {
        private readonly EditorButtonControlBase _owner;
        private readonly DockStyle _side;

        internal EditorButtonsCollection(EditorButtonControlBase owner, DockStyle side)
        {
            _owner = owner;
            _side = side;
        }

        protected override void InsertItem(int index, EditorButtonBase item)
        {
            base.InsertItem(index, item);
            if (_owner != null)
            {
                _owner.ShowButton(item, _side);
            }
        }
    }

    /// <summary>An embeddable editor (as used by a grid column) with buttons on either side.</summary>
    public class EmbeddableEditorButtonBase : EmbeddableEditorBase
    {
        public EditorButtonsCollection ButtonsLeft { get; } = new EditorButtonsCollection(null, DockStyle.Left);
        public EditorButtonsCollection ButtonsRight { get; } = new EditorButtonsCollection(null, DockStyle.Right);
    }
}
