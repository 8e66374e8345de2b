using System.Drawing;
using System.Drawing.Drawing2D;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

namespace TALLENEX.Shared.Controls
{
    /// <summary>
    /// Draw filter of a ribbon's toolbars manager that draws the application menu button with
    /// the product's image, scaled to the button with high-quality interpolation, so it stays
    /// sharp on high-DPI screens.
    /// </summary>
    public class ApplicationMenuButtonFilter : IUIElementDrawFilter
    {
        private readonly Image mImage;

        public ApplicationMenuButtonFilter(Image image)
        {
            this.mImage = image;
        }

        public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
        {
            return this.mImage != null && IsApplicationMenuButton(drawParams.Element) ? DrawPhase.AfterDrawElement : DrawPhase.None;
        }

        public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
        {
            Rectangle rect = drawParams.Element.Rect;
            int size = System.Math.Min(rect.Width, rect.Height);
            if (size <= 0)
            {
                return false;
            }
            Rectangle imageRect = new Rectangle(rect.X + (rect.Width - size) / 2, rect.Y + (rect.Height - size) / 2, size, size);
            InterpolationMode oldMode = drawParams.Graphics.InterpolationMode;
            drawParams.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            drawParams.Graphics.DrawImage(this.mImage, imageRect);
            drawParams.Graphics.InterpolationMode = oldMode;
            return true;
        }

        private static bool IsApplicationMenuButton(UIElement element)
        {
            return element != null && element.Context is ApplicationMenu;
        }
    }
}
