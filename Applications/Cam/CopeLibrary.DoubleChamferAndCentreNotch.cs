/*
 * Defines, within the cope library, a bevelled double chamfer across a flange, square notches
 * centred in a flange or web (full and partial depth), and ID strings for chamfered notches. Each
 * Build method turns shared edge sequences into per-face profile patterns. It then creates a
 * CopePattern in the shared mBuildCopePattern field, attaches profiles and named edge components,
 * maps user variables with defaults onto those components, registers delegates and calls
 * AddPattern. While a cope is edited, the bounds delegates limit each variable from the piece and
 * profile sizes, the set delegates write variable values into edge components, and the get
 * delegates read them back. Component fields must be built before the library methods that read
 * them.
 */
using System;

namespace TALLENEX.Applications.Cam
{
	#region CopeLibrary
	public partial class CopeLibrary
	{
		#region Chamfer Bevelled Plates
		/// <summary>
		/// Builds two three-edge sequences (skew left, vertical down, skew right): one for the
		/// flanges and web faces, one for faces with an internal plate. Each sequence becomes a
		/// cut-through profile on all four faces. The lists are new on every call, so replacing a
		/// slot with CloneAndSetOptional's result changes only that list, not the shared edge
		/// fields or the other list.
		/// </summary>
		void BuildBevelledDoubleChamferComponents()
		{
			// Skew line left
			mBevelledDoubleChamferdgePattern = new System.Collections.Generic.List<EdgePattern>
			{
				mEdgeLineSkewLeft,
				mEdgeLineVerticalDown,
				mEdgeLineSkewRight,
			};
			// In the outer sequence only index 1, the vertical middle line, is made optional; both
			// skew ends stay required.
			mBevelledDoubleChamferdgePattern[1] = mBevelledDoubleChamferdgePattern[1].CloneAndSetOptional();
			
			// Skew line internal left
			mBevelledDoubleChamferInternalFaceEdgePattern = new System.Collections.Generic.List<EdgePattern>
			{
				mEdgeLineSkewLeft,
				mEdgeLineVerticalDown,
				mEdgeLineSkewRight,
			};
			// The internal plate sequence is the reverse: the skew ends at indices 0 and 2 are
			// made optional and the vertical middle at index 1 stays required.
			mBevelledDoubleChamferInternalFaceEdgePattern[0] = mBevelledDoubleChamferInternalFaceEdgePattern[0].CloneAndSetOptional();
			mBevelledDoubleChamferInternalFaceEdgePattern[2] = mBevelledDoubleChamferInternalFaceEdgePattern[2].CloneAndSetOptional();

			// The third argument is true for every field named CutThrough in this file and false
			// for the others.
			mBevelledDoubleChamferTFProfileCutThrough = new ProfilePattern(FaceType.TopFlange, CopeSpan.Full, true, mBevelledDoubleChamferdgePattern);
			mBevelledDoubleChamferBFProfileCutThrough = new ProfilePattern(FaceType.BotFlange, CopeSpan.Full, true, mBevelledDoubleChamferdgePattern);
			mBevelledDoubleChamferWFProfileCutThrough = new ProfilePattern(FaceType.WebFront, CopeSpan.Full, true, mBevelledDoubleChamferdgePattern);
			mBevelledDoubleChamferWRProfileCutThrough = new ProfilePattern(FaceType.WebRear, CopeSpan.Full, true, mBevelledDoubleChamferdgePattern);

			// Same four faces as above, but driven by the internal plate sequence in which the
			// skew ends are optional.
			mBevelledDoubleChamferInternalPlateTFProfileCutThrough = new ProfilePattern(FaceType.TopFlange, CopeSpan.Full, true, mBevelledDoubleChamferInternalFaceEdgePattern);
			mBevelledDoubleChamferInternalPlateBFProfileCutThrough = new ProfilePattern(FaceType.BotFlange, CopeSpan.Full, true, mBevelledDoubleChamferInternalFaceEdgePattern);
			mBevelledDoubleChamferInternalPlateWFProfileCutThrough = new ProfilePattern(FaceType.WebFront, CopeSpan.Full, true, mBevelledDoubleChamferInternalFaceEdgePattern);
			mBevelledDoubleChamferInternalPlateWRProfileCutThrough = new ProfilePattern(FaceType.WebRear, CopeSpan.Full, true, mBevelledDoubleChamferInternalFaceEdgePattern);

		}
		/// <summary>
		/// Order matters: Build_BevelledDoubleChamfer_I adds the profile fields set by
		/// BuildBevelledDoubleChamferComponents. Calling it first would add whatever those fields
		/// held before.
		/// </summary>
		void BuildBevelledDoubleChamferLibrary()
		{
			BuildBevelledDoubleChamferComponents();

			Build_BevelledDoubleChamfer_I();
		}
		/// <summary>
		/// Maps four span variables (top width and height, bottom width and height), each
		/// defaulting to mDefaultNotchSize, onto the bull-nose components, and registers the bounds
		/// and get/set delegates below. It then adds bevel components for three bottom-flange edges
		/// and ties one angle variable and one depth variable to all three. It relies on
		/// Build_BevelledDoubleChamfer_I having created mBuildCopePattern and added its edge
		/// components.
		/// </summary>
		void AddBevelledDoubleChamfer()
		{
			// Double chamfer with bevel -------------------------------------------------------------
			var matchNamesTopWidth = new string[] { BullNoseComponentTopWidth };
			var matchNamesTopHeight = new string[] { BullNoseComponentTopHeight };
			var matchNamesBotWidth = new string[] { BullNoseComponentBotWidth };
			var matchNamesBotHeight = new string[] { BullNoseComponentBotHeight };

			var defaultTopWidth = mDefaultNotchSize;
			var defaultTopHeight = mDefaultNotchSize;
			var defaultBotWidth = mDefaultNotchSize;
			var defaultBotHeight = mDefaultNotchSize;


			// Each array lists the component names a variable drives. Here each span variable
			// drives exactly one component.
			mBuildCopePattern.MapVariable(SpanVariableNames[0], defaultTopWidth, matchNamesTopWidth, 0);
			mBuildCopePattern.MapVariable(SpanVariableNames[1], defaultTopHeight, matchNamesTopHeight, 0);
			mBuildCopePattern.MapVariable(SpanVariableNames[2], defaultBotWidth, matchNamesBotWidth, 0);
			mBuildCopePattern.MapVariable(SpanVariableNames[3], defaultBotHeight, matchNamesBotHeight, 0);
			mBuildCopePattern.AddDelegateVariableBounds(DelegateBounds_BullNose);
			mBuildCopePattern.AddDelegateGetAndSet(DelegateGet_BullNose, DelegateSet_BullNose);
			// Bevel -------------------------------------------------------------
			var defaultTraditionalAlpha = 45.0;
			var defaultBevelBeta = 0.3;
			// Edge indices 0, 1 and 2 here line up with the 00, 01 and 02 names in the bevel
			// mappings below.
			AddBevelEdgeComponents(mBuildCopePattern, FaceType.BotFlange, 0, 0);
			AddBevelEdgeComponents(mBuildCopePattern, FaceType.BotFlange, 0, 1);
			AddBevelEdgeComponents(mBuildCopePattern, FaceType.BotFlange, 0, 2);
			// Set what variables match to each components ------------------
			mBuildCopePattern.MapVariable(AngleVariableNames[0], defaultTraditionalAlpha, new string[] { "bevel00AngleA", "bevel01AngleA", "bevel02AngleA" }, 0);
			mBuildCopePattern.MapVariable(SpanVariableNames[4], defaultBevelBeta, new string[] { "bevel00DepthA", "bevel01DepthA", "bevel02DepthA" }, 0);

			// Registers the assembled pattern with the library.
			AddPattern(mBuildCopePattern);
		}

