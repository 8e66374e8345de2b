/*
 * Converts the edited piece view into an output StruCam Piece, and holds the converters between
 * the view's enums and the StruCam ones. Each Prepare method reads one kind of view data, such as
 * the mitre copes in mCope, the bends, holes, scribes or profile views. It appends the result to
 * the outputPiece its caller passes in. Faces whose data is held upside down are mirrored in Y
 * against the profile height on the way out. Cut profiles can be written one per loop, or one per
 * face with each inner loop joined to the outer loop by a narrow seam. The short public methods at
 * the end recount clashing holes and rebuild the shortened-section layout.
 */
#region using...

using System;
using System.Collections.Generic;
using System.Linq;
using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.Applications.Cam.Controls;

using TALLENEX.Shared.Utility;
using TALLENEX.Shared.Imports;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Graphics3D;

using HoleGroup = TALLENEX.StruCam.HoleGroup;
using Infragistics.Win.UltraWinMaskedEdit;
using System.Windows.Forms;
using TALLENEX.StruCam;

#endregion

namespace TALLENEX.Applications.Cam
{
    public partial class PieceView : IUnitsProvider
    {
        #region methods...

        /// <summary>
        /// Finds the mitre angles at both ends of the piece and hands them to
        /// WebFlangeSkewAnglesToToPieceMitres, which runs on every call. Each side is searched
        /// first for the plain mitre pattern and then for the bevelled mitre pattern. A bevelled
        /// mitre counts as a mitre only when its bevels are not genuine. The web angle comes from
        /// the first WebFront edge and the flange angle from the first BotFlange edge.
        /// </summary>
        private void PrepareHeaderMitresForOutput(Piece outputPiece)
        {
            // These stay zero, meaning a square end, when there is no cope or no usable mitre is
            // found on that side.
            double leftMitreAngle = 0;
            double rightMitreAngle = 0;

            double leftFlangeMitreAngle = 0;
            double rightFlangeMitreAngle = 0;

            if (mCope != null)
            {
                // Plates and other sections use different mitre pattern IDs, so the lookup below
                // has to match the piece type.
                string mitreCopeName = OriginalPiece.IsAPlate() ? CopeLibrary.IDEndMitreB : CopeLibrary.IDEndMitre;

                // Find first cope using the left mitre cope pattern.
                CopeParameters mitredCopeParametersLeft = mCope.GetParametersImplementingPattern(CopeSide.Left, mitreCopeName);

                // Find first cope using the right mitre cope pattern.
                CopeParameters mitredCopeParametersRight = mCope.GetParametersImplementingPattern(CopeSide.Right, mitreCopeName);

                // With no plain mitre on the left, a bevelled mitre pattern is tried instead, and
                // it is kept only if it passes the genuineness test below.
                if (mitredCopeParametersLeft == null)
                {
                    // Try for a BevelledMitre.
                    mitredCopeParametersLeft = mCope.GetParametersImplementingPattern(CopeSide.Left, CopeLibrary.IDBevelledMitre);

                    if (mitredCopeParametersLeft != null)
                    {
                        // A bevel pair is genuine when both bevels have a non-zero angle and a
                        // depth that is neither zero nor the full plate thickness. Example with a
                        // 10 mm web: bevels of 30° at 4 mm and 30° at 6 mm are genuine, so the
                        // cope is dropped. A depth of 10 mm on either bevel is not genuine, so the
                        // cope is kept and used as a plain mitre.
                        bool bIsGenuineBevelledMitre = false;

                        LineEdgeParameters edgeParams = mitredCopeParametersLeft.ProfileParameters[FaceType.WebFront].EdgeParameters[0] as LineEdgeParameters;
                        LineEdgeParameters flangeEdgeParams = mitredCopeParametersLeft.ProfileParameters[FaceType.BotFlange].EdgeParameters[0] as LineEdgeParameters;

                        // The web test compares depths against Section.WebThickness, the thickness
                        // of the web face.
                        if ((edgeParams.FirstBevel.AngleDegrees != 0) && 
                            (edgeParams.FirstBevel.Depth != 0) &&
                            (edgeParams.FirstBevel.Depth != OriginalPiece.Section.WebThickness) &&
                            (edgeParams.SecondBevel.AngleDegrees != 0) &&
                            (edgeParams.SecondBevel.Depth != 0) &&
                            (edgeParams.SecondBevel.Depth != OriginalPiece.Section.WebThickness))
                        {
                            bIsGenuineBevelledMitre = true;
                        }

                        // The flange test compares against FlangeThickness. Either face on its own
                        // is enough to mark the mitre as genuinely bevelled.
                        if ((flangeEdgeParams.FirstBevel.AngleDegrees != 0) &&
                            (flangeEdgeParams.FirstBevel.Depth != 0) &&
                            (flangeEdgeParams.FirstBevel.Depth != OriginalPiece.Section.FlangeThickness) &&
                            (flangeEdgeParams.SecondBevel.AngleDegrees != 0) &&
                            (flangeEdgeParams.SecondBevel.Depth != 0) &&
                            (flangeEdgeParams.SecondBevel.Depth != OriginalPiece.Section.FlangeThickness))
                        {
                            bIsGenuineBevelledMitre = true;
                        }

                        // A genuinely bevelled cope is discarded here, so that side keeps a zero
                        // mitre angle.
                        if (bIsGenuineBevelledMitre)
                        {
                            // 29/7/13 Hack to prevent bevelled mitres being recognized as mitres.
                            mitredCopeParametersLeft = null;
                        }
                    }
                    else

                        if (mCope.GetSideParameters(CopeSide.Left).CopeParameters.Count > 0)
                        {
                            bool isNone = mCope.GetSideParameters(CopeSide.Left).CopeParameters[0].Pattern.IsNoneCutPattern();
                        }
                }

                // The right end repeats the same bevelled-mitre fallback and genuineness test as
                // the left end.
                if (mitredCopeParametersRight == null)
                {
                    // Try for a BevelledMitre.
                    mitredCopeParametersRight = mCope.GetParametersImplementingPattern(CopeSide.Right, CopeLibrary.IDBevelledMitre);

                    if (mitredCopeParametersRight != null)
                    {
                        bool bIsGenuineBevelledMitre = false;

                        LineEdgeParameters edgeParams = mitredCopeParametersRight.ProfileParameters[FaceType.WebFront].EdgeParameters[0] as LineEdgeParameters;
                        LineEdgeParameters flangeEdgeParams = mitredCopeParametersRight.ProfileParameters[FaceType.BotFlange].EdgeParameters[0] as LineEdgeParameters;

                        if ((edgeParams.FirstBevel.AngleDegrees != 0) &&
                            (edgeParams.FirstBevel.Depth != 0) &&
                            (edgeParams.FirstBevel.Depth != OriginalPiece.Section.WebThickness) &&
                            (edgeParams.SecondBevel.AngleDegrees != 0) &&
                            (edgeParams.SecondBevel.Depth != 0) &&
                            (edgeParams.SecondBevel.Depth != OriginalPiece.Section.WebThickness))
                        {
                            bIsGenuineBevelledMitre = true;
                        }

                        if ((flangeEdgeParams.FirstBevel.AngleDegrees != 0) &&
                            (flangeEdgeParams.FirstBevel.Depth != 0) &&
                            (flangeEdgeParams.FirstBevel.Depth != OriginalPiece.Section.FlangeThickness) &&
                            (flangeEdgeParams.SecondBevel.AngleDegrees != 0) &&
                            (flangeEdgeParams.SecondBevel.Depth != 0) &&
                            (flangeEdgeParams.SecondBevel.Depth != OriginalPiece.Section.FlangeThickness))
                        {
                            bIsGenuineBevelledMitre = true;
                        }

                        if (bIsGenuineBevelledMitre)
                        {
                            // 29/7/13 Hack to prevent bevelled mitres being recognized as mitres.
                            mitredCopeParametersRight = null;
                        }
                    }
                    else

                        if (mCope.GetSideParameters(CopeSide.Right).CopeParameters.Count > 0)
                        {
                            bool isNone = mCope.GetSideParameters(CopeSide.Right).CopeParameters[0].Pattern.IsNoneCutPattern();
                        }


                }

                // Only the first edge of each face's profile is read, and its AngleDegrees is
                // taken as the mitre angle. If that edge is not a LineEdgeParameters, the cast
                // gives null and the angle stays zero.
                if (mitredCopeParametersLeft != null)
                {
                    LineEdgeParameters edgeParams = mitredCopeParametersLeft.ProfileParameters[FaceType.WebFront].EdgeParameters[0] as LineEdgeParameters;

                    if (edgeParams != null)
                    {
                        // AngleDegrees property is the desired mitre cut angle facing away from square to the section.
                        leftMitreAngle = edgeParams.AngleDegrees;
                    }

                    // For sections without flanges the flange angle is not read and stays zero.
                    if (HasFlanges())
                    {
                        edgeParams = mitredCopeParametersLeft.ProfileParameters[FaceType.BotFlange].EdgeParameters[0] as LineEdgeParameters;

                        if (edgeParams != null)
                        {
                            // AngleDegrees property is the desired mitre cut angle facing away from square to the section.
                            leftFlangeMitreAngle = edgeParams.AngleDegrees;
                        }
                    }
                }

                if (mitredCopeParametersRight != null)
                {
                    LineEdgeParameters edgeParams = mitredCopeParametersRight.ProfileParameters[FaceType.WebFront].EdgeParameters[0] as LineEdgeParameters;

                    if (edgeParams != null)
                    {
                        // AngleDegrees property is the desired mitre cut angle facing away from square to the section.
                        rightMitreAngle = edgeParams.AngleDegrees;
                    }

                    if (HasFlanges())
                    {
                        edgeParams = mitredCopeParametersRight.ProfileParameters[FaceType.BotFlange].EdgeParameters[0] as LineEdgeParameters;

                        if (edgeParams != null)
                        {
                            // AngleDegrees property is the desired mitre cut angle facing away from square to the section.
                            rightFlangeMitreAngle = edgeParams.AngleDegrees;
                        }
                    }
                }
            }

            // All four angles are passed even when no cope exists, so the piece always receives
            // mitre values, zero where none were found.
            WebFlangeSkewAnglesToToPieceMitres(outputPiece, leftMitreAngle, rightMitreAngle, leftFlangeMitreAngle, rightFlangeMitreAngle);
        }

