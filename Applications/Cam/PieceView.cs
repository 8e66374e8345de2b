using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using TALLENEX.Applications.Cam.Controls;
using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.DSTV;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Utility;
using TALLENEX.StruCam;
using System.Linq;

namespace TALLENEX.Applications.Cam
{
	/// <summary>
	/// PieceView contains a graphical representation of a StruCam Piece object, plus additional graphical information which is
	/// common to all pieces which are laid out across views in a particular pattern and also shared across import/export factories
	/// within the application.
	/// </summary>
	public partial class PieceView : IUnitsProvider
	{
		private const float DistanceBetweenSections = 50;
		private const double SnapTolerance = 50.0;

		RectangleF mDrawingBounds;
		float mDrawingScale;
		
		List<ProfileView> mProfileViews = new List<ProfileView>();
		float mViewScale = 1;
		PointF mViewOffset = PointF.Empty;
		List<DrawSection> mDrawSections = new List<DrawSection>();
		Piece mOriginalPiece;
		Font mDrawFont;
		DrawSection mActiveDrawSection;
		FontFamily mFontFamily = FontFamily.GenericSansSerif;
		int mImperialPrecision = 16;

		List<Measurement> mMeasurements = new List<Measurement>();
		List<Scribe> mScribes = new List<Scribe>();
		List<Split> mSplits = new List<Split>();
		float mDistanceFromEdgeCoefficient = 1.25f;
		ShapeType mShapeType;

		float mRootRadius;
		double mPieceLength = 0;
		float mDesiredDisplayLength;
		bool mDisableShortenedSections;

		UnitsOfMeasurement mUnits;
		DisplayMode mMode;

		Solid3D mSolid3D;

		List<HoleView> mHoles = new List<HoleView>();
		List<BendView> mBends = new List<BendView>();
		bool mDisplayLimits;
		bool mDisplaySectionLines;
		bool mDisplayAllFaces;
		bool mFirstAngleProjection;
		SnapsManager mSnapsManager;

		double mFaceIndicatorOffset;
		Vector2 mStampPosition;
		string mStampText = string.Empty;
		FaceType mStampFace;
		double mStampTextAngle;

		bool mViewOnlyMode;
		Dictionary<Face, List<PieceViewDebugRenderPrimitive>> mDebugRenderPrimitives;
		RectangleF? mBorderRect = null;

		Cope mCope;
		
		CopeCommentBlock mCopeCommentBlock;
		bool mWriteCopeCommentBlock;



		#region Constructors

