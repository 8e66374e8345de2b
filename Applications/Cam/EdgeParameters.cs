/*
 * Describes a single profile edge without a fixed position: a straight line is stored as a
 * start-to-end vector, and an arc as start and end angles in degrees, a radius and a turning
 * direction. Each description carries the pattern it matched and a pair of bevels. GenerateEdge
 * turns the description into Edge2D or ArcEdge2D geometry placed at a given start point, and
 * GetBounds reuses it with the start at the origin so bounds come out relative to the edge start.
 * The flip and mirror methods return new parameter objects with cloned bevels, so bevel changes on
 * a copy, including FlipSides, leave the source untouched.
 */
using System;
using System.Linq;

using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.Shared;
using TALLENEX.Shared.Utility;
using TALLENEX.Shared.Geometry;

namespace TALLENEX.Applications.Cam
{
    /// <summary>
    /// Subclasses supply the geometry, while the base holds the pattern reference and the two
    /// bevels that every subclass clones into its copies and generated edges.
    /// </summary>
    public abstract class EdgeParameters
    {
        /// <summary>
        /// Both bevels start as new default Bevel2D objects, so FirstBevel and SecondBevel are
        /// non-null until a caller assigns null.
        /// </summary>
        private Pair<Bevel2D, Bevel2D> mBevels = new Pair<Bevel2D,Bevel2D>(new Bevel2D(), new Bevel2D());
        protected EdgePattern mPattern;

        public EdgeParameters(EdgePattern pattern)
        {
            mPattern = pattern;
        }

        public EdgePattern Pattern { get { return mPattern; } }
        public Bevel2D FirstBevel { get { return mBevels.First; } set { mBevels.First = value; } }
        public Bevel2D SecondBevel { get { return mBevels.Second; } set { mBevels.Second = value; } }
        public abstract EdgeParameters Clone();
        public abstract void GetBounds(out Vector2[] bounds);
        public abstract Vector2 GetStartToEndDelta();
        public abstract EdgeParameters GenerateXFlippedCopy();
        public abstract EdgeParameters GenerateYFlippedCopy();
        public abstract EdgeParameters GenerateMirroredSharedFaceCopy(CopeSide fromSide, bool flipBevels, double plateDepth);
        public abstract Edge2D GenerateEdge(Vector2 pos, Vector2 faceSize, bool disablePieceBoundsCheck);
        public abstract bool AreVectorsSame(EdgeParameters other);

        /// <summary>
        /// Treats the bevel pair as unordered: bevels match either position by position or
        /// crosswise, with this first against the other's second and this second against the
        /// other's first. Each angle and depth must agree within 0.00001. For example, first (30°,
        /// 5) with second (0°, 0) matches another whose first is (0°, 0) and second is (30°, 5).
        /// </summary>
        public virtual bool AreBevelsSame(EdgeParameters other)
        {
            bool same = false;
            double angleTolerence = 0.00001;
            double depthTolerence = 0.00001;
            bool sameFirstBevels = Math.Abs(other.FirstBevel.AngleDegrees - FirstBevel.AngleDegrees) < angleTolerence
                                && Math.Abs(other.FirstBevel.Depth - FirstBevel.Depth) < depthTolerence;
            bool sameSecondBevels = Math.Abs(other.SecondBevel.AngleDegrees - SecondBevel.AngleDegrees) < angleTolerence
                                 && Math.Abs(other.SecondBevel.Depth - SecondBevel.Depth) < depthTolerence;

            if (sameFirstBevels && sameSecondBevels) {
                same = true;
            } else {
                bool sameFirstWithOppositSecond = Math.Abs(other.SecondBevel.AngleDegrees - FirstBevel.AngleDegrees) < angleTolerence
                                               && Math.Abs(other.SecondBevel.Depth - FirstBevel.Depth) < depthTolerence;
                bool sameSecondWithOppositeFirst = Math.Abs(other.FirstBevel.AngleDegrees - SecondBevel.AngleDegrees) < angleTolerence
                                                && Math.Abs(other.FirstBevel.Depth - SecondBevel.Depth) < depthTolerence;

                if (sameFirstWithOppositSecond && sameSecondWithOppositeFirst) {
                    same = true;
                }
            }

            return same;
        }
    }

