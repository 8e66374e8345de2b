using System;
using System.Windows.Forms;
using System.Collections.Generic;

using TALLENEX.Shared.Geometry;
using TALLENEX.Applications.Cam.Geometry;

namespace TALLENEX.Applications.Cam {

	/// <summary>A library of valid cope types that will be matched with features in a Cope object.</summary>
	public partial class CopeLibrary
	{
		#region Square Notches


		private void Build_SquareNotch_M()
			{
			// Each square notch pattern pairs a full-span vertical cut on the coped face with
			// cut-through profiles on the two flange or web faces it meets.
			mBuildCopePattern = new CopePattern(IDNotchSquareBotFlangeTop_Full_M, CutTypeFlags.CornerNotchSquareFullDepth, mProfilesM, mSidesLeftRight, mCopingAxisFlanges, CopePattern.Flags.None);
			mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebFront, CopeSpan.Full, false, mEdgeLineVerticalDown));
			mBuildCopePattern.AddProfilePattern(mNotchSquareBFTopProfileCutThrough);
			mBuildCopePattern.AddProfilePattern(mNotchSquareTFBotProfileCutThrough);
			mBuildCopePattern.AddEdgeComponents(mNotchSquareBFTopComponents.Width, mNotchSquareBFTopComponents.Height, mNotchSquareBFTopComponents.Radius);
			AddSquareNotch(0.0,  mNotchSquareBFTopComponents);

