using System.Drawing.Drawing2D;

namespace TALLENEX.Applications.Cam.Controls
{
    /// <summary>
    /// Extension methods to the matrix class
    /// </summary>
    public static class MatrixExtensions
    {
        /// <summary>
        /// Extract the scale from a 2d drawing matrix
        /// </summary>
        /// <param name="matrix"></param>
        /// <returns></returns>
        public static double ExtractScale(this Matrix matrix)
        {
            // Elements is read once into a local because each read of this property builds a new
            // array.
            float[] elements = matrix.Elements;
            // Gives the X scale (M11) only, and assumes no rotation or skew in the matrix; a
            // rotated matrix gives the cosine term times the scale.
            return elements[0];
        }
    }
}
