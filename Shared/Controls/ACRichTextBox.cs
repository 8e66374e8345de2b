using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TALLENEX.Shared.Controls
{
    /// <summary>
    /// Rich text box that can take its parent's background (<see cref="Transparent"/>) and
    /// names the data column it shows.
    /// </summary>
    public class ACRichTextBox : RichTextBox
    {
        private bool mTransparent;

        /// <summary>
        /// Name of the data column whose value the box shows.
        /// </summary>
        [DefaultValue(null)]
        public string BindingColumnName { get; set; }

        /// <summary>
        /// When set the box uses its parent's background colour and no border.
        /// </summary>
        [DefaultValue(false)]
        public bool Transparent
        {
            get { return mTransparent; }
            set
            {
                mTransparent = value;
                this.ApplyTransparency();
            }
        }

        protected override void OnParentChanged(System.EventArgs e)
        {
            base.OnParentChanged(e);
            this.ApplyTransparency();
        }

        private void ApplyTransparency()
        {
            if (mTransparent)
            {
                this.BorderStyle = BorderStyle.None;
                if (this.Parent != null && this.Parent.BackColor.A == 255)
                {
                    this.BackColor = this.Parent.BackColor;
                }
            }
        }
    }
}
