/*
 * Builds the shared cope-pattern library and answers lookups and match tests against it.
 * BuildLibrary first fills the fields holding line-angle limits, arc quadrant limits, edge
 * patterns and coping-face lists, then calls the component builders and then the library builders,
 * which fill the dictionary that AddPattern, GetPattern and GetAllPatterns work on. The
 * Get...CutPatternFor methods scan that dictionary for a pattern of one kind that fits a face and
 * span. The DelegateMatch_ methods share one signature, and each says whether the extracted cope
 * edges, grouped by face, pass an extra geometric test for a pattern; three of them rest on
 * GetNumIntersectionsToInnerPlateForEdgeOnFaces. The bevel helpers add bevel edge components and
 * bound or set bevel variables from the section thickness.
 */
using System;
using System.Collections.Generic;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Utility;
using TALLENEX.Applications.Cam.Geometry;

namespace TALLENEX.Applications.Cam
{

#region Cope Library


    /// <summary>
    /// This class manages the default library of cope patterns that are share between different cope types.
    /// </summary>
    public partial class CopeLibrary
    {
#region Methods

        /// <summary>
        /// Fills every shared limit, edge pattern and face-list field before any Build call runs,
        /// so a builder that reads one of these fields must stay after this point. The component
        /// builders run before the library builders.
        /// </summary>
        public void BuildLibrary()
        {
            // With 0.01 the near-right-angle limits below come out at 89.99 and 90.01, -90.01 and
            // -89.99, and -0.01 and 0.01.
            double angleTollerance = 0.01d;
            // Passed as the third argument to the three open-range line patterns (any, skew left,
            // skew right). The single-angle line patterns get angleTollerance instead, and the arc
            // patterns get componentTollerance.
            double facesTollerance = 0.0d;
            double componentTollerance = 0.1d;

            mEdgeAngleLimit180 = new LineEdgeLimit(180d);
            mEdgeAngleLimitPlus90 = new LineEdgeLimit(90d);
            mEdgeAngleLimitMinus90 = new LineEdgeLimit(-90d);
            mEdgeAngleLimitZero = new LineEdgeLimit(0d);

            // The Min and Max limits sit just inside and outside each exact angle, so the open
            // ranges below can leave out the exact axis directions.
            mEdgeAngleLimitPlus90Min = new LineEdgeLimit(90d - angleTollerance);
            mEdgeAngleLimitPlus90Max = new LineEdgeLimit(90d + angleTollerance);
            mEdgeAngleLimitMinus90Min = new LineEdgeLimit(-90d - angleTollerance);
            mEdgeAngleLimitMinus90Max = new LineEdgeLimit(-90d + angleTollerance);

            mEdgeAngleLimitZeroMin = new LineEdgeLimit(-angleTollerance);
            mEdgeAngleLimitZeroMax = new LineEdgeLimit(angleTollerance);
            mEdgeAngleLimitZero = new LineEdgeLimit(0.0);



            // Each of these four patterns uses the same exact limit for both of its arguments.
            mEdgeLineVerticalUp = new EdgePattern(mEdgeAngleLimit180, mEdgeAngleLimit180, angleTollerance);
            mEdgeLineVerticalDown = new EdgePattern(mEdgeAngleLimitZero, mEdgeAngleLimitZero, angleTollerance);
            mEdgeLineHorizLeft = new EdgePattern(mEdgeAngleLimitMinus90, mEdgeAngleLimitMinus90, angleTollerance);
            mEdgeLineHorizRight = new EdgePattern(mEdgeAngleLimitPlus90, mEdgeAngleLimitPlus90, angleTollerance);

            // Spans -89.99 to 89.99. Skew left takes the part from -89.99 to -0.01, and skew right
            // takes the part from 0.01 to 89.99. So an edge at exactly 0 falls inside the any
            // range but inside neither skew range.
            mEdgeLineAny = new EdgePattern(mEdgeAngleLimitMinus90Max, mEdgeAngleLimitPlus90Min, facesTollerance);
            mEdgeLineSkewLeft = new EdgePattern(mEdgeAngleLimitMinus90Max, mEdgeAngleLimitZeroMin, facesTollerance);
            mEdgeLineSkewRight = new EdgePattern(mEdgeAngleLimitZeroMax, mEdgeAngleLimitPlus90Min, facesTollerance);

            // Each arc limit is built from a start angle, an end angle and a direction, and only
            // the CloneAndMirrorY result is kept in the field. For example, the bottom-right
            // clockwise limit is the mirror of 0 to 270 clockwise.
            mArcEdgeLimitBRQuadrantCW = new ArcEdgeLimit(0.0, 270.0, CurveDirection.Clockwise).CloneAndMirrorY();
            mArcEdgeLimitBLQuadrantCW = new ArcEdgeLimit(270.0, 180.0, CurveDirection.Clockwise).CloneAndMirrorY();
            mArcEdgeLimitTLQuadrantCW = new ArcEdgeLimit(180.0, 90.0, CurveDirection.Clockwise).CloneAndMirrorY();
            mArcEdgeLimitTRQuadrantCW = new ArcEdgeLimit(90.0, 0.0, CurveDirection.Clockwise).CloneAndMirrorY();

            // The rathole quadrant limits use different angle pairs from the plain quadrant limits
            // of the same name. For example, bottom-right clockwise is 0 to 270 plain but 90 to
            // 180 rathole.
            mArcEdgeLimitBRQuadrantCWRathole = new ArcEdgeLimit(90.0, 180.0, CurveDirection.Clockwise).CloneAndMirrorY();
            mArcEdgeLimitBLQuadrantCWRathole = new ArcEdgeLimit(0.0, 90.0, CurveDirection.Clockwise).CloneAndMirrorY();
            mArcEdgeLimitTLQuadrantCWRathole = new ArcEdgeLimit(270.0, 0.0, CurveDirection.Clockwise).CloneAndMirrorY();
            mArcEdgeLimitTRQuadrantCWRathole = new ArcEdgeLimit(180.0, 270.0, CurveDirection.Clockwise).CloneAndMirrorY();

            mArcEdgeLimitBRQuadrantACW = new ArcEdgeLimit(270.0, 0.0, CurveDirection.AntiClockwise).CloneAndMirrorY();
            mArcEdgeLimitBLQuadrantACW = new ArcEdgeLimit(180.0, 270.0, CurveDirection.AntiClockwise).CloneAndMirrorY();
            mArcEdgeLimitTLQuadrantACW = new ArcEdgeLimit(90.0, 180.0, CurveDirection.AntiClockwise).CloneAndMirrorY();
            mArcEdgeLimitTRQuadrantACW = new ArcEdgeLimit(0.0, 90.0, CurveDirection.AntiClockwise).CloneAndMirrorY();

            mArcEdgeLimitBRQuadrantACWRathole = new ArcEdgeLimit(180.0, 90.0, CurveDirection.AntiClockwise).CloneAndMirrorY();
            mArcEdgeLimitBLQuadrantACWRathole = new ArcEdgeLimit(90.0, 0.0, CurveDirection.AntiClockwise).CloneAndMirrorY();
            mArcEdgeLimitTLQuadrantACWRathole = new ArcEdgeLimit(0.0, 270.0, CurveDirection.AntiClockwise).CloneAndMirrorY();
            mArcEdgeLimitTRQuadrantACWRathole = new ArcEdgeLimit(270.0, 180.0, CurveDirection.AntiClockwise).CloneAndMirrorY();

            // The half limits span 180 degrees, from 90 to 270 or 0 to 180, in either direction,
            // and are mirrored in the same way as the quadrant limits.
            mArcEdgeLimitRHalfCW = new ArcEdgeLimit(90.0, 270.0, CurveDirection.Clockwise).CloneAndMirrorY();
            mArcEdgeLimitLHalfCW = new ArcEdgeLimit(270.0, 90.0, CurveDirection.Clockwise).CloneAndMirrorY();
            mArcEdgeLimitTHalfCW = new ArcEdgeLimit(180.0, 0.0, CurveDirection.Clockwise).CloneAndMirrorY();
            mArcEdgeLimitBHalfCW = new ArcEdgeLimit(0.0, 180.0, CurveDirection.Clockwise).CloneAndMirrorY();

            mArcEdgeLimitRHalfACW = new ArcEdgeLimit(270.0, 90.0, CurveDirection.AntiClockwise).CloneAndMirrorY();
            mArcEdgeLimitLHalfACW = new ArcEdgeLimit(90.0, 270.0, CurveDirection.AntiClockwise).CloneAndMirrorY();
            mArcEdgeLimitTHalfACW = new ArcEdgeLimit(0.0, 180.0, CurveDirection.AntiClockwise).CloneAndMirrorY();
            mArcEdgeLimitBHalfACW = new ArcEdgeLimit(180.0, 0.0, CurveDirection.AntiClockwise).CloneAndMirrorY();

            // Each single-quadrant arc pattern passes the same limit twice and uses
            // componentTollerance.
            mArcEdgeBLQuadrantCW = new EdgePattern(mArcEdgeLimitBLQuadrantCW, mArcEdgeLimitBLQuadrantCW, componentTollerance);
            mArcEdgeBRQuadrantCW = new EdgePattern(mArcEdgeLimitBRQuadrantCW, mArcEdgeLimitBRQuadrantCW, componentTollerance);
            mArcEdgeTLQuadrantCW = new EdgePattern(mArcEdgeLimitTLQuadrantCW, mArcEdgeLimitTLQuadrantCW, componentTollerance);
            mArcEdgeTRQuadrantCW = new EdgePattern(mArcEdgeLimitTRQuadrantCW, mArcEdgeLimitTRQuadrantCW, componentTollerance);

            mArcEdgeBLQuadrantACW = new EdgePattern(mArcEdgeLimitBLQuadrantACW, mArcEdgeLimitBLQuadrantACW, componentTollerance);
            mArcEdgeBRQuadrantACW = new EdgePattern(mArcEdgeLimitBRQuadrantACW, mArcEdgeLimitBRQuadrantACW, componentTollerance);
            mArcEdgeTLQuadrantACW = new EdgePattern(mArcEdgeLimitTLQuadrantACW, mArcEdgeLimitTLQuadrantACW, componentTollerance);
            mArcEdgeTRQuadrantACW = new EdgePattern(mArcEdgeLimitTRQuadrantACW, mArcEdgeLimitTRQuadrantACW, componentTollerance);

            mArcEdgeBLQuadrantCWRathole = new EdgePattern(mArcEdgeLimitBLQuadrantCWRathole, mArcEdgeLimitBLQuadrantCWRathole, componentTollerance);
            mArcEdgeBRQuadrantCWRathole = new EdgePattern(mArcEdgeLimitBRQuadrantCWRathole, mArcEdgeLimitBRQuadrantCWRathole, componentTollerance);
            mArcEdgeTLQuadrantCWRathole = new EdgePattern(mArcEdgeLimitTLQuadrantCWRathole, mArcEdgeLimitTLQuadrantCWRathole, componentTollerance);
            mArcEdgeTRQuadrantCWRathole = new EdgePattern(mArcEdgeLimitTRQuadrantCWRathole, mArcEdgeLimitTRQuadrantCWRathole, componentTollerance);

            mArcEdgeBLQuadrantACWRathole = new EdgePattern(mArcEdgeLimitBLQuadrantACWRathole, mArcEdgeLimitBLQuadrantACWRathole, componentTollerance);
            mArcEdgeBRQuadrantACWRathole = new EdgePattern(mArcEdgeLimitBRQuadrantACWRathole, mArcEdgeLimitBRQuadrantACWRathole, componentTollerance);
            mArcEdgeTLQuadrantACWRathole = new EdgePattern(mArcEdgeLimitTLQuadrantACWRathole, mArcEdgeLimitTLQuadrantACWRathole, componentTollerance);
            mArcEdgeTRQuadrantACWRathole = new EdgePattern(mArcEdgeLimitTRQuadrantACWRathole, mArcEdgeLimitTRQuadrantACWRathole, componentTollerance);

            // The opposite-quadrant half patterns pair two different quadrant limits. The pair
            // order follows the direction: the left half is bottom-left then top-left for
            // clockwise, but top-left then bottom-left for anticlockwise.
            mArcEdgeLHalfOppositeQuadrantsCW = new EdgePattern(mArcEdgeLimitBLQuadrantCW, mArcEdgeLimitTLQuadrantCW, componentTollerance);
            mArcEdgeRHalfOppositeQuadrantsCW = new EdgePattern(mArcEdgeLimitTRQuadrantCW, mArcEdgeLimitBRQuadrantCW, componentTollerance);
            mArcEdgeTHalfOppositeQuadrantsCW = new EdgePattern(mArcEdgeLimitTLQuadrantCW, mArcEdgeLimitTRQuadrantCW, componentTollerance);
            mArcEdgeBHalfOppositeQuadrantsCW = new EdgePattern(mArcEdgeLimitBRQuadrantCW, mArcEdgeLimitBLQuadrantCW, componentTollerance);

            mArcEdgeLHalfOppositeQuadrantsACW = new EdgePattern(mArcEdgeLimitTLQuadrantACW, mArcEdgeLimitBLQuadrantACW, componentTollerance);
            mArcEdgeRHalfOppositeQuadrantsACW = new EdgePattern(mArcEdgeLimitBRQuadrantACW, mArcEdgeLimitTRQuadrantACW, componentTollerance);
            mArcEdgeTHalfOppositeQuadrantsACW = new EdgePattern(mArcEdgeLimitTRQuadrantACW, mArcEdgeLimitTLQuadrantACW, componentTollerance);
            mArcEdgeBHalfOppositeQuadrantsACW = new EdgePattern(mArcEdgeLimitBLQuadrantACW, mArcEdgeLimitBRQuadrantACW, componentTollerance);

            // The two all-face lists hold the same four faces in different orders. Order can
            // matter to code that reads the first coping axis, such as
            // DelegateMatch_MustBeSymetricalInYaxis.
            mCopingAxisAll_WebFirst = new List<FaceType>() { FaceType.WebFront, FaceType.WebRear, FaceType.BotFlange, FaceType.TopFlange };
            mCopingAxisAll_FlangesFirst = new List<FaceType>() { FaceType.BotFlange, FaceType.TopFlange, FaceType.WebFront, FaceType.WebRear };

            mCopingAxisBotFlangeAndWebFront = new List<FaceType>() { FaceType.BotFlange, FaceType.WebFront };
            mCopingAxisBotFlangeAndWebRear = new List<FaceType>() { FaceType.BotFlange, FaceType.WebRear };
            mCopingAxisTopFlangeAndWebFront = new List<FaceType>() { FaceType.TopFlange, FaceType.WebFront };
            mCopingAxisTopFlangeAndWebRear = new List<FaceType>() { FaceType.TopFlange, FaceType.WebRear };

            mCopingAxisFlanges = new List<FaceType>() { FaceType.BotFlange, FaceType.TopFlange };
            // Same two flanges as mCopingAxisFlanges, with the top flange first.
            mCopingAxisFlangesTopFirst = new List<FaceType>() { FaceType.TopFlange, FaceType.BotFlange };

            mCopingAxisWeb = new List<FaceType>() { FaceType.WebFront, FaceType.WebRear };

            // Build the individual source components and patterns of the library first
            BuildNotchSquareCornerComponents();
            BuildNotchSquareCornerRatholeComponents();
            BuildNotchSquareCentreComponents();
            BuildNotchSquareCentreRatholeComponents();
            BuildNotchChamferedCornerComponents();
            BuildNotchSquareMidComponents();
            BuildNotchSquareMidRatholeComponents();
            BuildRoundedCornerComponents();

            // Build the library of cope patterns here....
            BuildMitreLibrary();
            BuildFicepLibrary();
            BuildNotchSquareCentreLibrary();
            BuildNotchSquareCentreRatholeLibrary();
            BuildGalvoLinLibrary(); // the built library of the IDFicepHFL patterns
            BuildBevelledDoubleChamferLibrary();
            BuildNotchSquareCornerLibrary();
            BuildNotchSquareCornerRatholeLibrary();
            BuildNotchChamferedCornerLibrary();
            BuildRoundedCornerLibrary();
            BuildNotchSquareMidLibrary();
            BuildNotchSquareMidRatholeLibrary();
            BuildNoneLibrary();
            BuildDeprecatedLibrary();
            BuildHangingVShapeLibrary();
            BuildUnknownLibrary();
            BuildTestLibrary();
        }

