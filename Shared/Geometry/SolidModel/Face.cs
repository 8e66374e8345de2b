namespace TALLENEX.Shared.Geometry.SolidModel
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A bounded piece of a surface: LoopList[0] is the outer boundary, further loops are holes.
    /// A planar face's outer loop runs anticlockwise seen from the outward normal.
    /// </summary>
    [Serializable]
    public class Face
    {
        /// <summary>Distance within which a point counts as lying on a loop.</summary>
        public const double Tolerance = 1e-6;

        /// <summary>Where a point lies relative to a face.</summary>
        public enum PointOnFaceState
        {
            NotOn,
            On,
            In
        }

        public Face(Surface surface, Loop[] loops)
        {
            Surface = surface;
            LoopList = new List<Loop>(loops);
            foreach (var loop in LoopList)
            {
                loop.Face = this;
            }
        }

        public Surface Surface { get; private set; }

        public List<Loop> LoopList { get; private set; }

        public BrepSolid ParentSolid { get; internal set; }

        public bool HasCurvedSurface { get { return !(Surface is Plane); } }

        /// <summary>The box around the face's loops (arc bulges included).</summary>
        public Box GetBoundingBox()
        {
            var box = new Box();
            foreach (var loop in LoopList)
            {
                foreach (var coedge in loop.CoedgeList)
                {
                    coedge.Edge.AddToBox(box, Matrix4.Identity);
                }
            }
            return box;
        }

        /// <summary>
        /// For a point on a planar face's plane: In when inside the outer loop and outside every
        /// hole, On when on any loop (within Tolerance), otherwise NotOn. Points off the plane,
        /// and faces that are not planar, give NotOn.
        /// </summary>
        public PointOnFaceState PointInPlaneFaceCheckInnerLoops(Vector3 point)
        {
            var plane = Surface as Plane;
            if (plane == null || LoopList.Count == 0 || Math.Abs(plane.SignedDistance(point)) > 1e-3)
            {
                return PointOnFaceState.NotOn;
            }
            for (var i = 0; i < LoopList.Count; i++)
            {
                var state = PointInLoop(plane, LoopList[i], point);
                if (state == PointOnFaceState.On)
                {
                    return PointOnFaceState.On;
                }
                // Outside the outer loop, or inside a hole, is off the face.
                if ((i == 0) != (state == PointOnFaceState.In))
                {
                    return PointOnFaceState.NotOn;
                }
            }
            return PointOnFaceState.In;
        }

        /// <summary>
        /// True when the point lies within (or on) the outer loop. Planar faces test the outer
        /// polygon; cone faces test the point's height along the axis and its angle against the
        /// extent of the loops.
        /// </summary>
        public bool PointWithinOuterLoop(Vector3 point)
        {
            if (LoopList.Count == 0)
            {
                return false;
            }
            var plane = Surface as Plane;
            if (plane != null)
            {
                return PointInLoop(plane, LoopList[0], point) != PointOnFaceState.NotOn;
            }
            var cone = Surface as Cone;
            return cone != null && PointWithinConeLoops(cone, point);
        }

        internal void Reverse()
        {
            var plane = Surface as Plane;
            if (plane != null)
            {
                Surface = new Plane(-plane.Normal, -plane.Distance);
            }
            foreach (var loop in LoopList)
            {
                loop.Reverse();
            }
        }

        private static PointOnFaceState PointInLoop(Plane plane, Loop loop, Vector3 point)
        {
            var u = Frame.Perpendicular(plane.Normal);
            var v = plane.Normal * u;
            var polygon = new List<Vector2>();
            foreach (var facet in loop.GetLoopFacets())
            {
                polygon.Add(new Vector2(facet % u, facet % v));
            }
            var p = new Vector2(point % u, point % v);
            for (var i = 0; i < polygon.Count; i++)
            {
                double fraction;
                var a = polygon[i];
                var b = polygon[(i + 1) % polygon.Count];
                if (Functions.PointLineIntersection2D(p, a, b, out fraction, Tolerance))
                {
                    return PointOnFaceState.On;
                }
            }
            return Functions.PointInPoly2D(polygon, p) ? PointOnFaceState.In : PointOnFaceState.NotOn;
        }

        private bool PointWithinConeLoops(Cone cone, Vector3 point)
        {
            double minHeight = double.MaxValue, maxHeight = double.MinValue;
            var angles = new List<double>();
            var fullCircle = false;
            foreach (var loop in LoopList)
            {
                if (loop.CoedgeList.Count == 1 && loop.CoedgeList[0].Edge.Curve is Arc
                    && loop.CoedgeList[0].Edge.StartVertex == loop.CoedgeList[0].Edge.EndVertex)
                {
                    fullCircle = true;
                }
                foreach (var facet in loop.GetLoopFacets())
                {
                    var height = (facet - cone.Origin) % cone.Axis;
                    minHeight = Math.Min(minHeight, height);
                    maxHeight = Math.Max(maxHeight, height);
                    angles.Add(AngleAbout(cone, facet));
                }
            }
            var pointHeight = (point - cone.Origin) % cone.Axis;
            if (pointHeight < minHeight - Tolerance || pointHeight > maxHeight + Tolerance)
            {
                return false;
            }
            if (fullCircle || angles.Count < 2)
            {
                return true;
            }
            // The face covers the circle except its widest gap between loop angles.
            angles.Sort();
            double gapStart = angles[angles.Count - 1], gap = angles[0] + 2 * Math.PI - gapStart;
            for (var i = 1; i < angles.Count; i++)
            {
                if (angles[i] - angles[i - 1] > gap)
                {
                    gap = angles[i] - angles[i - 1];
                    gapStart = angles[i - 1];
                }
            }
            var offset = AngleAbout(cone, point) - gapStart;
            offset -= 2 * Math.PI * Math.Floor(offset / (2 * Math.PI));
            var angularTolerance = Tolerance / Math.Max(Math.Abs(cone.Radius), Tolerance);
            return offset <= angularTolerance || offset >= gap - angularTolerance;
        }

        private static double AngleAbout(Cone cone, Vector3 point)
        {
            var w = point - cone.Origin;
            var angle = Math.Atan2(w % cone.YDirection, w % cone.XDirection);
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }
    }
}
