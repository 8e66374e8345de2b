/*
 * Holds 3x3 matrices that act on column vectors, builds rotation matrices from Euler angles or
 * from an axis and angle, and composes them by multiplication. In a product the right-hand matrix
 * acts on a vector first. Matrix3 is a struct, so assigning it copies all nine entries.
 */
namespace TALLENEX.Shared.Geometry
{
    using System;

    /// <summary>
    /// A 3x3 matrix acting on column vectors; Mrc is row r, column c.
    /// </summary>
    [Serializable]
    public struct Matrix3
    {
        public double M11, M12, M13;
        public double M21, M22, M23;
        public double M31, M32, M33;

        /// <summary>
        /// Arguments run row by row, so the first three form the top row.
        /// </summary>
        public Matrix3(double m11, double m12, double m13,
                       double m21, double m22, double m23,
                       double m31, double m32, double m33)
        {
            M11 = m11; M12 = m12; M13 = m13;
            M21 = m21; M22 = m22; M23 = m23;
            M31 = m31; M32 = m32; M33 = m33;
        }

        public static Matrix3 Identity { get { return new Matrix3(1, 0, 0, 0, 1, 0, 0, 0, 1); } }

        /// <summary>Rotation Rx(x) * Ry(y) * Rz(z), angles in radians.</summary>
        public static Matrix3 EulerAnglesXYZ(double x, double y, double z)
        {
            double cx = Math.Cos(x), sx = Math.Sin(x);
            double cy = Math.Cos(y), sy = Math.Sin(y);
            double cz = Math.Cos(z), sz = Math.Sin(z);
            // Each of rx, ry and rz is a right-hand rotation about one coordinate axis; for
            // example, rz maps (1, 0, 0) to (cz, sz, 0).
            var rx = new Matrix3(1, 0, 0, 0, cx, -sx, 0, sx, cx);
            var ry = new Matrix3(cy, 0, sy, 0, 1, 0, -sy, 0, cy);
            var rz = new Matrix3(cz, -sz, 0, sz, cz, 0, 0, 0, 1);
            // Applied to a vector, this rotates about Z first, then Y, then X; with x = y = 0 only
            // rz remains.
            return rx * ry * rz;
        }

        /// <summary>Rotation about a unit axis through the origin (Rodrigues).</summary>
        public static Matrix3 RotationAboutAxis(Vector3 axis, double angle)
        {
            var u = axis.GetNormalizedCopy();
            // At angle 0, c = 1 and s = t = 0, so the matrix below reduces to the identity.
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            return new Matrix3(
                t * u.X * u.X + c, t * u.X * u.Y - s * u.Z, t * u.X * u.Z + s * u.Y,
                t * u.X * u.Y + s * u.Z, t * u.Y * u.Y + c, t * u.Y * u.Z - s * u.X,
                t * u.X * u.Z - s * u.Y, t * u.Y * u.Z + s * u.X, t * u.Z * u.Z + c);
        }

        public static Matrix3 operator *(Matrix3 a, Matrix3 b)
        {
            // Entry (r, c) is row r of a dotted with column c of b, so a * b generally differs
            // from b * a.
            return new Matrix3(
                a.M11 * b.M11 + a.M12 * b.M21 + a.M13 * b.M31, a.M11 * b.M12 + a.M12 * b.M22 + a.M13 * b.M32, a.M11 * b.M13 + a.M12 * b.M23 + a.M13 * b.M33,
                a.M21 * b.M11 + a.M22 * b.M21 + a.M23 * b.M31, a.M21 * b.M12 + a.M22 * b.M22 + a.M23 * b.M32, a.M21 * b.M13 + a.M22 * b.M23 + a.M23 * b.M33,
                a.M31 * b.M11 + a.M32 * b.M21 + a.M33 * b.M31, a.M31 * b.M12 + a.M32 * b.M22 + a.M33 * b.M32, a.M31 * b.M13 + a.M32 * b.M23 + a.M33 * b.M33);
        }

        public static Vector3 operator *(Matrix3 m, Vector3 v)
        {
            return new Vector3(
                m.M11 * v.X + m.M12 * v.Y + m.M13 * v.Z,
                m.M21 * v.X + m.M22 * v.Y + m.M23 * v.Z,
                m.M31 * v.X + m.M32 * v.Y + m.M33 * v.Z);
        }
    }
}