		public PieceView(TALLENEX.StruCam.Piece piece, CopeCommentBlock copeCommentBlock, DisplayMode mode, bool viewOnlyMode)
		{
			mMode = mode;
			mViewOnlyMode = viewOnlyMode;

			mSnapsManager = new SnapsManager(this);

			mDisableShortenedSections = false;
			mOriginalPiece = piece;
			mCopeCommentBlock = copeCommentBlock;
			// The comment block is written only when one was supplied and it reports itself as
			// valid.
			mWriteCopeCommentBlock = mCopeCommentBlock != null && mCopeCommentBlock.Valid;

			if (mOriginalPiece.IsAChannel())
			{
				PrepareChannel(mOriginalPiece);
			}
			else if (mOriginalPiece.IsAAngle())
			{
				PrepareAngle(mOriginalPiece);
			}
			else if (mOriginalPiece.Section.Shape.ToUpper() == "UB" && mode == DisplayMode.Dstv)
			{
				// if we are loading a UB and it has mismatched flange top/bottom dimensions, we need to ship it as an asb.
				// UBs with mismatched flanges have no meaning physically, so drawing the UB with different dimensions is otherwise incorrect.
				Profile topFlange = mOriginalPiece.GetProfile(Face.TopFlange);
				Profile botFlange = mOriginalPiece.GetProfile(Face.BotFlange);
				if (topFlange != null && botFlange != null)
				{
					Vector2 topFlangeSize = GetProfileBoundsSize(topFlange);
					Vector2 botFlangeSize = GetProfileBoundsSize(botFlange);

					// if the UB has no meaning, use the values of the top flange for the thickness calculations
					if (Math.Abs(topFlangeSize.Y - botFlangeSize.Y) > 1)
					{
						// Snapshot of the original list, because Parameters is cleared next and
						// the rewrite below reads indexes 0, 2, 3 and 4 from this copy. It assumes
						// at least five parameters; fewer would throw.
						List<double> oldParameters = new List<double>(mOriginalPiece.Section.Parameters);
						mOriginalPiece.Section.Parameters.Clear();
						mOriginalPiece.Section.Parameters.Add(oldParameters[0]); // section designation
						// The top flange bounds height stands in for the overall depth and the
						// bottom flange height for the web depth. Both widths reuse the old top
						// width, and both flange thicknesses reuse the old flange thickness.
						mOriginalPiece.Section.Parameters.Add(topFlangeSize.Y);	// overall depth
						mOriginalPiece.Section.Parameters.Add(botFlangeSize.Y); // web depth
						mOriginalPiece.Section.Parameters.Add(oldParameters[2]);// width of top
						mOriginalPiece.Section.Parameters.Add(oldParameters[2]);// width of bottom
						mOriginalPiece.Section.Parameters.Add(oldParameters[3]);// thickness of web
						mOriginalPiece.Section.Parameters.Add(oldParameters[4]);// thickness of flange top
						mOriginalPiece.Section.Parameters.Add(oldParameters[4]);// thickness of flange bottom
						mOriginalPiece.Section.Shape = "ASB";
					}
				}
			}
			
			PopulateFromPiece();
			
			// if debug render primitives were gathered during construction, take copies of them
			if (ms_ConstructDebugRenderPrimitives != null)
			{
				// 1) create copies
				mDebugRenderPrimitives = new Dictionary<Face, List<PieceViewDebugRenderPrimitive>>();
				foreach (KeyValuePair<Face, List<PieceViewDebugRenderPrimitive>> pair in ms_ConstructDebugRenderPrimitives)
				{
					List<PieceViewDebugRenderPrimitive> prims =
						new List<PieceViewDebugRenderPrimitive>();
					prims.AddRange(pair.Value);
					mDebugRenderPrimitives.Add(pair.Key, prims);
				}
				// 2) clear to prevent contamination
				ms_ConstructDebugRenderPrimitives.Clear();
			}
		}
		#endregion
		#region General Public Properties

		internal RectangleF DrawingBounds
		{
			get { return mDrawingBounds; }
		}

		internal float DrawingScale
		{
			get { return mDrawingScale; }
		}

		public ShapeType ShapeType
		{
			get { return mShapeType; }
		}

		internal List<ProfileView> ProfileViews
		{
			get { return mProfileViews; }
		}

		public DrawSection ActiveDrawSection
		{
			get { return mActiveDrawSection; }
		}

		public Piece OriginalPiece
		{
			get { return mOriginalPiece; }
		}

		public double PieceLength
		{
			get { return mPieceLength; }
		}

		public double RootRadius
		{
			get { return mRootRadius; }
		}

		public float DesiredDisplayLength
		{
			get { return mDesiredDisplayLength; }
		}

		public bool DisableShortenedSections
		{
			get { return mDisableShortenedSections; }
			set { mDisableShortenedSections = value; }
		}

		internal Matrix ViewTransform
		{
			get
			{
				Matrix result = new Matrix();
				result.Scale(mViewScale, mViewScale);
				// Scale is applied before the offset, so the offset is in drawing units. A point
				// is translated first and then scaled.
				result.Translate(-mViewOffset.X, -mViewOffset.Y);
				return result;
			}
		}

		internal float ViewScale
		{
			get { return mViewScale; }
			set { mViewScale = value; }
		}

