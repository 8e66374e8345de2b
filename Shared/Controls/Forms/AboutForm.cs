/*
 * Lays out an About dialog in code and lets the caller fill it. TitleText sets both the header and
 * the window caption, and AddDetailsData appends name/value rows.
 * InitialiseProductSpecificAppearance fills the optional bottom texts, converting their markup to
 * plain text. The optional labels stay hidden while their text is empty, so unused parts take no
 * room.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using TALLENEX.Shared.Controls.Resources;

namespace TALLENEX.Shared.Controls.Forms
{
    /// <summary>
    /// The About box: a title, the application name, a list of name/value details (versions,
    /// graphics card, ...) and optional product text and copyright.
    /// </summary>
    public class AboutForm : BaseForm
    {
        private readonly Label mTitleLabel;
        private readonly Label mApplicationNameLabel;
        private readonly ListView mDetailsListView;
        private readonly Label mProductTextLabel;
        private readonly Label mCopyrightLabel;
        private readonly Button mOkButton;

        public AboutForm(IWin32Window owner)
        {
            // An owner that is not a Form leaves Owner null, so the dialog is then not owned by
            // any form.
            this.Owner = owner as Form;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.ShowIcon = false;
            this.ClientSize = new Size(480, 400);

            this.mTitleLabel = new Label { Dock = DockStyle.Top, Height = 32, Font = new Font(this.Font.FontFamily, 12f, FontStyle.Bold), TextAlign = ContentAlignment.MiddleLeft };
            this.mApplicationNameLabel = new Label { Dock = DockStyle.Top, Height = 22, Visible = false };
            this.mDetailsListView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.None };
            this.mDetailsListView.Columns.Add("Name", 200);
            this.mDetailsListView.Columns.Add("Value", 250);
            this.mProductTextLabel = new Label { Dock = DockStyle.Bottom, Height = 56, Visible = false };
            this.mCopyrightLabel = new Label { Dock = DockStyle.Bottom, Height = 22, Visible = false };
            this.mOkButton = new Button { Text = ControlStrings.OkCaption, DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };

            this.Controls.Add(this.mDetailsListView);
            this.Controls.Add(this.mApplicationNameLabel);
            this.Controls.Add(this.mTitleLabel);
            this.Controls.Add(this.mProductTextLabel);
            this.Controls.Add(this.mCopyrightLabel);
            this.Controls.Add(this.mOkButton);
            this.AcceptButton = this.mOkButton;
            // Esc also goes through the OK button, so closing by either Enter or Esc gives
            // DialogResult.OK.
            this.CancelButton = this.mOkButton;
        }

        public string TitleText
        {
            get { return this.mTitleLabel.Text; }
            set
            {
                this.mTitleLabel.Text = value;
                this.Text = value;
            }
        }

        public string ApplicationNameText
        {
            get { return this.mApplicationNameLabel.Text; }
            set
            {
                this.mApplicationNameLabel.Text = value;
                this.mApplicationNameLabel.Visible = !string.IsNullOrEmpty(value);
            }
        }

        /// <summary>
        /// Adds one line (name and value) to the details list.
        /// </summary>
        public void AddDetailsData(string name, string value)
        {
            this.mDetailsListView.Items.Add(new ListViewItem(new[] { name, value }));
        }

        /// <summary>
        /// Shows the product's own text (formatted text: &lt;br/&gt; breaks, tags and
        /// &amp;edsp; spaces) and copyright notice; the logo line is shown only when
        /// <paramref name="showApplicationName"/> is set.
        /// </summary>
        public void InitialiseProductSpecificAppearance(string additionalText, string copyrightText, bool showApplicationName)
        {
            this.mProductTextLabel.Text = FormattedToPlainText(additionalText);
            this.mProductTextLabel.Visible = this.mProductTextLabel.Text.Length != 0;
            this.mCopyrightLabel.Text = copyrightText ?? string.Empty;
            this.mCopyrightLabel.Visible = this.mCopyrightLabel.Text.Length != 0;
            // Reads the current name text, so ApplicationNameText must be set before this call;
            // setting it afterwards shows the label again whenever the text is not empty, whatever
            // showApplicationName was.
            this.mApplicationNameLabel.Visible = showApplicationName && this.mApplicationNameLabel.Text.Length != 0;
        }

        internal static string FormattedToPlainText(string formatted)
        {
            if (string.IsNullOrEmpty(formatted))
            {
                return string.Empty;
            }
            // Example: "A<br/>B &amp; <b>C</b>&edsp;" becomes A, a line break, then "B & C" once
            // the trailing space is trimmed. Breaks become new lines before the tag pattern could
            // remove them. Tags are removed before entities are decoded, so an encoded "&lt;b&gt;"
            // survives as literal text.
            string text = Regex.Replace(formatted, @"<br\s*/?>", Environment.NewLine, RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", string.Empty);
            text = text.Replace("&edsp;", " ").Replace("&nbsp;", " ").Replace("&amp;", "&").Replace("&lt;", "<").Replace("&gt;", ">");
            return text.Trim();
        }
    }
}