		void Build_BevelledDoubleChamfer_I()
		{
			mBuildCopePattern = new CopePattern(IDBevelledDoubleChamferBotFlangeTop_Full_I, CutTypeFlags.DoubleChamferWithBevel, mProfilesI, mSidesLeftRight, mCopingAxisFlanges);

			mBuildCopePattern.AddProfilePattern(mBevelledDoubleChamferInternalPlateWFProfileCutThrough);
			mBuildCopePattern.AddProfilePattern(mBevelledDoubleChamferInternalPlateWRProfileCutThrough);

			mBuildCopePattern.AddProfilePattern(mBevelledDoubleChamferBFProfileCutThrough);
			mBuildCopePattern.AddProfilePattern(mBevelledDoubleChamferTFProfileCutThrough);

			// Each expression binds a component name to a coordinate of an edge on a face: bf is
			// the bottom flange, and the digit is the edge index in the three-edge sequence. The
			// leading minus on -bf0.x negates the x of the left skew edge; bf2.x, the right skew
			// edge, is used as it is.
			mBuildCopePattern.AddEdgeComponents(BullNoseComponentTopWidth + "=-bf0.x");
			mBuildCopePattern.AddEdgeComponents(BullNoseComponentTopHeight + "=bf0.y");
			// No variable is mapped to the mid height. DelegateSet_BullNose derives it as the
			// profile height left over after the top and bottom heights.
			mBuildCopePattern.AddEdgeComponents(BullNoseComponentMidHeight + "=bf1.y");  // this is height of inner section of Bf
			mBuildCopePattern.AddEdgeComponents(BullNoseComponentBotWidth + "=bf2.x");
			mBuildCopePattern.AddEdgeComponents(BullNoseComponentBotHeight + "=bf2.y");

			// Angle and depth components for each of the three bottom-flange edges, one per edge
			// index.
			mBuildCopePattern.AddEdgeComponents(BullNoseComponentBevelAngle1 + "=bf0.bevelAngleA");
			mBuildCopePattern.AddEdgeComponents(BullNoseComponentBevelAngle2 + "=bf1.bevelAngleA");
			mBuildCopePattern.AddEdgeComponents(BullNoseComponentBevelAngle3 + "=bf2.bevelAngleA");
			mBuildCopePattern.AddEdgeComponents(BullNoseComponentBevelDepth1 + "=bf0.bevelDepthA");
			mBuildCopePattern.AddEdgeComponents(BullNoseComponentBevelDepth2 + "=bf1.bevelDepthA");
			mBuildCopePattern.AddEdgeComponents(BullNoseComponentBevelDepth3 + "=bf2.bevelDepthA");

			// Inner plate components mirror the flange ones on web-front edges wf0 to wf2. These
			// five names are passed to DelegateSet_Bevel.
			mBuildCopePattern.AddEdgeComponents(BullNoseComponentInnerPlateTopWidth + "=-wf0.x");
			mBuildCopePattern.AddEdgeComponents(BullNoseComponentInnerPlateTopHeight + "=wf0.y");
			mBuildCopePattern.AddEdgeComponents(BullNoseComponentInnerPlateMidHeight + "=wf1.y");
			mBuildCopePattern.AddEdgeComponents(BullNoseComponentInnerPlateBotWidth + "=wf2.x");
			mBuildCopePattern.AddEdgeComponents(BullNoseComponentInnerPlateBotHeight + "=wf2.y");

			// Runs last because it maps variables onto the components added above.
			AddBevelledDoubleChamfer();
		}

