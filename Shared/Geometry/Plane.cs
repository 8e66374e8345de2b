namespace TALLENEX.Shared.Geometry
{
    using System;

    /// <summary>
    /// A plane surface: the points p with Normal % p + Distance == 0. Normal is a unit vector.
    /// </summary>
    [Serializable]
    public class Plane : Surface
    {
        public Plane(Vector3 normal, double distance)
        {
            var length = normal.Length();
            Normal = normal / length;
            Distance = distance / length;
        }

        public Plane(Vector3 origin, Vector3 normal)
        {
            Normal = normal.GetNormalizedCopy();
            Distance = -(Normal % origin);
        }

        /// <summary>The plane through three points; the normal follows the right hand from p1 to p2 to p3.</summary>
        public Plane(Vector3 p1, Vector3 p2, Vector3 p3)
            : this(p1, (p2 - p1) * (p3 - p1))
        {
        }

        public Vector3 Normal { get; private set; }

        public double Distance { get; private set; }

        /// <summary>Signed distance of the point from the plane (positive on the normal's side).</summary>
        internal double SignedDistance(Vector3 point)
        {
            return Normal % point + Distance;
        }

        /// <summary>Where the ray's line meets the plane; false when it is parallel. parameter is the t of Origin + t * Direction.</summary>
        public bool GetIntersection(Ray ray, out Vector3 point, out double parameter)
        {
            point = Vector3.Zero;
            parameter = 0.0;
            var denominator = Normal % ray.Direction;
            if (Math.Abs(denominator) < 1e-12)
            {
                return false;
            }
            parameter = -SignedDistance(ray.Origin) / denominator;
            point = ray.Origin + ray.Direction * parameter;
            return true;
        }
    }
}
