/*
 * Decides which edges fit a pattern: an EdgePattern holds two limits of the same edge kind plus an
 * angle tolerance in degrees. For a line, the two limits' angles form one range for the edge
 * direction; for an arc, the first limit's range constrains the start angle and the second's the
 * end angle. Match takes an Edge2D, mirrors it in X when it lies on the right profile side,
 * converts it to angles and tests them against the limits. On success it returns line or arc
 * parameters built from the unmirrored geometry, carrying clones of the edge's bevels and a
 * reference to the pattern. The limit classes also supply plain and Y-mirrored clones, and the arc
 * limit reuses ArcEdgeParameters' angle reflection for this.
 */
using System;

using TALLENEX.Shared;
using TALLENEX.Shared.Geometry;
using TALLENEX.Applications.Cam.Geometry;

namespace TALLENEX.Applications.Cam
{
    /// <summary>
    /// mType records which edge class a limit applies to and is set by each subclass; EdgePattern
    /// uses it to reject mixed limits and to pick the matching branch.
    /// </summary>
    public abstract class EdgeLimit
    {
        public Type mType;
        public bool mBevelLimitsApply;
        public Double mNearBevelAngleDegrees = 0.0f;
        public Double mFarBevelAngleDegrees = 0.0f;
        public Double mNearBevelDepth = 0.0f;
        public Double mFarBevelDepth = 0.0f;

        public EdgeLimit(bool bevelLimitsApply, double nearBevelAngleDegrees, double nearBevelDepth, double farBevelAngleDegrees, double farbevelDepth)
        {
            mBevelLimitsApply = bevelLimitsApply;
            mNearBevelAngleDegrees = nearBevelAngleDegrees;
            mNearBevelDepth = nearBevelDepth;
            mFarBevelAngleDegrees = farBevelAngleDegrees;
            mFarBevelDepth = farbevelDepth;

            // Throws a plain Exception for a near or far bevel angle outside 0 to 360; the depths
            // have no range check.
            if (mNearBevelAngleDegrees < 0 || mNearBevelAngleDegrees > 360) { throw new Exception("EdgePattern - Bevel angle limits < 0 or > 360"); }
            if (mFarBevelAngleDegrees < 0 || mFarBevelAngleDegrees > 360) { throw new Exception("EdgePattern - Bevel angle limits < 0 or > 360"); }
        }

        public abstract EdgeLimit Clone();
        public abstract EdgeLimit CloneAndMirrorY();
    }

    public class LineEdgeLimit : EdgeLimit
    {
        private double mAngleDegrees;

        /// <summary>
        /// The angle uses the same frame as Match's line test, Atan2(x, y) of the direction, so 0
        /// points along +Y and 90 along +X. Values from -360 to 360 are accepted.
        /// </summary>
        public LineEdgeLimit(double angleDegrees, bool bevelLimitsApply, double nearBevelAngleDegrees, double nearBevelDepth, double farBevelAngleDegrees, double farbevelDepth) 
            : base(bevelLimitsApply, nearBevelAngleDegrees, nearBevelDepth, farBevelAngleDegrees, farbevelDepth)
        {
            mType = typeof(Edge2D);
            mAngleDegrees = angleDegrees;
            if (mAngleDegrees < -360 || mAngleDegrees > 360) { throw new Exception("EdgePattern - Angle limits < 0 or > 360"); }
        }

        /// <summary>
        /// This short form turns bevel limits off, sets every bevel value to zero and does not
        /// range-check the angle.
        /// </summary>
        public LineEdgeLimit (double angleDegrees) : base(false, 0, 0, 0, 0)
        {
            mType = typeof(Edge2D);
            mAngleDegrees = angleDegrees;
        }

        public double AngleDegrees { get { return mAngleDegrees; } set { mAngleDegrees = value; } }

        public override EdgeLimit Clone()
        {
            LineEdgeLimit clone = new LineEdgeLimit(mAngleDegrees, mBevelLimitsApply, mNearBevelAngleDegrees, mNearBevelDepth, mFarBevelAngleDegrees, mFarBevelDepth);
            return clone;
        }