		/// <summary>
		/// Sets bounds for the four span variables and returns true for them. Widths are capped by
		/// the piece length and by limits.X from the cope's other sides. Each height is capped by
		/// the profile height minus the other height: with height 300 and bottom height 100, top
		/// height max is 200, so the two never overlap. min is left as passed in. Any other
		/// variable goes to the bevel bounds helper, and used stays false.
		/// </summary>
		bool DelegateBounds_BullNose(CopeVariable var, ref double min, ref double max)
		{
			var used = false;
			CopeVariable midHeight, botHeight;
			PieceView pieceView = var.Cope.PieceView;
			// midHeight is filled from SpanVariableNames[1], the variable mapped to the top height
			// components.
			var.GetCoVariable(SpanVariableNames[1], out midHeight);
			var.GetCoVariable(SpanVariableNames[3], out botHeight);

			// The profile height is the Y size of the profile view for this variable's coping
			// face.
			var copingFace = var.GetCopingFace();
			var profileView = pieceView.GetProfileView(copingFace);
			var copingAxisHeight = profileView.ProfileSize.Y;

			var limits = GetLimitsDefinedByOtherCopeSidesForVariableBounds(var, false);
			if (var.NameIs(SpanVariableNames[0]) || var.NameIs(SpanVariableNames[2]))
			{
				used = true;

				max = Math.Min(pieceView.PieceLength, limits.X);
			}
			else if (var.NameIs(SpanVariableNames[1]))
			{
				used = true;
				max = copingAxisHeight - botHeight.Value;
			}
			else if (var.NameIs(SpanVariableNames[3]))
			{
				used = true;
				max = copingAxisHeight - midHeight.Value;
			}
			else  // bevel variables
			{
				Delegate_BevelVariableBounds(var, ref min, ref max, AngleVariableNames[0], SpanVariableNames[4], null, null);
			}

			return used;
		}
		/// <summary>
		/// Writes the four span variables straight into their components, then derives the mid
		/// height as the coping axis height minus top and bottom heights. For example, 300 − (100 +
		/// 50) = 150. Finally it hands the bevel variables and the inner plate component names to
		/// DelegateSet_Bevel.
		/// </summary>
		public void DelegateSet_BullNose(CopeVariable var)
		{
			CopeVariable topWidth;
			CopeVariable topHeight;
			CopeVariable botWidth;
			CopeVariable botHeight;

			var.GetCoVariable(SpanVariableNames[0], out topWidth);
			var.GetCoVariable(SpanVariableNames[1], out topHeight);
			var.GetCoVariable(SpanVariableNames[2], out botWidth);
			var.GetCoVariable(SpanVariableNames[3], out botHeight);

			var.EdgeComponents[BullNoseComponentTopWidth].SetComponentValue(topWidth.Value);
			var.EdgeComponents[BullNoseComponentTopHeight].SetComponentValue(topHeight.Value);
			var.EdgeComponents[BullNoseComponentBotWidth].SetComponentValue(botWidth.Value);
			var.EdgeComponents[BullNoseComponentBotHeight].SetComponentValue(botHeight.Value);

			var copingFace = var.GetCopingFace();
			var profileView = var.Cope.PieceView.GetProfileView(copingFace);
			var copingAxisHeight = profileView.ProfileSize.Y;

			// Stays non-negative while both heights are inside the limits set by
			// DelegateBounds_BullNose.
			var.EdgeComponents[BullNoseComponentMidHeight].SetComponentValue(copingAxisHeight - (topHeight.Value + botHeight.Value));

			DelegateSet_Bevel(var, 0, AngleVariableNames[0], SpanVariableNames[4], BullNoseComponentInnerPlateTopHeight, BullNoseComponentInnerPlateMidHeight, BullNoseComponentInnerPlateBotHeight, BullNoseComponentInnerPlateTopWidth, BullNoseComponentInnerPlateBotWidth);
		}
		/// <summary>
		/// Reads the component for whichever of the four span variables var is and stores it
		/// unchanged; widths and heights have no offsets here. DelegateGet_Bevel is called after
		/// the branch for every variable.
		/// </summary>
		public void DelegateGet_BullNose(CopeVariable var)
		{
			if (var.NameIs(SpanVariableNames[0]))
			{
				double topWidth;
				var.EdgeComponents[BullNoseComponentTopWidth].GetComponentValue(out topWidth);
				var.SetValue(topWidth);
			}
			else if (var.NameIs(SpanVariableNames[1]))
			{
				double topHeight;
				var.EdgeComponents[BullNoseComponentTopHeight].GetComponentValue(out topHeight);
				var.SetValue(topHeight);
			}
			else if (var.NameIs(SpanVariableNames[2]))
			{
				double botWidth;
				var.EdgeComponents[BullNoseComponentBotWidth].GetComponentValue(out botWidth);
				var.SetValue(botWidth);
			}
			else if (var.NameIs(SpanVariableNames[3]))
			{
				double botHeight;
				var.EdgeComponents[BullNoseComponentBotHeight].GetComponentValue(out botHeight);
				var.SetValue(botHeight);
			}
			DelegateGet_Bevel(var, 0, 0, AngleVariableNames[0], SpanVariableNames[4]);
		}
		#endregion
		