        /// <summary>
        /// Copies every BendView into a StruCam.Bend on the output piece. The axis end points are
        /// mirrored in Y when the web front face is flipped, and the angle and radius are copied
        /// unchanged.
        /// </summary>
        private void PrepareBendsForOutput(Piece outputPiece)
        {
            double sectionDepth = mOriginalPiece.Section.Depth;

            // One flip decision, taken from the web front face, applies to every bend. The mirror
            // uses Section.Depth rather than a profile view's height.
            bool bFlip = FlipHoleVertically(FaceType.WebFront);

            foreach (BendView bv in mBends)
            {
                StruCam.Bend camBend = new StruCam.Bend();

                // Mirroring keeps X and measures Y from the other edge. For example, with a
                // section depth of 300, a start point at Y = 20 becomes Y = 280.
                Vector2 bendStart = bFlip ? new Vector2(bv.BendAxisStart.X, sectionDepth - bv.BendAxisStart.Y) : bv.BendAxisStart;
                Vector2 bendEnd = bFlip ? new Vector2(bv.BendAxisEnd.X, sectionDepth - bv.BendAxisEnd.Y) : bv.BendAxisEnd;

                camBend.BendAxisStart = bendStart;
                camBend.BendAxisEnd = bendEnd;
                camBend.BendAngle = bv.BendAngle;
                camBend.BendRadius = bv.BendRadius;

                outputPiece.Bends.Add(camBend);
            }
        }


