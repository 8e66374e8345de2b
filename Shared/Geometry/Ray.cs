/*
 * Holds a half-line and tests it against an axis-aligned box by narrowing the range of ray
 * parameters one axis slab at a time, until the range is empty or all three axes are done.
 */
namespace TALLENEX.Shared.Geometry
{
    using System;

    /// <summary>
    /// A half-line Origin + t * Direction, t >= 0.
    /// </summary>
    [Serializable]
    public class Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            Origin = origin;
            Direction = direction;
        }

        public Vector3 Origin { get; set; }

        public Vector3 Direction { get; set; }

        /// <summary>Slab test: true when the ray meets the box; distance is the parameter where it enters (0 when it starts inside).</summary>
        public bool Intersects(Box box, out double distance)
        {
            distance = 0.0;
            if (box == null || !box.IsDefined)
            {
                return false;
            }
            // Starting tMin at 0 drops hits behind the origin, so a ray that starts inside the box
            // reports 0.
            double tMin = 0.0, tMax = double.MaxValue;
            for (var i = 0; i < 3; i++)
            {
                var o = Origin[i];
                var d = Direction[i];
                // The ray is parallel to this slab, so the division is skipped and the ray misses
                // unless the origin already lies between the slab's planes.
                if (Math.Abs(d) < 1e-12)
                {
                    if (o < box.MinPoint[i] || o > box.MaxPoint[i])
                    {
                        return false;
                    }
                    continue;
                }
                var t1 = (box.MinPoint[i] - o) / d;
                var t2 = (box.MaxPoint[i] - o) / d;
                // Min and Max sort the two plane hits for either sign of d: o = 5, d = -1 and a
                // slab from 0 to 2 give t1 = 5 and t2 = 3, so the ray enters at 3.
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
                if (tMin > tMax)
                {
                    return false;
                }
            }
            distance = tMin;
            return true;
        }
    }
}
