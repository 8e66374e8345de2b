/*
 * Stores four doubles as a plain mutable struct with indexed access and text output only. It
 * defines no arithmetic or equality operators, so == cannot be used on it, and Equals falls back
 * to the default value-type comparison of its fields.
 */
namespace TALLENEX.Shared.Geometry
{
    using System;

    /// <summary>
    /// A 4-component vector (a matrix column, or a homogeneous point).
    /// </summary>
    [Serializable]
    public struct Vector4
    {
        public double X;
        public double Y;
        public double Z;
        public double W;

        public Vector4(double x, double y, double z, double w)
        {
            X = x;
            Y = y;
            Z = z;
            W = w;
        }

        /// <summary>Component by index: 0 = X, 1 = Y, 2 = Z, 3 = W.</summary>
        public double this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0: return X;
                    case 1: return Y;
                    case 2: return Z;
                    case 3: return W;
                    // Index 3 reaches W; an index outside 0 to 3 throws IndexOutOfRangeException.
                    default: throw new IndexOutOfRangeException();
                }
            }
            set
            {
                switch (index)
                {
                    case 0: X = value; break;
                    case 1: Y = value; break;
                    case 2: Z = value; break;
                    case 3: W = value; break;
                    default: throw new IndexOutOfRangeException();
                }
            }
        }

        public override string ToString()
        {
            // Each double is formatted with the current culture, so the decimal separator may be a
            // comma.
            return "(" + X + ", " + Y + ", " + Z + ", " + W + ")";
        }
    }
}
