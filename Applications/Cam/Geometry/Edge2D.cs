/*
 * Represents a straight edge between two vertex objects with two bevel slots, and serves as the
 * base that ArcEdge2D overrides for curved geometry. Bevel helpers pick the first valid bevel for
 * each side and turn plate depth and bevel angle into a cut-in distance. The contour methods then
 * offset the endpoints by that distance. The nearest-point, bounds and growth methods are virtual,
 * so IntersectsWith and PointOnEdgeAndWithinExtents work on arcs too: candidates come from the
 * underlying line or circle and are kept only if both finite edges contain them.
 */
using System;

namespace TALLENEX.Applications.Cam.Geometry
    {
    public class Edge2D
        {
        protected Vertex2D mStartVertex;
        protected Vertex2D mEndVertex;
        protected Bevel2D mBevelA;
        protected Bevel2D mBevelB;
        public double mStackedProfileBevelDistance;

        public Edge2D(Vertex2D startVertex, Vertex2D endVertex, Bevel2D bevelA, Bevel2D bevelB)
            {
            mStartVertex = startVertex;
            mEndVertex = endVertex;
            mBevelA = bevelA;
            mBevelB = bevelB;
            }

        public Vertex2D StartVertex
            {
            get
                {
                return mStartVertex;
                }
            set
                {
                mStartVertex = value;
                }
            }

        public Vertex2D EndVertex
            {
            get
                {
                return mEndVertex;
                }
            set
                {
                mEndVertex = value;
                }
            }

        /// <summary>
        /// Not normalised, so its length is the edge length.
        /// </summary>
        public TALLENEX.Shared.Geometry.Vector2 DirectionVector
            {
            get
                {
                return (mEndVertex.Position - StartVertex.Position);
                }
            }

        public Bevel2D BevelA
            {
            get
                {
                return mBevelA;
                }
            }

        public Bevel2D BevelB
            {
            get
                {
                return mBevelB;
                }
            }

        /// <summary>
        /// Mirrors both endpoints with y → plateHeight − y and exchanges start and end in the same
        /// step. With height 10, start (0,2) and end (5,8) become start (5,2) and end (0,8). The
        /// vertex objects themselves stay in place.
        /// </summary>
        public virtual void FlipInProfileY(double plateHeight)
            {
            TALLENEX.Shared.Geometry.Vector2 oldStartVertexPosition = this.StartVertex.Position;
            TALLENEX.Shared.Geometry.Vector2 oldEndVertexPosition = this.EndVertex.Position;

            this.StartVertex.Position = new TALLENEX.Shared.Geometry.Vector2(oldEndVertexPosition.X, plateHeight - oldEndVertexPosition.Y);
            this.EndVertex.Position = new TALLENEX.Shared.Geometry.Vector2(oldStartVertexPosition.X, plateHeight - oldStartVertexPosition.Y);
            }

        /// <summary>
        /// Flips both bevels together, so a nearside bevel becomes farside and the reverse; see
        /// Bevel2D.FlipSides for the angle and depth change.
        /// </summary>
        public void FlipBevels(double plateDepth)
            {
            this.mBevelA.FlipSides(plateDepth);
            this.mBevelB.FlipSides(plateDepth);
            }

        public bool HasNearsideBevel()
            {
            bool hasNearsideBevel = NearsideBevel().IsValid;
            return hasNearsideBevel;
            }

        /// <summary>
        /// BevelA is preferred when both qualify. When neither does, a new zero-angle bevel is
        /// returned rather than null, so callers can always test IsValid. That object is not
        /// attached to the edge, so changing it has no effect.
        /// </summary>
        public Bevel2D NearsideBevel()
            {
            if (BevelA.IsValid && BevelA.IsOnNearside)
                {
                return BevelA;
                }
            if (BevelB.IsValid && BevelB.IsOnNearside)
                {
                return BevelB;
                }

            return new Bevel2D();
            }

        public bool HasFarsideBevel()
            {
            bool hasFarsideBevel = FarsideBevel().IsValid;
            return hasFarsideBevel;
            }

        public Bevel2D FarsideBevel()
            {
            if (BevelA.IsValid && BevelA.IsOnFarside)
                {
                return BevelA;
                }
            if (BevelB.IsValid && BevelB.IsOnFarside)
                {
                return BevelB;
                }

            return new Bevel2D();
            }

        /// <summary>
        /// Computes (plateDepth − Depth) × tan|angle| for the nearside bevel, negated when
        /// bevelOnOutsideOfEdge is set, and returns 0 with no nearside bevel. Plate 20, depth 5 and
        /// 45 degrees give 15 × 1 = 15.
        /// </summary>
        public double GetNearsideBevelCutInDistance(double plateDepth, bool bevelOnOutsideOfEdge)
            {
            double cutInDistance = 0.0;
            Bevel2D nearsideBevel = this.NearsideBevel();

            if (nearsideBevel.IsValid)
                {
                double depthToBevelTop = plateDepth - nearsideBevel.Depth;
                cutInDistance = depthToBevelTop * Math.Tan(Math.Abs(nearsideBevel.AngleRadians));
                if (bevelOnOutsideOfEdge)
                    {
                    cutInDistance = -cutInDistance;
                    }
                }

            return cutInDistance;
            }

        /// <summary>
        /// The farside version multiplies the bevel's own Depth rather than plateDepth minus it;
        /// depth 10 at 30 degrees gives about 5.77.
        /// </summary>
        public double GetFarsideBevelCutInDistance(double plateDepth, bool bevelOnOutsideOfEdge)
            {
            double cutInDistance = 0.0;
            Bevel2D farsideBevel = this.FarsideBevel();

            if (farsideBevel.IsValid)
                {
                double depthToBevelTop = farsideBevel.Depth;
                cutInDistance = depthToBevelTop * Math.Tan(Math.Abs(farsideBevel.AngleRadians));
                if (bevelOnOutsideOfEdge)
                    {
                    cutInDistance = -cutInDistance;
                    }
                }

            return cutInDistance;
            }

        public override string ToString()
            {
            return string.Format("{0} ({1} -> {2})", this.GetType().Name, this.mStartVertex.Position, this.mEndVertex.Position);
            }

        /// <summary>
        /// Endpoints must match in order, each strictly within the tolerance, so the same edge
        /// reversed does not match. Bevels are not compared.
        /// </summary>
        public virtual bool Matches(Edge2D otherEdge, double matchEdgePositionTolerence)
            {
            TALLENEX.Shared.Geometry.Vector2 startPositionDifference = (StartVertex.Position - otherEdge.StartVertex.Position);
            if (startPositionDifference.Length() < matchEdgePositionTolerence)
                {
                TALLENEX.Shared.Geometry.Vector2 endPositionDifference = (EndVertex.Position - otherEdge.EndVertex.Position);
                return (endPositionDifference.Length() < matchEdgePositionTolerence);
                }
            return false;
            }

        /// <summary>
        /// Swaps the positions inside the vertex objects; FlipDirection instead swaps the vertex
        /// references and leaves the positions alone.
        /// </summary>
        public virtual void Reverse()
            {
            TALLENEX.Shared.Geometry.Vector2 tempPosition = this.StartVertex.Position;
            StartVertex.Position = EndVertex.Position;
            EndVertex.Position = tempPosition;
            }

        public virtual Edge2D Clone()
            {
            return new Edge2D(mStartVertex.Clone(), mEndVertex.Clone(), mBevelA.Clone(), mBevelB.Clone());
            }

        /// <summary>
        /// Extends the edge along its own line by amount at each end, so its length grows by twice
        /// amount: length 10 with amount 1 becomes 12. DirectionVector is read again after the
        /// start has moved. It still gives the same unit direction as long as the start stays short
        /// of the end.
        /// </summary>
        public virtual void GrowBy(double amount)
            {
            this.StartVertex.Position = this.StartVertex.Position - (this.DirectionVector.GetNormalizedCopy() * amount);
            this.EndVertex.Position = this.EndVertex.Position + (this.DirectionVector.GetNormalizedCopy() * amount);
            }

        public virtual void FlipDirection()
            {
            Vertex2D tempVertex = this.mStartVertex;
            this.mStartVertex = this.mEndVertex;
            this.mEndVertex = tempVertex;
            }

        /// <summary>
        /// Linear interpolation: 0 gives the start, 1 the end, and values outside that range
        /// extrapolate along the line.
        /// </summary>
        public virtual TALLENEX.Shared.Geometry.Vector2 GetPositionAlongEdge(double fraction)
            {
            return this.mStartVertex.Position + fraction * (this.mEndVertex.Position - this.mStartVertex.Position);
            }

        /// <summary>
        /// Shifts both endpoints by one perpendicular offset, producing a parallel line. The vector
        /// (y, −x) is forward turned 90 degrees clockwise. For forward (1,0) it is (0,−1), so a
        /// cut-in of 3 lowers both ends by 3, and a negative cut-in moves them the other way.
        /// </summary>
        public virtual void GetNearsideBevelInnerContourStartEnd(double plateDepth, bool bevelOnOutsideOfEdge, out TALLENEX.Shared.Geometry.Vector2 startPos, out TALLENEX.Shared.Geometry.Vector2 endPos)
            {
            startPos = StartVertex.Position;
            endPos = EndVertex.Position;

            if (HasNearsideBevel())
                {
                double cutInDistance = GetNearsideBevelCutInDistance(plateDepth, bevelOnOutsideOfEdge);
                TALLENEX.Shared.Geometry.Vector2 forwardVector = (EndVertex.Position - StartVertex.Position).GetNormalizedCopy();
                TALLENEX.Shared.Geometry.Vector2 rightVector = new TALLENEX.Shared.Geometry.Vector2(+forwardVector.Y, -forwardVector.X);
                TALLENEX.Shared.Geometry.Vector2 cutInOffset = rightVector * cutInDistance;

                startPos = startPos + cutInOffset;
                endPos = endPos + cutInOffset;
                }
            }

        /// <summary>
        /// Same construction as the nearside method, using the farside cut-in distance.
        /// </summary>
        public virtual void GetFarsideBevelInnerContourStartEnd(double plateDepth, bool bevelOnOutsideOfEdge, out TALLENEX.Shared.Geometry.Vector2 startPos, out TALLENEX.Shared.Geometry.Vector2 endPos)
            {
            startPos = StartVertex.Position;
            endPos = EndVertex.Position;

            if (HasFarsideBevel())
                {
                double cutInDistance = GetFarsideBevelCutInDistance(plateDepth, bevelOnOutsideOfEdge);
                TALLENEX.Shared.Geometry.Vector2 forwardVector = (EndVertex.Position - StartVertex.Position).GetNormalizedCopy();
                TALLENEX.Shared.Geometry.Vector2 rightVector = new TALLENEX.Shared.Geometry.Vector2(forwardVector.Y, -forwardVector.X);
                TALLENEX.Shared.Geometry.Vector2 cutInOffset = rightVector * cutInDistance;

                startPos = startPos + cutInOffset;
                endPos = endPos + cutInOffset;
                }
            }

        /// <summary>
        /// Projects p onto the unbounded line. t is the projection of p's offset from the start
        /// divided by the squared edge length, so it is 0 at the start and 1 at the end. The result
        /// may lie beyond either endpoint.
        /// </summary>
        public virtual TALLENEX.Shared.Geometry.Vector2 NearestPointOnInfiniteEdge(TALLENEX.Shared.Geometry.Vector2 p)
            {
            TALLENEX.Shared.Geometry.Vector2 pointDisplacementFromBase = p - this.StartVertex.Position;
            TALLENEX.Shared.Geometry.Vector2 edgeDirection = this.EndVertex.Position - this.StartVertex.Position;
            double d2 = edgeDirection.LengthSquared();
            double projectionLength = pointDisplacementFromBase % edgeDirection;
            double t = projectionLength / d2;
            return this.StartVertex.Position + (edgeDirection * t);
            }

        /// <summary>
        /// Uses the same projection but limits t to [0, 1] by returning the nearer endpoint. For
        /// start (0,0), end (10,0) and p (15,3), t = 1.5 and the end is returned; p (4,3) gives
        /// (4,0).
        /// </summary>
        public virtual TALLENEX.Shared.Geometry.Vector2 NearestPointOnFiniteEdge(TALLENEX.Shared.Geometry.Vector2 p)
            {
            TALLENEX.Shared.Geometry.Vector2 pointDisplacementFromBase = p - this.StartVertex.Position;
            TALLENEX.Shared.Geometry.Vector2 edgeDirection = this.EndVertex.Position - this.StartVertex.Position;
            double d2 = edgeDirection.LengthSquared();
            double projectionLength = pointDisplacementFromBase % edgeDirection;
			
            double t = projectionLength / d2;
            if (t < 0.0)
              return StartVertex.Position;
            if (t > 1.0)
              return EndVertex.Position;

            return this.StartVertex.Position + (edgeDirection * t);
            }

        /// <summary>
        /// Returns {min corner, max corner} from the two endpoints alone, which covers a straight
        /// edge; ArcEdge2D adds the curve's extremes.
        /// </summary>
        public virtual TALLENEX.Shared.Geometry.Vector2[] GetBounds()
            {
            TALLENEX.Shared.Geometry.Vector2[] bounds = new TALLENEX.Shared.Geometry.Vector2[2];
            
            bounds[0].X = Math.Min(this.StartVertex.Position.X, this.EndVertex.Position.X);
            bounds[1].X = Math.Max(this.StartVertex.Position.X, this.EndVertex.Position.X);
            bounds[0].Y = Math.Min(this.StartVertex.Position.Y, this.EndVertex.Position.Y);
            bounds[1].Y = Math.Max(this.StartVertex.Position.Y, this.EndVertex.Position.Y);

            return bounds;
            }

        /// <summary>
        /// When an arc is involved, circles and the straight edge's infinite line are intersected,
        /// with arcEdge1 always the arc and the line taken from the other edge. Two straight edges
        /// use the line-line fraction test and yield at most one point. Each candidate is kept only
        /// if it lies within both edges' extents. intersectPoints holds one or two points, or null,
        /// and the return value says whether it is non-null.
        /// </summary>
        public bool IntersectsWith(Edge2D otherEdge, out TALLENEX.Shared.Geometry.Vector2[] intersectPoints, double tolerence = 0.001)
            {
            TALLENEX.Shared.Geometry.Vector2 position1 = StartVertex.Position;
            TALLENEX.Shared.Geometry.Vector2 position2 = EndVertex.Position;
            TALLENEX.Shared.Geometry.Vector2 position3 = otherEdge.StartVertex.Position;
            TALLENEX.Shared.Geometry.Vector2 position4 = otherEdge.EndVertex.Position;

            double fraction1, fraction2;

            ArcEdge2D arcEdge1 = null;
            ArcEdge2D arcEdge2 = null;
            TALLENEX.Shared.Geometry.Vector2 linePoint = TALLENEX.Shared.Geometry.Vector2.Zero;
            TALLENEX.Shared.Geometry.Vector2 lineDirection = TALLENEX.Shared.Geometry.Vector2.Zero;

            if (this is ArcEdge2D && otherEdge is ArcEdge2D)
                {
                arcEdge1 = this as ArcEdge2D;
                arcEdge2 = otherEdge as ArcEdge2D;
                }
            else if (this is ArcEdge2D)
                {
                arcEdge1 = this as ArcEdge2D;
                linePoint = position3;
                TALLENEX.Shared.Geometry.Vector2 lineVector = position4 - position3;
                lineDirection = lineVector.GetNormalizedCopy();
                }
            else if (otherEdge is ArcEdge2D)
                {
                arcEdge1 = otherEdge as ArcEdge2D;
                linePoint = position1;
                lineDirection = (position2 - position1).GetNormalizedCopy();
                }

            bool intersection1Valid = false;
            bool intersection2Valid = false;
            TALLENEX.Shared.Geometry.Vector2 intersection1 = TALLENEX.Shared.Geometry.Vector2.Zero;
            TALLENEX.Shared.Geometry.Vector2 intersection2 = TALLENEX.Shared.Geometry.Vector2.Zero;

            if (arcEdge1 != null && arcEdge2 == null)
                {
                if (TALLENEX.Shared.Geometry.Functions.LineIntersectsWithCircle(linePoint, lineDirection, arcEdge1.Centre, arcEdge1.Radius, out intersection1, out intersection2))
                    {
                    // Return whether the points are on the edges.
                    intersection1Valid = PointOnEdgeAndWithinExtents(intersection1, tolerence) &&
                                         otherEdge.PointOnEdgeAndWithinExtents(intersection1, tolerence);
                    intersection2Valid = PointOnEdgeAndWithinExtents(intersection2, tolerence) &&
                                         otherEdge.PointOnEdgeAndWithinExtents(intersection2, tolerence);

                    }
                }
            else if (arcEdge1 != null && arcEdge2 != null)
                {
                if (TALLENEX.Shared.Geometry.Functions.CircleIntersectsWithCircle(arcEdge1.Centre, arcEdge1.Radius, arcEdge2.Centre, arcEdge2.Radius, out intersection1, out intersection2))
                    {
                    // Return whether the points are on the edges.
                    intersection1Valid = PointOnEdgeAndWithinExtents(intersection1, tolerence) &&
                                         otherEdge.PointOnEdgeAndWithinExtents(intersection1, tolerence);
                    intersection2Valid = PointOnEdgeAndWithinExtents(intersection2, tolerence) &&
                                         otherEdge.PointOnEdgeAndWithinExtents(intersection2, tolerence);
                    }
                }
            else if (TALLENEX.Shared.Geometry.Functions.LineLineIntersectionFractions2D(position1, position2, position3, position4, out fraction1, out fraction2, tolerence))
                {
                // Retain a record of just this one intersection point.
                intersection1 = position1 + ((position2 - position1) * fraction1);
                intersection1Valid = PointOnEdgeAndWithinExtents(intersection1, tolerence) &&
                                     otherEdge.PointOnEdgeAndWithinExtents(intersection1, tolerence);
                }

            // When both candidates are kept they are returned in the order the intersection
            // routine produced them; otherwise only the single kept one is returned.
            if (intersection1Valid && intersection2Valid != false)
                {
                intersectPoints = new TALLENEX.Shared.Geometry.Vector2[] { intersection1, intersection2 };
                }
            else if (intersection1Valid)
                {
                intersectPoints = new TALLENEX.Shared.Geometry.Vector2[] { intersection1 };
                }
            else if (intersection2Valid)
                {
                intersectPoints = new TALLENEX.Shared.Geometry.Vector2[] { intersection2 };
                }
            else
                {
                intersectPoints = null;
                }

            return intersectPoints != null;
            }

        /// <summary>
        /// Returns true when p's projection onto the unbounded line or circle matches, within
        /// tolerance, its projection onto the finite edge, meaning p falls within the edge's
        /// extent. It does not measure p's distance from the edge; IntersectsWith passes only
        /// candidates already on the underlying line or circle. On an anticlockwise radius-10 arc
        /// from 0 to 90 degrees, a point at 180 degrees projects to (-10,0) but snaps to (0,10).
        /// Those are about 14.1 apart, so the point is rejected.
        /// </summary>
        public bool PointOnEdgeAndWithinExtents(TALLENEX.Shared.Geometry.Vector2 p, double tolerence)
            {
            TALLENEX.Shared.Geometry.Vector2 infiniteEdgeClosestPoint = this.NearestPointOnInfiniteEdge(p);
            TALLENEX.Shared.Geometry.Vector2 finiteEdgeClosestPoint = this.NearestPointOnFiniteEdge(p);

            // If the edge and the finite edge overlap, then the position should be on the edge.
            double difference = (finiteEdgeClosestPoint - infiniteEdgeClosestPoint).Length();
            return difference <= tolerence;
            }
        }
    }
