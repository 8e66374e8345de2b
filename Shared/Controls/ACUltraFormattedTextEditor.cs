using System.ComponentModel;
using System.Windows.Forms;
using TALLENEX.Shared.Controls.Forms;

namespace TALLENEX.Shared.Controls
{
    /// <summary>
    /// Shows formatted text (&lt;br/&gt; line breaks and inline tags such as &lt;b&gt; and
    /// &lt;font&gt;) as plain lines; the value keeps the formatted text.
    /// </summary>
    public class ACUltraFormattedTextEditor : RichTextBox
    {
        private object mValue;

        /// <summary>
        /// Name of the data column whose value the editor shows.
        /// </summary>
        [DefaultValue(null)]
        public string BindingColumnName { get; set; }

        /// <summary>
        /// The formatted text.
        /// </summary>
        [DefaultValue(null)]
        public object Value
        {
            get { return mValue; }
            set
            {
                mValue = value;
                this.Text = AboutForm.FormattedToPlainText(value as string);
                this.SelectionStart = this.TextLength;
                this.ScrollToCaret();
            }
        }
    }
}