		internal PointF ViewOffset
		{
			get { return mViewOffset; }
			set { mViewOffset = value; }
		}

		internal double ScaledSnapTolerance
		{
			// The tolerance is kept constant on screen: at ViewScale 2, 50 becomes 25 drawing
			// units.
			get { return SnapTolerance / ViewScale; }
		}

		internal float[] DotPattern
		{
			// The dash lengths are divided by the view scale so patterns keep the same on-screen
			// size at any zoom.
			get { return new float[] { 1 / this.ViewScale, 1 / this.ViewScale }; }
		}

		internal float[] DashPattern
		{
			get { return new float[] { 6 / this.ViewScale, 3 / this.ViewScale }; }
		}

		internal float[] DashDotPattern
		{
			get { return new float[] { 10 / this.ViewScale, 4 / this.ViewScale, 3 / this.ViewScale, 4 / this.ViewScale }; }
		}

		internal float[] ChainPattern
		{
			get { return new float[] { 20 / this.ViewScale, 3 / this.ViewScale, 4 / this.ViewScale, 3 / this.ViewScale }; }
		}

		internal FontFamily FontFamily
		{
			get { return mFontFamily; }
			set
			{
				mFontFamily = value;
				UpdateFont();
			}
		}

		internal Font DrawFont
		{
			get { return mDrawFont; }
		}

		public UnitsOfMeasurement Units
		{
			get { return mUnits; }
			set { mUnits = value; mHoles.ForEach(h => h.Units = value); }
		}

		public int ImperialPrecision
		{
			get { return mImperialPrecision; }
			set { mImperialPrecision = value; }
		}

		public DisplayMode Mode
		{
			get { return mMode; }
			set { mMode = value; }
		}

		public Cope Cope
		{
			get { return mCope; }
		}

		public bool WriteCopeCommentBlock
		{
			get { return mWriteCopeCommentBlock; }
			set { mWriteCopeCommentBlock = value; }
		}

		public bool DisplayLimits
		{
			get { return mDisplayLimits; }
			set { mDisplayLimits = value; }
		}

		public bool DisplaySectionLines
		{
			get { return mDisplaySectionLines; }
			set { mDisplaySectionLines = value; }
		}

		public bool DisplayAllFaces
		{
			get { return mDisplayAllFaces; }
			set { mDisplayAllFaces = value; }
		}

		public bool FirstAngleProjection
		{
			get { return mFirstAngleProjection; }
			set { mFirstAngleProjection = value; }
		}

		public float DistanceFromEdgeCoefficient
		{
			get { return mDistanceFromEdgeCoefficient; }
			set { mDistanceFromEdgeCoefficient = value; }
		}

		public SnapsManager SnapsManager
		{
			get { return mSnapsManager; }
		}

		internal List<Scribe> Scribes
		{
			get { return mScribes; }
		}

		internal List<Split> Splits
		{
			get { return mSplits; }
		}

		public List<HoleView> Holes
		{
			get { return mHoles; }
		}

		public IEnumerable<BendView> Bends
		{
			get { return mBends.AsEnumerable(); }
		}

		internal List<Measurement> Measurements
		{
			get { return mMeasurements; }
		}

		internal double FaceIndicatorOffset
		{
			get { return mFaceIndicatorOffset; }
			set { mFaceIndicatorOffset = value; }
		}

		internal Vector2 StampPosition
		{
			get { return mStampPosition; }
			set { mStampPosition = value; }
		}

		internal string StampText
		{
			get { return mStampText; }
			set { mStampText = value; }
		}

		internal FaceType StampFace
		{
			get { return mStampFace; }
			set { mStampFace = value; }
		}

		internal double StampTextAngle
		{
			get { return mStampTextAngle; }
			set { mStampTextAngle = value; }
		}

		internal bool ViewOnlyMode
		{
			get { return mViewOnlyMode; }
			set { mViewOnlyMode = value; }
		}