        /// <summary>
        /// Negating the angle in that frame mirrors the direction's X component; for example, 30
        /// for direction (0.5, 0.866) becomes -30 for (-0.5, 0.866).
        /// </summary>
        public override EdgeLimit CloneAndMirrorY()
        {
            LineEdgeLimit mirrory = Clone() as LineEdgeLimit;
            mirrory.AngleDegrees = -mirrory.AngleDegrees;
            return mirrory;
        }
    }

    /// <summary>
    /// StartAngle and EndAngle bound a range, read in the stored direction, that an arc endpoint
    /// angle must fall in; they get no range check.
    /// </summary>
    public class ArcEdgeLimit : EdgeLimit
    {
        private CurveDirection mDirection;
        private double mStartAngle;
        private double mEndAngle;

        public ArcEdgeLimit(double startAngle, double endAngle, CurveDirection direction, bool bevelLimitsApply, double nearBevelAngleDegrees, double nearBevelDepth, double farBevelAngleDegrees, double farbevelDepth)
            :base(bevelLimitsApply, nearBevelAngleDegrees, nearBevelDepth, farBevelAngleDegrees, farbevelDepth)
        {
            mType = typeof(ArcEdge2D);
            mStartAngle = startAngle;
            mEndAngle= endAngle;
            mDirection = direction;
        }

        public ArcEdgeLimit(double startAngle, double endAngle, CurveDirection direction) : base(false, 0, 0, 0, 0)
        {
            mType = typeof(ArcEdge2D);
            mStartAngle = startAngle;
            mEndAngle = endAngle;
            mDirection = direction;
        }

        public CurveDirection Direction { get { return mDirection; } set { mDirection = value; } }
        public double StartAngle { get { return mStartAngle; } set { mStartAngle = value; } }
        public double EndAngle { get { return mEndAngle; } set { mEndAngle = value; } }

        public override EdgeLimit Clone()
        {
            ArcEdgeLimit clone = new ArcEdgeLimit(mStartAngle, mEndAngle, mDirection, mBevelLimitsApply, mNearBevelAngleDegrees, mNearBevelDepth, mFarBevelAngleDegrees, mFarBevelDepth);
            return clone;
        }

        /// <summary>
        /// Reflects both range ends across the X axis and toggles the direction, keeping start and
        /// end in place, as ArcEdgeParameters.GenerateYFlippedCopy does.
        /// </summary>
        public override EdgeLimit CloneAndMirrorY()
        {
            CurveDirection dirmirrory = mDirection == CurveDirection.AntiClockwise ? CurveDirection.Clockwise : CurveDirection.AntiClockwise;
            double startmirrory = ArcEdgeParameters.MirrorArcAngleToOppositeYQuadrant(mStartAngle);
            double endmirrory = ArcEdgeParameters.MirrorArcAngleToOppositeYQuadrant(mEndAngle);
            ArcEdgeLimit mirrory = Clone() as ArcEdgeLimit;
            mirrory.Direction = dirmirrory;
            mirrory.StartAngle = startmirrory;
            mirrory.EndAngle = endmirrory;
            return mirrory;
        }
    }

	public class EdgePattern
	{
        private EdgeLimit mStart;
        private EdgeLimit mEnd;

        private bool mOptional;
        /// <summary>
        /// The number of degrees by which every range is widened at both ends during matching.
        /// </summary>
        private double mAngleTolerence;

        /// <summary>
        /// Both limits must describe the same edge type, otherwise a plain Exception is thrown; a
        /// new pattern starts as not optional.
        /// </summary>
        public EdgePattern(EdgeLimit rangeStart, EdgeLimit rangeEnd, double angleTolerence)
        {
            if (rangeStart.mType != rangeEnd.mType) {
                throw new Exception("EdgePattern - limits have different edge type");
            }
            mStart = rangeStart;
            mEnd = rangeEnd;
            mOptional = false;
            mAngleTolerence = angleTolerence;
        }

        public bool HasBevelLimits { get { return mStart.mBevelLimitsApply || mEnd.mBevelLimitsApply; } }
        public bool Optional { get { return mOptional; } set { mOptional = value; } }
        /// <summary>
        /// Read from the start limit, which the constructor guarantees has the same type as the end
        /// limit.
        /// </summary>
        public Type EdgeType { get { return mStart.mType; } }
        public EdgeLimit RangeStart { get { return mStart; } }
        public EdgeLimit RangeEnd{ get { return mEnd; } }