    public class LineEdgeParameters : EdgeParameters
    {
        private Vector2 mVector;

        public LineEdgeParameters(EdgePattern pattern, Vector2 edgeVector) : base(pattern)
        {
            mVector = edgeVector;
        }

        public Vector2 Vector { get { return mVector; } set { mVector = value; } }
        public double VectorX { get { return mVector.X; } set { mVector.X = value; } }
        public double VectorY { get { return mVector.Y; } set { mVector.Y = value; } }
        /// <summary>
        /// The angle is measured from +Y toward +X because Atan2 receives X before Y, giving -180
        /// to 180; for example, (1, 0) gives 90 and (0, 1) gives 0.
        /// </summary>
        public double AngleDegrees { get { return Math.Atan2(mVector.X, mVector.Y) * (180.0 / Math.PI); } }

        public override EdgeParameters Clone()
        {
            LineEdgeParameters clone = new LineEdgeParameters(mPattern, mVector);
            clone.FirstBevel = FirstBevel.Clone();
            clone.SecondBevel = SecondBevel.Clone();
            return clone;
        }

        /// <summary>
        /// Gets a vector that goes from the start of the edge to the end.
        /// </summary>
        public override Vector2 GetStartToEndDelta()
        {
            return mVector;
        }

        /// <summary>
        /// Builds the edge at the origin on an unbounded face with the bounds check off, so the
        /// bounds are relative to the edge start and no error is recorded. GenerateEdge still snaps
        /// negative coordinates within 0.025 of zero up to zero.
        /// </summary>
        public override void GetBounds(out Vector2[] bounds)
        {
            Edge2D edge = GenerateEdge(Vector2.Zero, new Vector2(double.MaxValue, double.MaxValue), true);
            bounds = edge.GetBounds();
        }

        /// <summary>
        /// Negates only X, mirroring the direction across the Y axis; the pattern reference is
        /// shared and the bevels are cloned.
        /// </summary>
        public override EdgeParameters GenerateXFlippedCopy()
        {
            LineEdgeParameters copy = new LineEdgeParameters(mPattern, new Vector2(-mVector.X, mVector.Y));
            copy.FirstBevel = FirstBevel.Clone();
            copy.SecondBevel = SecondBevel.Clone();
            return copy;
        }

        /// <summary>
        /// Negates only Y, mirroring the direction across the X axis, with the same sharing and
        /// cloning as the X flip.
        /// </summary>
        public override EdgeParameters GenerateYFlippedCopy()
        {
            LineEdgeParameters copy = new LineEdgeParameters(mPattern, new Vector2(mVector.X, -mVector.Y));
            copy.FirstBevel = FirstBevel.Clone();
            copy.SecondBevel = SecondBevel.Clone();
            return copy;
        }

        /// <summary>
        /// Left and right sides mirror in X and every other side mirrors in Y. Bevel flipping acts
        /// on the copy's cloned bevels, so this object keeps its own bevels.
        /// </summary>
        public override EdgeParameters GenerateMirroredSharedFaceCopy(CopeSide fromSide, bool flipBevels, double plateDepth)
        {
            LineEdgeParameters edge = null;
            if(fromSide == CopeSide.Left || fromSide == CopeSide.Right){
                edge = GenerateXFlippedCopy() as LineEdgeParameters;
            } else {
                edge = GenerateYFlippedCopy() as LineEdgeParameters;
            }
            if (flipBevels) {
                edge.FirstBevel.FlipSides(plateDepth);
                edge.SecondBevel.FlipSides(plateDepth);
            }
            return edge;
        }