		internal RectangleF? BorderRect
		{
			get { return mBorderRect; }
			set { mBorderRect = value; }
		}

		internal Solid3D SolidModel
		{
			get { return mSolid3D; }
		}

		internal List<BrepHole> DrillHoleSolids
		{
			// This throws if it is read before PopulateFromPiece has created the solid.
			get { return mSolid3D.BrepHoles; }
		}

		internal List<BrepPlate> FaceSolids
		{
			get { return mSolid3D.BrepPlates; }
		}

		#endregion

		#region Cope stuff

		/// <summary>
		/// Returns the bands across a face's height where the tool would clash with internal
		/// plates. Shapes and faces not listed in the switch return an empty list.
		/// </summary>
		public static List<InternalPlateDimension> GetToolAndInternalPlateClashDimensionsForDSTVFace(DstvUtility.Shape dstvShape, Face faceInDstv, double faceHeight, double flangeThickness,
			double webThickness, double rootRadius, double toolSafetyMargin, double toolDiameter)
		{
			// The 'internal plate thickess' is the thickness of the flange or web that is likely to be the source of internal plates.
			List<InternalPlateDimension> locationDims = new List<InternalPlateDimension>();

			// Web faces take the flange thickness and flange faces take the web thickness, because
			// the plates that clash with a face stand perpendicular to it.
			double internalPlateThickness = faceInDstv == Face.WebFront || faceInDstv == Face.WebRear 
				? flangeThickness : webThickness;

			var safetyZoneSize = GetInternalPlateSafetyZoneSizeForTool(dstvShape, internalPlateThickness,
				rootRadius, toolSafetyMargin, toolDiameter);

			double safetyZoneTopStart = 0;
			// The bottom zone ends exactly at the face edge. If the zone is larger than
			// faceHeight, the start is negative.
			double safetyZoneBotStart = faceHeight - safetyZoneSize;

			switch (dstvShape)
			{
				case DstvUtility.Shape.RecHollow:
					locationDims.Add(new InternalPlateDimension(safetyZoneTopStart, safetyZoneSize, InternalPlateDimension.LocationOnFace.Top));
					locationDims.Add(new InternalPlateDimension(safetyZoneBotStart, safetyZoneSize, InternalPlateDimension.LocationOnFace.Bot));
					break;
				case DstvUtility.Shape.Angle:
					if (faceInDstv == Face.WebFront || faceInDstv == Face.WebRear)
					{
						locationDims.Add(new InternalPlateDimension(safetyZoneTopStart, safetyZoneSize, InternalPlateDimension.LocationOnFace.Top));
						locationDims.Add(new InternalPlateDimension(safetyZoneBotStart, safetyZoneSize, InternalPlateDimension.LocationOnFace.Bot));
					}
					break;
				case DstvUtility.Shape.I:
					if (faceInDstv == Face.WebFront)
					{
						locationDims.Add(new InternalPlateDimension(safetyZoneTopStart, safetyZoneSize, InternalPlateDimension.LocationOnFace.Top));
						locationDims.Add(new InternalPlateDimension(safetyZoneBotStart, safetyZoneSize, InternalPlateDimension.LocationOnFace.Bot));
					}
					break;
				case DstvUtility.Shape.U:
					if (faceInDstv == Face.BotFlange)
					{
						locationDims.Add(new InternalPlateDimension(safetyZoneTopStart, safetyZoneSize, InternalPlateDimension.LocationOnFace.Top));
					}
					else if (faceInDstv == Face.WebFront)
					{
						locationDims.Add(new InternalPlateDimension(safetyZoneBotStart, safetyZoneSize, InternalPlateDimension.LocationOnFace.Bot));
					}
					break;
				case DstvUtility.Shape.CircHollow:
					if (faceInDstv == Face.WebFront)
					{
						// this uses the width of the flange because DST are made from bent flat plate.
						var flatPlateWidth = ((safetyZoneSize - internalPlateThickness) * 2) + internalPlateThickness;
						var faceCentre = (float)(faceHeight * 0.5);
						var safetyZoneMidStart = faceCentre - (flatPlateWidth * 0.5);
						locationDims.Add(new InternalPlateDimension(safetyZoneMidStart, flatPlateWidth, InternalPlateDimension.LocationOnFace.Mid));
					}
					else if (faceInDstv == Face.TopFlange)
					{
						locationDims.Add(new InternalPlateDimension(safetyZoneTopStart, safetyZoneSize, InternalPlateDimension.LocationOnFace.Top));
					}
					else if (faceInDstv == Face.BotFlange)
					{
						locationDims.Add(new InternalPlateDimension(safetyZoneBotStart, safetyZoneSize, InternalPlateDimension.LocationOnFace.Bot));
					}
					break;
			}
			return locationDims;
		}