			// Now get cope library to process 2nd cope.. 
			mBuildCopePattern = new CopePattern(IDNotchSquareBotFlangeBot_Full_M, CutTypeFlags.CornerNotchSquareFullDepth, mProfilesM, mSidesLeftRight, mCopingAxisFlanges, CopePattern.Flags.None);
			mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebRear, CopeSpan.Full, false, mEdgeLineVerticalDown));
			mBuildCopePattern.AddProfilePattern(mNotchSquareBFBotProfileCutThrough);
			mBuildCopePattern.AddProfilePattern(mNotchSquareTFTopProfileCutThrough);
			mBuildCopePattern.AddEdgeComponents(mNotchSquareBFBotComponents.Width, mNotchSquareBFBotComponents.Height, mNotchSquareBFBotComponents.Radius);
			AddSquareNotch(0.0,  mNotchSquareBFBotComponents);

			mBuildCopePattern = new CopePattern(IDNotchSquareWebFrontTop_Full_M, CutTypeFlags.CornerNotchSquareFullDepth, mProfilesM, mSidesLeftRight, mCopingAxisWeb, CopePattern.Flags.None);
			mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.TopFlange, CopeSpan.Full, false, mEdgeLineVerticalDown));
			mBuildCopePattern.AddProfilePattern(mNotchSquareWFTopProfileCutThrough);
			mBuildCopePattern.AddProfilePattern(mNotchSquareWRBotProfileCutThrough);
			mBuildCopePattern.AddEdgeComponents(mNotchSquareWFTopComponents.Width, mNotchSquareWFTopComponents.Height, mNotchSquareWFTopComponents.Radius);
			AddSquareNotch(0.0,  mNotchSquareWFTopComponents);

			mBuildCopePattern = new CopePattern(IDNotchSquareWebFrontBot_Full_M, CutTypeFlags.CornerNotchSquareFullDepth, mProfilesM, mSidesLeftRight, mCopingAxisWeb, CopePattern.Flags.None);
			mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.BotFlange, CopeSpan.Full, false, mEdgeLineVerticalDown));
			mBuildCopePattern.AddProfilePattern(mNotchSquareWFBotProfileCutThrough);
			mBuildCopePattern.AddProfilePattern(mNotchSquareWRTopProfileCutThrough);
			mBuildCopePattern.AddEdgeComponents(mNotchSquareWFBotComponents.Width, mNotchSquareWFBotComponents.Height, mNotchSquareWFBotComponents.Radius);
			AddSquareNotch(0.0,  mNotchSquareWFBotComponents);

			// Partial-depth notches add a second set of edge components for the depth along the
			// other face. AddSquareNotchPartialDepth receives both sets in the same order they
			// were added.
			mBuildCopePattern = new CopePattern(IDNotchSquareBotFlangeTop_Partial_M, CutTypeFlags.CornerNotchSquarePartialDepth, mProfilesM, mSidesLeftRight, mCopingAxisBotFlangeAndWebFront, CopePattern.Flags.None);
			mBuildCopePattern.AddProfilePattern(mNotchSquareBFTopProfile);
			mBuildCopePattern.AddProfilePattern(mNotchSquareWFBotProfile);
			mBuildCopePattern.AddEdgeComponents(mNotchSquareBFTopComponents.Width, mNotchSquareBFTopComponents.Height, mNotchSquareBFTopComponents.Radius);
			mBuildCopePattern.AddEdgeComponents(mDepthAxisNotchSquareWFBotComponents.Width, mDepthAxisNotchSquareWFBotComponents.Height, mDepthAxisNotchSquareWFBotComponents.Radius);
			AddSquareNotchPartialDepth(0.0,  mNotchSquareBFTopComponents, mDepthAxisNotchSquareWFBotComponents);

			mBuildCopePattern = new CopePattern(IDNotchSquareBotFlangeBot_Partial_M, CutTypeFlags.CornerNotchSquarePartialDepth, mProfilesM, mSidesLeftRight, mCopingAxisBotFlangeAndWebRear, CopePattern.Flags.None);
			mBuildCopePattern.AddProfilePattern(mNotchSquareBFBotProfile);
			mBuildCopePattern.AddProfilePattern(mNotchSquareWRTopProfile);
			mBuildCopePattern.AddEdgeComponents(mNotchSquareBFBotComponents.Width, mNotchSquareBFBotComponents.Height, mNotchSquareBFBotComponents.Radius);
			mBuildCopePattern.AddEdgeComponents(mDepthAxisNotchSquareWRTopComponents.Width, mDepthAxisNotchSquareWRTopComponents.Height, mDepthAxisNotchSquareWRTopComponents.Radius);
			AddSquareNotchPartialDepth(0.0,  mNotchSquareBFBotComponents, mDepthAxisNotchSquareWRTopComponents);

			mBuildCopePattern = new CopePattern(IDNotchSquareTopFlangeTop_Partial_M, CutTypeFlags.CornerNotchSquarePartialDepth, mProfilesM, mSidesLeftRight, mCopingAxisTopFlangeAndWebRear, CopePattern.Flags.None);
			mBuildCopePattern.AddProfilePattern(mNotchSquareTFTopProfile);
			mBuildCopePattern.AddProfilePattern(mNotchSquareWRBotProfile);
			mBuildCopePattern.AddEdgeComponents(mNotchSquareTFTopComponents.Width, mNotchSquareTFTopComponents.Height, mNotchSquareTFTopComponents.Radius);
			mBuildCopePattern.AddEdgeComponents(mDepthAxisNotchSquareWRBotComponents.Width, mDepthAxisNotchSquareWRBotComponents.Height, mDepthAxisNotchSquareWRBotComponents.Radius);
			AddSquareNotchPartialDepth(0.0,  mNotchSquareTFTopComponents, mDepthAxisNotchSquareWRBotComponents);

			mBuildCopePattern = new CopePattern(IDNotchSquareTopFlangeBot_Partial_M, CutTypeFlags.CornerNotchSquarePartialDepth, mProfilesM, mSidesLeftRight, mCopingAxisTopFlangeAndWebFront, CopePattern.Flags.None);
			mBuildCopePattern.AddProfilePattern(mNotchSquareTFBotProfile);
			mBuildCopePattern.AddProfilePattern(mNotchSquareWFTopProfile);
			mBuildCopePattern.AddEdgeComponents(mNotchSquareTFBotComponents.Width, mNotchSquareTFBotComponents.Height, mNotchSquareTFBotComponents.Radius);
			mBuildCopePattern.AddEdgeComponents(mDepthAxisNotchSquareWFTopComponents.Width, mDepthAxisNotchSquareWFTopComponents.Height, mDepthAxisNotchSquareWFTopComponents.Radius);
			AddSquareNotchPartialDepth(0.0,  mNotchSquareTFBotComponents, mDepthAxisNotchSquareWFTopComponents);

		}


		#endregion
		#region Ficep: G1 F33 Bullnose

		/// <summary>Id of the cope for cutting a curved/bullnose section into the break line section on the bottom flange in the web face (only).</summary>
		public static string IDFicepG1F33_B => "G1F33_B";
		/// <summary>Id of the cope for cutting a curved/bullnose section into the break line section of the bottom flange in the web face, also cutting a bevel on both top and bottom flanges as they approach the curved section in the web face.</summary>
		public static string IDFicepG1F33_IU => "G1F33_IU";


		private void BuildFicepLibrary()
			{
			Build_Ficep_G1F33();
			}


		private void Build_Ficep_G1F33()
			{
			// Both web faces share the same three-edge sequence: skew line, arc, skew line. The
			// matcher relies on this order when it reads edges 0, 1 and 2.
			List<EdgePattern> nonStandardEdge = new List<EdgePattern>() { mEdgeLineSkewLeft, mArcEdgeLHalfOppositeQuadrantsACW, mEdgeLineSkewRight };
			ProfilePattern wfw = new ProfilePattern(FaceType.WebFront, CopeSpan.Full, true, nonStandardEdge);
			ProfilePattern wfr = new ProfilePattern(FaceType.WebRear, CopeSpan.Full, true, nonStandardEdge);

			string[] innerArc = new string[] { BullNoseComponentArcRadius };
			string[] topPlateComponents = new string[] { BullNoseComponentTopWidth, BullNoseComponentArcRadius };
			string[] topPlateAssignments = new string[] { "sideOrigin=wf0.BoundsSideOrigin", "topStartX=wf0.boundsEdgeStartX", "topEndY=wf0.boundsEdgeStartY" };
			string[] topPlateVariables = new string[] { "sideOrigin", "topStartX", "topEndY" };
			string[] botPlateComponents = new string[] { BullNoseComponentBotWidth, BullNoseComponentArcRadius };
			string[] botPlateAssignments = new string[] { "botEndX=wf2.boundsEdgeEndX", "botStartY=wf2.boundsEdgeEndY" };
			string[] botPlateVariables = new string[] { "sideOrigin", "botEndX", "botStartY" };
			string[] arcDefinitions = new string[] { BullNoseComponentCentreY };
			string[] arcAssignments = new string[] { "arcCentreY=wf1.boundsArcCentreY", "botEndY=wf2.boundsEdgeEndY" };
			string[] arcVariables = new string[] { "arcCentreY", "botEndY" };
			// The arc centre span gets a default of 0.5, and the radius defaults to twice the
			// default notch size.
			double endPlateWidth = mDefaultNotchSize, radiusOfCurve = mDefaultNotchSize * 2, radiusOfCurveMin = 0.5;

			mBuildCopePattern = new CopePattern(IDFicepG1F33_B, CutTypeFlags.RoundedBullnose, mProfilesB, mSidesLeftRight, mCopingAxisWeb, CopePattern.Flags.None);
			mBuildCopePattern.AddProfilePattern(wfw);
			mBuildCopePattern.AddProfilePattern(wfr);
			mBuildCopePattern.AddEdgeComponents(BullNoseComponentTopWidth + "=-wf0.x");
			mBuildCopePattern.AddEdgeComponents(BullNoseComponentTopHeight + "=wf0.y");
			mBuildCopePattern.AddEdgeComponents(BullNoseComponentBotWidth + "=wf2.x");
			mBuildCopePattern.AddEdgeComponents(BullNoseComponentBotHeight + "=wf2.y");
			mBuildCopePattern.AddEdgeComponents(BullNoseComponentArcAngleStart + "=wf1.arcAngleS");
			mBuildCopePattern.AddEdgeComponents(BullNoseComponentArcAngleEnd + "=wf1.arcAngleE");
			mBuildCopePattern.AddEdgeComponents(BullNoseComponentArcRadius + "=wf1.radius");
			mBuildCopePattern.AddEdgeComponents(BullNoseComponentCentreY + "=wf1.y");
			mBuildCopePattern.AddEdgeComponents(botPlateAssignments);
			mBuildCopePattern.AddEdgeComponents(topPlateAssignments);
			mBuildCopePattern.AddEdgeComponents(arcAssignments);
			mBuildCopePattern.MapVariable(SpanVariableNames[0], endPlateWidth, botPlateComponents, botPlateVariables, 0, false);
			mBuildCopePattern.MapVariable(SpanVariableNames[1], endPlateWidth, topPlateComponents, topPlateVariables, 0, false);
			mBuildCopePattern.MapVariable(SpanVariableNames[2], radiusOfCurveMin, arcDefinitions, arcVariables, 0, false);
			mBuildCopePattern.MapVariable(RadiusVariableNames[0], radiusOfCurve, innerArc, 0, false);
			mBuildCopePattern.AddDelegateVariableBounds(DelegateBounds_G1F33);
			mBuildCopePattern.AddDelegateGetAndSet(DelegateGet_G1F33, DelegateSet_G1F33);
			mBuildCopePattern.AddDelegateMatch(DelegateMatch_G1F33, null);
			AddPattern(mBuildCopePattern);

			mBuildCopePattern = new CopePattern(IDFicepG1F33_IU, CutTypeFlags.RoundedBullnose, mProfilesIU, mSidesLeftRight, mCopingAxisWeb, CopePattern.Flags.None);
			mBuildCopePattern.AddProfilePattern(wfw);
			mBuildCopePattern.AddProfilePattern(wfr);
			// The IU variant also requires vertical full-span cuts on both flanges. The bullnose
			// matching logic itself checks only the web faces.
			mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.BotFlange, CopeSpan.Full, true, mEdgeLineVerticalDown));
			mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.TopFlange, CopeSpan.Full, true, mEdgeLineVerticalDown));
			mBuildCopePattern.AddEdgeComponents(BullNoseComponentTopWidth + "=-wf0.x");
			mBuildCopePattern.AddEdgeComponents(BullNoseComponentTopHeight + "=wf0.y");
			mBuildCopePattern.AddEdgeComponents(BullNoseComponentBotWidth + "=wf2.x");
			mBuildCopePattern.AddEdgeComponents(BullNoseComponentBotHeight + "=wf2.y");
			mBuildCopePattern.AddEdgeComponents(BullNoseComponentArcAngleStart + "=wf1.arcAngleS");
			mBuildCopePattern.AddEdgeComponents(BullNoseComponentArcAngleEnd + "=wf1.arcAngleE");
			mBuildCopePattern.AddEdgeComponents(BullNoseComponentArcRadius + "=wf1.radius");
			mBuildCopePattern.AddEdgeComponents(BullNoseComponentCentreY + "=wf1.y");
			mBuildCopePattern.AddEdgeComponents(botPlateAssignments);
			mBuildCopePattern.AddEdgeComponents(topPlateAssignments);
			mBuildCopePattern.AddEdgeComponents(arcAssignments);
			mBuildCopePattern.MapVariable(SpanVariableNames[0], endPlateWidth, botPlateComponents, botPlateVariables, 0, false);
			mBuildCopePattern.MapVariable(SpanVariableNames[1], endPlateWidth, topPlateComponents, topPlateVariables, 0, false);
			mBuildCopePattern.MapVariable(SpanVariableNames[2], radiusOfCurveMin, arcDefinitions, arcVariables, 0, false);
			mBuildCopePattern.MapVariable(RadiusVariableNames[0], radiusOfCurve, innerArc, 0, false);
			mBuildCopePattern.AddDelegateVariableBounds(DelegateBounds_G1F33);
			mBuildCopePattern.AddDelegateGetAndSet(DelegateGet_G1F33, DelegateSet_G1F33);
			mBuildCopePattern.AddDelegateMatch(DelegateMatch_G1F33, null);
			AddPattern(mBuildCopePattern);
			}



		/// <summary>Given a Cope object that is a possible match for this CopePattern, if all is well return true, otherwise false.</summary>
		/// <param name="extractedCopeEdges">A LookUp of FaceType => List of Edges specified by the parameters of profiles added to this CopePattern.</param>
		/// <param name="copePattern">The CopePattern that represents this Dependency cope.</param>
		/// <param name="cope">The Cope object tha is being queried as a possible match.</param>
		/// <param name="copeSide">The CopeSide of the match (Left or Right)</param>
		/// <param name="delegateParams">The list of ValueTypes (if any) that were added to this library copes list as custom params.</param>
		public bool DelegateMatch_G1F33(Dictionary<FaceType, List<Edge2D>> extractedCopeEdges, CopePattern copePattern, Cope cope, CopeSide copeSide, List<ValueType> delegateParams)
			{
			bool isMatch = false;
			double angleBoundsMargin = 1; // MatchAccuracyAngleVariable

			PieceView pv = cope.PieceView;
			if (pv != null)
				{
				// Default true cause there are no conditions for web faces.. 
				isMatch = true;

				foreach (FaceType ft in Cope.AllFaces)
					{
					bool isFaceTopOrBot = ft == FaceType.TopFlange || ft == FaceType.BotFlange;

					if (!isFaceTopOrBot && copePattern.ProfilePatterns.ContainsKey(ft))
						{
						// Get arc component out of the 3 wire frame edges in this extracted face
						ArcEdge2D arcEdge = extractedCopeEdges[FaceType.WebFront][1] as ArcEdge2D;

						if (arcEdge != null)
							{
							// Get end points of lines on each side of the arc edge
							Vector2 l0start = extractedCopeEdges[FaceType.WebFront][0].StartVertex.Position;
							Vector2 l0end = extractedCopeEdges[FaceType.WebFront][0].EndVertex.Position;
							Vector2 l2start = extractedCopeEdges[FaceType.WebFront][2].StartVertex.Position;
							Vector2 l2end = extractedCopeEdges[FaceType.WebFront][2].EndVertex.Position;

							// Top edge... 
							// Get angles at the higher point... 
							double angleT1 = 0, angleT2 = 0;
							// Extract known quantities
							if (CalculateArcTangentsForPoint(arcEdge.Centre, arcEdge.Radius, l0start, out angleT1, out angleT2) == false)
								{
								// If line intersects centre point of arc this comparison is not a match.
								isMatch = false;
								}
							else
								{
								// Convert answers to degrees
								double t0deg = angleT1 * 57.29577951308232;
								double t1deg = angleT2 * 57.29577951308232;

								// Find angle of line 0
								double angleL0Start = Math.Atan2(l0end.Y - l0start.Y, l0end.X - l0start.X) * 57.29577951308232;

								// Left and right copes are mirror images, so the tangent that line
								// 0 must follow swaps between T2 and T1.
								double angleTSel0 = copeSide == CopeSide.Left ? t1deg : t0deg;

								// Angles are compared in degrees with a fixed tolerance of 1.
								// The difference is wrapped into ±180, so nearly equal directions
								// either side of the Atan2 wrap are compared as close.
								if (AngleDifferenceDegrees(angleL0Start, angleTSel0) > angleBoundsMargin)
									{
									// If the [configured] selected tangent does not work for this line then not a match..
									isMatch = false;
									}
								}

							// Bot edge...
							double angleB1 = 0, angleB2 = 0;
							// Extract known quantities
							if (CalculateArcTangentsForPoint(arcEdge.Centre, arcEdge.Radius, l2end, out angleB1, out angleB2) == false)
								{
								// If line intersects centre point of arc this comparison is not a match.
								isMatch = false;
								}
							else
								{
								// Convert answers to degrees
								double b0deg = angleB1 * 57.29577951308232;
								double b1deg = angleB2 * 57.29577951308232;

								// Find angle of line 2
								double angleL2Start = Math.Atan2(l2start.Y - l2end.Y, l2start.X - l2end.X) * 57.29577951308232;

								// Bottom angle is a little different for left/right
								double angleBSelL2 = copeSide == CopeSide.Left ? b0deg : b1deg;

								if (AngleDifferenceDegrees(angleL2Start, angleBSelL2) > angleBoundsMargin)
									{
									// If the [configured] selected tangent does not work for this line then not a match..
									isMatch = false;
									}
								}
							}
						}
					}
				}

			return isMatch;
			}

		/// <summary>
		/// This returns true only for the two plate spans, the arc centre span and the radius. Any
		/// other variable is left unbounded by this delegate.
		/// </summary>
		private bool DelegateBounds_G1F33(CopeVariable var, ref double min, ref double max)
			{
			bool handled = false;

			CopeVariable v0 = null, v1 = null, v2 = null, rv = null;
			PieceView pv = var.Cope.PieceView;
			var.GetCoVariable(SpanVariableNames[0], out v0);
			var.GetCoVariable(SpanVariableNames[1], out v1);
			var.GetCoVariable(SpanVariableNames[2], out v2);
			var.GetCoVariable(RadiusVariableNames[0], out rv);

			// Determine which flanges are involved in this cope...
			FaceType copeFace = var.GetCopingFace();
			// From pv find the top and bottom flanges..
			ProfileView pvCoping = pv.GetProfileView(copeFace);
			double height = pvCoping.ProfileSize.Y;

			// Now go check if there are any restrictions on this.. 
			Vector2 limitsDefinedByOtherCopeSides = GetLimitsDefinedByOtherCopeSidesForVariableBounds(var, false);

			if (var.NameIs(SpanVariableNames[0]) || var.NameIs(SpanVariableNames[1]))
				{
				handled = true;
				// Default to within the distance to set of the side... 
				max = System.Math.Min(pv.PieceLength, limitsDefinedByOtherCopeSides.X);
				}
			else if (var.NameIs(SpanVariableNames[2]))
				{
				// Axis is effectively upside down in coping variable units, So fix that here... 
				handled = true;

				GetInternalPlateLimitsForVariableBounds(var, out double internalMin, out double internalMax);

				// Given one of this pair is R, use it to work out the relative position towards the line
				double topHeight;
				// When the top plate width exceeds the radius, the arc can rise straight off the
				// internal minimum; otherwise the top height is worked out from the geometry of
				// the arc against the plate end.
				if (v1.Value > rv.Value)
					{
					topHeight = internalMin + rv.Value;
					}
				else
					{
					double botTRight = internalMin / 2;
					// Distance along X to the centre of the arc.. 
					double arcXCentrePos = rv.Value + botTRight;
					double arcXEnd = arcXCentrePos - v1.Value;
					// Hypotenuse is radius
					double hypotenuse = arcXCentrePos;
					// The hypotenuse is arcXCentrePos itself, so cosA is (arcXCentrePos - v1) /
					// arcXCentrePos. For example, with radius 10, internalMin 4 and v1 6, this
					// gives 12, 6 and 0.5.
					double cosA = arcXEnd / hypotenuse;
					// Use cosine rule to find the other side
					// cos(A) = (b2 + c2- a2)/2bc
					double otherSide = (arcXEnd * arcXEnd) + (hypotenuse * hypotenuse) - (2 * arcXEnd * hypotenuse * cosA);
					// With b = arcXEnd, c = hypotenuse and cosA = b/c, the expression b² + c² -
					// 2bc·cosA reduces to c² - b². The square root is therefore the other leg of a
					// right triangle. For example, b = 6 and c = 12 give sqrt(108), about 10.39.
					double height1 = (Math.Sqrt(otherSide));
					topHeight = height1;
					}

				double botHeight;
				if (v0.Value > rv.Value)
					{
					botHeight = internalMax - rv.Value;
					}
				else
					{
					// This mirrors the top case, measured up from the bottom of the profile. The
					// result is subtracted from height, so botHeight is measured from the same
					// origin as topHeight.
					double botTRight = height - internalMax;
					// Distance along X to the centre of the arc.. 
					double arcXCentrePos = rv.Value + botTRight;
					double arcXEnd = arcXCentrePos - v0.Value;
					// Hypotenuse is radius
					double hypotenuse = arcXCentrePos;
					double cosA = arcXEnd / hypotenuse;
					// Use cosine rule to find the other side
					// cos(A) = (b2 + c2- a2)/2bc
					double height1 = (Math.Sqrt(arcXEnd * arcXEnd + hypotenuse * hypotenuse - 2 * arcXEnd * hypotenuse * cosA));
					botHeight = height - height1;
					}

				// The centre variable counts downward from the profile height, which is the
				// inverted axis noted above. Because of that the lower geometric height becomes
				// the max and the upper one the min.
				min = height - botHeight;
				max = height - topHeight;
				}
			else if (var.NameIs(RadiusVariableNames[0]))
				{
				GetInternalPlateLimitsForVariableBounds(var, out double internalMin, out double internalMax);

				// It is limited by external limits, and the internal plate limits.....
				double container = height - v2.Value;
				double distToMin = container - internalMin;
				double distToMax = internalMax - container;

				max = Math.Min(distToMin, distToMax);
				handled = true;
				}

			return handled;
			}

		public void DelegateSet_G1F33(CopeVariable var)
			{
			FaceType copeFace = var.GetCopingFace();
			// From pv find the top and bottom flanges..
			ProfileView pvCoping = var.Cope.PieceView.GetProfileView(copeFace);
			double height = pvCoping.ProfileSize.Y;

			CopeVariable vBL;
			var.GetCoVariable(SpanVariableNames[0], out vBL);
			CopeVariable vTR;
			var.GetCoVariable(SpanVariableNames[1], out vTR);
			CopeVariable vUPDN, radiusVar;
			var.GetCoVariable(SpanVariableNames[2], out vUPDN);
			var.GetCoVariable(RadiusVariableNames[0], out radiusVar);

			// Generate a typical edge as we would for this component config
			Vector2 arcCentrePoint = new Vector2(radiusVar.Value, height - vUPDN.Value);
			Vector2 topPlateEndPoint = new Vector2(vTR.Value, 0);
			Vector2 botPlateEndPoint = new Vector2(vBL.Value, height);

			// Generate a normalized arc
			double arcStartAngle, arcEndAngle;
			CalculateArcStartEndAngle(var.CopeSide, arcCentrePoint, radiusVar.Value, topPlateEndPoint, botPlateEndPoint, out arcStartAngle, out arcEndAngle);

			// Now generate start and end angles
			var.EdgeComponents[BullNoseComponentArcAngleStart].SetComponentValue(arcStartAngle);
			var.EdgeComponents[BullNoseComponentArcAngleEnd].SetComponentValue(arcEndAngle);
			// Check for top and bottom both zero.. 
			if (vBL.Value == 0 && vTR.Value == 0)
				{
				var.EdgeComponents[BullNoseComponentArcRadius].SetComponentValue(0);
				}
			else
				{
				var.EdgeComponents[BullNoseComponentArcRadius].SetComponentValue(radiusVar.Value);
				}

			// Now generate the width, by getting the tangent limits of the arc, and set them
			ArcEdgeParameters arcParams = var.EdgeComponents[BullNoseComponentArcRadius].EdgeParameters as ArcEdgeParameters;
			Vector2[] bTopTangents, bBotTangents;
			GetBoundsOfArcTopAndBottomHalfs(var.CopeSide, arcParams, out bTopTangents, out bBotTangents);

			// Set top plate size
			var.EdgeComponents[BullNoseComponentTopWidth].SetComponentValue(vTR.Value - (bTopTangents[1].X - bTopTangents[0].X));
			// Set bot plate size
			var.EdgeComponents[BullNoseComponentBotWidth].SetComponentValue(vBL.Value - (bBotTangents[1].X - bBotTangents[0].X));

			// Now do the heights......
			// Calculate things like height of each column length, 
			// Calculate difference between its top most point and 0,0  and the height of the heighest plate.
			double heightOfLink = bTopTangents[1].Y - bTopTangents[0].Y;
			double heightOfLinkBot = bBotTangents[1].Y - bBotTangents[0].Y;
			// The arc centre Y here is reduced by the height of the top half of the arc, giving
			// the top plate height. The bottom plate takes whatever remains of the profile height
			// after the two arc halves and the top plate.
			double heightOfArcCentre = arcCentrePoint.Y - heightOfLink;

			var.EdgeComponents[BullNoseComponentTopHeight].SetComponentValue(heightOfArcCentre);
			var.EdgeComponents[BullNoseComponentBotHeight].SetComponentValue(height - (heightOfLink + heightOfLinkBot + heightOfArcCentre));
			}

		/// <summary>Given an arc that is defined by its parameters, calculate the bounding tangents that are access from the natural side, either left or right, at 0 or 180 degrees.</summary>
		void GetBoundsOfArcTopAndBottomHalfs(CopeSide copeSide, ArcEdgeParameters arcParams, out Vector2[] arcTopBounds, out Vector2[] arcBotBounds)
			{
			// Clone the original
			ArcEdgeParameters arcTop = arcParams.Clone() as ArcEdgeParameters;
			ArcEdgeParameters arcBot = arcParams.Clone() as ArcEdgeParameters;

			// Have to divide the quadrants to produce the top and bottom bounds...
			arcTop.EndAngle = (copeSide == CopeSide.Left ? 180 : 0);
			arcBot.StartAngle = (copeSide == CopeSide.Left ? 180 : 0);

			// Generate the arcs... 
			ArcEdge2D arcTopEdge = arcTop.GenerateEdge(Vector2.Zero, new Vector2(Double.MaxValue, Double.MaxValue), true) as ArcEdge2D;
			ArcEdge2D arcBotEdge = arcBot.GenerateEdge(Vector2.Zero, new Vector2(Double.MaxValue, Double.MaxValue), true) as ArcEdge2D;

			// Routine returns a boundary with 0,0 in it, if they are equal..
			double threshold = 0.0001;
			// A half that has collapsed to zero sweep gets a zero bounding box. Its width and
			// height then contribute nothing, instead of whatever GetBounds would return for a
			// degenerate arc.
			if (Math.Abs(arcTopEdge.StartAngleDegrees - arcTopEdge.EndAngleDegrees) < threshold)
				{
				arcTopBounds = new Vector2[] { new Vector2(0, 0), new Vector2(0, 0) };
				}
			else
				{
				arcTopBounds = arcTopEdge.GetBounds();
				}
			if (Math.Abs(arcBotEdge.StartAngleDegrees - arcBotEdge.EndAngleDegrees) < threshold)
				{
				arcBotBounds = new Vector2[] { new Vector2(0, 0), new Vector2(0, 0) };
				}
			else
				{
				arcBotBounds = arcBotEdge.GetBounds();
				}
			}

		/// <summary>Given an arc that is defined by its centre and radius, calculate its start and end angles from the tangents through the top and bottom end points, for either the left or right side.</summary>
		void CalculateArcStartEndAngle(CopeSide copeSide, Vector2 arcCentre, double arcRadius, Vector2 topEndPoint, Vector2 botEndPoint, out double arcStartAngle, out double arcEndAngle)
			{
			// Work out quad values for these...
			double t0, t1;
			CalculateArcTangentsForPoint(arcCentre, arcRadius, topEndPoint, out t0, out t1);

			// Convert answer to degrees
			double t1deg = t1 * 57.29577951308232;

			double b0, b1;
			CalculateArcTangentsForPoint(arcCentre, arcRadius, botEndPoint, out b0, out b1);

			// Convert answer to degrees
			double b0deg = b0 * 57.29577951308232;

			// Work out the two arcs angles in terms of the arc unit coordinates quad 0 and quad 3
			// The two arcs start and end angle's
			double aStart, aEnd;
			if (copeSide == CopeSide.Left)
				{
				// Select available points for this pair 0 and 3
				double s0 = t1deg + 180;
				double s3 = b0deg;

				aStart = (90 - (180 - s0));
				aEnd = (90 - (180 - s3));
				}
			else
				{
				// Select available points for this pair 1 and 2
				double s1 = 90 - (t1deg - 90);
				double s2 = 90 + (270 - b0deg);

				aStart = (90 - (180 - s1));
				aEnd = (90 - (180 - s2));
				}

			arcStartAngle = aStart;
			arcEndAngle = aEnd;
			}

		/// <summary>Absolute difference between two angles in degrees, wrapped into the range 0 to 180.</summary>
		private static double AngleDifferenceDegrees(double a, double b)
			{
			double d = (a - b) % 360.0;
			if (d > 180)
				{
				d -= 360;
				}
			else if (d < -180)
				{
				d += 360;
				}
			return Math.Abs(d);
			}

		/// <summary>Utility function for working out the Tangents for an arc at a point. Finds T1 and T2 that travel canonically around the circle.</summary>
		bool CalculateArcTangentsForPoint(Vector2 arcCentre, double arcRadius, Vector2 point, out double angleT1, out double angleT2)
			{
			bool retVal = true;

			// 2 possible angles that meet those criteria....
			Vector2 p1 = arcCentre - point;
			double p12 = p1.Length();
			double piA = 0;
			// Sometimes arc centre lies directly on the point of the line start...
			if (p12 == 0)
				{
				retVal = false;
				}
			else
				{
				piA = arcRadius / p12;
				}
			if (piA > 1 || piA < -1)
				{
				retVal = false;
				// Set back to valid
				if (piA > 1)
					{
					piA = 1;
					}
				else
					{
					piA = -1;
					}
				}
			// Get the angle that corresponds to the length of this cut at one end
			double piB = Math.Asin(piA);
			// Take into account clockwise
			double angleR = Math.Atan2(p1.Y, p1.X);
			// Tan is useless because adjacent can coincide with opposite in many quads
			angleT1 = angleR - piB;
			// Mirror Y
			angleT2 = angleR + piB;

			return retVal;
			}

		public void DelegateGet_G1F33(CopeVariable var)
			{
			// Quick Bottom left plate:
			if (var.NameIs(SpanVariableNames[0]))
				{
				double width;
				var.EdgeComponents[BullNoseComponentBotWidth].GetComponentValue(out width);

				// This is missing the end angle values we want, clone params so we don't overwrite this pieces actual data
				// Create a cloned set of params that can be cast and used to generate a new arc for us
				ArcEdgeParameters arcBot = var.EdgeComponents[BullNoseComponentArcRadius].EdgeParameters.Clone() as ArcEdgeParameters;
				// Have to divide the quadrants to produce the top and bottom bounds...
				arcBot.StartAngle = (var.CopeSide == CopeSide.Left ? 180 : 0);
				// Generate the arc...
				ArcEdge2D arcBotEdge = arcBot.GenerateEdge(Vector2.Zero, new Vector2(Double.MaxValue, Double.MaxValue), true) as ArcEdge2D;
				Vector2[] arcFullTangents = arcBotEdge.GetBounds();
				double cutWidth = arcFullTangents[1].X - arcFullTangents[0].X;

				var.SetValue(width + cutWidth);
				}
			// Quick Top right plate:
			else if (var.NameIs(SpanVariableNames[1]))
				{
				double width;
				var.EdgeComponents[BullNoseComponentTopWidth].GetComponentValue(out width);

				// This is missing the end angle values we want, clone params so we don't overwrite this pieces actual data
				// Create a cloned set of params that can be cast and used to generate a new arc for us
				ArcEdgeParameters arc = var.EdgeComponents[BullNoseComponentArcRadius].EdgeParameters.Clone() as ArcEdgeParameters;
				// Have to divide the quadrants to produce the top and bottom bounds...
				arc.EndAngle = (var.CopeSide == CopeSide.Left ? 180 : 0);
				// Generate the arc...
				ArcEdge2D arcEdge = arc.GenerateEdge(Vector2.Zero, new Vector2(Double.MaxValue, Double.MaxValue), true) as ArcEdge2D;
				Vector2[] arcFullTangents = arcEdge.GetBounds();
				double cutWidth = arcFullTangents[1].X - arcFullTangents[0].X;

				var.SetValue(width + cutWidth);
				}
			// No easy equation that allows me to get this in closed form... 
			else if (var.NameIs(SpanVariableNames[2]))
				{
				// That means we are aiming at an arc and trying to work out its centre
				ArcEdge2D arcEdge = var.EdgeComponents[BullNoseComponentArcRadius].FindAssociatedEdge(false) as ArcEdge2D;
				if (arcEdge != null)
					{
					// Determine which flanges are involved in this cope...
					FaceType copeFace = var.GetCopingFace();
					// From pv find the top and bottom flanges..
					ProfileView pv = var.Cope.PieceView.GetProfileView(copeFace);
					double height = pv.ProfileSize.Y;

					// The arc centre span is stored as a distance down from the profile height.
					// This is the inverse of the Y used in DelegateSet.
					var.SetValue(height - arcEdge.Centre.Y);
					}
				}
			// Last step... set radius....
			else if (var.NameIs(RadiusVariableNames[0]))
				{
				double radiusOfCurve;
				var.EdgeComponents[BullNoseComponentArcRadius].GetComponentValue(out radiusOfCurve);
				var.SetValue(radiusOfCurve);
				}
			}
		#endregion




		#region Mitre Cut
		/// <summary>Id of the mitre cope with no bevels on the cut.</summary>
		public static string IDEndMitreB => "EndMitreB";
		/// <summary>Id of the mitre cope with univeral bevels on the end mitre.</summary>
		public static string IDEndMitre => "EndMitre";
		/// <summary>Id of the mitre cope accomodating univeral bevels on the end mitre.</summary>
		public static string IDBevelledMitre => "BevelledMitre";
		#region Build Functions



		private void BuildMitreLibrary()
			{
			Build_Bevelled_Mitre();
			Build_Standard_Mitre();
			}

		private void Build_Bevelled_Mitre()
			{
			mBuildCopePattern = new CopePattern(IDBevelledMitre, CutTypeFlags.MitreWithBevels, mProfilesB, mSidesLeftRight, mCopingAxisWeb, CopePattern.Flags.None);
			mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebFront, CopeSpan.Full, true, mEdgeLineAny));
			mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.WebRear, CopeSpan.Full, true, mEdgeLineAny));
			mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.TopFlange, CopeSpan.Full, true, mEdgeLineAny));
			mBuildCopePattern.AddProfilePattern(new ProfilePattern(FaceType.BotFlange, CopeSpan.Full, true, mEdgeLineAny));
			mBuildCopePattern.AddEdgeComponents("webAngle=wf0.angle", "faceHeight=wf0.y");
			// The mitre angle defaults to 10 and is bounded to ±89 below, which keeps the cut
			// short of parallel with the piece end.
			mBuildCopePattern.MapVariable(AngleVariableNames[0], 10, "webAngle", 0, false);
			AddBevelEdgeComponents(mBuildCopePattern, FaceType.WebFront, 0, 0);
			mBuildCopePattern.MapVariable(AngleVariableNames[1], 45, "bevel00AngleA", 0, false);
			mBuildCopePattern.MapVariable(SpanVariableNames[0], 0.3, "bevel00DepthA", 0, false);
			mBuildCopePattern.MapVariable(AngleVariableNames[2], -45, "bevel00AngleB", 0, false);
			mBuildCopePattern.MapVariable(SpanVariableNames[1], 0.3, "bevel00DepthB", 0, false);
			// The three flags are passed through to DelegateMatch_Mitre as its custom params.
			mBuildCopePattern.AddDelegateMatch(DelegateMatch_Mitre, new List<ValueType>() { false, false, true });
			mBuildCopePattern.AddDelegateGetAndSet(DelegateGet_BevelledMitre, DelegateSet_BevelledMitre);
			mBuildCopePattern.AddDelegateVariableBounds(Delegate_BevelledMitreVariableBounds);
			AddPattern(mBuildCopePattern);
			}
		#endregion

		#region Bevelled Mitre
		/// <summary>Returns bounds for the variables that can be set, as long as the variable holds the correct name.</summary>
		/// <param name="var">The CopeVariable that holds the name of the variable and the constraints of that variable based on what the user has already set.</param>
		/// <param name="min">Minimum value for this variable that the user cannot set below.</param>
		/// <param name="max">Maximum value of this variable that the user cannot exceed.</param>
		bool Delegate_BevelledMitreVariableBounds(CopeVariable var, ref double min, ref double max)
			{
			// Mitre cope metrics.
			if (var.NameIs(AngleVariableNames[0]))
				{
				// Mitre cut angle.... just set this.. and leave it be......
				min = -89;
				max = 89;
				}
				// The routine knows what variable names we are using, so just feed in the variables and use a common function.
			else
				{
				Delegate_BevelVariableBounds(var, ref min, ref max, AngleVariableNames[1], SpanVariableNames[0], AngleVariableNames[2], SpanVariableNames[1]);
				}
			return true;
			}

		/// <summary>Sets the CopePattern EdgePatternComponents to the values provided in the CopeVariable data.</summary>
		/// <param name="var">The CopeVariable that holds the name of the value and the requested value.</param>
		public void DelegateSet_BevelledMitre(CopeVariable var)
			{
			// Set the end cut angle
			var.EdgeComponents["faceHeight"].SetComponentValue(var.Cope.PieceView.OriginalPiece.Section.Depth);
			if (var.NameIs(AngleVariableNames[0]))
				{
				var.EdgeComponents["webAngle"].SetComponentValue(var.Value);
				}

			// Set start cut angles (if any set....)
			// Angle
			DelegateSet_Bevel(var, 0, AngleVariableNames[1], SpanVariableNames[0]);
			DelegateSet_Bevel(var, 0, AngleVariableNames[2], SpanVariableNames[1]);
			}

		/// <summary>Gets the Values from the about to be exposed UI controls.</summary>
		/// <param name="var">The CopeVariable holding the variable we are querying.</param>
		public void DelegateGet_BevelledMitre(CopeVariable var)
			{
			if (var.NameIs(AngleVariableNames[0]))
				{
				double angle;
				var.EdgeComponents["webAngle"].GetComponentValue(out angle);
				var.SetValue(angle);
				}
			// Set start cut angles (if any set....)
			// Angle Front
			DelegateGet_Bevel(var, 0, 0, AngleVariableNames[1], SpanVariableNames[0]);
			// Angle Rear
			DelegateGet_Bevel(var, 0, 0, AngleVariableNames[2], SpanVariableNames[1]);
			}

		#endregion
		#endregion
		}
	}