        public EdgePattern Clone()
        {
            EdgePattern clone = new EdgePattern(RangeStart.Clone(), RangeEnd.Clone(), mAngleTolerence);
            clone.Optional = Optional;
            return clone;
        }

        public EdgePattern CloneAndSetOptional() {
            EdgePattern clone = Clone();
            clone.Optional = true;
            return clone;
        }

        /// <summary>
        /// Types are compared exactly with GetType, so a subclass of Edge2D or ArcEdge2D matches
        /// neither branch and yields null. Null is also returned when any angle test fails.
        /// </summary>
        public EdgeParameters Match(ProfileSide profileSide, Edge2D edgeToMatch)
        {
            EdgeParameters edgeParameters = null;
            bool matches = false;

            if (edgeToMatch.GetType() == typeof(ArcEdge2D) && EdgeType == typeof(ArcEdge2D))
            {
                ArcEdge2D arcEdgeToMatch = edgeToMatch as ArcEdge2D;
                ArcEdgeLimit arcRangeStart = mStart as ArcEdgeLimit;
                ArcEdgeLimit arcRangeEnd = mEnd as ArcEdgeLimit;
                CurveDirection dir;
                double startAngle, endAngle, radius;
                GetArcEdgeParametersFromArcEdge(arcEdgeToMatch, out dir, out startAngle, out endAngle, out radius);

                double actualStart = startAngle;
                double actualEnd = endAngle;

                // Right-side arcs are tested in X-mirrored form, with both angles reflected to 180
                // minus the angle and the direction toggled. For example, a right-side arc from 0
                // to 90 anticlockwise is tested as 180 to 90 clockwise.
                if (profileSide == ProfileSide.Right) {
                    actualStart = ArcEdgeParameters.MirrorArcAngleToOppositeXQuadrant(startAngle);
                    actualEnd = ArcEdgeParameters.MirrorArcAngleToOppositeXQuadrant(endAngle);
                }

                CurveDirection actualDirection = dir;
                if (profileSide == ProfileSide.Right) {
                    actualDirection = actualDirection == CurveDirection.Clockwise? CurveDirection.AntiClockwise : CurveDirection.Clockwise;
                }

                // Only the start limit's direction is checked. The start angle must lie in the
                // first limit's range and the end angle in the second's, both read in the possibly
                // toggled direction.
                matches = (actualDirection == arcRangeStart.Direction);
                matches &= AngleWithinRangeAndTolerence(actualStart, arcRangeStart.StartAngle, arcRangeStart.EndAngle, mAngleTolerence, actualDirection);
                matches &= AngleWithinRangeAndTolerence(actualEnd, arcRangeEnd.StartAngle, arcRangeEnd.EndAngle, mAngleTolerence, actualDirection);
                if (matches) {
                    // The result keeps the unmirrored angles and direction, so it describes the
                    // edge as it actually lies.
                    edgeParameters = new ArcEdgeParameters(this, dir, startAngle, endAngle, radius);
                }
            }
            else if (edgeToMatch.GetType() == typeof(Edge2D) && EdgeType == typeof(Edge2D))
            {
                LineEdgeLimit lineRangeStart = mStart as LineEdgeLimit;
                LineEdgeLimit lineRangeEnd = mEnd as LineEdgeLimit;
                
                // delta itself stays unmirrored for the result; only the copy used for the angle
                // test has X negated on the right side.
                Vector2 delta = edgeToMatch.EndVertex.Position - edgeToMatch.StartVertex.Position;
                Vector2 deltaActual = delta;

                if (profileSide == ProfileSide.Right) {
                    deltaActual.X = -deltaActual.X;
                }

                // Atan2(x, y) gives -180 to 180 measured from +Y toward +X. Adding 180 and
                // wrapping shifts the edge angle and both limit angles by the same amount into 0
                // to 360. For example, delta (1, 0) gives 90 and then 270, and limits -90 and 90
                // become 90 and 270, so the edge lies on the range's end.
                double lineEdgeAngleDegrees = Math.Atan2(deltaActual.X, deltaActual.Y) * (180.0 / Math.PI);
                matches = true;
                double startAngle = lineRangeStart.AngleDegrees;
                double endAngle = lineRangeEnd.AngleDegrees;
                lineEdgeAngleDegrees += 180;
                startAngle += 180;
                endAngle += 180;
                if (lineEdgeAngleDegrees >= 360.0f) { lineEdgeAngleDegrees -= 360.0f; }
                if (startAngle >= 360.0f) { startAngle -= 360.0f; }
                if (endAngle >= 360.0f) { endAngle -= 360.0f; }

                // Line ranges are always read anticlockwise, meaning increasing angle from the
                // start limit to the end limit.
                matches &= AngleWithinRangeAndTolerence(lineEdgeAngleDegrees, startAngle, endAngle, mAngleTolerence, CurveDirection.AntiClockwise);
                if (matches) {
                    edgeParameters = new LineEdgeParameters(this, delta);
                }
            }

            // On a match, the result takes clones of the edge's nearside and farside bevels, so it
            // never shares bevel objects with the edge; otherwise null is returned.
            bool overrideBevelCheck = true;
            if (matches && overrideBevelCheck) {
                edgeParameters.FirstBevel = edgeToMatch.NearsideBevel().Clone();
                edgeParameters.SecondBevel = edgeToMatch.FarsideBevel().Clone();
            } else {
                edgeParameters = null;
            }

            return edgeParameters;
        }