		private static double GetInternalPlateSafetyZoneSizeForTool(TALLENEX.DSTV.DstvUtility.Shape dstvShape, double internalPlateThickness, double rootRadius, double toolSafetyMargin, double toolDiameter)
		{
			switch (dstvShape)
			{
				// RHS ignores plate thickness and tool diameter; the zone is only the corner
				// radius plus the margin.
				case TALLENEX.DSTV.DstvUtility.Shape.RecHollow:
					return rootRadius + toolSafetyMargin;
				default:
					// The clearance is whichever is larger, the root radius or the tool radius,
					// plus the plate thickness and the margin. Example: plate 10, root 8, tool 20
					// gives 10 + max(8, 10) + 2 margin = 22.
					var notKeepingOut = Math.Max(rootRadius, toolDiameter * 0.5);
					return internalPlateThickness + notKeepingOut + toolSafetyMargin;
			}
		}

		#endregion

		public void AddDebugRenderPrimitive(Face face, PieceViewDebugRenderPrimitive debugPrim)
		{
		}

		public void Debug_OnToggleButton(CamControl camControl)
		{
		}

		public bool HasBends
		{
			get { return mBends.Count > 0; }
		}

		#region Initialisation from StruCam

		private void PopulateFromPiece()
		{
			mPieceLength = mOriginalPiece.Length;

			// There will be issues trying to display a zero length section anyway so
			// in case we get a zero length value, it is better to use something valid
			if (mPieceLength == 0)
			{
				mPieceLength = 1000;
			}

			// Section information initialisation
			mShapeType = GetShapeTypeFromCode(mOriginalPiece.Section.Shape);
			mRootRadius = (float)mOriginalPiece.Section.RootRadius;

			ConstructProfileViews();
			ConstructBends();

			mSolid3D = new Solid3D();
			mSolid3D.PieceView = this;
			// The solid is built from the profile views, so ConstructProfileViews must run first.
			// It must also be drilled before the layout uses mSolid3D.
			mSolid3D.CreateSolidFromProfileViews(mOriginalPiece, mProfileViews);
			mSolid3D.DrillTheSolid(Holes);
			double totalHeight = mProfileViews.Sum(x => x.ProfileSize.Y);
			// The height passed in is twice the sum of all face heights.
			CalculateShortenedSections((float) totalHeight*2);

			CalculateLayout();

			// Cope detection reads the finished profile views and layout, so it must stay last.
			InitializeCopes(false);
		}

