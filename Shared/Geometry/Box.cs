namespace TALLENEX.Shared.Geometry
{
    using System;

    /// <summary>
    /// An axis-aligned box. A new box is empty (undefined) until a point or box is added.
    /// </summary>
    [Serializable]
    public class Box
    {
        private Vector3 mMinPoint;
        private Vector3 mMaxPoint;

        public Box()
        {
            mMinPoint = new Vector3(double.MaxValue, double.MaxValue, double.MaxValue);
            mMaxPoint = new Vector3(double.MinValue, double.MinValue, double.MinValue);
        }

        public Box(Vector3 minPoint, Vector3 maxPoint)
        {
            mMinPoint = minPoint;
            mMaxPoint = maxPoint;
        }

        public Vector3 MinPoint
        {
            get { return mMinPoint; }
            set { mMinPoint = value; }
        }

        public Vector3 MaxPoint
        {
            get { return mMaxPoint; }
            set { mMaxPoint = value; }
        }

        /// <summary>True once the box holds at least one point (min not above max on any axis).</summary>
        public bool IsDefined
        {
            get { return mMinPoint.X <= mMaxPoint.X && mMinPoint.Y <= mMaxPoint.Y && mMinPoint.Z <= mMaxPoint.Z; }
        }

        public Vector3 Centre { get { return (mMinPoint + mMaxPoint) / 2.0; } }

        public Vector3 Size { get { return IsDefined ? mMaxPoint - mMinPoint : Vector3.Zero; } }

        /// <summary>Grows the box to hold the point.</summary>
        public void Expand(Vector3 point)
        {
            mMinPoint = new Vector3(Math.Min(mMinPoint.X, point.X), Math.Min(mMinPoint.Y, point.Y), Math.Min(mMinPoint.Z, point.Z));
            mMaxPoint = new Vector3(Math.Max(mMaxPoint.X, point.X), Math.Max(mMaxPoint.Y, point.Y), Math.Max(mMaxPoint.Z, point.Z));
        }

        /// <summary>Grows the box to hold the other box (an undefined box adds nothing).</summary>
        public void Expand(Box box)
        {
            if (box != null && box.IsDefined)
            {
                Expand(box.mMinPoint);
                Expand(box.mMaxPoint);
            }
        }

        /// <summary>Moves every side outwards by the amount (inwards when negative), in place.</summary>
        public void Inflate(double amount)
        {
            if (!IsDefined)
            {
                return;
            }
            var delta = new Vector3(amount, amount, amount);
            mMinPoint -= delta;
            mMaxPoint += delta;
        }

        /// <summary>True when the boxes overlap or touch.</summary>
        public bool Intersects(Box other)
        {
            if (!IsDefined || other == null || !other.IsDefined)
            {
                return false;
            }
            for (var i = 0; i < 3; i++)
            {
                if (other.mMinPoint[i] > mMaxPoint[i] || other.mMaxPoint[i] < mMinPoint[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>True when the point lies inside or on the box.</summary>
        public bool Contains(Vector3 point)
        {
            for (var i = 0; i < 3; i++)
            {
                if (point[i] < mMinPoint[i] || point[i] > mMaxPoint[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>The eight corners.</summary>
        public Vector3[] GetBoundaryVertices()
        {
            var corners = new Vector3[8];
            for (var i = 0; i < 8; i++)
            {
                corners[i] = new Vector3((i & 1) == 0 ? mMinPoint.X : mMaxPoint.X,
                                         (i & 2) == 0 ? mMinPoint.Y : mMaxPoint.Y,
                                         (i & 4) == 0 ? mMinPoint.Z : mMaxPoint.Z);
            }
            return corners;
        }

        /// <summary>The axis-aligned box around this box's corners after the transform.</summary>
        public Box GetTransformedBox(Matrix4 transform)
        {
            var result = new Box();
            if (IsDefined)
            {
                foreach (var corner in GetBoundaryVertices())
                {
                    result.Expand(transform * corner);
                }
            }
            return result;
        }

        public override string ToString()
        {
            return "[" + mMinPoint + " - " + mMaxPoint + "]";
        }
    }
}
