/*
 * Models the outline of a piece face as a tree: a Solid2D holds faces, each Face2D holds loops
 * marked outside or inside, and each Loop2D holds an ordered chain of edges. Point tests run down
 * this tree. A solid contains a point when some face does. A face contains it when an outside loop
 * does and no inside loop does, with each loop tested as a polygon whose arcs are tessellated.
 * Loop2D also reverses, clones and cleans its edges, and folds chains of equal chords on one
 * circle into arc edges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALLENEX.Shared.Geometry;
using TALLENEX.StruCam;

namespace TALLENEX.Applications.Cam.Geometry
{
    /// <summary>
    /// The 2D boundary model of one face of a piece: faces made of closed loops of edges.
    /// </summary>
    public class Solid2D
    {
        private readonly List<Face2D> mFaces = new List<Face2D>();

        public List<Face2D> Faces
        {
            get { return mFaces; }
        }

        public IEnumerable<Edge2D> Edges
        {
            // Flattened lazily over faces and loops, so each enumeration sees the current edges.
            get { return mFaces.SelectMany(f => f.Loops).SelectMany(l => l.Edges); }
        }

        public IEnumerable<Vertex2D> Vertices
        {
            // Only start vertices are taken, one per edge.
            get { return Edges.Select(e => e.StartVertex); }
        }

        /// <summary>True when some face has an edge.</summary>
        public bool HasAnyGeometry()
        {
            return Edges.Any();
        }

        public Face2D AddFace()
        {
            Face2D face = new Face2D();
            mFaces.Add(face);
            return face;
        }

        public Solid2D Clone()
        {
            // A deep copy: the faces are rebuilt, and each loop is cloned with cloned edges.
            Solid2D copy = new Solid2D();
            foreach (Face2D face in mFaces)
            {
                Face2D faceCopy = copy.AddFace();
                foreach (Loop2D loop in face.Loops)
                {
                    faceCopy.AddLoop(loop.Clone());
                }
            }
            return copy;
        }

        /// <summary>
        /// Inside an outside loop of some face and not inside any of its inside loops.
        /// </summary>
        public bool PointInsideSolid(Vector2 point)
        {
            return mFaces.Any(f => f.PointInsideFace(point));
        }

        /// <summary>
        /// True when every edge of longer than the tolerance here has a match in the other solid
        /// (either direction) and the other way round.
        /// </summary>
        public bool EdgesMatchInAnyOrder_IgnoreZeroLengthEdges(Solid2D other, double tolerance)
        {
            if (other == null)
            {
                return false;
            }
            // Edges no longer than the tolerance are ignored on both sides. Once the counts agree,
            // each remaining edge needs some partner, though the partners need not be distinct.
            List<Edge2D> mine = Edges.Where(e => e.DirectionVector.Length() > tolerance).ToList();
            List<Edge2D> theirs = other.Edges.Where(e => e.DirectionVector.Length() > tolerance).ToList();
            if (mine.Count != theirs.Count)
            {
                return false;
            }
            return mine.All(e => theirs.Any(o => EdgesMatch(e, o, tolerance)))
                && theirs.All(o => mine.Any(e => EdgesMatch(o, e, tolerance)));
        }

        private static bool EdgesMatch(Edge2D a, Edge2D b, double tolerance)
        {
            // A straight edge never matches an arc. For two arcs only the end points are compared,
            // not the centre or the turn direction.
            if ((a is ArcEdge2D) != (b is ArcEdge2D))
            {
                return false;
            }
            // Example with tolerance 0.01: (0,0)-(10,0) matches (0,0.005)-(10,0) as the same edge
            // and (10,0)-(0,0) as a reversed one.
            bool same = (a.StartVertex.Position - b.StartVertex.Position).Length() < tolerance
                && (a.EndVertex.Position - b.EndVertex.Position).Length() < tolerance;
            bool reversed = (a.StartVertex.Position - b.EndVertex.Position).Length() < tolerance
                && (a.EndVertex.Position - b.StartVertex.Position).Length() < tolerance;
            return same || reversed;
        }
    }

    /// <summary>
    /// One face: an outside loop and any inside loops (holes, internal cuts).
    /// </summary>
    public class Face2D
    {
        private readonly List<Loop2D> mLoops = new List<Loop2D>();

        public List<Loop2D> Loops
        {
            get { return mLoops; }
        }

        /// <summary>
        /// A face's default outline (profile type None: the file has no contour for the face) is
        /// its outside loop.
        /// </summary>
        public Loop2D AddLoop(Profile.ProfileType profileType, ScribeType scribeType)
        {
            // Profile type None is stored as OUTSIDE.
            return AddLoop(new Loop2D(profileType == Profile.ProfileType.None ? Profile.ProfileType.OUTSIDE : profileType, scribeType));
        }

        public Loop2D AddLoop(Loop2D loop)
        {
            mLoops.Add(loop);
            return loop;
        }

        public bool PointInsideFace(Vector2 point)
        {
            bool inside = false;
            foreach (Loop2D loop in mLoops)
            {
                // A point inside any inside loop is excluded at once, whatever the loop order.
                // Otherwise, any other loop that contains it makes it inside.
                if (loop.ProfileType == Profile.ProfileType.INSIDE)
                {
                    if (loop.PointInsideLoop(point))
                    {
                        return false;
                    }
                }
                else if (loop.PointInsideLoop(point))
                {
                    inside = true;
                }
            }
            return inside;
        }

        public bool PointOnFaceEdge(Vector2 point)
        {
            // Fixed tolerance of 0.01.
            const double tolerance = 0.01;
            return mLoops.SelectMany(l => l.Edges).Any(e => PointOnEdge(e, point, tolerance));
        }

        internal static bool PointOnEdge(Edge2D edge, Vector2 point, double tolerance)
        {
            ArcEdge2D arc = edge as ArcEdge2D;
            if (arc != null)
            {
                return arc.PointOnEdge(point, tolerance);
            }
            // PointOnEdgeAndWithinExtents tests only the extents, so the distance is tested here.
            return edge.PointOnEdgeAndWithinExtents(point, tolerance) && (edge.NearestPointOnFiniteEdge(point) - point).Length() <= tolerance;
        }
    }

    /// <summary>
    /// A closed chain of edges, each starting where the one before ends.
    /// </summary>
    public class Loop2D
    {
        private const double ArcFitTolerance = 0.05;
        private readonly List<Edge2D> mEdges = new List<Edge2D>();

        public Loop2D()
            : this(Profile.ProfileType.OUTSIDE, ScribeType.None)
        {
        }

        public Loop2D(Profile.ProfileType profileType, ScribeType scribeType)
        {
            ProfileType = profileType;
            ScribeType = scribeType;
        }

        public List<Edge2D> Edges
        {
            get { return mEdges; }
        }

        public Profile.ProfileType ProfileType { get; set; }

        public ScribeType ScribeType { get; set; }

        public void AddEdge(Edge2D edge)
        {
            mEdges.Add(edge);
        }

        /// <summary>
        /// The edge index <paramref name="index"/> moved on by <paramref name="add"/>, wrapped round the loop.
        /// </summary>
        public int AddToEdgeIndex(int index, int add)
        {
            int count = mEdges.Count;
            if (count == 0)
            {
                return 0;
            }
            // C# % keeps the dividend's sign, so the count is added before the second %. With 5
            // edges, index 1 and add -3: -2 % 5 = -2, then (-2 + 5) % 5 = 3. An empty loop gives
            // 0.
            return (((index + add) % count) + count) % count;
        }

        public Loop2D Clone()
        {
            Loop2D copy = new Loop2D(ProfileType, ScribeType);
            foreach (Edge2D edge in mEdges)
            {
                copy.mEdges.Add(edge.Clone());
            }
            return copy;
        }

        /// <summary>
        /// Runs the loop the other way: edges in reverse order, each edge reversed.
        /// </summary>
        public void Reverse()
        {
            // Reversing the list alone would leave each edge pointing forward, so each edge is
            // flipped as well to keep the chain joining end to start.
            mEdges.Reverse();
            foreach (Edge2D edge in mEdges)
            {
                edge.FlipDirection();
                ArcEdge2D arc = edge as ArcEdge2D;
                if (arc != null)
                {
                    // With its ends swapped but the same centre, an arc keeping its old turn sense
                    // would trace the other arc of its circle, so the sense is swapped too.
                    arc.Direction = arc.Direction == CurveDirection.Clockwise ? CurveDirection.AntiClockwise : CurveDirection.Clockwise;
                }
            }
        }

        public void RemoveZeroLengthEdges()
        {
            // Keeps arcs flagged IsCircle even when their chord is zero; any other edge shorter
            // than 1e-6 is dropped.
            mEdges.RemoveAll(e => !(e is ArcEdge2D && ((ArcEdge2D)e).IsCircle) && e.DirectionVector.Length() < 1e-6);
        }

        public bool HasAnyVertexInsideOtherLoop(Loop2D other)
        {
            // Only start vertices are tested, each with the other loop's PointInsideLoop.
            return mEdges.Any(e => other.PointInsideLoop(e.StartVertex.Position));
        }

        internal List<Vector2> GetPolygon()
        {
            List<Vector2> points = new List<Vector2>();
            foreach (Edge2D edge in mEdges)
            {
                ArcEdge2D arc = edge as ArcEdge2D;
                if (arc != null)
                {
                    List<Vector2> arcPoints = arc.GetTessellatedPositions();
                    // The arc's last tessellated point is dropped because the next edge starts
                    // there, but at least one point is kept. A straight edge adds only its start.
                    points.AddRange(arcPoints.Take(Math.Max(arcPoints.Count - 1, 1)));
                }
                else
                {
                    points.Add(edge.StartVertex.Position);
                }
            }
            return points;
        }

        public bool PointInsideLoop(Vector2 point)
        {
            List<Vector2> polygon = GetPolygon();
            // Fewer than three points enclose no area, so the point counts as outside.
            return polygon.Count > 2 && Functions.PointInPoly2D(polygon, point);
        }

        /// <summary>
        /// Replaces runs of three or more straight edges whose points all lie on one circle and
        /// that turn the same way by a single arc edge (files store arcs as point chains).
        /// </summary>
        public void ConvertPieceWiseLinearCurvesIntoArcs()
        {
            int i = 0;
            while (i < mEdges.Count)
            {
                int runEnd = FindArcRun(i, out Vector2 centre, out CurveDirection direction);
                // A run needs at least three chords. Example: edges 2 to 6 fit one circle, so
                // runEnd is 7 and the five edges become one arc from edge 2's start to edge 6's
                // end. i then moves past the arc.
                if (runEnd - i >= 3)
                {
                    Edge2D first = mEdges[i];
                    Edge2D last = mEdges[runEnd - 1];
                    // The arc takes both bevels from the first chord of the run.
                    ArcEdge2D arc = new ArcEdge2D(first.StartVertex, last.EndVertex, centre, direction, first.BevelA, first.BevelB);
                    mEdges.RemoveRange(i, runEnd - i);
                    mEdges.Insert(i, arc);
                }
                i++;
            }
        }

        private int FindArcRun(int start, out Vector2 centre, out CurveDirection direction)
        {
            centre = Vector2.Zero;
            direction = CurveDirection.AntiClockwise;
            // A run must begin with two straight edges; returning start + 1 means no run.
            if (start + 1 >= mEdges.Count || mEdges[start] is ArcEdge2D || mEdges[start + 1] is ArcEdge2D)
            {
                return start + 1;
            }
            Vector2 a = mEdges[start].StartVertex.Position;
            Vector2 b = mEdges[start].EndVertex.Position;
            Vector2 c = mEdges[start + 1].EndVertex.Position;
            // No circle passes through collinear points.
            if (!CircleThrough(a, b, c, out centre))
            {
                return start + 1;
            }
            double radius = centre.DistanceToPoint(a);
            double segment = (b - a).Length();
            // an arc is stored as short chords of equal length, each turning by at most 45 degrees
            if (Math.Abs((c - b).Length() - segment) > ArcFitTolerance || segment > radius * 0.77)
            {
                return start + 1;
            }
            // The sign of the cross product of the first two chords gives the turn: positive, a
            // left turn, means anticlockwise.
            double turn = Cross(b - a, c - b);
            direction = turn > 0 ? CurveDirection.AntiClockwise : CurveDirection.Clockwise;
            int end = start + 2;
            while (end < mEdges.Count && !(mEdges[end] is ArcEdge2D))
            {
                Edge2D edge = mEdges[end];
                Vector2 p = edge.EndVertex.Position;
                Vector2 prev = mEdges[end - 1].DirectionVector;
                // The run stops at the first edge whose end is off the circle, whose length
                // differs from the first chord by more than the tolerance, or whose turn is zero
                // or opposite.
                if (Math.Abs(centre.DistanceToPoint(p) - radius) > ArcFitTolerance
                    || Math.Abs(edge.DirectionVector.Length() - segment) > ArcFitTolerance
                    || Cross(prev, edge.DirectionVector) * turn <= 0)
                {
                    break;
                }
                end++;
            }
            return end;
        }

        private static double Cross(Vector2 a, Vector2 b)
        {
            return a.X * b.Y - a.Y * b.X;
        }

        private static bool CircleThrough(Vector2 a, Vector2 b, Vector2 c, out Vector2 centre)
        {
            centre = Vector2.Zero;
            // d is four times the signed area of triangle abc, so it is zero when the points are
            // collinear. The centre below is the standard circumcentre formula.
            double d = 2 * (a.X * (b.Y - c.Y) + b.X * (c.Y - a.Y) + c.X * (a.Y - b.Y));
            if (Math.Abs(d) < 1e-9)
            {
                return false;
            }
            double a2 = a.LengthSquared(), b2 = b.LengthSquared(), c2 = c.LengthSquared();
            centre = new Vector2(
                (a2 * (b.Y - c.Y) + b2 * (c.Y - a.Y) + c2 * (a.Y - b.Y)) / d,
                (a2 * (c.X - b.X) + b2 * (a.X - c.X) + c2 * (b.X - a.X)) / d);
            return true;
        }
    }
}
