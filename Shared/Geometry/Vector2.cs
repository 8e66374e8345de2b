/*
 * Holds 2D coordinates as a mutable value type with arithmetic operators, exact component equality
 * and implicit conversion to and from System.Drawing.PointF. Because it is a struct, assignment
 * copies it, so Normalize changes only the variable it is called on, while GetNormalizedCopy works
 * on a copy and leaves the caller's value as it was.
 */
namespace TALLENEX.Shared.Geometry
{
    using System;
    using System.Drawing;

    /// <summary>
    /// A 2D vector or point. Fields are public so callers can set them one by one.
    /// </summary>
    [Serializable]
    public struct Vector2
    {
        public double X;
        public double Y;

        public Vector2(double x, double y)
        {
            X = x;
            Y = y;
        }

        public Vector2(Vector2 other)
        {
            X = other.X;
            Y = other.Y;
        }

        public static Vector2 Zero { get { return new Vector2(0, 0); } }

        public static Vector2 XAxis { get { return new Vector2(1, 0); } }

        public static Vector2 YAxis { get { return new Vector2(0, 1); } }

        /// <summary>A vector marking "no point": both components are NaN.</summary>
        public static Vector2 Null { get { return new Vector2(double.NaN, double.NaN); } }

        public double Length()
        {
            return Math.Sqrt(X * X + Y * Y);
        }

        public double LengthSquared()
        {
            return X * X + Y * Y;
        }

        /// <summary>Scales this vector to unit length; false (and unchanged) when it has zero length.</summary>
        public bool Normalize()
        {
            var length = Length();
            // Only an exact zero length is refused; a very short vector is still scaled up to
            // length 1.
            if (length == 0.0)
            {
                return false;
            }
            X /= length;
            Y /= length;
            return true;
        }

        public Vector2 GetNormalizedCopy()
        {
            var copy = this;
            // For a zero vector Normalize returns false without changing anything, so the copy
            // comes back as (0, 0).
            copy.Normalize();
            return copy;
        }

        public double DistanceToPoint(Vector2 point)
        {
            return (point - this).Length();
        }

        /// <summary>Signed angle in degrees from this vector to the other, in (-180, 180].</summary>
        public double AngleWithVector(Vector2 other)
        {
            // The 2D cross product acts as the sine part and the dot product as the cosine part;
            // from (1, 0) to (0, 1) gives atan2(1, 0) = 90, to (0, -1) gives -90, to (-1, 0) gives
            // atan2(0, -1) = 180, and a zero vector on either side gives 0.
            return Math.Atan2(X * other.Y - Y * other.X, X * other.X + Y * other.Y) * 180.0 / Math.PI;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.X + b.X, a.Y + b.Y);
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.X - b.X, a.Y - b.Y);
        }

        public static Vector2 operator -(Vector2 a)
        {
            return new Vector2(-a.X, -a.Y);
        }

        public static Vector2 operator *(Vector2 a, double s)
        {
            return new Vector2(a.X * s, a.Y * s);
        }

        public static Vector2 operator *(double s, Vector2 a)
        {
            return new Vector2(a.X * s, a.Y * s);
        }

        public static Vector2 operator /(Vector2 a, double s)
        {
            return new Vector2(a.X / s, a.Y / s);
        }

        /// <summary>Dot product.</summary>
        public static double operator %(Vector2 a, Vector2 b)
        {
            // The % operator has the same precedence as * and /, so a % b + c is read as (a % b) +
            // c.
            return a.X * b.X + a.Y * b.Y;
        }

        public static bool operator ==(Vector2 a, Vector2 b)
        {
            // Components compare exactly, with no tolerance; a NaN component is unequal to
            // everything, so two Null vectors are neither == nor Equals.
            return a.X == b.X && a.Y == b.Y;
        }

        public static bool operator !=(Vector2 a, Vector2 b)
        {
            return !(a == b);
        }

        public static implicit operator PointF(Vector2 v)
        {
            // The cast to float rounds each component to single precision, so converting to PointF
            // and back need not return the same value.
            return new PointF((float)v.X, (float)v.Y);
        }

        public static implicit operator Vector2(PointF p)
        {
            return new Vector2(p.X, p.Y);
        }

        public override bool Equals(object obj)
        {
            return obj is Vector2 && (Vector2)obj == this;
        }

        public override int GetHashCode()
        {
            return X.GetHashCode() ^ (Y.GetHashCode() * 397);
        }

        public override string ToString()
        {
            // String concatenation formats each double with the current culture, so the decimal
            // separator may be a comma.
            return "(" + X + ", " + Y + ")";
        }
    }
}
