/*
 * Holds 3D coordinates as a mutable value type with component indexing, dot (%) and cross (*)
 * products, scaling and exact equality. Assignment copies the struct, so Normalize changes only
 * the variable it is called on, while GetNormalizedCopy returns a scaled copy; a zero vector is
 * left as it is, and its copy is the zero vector.
 */
namespace TALLENEX.Shared.Geometry
{
    using System;

    /// <summary>
    /// A 3D vector or point. Fields are public so callers can set them one by one.
    /// </summary>
    [Serializable]
    public struct Vector3
    {
        public double X;
        public double Y;
        public double Z;

        public Vector3(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Vector3(Vector3 other)
        {
            X = other.X;
            Y = other.Y;
            Z = other.Z;
        }

        public static Vector3 Zero { get { return new Vector3(0, 0, 0); } }

        public static Vector3 XAxis { get { return new Vector3(1, 0, 0); } }

        public static Vector3 YAxis { get { return new Vector3(0, 1, 0); } }

        public static Vector3 ZAxis { get { return new Vector3(0, 0, 1); } }

        /// <summary>Component by index: 0 = X, 1 = Y, 2 = Z.</summary>
        public double this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return X;
                    case 1: return Y;
                    case 2: return Z;
                    // An index outside 0 to 2 throws rather than wrapping or clamping.
                    default: throw new IndexOutOfRangeException();
                }
            }
            set
            {
                switch (index)
                {
                    // The setter writes into this struct, so it changes a stored vector only when
                    // used on a variable, field or array element, not on a value returned by a
                    // property.
                    case 0: X = value; break;
                    case 1: Y = value; break;
                    case 2: Z = value; break;
                    default: throw new IndexOutOfRangeException();
                }
            }
        }

        public double Length()
        {
            return Math.Sqrt(X * X + Y * Y + Z * Z);
        }

        /// <summary>Scales this vector to unit length; false (and unchanged) when it has zero length.</summary>
        public bool Normalize()
        {
            var length = Length();
            // Only an exact zero length is refused; any nonzero vector, however short, is scaled
            // to length 1.
            if (length == 0.0)
            {
                return false;
            }
            X /= length;
            Y /= length;
            Z /= length;
            return true;
        }

        public Vector3 GetNormalizedCopy()
        {
            var copy = this;
            copy.Normalize();
            return copy;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static Vector3 operator -(Vector3 a)
        {
            return new Vector3(-a.X, -a.Y, -a.Z);
        }

        public static Vector3 operator *(Vector3 a, double s)
        {
            return new Vector3(a.X * s, a.Y * s, a.Z * s);
        }

        public static Vector3 operator *(double s, Vector3 a)
        {
            return new Vector3(a.X * s, a.Y * s, a.Z * s);
        }

        public static Vector3 operator /(Vector3 a, double s)
        {
            return new Vector3(a.X / s, a.Y / s, a.Z / s);
        }

        /// <summary>Dot product.</summary>
        public static double operator %(Vector3 a, Vector3 b)
        {
            return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        }

        /// <summary>Cross product.</summary>
        public static Vector3 operator *(Vector3 a, Vector3 b)
        {
            // This is the right-handed cross product, and it is anticommutative: XAxis * YAxis
            // gives (0*0 - 0*1, 0*0 - 1*0, 1*1 - 0*0) = (0, 0, 1) = ZAxis, while YAxis * XAxis
            // gives -ZAxis. The same * symbol with a double operand scales instead, and a * b % c
            // is read as (a * b) % c because * and % share precedence.
            return new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        public static bool operator ==(Vector3 a, Vector3 b)
        {
            // Components compare exactly, with no tolerance; a NaN component makes == false even
            // against the same vector.
            return a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is Vector3 && (Vector3)obj == this;
        }

        public override int GetHashCode()
        {
            // Each component's hash is multiplied by a different constant before the XOR, so
            // swapping components usually changes the result.
            return X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 7919);
        }

        public override string ToString()
        {
            // String concatenation formats each double with the current culture, so the decimal
            // separator may be a comma.
            return "(" + X + ", " + Y + ", " + Z + ")";
        }
    }
}
