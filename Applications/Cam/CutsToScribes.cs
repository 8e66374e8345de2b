/*
 * Turns the cut outlines on a piece view into scribe lines. It first adjusts square notch copes:
 * it gives a zero notch radius a default value and, if set, adds holes at the notch arc centres.
 * It then collects the cut edges on the faces chosen to receive scribes and removes the cuts,
 * either the selected cope or all cuts. Each edge is then clipped against clearance regions: tool
 * zones around internal plates, rings around holes, and strips along the piece contours. The
 * surviving pieces are added to the piece view as dashed scribes. Clipping works on fractions
 * along an edge, from 0 at its start to 1 at its end: `GetEdgeIntersectionDistances` records where
 * the edge enters or leaves a region, and `ClipScribeEdge` walks those events to keep the
 * stretches that lie outside every region.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using TALLENEX.Shared.Utility;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Controls;
using TALLENEX.StruCam;
using TALLENEX.CamDstv;
using static TALLENEX.DSTV.DstvUtility;
using TALLENEX.Applications.Cam.Geometry;

namespace TALLENEX.Applications.Cam
{
    /// <summary>
    /// Works on one piece view at a time. Its settings come from an options file read in the
    /// constructor, and the properties can change them afterwards.
    /// </summary>
    public class CutsToScribes
    {
        #region Fields

        /// <summary>
        /// The piece whose cuts are read, removed and replaced by scribes. Holes, scribes and cut
        /// changes are all applied through it.
        /// </summary>
        protected PieceView mPieceView;
        /// <summary>
        /// Cope data of `mPieceView`. The constructor and the `PieceView` setter keep it in step
        /// with the view, so code here can use it without reading `mPieceView.Cope` each time.
        /// </summary>
        protected Cope mCope;
        /// <summary>
        /// When true, each notch arc with a positive radius on a square notch pattern gets a
        /// regular hole at its centre whose diameter is twice the arc radius.
        /// </summary>
        protected bool mDrillHolesForNotchRoundingRadius;
        /// <summary>
        /// Radius given to a square notch radius variable whose value is exactly zero. A value of
        /// zero turns this step off.
        /// </summary>
        protected double mDefaultNotchRoundingRadiusWhereZero;
        /// <summary>
        /// The constructor always overwrites these initial values, either with the defaults in its
        /// locals or with the values from the settings file.
        /// </summary>
        protected double mMinDistanceToHole = 5;
        protected double mMinDistanceToEdge = 5;
        protected double mToolSafetyMargin = 3;
        protected double mToolDiameter = 68;
        /// <summary>
        /// Passed to `Scribe.CreateDashesInContour` for every scribe that is kept. The constructor
        /// sets it to 1 or 0 from the settings flag.
        /// </summary>
        protected int mPreferredNumberOfLineDashesPerEdge = 1;

        #endregion

        #region Construction

        /// <summary>
        /// Reads the options file once. If it cannot be read, the local defaults below are used,
        /// and the dash count stays 0 so scribe lines are not dashed.
        /// </summary>
        public CutsToScribes(PieceView pieceView)
        {
            double minDistanceToHole = 5;
            double minDistanceToEdge = 5;
            double toolSafetyMargin = 3;
            double toolDiameter = 68;
            double defaultNotchRoundingRadiusWhereZero = 0;
            bool drillHolesForNotchRoundingRadius = false;

            // The options file lives in a fixed subfolder of the machine-wide common application
            // data folder, so every user of the machine reads the same settings.
            string shareDocsFolder = System.IO.Path.Combine(
                System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData),
                @"Contoso Software\BIMReview\");

            string bimReviewOptionsFile = System.IO.Path.Combine(shareDocsFolder, "BIMReviewOptions.xml");
            SettingsFile bimReviewOptionsSetting = new SettingsFile(bimReviewOptionsFile);

            int preferredNumberOfLineDashesPerEdge = 0;
            // All six keys are read only when `Read` succeeds. Each value is cast straight to
            // `double` or `bool`, so the file must hold every key with a value of that type.
            if (bimReviewOptionsSetting.Read())
            {
                minDistanceToHole = (double)bimReviewOptionsSetting["MinimumHoleDistance"];
                minDistanceToEdge = (double)bimReviewOptionsSetting["MinimumEdgeDistance"];
                toolDiameter = (double)bimReviewOptionsSetting["ToolDiameter"];
                toolSafetyMargin = (double)bimReviewOptionsSetting["ToolSafetyMargin"];
                defaultNotchRoundingRadiusWhereZero = (double)bimReviewOptionsSetting["DefaultNotchRoundingRadius"];
                drillHolesForNotchRoundingRadius = (bool)bimReviewOptionsSetting["DrillHolesAtNotchRoundingRadius"];
                // A yes or no setting becomes a count: dashed scribes use one dash per edge, and
                // plain ones pass 0.
                preferredNumberOfLineDashesPerEdge = (bool)bimReviewOptionsSetting["UseDashedScribeLines"] ? 1 : 0;
            }

            // `pieceView.Cope` is read without a null check, so the constructor needs a non-null
            // view.
            mPieceView = pieceView;
            mCope = pieceView.Cope;
            mMinDistanceToHole = minDistanceToHole;
            mMinDistanceToEdge = minDistanceToEdge;
            mToolSafetyMargin = toolSafetyMargin;
            mToolDiameter = toolDiameter;
            mPreferredNumberOfLineDashesPerEdge = preferredNumberOfLineDashesPerEdge;
            mDrillHolesForNotchRoundingRadius = drillHolesForNotchRoundingRadius;
            mDefaultNotchRoundingRadiusWhereZero = defaultNotchRoundingRadiusWhereZero;
        }

        #endregion

        #region Public Properties

        public PieceView PieceView
        {
            get { return mPieceView; }
            // Setting the view also refreshes the cached cope. Setting null clears both, so later
            // calls that use `mCope` see null instead of the cope of the old view.
            set
            {
                mPieceView = value;
                mCope = mPieceView == null ? null : mPieceView.Cope;
            }
        }
        public double MinDistanceToHole
        {
            get { return mMinDistanceToHole; }
            set { mMinDistanceToHole = value; }
        }
        public double MinDistanceToEdge
        {
            get { return mMinDistanceToEdge; }
            set { mMinDistanceToEdge = value; }
        }
        public double ToolSafetyMargin
        {
            get { return mToolSafetyMargin; }
            set { mToolSafetyMargin = value; }
        }
        public double ToolDiameter
        {
            get { return mToolDiameter; }
            set { mToolDiameter = value; }
        }
        public int PreferredNumberOfLineDashesPerEdge
        {
            get { return mPreferredNumberOfLineDashesPerEdge; }
            set { mPreferredNumberOfLineDashesPerEdge = value; }
        }
        public bool DrillHolesForNotchRoundingRadius
        {
            get { return mDrillHolesForNotchRoundingRadius; }
            set { mDrillHolesForNotchRoundingRadius = value; }
        }
        public double DefaultNotchRoundingRadiusWhereZero
        {
            get { return mDefaultNotchRoundingRadiusWhereZero; }
            set { mDefaultNotchRoundingRadiusWhereZero = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Entry point. It returns false when the chosen path found nothing to act on or could not
        /// read the edges of a face. The out count is the number of cut edges for which no scribe
        /// piece was kept.
        /// </summary>
        internal bool PerformOperation(bool selectedCutsOnly, out int numCutsFullyClippedByClash)
        {
            bool retBool = false;
            if (selectedCutsOnly)
            {
                retBool = RemoveSelectedCopeCutsAndScribeCutLines(out numCutsFullyClippedByClash);
            }
            else
            {
                retBool = RemoveAllCutsAndScribeCutLines(out numCutsFullyClippedByClash);
            }
            return retBool;
        }

        #endregion

        #region Named Processes

        /// <summary>
        /// Scribes the cut of the currently selected cope only. It needs an editable cope with a
        /// selection. It returns false, and changes no cut pattern, when that is missing or when a
        /// top or bottom cope is not a mid span.
        /// </summary>
        private bool RemoveSelectedCopeCutsAndScribeCutLines(out int numCutsFullyClippedByClash)
        {
            numCutsFullyClippedByClash = 0;
            bool retBool = false;
            if (mCope != null && mCope.Editable && mCope.SelectedParameters != null)
            {
                Dictionary<FaceType, List<Edge2D>> scribeEdges = new Dictionary<FaceType, List<Edge2D>>();
                int mainCopeUID = mCope.SelectedParameters.UID;
                CopeSide side = mCope.SelectedSide;
                FaceType face = mCope.SelectedFace;
                CopeSpan span = mCope.SelectedSpan;
                retBool = mCope.SelectedParameters != null && HandleKnownCopeModifiers(mainCopeUID);
                // Selecting again by the saved UID makes `SelectedParameters` point at the cope
                // with any radius edits already applied. The generated edges read below then
                // include the new notch rounding.
                mCope.SetSelection(side, face, span, mainCopeUID);
                // From here on, success depends only on a cope still being selected. The result of
                // the radius step is not kept.
                retBool = mCope.SelectedParameters != null;
                if (retBool)
                {
                    foreach (FaceType f in Cope.AllFaces)
                    {
                        // Only faces that `FaceIsPreferredToReceiveScribedCuts` accepts, and that
                        // the cope defines a profile for, give edges. On a pair of shared faces,
                        // this keeps the same cut from being scribed on both.
                        if (FaceIsPreferredToReceiveScribedCuts(f) && (mCope.SelectedParameters.ProfileParameters.ContainsKey(f)))
                        {
                            ProfileParameters profParam = mCope.SelectedParameters.ProfileParameters[f];
                            List<Edge2D> edges = profParam.GeneratedPartEdges;
                            // A face whose generated edges are null makes the whole operation
                            // report failure, but the loop still goes on to the remaining faces.
                            retBool &= edges != null;
                            if (edges != null)
                            {
                                foreach (Edge2D edge in edges)
                                {
                                    // Edges lying on the piece boundary are not real cut lines on
                                    // the part, so they get no scribe.
                                    if (!EdgeRunsAlongPieceBounds(f, edge))
                                    {
                                        if (!scribeEdges.ContainsKey(f))
                                        {
                                            scribeEdges.Add(f, new List<Edge2D>());
                                        }
                                        scribeEdges[f].Add(edge.Clone());
                                    }
                                }
                            }
                        }
                    }
                }
                if (retBool)
                {
                    // For top and bottom copes the cut is replaced only when its span is the
                    // middle one. Any radius edits made earlier stay in place even when this check
                    // fails.
                    if (side == CopeSide.Top || side == CopeSide.Bot)
                    {
                        retBool = (span == CopeSpan.Mid);
                    }
                    if (retBool)
                    {
                        // Replacing the cope with the none-cut pattern for the same face and span
                        // removes the cut from the piece. The edges collected above stay in place
                        // as scribe lines.
                        CopePattern pattern = CopeLibrary.Impl.GetNoneCutPatternFor(face, span);
                        string noneCutPatternId = pattern.ID;
                        mPieceView.ApplyNewPatternToSelectedCope(noneCutPatternId, false);
                        Dictionary<FaceType, List<Scribe>> clippedScribes;
                        // The clipped scribes for all faces are added to the view. The count of
                        // edges that produced nothing is passed back to the caller.
                        ClipScribesToPiece(scribeEdges, out clippedScribes, out numCutsFullyClippedByClash);
                        foreach (List<Scribe> scribes in clippedScribes.Values)
                        {
                            mPieceView.Scribes.AddRange(scribes);
                        }
                    }
                }
            }
            return retBool;
        }

        /// <summary>
        /// Scribes every cut on the piece. It reads the final outline of each chosen face from the
        /// solid geometry of its profile view, then removes all cuts and adds the clipped scribes.
        /// </summary>
        private bool RemoveAllCutsAndScribeCutLines(out int numCutsFullyClippedByClash)
        {
            Dictionary<FaceType, List<Edge2D>> scribeEdges = new Dictionary<FaceType, List<Edge2D>>();
            numCutsFullyClippedByClash = 0;
            // All square notches are adjusted first, so the outline read below already has any
            // default radii applied. If any adjustment fails, no cuts are removed.
            bool retBool = HandleKnownCopeModifiers();

            if (retBool)
            {
                foreach (FaceType f in Cope.AllFaces)
                {
                    if (FaceIsPreferredToReceiveScribedCuts(f))
                    {
                        ProfileView profileFace = mPieceView.GetProfileView(f);
                        if (profileFace != null)
                        {
                            foreach (Face2D face in profileFace.SolidGeometry.Faces)
                            {
                                foreach (Loop2D loop in face.Loops)
                                {
                                    // Only the outer loops are scribed. Loops of type `INSIDE` are
                                    // internal openings and are skipped here;
                                    // `GetContourClashAndEnclosingPolys` treats them as clearance
                                    // regions instead.
                                    if (loop.ProfileType != Profile.ProfileType.INSIDE)
                                    {
                                        List<Edge2D> edges = loop.Edges;
                                        retBool &= edges != null;
                                        if (edges != null)
                                        {
                                            foreach (Edge2D edge in edges)
                                            {
                                                if (!EdgeRunsAlongPieceBounds(f, edge))
                                                {
                                                    if (!scribeEdges.ContainsKey(f))
                                                    {
                                                        scribeEdges.Add(f, new List<Edge2D>());
                                                    }
                                                    scribeEdges[f].Add(edge.Clone());
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (retBool)
            {
                // The cuts are removed only after every edge has been collected, so the loop above
                // reads the outline with all cuts still in place.
                mPieceView.RemoveAllCuts(false);
                Dictionary<FaceType, List<Scribe>> clippedScribes;
                ClipScribesToPiece(scribeEdges, out clippedScribes, out numCutsFullyClippedByClash);
                foreach (List<Scribe> scribes in clippedScribes.Values)
                {
                    mPieceView.Scribes.AddRange(scribes);
                }
            }
            return retBool;
        }

        /// <summary>
        /// Runs the per-cope adjustment for every cope on every side that does not use a none-cut
        /// pattern. It returns true when there are no such copes.
        /// </summary>
        private bool HandleKnownCopeModifiers()
        {
            bool retBool = true;
            foreach (CopeSide cs in Cope.AllSides)
            {
                SideParameters sideParams = mCope.GetSideParameters(cs);
                // UIDs are gathered before any cope is processed. Each one is then looked up again
                // by UID, so no `CopeParameters` reference is kept across the edits that
                // processing may make.
                List<int> copeParams = new List<int>();
                foreach (CopeParameters copeParam in sideParams.CopeParameters)
                {
                    if (!copeParam.Pattern.IsNoneCutPattern())
                    {
                        copeParams.Add(copeParam.UID);
                    }
                }
                foreach (int copeParamUid in copeParams)
                {
                    // `&=` lets every cope be processed even after one fails. The failure is still
                    // reported at the end.
                    retBool &= HandleKnownCopeModifiers(copeParamUid);
                }
            }
            return retBool;
        }

        /// <summary>
        /// Two optional steps for one cope, both limited to square notch patterns. First, a radius
        /// variable that is exactly zero gets `mDefaultNotchRoundingRadiusWhereZero`. Second, holes
        /// are added at the notch arc centres. It returns false when the cope cannot be found or
        /// the cope is not editable.
        /// </summary>
        private bool HandleKnownCopeModifiers(int copeParamUid)
        {
            bool retBool = true;
            // When the default radius is zero the whole radius step is skipped, and the result
            // stays true without looking up the cope.
            if (retBool && mDefaultNotchRoundingRadiusWhereZero != 0)
            {
                CopeParameters copeParam = mCope.GetParametersWithUID(copeParamUid);
                retBool &= copeParam != null && mCope != null && mCope.Editable;

                if (retBool)
                {
                    if (copeParam.Pattern.IsNotchSquarePattern() && mDefaultNotchRoundingRadiusWhereZero != 0)
                    {
                        // The first radius variable is changed only if the pattern has it and its
                        // value is exactly 0. Any set radius is kept. For example, with a default
                        // of 15, a radius of 0 becomes 15 and a radius of 8 stays 8.
                        if (copeParam.Variables.ContainsKey(CopeLibrary.RadiusVariableNames[0]) &&
                            copeParam.Variables[CopeLibrary.RadiusVariableNames[0]].Value == 0)
                        {
                            // Each edit goes through the sequence prepare, set and resolve. The
                            // view is refreshed only when `ResolveEdits` reports success, so a
                            // rejected edit leaves the displayed copes as they were.
                            mCope.PrepareToEdit();
                            mCope.SetVariable(copeParam, CopeLibrary.RadiusVariableNames[0], mDefaultNotchRoundingRadiusWhereZero);
                            CopeVariable var;
                            mCope.GetVariable(copeParam, CopeLibrary.RadiusVariableNames[0], out var);
                            if (mCope.ResolveEdits(false))
                            {
                                mPieceView.RefreshCopes(null);
                            }
                        }
                        // The parameters are fetched again by UID rather than reusing the earlier
                        // reference. If the cope is gone after the first edit, the second radius
                        // is not touched and the method reports failure.
                        copeParam = mCope.GetParametersWithUID(copeParamUid);
                        retBool &= copeParam != null;
                        if (retBool)
                        {
                            // The second radius variable gets the same rule as the first: it is
                            // changed only if present and exactly zero.
                            if (copeParam.Variables.ContainsKey(CopeLibrary.RadiusVariableNames[1]) &&
                                copeParam.Variables[CopeLibrary.RadiusVariableNames[1]].Value == 0)
                            {
                                mCope.PrepareToEdit();
                                mCope.SetVariable(copeParam, CopeLibrary.RadiusVariableNames[1], mDefaultNotchRoundingRadiusWhereZero);
                                CopeVariable var;
                                mCope.GetVariable(copeParam, CopeLibrary.RadiusVariableNames[0], out var);
                                if (mCope.ResolveEdits(false))
                                {
                                    mPieceView.RefreshCopes(null);
                                }
                            }
                        }
                    }
                }
                else
                {
                    retBool = false;
                }
            }

            // The hole step runs only while the earlier step has not failed. It reads the edges
            // generated after any radius edits above.
            if (retBool && mDrillHolesForNotchRoundingRadius)
            {
                CopeParameters copeParam = mCope.GetParametersWithUID(copeParamUid);
                retBool &= copeParam != null;
                if (retBool)
                {
                    if (copeParam.Pattern.IsNotchSquarePattern())
                    {
                        // Holes are added only on faces that `FaceIsPreferredToReceiveScribedCuts`
                        // accepts. This matches the faces that will receive scribes.
                        foreach (KeyValuePair<FaceType, ProfileParameters> item in copeParam.ProfileParameters)
                        {
                            FaceType face = item.Key;
                            if (FaceIsPreferredToReceiveScribedCuts(face))
                            {
                                ProfileParameters profileParam = item.Value;
                                List<Edge2D> edges = profileParam.GeneratedPartEdges;
                                if (edges != null)
                                {
                                    foreach (Edge2D edge in edges)
                                    {
                                        if (edge is ArcEdge2D)
                                        {
                                            ArcEdge2D arc = edge as ArcEdge2D;
                                            // Arcs of zero radius are skipped. For example, an arc
                                            // of radius 12 gives a regular hole of diameter 24 at
                                            // the arc centre. The diameter is passed in both size
                                            // arguments of `HoleView`.
                                            if (arc.Radius > 0)
                                            {
                                                double diam = arc.Radius * 2.0;
                                                Vector2 pos = arc.Centre;
                                                HoleView hole = new HoleView(mPieceView, face, HoleType.Regular, diam, pos, Vector2.Zero, -1, diam, false);
                                                mPieceView.Holes.Add(hole);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return retBool;
        }

        /// <summary>
        /// Picks the faces that get scribes. A face that is not shared always qualifies. For a
        /// shared face, the result depends on which of the face and its partner have internal
        /// plates.
        /// </summary>
        internal bool FaceIsPreferredToReceiveScribedCuts(FaceType face)
        {
            bool retBool = true;
            if (mPieceView.IsSharedFace(face))
            {
                FaceType sharedFace = FaceTypeFunctions.GetSharedFaceType(face);
                // If this face has internal plates and its partner has none, this face is
                // rejected. If only the partner has plates, none of the checks below applies and
                // this face keeps true.
                if (mPieceView.FaceHasInternalPlates(face) && !mPieceView.FaceHasInternalPlates(sharedFace))
                {
                    retBool = false;
                }
                if (mPieceView.FaceHasInternalPlates(face) && mPieceView.FaceHasInternalPlates(sharedFace))
                {
                    // When both faces, or neither face, have internal plates, only `WebFront` or
                    // `BotFlange` is chosen from the pair.
                    retBool = (face == FaceType.WebFront || face == FaceType.BotFlange);
                }
                if (!mPieceView.FaceHasInternalPlates(face) && !mPieceView.FaceHasInternalPlates(sharedFace))
                {
                    retBool = (face == FaceType.WebFront || face == FaceType.BotFlange);
                }
            }
            return retBool;
        }

        /// <summary>
        /// Clips each collected edge against every clearance region on its face and turns the
        /// surviving pieces into one-edge scribes. A piece is kept only if its end points lie
        /// inside the enclosing outline of the face. An edge that keeps no piece at all adds one to
        /// `numCutsFullyClippedByClash`.
        /// </summary>
        internal void ClipScribesToPiece(Dictionary<FaceType, List<Edge2D>> scribeLines, out Dictionary<FaceType, List<Scribe>> clippedScribes, out int numCutsFullyClippedByClash)
        {
            numCutsFullyClippedByClash = 0;
            clippedScribes = new Dictionary<FaceType, List<Scribe>>();

            foreach (FaceType f in Cope.AllFaces)
            {
                // Faces with no collected edges, or not chosen to receive scribes, are skipped, so
                // their regions are never built.
                if (scribeLines.ContainsKey(f) && FaceIsPreferredToReceiveScribedCuts(f))
                {
                    List<List<Vector2>> clashPolys;
                    // Tool clearance bands are built from the current tool diameter and safety
                    // margin. Hole rings use the hole distance, and contour strips use the edge
                    // distance.
                    GetInternalPlateClashPolys(f, mToolSafetyMargin, mToolDiameter, out clashPolys);

                    List<Tuple<Vector2, double>> clashCircles;
                    List<List<Vector2>> holeClashPolys;
                    GetHoleClashCirclesAndPolys(f, mMinDistanceToHole, out holeClashPolys, out clashCircles);

                    List<List<Vector2>> contourClashPolys;
                    List<List<Vector2>> contourEnclosingPolys;
                    GetContourClashAndEnclosingPolys(f, mMinDistanceToEdge, out contourClashPolys, out contourEnclosingPolys);
                    List<Tuple<Vector2, double>> noHoleClashCircles = new List<Tuple<Vector2, double>>();

                    // All rectangle-like regions share one list, and circles go in another. An
                    // edge is clipped wherever it lies inside any one of them.
                    List<List<Vector2>> useClashPolys = new List<List<Vector2>>();
                    useClashPolys.AddRange(clashPolys);
                    useClashPolys.AddRange(contourClashPolys);
                    useClashPolys.AddRange(holeClashPolys);
                    noHoleClashCircles.AddRange(clashCircles);

                    foreach (Edge2D scribeLine in scribeLines[f])
                    {
                        // Returns the parts of the edge outside every region. The list is empty
                        // when the edge lies wholly inside regions.
                        List<Edge2D> clippedEdges = ClipScribeEdge(useClashPolys, noHoleClashCircles, scribeLine);
                        bool isInsideProfileContours = false;
                        if (clippedEdges.Count != 0)
                        {
                            List<Scribe> theseScribes = new List<Scribe>();
                            foreach (Edge2D clippedEdge in clippedEdges)
                            {
                                ContourEdge contourEdge = null;
                                if (clippedEdge is ArcEdge2D)
                                {
                                    ArcEdge2D arc = clippedEdge as ArcEdge2D;
                                    // Each clipped piece keeps its geometry. An arc keeps its
                                    // centre and its clockwise or anticlockwise sense in the new
                                    // contour edge.
                                    contourEdge = new ContourArcEdge(arc.StartVertex.Position, arc.EndVertex.Position, arc.Centre, (arc.Direction == CurveDirection.Clockwise) ? ArcDirection.Clockwise : ArcDirection.AntiClockwise);
                                }
                                else
                                {
                                    contourEdge = new ContourEdge(clippedEdge.StartVertex.Position, clippedEdge.EndVertex.Position);
                                }

                                // Each piece becomes its own scribe, with a single part holding a
                                // one-edge contour on the matching face. The contour is measured
                                // from set zero.
                                Scribe newScribe = new Scribe(Scribe.GroupType.Default, mPieceView, f, null);
                                ScribePart part = new ScribePart(newScribe);
                                part.Contour = new ScribeContour(mPieceView.OriginalPiece, PieceView.FaceTypeToStruCamFace[f], DimensionReference.FromSetZero);
                                ((Contour)part.Contour).AddEdge(contourEdge);
                                newScribe.Parts.Add(part);
                                theseScribes.Add(newScribe);
                            }
                            foreach (Scribe scribe in theseScribes)
                            {
                                // Pieces that stray outside the outer outline are dropped. The
                                // edge counts as kept if at least one of its pieces is inside.
                                if (IsScribeInsideProfileContours(scribe, contourEnclosingPolys))
                                {
                                    isInsideProfileContours = true;
                                    // Dashes are created only for scribes that are kept. The dash
                                    // count comes from the settings flag.
                                    scribe.CreateDashesInContour(mPreferredNumberOfLineDashesPerEdge, 0.0, true);
                                    if (!clippedScribes.ContainsKey(f))
                                    {
                                        clippedScribes.Add(f, new List<Scribe>());
                                    }
                                    clippedScribes[f].Add(scribe);
                                }
                            }
                        }
                        // This covers both an edge clipped away entirely and an edge whose pieces
                        // all fell outside the outline.
                        if (!isInsideProfileContours)
                        {
                            numCutsFullyClippedByClash = numCutsFullyClippedByClash + 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True only when there is at least one enclosing polygon and one part, and every edge's
        /// start and end points lie inside every enclosing polygon. Only end points are tested, so
        /// the middle of an arc is not checked. Once false, the result stays false.
        /// </summary>
        private bool IsScribeInsideProfileContours(Scribe scribe, List<List<Vector2>> contourEnclosingPolys)
        {
            bool retVal = contourEnclosingPolys.Count > 0 && scribe.Parts.Count > 0;
            foreach (List<Vector2> contourPoly in contourEnclosingPolys)
            {
                foreach (ScribePart sp in scribe.Parts)
                {
                    foreach (ContourEdge ce in ((Contour)sp.Contour).Edges)
                    {
                        if (!(Functions.PointInPoly2D(contourPoly, ce.Start) && Functions.PointInPoly2D(contourPoly, ce.End)))
                        {
                            retVal = false;
                            break;
                        }
                    }
                }
            }
            return retVal;
        }

        #endregion

        #region Analysis routines

        /// <summary>
        /// Builds one rectangle per clash dimension that
        /// `PieceView.GetToolAndInternalPlateClashDimensionsForDSTVFace` returns. Each rectangle
        /// covers the full piece length and the band from `OriginY` to `OriginY + SizeY`. For
        /// example, with a length of 1000, an origin of 20 and a size of 30, the corners are
        /// (0,20), (1000,20), (1000,50) and (0,50).
        /// </summary>
        private void GetInternalPlateClashPolys(FaceType face, double toolSafetyMargin, double toolDiameter, out List<List<Vector2>> internalPlatePolys)
        {
            double webThickness = mPieceView.OriginalPiece.Section.FlangeThickness;
            double flangeThickness = mPieceView.OriginalPiece.Section.WebThickness;
            double length = mPieceView.PieceLength;
            double radius = mPieceView.RootRadius;

            Shape dstvPieceShape = PieceView.StruCamShapeTypeToDSTVShapeType[mPieceView.ShapeType];

            internalPlatePolys = new List<List<Vector2>>();

            // The height of the face profile, which is the Y extent of the face, is passed to the
            // clash calculation.
            double faceHeight = mPieceView.GetProfileView(face).ProfileSize.Y;

            TALLENEX.StruCam.Face dstvFace = PieceView.FaceTypeToStruCamFace[face];
            // For tee sections the face is converted to the tee face numbering, and both thickness
            // arguments are reassigned from the section.
            if (dstvPieceShape == Shape.T)
            {
                dstvFace = CamDstvPostProcessor.CamFaceToDstvTeeFace(dstvFace);
                webThickness = mPieceView.OriginalPiece.Section.WebThickness;
                flangeThickness = mPieceView.OriginalPiece.Section.FlangeThickness;
            }

            List<InternalPlateDimension> dims = PieceView.GetToolAndInternalPlateClashDimensionsForDSTVFace(
                dstvPieceShape, dstvFace, faceHeight, webThickness, flangeThickness,
                radius, toolSafetyMargin, toolDiameter
            );

            foreach (InternalPlateDimension dim in dims)
            {
                List<Vector2> polyPoints = new List<Vector2>();
                polyPoints.Add(new Vector2(0, dim.OriginY));
                polyPoints.Add(new Vector2(length, dim.OriginY));
                polyPoints.Add(new Vector2(length, dim.OriginY + dim.SizeY));
                polyPoints.Add(new Vector2(0, dim.OriginY + dim.SizeY));
                internalPlatePolys.Add(polyPoints);
            }
        }
        /// <summary>
        /// Builds two sets from the profile loops of a face. Each internal opening becomes one
        /// clearance box. Each outer loop gives a clearance region per edge and also one enclosing
        /// polygon that traces the outline.
        /// </summary>
        private void GetContourClashAndEnclosingPolys(FaceType face, double minDistanceToEdge, out List<List<Vector2>> contourClashPolys, out List<List<Vector2>> contourEnclosingPolys)
        {
            contourClashPolys = new List<List<Vector2>>();
            contourEnclosingPolys = new List<List<Vector2>>();

            ProfileView profView = mPieceView.GetProfileView(face);
            foreach (Face2D face2d in profView.SolidGeometry.Faces)
            {
                foreach (Loop2D loop2d in face2d.Loops)
                {
                    if (loop2d.ProfileType == Profile.ProfileType.INSIDE)
                    {
                        List<Edge2D> edges = loop2d.Edges;
                        // The box starts from the bounds of the first edge, so every `INSIDE` loop
                        // must have at least one edge.
                        Vector2[] bounds = edges[0].GetBounds();
                        foreach (Edge2D edge in edges)
                        {
                            Vector2[] edgeBnds = edge.GetBounds();
                            bounds[0].X = Math.Min(bounds[0].X, edgeBnds[0].X);
                            bounds[0].Y = Math.Min(bounds[0].Y, edgeBnds[0].Y);
                            bounds[1].X = Math.Max(bounds[1].X, edgeBnds[1].X);
                            bounds[1].Y = Math.Max(bounds[1].Y, edgeBnds[1].Y);
                        }
                        // The box is grown by the edge distance on all four sides. For example,
                        // bounds of (100,20) to (140,60) with a distance of 5 become (95,15) to
                        // (145,65).
                        bounds[0].X -= minDistanceToEdge;
                        bounds[0].Y -= minDistanceToEdge;
                        bounds[1].X += minDistanceToEdge;
                        bounds[1].Y += minDistanceToEdge;

                        List<Vector2> polyPoints = new List<Vector2>();
                        polyPoints.Add(new Vector2(bounds[0].X, bounds[0].Y));
                        polyPoints.Add(new Vector2(bounds[1].X, bounds[0].Y));
                        polyPoints.Add(new Vector2(bounds[1].X, bounds[1].Y));
                        polyPoints.Add(new Vector2(bounds[0].X, bounds[1].Y));

                        contourClashPolys.Add(polyPoints);
                    }
                    else
                    {
                        List<Edge2D> edges = loop2d.Edges;
                        List<Vector2> enclosingPoints = new List<Vector2>();

                        for (int i = 0; i < edges.Count; i++)
                        {
                            Edge2D e = edges[i];

                            List<Vector2> polyPoints = new List<Vector2>();
                            // An arc edge is covered by its own bounding box grown by the margin.
                            // Its tessellated points are added to the enclosing outline so the
                            // curve is traced.
                            if (e is ArcEdge2D)
                            {
                                Vector2[] bounds = e.GetBounds();
                                bounds[0].X -= minDistanceToEdge;
                                bounds[0].Y -= minDistanceToEdge;
                                bounds[1].X += minDistanceToEdge;
                                bounds[1].Y += minDistanceToEdge;

                                polyPoints.Add(new Vector2(bounds[0].X, bounds[0].Y));
                                polyPoints.Add(new Vector2(bounds[1].X, bounds[0].Y));
                                polyPoints.Add(new Vector2(bounds[1].X, bounds[1].Y));
                                polyPoints.Add(new Vector2(bounds[0].X, bounds[1].Y));

                                ArcEdge2D arc = e as ArcEdge2D;
                                List<Vector2> tessPositions = arc.GetTessellatedPositions();
                                enclosingPoints.AddRange(tessPositions);
                            }
                            else
                            {
                                // first get sliver poly that runs along edge (underneath it)
                                Vector2 dirVec = e.DirectionVector.GetNormalizedCopy();
                                // A straight edge gets a strip 2 × margin wide, extended by the
                                // margin past each end. For edge (0,0) to (100,0) with a margin of
                                // 5, the strip corners are (-5,-5), (-5,5), (105,5) and (105,-5).
                                Vector2 edgeVec = dirVec * minDistanceToEdge;
                                Vector2 perpVecM = new Vector2(-edgeVec.Y, edgeVec.X);
                                Vector2 extendStart = e.StartVertex.Position - edgeVec;
                                Vector2 extendEnd = e.EndVertex.Position + edgeVec;
                                polyPoints.Add(extendStart - perpVecM);
                                polyPoints.Add(extendStart + perpVecM);
                                polyPoints.Add(extendEnd + perpVecM);
                                polyPoints.Add(extendEnd - perpVecM);

                                // Only the start vertex of a line is added. The next edge's start,
                                // or the arc points, close the outline in loop order.
                                enclosingPoints.Add(e.StartVertex.Position);
                            }
                            contourClashPolys.Add(polyPoints);
                        }
                        contourEnclosingPolys.Add(enclosingPoints);
                    }
                }
            }
        }
        /// <summary>
        /// Builds clearance regions for the holes that affect this face. A round hole gives a
        /// circle of radius (diameter / 2 + distance). A slot gives a rotated rectangle, and a
        /// round slot adds end circles. Holes on the partner face are included when they pass
        /// through; their Y is mirrored across the face height.
        /// </summary>
        private void GetHoleClashCirclesAndPolys(FaceType face, double minDistanceToHole, out List<List<Vector2>> holeClashPolys, out List<Tuple<Vector2, double>> holeClashCircles)
        {
            holeClashPolys = new List<List<Vector2>>();
            holeClashCircles = new List<Tuple<Vector2, double>>();

            foreach (HoleView hole in mPieceView.Holes)
            {
                double checkIfMatchingFlangeThickness;
                switch (face)
                {
                    case FaceType.WebFront:
                    case FaceType.WebRear:
                        checkIfMatchingFlangeThickness = mPieceView.OriginalPiece.Section.WebThickness;
                        break;
                    default:
                        checkIfMatchingFlangeThickness = mPieceView.OriginalPiece.Section.FlangeThickness;
                        break;
                }
                double faceHeight = mPieceView.GetProfileView(face).ProfileSize.Y;

                // Pop marks never count. A blind hole counts only if its depth is at least the
                // thickness of the face it is checked against. Every other hole type always
                // counts.
                bool mustBlindHoleExceedFaceThickness = (hole.HoleType != HoleType.PopMark && (hole.HoleType != HoleType.BlindHole || (double)hole.Depth >= checkIfMatchingFlangeThickness));
                FaceType otherFace = FaceTypeFunctions.GetSharedFaceType(hole.Face);
                // A hole on another face is also used here when it passes through and this shared
                // face is the partner of the hole's face.
                bool holeSharedWithAnotherFaceMustBeRelocated = mustBlindHoleExceedFaceThickness && mPieceView.IsSharedFace(face) && face == otherFace;

                if (hole.Face == face || holeSharedWithAnotherFaceMustBeRelocated)
                {
                    if (hole.HoleType == HoleType.Slot || hole.HoleType == HoleType.SquareSlot)
                    {
                        List<Vector2> polyPoints = new List<Vector2>();
                        // For example, a slot of diameter 22 with a distance of 5 gives a half
                        // width of 16. The rectangle runs from -5 to length + 5 along the slot.
                        double holeRadius = (double)hole.Diameter * 0.5 + minDistanceToHole;
                        double slotLength = hole.SlotLength;
                        double slotSize = 0;
                        Vector2 pos = hole.Position;

                        // The rectangle is built in slot-local coordinates, with the first slot
                        // centre at the origin and the slot running along +X. It is then rotated
                        // by the slot angle and moved to the hole position.
                        polyPoints.Add(new Vector2(slotLength + minDistanceToHole, holeRadius));
                        polyPoints.Add(new Vector2(0 - minDistanceToHole, holeRadius));
                        polyPoints.Add(new Vector2(0 - minDistanceToHole, -(holeRadius + slotSize)));
                        polyPoints.Add(new Vector2(slotLength + minDistanceToHole, -(holeRadius + slotSize)));

                        Vector2 p0 = new Vector2(0.0, slotSize * 0.5);
                        Vector2 p1 = new Vector2(slotLength, slotSize * 0.5);

                        double angle = hole.SlotAngleRadians;
                        // The angle is negated when the first corner has a negative Y, and negated
                        // again when it has a negative X.
                        if (polyPoints[0].Y < 0)
                        {
                            angle = -angle;
                        }
                        if (polyPoints[0].X < 0)
                        {
                            angle = -angle;
                        }
                        Matrix2 matRot = Matrix2.Rotation(angle);
                        for (int i = 0; i < polyPoints.Count; i++)
                        {
                            polyPoints[i] = ((matRot * polyPoints[i]) + pos);
                        }
                        // `p0` and `p1` are the two end centres of the slot in local space, moved
                        // into face space the same way as the rectangle.
                        p0 = (matRot * p0) + pos;
                        p1 = (matRot * p1) + pos;

                        if (!holeSharedWithAnotherFaceMustBeRelocated)
                        {
                            holeClashPolys.Add(polyPoints);
                            // Only round-ended slots get end circles. A square slot is covered by
                            // its rectangle alone.
                            if (hole.HoleType == HoleType.Slot)
                            {
                                holeClashCircles.Add(new Tuple<Vector2, double>(p0, holeRadius));
                                holeClashCircles.Add(new Tuple<Vector2, double>(p1, holeRadius));
                            }
                        }
                        else
                        {
                            // Mirrors Y across the face height to map a partner-face hole onto
                            // this face. For example, with a height of 200, a Y of 50 becomes 150.
                            Func<Vector2, Vector2> flipVertical = unflippedVert => new Vector2(unflippedVert.X, faceHeight - unflippedVert.Y);
                            List<Vector2> flippedPolyPoints = polyPoints.Select(flipVertical).ToList();
                            p0 = new Vector2(p0.X, faceHeight - p0.Y);
                            p1 = new Vector2(p1.X, faceHeight - p1.Y);

                            holeClashPolys.Add(flippedPolyPoints);
                            if (hole.HoleType == HoleType.Slot)
                            {
                                holeClashCircles.Add(new Tuple<Vector2, double>(p0, holeRadius));
                                holeClashCircles.Add(new Tuple<Vector2, double>(p1, holeRadius));
                            }
                        }
                    }
                    else
                    {
                        Vector2 pos = hole.Position;
                        double holeRadius = (double)hole.Diameter * 0.5 + minDistanceToHole;

                        if (!holeSharedWithAnotherFaceMustBeRelocated)
                        {
                            holeClashCircles.Add(new Tuple<Vector2, double>(pos, holeRadius));
                        }
                        else
                        {
                            // A round hole from the partner face is mirrored the same way, with X
                            // unchanged.
                            pos = new Vector2(pos.X, faceHeight - pos.Y);
                            holeClashCircles.Add(new Tuple<Vector2, double>(pos, holeRadius));
                        }
                    }
                }
            }
        }

        #endregion

        #region Utility routines

        /// <summary>
        /// Returns the parts of `scribeEdge` outside all regions. Events come from
        /// `GetEdgeIntersectionDistances` as pairs of a fraction and an inside flag (true means
        /// entering). An edge starting outside with no events is returned whole as a clone. An edge
        /// starting inside with no events gives an empty list.
        /// </summary>
        internal List<Edge2D> ClipScribeEdge(List<List<Vector2>> clashPolys, List<Tuple<Vector2, double>> clashCircles, Edge2D scribeEdge)
        {
            List<Edge2D> ret = new List<Edge2D>();
            bool isArc = scribeEdge is ArcEdge2D;
            Vector2 start = scribeEdge.StartVertex.Position;
            Vector2 end = scribeEdge.EndVertex.Position;
            List<Tuple<double, bool>> clashDists;
            GetEdgeIntersectionDistances(scribeEdge, clashPolys, clashCircles, out clashDists);
            clashDists = (from x in clashDists orderby x.Item1 select x).ToList();

            // The start point is tested against every region, with nothing excluded, to seed the
            // inside or outside state for the walk.
            bool startIsInside = PointInsideClash(clashPolys, -1, clashCircles, -1, start);
            List<Tuple<double, bool>> ignoreTheseBecauseTheyHaveNoEffect = new List<Tuple<double, bool>>();
            bool previousState = startIsInside;
            // Events are sorted, and any that do not change the state are dropped. For example,
            // starting outside with (0.2, enter), (0.4, enter), (0.6, exit), the 0.4 event goes
            // because the edge is already inside where regions overlap.
            for (int i = 0; i < clashDists.Count; i++)
            {
                if (clashDists[i].Item2 == previousState)
                {
                    ignoreTheseBecauseTheyHaveNoEffect.Add(clashDists[i]);
                }
                else
                {
                    previousState = clashDists[i].Item2;
                }
            }
            foreach (Tuple<double, bool> ignEl in ignoreTheseBecauseTheyHaveNoEffect)
            {
                clashDists.Remove(ignEl);
            }
            if (!startIsInside && clashDists.Count == 0)
            {
                ret.Add(scribeEdge.Clone());
            }
            else
            {
                previousState = startIsInside;
                Vector2 prevPos = start;
                foreach (Tuple<double, bool> clashDist in clashDists)
                {
                    // An entry from outside closes a kept piece from the last exit (or the start)
                    // to this point. An exit just records where the next piece begins.
                    if (!previousState && clashDist.Item2)
                    {
                        Vector2 intPos = scribeEdge.GetPositionAlongEdge(clashDist.Item1);
                        if (isArc)
                        {
                            ArcEdge2D arc = scribeEdge as ArcEdge2D;
                            // Arc pieces keep the centre and direction of the source arc, and each
                            // new piece gets empty bevels. For example, starting outside with
                            // (0.3, enter) and (0.5, exit) gives pieces 0–0.3 and 0.5–1.
                            ret.Add(new ArcEdge2D(new Vertex2D(prevPos), new Vertex2D(intPos), arc.Centre, arc.Direction, new Bevel2D(), new Bevel2D()));
                        }
                        else
                        {
                            ret.Add(new Edge2D(new Vertex2D(prevPos), new Vertex2D(intPos), new Bevel2D(), new Bevel2D()));
                        }
                    }
                    else
                    {
                        prevPos = scribeEdge.GetPositionAlongEdge(clashDist.Item1);
                    }
                    previousState = clashDist.Item2;
                }
                // If the walk ends outside, the last stretch from the final exit (or the start) to
                // the end point is kept.
                if (!previousState)
                {
                    if (isArc)
                    {
                        ArcEdge2D arc = scribeEdge as ArcEdge2D;
                        ret.Add(new ArcEdge2D(new Vertex2D(prevPos), new Vertex2D(end), arc.Centre, arc.Direction, new Bevel2D(), new Bevel2D()));
                    }
                    else
                    {
                        ret.Add(new Edge2D(new Vertex2D(prevPos), new Vertex2D(end), new Bevel2D(), new Bevel2D()));
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Produces the enter and exit fractions along the edge for every region. Each region's
        /// crossings are walked from whether the start lies inside it: leaving a region counts as
        /// an exit only if the point is not inside any other region. Events from all regions are
        /// then sorted together by `ClipScribeEdge`.
        /// </summary>
        private void GetEdgeIntersectionDistances(Edge2D scribeEdge, List<List<Vector2>> clashPolys, List<Tuple<Vector2, double>> clashCircles,
            out List<Tuple<double, bool>> clashIntersectDistances)
        {
            clashIntersectDistances = new List<Tuple<double, bool>>();
            ArcEdge2D sourceArc = scribeEdge as ArcEdge2D;
            Vector2 sourcePosS = scribeEdge.StartVertex.Position;
            Vector2 sourcePosE = scribeEdge.EndVertex.Position;
            Vector2 sourceLn = scribeEdge.DirectionVector;

            // Only the first four points of each polygon are used. Every clash polygon built in
            // this class is a four-corner box or strip.
            for (int i = 0; i < clashPolys.Count; i++)
            {
                List<Vector2> poly = clashPolys[i];

                List<double> polydists = new List<double>();
                if (sourceArc != null)
                {
                    List<double> subPolyIntersectDistances;
                    GetArcToEdgeIntersectionDistancesDownArc(sourceArc, poly[0], poly[1], out subPolyIntersectDistances);
                    polydists.AddRange(subPolyIntersectDistances);
                    GetArcToEdgeIntersectionDistancesDownArc(sourceArc, poly[1], poly[2], out subPolyIntersectDistances);
                    polydists.AddRange(subPolyIntersectDistances);
                    GetArcToEdgeIntersectionDistancesDownArc(sourceArc, poly[2], poly[3], out subPolyIntersectDistances);
                    polydists.AddRange(subPolyIntersectDistances);
                    GetArcToEdgeIntersectionDistancesDownArc(sourceArc, poly[3], poly[0], out subPolyIntersectDistances);
                    polydists.AddRange(subPolyIntersectDistances);
                }
                else
                {
                    double frac1;
                    double frac2;
                    // A line crossing counts only when both fractions are in [0,1], so it lies on
                    // the scribe segment and on the polygon side.
                    if (Functions.LineLineIntersectionFractions2D(sourcePosS, sourcePosE, poly[0], poly[1], out frac1, out frac2))
                    {
                        if (frac1 >= 0 && frac1 <= 1.0 && frac2 >= 0 && frac2 <= 1.0)
                        {
                            polydists.Add(frac1);
                        }
                    }
                    if (Functions.LineLineIntersectionFractions2D(sourcePosS, sourcePosE, poly[1], poly[2], out frac1, out frac2))
                    {
                        if (frac1 >= 0 && frac1 <= 1.0 && frac2 >= 0 && frac2 <= 1.0)
                        {
                            polydists.Add(frac1);
                        }
                    }
                    if (Functions.LineLineIntersectionFractions2D(sourcePosS, sourcePosE, poly[2], poly[3], out frac1, out frac2))
                    {
                        if (frac1 >= 0 && frac1 <= 1.0 && frac2 >= 0 && frac2 <= 1.0)
                        {
                            polydists.Add(frac1);
                        }
                    }
                    if (Functions.LineLineIntersectionFractions2D(sourcePosS, sourcePosE, poly[3], poly[0], out frac1, out frac2))
                    {
                        if (frac1 >= 0 && frac1 <= 1.0 && frac2 >= 0 && frac2 <= 1.0)
                        {
                            polydists.Add(frac1);
                        }
                    }
                }
                // Sorting makes the crossings alternate in order along the edge, which the walk
                // below needs to track inside and outside.
                polydists = (from x in polydists orderby x select x).ToList();
                bool startIsInPoly = Functions.PointInPoly2D(poly, sourcePosS);
                bool prevState = startIsInPoly;
                foreach (double dist in polydists)
                {
                    if (prevState)
                    {
                        Vector2 intPos = scribeEdge.GetPositionAlongEdge(dist);
                        // The current polygon is left out of the test (index `i`). This shows
                        // whether the point is still covered by another region, in which case no
                        // exit is recorded and the state stays inside.
                        if (!PointInsideClash(clashPolys, i, clashCircles, -1, intPos))
                        {
                            clashIntersectDistances.Add(new Tuple<double, bool>(dist, false));
                            prevState = false;
                        }
                    }
                    else
                    {
                        clashIntersectDistances.Add(new Tuple<double, bool>(dist, true));
                        prevState = true;
                    }
                }
            }
            // Circles get the same treatment as polygons. For an arc, crossings come from
            // circle-to-circle intersection; for a line, from line-to-circle intersection limited
            // to the segment.
            for (int cIdx = 0; cIdx < clashCircles.Count; cIdx++)
            {
                Vector2 circlePos = clashCircles[cIdx].Item1;
                double circleRadius = clashCircles[cIdx].Item2;

                List<double> circledists = new List<double>();
                if (sourceArc != null)
                {
                    List<double> subLineIntersectDistances;
                    GetArcToCircleIntersectionDistancesDownArc(sourceArc, circlePos, circleRadius, out subLineIntersectDistances);
                    circledists.AddRange(subLineIntersectDistances);
                }
                else
                {
                    Vector2 pt0;
                    Vector2 pt1;
                    // The direction passed is the edge's full direction vector, not a normalized
                    // one. The intersection points are then turned into fractions of the edge
                    // length.
                    if (Functions.LineIntersectsWithCircle(sourcePosS, sourceLn, circlePos, circleRadius, out pt0, out pt1))
                    {
                        double lineLen = scribeEdge.DirectionVector.Length();
                        // The distances are divided by the edge length, so they are fractions of
                        // the edge.
                        double dist0 = (pt0 - sourcePosS).Length() / lineLen;
                        // A point lies on the segment only when, along the edge direction, it is
                        // not before the start and not past the end. For example, on an edge of
                        // length 10, a point 4 from the start and 6 from the end is kept. A point
                        // beyond either end is not.
                        if ((pt0 - sourcePosS) % sourceLn >= 0 && (pt0 - sourcePosE) % sourceLn <= 0)
                        {
                            circledists.Add(dist0);
                        }
                        double dist1 = (pt1 - sourcePosS).Length() / lineLen;
                        if ((pt1 - sourcePosS) % sourceLn >= 0 && (pt1 - sourcePosE) % sourceLn <= 0)
                        {
                            circledists.Add(dist1);
                        }
                    }
                }
                circledists = (from x in circledists orderby x select x).ToList();
                // Whether the start lies in the circle seeds the state, as `startIsInPoly` does
                // for polygons.
                bool startIsInCircle = Functions.PointIntersectsWithCircle(sourcePosS, circlePos, circleRadius);
                bool prevState = startIsInCircle;
                foreach (double dist in circledists)
                {
                    if (prevState)
                    {
                        Vector2 intPos = scribeEdge.GetPositionAlongEdge(dist);
                        // The current circle is left out of the test (index `cIdx`). An exit is
                        // recorded only if no other polygon or circle still covers the point.
                        if (!PointInsideClash(clashPolys, -1, clashCircles, cIdx, intPos))
                        {
                            clashIntersectDistances.Add(new Tuple<double, bool>(dist, false));
                            prevState = false;
                        }
                    }
                    else
                    {
                        clashIntersectDistances.Add(new Tuple<double, bool>(dist, true));
                        prevState = true;
                    }
                }
            }
        }
        
        /// <summary>
        /// True if `p` lies in any polygon other than index `excludeRectangleIndex`, or in any
        /// circle other than index `excludeCircleIndex`. Passing -1 excludes nothing. The search
        /// stops at the first hit. When `clashPolys` is null the result is false and the circles
        /// are not checked.
        /// </summary>
        internal bool PointInsideClash(List<List<Vector2>> clashPolys, int excludeRectangleIndex, List<Tuple<Vector2, double>> clashCircles, int excludeCircleIndex, Vector2 p)
        {
            bool retVal = false;
            if (clashPolys != null)
            {
                for (int i = 0; i < clashPolys.Count; i++)
                {
                    if (i != excludeRectangleIndex)
                    {
                        List<Vector2> poly = clashPolys[i];
                        retVal |= Functions.PointInPoly2D(poly, p);
                        if (retVal)
                        {
                            break;
                        }
                    }
                }
                for (int i = 0; i < clashCircles.Count; i++)
                {
                    if (i != excludeCircleIndex)
                    {
                        Vector2 circlePos = clashCircles[i].Item1;
                        double circleRadius = clashCircles[i].Item2;
                        retVal |= Functions.PointIntersectsWithCircle(p, circlePos, circleRadius);
                        if (retVal)
                        {
                            break;
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Finds where a polygon side crosses an arc, as fractions of the arc's sweep. The side is
        /// extended to a line and intersected with the full circle of the arc. A point is kept only
        /// if it lies on both the arc and the side segment.
        /// </summary>
        internal void GetArcToEdgeIntersectionDistancesDownArc(ArcEdge2D arc, Vector2 lineS, Vector2 lineE, out List<double> intersectionDistances)
        {
            intersectionDistances = new List<double>();
            Vector2 pt0;
            Vector2 pt1;
            Vector2 lineD = (lineE - lineS).GetNormalizedCopy();

            if (Functions.LineIntersectsWithCircle(lineS, lineD, arc.Centre, arc.Radius, out pt0, out pt1))
            {
                // is pt0 on edge and within arc length
                Edge2D lineEdge = new Edge2D(new Vertex2D(lineS), new Vertex2D(lineE), new Bevel2D(), new Bevel2D());
                if (arc.PointOnEdgeAndWithinExtents(pt0, 0) && lineEdge.PointOnEdgeAndWithinExtents(pt0, 0))
                {
                    // Both angles are put into 0 to 360 degrees, so the swept angle from the start
                    // can be found by a simple difference with one wrap.
                    double sA = Math.Atan2(arc.StartVertex.Position.Y - arc.Centre.Y, arc.StartVertex.Position.X - arc.Centre.X);
                    if (sA < 0) { sA += Math.PI * 2.0; }
                    sA *= (180.0 / Math.PI);
                    double odA = Math.Atan2(pt0.Y - arc.Centre.Y, pt0.X - arc.Centre.X);
                    if (odA < 0) { odA += Math.PI * 2.0; }
                    odA *= (180.0 / Math.PI);

                    double arcLenA = arc.AngleDegrees;
                    double lenA;
                    // For an anticlockwise arc starting at 350° with a 90° sweep, a hit at 20°
                    // gives (360 - 350) + 20 = 30. The fraction is then 30 / 90 ≈ 0.333.
                    if (arc.Direction == CurveDirection.AntiClockwise)
                    {
                        lenA = (odA > sA) ? odA - sA : (360.0 - sA) + odA;
                    }
                    else
                    {
                        // A clockwise arc measures the other way. For a start at 90° and a hit at
                        // 30°, the swept angle is 90 - 30 = 60.
                        lenA = (odA < sA) ? sA - odA : (360.0 - odA) + sA;
                    }
                    double distA = lenA / arcLenA;
                    intersectionDistances.Add(distA);
                }
                // The second intersection point goes through the same checks and angle steps as
                // the first, and adds its own fraction.
                if (arc.PointOnEdgeAndWithinExtents(pt1, 0) && lineEdge.PointOnEdgeAndWithinExtents(pt1, 0))
                {
                    double sA = Math.Atan2(arc.StartVertex.Position.Y - arc.Centre.Y, arc.StartVertex.Position.X - arc.Centre.X);
                    if (sA < 0) { sA += Math.PI * 2.0; }
                    sA *= (180.0 / Math.PI);
                    double odA = Math.Atan2(pt1.Y - arc.Centre.Y, pt1.X - arc.Centre.X);
                    if (odA < 0) { odA += Math.PI * 2.0; }
                    odA *= (180.0 / Math.PI);

                    double arcLenA = arc.AngleDegrees;
                    double lenA;
                    if (arc.Direction == CurveDirection.AntiClockwise)
                    {
                        lenA = (odA > sA) ? odA - sA : (360.0 - sA) + odA;
                    }
                    else
                    {
                        lenA = (odA < sA) ? sA - odA : (360.0 - odA) + sA;
                    }
                    double distA = lenA / arcLenA;
                    intersectionDistances.Add(distA);
                }
            }
        }

        /// <summary>
        /// Works like `GetArcToEdgeIntersectionDistancesDownArc`, with a full circle in place of a
        /// side. Only the arc's own extents need checking, since every point of the circle counts.
        /// </summary>
        internal void GetArcToCircleIntersectionDistancesDownArc(ArcEdge2D arc, Vector2 circlePos, double circleRadius, out List<double> intersectionDistances)
        {
            intersectionDistances = new List<double>();
            Vector2 pt0;
            Vector2 pt1;
            if (Functions.CircleIntersectsWithCircle(arc.Centre, arc.Radius, circlePos, circleRadius, out pt0, out pt1))
            {
                // is pt0 on edge and within arc length
                if (arc.PointOnEdgeAndWithinExtents(pt0, 0))
                {
                    double sA = Math.Atan2(arc.StartVertex.Position.Y - arc.Centre.Y, arc.StartVertex.Position.X - arc.Centre.X);
                    if (sA < 0) { sA += Math.PI * 2.0; }
                    sA *= (180.0 / Math.PI);
                    double odA = Math.Atan2(pt0.Y - arc.Centre.Y, pt0.X - arc.Centre.X);
                    if (odA < 0) { odA += Math.PI * 2.0; }
                    odA *= (180.0 / Math.PI);

                    double arcLenA = arc.AngleDegrees;
                    double lenA;
                    if (arc.Direction == CurveDirection.AntiClockwise)
                    {
                        lenA = (odA > sA) ? odA - sA : (360.0 - sA) + odA;
                    }
                    else
                    {
                        lenA = (odA < sA) ? sA - odA : (360.0 - odA) + sA;
                    }
                    double distA = lenA / arcLenA;
                    intersectionDistances.Add(distA);
                }
                if (arc.PointOnEdgeAndWithinExtents(pt1, 0))
                {
                    double sA = Math.Atan2(arc.StartVertex.Position.Y - arc.Centre.Y, arc.StartVertex.Position.X - arc.Centre.X);
                    if (sA < 0) { sA += Math.PI * 2.0; }
                    sA *= (180.0 / Math.PI);
                    double odA = Math.Atan2(pt1.Y - arc.Centre.Y, pt1.X - arc.Centre.X);
                    if (odA < 0) { odA += Math.PI * 2.0; }
                    odA *= (180.0 / Math.PI);

                    double arcLenA = arc.AngleDegrees;
                    double lenA;
                    if (arc.Direction == CurveDirection.AntiClockwise)
                    {
                        lenA = (odA > sA) ? odA - sA : (360.0 - sA) + odA;
                    }
                    else
                    {
                        lenA = (odA < sA) ? sA - odA : (360.0 - odA) + sA;
                    }
                    double distA = lenA / arcLenA;
                    intersectionDistances.Add(distA);
                }
            }
        }
        #endregion
        #region Finding 2D scribe edges from 3D cut profiles of the NonePattern scribed notch cut

        /// <summary>
        /// Builds one scribe from a list of edges. Edges with a bevel on either side, arcs of zero
        /// radius and lines of zero length are left out. The scribe has a single part with group
        /// type `Unknown` and a contour measured from set zero.
        /// </summary>
        private Scribe EdgeListToScribe(FaceType face, List<Edge2D> edges)
        {
            TALLENEX.StruCam.Face pieceFace = PieceView.FaceTypeToStruCamFace[face];
            ScribeContour sc = new ScribeContour(mPieceView.OriginalPiece, pieceFace, DimensionReference.FromSetZero);

            foreach (Edge2D e in edges)
            {
                if (!e.HasFarsideBevel() && !e.HasNearsideBevel())
                {
                    if (e is ArcEdge2D)
                    {
                        ArcEdge2D arc = e as ArcEdge2D;
                        if (arc.Radius > 0)
                        {
                            ContourArcEdge caEdge = new ContourArcEdge(arc.StartVertex.Position, arc.EndVertex.Position, arc.Centre, (arc.Direction == CurveDirection.AntiClockwise) ? ArcDirection.AntiClockwise : ArcDirection.Clockwise);
                            sc.AddEdge(caEdge);
                        }
                    }
                    else
                    {
                        ContourEdge cEdge = new ContourEdge(e.StartVertex.Position, e.EndVertex.Position);
                        if (cEdge.DirectionVector.Length() > 0)
                        {
                            sc.AddEdge(cEdge);
                        }
                    }
                }
            }

            Scribe scr = new Scribe(Scribe.GroupType.Unknown, mPieceView, face, null);
            ScribePart scrPart = new ScribePart(scr);
            scrPart.Contour = sc;
            scr.Parts.Add(scrPart);

            return scr;
        }

        #endregion

        #region Trivial utilities etc 

        /// <summary>
        /// True when both end points lie within 0.1 of the same piece boundary line: X = 0, X =
        /// length, Y = 0 or Y = face height. For example, with a length of 1000, the edge from
        /// (999.95, 10) to (1000.05, 80) runs along the end and returns true.
        /// </summary>
        private bool EdgeRunsAlongPieceBounds(FaceType face, Edge2D edge)
        {
            bool itRunsAlongPieceEdges = false;
            Vector2 s = edge.StartVertex.Position;
            Vector2 e = edge.EndVertex.Position;

            double extentMinX = 0.0;
            double extentMaxX = mPieceView.PieceLength;

            ProfileView view = mPieceView.GetProfileView(face);
            double extentMaxY = view.ProfileSize.Y;
            double extentMinY = 0.0;

            double cutTol = 0.1;

            itRunsAlongPieceEdges |= (Math.Abs(s.X - extentMinX) <= cutTol && Math.Abs(e.X - extentMinX) <= cutTol);
            itRunsAlongPieceEdges |= (Math.Abs(s.X - extentMaxX) <= cutTol && Math.Abs(e.X - extentMaxX) <= cutTol);
            itRunsAlongPieceEdges |= (Math.Abs(s.Y - extentMaxY) <= cutTol && Math.Abs(e.Y - extentMaxY) <= cutTol);
            itRunsAlongPieceEdges |= (Math.Abs(s.Y - extentMinY) <= cutTol && Math.Abs(e.Y - extentMinY) <= cutTol);

            // An arc with a positive radius never counts as lying on the boundary, even when both
            // its ends touch the same boundary line.
            if (edge is ArcEdge2D)
            {
                ArcEdge2D arc = edge as ArcEdge2D;
                if (arc.Radius > 0)
                {
                    itRunsAlongPieceEdges = false;
                }
            }

            return itRunsAlongPieceEdges;
        }

        /// <summary>
        /// True when `e2` turns from `e1` with a positive cross product, by an angle within 0.01°
        /// of 90°. `inVector` is the normalized sum of the left-hand normals of both edges. For
        /// example, directions (1,0) then (0,1) give true and an `inVector` of about (-0.707,
        /// 0.707).
        /// </summary>
        private bool EdgesFormRightAngleNotchInAntiClockwiseContour(ContourEdge e1, ContourEdge e2, out Vector2 inVector)
        {
            bool ret = false;

            Vector2 cdir = (e1.DirectionVector).GetNormalizedCopy();
            Vector2 dnextdir = (e2.DirectionVector).GetNormalizedCopy();
            // The angle between the two directions comes from the arccosine of their dot product.
            // Both directions are normalized first, so the result is in degrees from 0 to 180.
            double dotProdAngle = (Math.Acos(cdir % dnextdir) * (180.0 / Math.PI));
            double dotProd = cdir.X * dnextdir.Y - cdir.Y * dnextdir.X; // 2D cross product
            bool aCurveIsClockwise = dotProd > 0;
            double angTol = 0.01;
            if (aCurveIsClockwise && Math.Abs(dotProdAngle - 90.0) < angTol)
            {
                ret = true;
            }
            Vector2 nextStartVec = new Vector2(-cdir.Y, cdir.X);
            Vector2 nextEndVec = new Vector2(-dnextdir.Y, dnextdir.X);
            inVector = (nextStartVec + nextEndVec).GetNormalizedCopy();
            return ret;
        }

        #endregion
    }
}
