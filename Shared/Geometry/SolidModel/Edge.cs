namespace TALLENEX.Shared.Geometry.SolidModel
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A bounded piece of a curve between two vertices. The curve is the straight Line through the
    /// vertices unless an Arc is set; an arc runs anticlockwise about its axis from start to end
    /// (a full circle when both vertices are the same).
    /// </summary>
    [Serializable]
    public class Edge
    {
        private const double Tolerance = 1e-6;
        private const int FacetsPerCircle = 72;

        public Edge(Vertex startVertex, Vertex endVertex)
        {
            StartVertex = startVertex;
            EndVertex = endVertex;
            Curve = new Line(startVertex.Position, endVertex.Position - startVertex.Position);
        }

        public Vertex StartVertex { get; private set; }

        public Vertex EndVertex { get; private set; }

        public Curve Curve { get; set; }

        /// <summary>The start angle and the (positive) angular span of an arc edge.</summary>
        internal void GetArcSpan(Arc arc, out double start, out double span)
        {
            start = arc.NearParameter(StartVertex.Position);
            if (StartVertex == EndVertex)
            {
                span = 2 * Math.PI;
                return;
            }
            span = arc.NearParameter(EndVertex.Position) - start;
            if (span <= 0)
            {
                span += 2 * Math.PI;
            }
        }

        /// <summary>Points along the edge from start to end (both included); arcs are faceted.</summary>
        internal List<Vector3> GetFacetPoints()
        {
            var points = new List<Vector3> { StartVertex.Position };
            var arc = Curve as Arc;
            if (arc != null)
            {
                double start, span;
                GetArcSpan(arc, out start, out span);
                var count = Math.Max(1, (int)Math.Ceiling(span / (2 * Math.PI) * FacetsPerCircle));
                for (var i = 1; i < count; i++)
                {
                    points.Add(arc.EvaluatePosition(start + span * i / count));
                }
            }
            points.Add(EndVertex.Position);
            return points;
        }

        public Box GetBoundingBox()
        {
            var box = new Box();
            AddToBox(box, Matrix4.Identity);
            return box;
        }

        /// <summary>Grows the box to hold the edge after the transform, including an arc's bulge.</summary>
        internal void AddToBox(Box box, Matrix4 transform)
        {
            box.Expand(transform * StartVertex.Position);
            box.Expand(transform * EndVertex.Position);
            var arc = Curve as Arc;
            if (arc == null)
            {
                return;
            }
            double start, span;
            GetArcSpan(arc, out start, out span);
            // Coordinate i of the transformed circle is c + r (a cos t + b sin t): extreme at atan2(b, a) and opposite.
            var x = transform.Matrix3 * arc.XDirection;
            var y = transform.Matrix3 * arc.YDirection;
            for (var i = 0; i < 3; i++)
            {
                var extreme = Math.Atan2(y[i], x[i]);
                for (var k = 0; k < 2; k++)
                {
                    var angle = extreme + k * Math.PI - start;
                    angle -= 2 * Math.PI * Math.Floor(angle / (2 * Math.PI));
                    if (angle <= span)
                    {
                        box.Expand(transform * arc.EvaluatePosition(start + angle));
                    }
                }
            }
        }

        /// <summary>True when the point lies on the edge (within a small tolerance).</summary>
        public bool IsOnEdge(Vector3 point)
        {
            var line = Curve as Line;
            if (line != null)
            {
                var length = (EndVertex.Position - StartVertex.Position).Length();
                var t = (point - StartVertex.Position) % line.Direction;
                return t >= -Tolerance && t <= length + Tolerance
                    && (StartVertex.Position + line.Direction * t - point).Length() <= Tolerance;
            }
            var arc = Curve as Arc;
            if (arc != null)
            {
                var angle = arc.NearParameter(point);
                if ((arc.EvaluatePosition(angle) - point).Length() > Tolerance)
                {
                    return false;
                }
                double start, span;
                GetArcSpan(arc, out start, out span);
                var offset = angle - start;
                offset -= 2 * Math.PI * Math.Floor(offset / (2 * Math.PI));
                return offset <= span + Tolerance / Math.Max(arc.Radius, Tolerance) || offset >= 2 * Math.PI - Tolerance / Math.Max(arc.Radius, Tolerance);
            }
            return false;
        }
    }
}