        /// <summary>
        /// Turns each HoleView into one StruCam hole, or two for a slot, and adds them to the
        /// piece's HoleList. Grouped view holes go into one StruCam HoleGroup per view group. After
        /// that, a stamp-position entry is always appended.
        /// </summary>
        private void PrepareHolesForOutput(Piece outputPiece)
        {
            // Slot IDs start at 1 and rise by one for each slot emitted, so the start and end
            // holes of a slot share a number that no other slot uses.
            int slotID = 1;
            // Maps each view group to the single StruCam group made for it, so holes from the same
            // view group land in the same output group however they are ordered in mHoles.
            Dictionary<HoleViewGroup, StruCam.HoleGroup> dictViewToCamHoleGroup = new Dictionary<HoleViewGroup, StruCam.HoleGroup>();
            
            foreach (HoleView hv in mHoles)
            {
                HoleGroup hg = null;

                if (hv.Group != null)
                {
                    if (dictViewToCamHoleGroup.ContainsKey(hv.Group) == false)
                    {
                        // The group type follows the view group's ordering axis. XAxis gives
                        // LineItemX, and any other axis gives LineItemY.
                        HoleGroup.GroupType camGT = hv.Group.ArrayOrderingAxis == HoleViewGroup.ArrayOrderAxis.XAxis ? HoleGroup.GroupType.LineItemX : HoleGroup.GroupType.LineItemY;
                        hg = new HoleGroup(camGT);

                        dictViewToCamHoleGroup.Add(hv.Group, hg);
                    }
                    else
                    {
                        hg = dictViewToCamHoleGroup[hv.Group];
                    }
                }

                // Collects the one or two output holes for this view hole, so they can be added to
                // the piece and the group together.
                List<global::TALLENEX.StruCam.Hole> camHoles = new List<global::TALLENEX.StruCam.Hole>();

                ProfileView profileView = GetProfileView(hv.Face);
                bool bFlip = FlipHoleVertically(hv.Face);

                // Depth, countersink angle and head diameter are zeroed first. Only the
                // countersunk and blind branches below set them again, so other hole types go out
                // with zeros.
                global::TALLENEX.StruCam.Hole camHole = new global::TALLENEX.StruCam.Hole(outputPiece);
                // CAPTURE - There were instances in StruCAM where a counter sunk hole (CS and CW) was being output in a DSTV file with a missing "d0" parameter.
                camHole.Depth = 0.0;

                camHole.CounterSunkAngle = 0.0;
                // CAPTURE - Regular holes (type 1) were being unnecessarily created with a head diameter.
                camHole.HeadDiameter = 0.0;

                Vector2 position = hv.Position;
                Vector2 slotEndPos = hv.SlotEndPosition;
                double slotAngleDegrees = hv.SlotAngleDegrees;

                // Mirroring in Y measures from the opposite edge of the face and reverses the
                // slot's angle. For example, with a profile height of 200, Y = 50 becomes 150 and
                // a 30° slot becomes -30°.
                if (bFlip == true)
                {
                    position.Y = profileView.ProfileSize.Y - position.Y;
                    slotEndPos.Y = profileView.ProfileSize.Y - slotEndPos.Y;
                    slotAngleDegrees = -slotAngleDegrees;
                }

                camHole.X = position.X;
                camHole.Y = position.Y;
                camHole.Face = ConvertFaceType(hv.Face);
                camHole.Diameter = (double)hv.Diameter;

                // Only Regular, Square, CounterSunk and PopMark get their own letter. Slots,
                // square slots, blind holes and any other type fall to 'R'.
                switch (hv.HoleType)
                {
					case HoleType.Regular:
						camHole.HoleCode = 'R';
						break;

					case HoleType.Square:
						camHole.HoleCode = 'S';
						break;

					case HoleType.CounterSunk:
						camHole.HoleCode = 'C';
						break;

					case HoleType.PopMark:
						camHole.HoleCode = 'M';
						break;

					default:
						camHole.HoleCode = 'R';
						break;
                }
 
                // The tool type comes from a reverse lookup of HoleTypeMap. The two slot kinds are
                // then set to their StruCam slot tools explicitly, which overrides whatever the
                // map gave.
                camHole.ToolType = ConvertHoleType(hv.HoleType);
                if (hv.HoleType == HoleType.Slot)
                {
                    camHole.ToolType = StruCam.ToolType.Slotted;
                }
                    // CAPTURE - I need a representation of the square slot in the native format too.
                else if (hv.HoleType == HoleType.SquareSlot)
                {
                    camHole.ToolType = StruCam.ToolType.SquareSlot;
                }

                // Every hole is written with the Standard direction. DimReference is taken from
                // the face's hole dimensional reference.
                camHole.HoleDirection = ProfileDirection.Standard;

                // CAPTURE - This was originaly supposed to be for x-dims in column section but it has never been used. 
                // CAPTURE - It's always been Standard and will remain that way until someone uses it.
                camHole.DimReference = ConvertDimensionalReference(profileView.HolesDimensionalReference);

                // A slot is written as a pair of holes: a real start hole that carries the length,
                // angle and ID, followed by a virtual end hole at the slot end.
                if (hv.HoleType == HoleType.Slot || hv.HoleType == HoleType.SquareSlot)
                {
                    camHole.IsSlot = true;
                    camHole.SlotLength = hv.SlotLength;
                    camHole.SlotAngle = slotAngleDegrees;
                    camHole.SlotId = slotID;

                    // The end hole copies the start hole's face, diameter, code, tool, slot ID,
                    // direction and reference. It is marked virtual and not a slot, so only the
                    // start hole carries the slot data.
                    global::TALLENEX.StruCam.Hole endSlotHole = new global::TALLENEX.StruCam.Hole(outputPiece);
                    endSlotHole.X = slotEndPos.X;
                    endSlotHole.Y = slotEndPos.Y;
                    endSlotHole.Face = camHole.Face;
                    endSlotHole.Diameter = camHole.Diameter;
                    endSlotHole.HoleCode = camHole.HoleCode;
                    endSlotHole.ToolType = camHole.ToolType;
                    endSlotHole.SlotId = camHole.SlotId;
                    endSlotHole.IsVirtual = true;
                    endSlotHole.IsSlot = false;

                    endSlotHole.HoleDirection = camHole.HoleDirection;
                    endSlotHole.DimReference = camHole.DimReference;

                    camHoles.Add(camHole);
                    camHoles.Add(endSlotHole);
                    // The counter moves on only after a slot, so plain holes never use up slot
                    // numbers.
                    slotID++;
                }
                else if (hv.HoleType == HoleType.CounterSunk)
                {
                    // Countersunk holes are the only ones that get a head diameter and countersink
                    // angle, and together with blind holes the only ones that get a depth.
                    camHole.HeadDiameter = (double)hv.HeadDiameter;
                    camHole.Depth = (double)hv.Depth;
                    camHole.CounterSunkAngle = hv.CounterSunkAngle;
                    camHoles.Add(camHole);
                }
                else if (hv.HoleType == HoleType.BlindHole)
                {
                    // Blind holes keep a zero head diameter and angle and take only the depth.
                    camHole.Depth = (double)hv.Depth;
                    camHoles.Add(camHole);
                }
                else
                {
                    camHoles.Add(camHole);
                }

                // Both holes of a slot pair go into the piece list in start-then-end order, and
                // into the group when the view hole belongs to one.
                foreach (global::TALLENEX.StruCam.Hole ch in camHoles)
                {
                    outputPiece.HoleList.Add(ch);

                    if (hg != null)
                    {
                        hg.AddHole(ch);
                    }
                }
            }

            // Groups are added only after every hole has been placed, so each group already holds
            // all its members when it joins the piece.
            foreach (StruCam.HoleGroup hg in dictViewToCamHoleGroup.Values)
            {
                outputPiece.HoleGroups.Add(hg);
            }


            {
                // Stamp position.
                global::TALLENEX.StruCam.Hole stampHole = new global::TALLENEX.StruCam.Hole(outputPiece);
                // The stamp entry is added every time, using mStampPosition and mStampFace. It is
                // not mirrored in Y and belongs to no group.
                stampHole.X = mStampPosition.X;
                stampHole.Y = mStampPosition.Y;
                stampHole.ToolType = StruCam.ToolType.Stamp;
                stampHole.Face = ConvertFaceType(mStampFace);
                outputPiece.HoleList.Add(stampHole);
            }
        }