        /// <summary>
        /// Keys the pattern by its ID. Dictionary.Add throws ArgumentException if a pattern with
        /// the same ID is already stored, so every built pattern needs a distinct ID.
        /// </summary>
        public void AddPattern(CopePattern pattern)
        {
            mLibrary.Add(pattern.ID, pattern);
        }

        /// <summary>
        /// Returns null instead of throwing when no pattern has this ID.
        /// </summary>
        public CopePattern GetPattern(string name)
        {
            CopePattern result = null;

            if (mLibrary.ContainsKey(name))
            {
                result = mLibrary[name];
            }

            return result;
        }

        /// <summary>
        /// Returns the first None-cut pattern, in the dictionary's enumeration order, that
        /// implements the face and span with the third argument true. Returns null if none does. If
        /// several patterns qualify, which one is returned depends on that enumeration order.
        /// </summary>
        public CopePattern GetNoneCutPatternFor(FaceType face, CopeSpan span)
        {
            CopePattern result = null;

            foreach (CopePattern p in mLibrary.Values)
            {
                if (p.IsNoneCutPattern() && p.ImplementsFaceAndSpan(face, span, true))
                {
                    result = p;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Same first-match scan as GetNoneCutPatternFor, except that the span is fixed at Full and
        /// the pattern must also support the shape type.
        /// </summary>
        public CopePattern GetMitreCutPatternFor(ShapeType shapeType, FaceType face)
        {
            CopePattern result = null;

            foreach (CopePattern p in mLibrary.Values)
            {
                if (p.IsMitreCutPattern() && p.SupportsShapeType(shapeType) && p.ImplementsFaceAndSpan(face, CopeSpan.Full, true))
                {
                    result = p;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Same first-match scan as GetNoneCutPatternFor, restricted to Unknown-cut patterns.
        /// </summary>
        public CopePattern GetUnknownCutPatternFor(FaceType face, CopeSpan span)
        {
            CopePattern result = null;

            foreach (CopePattern p in mLibrary.Values)
            {
                if (p.IsUnknownCutPattern() && p.ImplementsFaceAndSpan(face, span, true))
                {
                    result = p;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the live dictionary itself, so changes a caller makes to it change the library.
        /// </summary>
        public Dictionary<string, CopePattern> GetAllPatterns()
        {
            return mLibrary;
        }

        /// <summary>
        /// Rejects every input, whatever the arguments.
        /// </summary>
        public bool DelegateMatch_Never(Dictionary<FaceType, List<Edge2D>> extractedCopeEdges, CopePattern copePattern, Cope cope, CopeSide copeSide, List<ValueType> delegateParams)
        {
            return false;
        }

        /// <summary>
        /// Matches only when the helper returned at least one count and every count is zero. For
        /// example, [0, 0] matches, [0, 1] does not, and an empty list does not, because the
        /// initial value is false.
        /// </summary>
        public bool DelegateMatch_EdgeDoesNotIntersectsAnyFaceOfAnyInnerPlate(Dictionary<FaceType, List<Edge2D>> extractedCopeEdges, CopePattern copePattern, Cope cope, CopeSide copeSide, List<ValueType> delegateParams)
        {
            List<int> intersectionCounts = GetNumIntersectionsToInnerPlateForEdgeOnFaces(extractedCopeEdges, copePattern, cope, copeSide, delegateParams);
            bool matches = (intersectionCounts.Count > 0);

            foreach (int count in intersectionCounts)
            {
                matches &= (count == 0);
            }

            return matches;
        }

        /// <summary>
        /// Matches when any count is positive. Counts of [0, 3] match, and an empty list gives
        /// false.
        /// </summary>
        public bool DelegateMatch_EdgeIntersectsAnyFaceOfAnyInnerPlate(Dictionary<FaceType, List<Edge2D>> extractedCopeEdges, CopePattern copePattern, Cope cope, CopeSide copeSide, List<ValueType> delegateParams)
        {
            List<int> intersectionCounts = GetNumIntersectionsToInnerPlateForEdgeOnFaces(extractedCopeEdges, copePattern, cope, copeSide, delegateParams);
            // This is true only when at least one checked plate has a non-zero count, because
            // every checked plate adds an entry even when its count is zero.
            bool matches = false;

            foreach (int count in intersectionCounts)
            {
                matches |= (count > 0);
            }

            return matches;
        }

        /// <summary>
        /// Looks for a count of exactly 2, the first such count ending the scan. Counts of [1, 3]
        /// do not match, and [0, 2] does.
        /// </summary>
        public bool DelegateMatch_EdgeIntersectsBothFacesOfAnyInnerPlate(Dictionary<FaceType, List<Edge2D>> extractedCopeEdges, CopePattern copePattern, Cope cope, CopeSide copeSide, List<ValueType> delegateParams)
        {
            List<int> intersectionCounts = GetNumIntersectionsToInnerPlateForEdgeOnFaces(extractedCopeEdges, copePattern, cope, copeSide, delegateParams);
            bool matches = false;

            foreach (int count in intersectionCounts)
            {
                if (count == 2)
                {
                    matches = true;
                    break;
                }
            }

            return matches;
        }

        /// <summary>
        /// Ensure we do not get one face on the left and one vertex on the right
        /// </summary>
        public bool DelegateMatch_AnyVertexMustSitOnLeftOrRightSideOfPiece(Dictionary<FaceType, List<Edge2D>> extractedCopeEdges, CopePattern copePattern, Cope cope, CopeSide copeSide, List<ValueType> delegateParams)
        {
            // Checks the faces that pass every test, and for each one requires at least one edge
            // endpoint at the chosen end of the piece.
            PieceView pieceView = cope.PieceView;
            int numFacesToCheck = 0;
            int numFacesMatchedLeftOrRight = 0;

            if (pieceView != null)
            {
                // A left cope compares vertex X against 0. Any other side compares it against the
                // piece length.
                double xPos = (copeSide == CopeSide.Left) ? 0 : pieceView.PieceLength;

                foreach (FaceType face in Cope.AllFaces)
                {
                    // Web faces always take part. Flange faces take part only when the piece view
                    // reports flanges.
                    bool faceApplies = (face == FaceType.WebFront || face == FaceType.WebRear) || (pieceView.HasFlanges() && (face == FaceType.TopFlange || face == FaceType.BotFlange));
                    bool faceExistsAnywhereInCurrentCopingAxis = copePattern.CopingAxes.Contains(face);

                    if (faceApplies)
                    {
                        // A face is checked only if it is in the coping axes, has extracted edges
                        // and has a profile pattern. Faces that fail any of these tests are left
                        // out of both counters.
                        if (faceExistsAnywhereInCurrentCopingAxis && extractedCopeEdges.ContainsKey(face) && copePattern.ProfilePatterns.ContainsKey(face))
                        {
                            bool leftOrRightVertexFound = false;
                            List<Edge2D> edges = extractedCopeEdges[face];

                            foreach (Edge2D edge in edges)
                            {
                                // The start and end X of each edge are both tested. The scan stops
                                // at the first edge that has an endpoint within tolerance of xPos.
                                leftOrRightVertexFound |= PosWithinEndOfPieceTolerence(edge.StartVertex.Position.X, xPos);
                                leftOrRightVertexFound |= PosWithinEndOfPieceTolerence(edge.EndVertex.Position.X, xPos);

                                if (leftOrRightVertexFound)
                                {
                                    break;
                                }
                            }

                            numFacesToCheck++;

                            if (leftOrRightVertexFound)
                            {
                                numFacesMatchedLeftOrRight++;
                            }
                        }
                    }
                }
            }

            // True when every checked face found an end vertex. With no checked faces, or no piece
            // view, the counts are 0 == 0, so this also gives true.
            return (numFacesMatchedLeftOrRight == numFacesToCheck);
        }

        /// <summary>
        /// Tests whether the edges of the first coping-axis face mirror each other about the
        /// profile's Y flip. Returns true when there is no piece view or that face has no extracted
        /// edges.
        /// </summary>
        public bool DelegateMatch_MustBeSymetricalInYaxis(Dictionary<FaceType, List<Edge2D>> extractedCopeEdges, CopePattern copePattern, Cope cope, CopeSide copeSide, List<ValueType> delegateParams)
        {
            bool matches = true;
            PieceView pieceView = cope.PieceView;

            if (pieceView != null)
            {
                FaceType face = copePattern.CopingAxes[0];

                if (extractedCopeEdges.ContainsKey(face))
                {
                    double coordTolerence = 0.02;
                    double height = pieceView.GetProfileView(face).ProfileSize.Y;
                    List<Edge2D> edgesVeryTopTobot = extractedCopeEdges[face];

                    // Clearing the low bit and halving gives the number of mirrored pairs. For 5
                    // edges this gives 4 / 2 = 2 pairs, (0,4) and (1,3), and edge 2 is left over
                    // as the middle.
                    int numTop = (edgesVeryTopTobot.Count & 0xfffe) / 2;

                    // Chunk into two halves, inner and outer face (reflection of each other in Y plane)
                    for (int i = 0; i < numTop; i++)
                    {
                        // FlipInProfileY is applied to the Clone results rather than to the list
                        // entries, and the edge taken from the far end of the list is the one
                        // flipped.
                        Edge2D possibleMatchOuter = edgesVeryTopTobot[i].Clone();
                        Edge2D possibleMatchInner = edgesVeryTopTobot[edgesVeryTopTobot.Count - 1 - i].Clone();

                        possibleMatchInner.FlipInProfileY(height);

                        // A pair fails when one edge is an arc and the other is not.
                        if ((possibleMatchOuter is ArcEdge2D) != (possibleMatchInner is ArcEdge2D))
                        {
                            matches = false;
                            break;
                        }

                        // Start is compared with start and end with end after the flip, and each
                        // distance must be at most 0.02.
                        double startVertexDist = (possibleMatchOuter.StartVertex.Position - possibleMatchInner.StartVertex.Position).Length();
                        double endVertexDist = (possibleMatchOuter.EndVertex.Position - possibleMatchInner.EndVertex.Position).Length();

                        if (startVertexDist > coordTolerence || endVertexDist > coordTolerence)
                        {
                            matches = false;
                            break;
                        }
                    }

                    // For an odd count, the middle edge must land on itself within 0.02 once
                    // flipped.
                    if (matches && ((edgesVeryTopTobot.Count & 1) == 1))
                    {
                        Edge2D possibleMatchOuter = edgesVeryTopTobot[numTop].Clone();
                        Edge2D possibleMatchInner = edgesVeryTopTobot[numTop].Clone();

                        possibleMatchInner.FlipInProfileY(height);

                        double startVertexDist = (possibleMatchOuter.StartVertex.Position - possibleMatchInner.StartVertex.Position).Length();
                        double endVertexDist = (possibleMatchOuter.EndVertex.Position - possibleMatchInner.EndVertex.Position).Length();

                        if (startVertexDist > coordTolerence || endVertexDist > coordTolerence)
                        {
                            matches = false;
                        }
                    }
                }
            }

            return matches;
        }

        /// <summary>
        /// Checks WebFront and BotFlange. Each one that passes the axis, edge and profile-pattern
        /// tests must have its flipped, reversed edges match its shared face edge for edge.
        /// </summary>
        public bool DelegateMatch_CopingAxisEdgesMustCutThrough(Dictionary<FaceType, List<Edge2D>> extractedCopeEdges, CopePattern copePattern, Cope cope, CopeSide copeSide, List<ValueType> delegateParams)
        {
            PieceView pieceView = cope.PieceView;
            int numFacesToCheck = 0;
            int numFacesMatchedThroughGeom = 0;

            if (pieceView != null)
            {
                List<FaceType> faces = new List<FaceType> { FaceType.WebFront, FaceType.BotFlange };

                foreach (FaceType face in faces)
                {
                    bool faceExistsAnywhereInCurrentCopingAxis = copePattern.CopingAxes.Contains(face);

                    if (faceExistsAnywhereInCurrentCopingAxis && extractedCopeEdges.ContainsKey(face) && copePattern.ProfilePatterns.ContainsKey(face))
                    {
                        numFacesToCheck++;
                        // A face counts as checked even when its shared face then fails the same
                        // three tests. Such a face stays unmatched, so the method returns false.
                        FaceType oppositeFace = FaceTypeFunctions.GetSharedFaceType(face);

                        if (copePattern.CopingAxes.Contains(oppositeFace) && extractedCopeEdges.ContainsKey(oppositeFace) && copePattern.ProfilePatterns.ContainsKey(oppositeFace))
                        {
                            bool matchesGeomThrough = false;
                            double height = pieceView.GetProfileView(face).ProfileSize.Y;
                            List<Edge2D> flippedEdges = new List<Edge2D>();

                            foreach (Edge2D baseEdge in extractedCopeEdges[face])
                            {
                                Edge2D flippedEdge = baseEdge.Clone();

                                // Every edge of the face is flipped in profile Y using that face's
                                // profile height.
                                flippedEdge.FlipInProfileY(height);
                                flippedEdges.Add(flippedEdge);
                            }

                            // After the reverse, the flip of the face's last edge is compared with
                            // the shared face's first edge. With 3 edges, face edge 2 pairs with
                            // opposite edge 0, and face edge 0 pairs with opposite edge 2.
                            flippedEdges.Reverse();

                            List<Edge2D> oppositeEdges = extractedCopeEdges[oppositeFace];

                            // Lists of different lengths leave matchesGeomThrough false, so the
                            // face fails without any edge comparison.
                            if (flippedEdges.Count == oppositeEdges.Count)
                            {
                                double coordTolerence = 0.02;

                                matchesGeomThrough = true;

                                for (int i = 0; i < flippedEdges.Count; i++)
                                {
                                    Edge2D thisEdge = flippedEdges[i];
                                    Edge2D thatEdge = oppositeEdges[i];

                                    if (thisEdge.Matches(thatEdge, coordTolerence) == false)
                                    {
                                        matchesGeomThrough = false;
                                        break;
                                    }
                                }
                            }

                            if (matchesGeomThrough)
                            {
                                numFacesMatchedThroughGeom++;
                            }
                        }
                    }
                }
            }

            // True when every checked face matched. With nothing checked, or no piece view, this
            // gives 0 == 0 and so true.
            return (numFacesMatchedThroughGeom == numFacesToCheck);
        }

        /// <summary>
        /// delegateParams must start with one or more boxed FaceType values, followed by a boxed
        /// int edge index. Entries after the index are not read.
        /// </summary>
        public List<int> GetNumIntersectionsToInnerPlateForEdgeOnFaces(Dictionary<FaceType, List<Edge2D>> extractedCopeEdges, CopePattern copePattern, Cope cope, CopeSide copeSide, List<ValueType> delegateParams)
        {
            List<int> results = new List<int>();

            // Fewer than two entries cannot hold a face and an index, so this throws.
            if (delegateParams.Count < 2)
            {
                throw new Exception("GetNumIntersectionsToInnerPlateForEdgeOnFaces - Incorrect number of params");
            }

            int index = 0;
            List<FaceType> faces = new List<FaceType>();

            for (; index < delegateParams.Count; ++index)
            {
                // Collection stops at the first entry whose runtime type is not exactly FaceType.
                // That entry is taken as the edge index.
                if (delegateParams[index].GetType() != typeof(FaceType))
                {
                    break;
                }

                faces.Add((FaceType)delegateParams[index]);
            }

            // Unboxing requires that entry to be a boxed int. Any other boxed type makes the cast
            // throw.
            int edgeIndex = (int)delegateParams[index++];

            foreach (FaceType face in faces)
            {
                // Faces the pattern does not implement, or that have no extracted edges, add no
                // counts.
                if (copePattern.ImplementsFace(face) && extractedCopeEdges.ContainsKey(face))
                {
                    List<Edge2D> edges = extractedCopeEdges[face];
                    CopeSpan copeSpan = copePattern.ProfilePatterns[face].Span;
                    // For a Bot span the index counts back from the end of the list. With 5 edges
                    // and edgeIndex 1 the search index is 5 - (1 + 1) = 3; for any other span it
                    // stays 1.
                    int searchIndex = (copeSpan == CopeSpan.Bot) ? ((edges.Count - (1 + edgeIndex))) : (edgeIndex);

                    // An index past the end of a short edge list is skipped, so that face adds no
                    // counts. A negative search index is skipped the same way.
                    if (searchIndex >= 0 && searchIndex < edges.Count)
                    {
                        // The chosen edge is wrapped in a one-item list to fit the argument of
                        // GatherIntersections.
                        List<Edge2D> edgeList = new List<Edge2D>();
                        edgeList.Add(edges[searchIndex]);

                        ProfileView pv = cope.PieceView.GetProfileView(face);

                        // Adds one count per internal plate of the face's profile view, in plate
                        // order. A face with no plates adds nothing, so the whole result can be
                        // empty.
                        foreach (InternalPlateDef plate in pv.InternalPlates)
                        {
                            InternalPlateIntersection plateIntersection = new InternalPlateIntersection(plate);

                            plateIntersection.GatherIntersections(copeSide, edgeList, InternalPlateIntersection.TypeMask.Origins);
                            results.Add(plateIntersection.NumFaceIntersectionsFound);
                        }
                    }
                }
            }

            return (results);
        }

        /// <summary>
        /// Adds two component definitions for one bevel on one face. The first pairs the A angle
        /// and depth, and the second pairs the B angle and depth.
        /// </summary>
        private void AddBevelEdgeComponents(CopePattern toPattern, FaceType face, int bevelIndex, int edgeIndex)
        {
            // Indexing the face-code dictionary throws KeyNotFoundException for a face it does not
            // hold.
            string faceCode = FaceTypeToFaceCode[face];

            // In-plane Bevel angle & Bevel depth
            toPattern.AddEdgeComponents(new string[] { "bevel" + bevelIndex + edgeIndex + "AngleA=" + faceCode + edgeIndex + ".bevelAngleA", "bevel" + bevelIndex + edgeIndex + "DepthA=" + faceCode + edgeIndex + ".bevelDepthA" });

            // Out-of-plane Bevel angle & depth
            toPattern.AddEdgeComponents(new string[] { "bevel" + bevelIndex + edgeIndex + "AngleB=" + faceCode + edgeIndex + ".bevelAngleB", "bevel" + bevelIndex + edgeIndex + "DepthB=" + faceCode + edgeIndex + ".bevelDepthB" });
        }

        /// <summary>
        /// Sets the bounds for whichever of the four named bevel variables var is, and leaves min
        /// and max as they were for any other name. changed is never set, so the return is false on
        /// every path and only min and max carry a result.
        /// </summary>
        private bool Delegate_BevelVariableBounds(CopeVariable var, ref double min, ref double max, string bevelAngleAVariableName, string bevelSpanAVariableName, string bevelAngleBVariableName, string bevelSpanBVariableName)
        {
            bool changed = false;

            if (var.NameIs(bevelAngleAVariableName))
            {
                // The A bevel angle ranges from 0 to 89, and the B angle ranges from -89 to 0.
                min = 0.0;
                max = 89.0;
            }
            else if (var.NameIs(bevelAngleBVariableName))
            {
                min = -89.0;
                max = 0.0;
            }
            else
            {
                FaceType face = var.GetCopingFace();
                // Web variables use the web thickness and all other faces use the flange
                // thickness. This is computed before the span names are tested.
                double thickness = (face == FaceType.WebFront || face == FaceType.WebRear) ? var.Cope.PieceView.OriginalPiece.Section.WebThickness : var.Cope.PieceView.OriginalPiece.Section.FlangeThickness;

                if (var.NameIs(bevelSpanAVariableName))
                {
                    double origSecondDepth = 0.0;

                    if (bevelSpanBVariableName != null)
                    {
                        CopeVariable secondDepthVar;

                        var.GetCoVariable(bevelSpanBVariableName, out secondDepthVar);
                        origSecondDepth = secondDepthVar.Value;
                    }

                    min = 0.0;
                    // The A depth may use only what the current B depth leaves of the thickness.
                    // With thickness 10 and B depth 3, max is 7. With no B name given, max is the
                    // full thickness.
                    max = thickness - origSecondDepth;
                }
                else if (var.NameIs(bevelSpanBVariableName))
                {
                    double origFirstDepth = 0.0;

                    if (bevelSpanAVariableName != null)
                    {
                        CopeVariable firstDepthVar;

                        var.GetCoVariable(bevelSpanAVariableName, out firstDepthVar);
                        origFirstDepth = firstDepthVar.Value;
                    }

                    min = 0.0;
                    // Mirrors the A case, so the two depths together stay within the thickness.
                    max = thickness - origFirstDepth;
                }
            }

            return (changed);
        }

        /// <summary>
        /// Runs only when var is the named angle or depth variable. It pushes that angle and depth
        /// into the pattern's bevel edge components and, when plate names are given, also into the
        /// inner-plate height and width components.
        /// </summary>
        private void DelegateSet_Bevel(CopeVariable var, int bevelIndex, string bevelAngleVariableName, string bevelDepthVariableName, string innerPlateHeightTopName = null, string innerPlateHeightMidName = null, string innerPlateHeightBotName = null, string innerPlateWidthTopName = null, string innerPlateWidthBotName = null)
        {
            if (var.NameIs(bevelAngleVariableName) || var.NameIs(bevelDepthVariableName))
            {
                CopeVariable angleVar;
                CopeVariable depthVar;

                var.GetCoVariable(bevelAngleVariableName, out angleVar);
                var.GetCoVariable(bevelDepthVariableName, out depthVar);

                double bevelDepth = depthVar.Value;
                double bevelAngle = angleVar.Value;

                // A zero angle or a zero depth means no bevel, so both are written as zero.
                if (bevelAngle == 0.0 || bevelDepth == 0.0)
                {
                    bevelAngle = bevelDepth = 0.0;
                }

                if (bevelAngle > 0.0)
                {
                    FaceType face = depthVar.GetCopingFace();
                    double thickness = (face == FaceType.WebFront || face == FaceType.WebRear) ? var.Cope.PieceView.OriginalPiece.Section.WebThickness : var.Cope.PieceView.OriginalPiece.Section.FlangeThickness;
                    // For a positive angle the depth written is the rest of the thickness. With
                    // thickness 12 and depth 4, the components get 8. A negative angle keeps the
                    // depth as entered.
                    bevelDepth = thickness - bevelDepth;
                }

                // Every BevelAngleA and BevelAngleB component listed in the angle variable's
                // pattern diagram gets the same angle.
                foreach (string componentReferenceName in angleVar.Pattern.DiagramComponents)
                {
                    CopeEdgeComponent component = angleVar.EdgeComponents[componentReferenceName];

                    if (component.ComponentType == CopeEdgeComponent.Component.BevelAngleA || component.ComponentType == CopeEdgeComponent.Component.BevelAngleB)
                    {
                        component.SetComponentValue(bevelAngle);
                    }
                }

                // Every BevelDepthA and BevelDepthB component listed in the depth variable's
                // pattern diagram gets the same depth.
                foreach (string componentReferenceName in depthVar.Pattern.DiagramComponents)
                {
                    CopeEdgeComponent component = depthVar.EdgeComponents[componentReferenceName];

                    if (component.ComponentType == CopeEdgeComponent.Component.BevelDepthA || component.ComponentType == CopeEdgeComponent.Component.BevelDepthB)
                    {
                        component.SetComponentValue(bevelDepth);
                    }
                }

                // All five plate component names are read whenever the top height name is given.
                if (innerPlateHeightTopName != null)
                {
                    // This part starts again from the raw variable values, so the
                    // thickness-adjusted depth written above is not used here.
                    double bevelAngleRad = angleVar.Value * (Math.PI / 180.0);
                    double rhd = depthVar.Value;

                    if (bevelAngleRad == 0.0 || rhd == 0.0)
                    {
                        bevelAngleRad = rhd = 0.0;
                    }

                    FaceType face = var.EdgeComponents[innerPlateHeightTopName].FaceType;
                    ProfileView pv = var.Cope.PieceView.GetProfileView(face);
                    double pfh = pv.ProfileSize.Y;
                    // Plate width is tan(angle) times the depth. At 45 degrees and depth 5 the
                    // width is 5; at zero angle or zero depth both width and depth are 0.
                    double ipw = (Math.Tan(bevelAngleRad) * rhd);

                    var.EdgeComponents[innerPlateHeightTopName].SetComponentValue(rhd);
                    // The top and bottom heights take the depth, and the middle takes what is left
                    // of the profile height. With a profile height of 100 and depth 5, these are
                    // 5, 90 and 5.
                    var.EdgeComponents[innerPlateHeightMidName].SetComponentValue(pfh - rhd * 2);
                    var.EdgeComponents[innerPlateHeightBotName].SetComponentValue(rhd);

                    var.EdgeComponents[innerPlateWidthTopName].SetComponentValue(ipw);
                    var.EdgeComponents[innerPlateWidthBotName].SetComponentValue(ipw);
                }
            }
        }

#endregion
    }

#endregion
}
