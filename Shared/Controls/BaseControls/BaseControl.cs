/*
 * Paints a panel's background either through the standard WinForms path or as a vertical gradient,
 * chosen by FormBackgroundStyle, and carries a help id for callers to read. Each setter
 * invalidates the control, so a change of style or transparency shows on the next paint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TALLENEX.Shared.Controls.BaseControls
{
    /// <summary>
    /// Base of the product's panels: paints the background in the chosen style and
    /// carries the context help id.
    /// </summary>
    public class BaseControl : UserControl
    {
        public enum BackgroundStyle
        {
            Default,
            Standard,
            Basic,
            Painted,
            Gradient,
            WorldBlue
        }

        internal static readonly Color LightBlue = Color.FromArgb(191, 219, 255);
        internal static readonly Color DarkBlue = Color.FromArgb(101, 147, 207);

        private BackgroundStyle mFormBackgroundStyle = BackgroundStyle.Default;
        private bool mTransparentBackground;

        public BaseControl()
        {
            // SupportsTransparentBackColor is what lets TransparentBackground assign
            // Color.Transparent to BackColor. ResizeRedraw repaints the whole client area on
            // resize, so the gradient is stretched again instead of only the newly exposed strip
            // being painted.
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        [DefaultValue(0)]
        public int ContextHelpID { get; set; }

        [DefaultValue(BackgroundStyle.Default)]
        public BackgroundStyle FormBackgroundStyle
        {
            get { return mFormBackgroundStyle; }
            set
            {
                mFormBackgroundStyle = value;
                Invalidate();
            }
        }

        [DefaultValue(false)]
        public bool TransparentBackground
        {
            get { return mTransparentBackground; }
            set
            {
                mTransparentBackground = value;
                // Clearing the flag leaves BackColor as it is; only setting it changes the colour.
                if (value)
                {
                    BackColor = Color.Transparent;
                }
                Invalidate();
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // A transparent panel, or one with a zero-width or zero-height client area, takes the
            // base painting; the size check also keeps an empty rectangle away from
            // LinearGradientBrush, which rejects it.
            if (mTransparentBackground || ClientRectangle.Width <= 0 || ClientRectangle.Height <= 0)
            {
                base.OnPaintBackground(e);
                return;
            }
            switch (mFormBackgroundStyle)
            {
                case BackgroundStyle.Painted:
                case BackgroundStyle.Gradient:
                case BackgroundStyle.WorldBlue:
                    // With an opaque grey BackColor, Painted runs from that grey to a lighter
                    // grey, while Gradient and WorldBlue run from it to DarkBlue; a partly
                    // transparent BackColor starts the gradient at LightBlue instead.
                    Color top = BackColor.A == 255 ? BackColor : LightBlue;
                    Color bottom = mFormBackgroundStyle == BackgroundStyle.Painted ? ControlPaint.Light(top) : DarkBlue;
                    using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, top, bottom, LinearGradientMode.Vertical))
                    {
                        e.Graphics.FillRectangle(brush, ClientRectangle);
                    }
                    break;
                default:
                    base.OnPaintBackground(e);
                    break;
            }
        }
    }
}