		private void ConstructProfileViews()
		{
			mProfileViews.Clear();

			Section section = mOriginalPiece.Section;

			if ((mShapeType == ShapeType.CircularHollowSection) || (mShapeType == ShapeType.CircularSection))
			{
				double length = mPieceLength;
				float diameter = (float)section.Parameters[0];
				float thickness = (float)section.Parameters[1];

				if (length == 0)
				{
					throw new Exception(CamViewerStrings.ErrorPieceLengthZero);
				}
				if (diameter == 0F)
				{
					throw new Exception(CamViewerStrings.ErrorPieceDiameterZero);
				}
				if ((mShapeType == ShapeType.CircularHollowSection) && (thickness == 0F))
				{
					throw new Exception(CamViewerStrings.ErrorPieceThicknessZero);
				}

				ProfileView theProfileView = new ProfileView(this, FaceType.WebFront);
				theProfileView.ProfileSize = new Vector2(length, diameter);

				List<List<Vector2>> lines = new List<List<Vector2>>();
				List<List<Bevel2D>> lineBevels = new List<List<Bevel2D>>();
				List<Profile.ProfileType> profileTypes = new List<Profile.ProfileType>();
				List<ScribeType> scribeTypes = new List<ScribeType>();

				// A CHS is drawn as a single rectangular WebFront face, length by diameter. Eight
				// empty bevels cover the four corner points.
				lines.Add(new List<Vector2>(){
					new Vector2(0, 0),
					new Vector2(0, diameter),
					new Vector2(length, diameter),
					new Vector2(length, 0)});

				lineBevels.Add(new List<Bevel2D>() {
						new Bevel2D(),
						new Bevel2D(),
						new Bevel2D(),
						new Bevel2D(),
						new Bevel2D(),
						new Bevel2D(),
						new Bevel2D(),
						new Bevel2D()});

				// add dummies for number of profile lines
				profileTypes.Add(Profile.ProfileType.OUTSIDE);

				// add dummies for number of profile lines
				scribeTypes.Add(ScribeType.Scribe);

				// add the face geometry to the profile view
				theProfileView.ConstructFaceGeometry(lines, lineBevels, profileTypes, scribeTypes);
				if (mShapeType == ShapeType.CircularHollowSection)
				{
					theProfileView.AddInternalPlateMarkers(InternalFaceType.WebFront, 0, InternalFaceType.WebRear, thickness);
					// The wall markers sit at 0 to thickness and at diameter - thickness to
					// diameter, which are the two sides of the tube.
					theProfileView.AddInternalPlateMarkers(InternalFaceType.WebRear, diameter - thickness, InternalFaceType.WebFront, diameter);
				}
				theProfileView.InternalPlatesVisible = false;

				// add center line
				theProfileView.CentreLines.Add((float)diameter / 2);

				mProfileViews.Add(theProfileView);
			}
			else
			{
				foreach (Profile profile in mOriginalPiece.Profiles)
				{
					FaceType faceType = ConvertFaceType(profile.Face);

					// some sections/profiles are defined with the webfront profile being marked as "Undefined"
					// only do this translation when it's an angle or flatbar
					if (mShapeType == ShapeType.FlatSection && profile.Face == Face.Unknown)
                    {
                        faceType = FaceType.WebRear;

                        // A flat bar's width is taken from its web thickness. This changes the
                        // Section of the original piece.
                        section.Width = section.WebThickness;
                    }

					Vector2 profileSize = GetDefaultProfileSize(profile);

					ProfileView profileView = GetProfileView(faceType);
					if (profileView != null)
					{
						Vector2 currentSize = profileView.ProfileSize;
						// When several profiles share a face, the view keeps the largest extent in
						// each axis.
						currentSize.X = Math.Max(profileSize.X, currentSize.X);
						currentSize.Y = Math.Max(profileSize.Y, currentSize.Y);
						profileView.ProfileSize = currentSize;
					}
					else
					{
						// we don't want to use the profile length, as its probably incorrect.
						profileSize.X = mPieceLength;
						profileView = new ProfileView(this, faceType);
						profileView.ProfileSize = profileSize;
						mProfileViews.Add(profileView);
					}

					if (profileSize.X == 0)
					{
						throw new Exception(CamViewerStrings.ErrorPieceLengthZero);
					}
					if (profileSize.Y == 0)
					{
						string faceName = "";
						if (faceType == FaceType.WebFront)
							faceName = CamViewerStrings.WebFrontCaption;
						else if (faceType == FaceType.WebRear)
							faceName = CamViewerStrings.WebRearCaption;
						else if (faceType == FaceType.TopFlange)
							faceName = CamViewerStrings.TopFlangeCaption;
						else if (faceType == FaceType.BotFlange)
							faceName = CamViewerStrings.BottomFlangeCaption;

						throw new Exception(CamViewerStrings.ErrorFaceHeightZero + faceName);
					}
					profileView.AddProfile(profile);
				}

				FaceType[] faces =
				{
					FaceType.TopFlange, FaceType.WebFront, FaceType.BotFlange, FaceType.WebRear
				};

				foreach (FaceType face in faces)
				{
					List<List<Vector2>> profileData = new List<List<Vector2>>();
					List<List<Bevel2D>> lineBevels = new List<List<Bevel2D>>();
					List<Profile.ProfileType> profileTypes = new List<Profile.ProfileType>();
					List<ScribeType> lineScribeTypes = new List<ScribeType>();

					ProfileView profileView = GetProfileView(face);

					FaceType sharedFace = FaceType.Unknown;
					ProfileView sharedProfileView = null;
					bool hasSharedFace = IsSharedFace(face);

					// get the profile for a shared face (if one exists)
					if (hasSharedFace)
					{
						sharedFace = FaceTypeFunctions.GetSharedFaceType(face);
						sharedProfileView = GetProfileView(sharedFace);
					}

					int originalNumberOfProfiles = profileView == null ? 0 : profileView.Profiles.Count;
					int numberOfProfilesOnSharedFace = sharedProfileView == null ? 0 : sharedProfileView.Profiles.Count;
					// The shared face is preferred only when it has strictly more profiles. On a
					// tie, the face's own profiles are used.
					bool shouldUseSharedFace = numberOfProfilesOnSharedFace > originalNumberOfProfiles;

					if (profileView != null && !shouldUseSharedFace)
					{
						GatherStruCamProfileData(face, profileView.Profiles, profileView.ProfileSize.Y, out profileData,
							out lineBevels, out profileTypes, out lineScribeTypes);
					}
					else
					{
						// in this case, we appear to have created a profile view whose details must be cloned from another face
						// e.g. a face is defined from point A to B and inside profile on top flange, but opposite face 
						// (bottom flange) had no points defined. In this case, there is no face width, so no profile has been created,
						// but it needs to be.
						if (hasSharedFace && sharedProfileView != null)
						{
							// remove the incorrect profile because if it's too small it's incorrectly positioned,
							// so leaving this profile would lead to the new one having the wrong position
							if (shouldUseSharedFace && mProfileViews.Contains(profileView))
							{
								// The undersized view is removed so the rebuilt view does not keep
								// its wrong position.
								mProfileViews.Remove(profileView);
							}

							// if we've failed to find a profile which does exist, create a profile view for a 'Undefined' face
							profileView = new ProfileView(this, face);
							profileView.ProfileSize = GetProfileSizeForUndefinedFace(face);

							GatherStruCamProfileData(face, sharedProfileView.Profiles,
								sharedProfileView.ProfileSize.Y, out profileData,
								out lineBevels, out profileTypes, out lineScribeTypes);

							// flip bevels
							// it looks wrong, but isn't, as the 2nd profile line is slashed backwards on the shared face
							foreach (List<Bevel2D> b in lineBevels)
							{
								double flangeThick;
								switch (face)
								{
									case FaceType.WebFront:
									case FaceType.WebRear:
										flangeThick = mOriginalPiece.Section.WebThickness;
										break;
									default:
										flangeThick = mOriginalPiece.Section.FlangeThickness;
										break;
								}
								double offset = flangeThick;

								for (int i = 0; i < b.Count; i++)
								{
									b[i].FlipSides(offset);
								}
							}

							mProfileViews.Add(profileView);
						}

						// Reached when neither this face nor its shared face has a view, so the
						// empty profile list gives an empty placeholder face.
						if (profileView == null)
						{
							// if we've failed to find a profile which does exist, create a profile view for a 'Undefined' face
							profileView = new ProfileView(this, face);
							profileView.ProfileSize = GetProfileSizeForUndefinedFace(face);

							GatherStruCamProfileData(face, profileView.Profiles, profileView.ProfileSize.Y, out profileData,
								out lineBevels, out profileTypes, out lineScribeTypes);

							mProfileViews.Add(profileView);
						}
					}

					if (FlipOrigin(face))
                    {
                        profileView.OriginMarker = new PointF(0, (float)profileView.ProfileSize.Y);
                    }

					// add the face geometry to the profile view
					profileView.ConstructFaceGeometry(profileData, lineBevels, profileTypes, lineScribeTypes);
					profileView.ConstructProfileInternalLines(mOriginalPiece.Section, mShapeType, mRootRadius);
				}

				// geometry that is not composed of profiles
				ConstructScribes();
				ConstructSplits();
				ConstructHoles();

				// any profiles marked as 'Interior'? if so, flip the windings so their solid geometry can be merged with 'Exterior' profiles
				foreach (ProfileView pv in mProfileViews)
				{
					foreach (Profile prof in pv.Profiles)
					{
						// Anticlockwise profiles are rewound clockwise so all solids merge with a
						// single winding.
						if (prof.ContourDirection == Profile.WindingOrder.AntiClockwise)
							prof.SetRotation(Profile.WindingOrder.Clockwise);
					}
				}
			}

			// dummy profiles for any faces which had no profiles
			SetDummyProfiles();
		}

