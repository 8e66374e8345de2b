/*
 * Models a circular arc between two vertices around a stored centre, turning clockwise or
 * anticlockwise. Radius and sweep are recomputed from the current vertex positions on every read.
 * The sweep comes from the endpoints' atan2 angles measured in the arc's direction.
 * GetPositionAlongEdge walks that sweep, and GetArcSegments and GetTessellatedPositions sample it
 * to turn the arc into straight pieces or points. Nearest-point queries project onto the full
 * circle, then NearestPositionOnArcFromPositionOnCircle snaps results outside the sweep to the
 * closer endpoint, and GetBounds reuses that snap on the circle's axis extremes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALLENEX.Shared.Geometry;

namespace TALLENEX.Applications.Cam.Geometry
    {
    public class ArcEdge2D : Edge2D
        {
        /// <summary>
        /// The centre is not moved when endpoints are swapped or pushed outward by GrowBy. Only the
        /// setter and FlipInProfileY change it, so radius and angles always follow from the vertex
        /// positions relative to this point.
        /// </summary>
        private Vector2 mCentre;
        /// <summary>
        /// Gives the sense of travel from start to end. Reverse and FlipDirection toggle it
        /// whenever they exchange endpoints, so the edge still describes the same stretch of
        /// circle.
        /// </summary>
        private CurveDirection mDirection;

        public ArcEdge2D(Vertex2D startVertex, Vertex2D endVertex, Vector2 centre, CurveDirection direction, Bevel2D bevelA, Bevel2D bevelB)
            : base(startVertex, endVertex, bevelA, bevelB)
            {
            this.mCentre = centre;
            this.mDirection = direction;
            }

        public Vector2 Centre
            {
            get { return this.mCentre; }
            set { this.mCentre = value; }
            }

        public CurveDirection Direction
            {
            get { return this.mDirection; }
            set { this.mDirection = value; }
            }

        /// <summary>
        /// Averages the start and end distances from the centre, so endpoints that are not exactly
        /// equidistant still give one radius: distances 10 and 10.2 give 10.1. All sampling and
        /// projection methods use this value.
        /// </summary>
        public double Radius
            {
            get
                {
                Vector2 arcStart = this.mStartVertex.Position;
                double startRadius = arcStart.DistanceToPoint(mCentre);
                double endRadius = this.mEndVertex.Position.DistanceToPoint(mCentre);

                return ((startRadius + endRadius) / 2.0);
                }
            }

        /// <summary>
        /// Returns the unsigned sweep in degrees, in [0, 360]. The atan2 difference is wrapped into
        /// [0, 2π) as an anticlockwise sweep and replaced by its complement for clockwise arcs. For
        /// example, start at angle 0 and end at 90 gives 90 anticlockwise and 270 clockwise.
        /// </summary>
        public double AngleDegrees
            {
            get
                {
                // Equal endpoints count as a full circle rather than a zero sweep.
                if(this.IsCircle)
                    {
                    return 360.0;
                    }

                double startAngle = Math.Atan2(this.mStartVertex.Position.Y - this.mCentre.Y, this.mStartVertex.Position.X - this.mCentre.X);
                double endAngle = Math.Atan2(this.mEndVertex.Position.Y - this.mCentre.Y, this.mEndVertex.Position.X - this.mCentre.X);

                double deltaAngle = endAngle - startAngle;
                if (deltaAngle < 0.0)
                    {
                    deltaAngle += 2.0 * Math.PI;
                    }

                if (mDirection == CurveDirection.Clockwise)
                    {
                    deltaAngle = (2.0 * Math.PI) - deltaAngle;
                    }

                return deltaAngle * (180.0 / Math.PI);
                }
            }

        /// <summary>
        /// Positive for anticlockwise and negative for clockwise, so adding it to the start angle
        /// always moves toward the end; GetPositionAlongEdge relies on this.
        /// </summary>
        public double SignedAngleDegrees
            {
            get
                {
                if (mDirection == CurveDirection.AntiClockwise)
                    {
                    return AngleDegrees;
                    }
                else
                    {
                    return -AngleDegrees;
                    }
                }
            }

        /// <summary>
        /// This is the raw atan2 angle in (-180, 180], not wrapped into [0, 360); EndAngleDegrees
        /// uses the same convention.
        /// </summary>
        public double StartAngleDegrees
            {
            get
                {
                Vector2 startRadiusDirection = this.mStartVertex.Position - this.mCentre;
                double startAngleDegrees = Math.Atan2(startRadiusDirection.Y, startRadiusDirection.X) * (180.0 / Math.PI);

                return startAngleDegrees;
                }
            }

        public double EndAngleDegrees
            {
            get
                {
                Vector2 endRadiusDirection = mEndVertex.Position - this.mCentre;
                double endAngleDegrees = Math.Atan2(endRadiusDirection.Y, endRadiusDirection.X) * (180.0 / Math.PI);

                return endAngleDegrees;
                }
            }

        public bool IsCircle
            {
            get
                {
                return (mStartVertex.Position == mEndVertex.Position);
                }
            }

        /// <summary>
        /// After the radius test, a point is accepted if the edge is a full circle, if the point is
        /// within tolerance of an endpoint, or if it lies inside the sweep. For a clockwise arc
        /// from 0 to 90 (sweep 270), a point at 180 measures 180 and is accepted. For the
        /// anticlockwise arc from 0 to 90, the same point measures 180 against a sweep of 90 and is
        /// rejected.
        /// </summary>
        public bool PointOnEdge(Vector2 point, double tolerance)
            {
            // Check that the point is equidistant from the centre as the arc radius.
            if (Math.Abs(this.Radius - point.DistanceToPoint(this.mCentre)) < tolerance)
                {
                if (this.IsCircle)
                    {
                    return true;
                    }
                else
                    {
                    if (point.DistanceToPoint(mStartVertex.Position) < tolerance ||
                        point.DistanceToPoint(mEndVertex.Position) < tolerance)
                        {
                        return true;
                        }
                    else
                        {
                        double startAngle = Math.Atan2(this.mStartVertex.Position.Y - this.mCentre.Y, this.mStartVertex.Position.X - this.mCentre.X);
                        double pointAngle = Math.Atan2(point.Y - this.mCentre.Y, point.X - this.mCentre.X);

                        double deltaAngle = pointAngle - startAngle;
                        // This uses the same wrap and clockwise complement as AngleDegrees, so the
                        // point's angle and the sweep are both measured from the start in the same
                        // sense.
                        if (deltaAngle < 0.0)
                            {
                            deltaAngle += 2.0 * Math.PI;
                            }

                        if (mDirection == CurveDirection.Clockwise)
                            {
                            deltaAngle = (2.0 * Math.PI) - deltaAngle;
                            }

                        // If the point is within the arc angle, then it's within the arcangle, so return true.
                        if (Math.Abs((deltaAngle * 180.0) / Math.PI) <= Math.Abs(SignedAngleDegrees))
                            {
                            return true;
                            }
                        }
                    }
                }
            return false;
            }

        /// <summary>
        /// Replaces the arc with a chain of straight Edge2D pieces running from each sample to the
        /// next. Each piece gets new vertices and its own clones of both bevels, so editing one
        /// segment's bevels does not reach the arc or the other segments.
        /// </summary>
        public List<Edge2D> GetArcSegments()
            {
            List<Edge2D> arcEdges = new List<Edge2D>();

            double deltaAngle = Math.Abs(this.SignedAngleDegrees) * Math.PI / 180.0;
            // Uses one segment per 48 units of arc length (radius × sweep) or ten per half turn,
            // whichever is larger, rounded up. For r = 100 over a quarter turn, 157.1/48 = 3.27
            // and 10 × 0.5 = 5, so 5 segments. For r = 1000 over a half turn, 3141.6/48 = 65.4, so
            // 66.
            int numSegments = (int)Math.Ceiling(Math.Max(this.Radius * deltaAngle / 48.0, 10.0 * deltaAngle / Math.PI));

            // Make sure that the smallest arc can be generated with variation, not a simple box.
            numSegments = Math.Max(numSegments, 5);

            // The first piece starts exactly at the stored start position. Every later point,
            // including the last at fraction 1, comes from GetPositionAlongEdge on the averaged
            // radius.
            Vector2 previousPosition = this.mStartVertex.Position;
            for (int i = 1; i <= numSegments; i++)
                {
                double fractionAlongArc = ((double)i / numSegments);
                Vector2 positionAlongArc = this.GetPositionAlongEdge(fractionAlongArc);

                Edge2D segment = new Edge2D(new Vertex2D(previousPosition), new Vertex2D(positionAlongArc), mBevelA.Clone(), mBevelB.Clone());
                arcEdges.Add(segment);

                previousPosition = positionAlongArc;
                }

            return arcEdges;
            }

        /// <summary>
        /// A match needs the base endpoint match, the other edge to be an ArcEdge2D, radii within
        /// tolerance and equal directions. A straight edge with the same endpoints never matches an
        /// arc.
        /// </summary>
        public override bool Matches(Edge2D otherEdge, double matchEdgePositionTolerence)
            {
            bool segmentsMatch = base.Matches(otherEdge, matchEdgePositionTolerence);

            ArcEdge2D otherArcEdge = otherEdge as ArcEdge2D;
            segmentsMatch &= (otherArcEdge != null);
            if (segmentsMatch)
                {
                segmentsMatch &= Math.Abs(Radius - otherArcEdge.Radius) < matchEdgePositionTolerence;
                segmentsMatch &= this.Direction == otherArcEdge.Direction;
                }

            return segmentsMatch;
            }

        /// <summary>
        /// Exchanges positions inside the existing vertex objects and toggles the direction, so the
        /// same stretch of circle is walked backwards. Holders of StartVertex and EndVertex
        /// references see their positions change. FlipDirection swaps the vertex objects instead.
        /// </summary>
        public override void Reverse()
            {
            TALLENEX.Shared.Geometry.Vector2 tempPosition = this.StartVertex.Position;
            StartVertex.Position = this.EndVertex.Position;
            EndVertex.Position = tempPosition;
            this.mDirection = (this.mDirection == CurveDirection.AntiClockwise) ? (CurveDirection.Clockwise) : (CurveDirection.AntiClockwise);
            }

        /// <summary>
        /// Vertices and bevels are cloned, so growing, flipping or reversing the copy leaves this
        /// edge's endpoints and bevels untouched.
        /// </summary>
        public override Edge2D Clone()
            {
            return new ArcEdge2D(mStartVertex.Clone(), mEndVertex.Clone(), mCentre, mDirection, mBevelA.Clone(), mBevelB.Clone());
            }

        /// <summary>
        /// Each endpoint moves along its own radius, away from the centre for a positive amount and
        /// toward it for a negative one, so the centre and both radius angles stay fixed. With
        /// centre (0,0), start (10,0) and amount 2, the start becomes (12,0).
        /// </summary>
        public override void GrowBy(double amount)
            {
            Vector2 startRadius = this.mStartVertex.Position - this.mCentre;
            Vector2 startRadiusDirection = startRadius.GetNormalizedCopy();

            Vector2 endRadius = this.mEndVertex.Position - this.mCentre;
            Vector2 endRadiusDirection = endRadius.GetNormalizedCopy();

            // The arc radius increases by the passed amount.
            this.mStartVertex.Position = this.mStartVertex.Position + (startRadiusDirection * amount);
            this.mEndVertex.Position = this.mEndVertex.Position + (endRadiusDirection * amount);
            }


        /// <summary>
        /// The base mirrors Y and swaps the endpoint positions, and the centre is mirrored the same
        /// way. The direction is left alone because the mirror reverses the sense of rotation and
        /// the endpoint swap reverses it back. With plateHeight 10, centre (3,2) becomes (3,8).
        /// </summary>
        public override void FlipInProfileY(double plateHeight)
        {
            base.FlipInProfileY(plateHeight);
            this.mCentre = new Vector2(this.mCentre.X, plateHeight - this.mCentre.Y);
        }

        public override void FlipDirection()
            {
            Vertex2D tempVertex = this.mStartVertex;
            this.mStartVertex = this.mEndVertex;
            this.mEndVertex = tempVertex;
            this.mDirection = (this.mDirection == CurveDirection.AntiClockwise) ? (CurveDirection.Clockwise) : (CurveDirection.AntiClockwise);
            }

        /// <summary>
        /// A straight edge shifts both ends by one perpendicular offset, but here each end moves
        /// along its own radius line. A positive cut-in moves away from the centre and a negative
        /// one toward it; the sign comes from GetNearsideBevelCutInDistance. With centre (0,0), end
        /// (0,10) and cut-in 2, the end becomes (0,12).
        /// </summary>
        public override void GetNearsideBevelInnerContourStartEnd(double plateDepth, bool bevelOnOutsideOfEdge, out TALLENEX.Shared.Geometry.Vector2 startPos, out TALLENEX.Shared.Geometry.Vector2 endPos)
            {
            startPos = StartVertex.Position;
            endPos = EndVertex.Position;

            if (HasNearsideBevel())
                {
                double cutInDistance = GetNearsideBevelCutInDistance(plateDepth, bevelOnOutsideOfEdge);
                double arcOffsetAngle = 0;

                double startAngle = this.StartAngleDegrees;
                double endAngle = this.EndAngleDegrees;
                // Degrees are converted back to radians for Cos and Sin. arcOffsetAngle stays
                // zero, so the directions are exactly the start and end radius directions.
                startAngle *= Math.PI / 180.0;
                endAngle *= Math.PI / 180.0;
                arcOffsetAngle *= Math.PI / 180.0;

                Vector2 startDirection = new Vector2(Math.Cos(startAngle + arcOffsetAngle), Math.Sin(startAngle + arcOffsetAngle));
                Vector2 endDirection = new Vector2(Math.Cos(endAngle + arcOffsetAngle), Math.Sin(endAngle + arcOffsetAngle));
                Vector2 startCutInOffset = startDirection * cutInDistance;
                Vector2 endCutInOffset = endDirection * cutInDistance;

                startPos = startPos + startCutInOffset;
                endPos = endPos + endCutInOffset;
                }
            }

        public override void GetFarsideBevelInnerContourStartEnd(double plateDepth, bool bevelOnOutsideOfEdge, out TALLENEX.Shared.Geometry.Vector2 startPos, out TALLENEX.Shared.Geometry.Vector2 endPos)
            {
            startPos = StartVertex.Position;
            endPos = EndVertex.Position;

            if (HasFarsideBevel())
                {
                double cutInDistance = GetFarsideBevelCutInDistance(plateDepth, bevelOnOutsideOfEdge);
                double arcOffsetAngle = 0;

                double startAngle = this.StartAngleDegrees;
                double endAngle = this.EndAngleDegrees;
                startAngle *= Math.PI / 180.0;
                endAngle *= Math.PI / 180.0;
                arcOffsetAngle *= Math.PI / 180.0;

                Vector2 startDirection = new Vector2(Math.Cos(startAngle + arcOffsetAngle), Math.Sin(startAngle + arcOffsetAngle));
                Vector2 endDirection = new Vector2(Math.Cos(endAngle + arcOffsetAngle), Math.Sin(endAngle + arcOffsetAngle));
                Vector2 startCutInOffset = startDirection * cutInDistance;
                Vector2 endCutInOffset = endDirection * cutInDistance;

                startPos = startPos + startCutInOffset;
                endPos = endPos + endCutInOffset;
                }
            }

        /// <summary>
        /// Rotates from the start radius angle by fraction × signed sweep and places the point on
        /// the averaged radius. For a clockwise arc starting at 0 with sweep 270, fraction 0.5
        /// lands at -135 degrees. Fractions outside [0, 1] continue round the circle.
        /// </summary>
        public override TALLENEX.Shared.Geometry.Vector2 GetPositionAlongEdge(double fraction)
            {
            Vector2 startRadius = this.mStartVertex.Position - this.mCentre;
            double startAngle = Math.Atan2(startRadius.Y, startRadius.X);
            double thisAngle = startAngle + fraction * ((this.SignedAngleDegrees * Math.PI) / 180.0);

            Vector2 positionAlongArc = this.mCentre + (this.Radius * new Vector2(Math.Cos(thisAngle), Math.Sin(thisAngle)));

            return positionAlongArc;
            }

        public override Vector2 NearestPointOnInfiniteEdge(Vector2 p)
            {
            Vector2 radialDirection = (p - this.mCentre).GetNormalizedCopy();
            return this.Centre + (radialDirection * this.Radius);
            }

        /// <summary>
        /// A point equal to an endpoint is returned as given, and a full circle returns the radial
        /// projection. Any other arc snaps the projection to an endpoint when it falls outside the
        /// sweep.
        /// </summary>
        public override Vector2 NearestPointOnFiniteEdge(Vector2 p)
            {
            if (p == this.StartVertex.Position || p == this.EndVertex.Position)
                {
                return p;
                }

            Vector2 nearestPointOnInfiniteEdge = NearestPointOnInfiniteEdge(p);
            if (IsCircle)
                {
                return nearestPointOnInfiniteEdge;
                }

            return NearestPositionOnArcFromPositionOnCircle(nearestPointOnInfiniteEdge);
            }

        /// <summary>
        /// Produces numSegments + 1 points from fraction 0 to 1 inclusive. It uses the same count
        /// rule as GetArcSegments, so both sample the arc at the same fractions.
        /// </summary>
        public List<Vector2> GetTessellatedPositions()
            {
            List<Vector2> tessellatedSegments = new List<Vector2>();

            double deltaAngle = Math.Abs(SignedAngleDegrees) * Math.PI / 180.0;
            int numSegments = (int)Math.Ceiling(Math.Max(Radius * deltaAngle / 48.0, 10.0 * deltaAngle / Math.PI));

            // Make sure that the smallest arc can be generated with variation, not a simple box.
            numSegments = Math.Max(numSegments, 5);

            for (int i=0; i<=numSegments; i++)
                {
                double fractionAlongArc = ((double)i / numSegments);
                tessellatedSegments.Add(this.GetPositionAlongEdge(fractionAlongArc));
                }

            return tessellatedSegments;
            }


        /// <summary>
        /// Expects a point already on the circle. It returns the point if it lies inside the sweep,
        /// and otherwise the endpoint that is angularly closer. All three angles are first wrapped
        /// into [0, 360). The branches then find the out-of-sweep region for each direction,
        /// including when the sweep crosses 0, and measure the gaps from the point back to the
        /// start and on to the end.
        /// </summary>
        private Vector2 NearestPositionOnArcFromPositionOnCircle(Vector2 positionOnCircle)
            {
            double edgeStartAngle = Math.Atan2(this.mStartVertex.Position.Y - this.mCentre.Y, this.mStartVertex.Position.X - this.mCentre.X) * (180.0 / Math.PI);
            double edgeEndAngle = Math.Atan2(this.mEndVertex.Position.Y - this.mCentre.Y, this.mEndVertex.Position.X - this.mCentre.X) * (180.0 / Math.PI);
            double positionAngle = Math.Atan2(positionOnCircle.Y - this.mCentre.Y, positionOnCircle.X - this.mCentre.X) * (180.0 / Math.PI);

            double zeroReferenceEdgeStartAngle = edgeStartAngle;
            double zeroReferenceEdgeEndAngle = edgeEndAngle;
            double zeroReferencePositionAngle = positionAngle;

            while (zeroReferenceEdgeStartAngle < 0.0) zeroReferenceEdgeStartAngle += 360.0;
            while (zeroReferenceEdgeEndAngle < 0.0) zeroReferenceEdgeEndAngle += 360.0;
            while (zeroReferencePositionAngle < 0.0) zeroReferencePositionAngle += 360.0;

            // Both gaps stay zero when the point is inside the sweep or exactly at an endpoint
            // angle, and then the point is returned unchanged.
            double absoluteStartClearAngle = 0.0;
            double absoluteEndClearAngle = 0.0;

            // For a clockwise arc with end above start, the sweep runs down through 0, so only
            // angles strictly between start and end are off the arc. With end below start, the
            // off-arc region wraps through 0 instead.
            if (this.mDirection == CurveDirection.Clockwise)
                {
                if (zeroReferenceEdgeEndAngle > zeroReferenceEdgeStartAngle)
                    {
                    if (zeroReferencePositionAngle > zeroReferenceEdgeStartAngle && zeroReferencePositionAngle < zeroReferenceEdgeEndAngle)
                        {
                        absoluteStartClearAngle = zeroReferencePositionAngle - zeroReferenceEdgeStartAngle;
                        absoluteEndClearAngle = zeroReferenceEdgeEndAngle - zeroReferencePositionAngle;
                        }
                    }
                else
                    {
                    if (zeroReferencePositionAngle < zeroReferenceEdgeEndAngle)
                        {
                        absoluteEndClearAngle = zeroReferenceEdgeEndAngle - zeroReferencePositionAngle;
                        absoluteStartClearAngle = 360.0 - zeroReferenceEdgeStartAngle + zeroReferencePositionAngle;
                        }
                    else if (zeroReferencePositionAngle > zeroReferenceEdgeStartAngle)
                        {
                        absoluteEndClearAngle = zeroReferenceEdgeEndAngle + (360.0 - zeroReferencePositionAngle);
                        absoluteStartClearAngle = zeroReferencePositionAngle - zeroReferenceEdgeStartAngle;
                        }
                    }
                }
            else
                {
                // Take an anticlockwise arc from 0 to 90. A point at 180 gives a start gap of 0 +
                // 360 − 180 = 180 and an end gap of 180 − 90 = 90, so the end vertex wins. A point
                // at 300 gives gaps of 60 and 210, so the start vertex wins.
                if (zeroReferenceEdgeEndAngle > zeroReferenceEdgeStartAngle)
                    {
                    if (zeroReferencePositionAngle < zeroReferenceEdgeStartAngle)
                        {
                        absoluteStartClearAngle = zeroReferenceEdgeStartAngle - zeroReferencePositionAngle;
                        absoluteEndClearAngle = 360.0 - zeroReferenceEdgeEndAngle + zeroReferencePositionAngle;
                        }
                    else if (zeroReferencePositionAngle > zeroReferenceEdgeEndAngle)
                        {
                        absoluteStartClearAngle = zeroReferenceEdgeStartAngle + (360.0 - zeroReferencePositionAngle);
                        absoluteEndClearAngle = zeroReferencePositionAngle - zeroReferenceEdgeEndAngle;
                        }
                    }
                else
                    {
                    if (zeroReferencePositionAngle > zeroReferenceEdgeEndAngle && zeroReferencePositionAngle < zeroReferenceEdgeStartAngle)
                        {
                        absoluteEndClearAngle = zeroReferencePositionAngle - zeroReferenceEdgeEndAngle;
                        absoluteStartClearAngle = zeroReferenceEdgeStartAngle - zeroReferencePositionAngle;
                        }
                    }
                }

            // If there is a clearance angle of greater than zero, then this is not the closest point on the edge.
            if (absoluteStartClearAngle != 0.0 || absoluteEndClearAngle != 0.0)
                {
                return (absoluteStartClearAngle < absoluteEndClearAngle) ? (this.mStartVertex.Position) : (this.mEndVertex.Position);
                }
            else
                {
                return positionOnCircle;
                }
            }

        /// <summary>
        /// Returns {min corner, max corner}. It starts from both endpoints and adds the circle's
        /// four axis extremes after snapping each onto the arc. An extreme outside the sweep
        /// becomes an endpoint already counted, so only extremes the arc passes through widen the
        /// box. A quarter arc from (10,0) to (0,10) about the origin gives (0,0) to (10,10).
        /// </summary>
        public override Vector2[] GetBounds()
            {
            Vector2[] bounds = new Vector2[2];
            Vector2 extremeLeft, extremeRight, extremeTop, extremeBottom;

            double r = this.Radius;

            extremeLeft = this.mCentre + new Vector2(-r, 0.0);
            extremeRight = this.mCentre + new Vector2(r, 0.0);
            extremeTop = this.mCentre + new Vector2(0.0, -r);
            extremeBottom = this.mCentre + new Vector2(0.0, r);

            Vector2[] extremePoints = new Vector2[4];
            extremePoints[0] = NearestPositionOnArcFromPositionOnCircle(extremeLeft);
            extremePoints[1] = NearestPositionOnArcFromPositionOnCircle(extremeRight);
            extremePoints[2] = NearestPositionOnArcFromPositionOnCircle(extremeTop);
            extremePoints[3] = NearestPositionOnArcFromPositionOnCircle(extremeBottom);

            bounds[0] = bounds[1] = this.StartVertex.Position;

            bounds[0].X = Math.Min(bounds[0].X, this.EndVertex.Position.X);
            bounds[0].Y = Math.Min(bounds[0].Y, this.EndVertex.Position.Y);
            bounds[1].X = Math.Max(bounds[1].X, this.EndVertex.Position.X);
            bounds[1].Y = Math.Max(bounds[1].Y, this.EndVertex.Position.Y);

            for (int i = 0; i < 4; i++)
                {
                bounds[0].X = Math.Min(bounds[0].X, extremePoints[i].X);
                bounds[0].Y = Math.Min(bounds[0].Y, extremePoints[i].Y);
                bounds[1].X = Math.Max(bounds[1].X, extremePoints[i].X);
                bounds[1].Y = Math.Max(bounds[1].Y, extremePoints[i].Y);
                }

            return bounds;
            }
        }
    }
