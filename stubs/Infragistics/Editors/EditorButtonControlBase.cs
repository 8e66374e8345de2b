// Stand-in for the control suite's editor controls (outside code not available here): a plain WinForms edit control
// inside, editor buttons docked left and right, the text and value of the inner control, and the edit-mode events.

namespace Infragistics.Win.UltraWinEditors
{
    public abstract class EditorButtonControlBase : Control, ISupportInitialize
    {
        private UIElementBorderStyle _borderStyle;

        protected EditorButtonControlBase(Control editArea)
        {
            EditArea = editArea;
            EditArea.Dock = DockStyle.Fill;
            EditArea.TextChanged += (s, e) => OnTextChanged(e);
            EditArea.KeyDown += (s, e) => OnKeyDown(e);
            // The CancelEventArgs is made and then dropped, so setting Cancel in a
            // BeforeEnterEditMode handler does nothing here, unlike the library, where it keeps
            // the editor out of edit mode.
            EditArea.Enter += (s, e) => BeforeEnterEditMode?.Invoke(this, new CancelEventArgs());
            EditArea.Leave += (s, e) => AfterExitEditMode?.Invoke(this, EventArgs.Empty);
            Controls.Add(EditArea);
            ButtonsLeft = new EditorButtonsCollection(this, DockStyle.Left);
            ButtonsRight = new EditorButtonsCollection(this, DockStyle.Right);
        }

        public event EditorButtonEventHandler EditorButtonClick;
        public event BeforeEditorButtonDropDownEventHandler BeforeEditorButtonDropDown;
        public event EventHandler ValueChanged;
        public event CancelEventHandler BeforeEnterEditMode;
        public event EventHandler AfterExitEditMode;

        /// <summary>The WinForms control that holds the text.</summary>
        protected Control EditArea { get; }

        public EditorButtonsCollection ButtonsLeft { get; }
        public EditorButtonsCollection ButtonsRight { get; }
        /// <summary>
        /// Appearance and DisplayStyle are only stored in this stub and the inner control keeps its
        /// WinForms look, whereas the library draws the editor by them.
        /// </summary>
        public Appearance Appearance { get; set; } = new Appearance();
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }

        public UIElementBorderStyle BorderStyle
        {
            get => _borderStyle;
            set
            {
                _borderStyle = value;
                System.Windows.Forms.BorderStyle inner = value == UIElementBorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
                if (EditArea is TextBoxBase text)
                {
                    text.BorderStyle = inner;
                }
                else if (EditArea is UpDownBase upDown)
                {
                    upDown.BorderStyle = inner;
                }
            }
        }

        public override string Text
        {
            get => EditArea.Text;
            set => EditArea.Text = value;
        }

        public void BeginInit()
        {
        }

        public virtual void EndInit()
        {
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            EditArea.Focus();
        }

        protected void OnValueChanged(EventArgs e)
        {
            ValueChanged?.Invoke(this, e);
        }

        internal void OnEditorButtonClick(EditorButtonEventArgs e)
        {
            EditorButtonClick?.Invoke(this, e);
        }

        internal void OnBeforeEditorButtonDropDown(BeforeEditorButtonDropDownEventArgs e)
        {
            BeforeEditorButtonDropDown?.Invoke(this, e);
        }

        /// <summary>Mono draws no text on a button as low as an editor (21 px) unless its padding gives the line room.</summary>
        internal void ShowButton(EditorButtonBase button, DockStyle side)
        {
            Button view = new Button { Dock = side, Text = button.DisplayText, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, TabStop = false, Padding = new Padding(0, -2, 0, -2) };
            view.Click += (s, e) => button.PerformClick();
            button.Owner = this;
            button.View = view;
            Controls.Add(view);
            EditArea.BringToFront();
        }
    }

    /// <summary>A text editor: a TextBox inside; the value is the text.</summary>
    public abstract class TextEditorControlBase : EditorButtonControlBase
    {
        protected TextEditorControlBase()
            : base(new TextBox())
        {
            TextBox.TextChanged += (s, e) => OnValueChanged(e);
        }

        private TextBox TextBox => (TextBox)EditArea;

        public bool ReadOnly { get => TextBox.ReadOnly; set => TextBox.ReadOnly = value; }
        public bool ShowOverflowIndicator { get; set; }

        public ScrollBars Scrollbars
        {
            get => TextBox.ScrollBars;
            set
            {
                TextBox.ScrollBars = value;
                TextBox.Multiline |= value != ScrollBars.None;
            }
        }

        public bool AcceptsReturn
        {
            get => TextBox.AcceptsReturn;
            set
            {
                TextBox.AcceptsReturn = value;
                TextBox.Multiline |= value;
            }
        }

        public void SelectAll()
        {
            TextBox.SelectAll();
        }
    }

    public class UltraTextEditor : TextEditorControlBase
    {
    }
}