        /// <summary>
        /// Widens the range by the tolerance at both ends, wraps each bound once into [0, 360), and
        /// tests the angle, which is expected in that interval too.
        /// </summary>
        private bool AngleWithinRangeAndTolerence(double angle, double rangeStart, double rangeEnd, double tolerence, CurveDirection curveDirection)
        {
            bool isWithin = false;
            if (curveDirection == CurveDirection.AntiClockwise) {
                rangeEnd += tolerence;
                rangeStart -= tolerence;
                if (rangeStart >= 360) {
                    rangeStart -= 360;
                }
                if(rangeEnd >= 360){
                    rangeEnd -= 360;
                }
                if(rangeStart < 0){
                    rangeStart += 360;
                }
                if (rangeEnd < 0) {
                    rangeEnd += 360;
                }

                // Anticlockwise ranges run upward from rangeStart to rangeEnd and wrap through 0
                // when the end is below the start. For example, 350 to 10 with tolerance 1 becomes
                // 349 to 11 and accepts 5 or 355. If widening makes the two bounds equal, every
                // angle is accepted.
                if (rangeEnd > rangeStart) {
                    if (angle >= rangeStart && angle <= rangeEnd) {
                        isWithin = true;
                    }
                } else if (angle <= rangeEnd || angle >= rangeStart) {
                    isWithin = true;
                }
            } else {
                // Clockwise ranges run downward from rangeStart to rangeEnd, so widening raises
                // the start and lowers the end. For example, 90 to 0 with tolerance 1 becomes 91
                // and 359; the end is then above the start, so the accepted set wraps and takes
                // angles up to 91 or from 359.
                rangeEnd -= tolerence;
                rangeStart += tolerence;
                if (rangeStart >= 360) {
                    rangeStart -= 360;
                }
                if (rangeEnd >= 360) {
                    rangeEnd -= 360;
                }
                if (rangeStart < 0) {
                    rangeStart += 360;
                }
                if (rangeEnd < 0) {
                    rangeEnd += 360;
                }
                if (rangeEnd > rangeStart) {
                    if (angle <= rangeStart || angle >= rangeEnd) {
                        isWithin = true;
                    }
                } else if (angle >= rangeEnd && angle <= rangeStart) {
                    isWithin = true;
                }
            }
            return isWithin;
        }

        /// <summary>
        /// Copies the radius and direction and brings both angles toward 0 to 360. A negative angle
        /// gets 360 added once, so -90 gives 270, and anything above 360 loses 360 until it no
        /// longer is, so 725 gives 5. Exactly 360 is kept, and an angle below -360 stays negative.
        /// </summary>
        private void GetArcEdgeParametersFromArcEdge(ArcEdge2D arcEdge, out CurveDirection dir, out double startAngle, out double endAngle, out double radius)
        {
            radius = arcEdge.Radius;
            dir = arcEdge.Direction;

            startAngle = arcEdge.StartAngleDegrees;
            endAngle = arcEdge.EndAngleDegrees;

            if(startAngle < 0) { startAngle = 360 + startAngle; }
            if(endAngle < 0) { endAngle = 360 + endAngle; }

            while(startAngle > 360) { startAngle -= 360; }
            while (endAngle > 360) { endAngle -= 360; }
        }
	}
}