        /// <summary>
        /// Turns each Scribe into StruCam fittings, up to two per part: a text fitting and a
        /// contour fitting. Weld and layout marking scribes also get a FittingGroup that links
        /// their fittings to the marking's GUIDs.
        /// </summary>
        private void PrepareScribesForOutput(Piece outputPiece)
        {
            foreach (Scribe sc in mScribes)
            {
                ProfileView pv = GetProfileView(sc.Face);
                // Scribe data on the web front and bottom flange is held flipped in Y, so those
                // two faces are mirrored back below.
                bool bFlip = sc.Face == FaceType.WebFront || sc.Face == FaceType.BotFlange;

                {
                    // The group starts as Regular with no data. It changes only when GroupData has
                    // the type that matches TypeOfGroup. Otherwise it stays Regular and is never
                    // added to the piece.
                    StruCam.FittingGroup fg = new StruCam.FittingGroup(StruCam.FittingGroup.GroupType.Regular, null);

                    switch (sc.TypeOfGroup)
                    {
                        case Scribe.GroupType.WeldMarking:
                            {
                                ScribeWWeldMarkingData data = sc.GroupData as ScribeWWeldMarkingData;

                                if (data != null)
                                {
                                    // Weld marking groups carry the weld, primary and secondary
                                    // GUIDs. Layout marking groups carry only the primary and
                                    // secondary.
                                    fg = new StruCam.FittingGroup(StruCam.FittingGroup.GroupType.WeldMarking, new StruCam.FittingGroupWeldMarkingData(data.WeldGuid, data.PrimaryGuid, data.SecondaryGuid));
                                }

                                break;
                            }

                        case Scribe.GroupType.LayoutMarking:
                            {
                                ScribeLayoutMarkingData data = sc.GroupData as ScribeLayoutMarkingData;

                                if (data != null)
                                {
                                    fg = new StruCam.FittingGroup(StruCam.FittingGroup.GroupType.LayoutMarking, new StruCam.FittingGroupLayoutMarkingData(data.PrimaryGuid, data.SecondaryGuid));
                                }

                                break;
                            }
                    }

                    // Every fitting is added to the piece's Fittings list whether or not its group
                    // is kept. Adding it to fg only matters for non-Regular groups.
                    foreach (ScribePart scp in sc.Parts)
                    {
                        // A text fitting is made only when the part has text with a non-empty
                        // name.
                        if (scp.Text != null && scp.Text.Name != string.Empty)
                        {
                            StruCam.Fitting fitting = new StruCam.Fitting();
                            fitting.Face = ConvertFaceType(sc.Face);

                            // Punch scribes become StruCam Scribe marks, and every other mark type
                            // becomes Line.
                            fitting.TypeOfProfileMark = sc.TypeOfProfileMark == Scribe.ProfileMarkType.Punch ? StruCam.Fitting.ProfileMarkType.Scribe : StruCam.Fitting.ProfileMarkType.Line;
                            fitting.MarkName = scp.Text != null ? scp.Text.Name : string.Empty;

                            fitting.X = scp.Text.Position.X;

                            // Mirroring uses the height of this face's profile view. For example,
                            // text at Y = 30 on a face 200 high is written at Y = 170.
                            if (bFlip)
                            {
                                fitting.Y = pv.ProfileSize.Y - scp.Text.Position.Y;
                            }
                            else
                            {
                                fitting.Y = scp.Text.Position.Y;
                            }

                            fitting.Height = scp.Text.Height;
                            fitting.Angle = scp.Text.Angle;

                            outputPiece.Fittings.Add(fitting);

                            fg.AddFitting(fitting);
                        }

                        // A contour fitting is made only when the part's contour has at least one
                        // edge. The contour is rebuilt from clones of the edges, so flipping it
                        // leaves the scribe's own edges untouched.
                        if (scp.Contour.Edges.Count > 0)
                        {
                            StruCam.Fitting fitting = new StruCam.Fitting();
                            fitting.Face = ConvertFaceType(sc.Face);

                            fitting.TypeOfProfileMark = sc.TypeOfProfileMark == Scribe.ProfileMarkType.Punch ? StruCam.Fitting.ProfileMarkType.Scribe : StruCam.Fitting.ProfileMarkType.Line;

                            // The new contour takes its face and DSTV dimensional reference from
                            // the scribe part's contour, not from sc.Face.
                            StruCam.ScribeContour contour = new StruCam.ScribeContour(outputPiece, scp.Contour.Face, scp.Contour.DstvDimensionalReference);

                            foreach (StruCam.ContourEdge edge in scp.Contour.Edges)
                            {
                                contour.AddEdge(edge.Clone());
                            }

                            // Scribe data on these faces is generated flipped in Y, so flip it back.
                            if (bFlip)
                            {
                                contour.FlipInFaceYAxis(false);
                            }

                            fitting.AddContour(contour);

                            outputPiece.Fittings.Add(fitting);

                            fg.AddFitting(fitting);
                        }
                    }

                    // Regular groups hold nothing beyond the fittings themselves, so only weld and
                    // layout marking groups are added to the piece.
                    if (fg.TypeOfGroup != StruCam.FittingGroup.GroupType.Regular)
                    {
                        outputPiece.FittingGroups.Add(fg);
                    }

                }
            }
        }

