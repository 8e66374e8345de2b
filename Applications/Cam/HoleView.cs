/*
 * Models one hole on a face of a piece shown by PieceView: its type, centre, diameter, slot length
 * and angle, depth and countersink geometry, all edited through a property grid whose attributes
 * mark which hole types each property belongs to. The countersink values are tied together:
 * changing Diameter, Depth, HeadDiameter or CountersunkBored recomputes the countersink angle from
 * depth and head diameter, while setting the angle recomputes the head diameter instead. A slot is
 * stored as a length and angle from Position, so its end point is derived and follows the centre
 * when the hole moves. Display helpers ask the parent piece whether the face is flipped and mirror
 * Y and angles to match. Hit tests and bounding rectangles branch on the hole type.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using TALLENEX.Shared.Utility;

using TALLENEX.Applications.Cam;
using TALLENEX.Applications.Cam.Controls;
using TALLENEX.Shared.Geometry;

using TALLENEX.Shared.StruCad;
using TALLENEX.Applications.Cam.Properties;

#endregion

namespace TALLENEX.Applications.Cam
{
	[TypeConverter(typeof(TALLENEX.Applications.Cam.Controls.PropertySorter))]
	public class HoleView : ISelectable, IUnitsProvider
	{
        /// <summary>
        /// Hole diameter in the same units as Position; the Diameter setter keeps it at zero or
        /// above and forces zero for pop marks.
        /// </summary>
        double mDiameter = 0;
        #region Properties

        /// <summary>
        /// Each side of the cone widens by (head - diameter) / 2 over the depth; Atan2 gives the
        /// wall's angle from the face plane, 90 minus it is the angle from the axis, and doubling
        /// gives the included angle. Example: depth 5, diameter 10, head 20 gives a half widening
        /// of 5, atan2(5,5) = 45 degrees and a result of 90. Head equal to diameter with depth
        /// above zero gives 0; depth 0 with head above diameter gives 180.
        /// </summary>
        public static double CalculateCountersunkAngleFromDepthAndHeadDiameter(double depth, double diameter, double headDiameter)
        {
            //angle in degrees
            double extendedBaseLength = (headDiameter - diameter) / 2.0;
            double angleRad = Math.Atan2(depth, extendedBaseLength);
            double angleDeg = angleRad * 180.0 / Math.PI;
            double result = (90 - angleDeg) * 2;
            return result;
        }

        /// <summary>
        /// Inverse of the method above: with the wall at (90 - angle/2) from the face, half the
        /// widening is depth / tan of that, doubled for both sides. Example: depth 5, diameter 10,
        /// angle 90 gives a wall angle of 45, tan 1, widening 10 and head diameter 20, which feeds
        /// back to 90 through the other method.
        /// </summary>
        public static double CalculateCountersunkHeadDiameterFromDepthAndAngle(double depth, double diameter, double angle)
        {
            //angle in degrees, 90 is the angle in the corners of the cone (it's a long cone)
            //we need a right angle triangle where the hypotenuse is half the total angle and one of the other angles is another 90 degrees
            double heightAngle = 90 - angle / 2.0;
            double heightAngleRad = heightAngle * Math.PI / 180.0;
            //tan of the angle = heightOfTriangle/halfBase
            double extendedBaseLength = depth / Math.Tan(heightAngleRad) * 2.0;
            // At an angle of 0 the tangent is huge and the head diameter stays close to the hole
            // diameter; the CounterSunkAngle setter keeps angles at or below 170 so the tangent
            // does not reach zero.
            return diameter + extendedBaseLength;
        }

        /// <summary>
        /// Pop marks have their diameter forced to zero, so hit tests use this fixed radius to keep
        /// them clickable.
        /// </summary>
        private const double PopMarkSelectionRadius = 10.0;

        /// <summary>
        /// Fields are written directly first, so the setters that follow can read them. HoleType is
        /// assigned to its field, so the depth and diameter defaults in the HoleType setter do not
        /// apply at construction.
        /// </summary>
        public HoleView(PieceView piece, FaceType faceType, HoleType type, double diameter, Vector2 position, Vector2 slotEndPosition, double depth, double headDiameter, bool countersunkBored)
		{
            mParentPiece = piece;
            mFace = faceType;
			mHoleType = type;
			mPosition = position;
            mDepth = depth;
            mGroup = null;
            // Runs while mHeadDiameter is still zero, so the setter raises the head diameter to
            // the hole diameter until HeadDiameter is set two lines below. Pop marks end up with
            // diameter 0 here because mHoleType is already set.
            Diameter = diameter;
            // Must follow the mPosition assignment because the setter stores length and angle
            // relative to the centre.
            SlotEndPosition = slotEndPosition;
            // HeadDiameter and then CountersunkBored each recompute mCounterSunkAngle; the last
            // call fixes it at 0 for bored holes or derives it from depth, diameter and head
            // diameter otherwise.
            HeadDiameter = headDiameter;
            CountersunkBored = countersunkBored;
		}
		private HoleType mHoleType;
		[LocalizedCategory("HoleBasicPropertiesCaption")]
		[LocalizedDisplayName("HoleTypeCaption")]
		[LocalizedDescription("HoleTypeDescriptionCaption")]
		[TypeConverter(typeof(LocalizedEnumTypeConverter))]
		[BlindHole(true)]
		[CountersunkHole(true)]
		[Slot(true)]
		[StandardHole(true)]
		[ReadOnly(false)]
		public HoleType HoleType
		{
			get
			{
				return mHoleType;
			}
			set
			{
				mHoleType = value;
                // Blind and countersunk holes need a depth strictly inside the plate; any other
                // depth becomes half the plate depth of this face, e.g. plate depth 20 and depth 0
                // give depth 10. This only happens once a parent piece is set, and mDepth is
                // written directly, so the angle is recomputed only if a HeadDiameter branch below
                // runs.
                if (mHoleType == HoleType.BlindHole || mHoleType == HoleType.CounterSunk)
                {
                    if (ParentPiece != null)
                    {
                        double plateDepth = ParentPiece.GetProfileView(Face).PlateDepth;
                        if (mDepth <= 0 || mDepth >= plateDepth)
                        {
                            mDepth = plateDepth * 0.5;
                        }
                    }
                }
                // Pop marks carry no diameter; the hit tests give them PopMarkSelectionRadius
                // instead.
                if (mHoleType == HoleType.PopMark)
                {
                    mDiameter = 0;
                }
                else if (Diameter <= 0)
                {
                    // Any other type without a diameter gets 22, written to the field directly,
                    // and a head diameter for a 90 degree countersink at the current depth, e.g.
                    // depth 10 gives a head diameter of 42.
                    mDiameter = 22.0;
                    HeadDiameter = CalculateCountersunkHeadDiameterFromDepthAndAngle(mDepth, mDiameter, 90.0);
                }
                // A countersink needs a head wider than the hole, so a head no wider is rebuilt
                // for a 90 degree countersink at the current depth.
                if (mHoleType == HoleType.CounterSunk && mHeadDiameter <= mDiameter)
                {
                    HeadDiameter = CalculateCountersunkHeadDiameterFromDepthAndAngle(mDepth, mDiameter, 90.0);
                }
            }
		}

        [Slot(true)]
        [LocalizedCategory("HoleBasicPropertiesCaption")]
        [LocalizedDisplayName("PositionXCaption")]
        [LocalizedDescription("PositionXDescriptionCaption")]
        [PropertyOrder(7)]
        [BlindHole(true)]
        [CountersunkHole(true)]
        [StandardHole(true)]
        [ReadOnly(false)]
        public Length PositionX
        {
        get { return mPosition.X; }
        set { mPosition.X = value; }
        }

        [Slot(true)]
        [LocalizedCategory("HoleBasicPropertiesCaption")]
        [LocalizedDisplayName("PositionYCaption")]
        [LocalizedDescription("PositionYDescriptionCaption")]
        [PropertyOrder(8)]
        [BlindHole(true)]
        [CountersunkHole(true)]
        [StandardHole(true)]
        [ReadOnly(false)]
        public Length PositionY
        {
            get { return mPosition.Y; }
            set { mPosition.Y = value; }
        }

        Vector2 mPosition;
        [Browsable(false)]
        public Vector2 Position
        {
            get { return mPosition; }
            set { mPosition = value; }
        }

        [Slot(true)]
        [LocalizedCategory("HoleTypePropertiesCaption")]
        [LocalizedDisplayName("SlotAngleCaption")]
        [LocalizedDescription("SlotAngleDescriptionCaption")]
        [TypeConverter(typeof(TALLENEX.Shared.Utility.CustomDoubleConverter))]
        [ReadOnly(false)]
        public double OutputSlotAngle
        {
            get
            {
                return DisplayAngle(SlotAngleDegrees);
            }
            set
            {
                SlotAngleDegrees = DisplayAngle(value);
            }
        }

        [Slot(true)]
        [LocalizedCategory("HoleTypePropertiesCaption")]
        [LocalizedDisplayName("SlotLengthCaption")]
        [LocalizedDescription("SlotLengthDescriptionCaption")]
        [ReadOnly(false)]
        public Length SlotLengthMeasurement
        {
            get { return mSlotLength; }
            set { mSlotLength = value; }
        }

        [Browsable(false)]
        public Vector2 SlotEndPosition
        {
            get
            {
                // Polar to Cartesian from the centre, e.g. centre (100,50), length 40 and angle 0
                // give (140,50); angle pi/2 gives (100,90).
                Vector2 result = mPosition;
                result.X += (float)(mSlotLength * Math.Cos(mSlotAngle));
                result.Y += (float)(mSlotLength * Math.Sin(mSlotAngle));
                return result;
            }
            set
            {
                // Reads mPosition, so move the centre before setting the end when changing both.
                // Example: centre (100,50) and end (130,90) give a difference (30,40), length 50
                // and angle atan2(40,30), about 0.927 rad or 53.13 degrees.
                Vector2 difference = value - mPosition;
                if (difference.Length() == 0)
                {
                    // A zero-length slot stores angle 0 as well as length 0.
                    SlotLength = SlotAngleRadians = 0;
                }
                else
                {
                    SlotLength = Math.Sqrt(difference.X * difference.X + difference.Y * difference.Y);
                    SlotAngleRadians = Math.Atan2(difference.Y, difference.X);
                }
            }
        }
        /// <summary>
        /// Distance from the centre to the centre of the slot's far end, in position units; zero
        /// for holes that are not slots.
        /// </summary>
        double mSlotLength;
        [Browsable(false)]
        public double SlotLength
        {
        get { return mSlotLength; }
        set { mSlotLength = value; }
        }
        /// <summary>
        /// Slot direction in radians, measured from +X toward +Y; SlotAngleDegrees and
        /// OutputSlotAngle are views of this same field.
        /// </summary>
        double mSlotAngle;
        [Browsable(false)]
        public double SlotAngleRadians
        {
        get { return mSlotAngle; }
        set { mSlotAngle = value; }
        }
        [Browsable(false)]
        public double SlotAngleDegrees
        {
            get { return mSlotAngle * 180.0 / Math.PI; }
            set { mSlotAngle = value * Math.PI / 180.0; }
        }

        [Slot(true)]
        [LocalizedCategory("HoleBasicPropertiesCaption")]
        [LocalizedDisplayName("DiameterCaption")]
        [LocalizedDescription("DiameterDescriptionCaption")]
        [StandardHole(true)]
        [CountersunkHole(true)]
        [BlindHole(true)]
        [ReadOnly(false)]
        public Length Diameter
        {
            get { return mDiameter; }
            // Negative input becomes 0 and pop marks always get 0. The head diameter is raised to
            // at least the hole diameter by writing the field directly, so HeadDiameter's setter
            // does not run, and then the angle is refreshed. Example: depth 5 and head 20 with
            // diameter 10 give 90 degrees; diameter 25 raises the head to 25 and the angle becomes
            // 0.
            set
            {
                mDiameter = value;
                if (mDiameter < 0)
                {
                    mDiameter = 0;
                }
                if (mHoleType == HoleType.PopMark)
                {
                    mDiameter = 0;
                }
                if (mHeadDiameter < mDiameter)
                {
                    mHeadDiameter = mDiameter;
                }
                if (this.mCountersunkBored)
                {
                    mCounterSunkAngle = 0.0;
                }
                else
                {
                    mCounterSunkAngle = CalculateCountersunkAngleFromDepthAndHeadDiameter(mDepth, mDiameter, mHeadDiameter);
                }
            }
        }
        /// <summary>
        /// Hole depth below the face; this setter does not clamp it, and only the HoleType setter
        /// checks it against the plate depth.
        /// </summary>
        double mDepth;
        [LocalizedCategory("HoleTypePropertiesCaption")]
        [LocalizedDisplayName("DepthCaption")]
        [LocalizedDescription("HoleDepthDescriptionCaption")]
        [BlindHole(true)]
        [CountersunkHole(true)]
        [ReadOnly(false)]
        public Length Depth
        {
            get { return mDepth; }
            // Keeps the head diameter fixed and recomputes the angle, e.g. head 20 and diameter
            // 10: depth 5 gives 90 degrees, depth 10 gives atan2(10,5) of about 63.43 and an angle
            // of about 53.13.
            set
            {
                mDepth = value;
                if (this.mCountersunkBored)
                {
                    mCounterSunkAngle = 0.0;
                }
                else
                {
                    mCounterSunkAngle = CalculateCountersunkAngleFromDepthAndHeadDiameter(mDepth, mDiameter, mHeadDiameter);
                }
            }
        }
        bool mCountersunkBored;
        [LocalizedCategory("HoleTypePropertiesCaption")]
        [LocalizedDisplayName("CountersunkBoredCaption")]
        [LocalizedDescription("CountersunkBoredDescriptionCaption")]
        [TypeConverter(typeof(YesNoLocalizedBooleanTypeConverter))]
        [CountersunkHole(true)]
        public bool CountersunkBored
        {
            get { return mCountersunkBored; }
            // A bored countersink pins the angle at 0 and leaves the head diameter as it is;
            // clearing the flag derives the angle again from the current depth and head diameter.
            set
            {
                mCountersunkBored = value;
                if (this.mCountersunkBored)
                {
                    mCounterSunkAngle = 0.0;
                }
                else
                {
                    mCounterSunkAngle = CalculateCountersunkAngleFromDepthAndHeadDiameter(mDepth, mDiameter, mHeadDiameter);
                }
            }
        }
        double mHeadDiameter;
        [LocalizedCategory("HoleTypePropertiesCaption")]
        [LocalizedDisplayName("HeadDiameterCaption")]
        [LocalizedDescription("HeadDiameterDescriptionCaption")]
        [CountersunkHole(true)]
        public Length HeadDiameter
        {
            get { return mHeadDiameter; }
            // The head is never narrower than the hole, so a head equal to the diameter with depth
            // above zero gives an angle of 0.
            set
            {
                mHeadDiameter = value;
                if (mHeadDiameter < mDiameter)
                {
                    mHeadDiameter = mDiameter;
                }
                if (this.mCountersunkBored)
                {
                    mCounterSunkAngle = 0.0;
                }
                else
                {
                    mCounterSunkAngle = CalculateCountersunkAngleFromDepthAndHeadDiameter(mDepth, mDiameter, mHeadDiameter);
                }
            }
        }
        double mCounterSunkAngle;
        [LocalizedCategory("HoleTypePropertiesCaption")]
        [LocalizedDisplayName("CountersunkAngleCaption")]
        [LocalizedDescription("CountersunkAngleDescriptionCaption")]
        [CountersunkHole(true)]
        [TypeConverter(typeof(TALLENEX.Shared.Utility.CustomDoubleConverter))]
        public double CounterSunkAngle
        {
            get { return mCounterSunkAngle; }
            // For bored holes the input is ignored and 0 is stored. Otherwise the value is clamped
            // to 0..170 by calling this setter again with an in-range value, which ends after one
            // nested call. Then the head diameter is derived from the angle and written to the
            // field, so the head diameter clamp does not run. Example: depth 5, diameter 10 and 60
            // degrees give tan 60 of about 1.732 and a head of about 15.77.
            set
            {
                if (this.mCountersunkBored)
                {
                    mCounterSunkAngle = 0.0;
                }
                else
                {
                    mCounterSunkAngle = value;
                    if (CounterSunkAngle < 0)
                    {
                        CounterSunkAngle = 0;
                    }
                    if (CounterSunkAngle > 170.0)
                    {
                        CounterSunkAngle = 170.0;
                    }
                    mHeadDiameter = CalculateCountersunkHeadDiameterFromDepthAndAngle(mDepth, mDiameter, mCounterSunkAngle);
                }
            }
        }

        [Browsable(false)]
        public Vector2 OutputPosition
        {
            get
            {
                // The centre mirrored for display when the face is flipped; X is never changed.
                return DisplayPosition(mPosition);
            }
        }
        /// <summary>
        /// Needs mParentPiece to be set; on flipped faces the angle is negated to match the Y
        /// mirroring in DisplayPosition.
        /// </summary>
        private double DisplayAngle(double slotAngle)
        {
            bool flipping = mParentPiece.FlipHoleForDisplay(Face);
            double inputAngle = slotAngle;
            if (flipping)
            {
                inputAngle = -inputAngle;
            }
            return inputAngle;
        }
        [Browsable(false)]
        public Vector2 SlotEndOutputPosition
        {
            get
            {
                // The end is computed in face coordinates and then mirrored. This agrees with the
                // displayed centre and the negated displayed angle because H - (y + L sin a) = (H
                // - y) + L sin(-a).
                Vector2 globalPosition = SlotEndPosition;
                return DisplayPosition(globalPosition);
            }
        }
        /// <summary>
        /// On flipped faces, web points are mirrored across the section depth and flange points
        /// across the section width, e.g. web depth 300 and Y 50 give 250. Any other face, or a
        /// face that is not flipped, returns the point unchanged.
        /// </summary>
        private Vector2 DisplayPosition(Vector2 holePosition)
        {
            Vector2 result = holePosition;
            bool flipping = mParentPiece.FlipHoleForDisplay(Face);

			if (flipping)
			{
                if (Face == FaceType.WebRear)
                {
                    Length webHeight = mParentPiece.OriginalPiece.Section.Depth;
					result.Y = webHeight - result.Y;
                }
                else if (Face == FaceType.BotFlange)
				{
					Length flangeWidth = mParentPiece.OriginalPiece.Section.Width;
					result.Y = flangeWidth - result.Y;
				}
                else if (Face == FaceType.WebFront)
                {
                    Length webHeight = mParentPiece.OriginalPiece.Section.Depth;
                    result.Y = webHeight - result.Y;
                }
                else if (Face == FaceType.TopFlange)
                {
                    Length flangeWidth = mParentPiece.OriginalPiece.Section.Width;
                    result.Y = flangeWidth - result.Y;
                }
			}
            return result;
        }

		/// <summary>
		/// Assigned only in the constructor; ParentPiece has no setter. Display, clash and
		/// global-position methods all read it.
		/// </summary>
		PieceView mParentPiece; // Back pointer.
		#endregion

		#region ISelectable Members

		[Browsable(false)]
		public PieceView ParentPiece
		{
			get
			{
				return mParentPiece;
			}
		}

		[Browsable(false)]
		public bool IsMovable
		{
			// Every hole reports itself as movable.
			get { return true; }
		}

		bool mSelected;
		[Browsable(false)]
		public bool Selected
		{
			get { return mSelected; }
			set { mSelected = value; }
		}

		bool mSelectedArray;
		[Browsable(false)]
		public bool SelectedArray
		{
			get { return mSelectedArray; }
			set { mSelectedArray = value; }
		}

		bool mRearSelected;
		[Browsable(false)]
		public bool RearSelected
		{
			get { return mRearSelected; }
			set { mRearSelected = value; }
		}

		bool mWasSelectedDueToGrouping;
		[Browsable(false)]
		public bool WasSelectedDueToGrouping
		{
			get { return mWasSelectedDueToGrouping; }
			set { mWasSelectedDueToGrouping = value; }
		}

		/// <summary>
		/// Selects which profile view supplies plate depth and clash checks and which mirroring
		/// rule applies; changing it does not convert Position.
		/// </summary>
		FaceType mFace;
		[Browsable(false)]
		public FaceType Face
		{
			get { return mFace; }
			set { mFace = value; }
		}
		#endregion

		#region IUnitsProvider Members
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UnitsOfMeasurement Units { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UnitsOfMass UnitsOfMass { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UnitsOfArea UnitsOfArea { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UnitsOfVolume UnitsOfVolume { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UnitsOfNthPower UnitsOfNthPower
		{
            get { return default(UnitsOfNthPower); }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ImperialPrecision { get; set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public InchDisplayStyle InchesDisplayStyle { get; set; }
		#endregion

        /// <summary>
        /// Null from the constructor until a group is assigned.
        /// </summary>
        HoleViewGroup mGroup;
        [Browsable(false)]
        public HoleViewGroup Group
        {
            get
            {
                return mGroup;
            }
            set
            {
                mGroup = value;
            }
        }
        /// <summary>
        /// Gets the hole rectangle in the hole's reference coordinates.
        /// </summary>
        /// <returns></returns>
        public RectangleF GetBoundingRectangle()
        {
            // Starts as a zero-size rectangle at the centre, grows to take in the slot end for
            // either slot type, then inflates. For round holes and rounded slots, inflating by the
            // radius gives the exact axis-aligned box.
            RectangleF result = new RectangleF((PointF)mPosition, new SizeF());
            if (mHoleType == HoleType.Slot || mHoleType == HoleType.SquareSlot)
            {
                result = result.Expand((PointF)SlotEndPosition);
            }
            float radius = (float)mDiameter / 2.0f;
            if (mHoleType == HoleType.SquareSlot)
            {
                double angle = SlotAngleRadians;
                // A square end of half-width r turned by the slot angle reaches r(|cos| + |sin|)
                // along each axis, e.g. radius 5 at 45 degrees gives about 7.07.
                float distance = radius * (float)(Math.Abs(Math.Cos(angle)) + Math.Abs(Math.Sin(angle)));
                result.Inflate(distance, distance);
            }
            else
            {
                result.Inflate(radius, radius);
            }
            return result;
        }

        /// <summary>
        /// Builds the corners in the slot's own frame with the centre at the origin, rotates them
        /// by the slot angle, and takes their minimum and maximum. The rectangle is placed at
        /// Position plus the minimum, and the out value is the offset from the rectangle's corner
        /// to the hole centre. Example: a round hole of diameter 10 at (100,50) gives min (-5,-5),
        /// rectangle (95,45,10,10) and offset (5,5).
        /// </summary>
        public RectangleF GetBoundingRectangleNew(out Vector2 holeBoundsLocationToHoleOrigin)
        {
            //Returns bounds that the Flood Fill algorithm can use
            //Some holes don't have a base location of (0,0) and some have more than 1 diameter's width or height
            RectangleF result = RectangleF.Empty;


                double dia = Diameter * 0.5;
                List<Vector2> bounds = new List<Vector2>();
                Vector2 slotLinePoint1 = Vector2.Zero;
                Vector2 slotLinePoint2 = Vector2.Zero;
                if (HoleType == HoleType.SquareSlot || HoleType == HoleType.Slot)
                {
                    double length = SlotLength;
                    double slotDepth = 0;
                    double endExtension = HoleType == HoleType.SquareSlot ? dia : 0;
                    bounds.Add(new Vector2(length + endExtension, dia));
                    bounds.Add(new Vector2(-endExtension, dia));
                    // slotDepth is 0, so these corners span the slot's length by its full width,
                    // starting at the hole centre; a square slot also reaches a radius past each end.
                    bounds.Add(new Vector2(-endExtension, -(dia + slotDepth)));
                    bounds.Add(new Vector2(length + endExtension, -(dia + slotDepth)));
                    slotLinePoint1 = new Vector2(0, slotDepth * 0.5);
                    slotLinePoint2 = new Vector2(length, slotDepth * 0.5);
                    double angle = SlotAngleRadians;
                    var matrix = Matrix2.Rotation(angle);
                    for (int idx = 0; idx < bounds.Count; ++idx)
                    {
                        bounds[idx] = matrix * bounds[idx];
                    }
                    slotLinePoint1 = matrix * slotLinePoint1;
                    slotLinePoint2 = matrix * slotLinePoint2;
                }
                else
                {
                    // Holes other than slots get a square of side Diameter around the centre.
                    bounds.Add(new Vector2(dia, dia));
                    bounds.Add(new Vector2(-dia, dia));
                    bounds.Add(new Vector2(-dia, -dia));
                    bounds.Add(new Vector2(dia, -dia));
                }
                Vector2 min = bounds[0];
                Vector2 max = bounds[0];
                for (int idx = 1; idx < bounds.Count; ++idx) //using block(1,size-1) in order to compare to values of idx-1 and idx
                {
                    min.X = Math.Min(min.X, bounds[idx].X);
                    max.X = Math.Max(max.X, bounds[idx].X);
                    min.Y = Math.Min(min.Y, bounds[idx].Y);
                    max.Y = Math.Max(max.Y, bounds[idx].Y);
                }
                // Rounded slots also take in a circle of radius dia around each end centre, i.e.
                // the centre and the slot end, since slotDepth is 0. Example: length 40, angle 0,
                // diameter 10 extend X from 0..40 to -5..45, giving width 50, height 10 and offset
                // (5,5).
                if (HoleType == HoleType.Slot)
                {
                    min.X = Math.Min(min.X, slotLinePoint1.X - dia);
                    max.X = Math.Max(max.X, slotLinePoint1.X + dia);
                    min.Y = Math.Min(min.Y, slotLinePoint1.Y - dia);
                    max.Y = Math.Max(max.Y, slotLinePoint1.Y + dia);

                    min.X = Math.Min(min.X, slotLinePoint2.X - dia);
                    max.X = Math.Max(max.X, slotLinePoint2.X + dia);
                    min.Y = Math.Min(min.Y, slotLinePoint2.Y - dia);
                    max.Y = Math.Max(max.Y, slotLinePoint2.Y + dia);
                }
                result.Width = (float)(max.X - min.X);
                result.Height = (float)(max.Y - min.Y);
                result.Location = new PointF((float)(Position.X + min.X), (float)(Position.Y + min.Y));
                // Negated minimum, so adding it to the rectangle's location gives back Position.
                holeBoundsLocationToHoleOrigin = -min;

            
            return result;
        }

        /// <summary>
        /// Same rectangle without the centre offset.
        /// </summary>
        public RectangleF GetBoundingRectangleNew()
        {
            Vector2 doesntMatter;
            return GetBoundingRectangleNew(out doesntMatter);
        }

        /// <summary>
        /// Tests a point against the shape of each type: a fixed-radius circle for pop marks, the
        /// bounding box for square holes, a capsule for rounded slots, a rotated rectangle for
        /// square slots, and a circle of the hole's radius otherwise.
        /// </summary>
        public bool Intersects(PointF location)
        {
            switch (this.mHoleType)
            {
                case HoleType.PopMark:
                    return Functions.PointIntersectsWithCircle((Vector2)location, mPosition, PopMarkSelectionRadius);
                case HoleType.Square:
                    return GetBoundingRectangle().Contains(location);
                case HoleType.Slot:
                    Vector2 start = mPosition;
                    Vector2 end = SlotEndPosition;
                    Vector2 point = (Vector2)location;
                    // slot is defined as the collection of points whose distance from the line segment is less than slotWidth / 2
                    Vector2 direction = end - start;
                    double unscaledDistanceAlongLine = ((point - start) % direction) / direction.LengthSquared();
                    // Clamping to 0..1 measures points beyond either end from that end centre,
                    // which gives the rounded ends. Example: start (0,0), end (40,0), diameter 10
                    // and a point (43,4) past the end clamp to (40,0), and 9 + 16 = 25 is within
                    // 100 / 4, so it is a hit.
                    if (unscaledDistanceAlongLine < 0.0)
                        unscaledDistanceAlongLine = 0.0;
                    if (unscaledDistanceAlongLine > 1.0)
                        unscaledDistanceAlongLine = 1.0;
                    Vector2 closestPointOnLine = start + unscaledDistanceAlongLine * direction;
                    Vector2 difference = point - closestPointOnLine;
                    double distanceSquared = difference.LengthSquared();
                    double diameterSquared = this.mDiameter * this.mDiameter;
                    // avoid square roots by comparing squared distances
                    return distanceSquared <= diameterSquared / 4.0;
                case HoleType.SquareSlot:
                    double radius = mDiameter / 2.0;
                    RectangleF localRectangle = new RectangleF(-(float)radius, -(float)radius, (float)(SlotLength + mDiameter), (float)mDiameter);
                    // Rotating by the negative slot angle brings the point into the slot's own
                    // frame, where the slot runs along +X from -radius to length + radius and
                    // spans -radius to +radius in Y.
                    Matrix2 transform = Matrix2.Rotation(-SlotAngleRadians);
                    Vector2 relativeLocation = (Vector2)location - mPosition;
                    relativeLocation = transform * relativeLocation;
                    return localRectangle.Contains((PointF)relativeLocation);
                default:
                    return Functions.PointIntersectsWithCircle((Vector2)location, mPosition, this.mDiameter / 2.0);
            }
        }

        public bool Intersects(RectangleF rectangle)
        {
            switch (this.mHoleType)
            {
                case HoleType.PopMark:
                    return Functions.RectangleIntersectsWithCircle(rectangle, mPosition, PopMarkSelectionRadius);
                case HoleType.Square:
                    return GetBoundingRectangle().IntersectsWith(rectangle);
                case HoleType.Slot:
                case HoleType.SquareSlot:
                    // Rounded slots are hit if either end circle touches the rectangle; both slot
                    // types then test the straight body.
                    if (mHoleType == HoleType.Slot)
                    {
                        if (Functions.RectangleIntersectsWithCircle(rectangle, mPosition, mDiameter / 2.0))
                        {
                            return true;
                        }
                        if (Functions.RectangleIntersectsWithCircle(rectangle, SlotEndPosition, mDiameter / 2.0))
                        {
                            return true;
                        }
                    }
                    // The body starts at the centre with the slot length and hole diameter. It is
                    // shifted back half a diameter along the rotated Y axis, and for square slots
                    // also along the rotated X axis, with one diameter added to the length to take
                    // in the square ends.
                    RectangleF boundingRectangle = new RectangleF((PointF)mPosition, new SizeF((float)mSlotLength, (float)mDiameter));
                    Matrix2 transform = Matrix2.Rotation(SlotAngleRadians);
                    Vector2 xShape = transform * Vector2.XAxis;
                    Vector2 yShape = transform * Vector2.YAxis;
                    Vector2 position = yShape * (-(mDiameter / 2.0));
                    if (mHoleType == HoleType.SquareSlot)
                    {
                        position += xShape * (-(mDiameter / 2.0));
                        boundingRectangle.Width += (float)mDiameter;
                    }
                    boundingRectangle.X += (float)position.X;
                    boundingRectangle.Y += (float)position.Y;
                    if (Functions.RotatedRectanglesIntersect(rectangle, boundingRectangle, 0, SlotAngleRadians))
                    {
                        return true;
                    }
                    return false;
                default:
                    // Round, blind, countersunk and any other types test as a circle of the hole's
                    // radius.
                    return Functions.RectangleIntersectsWithCircle(rectangle, mPosition, mDiameter / 2.0);
            }
        }

        /// <summary>
        /// Leaves the clash test to the profile view of this hole's face.
        /// </summary>
        public bool IsClashing()
        {
       		ProfileView profileView = mParentPiece.GetProfileView(mFace);
			return profileView.HoleCentreLineIsClashing(this);
        }

        /// <summary>
        /// Compares the axis-aligned box from GetBoundingRectangle, so the hole counts as contained
        /// only when that whole box is inside the rectangle.
        /// </summary>
        public bool ContainedBy(RectangleF rectangle)
        {
            RectangleF holeRectangle = GetBoundingRectangle();
            return rectangle.Contains(holeRectangle);
        }

        /// <summary>
        /// Moves only the centre; a slot end follows because it is stored as length and angle from
        /// the centre.
        /// </summary>
        public void MoveHole(PointF moveVector)
        {
            mPosition.X += moveVector.X;
            mPosition.Y += moveVector.Y;
        }


        /// <summary>
        /// Converts the face-local centre to global coordinates through the parent piece for this
        /// hole's face.
        /// </summary>
        public Vector2 GetGlobalPosition()
        {
            return mParentPiece.ConvertProfilePointToGlobalPoint(mFace, this.Position);
        }

        #region Cloning

        /// <summary>
        /// MemberwiseClone makes a shallow copy, so the clone shares the parent piece and group
        /// references with the original.
        /// </summary>
        public HoleView Clone()
        {
            HoleView clone = (HoleView)MemberwiseClone();
            return clone;
        }

        #endregion
    }
}
