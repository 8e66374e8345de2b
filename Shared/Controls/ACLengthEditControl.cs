/*
 * Wraps a borderless TextBox that fills the control and exposes its text as LengthString. The text
 * box's changes are raised as this control's own TextChanged, so a host bound to the control sees
 * each edit.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TALLENEX.Shared.Utility;

namespace TALLENEX.Shared.Controls
{
    /// <summary>
    /// Text entry of a length; the editing control of a grid's imperial length column
    /// (bound through its LengthString property).
    /// </summary>
    public class ACLengthEditControl : UserControl
    {
        private readonly TextBox mTextBox;

        public ACLengthEditControl()
        {
            this.mTextBox = new TextBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.None };
            // Re-raises the inner box's change as the UserControl's TextChanged. Without it a host
            // listening on this control would miss edits.
            this.mTextBox.TextChanged += (sender, e) => this.OnTextChanged(e);
            this.Controls.Add(this.mTextBox);
        }

        [DefaultValue(InchDisplayStyle.FeetInches)]
        public InchDisplayStyle InchDisplayStyle { get; set; }

        [DefaultValue("")]
        public string LengthString
        {
            get { return this.mTextBox.Text; }
            // Null becomes an empty string before it reaches the text box.
            set { this.mTextBox.Text = value ?? string.Empty; }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Focus goes to the inner box with all text selected, so typing replaces the old
            // length.
            this.mTextBox.Focus();
            this.mTextBox.SelectAll();
        }
    }
}
