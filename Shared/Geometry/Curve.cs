namespace TALLENEX.Shared.Geometry
{
    using System;

    /// <summary>
    /// Base of the curves an edge can run along (Line, Arc).
    /// </summary>
    [Serializable]
    public abstract class Curve
    {
    }

    /// <summary>
    /// Base of the surfaces a face can lie on (Plane, Cone).
    /// </summary>
    [Serializable]
    public abstract class Surface
    {
    }

    internal static class Frame
    {
        /// <summary>A unit vector perpendicular to the given (non-zero) vector.</summary>
        public static Vector3 Perpendicular(Vector3 v)
        {
            var n = v.GetNormalizedCopy();
            var other = Math.Abs(n.X) < 0.6 ? Vector3.XAxis : (Math.Abs(n.Y) < 0.6 ? Vector3.YAxis : Vector3.ZAxis);
            return (n * other).GetNormalizedCopy();
        }
    }
}
