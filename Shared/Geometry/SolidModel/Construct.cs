/*
 * Builds flat profile faces from corner lists: each shape's outline is listed anticlockwise as 2D
 * points centred on the origin, and MakeFace lifts them to z = 0, turns each into a loop and wraps
 * the loops in a face on the +Z plane. The first outline is the outer boundary, and hollow shapes
 * pass a reversed inner outline as a hole. SolidBuilder holds the loop, face, side and solid
 * helpers that prism builders such as Drill also call.
 */
namespace TALLENEX.Shared.Geometry.SolidModel
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Builds flat section faces in the XY plane (normal +Z), centred on the origin. Root radii
    /// and toe radii are not rounded: the outlines are the straight-sided sections.
    /// </summary>
    public static class Construct
    {
        /// <summary>
        /// Circles become 32-gons, with one corner every 11.25 degrees starting at (radius, 0).
        /// </summary>
        private const int CircleSegments = 32;

        public static void MakeRectangleFace(double height, double width, out Face face)
        {
            // Rectangle takes width first, so the arguments are swapped here: width spans X and
            // height spans Y.
            face = MakeFace(Rectangle(width, height));
        }

        public static void MakeIShapeFace(double height, double width, double flangeThickness, double webThickness, double rootRadius, int topFlangeStyle, int bottomFlangeStyle, out Face face)
        {
            // Twelve corners run anticlockwise from bottom-left: the flanges span ±w, their inner
            // faces sit at ±yf and the web sides at ±t. Height 200 with flange 10 gives h = 100
            // and yf = 90.
            double h = height / 2, w = width / 2, t = webThickness / 2, yf = h - flangeThickness;
            face = MakeFace(new List<Vector2>
            {
                P(-w, -h), P(w, -h), P(w, -yf), P(t, -yf), P(t, yf), P(w, yf), P(w, h), P(-w, h), P(-w, yf), P(-t, yf), P(-t, -yf), P(-w, -yf)
            });
        }

        public static void MakeCShapeFace(double height, double width, double webThickness, double flangeThickness, double rootRadius, out Face face)
        {
            // The channel has its web on the -X side and opens towards +X.
            face = MakeFace(Channel(height, width, webThickness, flangeThickness));
        }

        public static void MakeUShapeFace(double height, double width, double webThickness, double flangeThickness, double rootRadius, int topStyle, int bottomStyle, out Face face)
        {
            face = MakeFace(Channel(height, width, webThickness, flangeThickness));
        }

        public static void MakeLShapeFace(double height, double width, double thickness, double rootRadius, int heightStyle, int widthStyle, out Face face)
        {
            // The bounding box is centred, not the section: the corner sits at bottom-left, with
            // one leg along the left edge and one along the bottom, both of the given thickness.
            double x = -width / 2, y = -height / 2;
            face = MakeFace(new List<Vector2>
            {
                P(x, y), P(x + width, y), P(x + width, y + thickness), P(x + thickness, y + thickness), P(x + thickness, y + height), P(x, y + height)
            });
        }

        public static void MakeTShapeFace(double width, double height, double flangeThickness, double webThickness, double rootRadius, int style1, int style2, int style3, int style4, out Face face)
        {
            // The flange spans the top from yf to h, and the web hangs centred below it down to
            // -h.
            double w = width / 2, h = height / 2, t = webThickness / 2, yf = h - flangeThickness;
            face = MakeFace(new List<Vector2>
            {
                P(-t, -h), P(t, -h), P(t, yf), P(w, yf), P(w, h), P(-w, h), P(-w, yf), P(-t, yf)
            });
        }

        public static void MakeRectangleHollowFace(double width, double height, double thickness, double outerRadius, double innerRadius, out Face face)
        {
            // The hole is shrunk by the wall thickness on each side, so 100 by 50 with wall 5
            // gives 90 by 40; reversing it makes it run opposite to the outer loop.
            List<Vector2> inner = Rectangle(width - 2 * thickness, height - 2 * thickness);
            inner.Reverse();
            face = MakeFace(Rectangle(width, height), inner);
        }

        public static void MakeCircleFace(double radius, out Face face)
        {
            face = MakeFace(Circle(radius));
        }

        public static void MakeCircleHollowFace(double radius, double thickness, out Face face)
        {
            // The inner radius is radius - thickness, reversed for the same reason as in the
            // hollow rectangle.
            List<Vector2> inner = Circle(radius - thickness);
            inner.Reverse();
            face = MakeFace(Circle(radius), inner);
        }

        private static Vector2 P(double x, double y)
        {
            return new Vector2(x, y);
        }

        private static List<Vector2> Rectangle(double width, double height)
        {
            double w = width / 2, h = height / 2;
            return new List<Vector2> { P(-w, -h), P(w, -h), P(w, h), P(-w, h) };
        }

        private static List<Vector2> Channel(double height, double width, double webThickness, double flangeThickness)
        {
            double h = height / 2, x = -width / 2;
            return new List<Vector2>
            {
                P(x, -h), P(x + width, -h), P(x + width, -h + flangeThickness), P(x + webThickness, -h + flangeThickness),
                P(x + webThickness, h - flangeThickness), P(x + width, h - flangeThickness), P(x + width, h), P(x, h)
            };
        }

        private static List<Vector2> Circle(double radius)
        {
            var points = new List<Vector2>();
            for (int i = 0; i < CircleSegments; i++)
            {
                double angle = 2 * Math.PI * i / CircleSegments;
                points.Add(P(radius * Math.Cos(angle), radius * Math.Sin(angle)));
            }
            return points;
        }

        /// <summary>
        /// The first outline becomes LoopList[0], the outer boundary; later ones are holes.
        /// </summary>
        private static Face MakeFace(params List<Vector2>[] outlines)
        {
            var loops = new List<Loop>();
            foreach (var outline in outlines)
            {
                var points = outline.ConvertAll(p => new Vector3(p.X, p.Y, 0));
                loops.Add(SolidBuilder.MakeLoop(points));
            }
            return new Face(new Plane(Vector3.Zero, Vector3.ZAxis), loops.ToArray());
        }
    }

    /// <summary>Shared helpers that make polygon loops, faces and prisms.</summary>
    internal static class SolidBuilder
    {
        internal static Loop MakeLoop(IList<Vector3> points)
        {
            // Every point gets a fresh vertex, so loops built separately share no vertices or
            // edges, even at equal positions.
            var vertices = new Vertex[points.Count];
            for (int i = 0; i < points.Count; i++)
            {
                vertices[i] = new Vertex(points[i]);
            }
            var coedges = new Coedge[points.Count];
            for (int i = 0; i < points.Count; i++)
            {
                // The modulo closes the loop by joining the last point back to the first; a single
                // point gives an edge from its vertex to itself.
                var edge = new Edge(vertices[i], vertices[(i + 1) % points.Count]);
                vertices[i].AddEdge(edge);
                vertices[(i + 1) % points.Count].AddEdge(edge);
                coedges[i] = new Coedge(null, edge, Coedge.Direction.FORWARD);
            }
            return new Loop(coedges);
        }

        internal static Face MakePlaneFace(List<List<Vector3>> loops, Vector3 normal)
        {
            var built = loops.ConvertAll(MakeLoop);
            // The plane passes through the first point of the first loop, so at least one
            // non-empty loop is needed.
            return new Face(new Plane(loops[0][0], normal), built.ToArray());
        }

        /// <summary>The side quads joining two polylines of equal length, point i to point i.</summary>
        internal static void AddSides(List<Face> faces, List<Vector3> bottom, List<Vector3> top)
        {
            int count = Math.Min(bottom.Count, top.Count);
            for (int i = 0; i < count; i++)
            {
                // Wrapping j adds the side from the last points back to the first, which closes
                // the band.
                int j = (i + 1) % count;
                var quad = new List<Vector3> { bottom[i], bottom[j], top[j], top[i] };
                Vector3 normal = (bottom[j] - bottom[i]) * (top[i] - bottom[i]);
                // A zero cross product means a degenerate quad, such as one from repeated points
                // or a zero-length offset, and no face is made for it.
                if (normal.Length() < 1e-12)
                {
                    continue;
                }
                faces.Add(MakePlaneFace(new List<List<Vector3>> { quad }, normal.GetNormalizedCopy()));
            }
        }

        internal static BrepSolid MakeSolid(List<Face> faces)
        {
            // All faces go into one shell of one lump.
            return new BrepSolid(new Lump(new[] { new Shell(faces.ToArray()) }));
        }

        internal static List<Vector3> Offset(List<Vector3> points, Vector3 offset)
        {
            return points.ConvertAll(p => p + offset);
        }
    }
}