        /// <summary>
        /// Compares with Vector2's == and applies no tolerance of its own, unlike AreBevelsSame;
        /// parameters of any other subclass always compare as different.
        /// </summary>
        public override bool AreVectorsSame(EdgeParameters other)
        {
            bool same = false;
            LineEdgeParameters o = other as LineEdgeParameters;
            if (o != null) {
                same = Vector == o.Vector;
            }
            return same;
        }

        /// <summary>
        /// Places the edge at pos and pulls endpoints that lie just outside the face rectangle from
        /// (0,0) to faceSize back onto it. Any endpoint still outside is reported through the
        /// static Cope.LastError instead of an exception, so callers must check that error; the
        /// edge is returned either way.
        /// </summary>
        public override Edge2D GenerateEdge(Vector2 pos, Vector2 faceSize, bool disablePieceBoundsCheck)
        {
            Vector2 startpos = pos;
            Vector2 end = pos + Vector;
            Vector2 boundsMin = Vector2.Zero;
            Vector2 boundsMax = new Vector2(faceSize.X, faceSize.Y);

            // For example, with faceSize (100, 50), an end at (100.02, 10) snaps to (100, 10) and
            // passes the check, while (100.03, 10) stays where it is and sets the error.
            double snapBoundsTolerence = 0.025;
            SnapToBoundsWithinTolerence(ref startpos, boundsMin, boundsMax, snapBoundsTolerence);
            SnapToBoundsWithinTolerence(ref end, boundsMin, boundsMax, snapBoundsTolerence);

            Vertex2D v1 = new Vertex2D(startpos);
            Vertex2D v2 = new Vertex2D(end);

            bool withinBounds = (startpos.X >= boundsMin.X && startpos.Y >= boundsMin.Y && end.X >= boundsMin.X && end.Y >= boundsMin.Y) &&
                                 startpos.X <= boundsMax.X && startpos.Y <= boundsMax.Y && end.X <= boundsMax.X && end.Y <= boundsMax.Y;
            if (withinBounds == false && disablePieceBoundsCheck == false) {
                Cope.LastError = Cope.Error.EdgeOutsidePieceBounds;
            }

            // Bevels are cloned so the edge and these parameters can be changed independently.
            Edge2D edge = new Edge2D(v1, v2, FirstBevel.Clone(), SecondBevel.Clone());
            return edge;
        }

        /// <summary>
        /// Moves a coordinate onto a bound only when it lies outside that bound and closer than the
        /// tolerance; coordinates inside the bounds, or farther out, are left as they are.
        /// </summary>
        private void SnapToBoundsWithinTolerence(ref Vector2 v, Vector2 boundsMin, Vector2 boundsMax, double tolerence)
        {
            if (v.X < boundsMin.X && Math.Abs(v.X - boundsMin.X) < tolerence) { v.X = boundsMin.X; }
            if (v.X > boundsMax.X && Math.Abs(v.X - boundsMax.X) < tolerence) { v.X = boundsMax.X; }
            if (v.Y < boundsMin.Y && Math.Abs(v.Y - boundsMin.Y) < tolerence) { v.Y = boundsMin.Y; }
            if (v.Y > boundsMax.Y && Math.Abs(v.Y - boundsMax.Y) < tolerence) { v.Y = boundsMax.Y; }
        }
    }

    public class ArcEdgeParameters : EdgeParameters
    {
        /// <summary>
        /// These are the angles in degrees of the start and end points, measured from +X around a
        /// centre at the origin; mDirection says which way the arc runs from start to end.
        /// </summary>
        private double mStartAngle; 
        private double mEndAngle; 
        private double mRadius; 
        private CurveDirection mDirection;

        /// <summary>
        /// Reflects an angle across the X axis, negating its Y component. For inputs from 0 to 360
        /// the result is 360 minus the angle, wrapped into [0, 360): 30 gives 330, 180 gives 180,
        /// 270 gives 90, and both 0 and 360 give 0. Inputs outside that range are not wrapped, so
        /// -30 gives 390.
        /// </summary>
        public static double MirrorArcAngleToOppositeYQuadrant(double angle)
        {
            double mirrored = angle;
            if(mirrored >= 0 && mirrored <= 180){
                mirrored = 180 - mirrored;
                mirrored = 180 + mirrored;
                if(mirrored >= 360){
                    mirrored -= 360;
                }
            } else {
                mirrored = 360 - mirrored;
            }
            return mirrored;
        }