		#region Chamfer Square Centre
		/// <summary>
		/// ID strings passed to CopePattern as pattern identifiers. The component names that follow
		/// are the keys the centre notch delegates look up in var.EdgeComponents.
		/// </summary>
		public static string IDNotchCentre_BF_Full_I { get { return "NotchSquareCentreBotFlange_Full_I"; } }
		public static string IDNotchCentre_WF_Full_I { get { return "NotchSquareCentreWebFront_Full_I"; } }
		public static string IDNotchCentre_BF_Full_M { get { return "NotchSquareCentreBotFlange_Full_M"; } }
		public static string IDNotchCentre_WF_Full_M { get { return "NotchSquareCentreWebFront_Full_M"; } }
		public static string IDNotchCentre_BF_Partial_I { get { return "NotchSquareCentreBotFlange_Partial_I"; } }
		public static string IDNotchCentre_TF_Partial_I { get { return "NotchSquareCentreTopFlange_Partial_I"; } }
		/// <summary>
		/// Width0 and Width1 both hold width minus radius. Height0 is the straight centre section
		/// of the notch; Height1 and Height2 are the equal outer sections on either side of it.
		/// </summary>
		public static string CentreNotchComponentWidth0 { get { return "notchWidth0"; } }
		public static string CentreNotchComponentWidth1 { get { return "notchWidth1"; } }
		public static string CentreNotchComponentHeight0 { get { return "notchHeight0"; } }
		public static string CentreNotchComponentHeight1 { get { return "notchHeight1"; } }
		public static string CentreNotchComponentHeight2 { get { return "notchHeight2"; } }
		public static string CentreNotchComponentRadius0 { get { return "notchRadius0"; } }
		public static string CentreNotchComponentRadius1 { get { return "notchRadius1"; } }

