namespace TALLENEX.Shared.Geometry
{
    using System;

    /// <summary>
    /// An axis-aligned box. A new box is empty (undefined) until a point or box is added.
    /// </summary>
    [Serializable]
    public class Box
    {
        private Vector3 _minPoint;
        private Vector3 _maxPoint;

        public Box()
        {
            _minPoint = new Vector3(double.MaxValue, double.MaxValue, double.MaxValue);
            _maxPoint = new Vector3(double.MinValue, double.MinValue, double.MinValue);
        }

        public Box(Vector3 minPoint, Vector3 maxPoint)
        {
            _minPoint = minPoint;
            _maxPoint = maxPoint;
        }

        public Vector3 MinPoint
        {
            get { return _minPoint; }
            set { _minPoint = value; }
        }

        public Vector3 MaxPoint
        {
            get { return _maxPoint; }
            set { _maxPoint = value; }
        }

        /// <summary>True once the box holds at least one point (min not above max on any axis).</summary>
        public bool IsDefined
        {
            get { return _minPoint.X <= _maxPoint.X && _minPoint.Y <= _maxPoint.Y && _minPoint.Z <= _maxPoint.Z; }
        }

        public Vector3 Centre { get { return (_minPoint + _maxPoint) / 2.0; } }

        public Vector3 Size { get { return IsDefined ? _maxPoint - _minPoint : Vector3.Zero; } }

        /// <summary>Grows the box to hold the point.</summary>
        public void Expand(Vector3 point)
        {
            _minPoint = new Vector3(Math.Min(_minPoint.X, point.X), Math.Min(_minPoint.Y, point.Y), Math.Min(_minPoint.Z, point.Z));
            _maxPoint = new Vector3(Math.Max(_maxPoint.X, point.X), Math.Max(_maxPoint.Y, point.Y), Math.Max(_maxPoint.Z, point.Z));
        }

        /// <summary>Grows the box to hold the other box (an undefined box adds nothing).</summary>
        public void Expand(Box box)
        {
            if (box != null && box.IsDefined)
            {
                Expand(box._minPoint);
                Expand(box._maxPoint);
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
            _minPoint -= delta;
            _maxPoint += delta;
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
                if (other._minPoint[i] > _maxPoint[i] || other._maxPoint[i] < _minPoint[i])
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
                if (point[i] < _minPoint[i] || point[i] > _maxPoint[i])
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
                corners[i] = new Vector3((i & 1) == 0 ? _minPoint.X : _maxPoint.X,
                                         (i & 2) == 0 ? _minPoint.Y : _maxPoint.Y,
                                         (i & 4) == 0 ? _minPoint.Z : _maxPoint.Z);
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
            return "[" + _minPoint + " - " + _maxPoint + "]";
        }
    }
}