        /// <summary>
        /// Reflects an angle across the Y axis, negating its X component. For inputs from 0 to 360
        /// the result is 180 minus the angle, wrapped into [0, 360): 30 gives 150, 180 gives 0, 300
        /// gives 240, and both 0 and 360 give 180.
        /// </summary>
        public static double MirrorArcAngleToOppositeXQuadrant(double angle)
        {
            double mirrored = angle;
            if (mirrored >= 90 && mirrored <= 270) {
                mirrored -= 90;
                mirrored = 180 - mirrored;
                mirrored = 270 + mirrored;
                if(mirrored >= 360){
                    mirrored -= 360;
                }
            } else {
                if (mirrored >= 270) {
                    mirrored -= 270;
                } else {
                    mirrored += 90;
                }
                mirrored = 180 - mirrored;
                mirrored = 90 + mirrored;
            }
            return mirrored;
        }

        public ArcEdgeParameters(EdgePattern pattern, CurveDirection direction, double startAngle, double endAngle, double radius) : base(pattern)
        {
            mDirection = direction;
            mStartAngle = startAngle;
            mEndAngle = endAngle;
            mRadius = radius;
        }

        public double StartAngle { get { return mStartAngle; } set { mStartAngle = value; } }
        public double EndAngle { get { return mEndAngle; } set { mEndAngle = value; } }
        public double Radius { get { return mRadius; } set { mRadius = value; } }
        public CurveDirection Direction { get { return mDirection; } set { mDirection = value; } }

        public override EdgeParameters Clone()
        {
            ArcEdgeParameters clone = new ArcEdgeParameters(mPattern, mDirection, mStartAngle, mEndAngle, mRadius);
            clone.FirstBevel = FirstBevel.Clone();
            clone.SecondBevel = SecondBevel.Clone();
            return clone;
        }

        /// <summary>
        /// Returns the chord from the start point to the end point on a circle of mRadius; the
        /// direction plays no part. For example, radius 10 with start 0 and end 90 gives (0, 10) -
        /// (10, 0) = (-10, 10).
        /// </summary>
        public override Vector2 GetStartToEndDelta()
        {
            double deg2rad = (Math.PI / 180);

            Vector2 start = new Vector2(Math.Cos(mStartAngle * deg2rad), Math.Sin(mStartAngle * deg2rad));
            Vector2 end = new Vector2(Math.Cos(mEndAngle * deg2rad), Math.Sin(mEndAngle * deg2rad));
            start *= mRadius;
            end *= mRadius;

            return end - start;
        }

        /// <summary>
        /// Passing the start point as pos makes GenerateEdge's offset zero, so the centre stays at
        /// the origin. Subtracting start from the first two bound entries then makes the result
        /// relative to the edge start, as in the line version.
        /// </summary>
        public override void GetBounds(out Vector2[] bounds)
        {
            double deg2rad = (Math.PI / 180);

            Vector2 start = new Vector2(Math.Cos(mStartAngle * deg2rad), Math.Sin(mStartAngle * deg2rad));
            start *= mRadius;

            ArcEdge2D arcEdge = GenerateEdge(start, new Vector2(double.MaxValue, double.MaxValue), true) as ArcEdge2D;
            bounds = arcEdge.GetBounds();
            bounds[0] -= start;
            bounds[1] -= start;
        }