		/// <summary>
		/// Each face's component set takes its coordinates from the seven-edge sequence below.
		/// Widths come from edge 1 (horizontal right) x and negated edge 5 (horizontal left) x.
		/// Heights come from edge 3 (centre vertical) and edges 0 and 6 (outer verticals) y. Radii
		/// come from the arcs at edges 2 and 4.
		/// </summary>
		void BuildNotchSquareCentreComponents()
		{
			mNotchSquareCentreBFComponents = new NotchSquareCentreComponents("bf1.x", "-bf5.x", "bf3.y", "bf0.y", "bf6.y", "bf2.radius", "bf4.radius");
			mNotchSquareCentreTFComponents = new NotchSquareCentreComponents("tf1.x", "-tf5.x", "tf3.y", "tf0.y", "tf6.y", "tf2.radius", "tf4.radius");
			mNotchSquareCentreWFComponents = new NotchSquareCentreComponents("wf1.x", "-wf5.x", "wf3.y", "wf0.y", "wf6.y", "wf2.radius", "wf4.radius");
			mNotchSquareCentreWRComponents = new NotchSquareCentreComponents("wr1.x", "-wr5.x", "wr3.y", "wr0.y", "wr6.y", "wr2.radius", "wr4.radius");

			mNotchSquareCentrePattern = new System.Collections.Generic.List<EdgePattern>
			{
				mEdgeLineVerticalDown,
				mEdgeLineHorizRight,
				mArcEdgeTRQuadrantCW,
				mEdgeLineVerticalDown,
				mArcEdgeBRQuadrantCW,
				mEdgeLineHorizLeft,
				mEdgeLineVerticalDown,
			};
			// Only the two quadrant arcs, indices 2 and 4, are replaced with optional edges; every
			// straight edge stays required.
			mNotchSquareCentrePattern[2] = mNotchSquareCentrePattern[2].CloneAndSetOptional();
			mNotchSquareCentrePattern[4] = mNotchSquareCentrePattern[4].CloneAndSetOptional();

			// The one edge sequence is used on all four faces, each in a partial (false) form and
			// a cut-through (true) form.
			mNotchSquareCentreBFProfile = new ProfilePattern(FaceType.BotFlange, CopeSpan.Full, false, mNotchSquareCentrePattern);
			mNotchSquareCentreTFProfile = new ProfilePattern(FaceType.TopFlange, CopeSpan.Full, false, mNotchSquareCentrePattern);
			mNotchSquareCentreBFProfileCutThrough = new ProfilePattern(FaceType.BotFlange, CopeSpan.Full, true, mNotchSquareCentrePattern);
			mNotchSquareCentreTFProfileCutThrough = new ProfilePattern(FaceType.TopFlange, CopeSpan.Full, true, mNotchSquareCentrePattern);
			mNotchSquareCentreWFProfile = new ProfilePattern(FaceType.WebFront, CopeSpan.Full, false, mNotchSquareCentrePattern);
			mNotchSquareCentreWRProfile = new ProfilePattern(FaceType.WebRear, CopeSpan.Full, false, mNotchSquareCentrePattern);
			mNotchSquareCentreWFProfileCutThrough = new ProfilePattern(FaceType.WebFront, CopeSpan.Full, true, mNotchSquareCentrePattern);
			mNotchSquareCentreWRProfileCutThrough = new ProfilePattern(FaceType.WebRear, CopeSpan.Full, true, mNotchSquareCentrePattern);

		}
		void BuildNotchSquareCentreLibrary()
		{
			Build_SquareCentreNotch();
		}
		/// <summary>
		/// Builds six patterns in turn. Each reassigns mBuildCopePattern, adds its profiles, then
		/// calls AddCentreNotch or AddPatrialDepthCentreNotch to map its variables and register it.
		/// </summary>
		void Build_SquareCentreNotch()
		{
			// Full depth 
			mBuildCopePattern = new CopePattern(IDNotchCentre_BF_Full_I, CutTypeFlags.CentreNotchSquareFullDepth, mProfilesI, mSidesLeftRight, mCopingAxisFlanges);
			mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebFront, CopeSpan.Full, true, mEdgeLineVerticalDown));
			mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebRear, CopeSpan.Full, true, mEdgeLineVerticalDown));
			mBuildCopePattern.AddProfilePattern(mNotchSquareCentreTFProfileCutThrough);
			mBuildCopePattern.AddProfilePattern(mNotchSquareCentreBFProfileCutThrough);
			AddCentreNotch(mNotchSquareCentreBFComponents);


			// Partial depth square notch in the centre of a flange ============================================
			mBuildCopePattern = new CopePattern(IDNotchCentre_BF_Partial_I, CutTypeFlags.CentreNotchSquarePartialDepth, mProfilesI, mSidesLeftRight, FaceType.BotFlange);
			mBuildCopePattern.AddProfilePattern(mNotchSquareCentreBFProfile);
			mBuildCopePattern.AddProfilePattern(mNotchSquareWFBotProfileCutThrough);
			mBuildCopePattern.AddProfilePattern(mNotchSquareWRTopProfileCutThrough);
			AddPatrialDepthCentreNotch(mNotchSquareCentreBFComponents, mDepthAxisNotchSquareWFBotComponents);

			// Partial depth square notch in the centre of a flange ============================================
			mBuildCopePattern = new CopePattern(IDNotchCentre_TF_Partial_I, CutTypeFlags.CentreNotchSquarePartialDepth, mProfilesI, mSidesLeftRight, FaceType.TopFlange);
			mBuildCopePattern.AddProfilePattern(mNotchSquareCentreTFProfile);
			mBuildCopePattern.AddProfilePattern(mNotchSquareWFTopProfileCutThrough);
			mBuildCopePattern.AddProfilePattern(mNotchSquareWRBotProfileCutThrough);
			AddPatrialDepthCentreNotch(mNotchSquareCentreTFComponents, mDepthAxisNotchSquareWFTopComponents);

			// Centre notch in a web  
			mBuildCopePattern = new CopePattern(IDNotchCentre_WF_Full_I, CutTypeFlags.CentreNotchSquare, mProfilesI, mSidesLeftRight, mCopingAxisWeb);
			mBuildCopePattern.AddProfilePattern(mNotchSquareCentreWFProfileCutThrough);
			mBuildCopePattern.AddProfilePattern(mNotchSquareCentreWRProfileCutThrough);
			AddCentreNotch(mNotchSquareCentreWFComponents);
			// Full depth on end
			mBuildCopePattern = new CopePattern(IDNotchCentre_BF_Full_M, CutTypeFlags.CentreNotchSquareFullDepth, mProfilesM, mSidesLeftRight, mCopingAxisFlanges);
			mBuildCopePattern.AddProfilePattern(mNotchSquareCentreTFProfileCutThrough);
			mBuildCopePattern.AddProfilePattern(mNotchSquareCentreBFProfileCutThrough);
			AddCentreNotch(mNotchSquareCentreBFComponents);
			// Edge
			mBuildCopePattern = new CopePattern(IDNotchCentre_WF_Full_M, CutTypeFlags.CentreNotchSquareFullDepth, mProfilesM, mSidesLeftRight, mCopingAxisWeb);
			mBuildCopePattern.AddProfilePattern(mNotchSquareCentreWFProfileCutThrough);
			mBuildCopePattern.AddProfilePattern(mNotchSquareCentreWRProfileCutThrough);
			AddCentreNotch(mNotchSquareCentreWFComponents);
		}

		/// <summary>
		/// Adds width, height and radius components plus diagram expressions for the coping axis.
		/// The width variable drives both width components, the height variable drives only
		/// Height0, and the radius variable drives both radii. Height1 and Height2 are not mapped;
		/// DelegateSet_CentreNotch_IM derives them. It then registers the Y-axis symmetry match and
		/// the centre notch get, set and bounds delegates, and adds the pattern.
		/// </summary>
		void AddCentreNotch(NotchSquareCentreComponents copingAxisComponents)
		{
			// Centered Notch
			string[] matchNamesNotchRadius0 = new string[] { CentreNotchComponentRadius0, CentreNotchComponentRadius1 };
			string[] matchNamesNotchWidth0 = new string[] { CentreNotchComponentWidth0, CentreNotchComponentWidth1 };
			string[] matchNamesNotchHeight0 = new string[] { CentreNotchComponentHeight0 };

			// Expression names are the base diagram names with "0", "1" and "2" appended, passed
			// with the width and height mappings.
			var componentWidthExpression = new string[]{NotchComponent_DiagramWidthExpression + "0", NotchComponent_DiagramWidthExpression + "1", NotchComponent_DiagramWidthExpression + "2"};
			var componentHeigtExpression = new string[]{NotchComponent_DiagramHeightExpression + "0", NotchComponent_DiagramHeightExpression + "1", NotchComponent_DiagramHeightExpression + "2"};
			
			mBuildCopePattern.AddEdgeComponents(copingAxisComponents.Width);
			mBuildCopePattern.AddEdgeComponents(copingAxisComponents.Height);
			mBuildCopePattern.AddEdgeComponents(copingAxisComponents.Radius);
			mBuildCopePattern.AddEdgeComponents(copingAxisComponents.diagramWidthExpressions);
			mBuildCopePattern.AddEdgeComponents(copingAxisComponents.diagramHeightExpressions);
			mBuildCopePattern.MapVariable(SpanVariableNames[0], mDefaultNotchSize, matchNamesNotchWidth0, componentWidthExpression, 0);
			mBuildCopePattern.MapVariable(SpanVariableNames[1], mDefaultNotchSize, matchNamesNotchHeight0, componentHeigtExpression, 0);
			mBuildCopePattern.MapVariable(RadiusVariableNames[0], mDefaultNotchRadius, matchNamesNotchRadius0, 0);
			mBuildCopePattern.AddDelegateMatch(DelegateMatch_MustBeSymetricalInYaxis);
			mBuildCopePattern.AddDelegateGetAndSet(DelegateGet_CentreNotch, DelegateSet_CentreNotch_IM);
			mBuildCopePattern.AddDelegateVariableBounds(DelegateBounds_CentreNotch);
			AddPattern(mBuildCopePattern);
		}
		/// <summary>
		/// Same as AddCentreNotch, plus the depth-axis notch components. SpanVariableNames[2]
		/// drives the depth height and depth radius components, and RadiusVariableNames[1] drives
		/// the depth radius. These extra variables are handled by the square depth notch helpers
		/// inside the centre notch delegates.
		/// </summary>
		void AddPatrialDepthCentreNotch(NotchSquareCentreComponents copingAxisComponents, NotchSquareComponents depthAxisComponents)
		{
			// Centered Notch
			string[] matchNamesNotchRadius0 = new string[] { CentreNotchComponentRadius0, CentreNotchComponentRadius1 };
			string[] matchNamesNotchRadius1 = new string[] { NotchComponentDepthRadius };
			string[] matchNamesNotchWidth0 = new string[] { CentreNotchComponentWidth0, CentreNotchComponentWidth1 };
			string[] matchNamesNotchHeight0 = new string[] { CentreNotchComponentHeight0 };
			string[] matchNamesNotchHeight1 = new string[] { NotchComponentDepthHeight, NotchComponentDepthRadius };
			var componentWidthExpression = new string[]{NotchComponent_DiagramWidthExpression + "0", NotchComponent_DiagramWidthExpression + "1", NotchComponent_DiagramWidthExpression + "2"};
			var componentHeigtExpression = new string[]{NotchComponent_DiagramHeightExpression + "0", NotchComponent_DiagramHeightExpression + "1", NotchComponent_DiagramHeightExpression + "2"};
			var componentDepthHeigtExpression = new string[]{NotchComponentDepth_DiagramHeightExpression + "0", NotchComponentDepth_DiagramHeightExpression + "1"};
			
			mBuildCopePattern.AddEdgeComponents(copingAxisComponents.Width);
			mBuildCopePattern.AddEdgeComponents(copingAxisComponents.Height);
			mBuildCopePattern.AddEdgeComponents(copingAxisComponents.Radius);
			mBuildCopePattern.AddEdgeComponents(copingAxisComponents.diagramWidthExpressions);
			mBuildCopePattern.AddEdgeComponents(copingAxisComponents.diagramHeightExpressions);
			
			mBuildCopePattern.AddEdgeComponents(depthAxisComponents.Height);
			mBuildCopePattern.AddEdgeComponents(depthAxisComponents.Width);
			mBuildCopePattern.AddEdgeComponents(depthAxisComponents.Radius);
			mBuildCopePattern.AddEdgeComponents(depthAxisComponents.diagramHeightExpressions);
			mBuildCopePattern.AddEdgeComponents(depthAxisComponents.diagramWidthExpressions);
			
			mBuildCopePattern.MapVariable(SpanVariableNames[0], mDefaultNotchSize, matchNamesNotchWidth0, componentWidthExpression, 0);
			mBuildCopePattern.MapVariable(SpanVariableNames[1], mDefaultNotchSize, matchNamesNotchHeight0, componentHeigtExpression, 0);
			mBuildCopePattern.MapVariable(SpanVariableNames[2], mDefaultNotchSize, matchNamesNotchHeight1, componentDepthHeigtExpression, 0);
			mBuildCopePattern.MapVariable(RadiusVariableNames[0], mDefaultNotchRadius, matchNamesNotchRadius0, 0);
			mBuildCopePattern.MapVariable(RadiusVariableNames[1], mDefaultNotchRadius, matchNamesNotchRadius1, 0);
			mBuildCopePattern.AddDelegateMatch(DelegateMatch_MustBeSymetricalInYaxis);
			mBuildCopePattern.AddDelegateGetAndSet(DelegateGet_CentreNotch, DelegateSet_CentreNotch_IM);
			mBuildCopePattern.AddDelegateVariableBounds(DelegateBounds_CentreNotch);
			AddPattern(mBuildCopePattern);
		}
		/// <summary>
		/// Width: min is the larger radius (radius0 alone when radius1 is null, as in full-depth
		/// patterns where it is not mapped), so radii 10 and 15 give min 15; max is the smaller of
		/// piece length and limits.X. Height: bounds are set only when the coping face's profile
		/// has internal plates. Radius0: max is the smaller of width and half the height, so width
		/// 40 and height 30 give 15. The square depth notch helper's result is OR-ed into the
		/// return value.
		/// </summary>
		public bool DelegateBounds_CentreNotch(CopeVariable var, ref double min, ref double max)
		{
			var used = false;
			CopeVariable width;
			CopeVariable height;
			CopeVariable height2;
			CopeVariable radius0;
			CopeVariable radius1;
			PieceView pieceView = var.Cope.PieceView;
			var.GetCoVariable(SpanVariableNames[0], out width);
			var.GetCoVariable(SpanVariableNames[1], out height);
			var.GetCoVariable(SpanVariableNames[2], out height2);
			var.GetCoVariable(RadiusVariableNames[0], out radius0);
			var.GetCoVariable(RadiusVariableNames[1], out radius1);

			var limits = GetLimitsDefinedByOtherCopeSidesForVariableBounds(var, false);

			if (var.NameIs(SpanVariableNames[0]))
			{
				min = (radius1==null)? radius0.Value : Math.Max(radius0.Value, radius1.Value);
				max = Math.Min(pieceView.PieceLength, limits.X);
				used = true;
			}
			else if (var.NameIs(SpanVariableNames[1]))
			{
				// If the profile has an internal plate then the maximum depth depends on where this plate is.
				// If the plate is in the centre of the profile then we cannot cross the centre line it must
				// have enough material to meet the internal plate
				// Else on one of the faces then we are able to cross the centre line

				FaceType pieceFace = var.Pattern.CopePattern.CopingAxes[0];
				// With a null view or no internal plates, the height bounds are left as passed in.
				var profileView = pieceView.GetProfileView(pieceFace);
				if (profileView != null)
				{
					if (profileView.NumInternalPlates > 0)
					{
						var profileDepth = profileView.ProfileSize.Y;
						var internalPlateThickness = profileView.GetInternalPlateThickness();
						if (profileView.InternalPlateIsInCentreOfProfile())
						{
							// Centred plate example: thickness 10 and radius 8 give min 10 + 16 =
							// 26, so the notch spans the plate with room for both arcs.
							min = internalPlateThickness + radius0.Value * 2;
							max = Math.Min(profileDepth, limits.X);
							used = true;
						}
						else
						{
							min = radius0.Value * 2;
							// Off-centre plate: min is just the two arcs. Max removes twice the
							// plate thickness from the profile depth, e.g. 200 − 2 × 10 = 180
							// before limits.X.
							max = Math.Min(profileDepth - internalPlateThickness * 2, limits.X);
							used = true;
						}
					}
				}
			}
			else if (var.NameIs(RadiusVariableNames[0]))
			{
				max = Math.Min(width.Value, height.Value * 0.5);
				used = true;
			}

			used |= DelegateBounds_SquareDepthNotch(var, SpanVariableNames[0], SpanVariableNames[2], RadiusVariableNames[1], ref min, ref max);

			return used;
		}
		/// <summary>
		/// Converts the user's overall sizes into the straight-edge lengths between the arcs. Width
		/// 60 and radius 10 give 50 for both width components; height 40 gives Height0 = 40 − 20 =
		/// 20. The outer heights split what remains of the profile depth equally: depth 200 gives
		/// (200 − 40) / 2 = 80 each, which keeps the notch centred. The depth-axis variables are
		/// then passed to DelegateSet_SquareDepthNotch.
		/// </summary>
		public void DelegateSet_CentreNotch_IM(CopeVariable var)
		{
			CopeVariable width;
			CopeVariable height0;
			CopeVariable radius0;

			var.GetCoVariable(SpanVariableNames[0], out width);
			var.GetCoVariable(SpanVariableNames[1], out height0);
			var.GetCoVariable(RadiusVariableNames[0], out radius0);

			PieceView pieceView = var.Cope.PieceView;
			FaceType pieceFace = var.Pattern.CopePattern.CopingAxes[0];
			ProfileView profileView = pieceView.GetProfileView(pieceFace);
			// Profile depth comes from the first coping axis of the pattern, the same face that
			// DelegateBounds_CentreNotch uses for its height bounds.
			var profileDepth = profileView.ProfileSize.Y;

			var.EdgeComponents[CentreNotchComponentWidth0].SetComponentValue(width.Value - radius0.Value);
			var.EdgeComponents[CentreNotchComponentWidth1].SetComponentValue(width.Value - radius0.Value);

			var.EdgeComponents[CentreNotchComponentHeight0].SetComponentValue(height0.Value - (radius0.Value * 2));

			var height1 = (profileDepth - height0.Value) * 0.5;

			var.EdgeComponents[CentreNotchComponentHeight1].SetComponentValue(height1);
			var.EdgeComponents[CentreNotchComponentHeight2].SetComponentValue(height1);

			var.EdgeComponents[CentreNotchComponentRadius0].SetComponentValue(radius0.Value);
			var.EdgeComponents[CentreNotchComponentRadius1].SetComponentValue(radius0.Value);

			DelegateSet_SquareDepthNotch(var, SpanVariableNames[0], SpanVariableNames[2], RadiusVariableNames[1]);
		}
		/// <summary>
		/// Reverses DelegateSet_CentreNotch_IM. Radius0 is read first because width and height both
		/// add it back: 50 + 10 = 60 for width and 20 + 2 × 10 = 40 for height. The depth-axis
		/// variables are read back by DelegateGet_SquareDepthNotch.
		/// </summary>
		public void DelegateGet_CentreNotch(CopeVariable var)
		{
			double radius0;
			var.EdgeComponents[CentreNotchComponentRadius0].GetComponentValue(out radius0);
			if (var.NameIs(RadiusVariableNames[0])) { var.SetValue(radius0); }

			if (var.NameIs(SpanVariableNames[0]))
			{
				double outerWith;
				var.EdgeComponents[CentreNotchComponentWidth0].GetComponentValue(out outerWith);
				var.SetValue(outerWith + radius0);
			}
			else if (var.NameIs(SpanVariableNames[1]))
			{
				double notchDepth;
				var.EdgeComponents[CentreNotchComponentHeight0].GetComponentValue(out notchDepth);
				var.SetValue(notchDepth + radius0*2);
			}
			else if (var.NameIs(RadiusVariableNames[0]))
			{
				double notchRadius;
				var.EdgeComponents[CentreNotchComponentRadius0].GetComponentValue(out notchRadius);
				var.SetValue(notchRadius);
			}
			DelegateGet_SquareDepthNotch(var, SpanVariableNames[0], SpanVariableNames[2], RadiusVariableNames[1]);
		}
		#endregion



		#region NotchChamferedWebFront
		/// <summary>
		/// ID strings for chamfered notch patterns on the web front and flanges. The suffixes _B,
		/// _I, _U, _L and _UL follow the same pattern as the _I and _M suffixes on the IDs above.
		/// This region holds only the identifiers; no patterns are built here.
		/// </summary>
		public static string IDNotchChamferedWebFrontTop_B { get { return "NotchChamferedWebFrontTop_B"; } }
		public static string IDNotchChamferedWebFrontBot_B { get { return "NotchChamferedWebFrontBot_B"; } }
		public static string IDNotchChamferedWebFrontTop_I { get { return "NotchChamferedWebFrontTop_I"; } }
		public static string IDNotchChamferedWebFrontBot_I { get { return "NotchChamferedWebFrontBot_I"; } }
		public static string IDNotchChamferedBotFlangeTop_Full_I { get { return "NotchChamferedBotFlangeTop_Full_I"; } }
		public static string IDNotchChamferedBotFlangeBot_Full_I { get { return "NotchChamferedBotFlangeBot_Full_I"; } }
		public static string IDNotchChamferedBotFlangeTop_Partial_I { get { return "NotchChamferedBotFlangeTop_Partial_I"; } }
		public static string IDNotchChamferedBotFlangeBot_Partial_I { get { return "NotchChamferedBotFlangeBot_Partial_I"; } }
		public static string IDNotchChamferedTopFlangeTop_Partial_I { get { return "NotchChamferedTopFlangeTop_Partial_I"; } }
		public static string IDNotchChamferedTopFlangeBot_Partial_I { get { return "NotchChamferedTopFlangeBot_Partial_I"; } }
		public static string IDNotchChamferedBotFlangeOnlyTop_I { get { return "NotchChamferedBotFlangeOnlyTop_I"; } }
		public static string IDNotchChamferedBotFlangeOnlyBot_I { get { return "NotchChamferedBotFlangeOnlyBot_I"; } }
		public static string IDNotchChamferedTopFlangeOnlyTop_I { get { return "NotchChamferedTopFlangeOnlyTop_I"; } }
		public static string IDNotchChamferedTopFlangeOnlyBot_I { get { return "NotchChamferedTopFlangeOnlyBot_I"; } }

		public static string IDNotchChamferedWebFrontTop_U { get { return "NotchChamferedWebFrontTop_U"; } }
		public static string IDNotchChamferedWebFrontBot_U { get { return "NotchChamferedWebFrontBot_U"; } }
		public static string IDNotchChamferedBotFlangeOnlyBot_U { get { return "NotchChamferedBotFlangeOnlyBot_U"; } } 
		public static string IDNotchChamferedTopFlangeOnlyTop_U { get { return "NotchChamferedTopFlangeOnlyTop_U"; } }
		public static string IDNotchChamferedBotFlangeTop_Partial_U { get { return "NotchChamferedBotFlangeTop_Partial_U"; } }
		public static string IDNotchChamferedTopFlangeBot_Partial_U { get { return "NotchChamferedTopFlangeBot_Partial_U"; } }

		public static string IDNotchChamferedWebFrontBot_L { get { return "NotchChamferedWebFrontBot_L"; } }
		public static string IDNotchChamferedWebFrontOnlyTop_L { get { return "NotchChamferedWebFrontOnlyTop_L"; } }
		public static string IDNotchChamferedTopFlangeOnlyTop_L { get { return "NotchChamferedTopFlangeOnlyTop_L"; } }

		public static string IDNotchChamferedBotFlangeTop_Full_UL { get { return "NotchChamferedBotFlangeTop_Full_UL"; } }

		#endregion
	}
	#endregion
}
