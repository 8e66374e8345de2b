namespace TALLENEX.Shared.Geometry
{
    using System;

    /// <summary>
    /// Distances between geometric elements.
    /// </summary>
    public static class Distance
    {
        /// <summary>Shortest distance between two infinite lines (parallel lines included).</summary>
        public static double LineToLine(Line lineA, Line lineB)
        {
            var between = lineB.Origin - lineA.Origin;
            var cross = lineA.Direction * lineB.Direction;
            var crossLength = cross.Length();
            if (crossLength < 1e-12)
            {
                return (between * lineA.Direction).Length();
            }
            return Math.Abs(between % cross) / crossLength;
        }
    }
}
