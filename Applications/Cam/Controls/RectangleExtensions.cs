/*
 * Extension helpers for RectangleF: Expand grows a rectangle just enough to contain a point, and
 * GetCentre returns its midpoint.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace TALLENEX.Applications.Cam.Controls
{
    /// <summary>
    /// A set of extension methods to the RectangleF class
    /// </summary>
    public static class RectangleExtensions
    {
        /// <summary>
        /// Expand a rectangle to include the specified point
        /// </summary>
        /// <param name="rectangle"></param>
        /// <param name="point"></param>
        public static RectangleF Expand(this RectangleF rectangle, PointF point)
        {
            // RectangleF is a struct, so callers must use the returned value. For a point to the
            // left, X moves to the point and Width grows by the gap, so Right stays fixed: X 0,
            // Width 10, point.X -5 give X -5, Width 15.
            if (point.X < rectangle.Left)
            {
                float extra = rectangle.Left - point.X;
                rectangle.X = point.X;
                rectangle.Width += extra;
            }
            else if (point.X > rectangle.Right)
            {
                rectangle.Width += point.X - rectangle.Right;
            }

            if (point.Y < rectangle.Top)
            {
                float extra = rectangle.Top - point.Y;
                rectangle.Y = point.Y;
                rectangle.Height += extra;
            }
            else if (point.Y > rectangle.Bottom)
            {
                rectangle.Height += point.Y - rectangle.Bottom;
            }
            return rectangle;
        }

        /// <summary>
        /// Midpoint of the left/right and top/bottom edges.
        /// </summary>
        public static PointF GetCentre(this RectangleF rectangle)
        {
            return new PointF((rectangle.Left + rectangle.Right )/ 2f, (rectangle.Top + rectangle.Bottom) / 2f);
        }
    }
}
