/*
 * Shows a read-only log window whose text is HTML turned into plain lines.
 */
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace TALLENEX.Applications.Cam.Forms
{
    /// <summary>
    /// Shows the log of a command-line batch run (the processor's HTML fragments as plain text).
    /// </summary>
    public class BatchResultsForm : Form
    {
        private readonly TextBox mText = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false };

        public BatchResultsForm()
        {
            ClientSize = new Size(640, 480);
            StartPosition = FormStartPosition.CenterScreen;
            Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(mText);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        public void SetTextBoxText(string html)
        {
            // Line breaks become CRLF first (br, br/ or br /, in any case). All other tags are
            // then dropped, and entities are decoded last so that a decoded &lt; stays as text.
            // "a<br/><b>x</b> &amp; y" becomes "a", a new line, then "x & y". Null gives an empty
            // box.
            string text = Regex.Replace(html ?? string.Empty, @"<br\s*/?>", "\r\n", RegexOptions.IgnoreCase);
            mText.Text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]+>", string.Empty));
        }
    }
}
