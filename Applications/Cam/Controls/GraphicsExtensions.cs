using System.Drawing;
using System.Drawing.Drawing2D;

namespace TALLENEX.Applications.Cam.Controls
{
    /// <summary>
    /// A set of extension method to Graphics class
    /// </summary>
    public static class GraphicsExtensions
    {
        /// <summary>
        /// Fill a circle with a coloured brush.
        /// NB. The ellipse location and size rectangle specify the centre and diameter
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="brush"></param>
        /// <param name="centre"></param>
        /// <param name="diameter"></param>
        public static void FillCircle(this Graphics graphics, Brush brush, PointF centre, float diameter)
        {
            // FillEllipse takes the top-left corner and size, so half the diameter is subtracted
            // from the centre; e.g. centre (10,10) with diameter 4 gives a 4x4 box at (8,8).
            graphics.FillEllipse(brush, centre.X - diameter / 2, centre.Y - diameter / 2, diameter, diameter);
        }


        /// <summary>
        /// Fill a square with a coloured brush.
        /// NB. The method takes the centre, and the diameter (= side length.
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="brush"></param>
        /// <param name="centre"></param>
        /// <param name="diameter"></param>
        public static void FillSquare(this Graphics graphics, Brush brush, PointF centre, float diameter)
        {
            // The square is centred on the point in the same way, with the diameter as its side
            // length.
            graphics.FillRectangle(brush, centre.X - diameter / 2, centre.Y - diameter / 2, diameter, diameter);
        }


        /// <summary>
        /// Draw a circle with a given colour and given outline thickness.
        /// NB. The ellipse location and size rectangle specify the centre and diameter.
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="pen"></param>
        /// <param name="centre"></param>
        /// <param name="diameter"></param>
        public static void DrawCircle(this Graphics graphics, Pen pen, PointF centre, float diameter)
        {
            // The pen is centred on the outline, so a wide pen spreads past the diameter on both
            // sides.
            graphics.DrawEllipse(pen, centre.X - diameter / 2, centre.Y - diameter / 2, diameter, diameter);
        }


        /// <summary>
        /// Draw an arc from centre, diameter and start angle, sweep angle.
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="pen"></param>
        /// <param name="centre"></param>
        /// <param name="diameter"></param>
        /// <param name="startAngle"></param>
        /// <param name="sweepAngle"></param>
        public static void DrawArc(this Graphics graphics, Pen pen, PointF centre, float diameter, float startAngle, float sweepAngle)
        {
            // Angles are in degrees, measured clockwise from the x axis as GDI+ does.
            graphics.DrawArc(pen, centre.X - diameter / 2, centre.Y - diameter / 2, diameter, diameter, startAngle, sweepAngle);
        }

        /// <summary>
        /// Draw a square with a given colour and given outline thickness.
        /// NB. The location and size rectangle specify the centre and diameter.
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="pen"></param>
        /// <param name="centre"></param>
        /// <param name="diameter"></param>
        public static void DrawSquare(this Graphics graphics, Pen pen, PointF centre, float diameter)
        {
            graphics.DrawRectangle(pen, centre.X - diameter / 2, centre.Y - diameter / 2, diameter, diameter);
        }


        /// <summary>
        /// Draw a rectangle
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="pen"></param>
        /// <param name="rectangle"></param>
        public static void DrawRectangle(this Graphics graphics, Pen pen, RectangleF rectangle)
        {
            // Unpacks the RectangleF for the Graphics.DrawRectangle overload that takes four
            // floats.
            graphics.DrawRectangle(pen, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
        }

    }
}
