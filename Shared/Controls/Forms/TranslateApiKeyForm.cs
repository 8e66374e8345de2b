/*
 * Shows a one-field dialog prefilled with the stored translation key and keeps OK enabled only
 * while the field holds non-blank text. It writes the trimmed text back to
 * Translator.GoogleTranslateAPIKey only when the dialog closes with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TALLENEX.Shared.Controls.Resources;
using TALLENEX.Shared.Utility;

namespace TALLENEX.Shared.Controls.Forms
{
    /// <summary>
    /// Asks for the translation service key; OK stores it in
    /// <see cref="Translator.GoogleTranslateAPIKey"/>.
    /// </summary>
    public class TranslateApiKeyForm : BaseForm
    {
        private readonly TextBox mKeyTextBox;
        private readonly Button mOkButton;

        public TranslateApiKeyForm()
        {
            this.Text = ControlStrings.TranslateApiKeyCaption;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(360, 72);

            this.mKeyTextBox = new TextBox { Location = new Point(8, 8), Width = 344, Text = Translator.GoogleTranslateAPIKey ?? string.Empty };
            // The handler is attached after the initial text is set, so OK's starting state is
            // worked out separately when the button is created; a key made only of spaces leaves
            // OK disabled, and Enter then does nothing.
            this.mKeyTextBox.TextChanged += (sender, e) => this.mOkButton.Enabled = this.mKeyTextBox.Text.Trim().Length != 0;
            this.mOkButton = new Button { Text = ControlStrings.OkCaption, DialogResult = DialogResult.OK, Location = new Point(196, 40), Enabled = this.mKeyTextBox.Text.Trim().Length != 0 };
            Button cancelButton = new Button { Text = ControlStrings.CancelCaption, DialogResult = DialogResult.Cancel, Location = new Point(277, 40) };
            this.Controls.Add(this.mKeyTextBox);
            this.Controls.Add(this.mOkButton);
            this.Controls.Add(cancelButton);
            this.AcceptButton = this.mOkButton;
            this.CancelButton = cancelButton;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                // Stored trimmed, so spaces pasted around the key are dropped.
                Translator.GoogleTranslateAPIKey = this.mKeyTextBox.Text.Trim();
            }
            base.OnFormClosed(e);
        }
    }
}
