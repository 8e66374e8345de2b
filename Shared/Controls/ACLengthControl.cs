/*
 * Draws a length string left-aligned and vertically centred, cut with an ellipsis when it does not
 * fit. Setting LengthString stores the text and invalidates the control so that OnPaint redraws
 * it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TALLENEX.Shared.Utility;

namespace TALLENEX.Shared.Controls
{
    /// <summary>
    /// Shows a length as text; the rendering control of a grid's imperial length column
    /// (bound through its LengthString property).
    /// </summary>
    public class ACLengthControl : Control
    {
        private string mLengthString = string.Empty;

        public ACLengthControl()
        {
            // UserPaint makes OnPaint do all the drawing, and double buffering stops it
            // flickering. ResizeRedraw repaints after a resize so the ellipsis is worked out again
            // for the new width.
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        [DefaultValue(InchDisplayStyle.FeetInches)]
        public InchDisplayStyle InchDisplayStyle { get; set; }

        [DefaultValue("")]
        public string LengthString
        {
            get { return mLengthString; }
            set
            {
                // Null is stored as an empty string, so OnPaint never draws null.
                mLengthString = value ?? string.Empty;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, mLengthString, this.Font, this.ClientRectangle, this.ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }
}
