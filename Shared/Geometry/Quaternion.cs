namespace TALLENEX.Shared.Geometry
{
    using System;

    /// <summary>
    /// A rotation as a unit quaternion (W + Xi + Yj + Zk).
    /// </summary>
    [Serializable]
    public struct Quaternion
    {
        public double W;
        public double X;
        public double Y;
        public double Z;

        public Quaternion(double w, double x, double y, double z)
        {
            W = w;
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>The rotation that takes the world X, Y and Z axes onto the three given unit axes.</summary>
        public static Quaternion AxesRotation(Vector3 xAxis, Vector3 yAxis, Vector3 zAxis)
        {
            // Rotation matrix with the axes as columns, converted by the largest-diagonal method.
            double m00 = xAxis.X, m01 = yAxis.X, m02 = zAxis.X;
            double m10 = xAxis.Y, m11 = yAxis.Y, m12 = zAxis.Y;
            double m20 = xAxis.Z, m21 = yAxis.Z, m22 = zAxis.Z;
            var trace = m00 + m11 + m22;
            if (trace > 0)
            {
                var s = Math.Sqrt(trace + 1.0) * 2;
                return new Quaternion(0.25 * s, (m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s);
            }
            if (m00 > m11 && m00 > m22)
            {
                var s = Math.Sqrt(1.0 + m00 - m11 - m22) * 2;
                return new Quaternion((m21 - m12) / s, 0.25 * s, (m01 + m10) / s, (m02 + m20) / s);
            }
            if (m11 > m22)
            {
                var s = Math.Sqrt(1.0 + m11 - m00 - m22) * 2;
                return new Quaternion((m02 - m20) / s, (m01 + m10) / s, 0.25 * s, (m12 + m21) / s);
            }
            var s2 = Math.Sqrt(1.0 + m22 - m00 - m11) * 2;
            return new Quaternion((m10 - m01) / s2, (m02 + m20) / s2, (m12 + m21) / s2, 0.25 * s2);
        }
    }
}