        /// <summary>
        /// Left and right sides reflect both angles across the X axis and swap them while keeping
        /// the direction. This traces the same points as GenerateYFlippedCopy, but from the other
        /// end. Other sides use GenerateYFlippedCopy directly, and bevel flipping touches only the
        /// copy's clones.
        /// </summary>
        public override EdgeParameters GenerateMirroredSharedFaceCopy(CopeSide fromSide, bool flipbevels, double plateDepth)
        {
            ArcEdgeParameters edge = null;
            if (Cope.LeftRightSides.Contains(fromSide)) {
                edge = new ArcEdgeParameters(mPattern, mDirection, MirrorArcAngleToOppositeYQuadrant(mEndAngle), MirrorArcAngleToOppositeYQuadrant(mStartAngle), mRadius);
                edge.FirstBevel = FirstBevel.Clone();
                edge.SecondBevel = SecondBevel.Clone();
            } else {
                edge = GenerateYFlippedCopy() as ArcEdgeParameters;
            }
            if (flipbevels) {
                edge.FirstBevel.FlipSides(plateDepth);
                edge.SecondBevel.FlipSides(plateDepth);
            }
            return edge;
        }

        public override EdgeParameters GenerateXFlippedCopy()
        {
            // Mirroring reverses the sense of travel, so the direction is toggled along with the
            // angles; any value other than AntiClockwise becomes AntiClockwise.
            CurveDirection direction = mDirection == CurveDirection.AntiClockwise ? CurveDirection.Clockwise : CurveDirection.AntiClockwise;
            ArcEdgeParameters mirrorx = new ArcEdgeParameters(mPattern, direction, MirrorArcAngleToOppositeXQuadrant(mStartAngle), MirrorArcAngleToOppositeXQuadrant(mEndAngle), mRadius);
            mirrorx.FirstBevel = FirstBevel.Clone();
            mirrorx.SecondBevel = SecondBevel.Clone();
            return mirrorx;
        }

        public override EdgeParameters GenerateYFlippedCopy()
        {
            CurveDirection direction =  mDirection == CurveDirection.AntiClockwise ? CurveDirection.Clockwise : CurveDirection.AntiClockwise;
            ArcEdgeParameters mirrory = new ArcEdgeParameters(mPattern, direction, MirrorArcAngleToOppositeYQuadrant(mStartAngle), MirrorArcAngleToOppositeYQuadrant(mEndAngle), mRadius);
            mirrory.FirstBevel = FirstBevel.Clone();
            mirrory.SecondBevel = SecondBevel.Clone();
            return mirrory;
        }

        /// <summary>
        /// All four values are compared exactly, so angles that agree only up to rounding or a
        /// multiple of 360 count as different.
        /// </summary>
        public override bool AreVectorsSame(EdgeParameters other)
        {
            bool same = false;
            ArcEdgeParameters o = other as ArcEdgeParameters;
            if (o != null) {
                same = mStartAngle == o.StartAngle;
                same &= mEndAngle == o.EndAngle;
                same &= mRadius == o.Radius;
                same &= mDirection == o.Direction;
            }
            return same;
        }

        /// <summary>
        /// Builds the arc around the origin, then shifts start, end and centre by pos - start so
        /// the arc begins exactly at pos. For example, radius 10, start angle 90 and pos (5, 0)
        /// give start (0, 10), offset (5, -10) and centre (5, -10).
        /// </summary>
        public override Edge2D GenerateEdge(Vector2 pos, Vector2 faceSize, bool disablePieceBoundsCheck)
        {
            double deg2rad = (Math.PI / 180);

            Vector2 centre = Vector2.Zero;
            Vector2 start = new Vector2(Math.Cos(mStartAngle * deg2rad), Math.Sin(mStartAngle * deg2rad));
            Vector2 end = new Vector2(Math.Cos(mEndAngle * deg2rad), Math.Sin(mEndAngle * deg2rad));
            start *= mRadius;
            end *= mRadius;

            Vector2 offset = pos - start;
            start += offset;
            end += offset;
            centre += offset;

            Edge2D edge = new ArcEdge2D(new Vertex2D(start), new Vertex2D(end), centre, mDirection, FirstBevel.Clone(), SecondBevel.Clone());
            return edge;
        }
    } 
}