        /// <summary>
        /// Writes the cut outline of every real profile view as StruCam profiles. With bCreateSeam,
        /// each face becomes one profile whose inner loops are spliced in. Without it, each loop
        /// becomes its own OUTSIDE or INSIDE profile.
        /// </summary>
        private void PrepareProfilesForOutput(Piece outputPiece, bool bCreateSeam)
        {
            foreach (ProfileView pv in mProfileViews)
            {
                // Dummy profile views are skipped.
                bool bCreateProfile = !(pv.DummyProfile == true);
                FaceType ft = pv.FaceType;

                // For plates the dummy flag is ignored: only the WebRear view is written, and
                // every other face is left out.
                if (mOriginalPiece.IsAPlate())
                {
                    bCreateProfile = ft == FaceType.WebRear;
                }

                if (bCreateProfile)
                {
                    // By default the web front and bottom flange are mirrored in Y. Angles mirror
                    // the web front and top flange instead.
                    bool flipVertically = ft == FaceType.WebFront || ft == FaceType.BotFlange;

                    if (mOriginalPiece.IsAAngle())
                    {
                        flipVertically = ft == FaceType.WebFront || ft == FaceType.TopFlange;
                    }
                    else if (mOriginalPiece.IsAPlate())
                    {
                        // Plates flip their rear face in Vcad mode and their front face in Dstv
                        // mode. Because only WebRear is written for plates, a plate profile ends
                        // up mirrored exactly when the mode is Vcad.
                        flipVertically = (ft == FaceType.WebRear && mMode == TALLENEX.Applications.Cam.Controls.DisplayMode.Vcad)
                                                 || (ft == FaceType.WebFront && mMode == TALLENEX.Applications.Cam.Controls.DisplayMode.Dstv);
                    }

                    // In seam mode each face of the solid geometry gives exactly one profile.
                    if (bCreateSeam == true)
                    {
                        for (int faceIndex = 0; faceIndex < pv.SolidGeometry.Faces.Count; faceIndex++)
                        {
                            global::TALLENEX.StruCam.Profile profile = LoopsToProfilesWithSeam(outputPiece, pv, faceIndex, flipVertically);
                            outputPiece.Profiles.Add(profile);
                        }
                    }
                    else
                    {
                        for (int faceIndex = 0; faceIndex < pv.SolidGeometry.Faces.Count; faceIndex++)
                        {
                            Face2D cadFace = pv.SolidGeometry.Faces[faceIndex];

                            for (int loopIndex = 0; loopIndex < cadFace.Loops.Count; loopIndex++)
                            {
                                Loop2D loop = cadFace.Loops[loopIndex];

                                // Without seams, a loop's own ProfileType decides whether it is
                                // written as OUTSIDE or INSIDE.
                                bool bExternal = (loop.ProfileType == global::TALLENEX.StruCam.Profile.ProfileType.OUTSIDE);

                                global::TALLENEX.StruCam.Profile profile = Loop2DToCamProfile(outputPiece, pv, flipVertically, loop, bExternal);
                                outputPiece.Profiles.Add(profile);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one StruCam profile from a loop. The loop's direction is reversed, and each edge
        /// is turned into profile points that carry its two bevels. Straight edges give their start
        /// vertex, and arcs give a run of sampled points. Y is mirrored when flipVertically is set.
        /// </summary>
        private StruCam.Profile Loop2DToCamProfile(Piece outputPiece, ProfileView profileView, bool flipVertically, Loop2D loop, bool bExternal)
        {
            StruCam.Profile camProfile = new StruCam.Profile(outputPiece);

            camProfile.Face = ConvertFaceType(profileView.FaceType);

            if (bExternal)
            {
                camProfile.ProfileTypeSetting = global::TALLENEX.StruCam.Profile.ProfileType.OUTSIDE;
            }
            else
            {
                camProfile.ProfileTypeSetting = global::TALLENEX.StruCam.Profile.ProfileType.INSIDE;
            }

            // FlipDirection runs on clones, so loop.Edges itself is not changed by the reversal.
            List<Edge2D> edges = new List<Edge2D>();

            // Loops are reversed and whilst doing this we need to flip the bevels.
            foreach (Edge2D e in loop.Edges)
            {
                Edge2D newEdge = e.Clone();

                newEdge.FlipDirection();

                edges.Add(newEdge);
            }

            // Flipping each edge and then reversing the list walks the loop the other way round,
            // with every edge still running start to end in the new order.
            edges.Reverse();

            // CAPTURE - I don't think the EdgeType passed into StruCam has been thought through.
            // Edges which are part of the original web, flange, stiffener profiles are have EdgeType as one of RightAngle or Mitre.
            // All the others are given the type Other.  
            // This is counter-intuitive as by default, I would assume, that "Other" would refer to these original edges.
            // Anyway this was done to help with hole clash detection but grouping by edge type would be a better solution I think.
            foreach (Edge2D e in edges)
            {
                Vector2 startVertex = e.StartVertex.Position;

                // This is an exact type comparison, so only edges whose runtime type is exactly
                // ArcEdge2D are sampled as arcs. All others are treated as straight.
                Type t = e.GetType();

                // The bevel pairs hold the angle as X and the depth as Y. Every point taken from
                // this edge shares them.
                StruCam.Pair bevelA = new global::TALLENEX.StruCam.Pair(e.BevelA.AngleDegrees, e.BevelA.Depth);
                StruCam.Pair bevelB = new global::TALLENEX.StruCam.Pair(e.BevelB.AngleDegrees, e.BevelB.Depth);

                // The web faces use the web thickness and every other face uses the flange
                // thickness. This value decides whether a bevel is just a full-depth cut.
                double faceDepth = (profileView.FaceType == FaceType.WebFront || profileView.FaceType == FaceType.WebRear) ? OriginalPiece.Section.WebThickness : OriginalPiece.Section.FlangeThickness;

                // A negative-angle bevel counts when its depth is above zero. A positive one
                // counts when its depth is not the full face thickness. A zero angle never counts.
                // For example, on a 10 mm web an angle of 30° with depth 10 is no bevel, but depth
                // 6 is.
                bool bHasBevelA = e.BevelA.AngleDegrees < 0 ? e.BevelA.Depth > 0 : e.BevelA.Depth != faceDepth;
                bHasBevelA &= e.BevelA.AngleDegrees != 0;

                bool bHasBevelB = e.BevelB.AngleDegrees < 0 ? e.BevelB.Depth > 0 : e.BevelB.Depth != faceDepth;
                bHasBevelB &= e.BevelB.AngleDegrees != 0;

                // A bevel that does not count is written as angle 0 and depth 0.
                if (bHasBevelA == false)
                {
                    bevelA.X = bevelA.Y = 0.0;
                }

                if (bHasBevelB == false)
                {
                    bevelB.X = bevelB.Y = 0.0;
                }

                if (t == typeof(ArcEdge2D))
                {
                    ArcEdge2D arcEdge = (ArcEdge2D)e;

                    // Arcs get about one point per 18° of sweep, rounded by Convert.ToInt32, with
                    // at least five points. For example, 90° gives 5 points, 180° gives 10, and
                    // 30° rounds to 2 and is raised to 5.
                    double degreesPerPoint = 18.0;
                    int numPoints = Convert.ToInt32((arcEdge.AngleDegrees / degreesPerPoint));

                    numPoints = Math.Max(numPoints, 5);

                    for (int pointIndex = 0; pointIndex < numPoints; pointIndex++)
                    {
                        // The parameters run 0, 1/n, ... up to (n-1)/n. The arc's end point itself
                        // is never emitted, because the next edge's first point supplies it.
                        double parameter = 1.0 * pointIndex / numPoints;

                        Vector2 p = e.GetPositionAlongEdge(parameter);

                        ProfilePoint pp = new ProfilePoint(outputPiece, camProfile.Face, new StruCam.Pair(p.X, p.Y),
                                                           bevelA, bevelB);

                        // Flip the point in Y if necessary.
                        if (flipVertically)
                        {
                            // The dimensional reference is set only on mirrored points, taken from
                            // the face's cuts reference. Unmirrored points keep whatever
                            // ProfilePoint sets.
                            pp.Y = profileView.ProfileSize.Y - pp.Y;

                            pp.DstvDimensionalReference = ConvertDimensionalReference(profileView.CutsDimensionalReference);
                        }

                        // The first and last sampled points of an arc are tagged Other2 and the
                        // points between them Other3, which sets arc points apart from
                        // straight-edge vertices.
                        if (pointIndex == 0 || pointIndex == numPoints - 1)
                        {
                            pp.SourceEdgeType = ProfilePoint.EdgeType.Other2;
                        }
                        else
                        {
                            pp.SourceEdgeType = ProfilePoint.EdgeType.Other3;
                        }

                        camProfile.ProfilePoints.Add(pp);
                    }
                }
                else
                {
                    // A straight edge gives only its start vertex. Its end is the next edge's
                    // start, so each corner appears once.
                    ProfilePoint pp = new global::TALLENEX.StruCam.ProfilePoint(outputPiece, camProfile.Face, new global::TALLENEX.StruCam.Pair(startVertex.X, startVertex.Y),
                                                       bevelA, bevelB);
                    // Flip the point in Y if necessary.
                    if (flipVertically)
                    {
                        pp.Y = profileView.ProfileSize.Y - pp.Y;

                        pp.DstvDimensionalReference = ConvertDimensionalReference(profileView.CutsDimensionalReference);
                    }
                    
                    // Every straight-edge vertex is tagged Web, whatever face the profile lies on.
                    pp.SourceEdgeType = ProfilePoint.EdgeType.Web;
                    camProfile.ProfilePoints.Add(pp);
                }
            }

            return camProfile;
        }

        /// <summary>
        /// Builds a single profile for one face. The first loop is the outer outline, and each
        /// later loop is joined into it through a seam: a narrow cut from the outer edge to the
        /// inner loop, around it, and back. The result is one continuous path.
        /// </summary>
        private StruCam.Profile LoopsToProfilesWithSeam(Piece outputPiece, ProfileView profileView, int faceIndex, bool flipVertically)
        {
            StruCam.Profile camProfile = new global::TALLENEX.StruCam.Profile(outputPiece);

            camProfile.Face = ConvertFaceType(profileView.FaceType);

            List<StruCam.Profile> loopProfiles = new List<StruCam.Profile>();

            // Create loops for the current ProfileView.
            Face2D cadFace = profileView.SolidGeometry.Faces[faceIndex];

            for (int loopIndex = 0; loopIndex < cadFace.Loops.Count; loopIndex++)
            {
                Loop2D loop = cadFace.Loops[loopIndex];

                // Loop 0 is converted as external. Later loops are passed false directly, so this
                // flag is only used for the first loop.
                bool bExternal = true;

                // The first "loop" is always the outside profile i.e. an 'external' type profile.
                if (loopIndex == 0)
                {
                    // A face with one loop needs no seams, so its outer profile is returned at
                    // once.
                    camProfile = Loop2DToCamProfile(outputPiece, profileView, flipVertically, loop, bExternal);

                    if (cadFace.Loops.Count == 1)
                    {
                        return camProfile;
                    }
                }
                else
                {
                    // Other loops are internal type profiles.
                    StruCam.Profile profile = new StruCam.Profile(outputPiece);

                    // Inner loops are converted fully, including flipping and bevels, before
                    // splicing. Their points are therefore already in output coordinates.
                    profile = Loop2DToCamProfile(outputPiece, profileView, flipVertically, loop, false);
                    loopProfiles.Add(profile);
                }
            }

            // Convert the outer loop cadprofile to a simpler list of points for further analysis.
            List<Vector2> externalPoints = new List<Vector2>();

            // The outer points are taken before any splicing and refreshed after each seam, so
            // segment indices always match the current outer profile.
            foreach (StruCam.ProfilePoint pp in camProfile.ProfilePoints)
            {
                // Only X and Y are copied, because the nearest-segment search needs plain
                // positions and nothing else from the points.
                Vector2 pt = new Vector2(pp.X, pp.Y);
                externalPoints.Add(pt);
            }

            // Generate a 'seam' to connect the outer loop to the internals.
            foreach (StruCam.Profile profile in loopProfiles)
            {
                // Iterate through the segments of the internal profile and find the segment which is closest to a segment of the outer loop.
                double paramValue = 0;
                // The seam opening is 0.1 length units to each side of its centre, on both the
                // outer and the inner segment. It is turned into a fraction of each segment's
                // length below.
                double deltaParam = 0.1;
                int outerSegmentIndex, internalSegmentIndex;

                // Gives the outer segment to cut, the fraction along it where the seam lands, and
                // the start index of the inner segment whose midpoint is nearest.
                GetNearestSegments(externalPoints, profile, out paramValue, out outerSegmentIndex, out internalSegmentIndex);

                // Define "insertion" points.
                StruCam.Pair insertionPoint = new global::TALLENEX.StruCam.Pair(0.0, 0.0);
                StruCam.Pair firstPoint = new global::TALLENEX.StruCam.Pair(0.0, 0.0);
                StruCam.Pair secondPoint = new global::TALLENEX.StruCam.Pair(0.0, 0.0);

                // The last outer segment closes the loop, running from the last point back to
                // point 0.
                if (outerSegmentIndex == camProfile.ProfilePoints.Count - 1)
                {
                    firstPoint = camProfile.ProfilePoints[outerSegmentIndex].Point;
                    secondPoint = camProfile.ProfilePoints[0].Point;
                }
                else
                {
                    firstPoint = camProfile.ProfilePoints[outerSegmentIndex].Point;
                    secondPoint = camProfile.ProfilePoints[outerSegmentIndex + 1].Point;
                }

                insertionPoint.X = firstPoint.X + paramValue * (secondPoint.X - firstPoint.X);
                insertionPoint.Y = firstPoint.Y + paramValue * (secondPoint.Y - firstPoint.Y);

                // The fixed 0.1 gap becomes a fraction of this segment. For example, on a segment
                // from (0,0) to (100,0) with paramValue 0.4, outerTParam is 0.001, so the seam's
                // outer ends fall at (39.9,0) and (40.1,0).
                double outerSegmentLength = (firstPoint - secondPoint).Length;
                double outerTParam = deltaParam / outerSegmentLength;

                double pointX = firstPoint.X + (paramValue - outerTParam) * (secondPoint.X - firstPoint.X);
                double pointY = firstPoint.Y + (paramValue - outerTParam) * (secondPoint.Y - firstPoint.Y);

                // This is the outer point just before the seam, where the path leaves the outer
                // loop.
                global::TALLENEX.StruCam.Pair outerBackup = new global::TALLENEX.StruCam.Pair(pointX, pointY);

                List<StruCam.Pair> pts = new List<StruCam.Pair>();

                pts.Add(outerBackup);

                pointX = firstPoint.X + (paramValue + outerTParam) * (secondPoint.X - firstPoint.X);
                pointY = firstPoint.Y + (paramValue + outerTParam) * (secondPoint.Y - firstPoint.Y);

                // This is the outer point just after the seam, where the path rejoins the outer
                // loop.
                global::TALLENEX.StruCam.Pair outerForward = new global::TALLENEX.StruCam.Pair(pointX, pointY);

                StruCam.Pair startPoint = new global::TALLENEX.StruCam.Pair();
                StruCam.Pair endPoint = new global::TALLENEX.StruCam.Pair();

                // The seam meets the inner loop at the middle of its chosen segment, since the
                // nearest-segment search measured from that midpoint.
                GetSegmentEndPoints(profile, internalSegmentIndex, out startPoint, out endPoint);

                double segmentLength = (startPoint - endPoint).Length;
                double tParam = deltaParam / segmentLength;

                // The path enters the inner loop 0.1 units past the midpoint, towards the
                // segment's end.
                double parameter = 0.5 + tParam;

                StruCam.Pair backupPoint = GetPointAtParameter(startPoint, endPoint, parameter);

                pts.Add(backupPoint);

                // Iterate around the internal.
                int segIndex = internalSegmentIndex + 1;

                // The walk starts at the segment's end point and wraps past the last index to 0.
                // It visits every inner point once and finishes at the segment's start point.
                do
                {
                    if (segIndex == profile.ProfilePoints.Count)
                    {
                        segIndex = 0;
                    }

                    StruCam.Pair p = profile.ProfilePoints[segIndex].Point;

                    pts.Add(p);

                    segIndex++;
                }
                while (segIndex != internalSegmentIndex + 1);

                // The path leaves the inner loop 0.1 units before the midpoint, which closes the
                // gap from the other side.
                parameter = 0.5 - tParam;

                backupPoint = GetPointAtParameter(startPoint, endPoint, parameter);

                pts.Add(backupPoint);

                // The full seam is: outer point before the gap, inner entry, all inner points,
                // inner exit, outer point after the gap. This keeps the path continuous with no
                // crossing.
                pts.Add(outerForward);

                // Insert the internal loop points into the external loop to simulate a 'seam'.
                foreach (global::TALLENEX.StruCam.Pair p in pts)
                {
                    StruCam.ProfilePoint cp = new StruCam.ProfilePoint(outputPiece, camProfile.Face, p);

                    // Inserting each point after the previous one keeps pts in order between the
                    // outer segment's two original points. The inserted points are built without
                    // bevel pairs.
                    camProfile.ProfilePoints.Insert(outerSegmentIndex + 1, cp);

                    outerSegmentIndex += 1;
                }

                externalPoints.Clear();

                foreach (StruCam.ProfilePoint pp in camProfile.ProfilePoints)
                {
                    externalPoints.Add(new Vector2(pp.X, pp.Y));
                }

            }

            return camProfile;
        }

        /// <summary>
        /// Searches every segment of the inner profile, including the closing one, against every
        /// outer segment. For each pair it takes the point that PointLineIntersection2D reports on
        /// the outer segment and keeps the one nearest the inner segment's midpoint. Hits within
        /// 0.5 units of an outer vertex are rejected. If nothing qualifies, both indices stay -1
        /// and paramValue stays -1.
        /// </summary>
        private static void GetNearestSegments(List<Vector2> externalPoints, StruCam.Profile cProfile, out double paramValue, out int nearestOuterSegmentIndex, out int nearestInternalIndex)
        {
            paramValue = -1.0;

            double firstX = cProfile.ProfilePoints[0].X;
            double firstY = cProfile.ProfilePoints[0].Y;

            nearestOuterSegmentIndex = -1;
            nearestInternalIndex = -1;
            double smallestDistance = Double.MaxValue;

            Vector2 p = new Vector2(0,0);
            Vector2 q = new Vector2(0, 0);

            // j runs to Count inclusive, so the last pass pairs the final point with point 0 and
            // closes the inner loop.
            for (int j = 1; j <= cProfile.ProfilePoints.Count; j++)
            {
                double secondX, secondY;

                if (j == cProfile.ProfilePoints.Count)
                {
                    secondX = cProfile.ProfilePoints[0].X;
                    secondY = cProfile.ProfilePoints[0].Y;
                }
                else
                {
                    secondX = cProfile.ProfilePoints[j].X;
                    secondY = cProfile.ProfilePoints[j].Y;
                }

                // Distances are measured from the midpoint of the inner segment, which is also
                // where the seam later meets that segment.
                double midPointX = 0.5 * (firstX + secondX);
                double midPointY = 0.5 * (firstY + secondY);

                Vector2 midPoint = new Vector2(midPointX, midPointY);

                // Build a line perpendicular to i-j edge.
                p = externalPoints[0];

                // The outer walk restarts at externalPoints[0] for each inner segment, and its
                // last step closes back to point 0.
                for (int i = 0; i < externalPoints.Count; i++)
                {
                    if (i == externalPoints.Count - 1)
                    {
                        q = externalPoints[0];
                    }
                    else
                    {
                        q = externalPoints[i + 1];
                    }

                    double outputParamValue;
                    // This length value is passed unchanged into PointLineIntersection2D for every
                    // test.
                    double lineLength = 20000;

                    bool xTest = Functions.PointLineIntersection2D(midPoint, p, q, out outputParamValue, lineLength);

                    if (xTest) // There is an intersection.
                    {
                        // outputParamValue is used as the fraction along p to q. That same
                        // fraction comes back as paramValue for placing the seam.
                        Vector2 intersectionPoint = p + outputParamValue*(q - p);

                        double distance = intersectionPoint.DistanceToPoint(midPoint);

                        if (distance < smallestDistance)
                        {
                            // Is the intersection far enough from the start vertex? If not this segment will be rejected.
                            Vector2 pertLine = intersectionPoint - p;

                            // A hit within 0.5 units of either end of the outer segment is
                            // skipped, so the seam never opens on or right next to a corner.
                            if (pertLine.Length() > 0.5)
                            {
                                // Is the intersection far enough from the end vertex? If not this segment will be rejected.
                                if ((intersectionPoint - q).Length() > 0.5)
                                {
                                    smallestDistance = distance;
                                    nearestOuterSegmentIndex = i;
                                    // j - 1 is the start index of the current inner segment, which
                                    // matches the segment numbering used by GetSegmentEndPoints.
                                    nearestInternalIndex = j - 1;

                                    paramValue = outputParamValue;
                                }
                            }
                        }
                    }

                    // The end of this outer segment becomes the start of the next.
                    p = q;
                }

                firstX = secondX;
                firstY = secondY;
            }
        }

        /// <summary>
        /// Linear interpolation between the two points. A value of 0 gives startPoint and 1 gives
        /// endPoint, and values outside 0 to 1 extend past the segment. For example, 0.5 between
        /// (0,0) and (10,4) gives (5,2).
        /// </summary>
        private StruCam.Pair GetPointAtParameter(StruCam.Pair startPoint, StruCam.Pair endPoint, double parameterValue)
        {
            double pointX = startPoint.X + parameterValue * (endPoint.X - startPoint.X);
            double pointY = startPoint.Y + parameterValue * (endPoint.Y - startPoint.Y);

            StruCam.Pair backupPoint = new StruCam.Pair(pointX, pointY);

            return backupPoint;
        }

        /// <summary>
        /// Segment i runs from point i to point i+1. The last segment wraps back to point 0 to
        /// close the profile.
        /// </summary>
        private static void GetSegmentEndPoints(StruCam.Profile profile, int segment, out StruCam.Pair startPoint, out StruCam.Pair endPoint)
        {
            if (segment == profile.ProfilePoints.Count - 1)
            {
                startPoint = profile.ProfilePoints[segment].Point;
                endPoint = profile.ProfilePoints[0].Point;
            }
            else
            {
                startPoint = profile.ProfilePoints[segment].Point;
                endPoint = profile.ProfilePoints[segment + 1].Point;
            }
        }

        /// <summary>
        /// Counts the view holes whose IsClashing reports true.
        /// </summary>
        public int GetNumClashingHoles()
        {
            return mHoles.Count(x => x.IsClashing());
        }

        /// <summary>
        /// The shortened sections must be recalculated before the layout, because the layout is
        /// built from them.
        /// </summary>
        public void UpdateDesiredSectionLength(float desiredLength)
        {
            CalculateShortenedSections(desiredLength);

            CalculateLayout();
        }

        /// <summary>
        /// Repeats the same two steps with the stored mDesiredDisplayLength, so the current length
        /// setting is reused.
        /// </summary>
        public void RefreshLayout()
        {
            CalculateShortenedSections(mDesiredDisplayLength);

            CalculateLayout();
        }

        /// <summary>
        /// Uses the dictionary indexer, so a face that has no entry throws KeyNotFoundException.
        /// </summary>
        internal static FaceType ConvertFaceType(TALLENEX.StruCam.Face code)
        {
            return StruCamFaceToFaceType[code];
        }

        /// <summary>
        /// Scans the map for the first entry whose value matches. If two StruCam faces mapped to
        /// the same view face, the first one in enumeration order would win.
        /// </summary>
        internal static TALLENEX.StruCam.Face ConvertFaceType(FaceType code)
        {
            // Ok, we need to read this Dictionary reverse.
            foreach (var item in StruCamFaceToFaceType)
            {
                if(item.Value == code)
                {
                    return item.Key;
                }
            }

            // A view face with no entry in the map falls back to WebFront instead of failing.
            return TALLENEX.StruCam.Face.WebFront;
        }

        /// <summary>
        /// Uses the dictionary indexer, so a tool type that is not in HoleTypeMap throws
        /// KeyNotFoundException.
        /// </summary>
        private HoleType ConvertHoleType(TALLENEX.StruCam.ToolType holeType)
        {
            return HoleTypeMap[holeType];
        }

        /// <summary>
        /// Null, or any value other than Bottom, Top or Centre, becomes Default.
        /// </summary>
        internal static DimensionalReference ConvertDimensionalReference(DimensionReference? reference)
        {
            if(reference != null)
            {
                switch((DimensionReference)reference)
                {
                    case DimensionReference.Bottom:
                        return DimensionalReference.Bottom;
                    case DimensionReference.Top:
                        return DimensionalReference.Top;
                    case DimensionReference.Centre:
                        return DimensionalReference.Centre;
                }
            }

            return DimensionalReference.Default;
        }

        /// <summary>
        /// Bottom, Top and Centre map across. Default and anything else become null, the reverse of
        /// the method above.
        /// </summary>
        internal static DimensionReference? ConvertDimensionalReference(DimensionalReference reference)
        {
            switch(reference)
            {
                case DimensionalReference.Bottom:
                    return DimensionReference.Bottom;
                case DimensionalReference.Top:
                    return DimensionReference.Top;
                case DimensionalReference.Centre:
                    return DimensionReference.Centre;
            }

            return null;
        }

        /// <summary>
        /// This reverse lookup of HoleTypeMap gives the first matching tool type, or None when the
        /// hole type has no entry. PrepareHolesForOutput calls it before applying its slot
        /// overrides.
        /// </summary>
        private TALLENEX.StruCam.ToolType ConvertHoleType(HoleType holeType)
        {
            foreach (var item in HoleTypeMap)
            {
                if (item.Value == holeType)
                {
                    return item.Key;
                }
            }

            return TALLENEX.StruCam.ToolType.None;
        }

        // CAPTURE - VERY IMPORTANT!
        // Required in order to standardise the Shape Type used on both sides.
        private ShapeType GetShapeTypeFromCode(string code)
        {
            // The code is lower-cased first, so for example "UB", "Ub" and "ub" all match the same
            // case.
            switch (code.ToLower())
            {
                case "ub": // Universal beams
                    {
                        return ShapeType.UniversalBeam;
                    }

                case "uc": // Universal columns
                    {
                        return ShapeType.UniversalColumn;
                    }

                case "rsj": // Rolled steel joists 
                    {
                        return ShapeType.RolledSteelJoists;
                    }

                case "asb": // Asymmetric beam section
                    {
                        return ShapeType.AsymmetricBeamSection;
                    }

                case "rsc": // Rolled steel channels
                    {
                        return ShapeType.RolledSteelChannels;
                    }

                case "pfc": // Parallel flange channels 
                    {
                        return ShapeType.ParallelFlangeChannels;
                    }

                case "rsa": // Right square angles 
                    {
                        return ShapeType.RightSquareAngle;
                    }

                case "chs": // Circular hollow sections 
                    {
                        return ShapeType.CircularHollowSection;
                    }

                case "rod": // Circular sections (round bars). 
                    {
                        return ShapeType.CircularSection;
                    }

                case "shs": // Square hollow sections 
                    {
                        return ShapeType.SquareHollowSection;
                    }

                case "rhs": // Rectangular hollow sections 
                    {
                        return ShapeType.RectangularHollowSection;
                    }

                case "tee": // Tee sections 
                    {
                        return ShapeType.TeeSection;
                    }

                // Three different codes all map to the flat section type.
                case "flat":
                case "plt":
                case "flt": // Flat sections 
                    {
                        return ShapeType.FlatSection;
                    }
                    
            }

            // Any code not listed above, including an empty string, gives Unknown instead of
            // throwing.
            return ShapeType.Unknown;
        }

        #endregion

    }
}
