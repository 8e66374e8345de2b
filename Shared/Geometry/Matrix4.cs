namespace TALLENEX.Shared.Geometry
{
    using System;

    /// <summary>
    /// An affine 4x4 transform: a 3x3 linear part (Matrix3) and a translation (the fourth column).
    /// A point p is mapped to Matrix3 * p + Translation, whichever side the vector is written on.
    /// </summary>
    [Serializable]
    public struct Matrix4
    {
        private Matrix3 mMatrix3;
        private Vector3 mTranslation;

        public Matrix4(Matrix3 matrix3, Vector3 translation)
        {
            mMatrix3 = matrix3;
            mTranslation = translation;
        }

        public static Matrix4 Identity { get { return new Matrix4(Matrix3.Identity, Vector3.Zero); } }

        /// <summary>The linear (rotation/scale) part.</summary>
        public Matrix3 Matrix3
        {
            get { return mMatrix3; }
            set { mMatrix3 = value; }
        }

        public Vector3 Translation
        {
            get { return mTranslation; }
            set { mTranslation = value; }
        }

        /// <summary>First column (M11, M21, M31, 0).</summary>
        public Vector4 Column1 { get { return new Vector4(mMatrix3.M11, mMatrix3.M21, mMatrix3.M31, 0); } }

        /// <summary>Second column (M12, M22, M32, 0).</summary>
        public Vector4 Column2 { get { return new Vector4(mMatrix3.M12, mMatrix3.M22, mMatrix3.M32, 0); } }

        public static Matrix4 ScaleMatrix(Vector3 scale)
        {
            return new Matrix4(new Matrix3(scale.X, 0, 0, 0, scale.Y, 0, 0, 0, scale.Z), Vector3.Zero);
        }

        /// <summary>Rotation by the angle (radians) about the line through point along axis.</summary>
        public static Matrix4 RotationAboutAxis(Vector3 point, Vector3 axis, double angle)
        {
            var rotation = Matrix3.RotationAboutAxis(axis, angle);
            return new Matrix4(rotation, point - rotation * point);
        }

        public static Vector3 operator *(Matrix4 m, Vector3 v)
        {
            return m.mMatrix3 * v + m.mTranslation;
        }

        public static Vector3 operator *(Vector3 v, Matrix4 m)
        {
            return m.mMatrix3 * v + m.mTranslation;
        }
    }
}
