/*
 * Overlays a child label on the editor that shows the watermark whenever the watermark is not
 * empty, the editor's text is empty and focus is elsewhere, and, when e-mail checking is on, keeps
 * focus in the editor while its non-blank text is not shaped like an address. UpdateWatermark
 * recomputes the label's text, font and visibility, and it runs after each change of watermark,
 * italic flag or text and on leaving. Entering hides the label directly, and resizing keeps it
 * inside the editor's border.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;

namespace TALLENEX.Shared.Controls
{
    /// <summary>
    /// The product's text editor: shows a watermark while it is empty and, when
    /// <see cref="IsEmailAddress"/> is set, accepts only an e-mail address.
    /// </summary>
    public class ACUltraTextBox : UltraTextEditor
    {
        private static readonly Regex EmailPattern = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        private readonly Label mWatermarkLabel;
        private string mWatermark = string.Empty;
        private bool mWatermarkItalic;

        public ACUltraTextBox()
        {
            this.mWatermarkLabel = new Label
            {
                AutoSize = false,
                BackColor = Color.Transparent,
                ForeColor = Color.Silver,
                TextAlign = ContentAlignment.MiddleLeft,
                Visible = false
            };
            // A click on the label would not reach the editor, so focus is passed on; OnEnter then
            // hides the label.
            this.mWatermarkLabel.Click += (sender, e) => this.Focus();
            this.Controls.Add(this.mWatermarkLabel);
        }

        /// <summary>
        /// Name of the data column whose value the editor shows.
        /// </summary>
        [DefaultValue(null)]
        public string BindingColumnName { get; set; }

        /// <summary>
        /// When set, a text that is not empty must be an e-mail address to leave the editor.
        /// </summary>
        [DefaultValue(false)]
        public bool IsEmailAddress { get; set; }

        /// <summary>
        /// Text shown in the editor while it is empty and not focused.
        /// </summary>
        [DefaultValue("")]
        public string Watermark
        {
            get { return mWatermark; }
            set
            {
                // Null becomes empty, so the Length test in UpdateWatermark never meets null.
                mWatermark = value ?? string.Empty;
                this.UpdateWatermark();
            }
        }

        [DefaultValue(typeof(Color), "Silver")]
        public Color WatermarkColor
        {
            get { return this.mWatermarkLabel.ForeColor; }
            set { this.mWatermarkLabel.ForeColor = value; }
        }

        [DefaultValue(false)]
        public bool WatermarkItalic
        {
            get { return mWatermarkItalic; }
            set
            {
                mWatermarkItalic = value;
                this.UpdateWatermark();
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            this.UpdateWatermark();
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            this.mWatermarkLabel.Visible = false;
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            this.UpdateWatermark();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Insets the label by 2 px on each side and 1 px top and bottom; Math.Max stops
            // negative sizes, so a width of 3 gives 0 rather than -1.
            this.mWatermarkLabel.Bounds = new Rectangle(2, 1, Math.Max(0, this.Width - 4), Math.Max(0, this.Height - 2));
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            if (this.IsEmailAddress && !string.IsNullOrWhiteSpace(this.Text) && !EmailPattern.IsMatch(this.Text.Trim()))
            {
                e.Cancel = true;
            }
        }

        private void UpdateWatermark()
        {
            this.mWatermarkLabel.Text = mWatermark;
            // A new font is built on each call, so the label follows the editor's current font
            // with the italic flag applied.
            this.mWatermarkLabel.Font = new Font(this.Font, mWatermarkItalic ? FontStyle.Italic : FontStyle.Regular);
            this.mWatermarkLabel.Visible = mWatermark.Length != 0 && string.IsNullOrEmpty(this.Text) && !this.ContainsFocus;
            if (this.mWatermarkLabel.Visible)
            {
                // Raises the label above the editor's other child controls so they do not cover
                // it.
                this.mWatermarkLabel.BringToFront();
            }
        }
    }
}