		/// <summary>
		/// Run every time profile view geometry is changed, or during initialisation.
		/// </summary>
		/// <param name="isRedetecting"></param>
		private void InitializeCopes(bool isRedetecting)
		{
			// mCope should exist, but do create a new one anyway
			mCope = new Cope(this, true);

			// conver mitres to copes
			// RO(unds) and RU(ndersizes) are a special case, just slopes and nothing more.
			// mitres on these are suppressed if they are small (otherwise the top radius would have a long slope and cost more!), so we don't want to worry about
			// these shapes' mitres.
			string dstvShapeCode;
			DstvUtility.ConvertToDSTVShapeCode(mOriginalPiece.Section.Shape, out dstvShapeCode);
			// Round sections (RO/RU) skip mitre conversion because their mitres are only slopes.
			bool isRoOrRu = (dstvShapeCode == "RO" || dstvShapeCode == "RU");
			
			// ConvertHeaderMitresToCopes() MUST be called before detecting any copies!
			// Header mitres will clash with copes instead of removing them.

			if (!isRoOrRu && !isRedetecting)
			{
				ConvertHeaderMitresToCopes();
			}
		
			// if this is a re-detection, attempt to draw the existing values first before removing items marked as AutoDetected.
			// this way, the user will see the original values until completed redrawing;
			if (isRedetecting || mCope.GetSideParameters(CopeSide.Left).NumCopeParameters == 0)
			{
				AutoDetectCopeFromContours(CopeSide.Left);
			}

			if (isRedetecting || mCope.GetSideParameters(CopeSide.Right).NumCopeParameters == 0)
			{
				AutoDetectCopeFromContours(CopeSide.Right);
			}

			if (isRedetecting || mCope.GetSideParameters(CopeSide.Top).NumCopeParameters == 0)
			{
				AutoDetectCopeFromContours(CopeSide.Top);
			}

			if (isRedetecting || mCope.GetSideParameters(CopeSide.Bot).NumCopeParameters == 0)
			{
				AutoDetectCopeFromContours(CopeSide.Bot);
			}

			RefreshCopes(null);

			// optimise the translation code for piece files exported from earlier versions of CamApp
			// this ensures that the values stay the same as much as possible when reading them in for the first time.
			if (!isRedetecting)
			{
				AttemptToMatchCopeCommentBlock();
			}
		}

		#endregion
	}
}
