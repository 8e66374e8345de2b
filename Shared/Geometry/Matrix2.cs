namespace TALLENEX.Shared.Geometry
{
    using System;

    /// <summary>
    /// A 2x2 matrix acting on column vectors: (M11 x + M12 y, M21 x + M22 y).
    /// </summary>
    [Serializable]
    public struct Matrix2
    {
        public double M11;
        public double M12;
        public double M21;
        public double M22;

        public Matrix2(double m11, double m12, double m21, double m22)
        {
            M11 = m11;
            M12 = m12;
            M21 = m21;
            M22 = m22;
        }

        public static Matrix2 Identity { get { return new Matrix2(1, 0, 0, 1); } }

        /// <summary>Anticlockwise rotation by the angle in radians.</summary>
        public static Matrix2 Rotation(double angle)
        {
            var c = Math.Cos(angle);
            var s = Math.Sin(angle);
            return new Matrix2(c, -s, s, c);
        }

        public static Vector2 operator *(Matrix2 m, Vector2 v)
        {
            return new Vector2(m.M11 * v.X + m.M12 * v.Y, m.M21 * v.X + m.M22 * v.Y);
        }
    }
}
