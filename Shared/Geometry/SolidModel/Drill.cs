namespace TALLENEX.Shared.Geometry.SolidModel
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Builds the solid of a drilled hole (round, square or slotted, through, blind, pop mark or
    /// countersunk) between its positions on the plate faces. There is no boolean kernel here:
    /// the plate solid is left whole and callers draw the hole solid
    /// (<see cref="LastHoleDrilled"/>) over it.
    /// </summary>
    public static class Drill
    {
        private const int Segments = 24;
        private const double PopMarkDepth = 1.0;

        [ThreadStatic]
        private static BrepSolid mLastHole;

        /// <summary>One end of a hole: its shape, centre on a face, axis and diameter.</summary>
        public class Hole
        {
            public enum HoleShape
            {
                Circular,
                Square
            }

            public Hole(HoleShape shape, Vector3 position, Vector3 axis, double diameter)
            {
                Shape = shape;
                Position = position;
                Axis = axis.GetNormalizedCopy();
                Diameter = diameter;
            }

            public HoleShape Shape { get; private set; }

            public Vector3 Position { get; private set; }

            public Vector3 Axis { get; private set; }

            public double Diameter { get; private set; }

            /// <summary>Full length of a slot (centre to centre), or zero.</summary>
            public Vector3 SlotVector { get; set; }
        }

        public static BrepSolid LastHoleDrilled()
        {
            return mLastHole;
        }

        public static void DrillHole(BrepSolid solid, Hole start, Hole end, bool finalPass)
        {
            mLastHole = Prism(start, start.Diameter, end.Position - start.Position);
        }

        public static void DrillBlindHole(BrepSolid solid, Hole start, double depth, bool finalPass)
        {
            mLastHole = Prism(start, start.Diameter, start.Axis * depth);
        }

        public static void DrillPopMark(BrepSolid solid, Hole start, Hole end, bool finalPass)
        {
            mLastHole = Prism(start, start.Diameter, start.Axis * PopMarkDepth);
        }

        /// <summary>The head (start diameter, to the countersink depth) and the bore through to the end.</summary>
        public static void DrillCountersunkHole(BrepSolid solid, Hole start, Hole end, double depth, bool bored, bool finalPass)
        {
            BrepSolid head = Prism(start, start.Diameter, start.Axis * depth);
            BrepSolid bore = Prism(end, end.Diameter, start.Position - end.Position);
            var shells = new List<Shell>(head.LumpList[0].ShellList);
            shells.AddRange(bore.LumpList[0].ShellList);
            mLastHole = new BrepSolid(new Lump(shells.ToArray()));
        }

        private static BrepSolid Prism(Hole hole, double diameter, Vector3 along)
        {
            List<Vector3> outline = Outline(hole, diameter);
            var faces = new List<Face>();
            Vector3 normal = along.Length() > 0 ? along.GetNormalizedCopy() : hole.Axis;
            faces.Add(SolidBuilder.MakePlaneFace(new List<List<Vector3>> { Reversed(outline) }, -normal));
            faces.Add(SolidBuilder.MakePlaneFace(new List<List<Vector3>> { SolidBuilder.Offset(outline, along) }, normal));
            SolidBuilder.AddSides(faces, outline, SolidBuilder.Offset(outline, along));
            return SolidBuilder.MakeSolid(faces);
        }

        private static List<Vector3> Reversed(List<Vector3> points)
        {
            var copy = new List<Vector3>(points);
            copy.Reverse();
            return copy;
        }

        /// <summary>The hole's cross-section round its centre, in the plane across the axis.</summary>
        private static List<Vector3> Outline(Hole hole, double diameter)
        {
            double radius = diameter / 2;
            Vector3 slot = hole.SlotVector;
            Vector3 u = slot.Length() > 1e-9 ? slot.GetNormalizedCopy() : Perpendicular(hole.Axis);
            Vector3 v = (hole.Axis * u).GetNormalizedCopy();
            Vector3 half = slot * 0.5;
            var points = new List<Vector3>();
            if (hole.Shape == Hole.HoleShape.Square)
            {
                double a = radius + half.Length();
                points.Add(hole.Position - u * a - v * radius);
                points.Add(hole.Position + u * a - v * radius);
                points.Add(hole.Position + u * a + v * radius);
                points.Add(hole.Position - u * a + v * radius);
                return points;
            }
            bool slotted = half.Length() > 1e-9;
            for (int i = 0; i < Segments; i++)
            {
                double angle = 2 * Math.PI * i / Segments - Math.PI / 2;
                Vector3 centre = hole.Position + (slotted ? (Math.Cos(angle) >= 0 ? half : -half) : Vector3.Zero);
                points.Add(centre + u * (radius * Math.Cos(angle)) + v * (radius * Math.Sin(angle)));
            }
            return points;
        }

        private static Vector3 Perpendicular(Vector3 axis)
        {
            Vector3 other = Math.Abs(axis.X) < 0.9 ? Vector3.XAxis : Vector3.YAxis;
            return (axis * other).GetNormalizedCopy();
        }
    }
}
