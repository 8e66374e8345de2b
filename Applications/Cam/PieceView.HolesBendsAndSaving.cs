/*
 * Builds the editable hole and bend views of a piece from its loaded StruCam piece, rebuilds the
 * 3D solid from them, and writes the edited piece out in three formats. Construction copies data
 * from mOriginalPiece into the views: grouped holes first, then the remaining holes, with the
 * stamp hole stored as a position and face rather than as a view. Output starts from a deep clone
 * of mOriginalPiece, clears its collections, refills them from the current view state, and then
 * mirrors it for channels or swaps flanges for angles. The CAM and DSTV writers consume that
 * prepared clone, while the Fenice writer builds notch macros straight from mCope.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.Utility;
using TALLENEX.StruCam;
using TALLENEX.CamDstv;
using TALLENEX.CamDstv.ParDstv;
using TALLENEX.Applications.Cam.Controls;
using TALLENEX.Applications.Cam.Geometry;

namespace TALLENEX.Applications.Cam
{	
	public partial class PieceView : IUnitsProvider
	{
        #region Construction

        /// <summary>
        /// Turns mOriginalPiece's holes into HoleView objects on the profile view for each hole's
        /// face, keeping group membership where a hole array can be detected.
        /// </summary>
        private void ConstructHoles()
        {
            // Working copy of the flat hole list; grouped holes are removed from it below so the
            // second loop only handles holes that belong to no group.
            List<TALLENEX.StruCam.Hole> allHoles = new List<TALLENEX.StruCam.Hole>();
            allHoles.AddRange(mOriginalPiece.HoleList);

            // first add the grouped holes
            List<HoleGroup> holeGroups = mOriginalPiece.HoleGroups;
            foreach (HoleGroup holeGroup in holeGroups)
            {
                if (holeGroup.Holes.Count > 0)
                {
                    List<HoleView> groupHoleList = new List<HoleView>();
                    foreach (TALLENEX.StruCam.Hole hole in holeGroup.Holes)
                    {
                        // Removing the hole here means a hole that is both in a group and in
                        // HoleList gets one HoleView, not two.
                        allHoles.Remove(hole);

                        // A stamp becomes no HoleView; it only sets the stamp position and face,
                        // so with several stamp holes the last one processed wins.
                        if (hole.IsStamp)
                        {
                            FaceType holeFaceType = StruCamFaceToFaceType[hole.Face];
                            mStampPosition = new Vector2(hole.X, hole.Y);
                            mStampFace = holeFaceType;
                        }
                        else
                        {
                            HoleView holeView = CamHoleToHoleView(hole);
                            // A null result means the face has no profile view or the hole is
                            // virtual, and such holes are left out of both the piece and the group
                            // list.
                            if (holeView != null)
                            {
                                ProfileView profileView = GetProfileView(holeView.Face);
                                // The view is added to the Holes list of the piece view that owns
                                // the profile, which is not necessarily this instance.
                                profileView.ParentPieceView.Holes.Add(holeView);
                                groupHoleList.Add(holeView);
                            }
                        }
                    }

                    // The detection tool is given only the views built from this group; the face
                    // and pitch it reports are not used here.
                    HoleEditTool editTool = new HoleEditTool();

                    HoleViewGroup holeViewGroup;
                    FaceType foundAllFaces;
                    Vector2 pitch;
                    bool detected = editTool.DetectHoleArrayGroupsFromHoleList(groupHoleList, this, out holeViewGroup, out foundAllFaces, out pitch);
                    // When no array is detected, the group's holes stay in the piece as
                    // individual, ungrouped holes.
                    if (detected)
                    {
                        foreach (HoleView holeView in groupHoleList)
                        {
                            holeView.Group = holeViewGroup;
                        }
                    }
                }
            }

            // now add the rest
            foreach (TALLENEX.StruCam.Hole hole in allHoles)
            {
                if (hole.IsStamp)
                {
                    FaceType holeFaceType = StruCamFaceToFaceType[hole.Face];
                    mStampPosition = new Vector2(hole.X, hole.Y);
                    mStampFace = holeFaceType;
                }
                else
                {
                    HoleView holeView = CamHoleToHoleView(hole);
                    if (holeView != null)
                    {
                        ProfileView profileView = GetProfileView(holeView.Face);
                        profileView.ParentPieceView.Holes.Add(holeView);
                    }
                }
            }
        }

        /// <summary>
        /// Maps one StruCam hole to a HoleView in profile-view coordinates, or returns null when
        /// the hole's face has no profile view or the hole is virtual.
        /// </summary>
        private HoleView CamHoleToHoleView(TALLENEX.StruCam.Hole hole)
        {
            HoleView holeView = null;

            FaceType holeFaceType = StruCamFaceToFaceType[hole.Face];

            ProfileView profileView = GetProfileView(holeFaceType);
            if (profileView != null)
            {
                // Whether the face is drawn upside down decides whether Y is mirrored across the
                // profile height below.
                bool flipYAxis = FlipHoleVertically(holeFaceType);

                // This runs before the virtual check, so a virtual hole can still set the face's
                // dimension reference, and the last hole on a face that carries one decides it.
                if (hole.DimReference.HasValue)
                {
                    profileView.HolesDimensionalReference = ConvertDimensionalReference(hole.DimReference);
                }

                if (!hole.IsVirtual)
                {
                    float holeDiameter = (float)hole.Diameter;
                    Vector2 holePosition = new Vector2(hole.WorldX, hole.WorldY);
                    Vector2 slotPosition = new Vector2(hole.SlotX, hole.SlotY);

                    if (flipYAxis)
                    {
                        // Mirror about the profile height, e.g. ProfileSize.Y 300 and hole Y 50
                        // give 250; the slot end is mirrored the same way so the slot keeps its
                        // direction relative to the hole.
                        holePosition.Y = profileView.ProfileSize.Y - holePosition.Y;
                        slotPosition.Y = profileView.ProfileSize.Y - slotPosition.Y;
                    }
                    
                    HoleType holeType;
                    // The slot flag takes priority over the tool type, so a slot hole is only ever
                    // Slot or SquareSlot, whatever other tool type it carries.
                    if (hole.IsSlot)
                    {
                        if (hole.ToolType == ToolType.SquareSlot)
                        {
                            holeType = HoleType.SquareSlot;
                        }
                        else
                        {
                            holeType = HoleType.Slot;
                        }
                    }
                    else if (hole.ToolType == ToolType.CounterSunk)
                    {
                        holeType = HoleType.CounterSunk;
                    }
                    else if (hole.ToolType == ToolType.PopMark)
                    {
                        holeType = HoleType.PopMark;
                    }
                    else if (hole.ToolType == ToolType.Regular)
                    {
                        holeType = HoleType.Regular;
                    }
                    else if (hole.ToolType == ToolType.Square)
                    {
                        holeType = HoleType.Square;
                    }
                    else if (hole.ToolType == ToolType.SquareSlot)
                    {
                        holeType = HoleType.SquareSlot;
                    }
                    else if (hole.ToolType == ToolType.BlindHole)
                    {
                        holeType = HoleType.BlindHole;
                    }
                    else if (hole.ToolType == ToolType.LeftThreaded)
                    {
                        holeType = HoleType.LeftThreaded;
                    }
                    else if (hole.ToolType == ToolType.RightThreaded)
                    {
                        holeType = HoleType.RightThreaded;
                    }
                    else if (hole.ToolType == ToolType.Free || hole.ToolType == ToolType.Stamp)
                    {
                        holeType = HoleType.Regular;
                    }
                    else
                    {
                        holeType = HoleType.Regular;
                    }
                    
                    // Missing depth or head diameter becomes 0.0 rather than staying unset.
                    double depth = hole.Depth.HasValue ? hole.Depth.Value : 0.0;
                    double headDiameter = hole.HeadDiameter.HasValue ? hole.HeadDiameter.Value : 0.0;

                    // Evaluates true only for a counter-sunk hole whose head diameter differs from
                    // its diameter and whose sink angle is exactly zero.
                    bool headDiameterSameAsHole =
                        holeType == HoleType.CounterSunk && headDiameter != holeDiameter && hole.CounterSunkAngle == 0.0;

                    holeView = new HoleView(profileView.ParentPieceView, profileView.FaceType, holeType, holeDiameter, holePosition, slotPosition, depth, headDiameter, headDiameterSameAsHole);

                    // For counter-sunk holes the head diameter is set again after construction,
                    // falling back to the hole diameter when the source has none, and the sink
                    // angle is copied.
                    if (holeType == HoleType.CounterSunk)
                    {
                        holeView.HeadDiameter = (Length)(hole.HeadDiameter.HasValue ? hole.HeadDiameter.Value : hole.Diameter);
                        holeView.CounterSunkAngle = hole.CounterSunkAngle;
                    }
                }
            }

            return holeView;
        }

        /// <summary>
        /// Creates a BendView for each StruCam bend, mirroring the bend axis about the section
        /// depth when the web-front face is drawn flipped.
        /// </summary>
        private void ConstructBends()
        {
            double webDepth = mOriginalPiece.Section.Depth;
            // The flip is decided once from the web-front face and applied to every bend; e.g.
            // depth 200 and axis Y 30 become 170, while X is unchanged.
            bool flipYAxis = FlipHoleVertically(FaceType.WebFront);
            foreach (TALLENEX.StruCam.Bend sharedBend in mOriginalPiece.Bends)
            {
                Vector2 axisStart = flipYAxis ? new Vector2(sharedBend.BendAxisStart.X, webDepth - sharedBend.BendAxisStart.Y) : sharedBend.BendAxisStart;
                Vector2 axisEnd = flipYAxis ? new Vector2(sharedBend.BendAxisEnd.X, webDepth - sharedBend.BendAxisEnd.Y) : sharedBend.BendAxisEnd;
                BendView bend = new BendView(this, axisStart, axisEnd, sharedBend.BendAngle, sharedBend.BendRadius);
                mBends.Add(bend);
            }
        }

        /// <summary>
        /// Discards the current solid and builds a new one from the original piece and the present
        /// profile views, then cuts the current Holes into it.
        /// </summary>
        internal void UpdateSolidsWithCurrentEdits()
        {
            mSolid3D = new Solid3D();
            mSolid3D.PieceView = this;
            mSolid3D.CreateSolidFromProfileViews(mOriginalPiece, mProfileViews);

            // Drilling comes after the solid is created, so the holes are cut into the fresh
            // profile geometry rather than into the old solid.
            mSolid3D.DrillTheSolid(Holes);
            mSolid3D.PieceView = this;
        }

        /// <summary>
        /// Copies an object graph by binary-serialising it to memory and reading it back, so every
        /// type reachable from obj must be serialisable or Serialize throws.
        /// </summary>
        internal static T DeepClone<T>(T obj)
        {
            using (var ms = new MemoryStream())
            {
            var formatter = new BinaryFormatter();
            formatter.Serialize(ms, obj);
            // Serialize leaves the stream at its end, and Deserialize reads from the current
            // position, so the stream is rewound first.
            ms.Position = 0;

            return (T)formatter.Deserialize(ms);
            }
        }

        #endregion

        #region Output

        /// <summary>
        /// Writes the edited piece in the CAM format; the prepared piece is built with seam
        /// creation on, unlike the DSTV path.
        /// </summary>
        public void SavePiece(string filename, int versionNumber)
        {
            Piece currentPieceState = PreparePieceForOutput(true);

             CamWriter camWriter = new CamWriter(currentPieceState);
             camWriter.Write(filename,versionNumber);
        }
		
		/// <summary>
		/// Writes the edited piece as DSTV, choosing the standard defaults from the notch version
		/// and optionally adding the cope comment lines to the header.
		/// </summary>
		public void SavePieceAsDstv(string filename, TALLENEX.CamDstv.ParDstv.NotchVersion notchVersion)
        {
			Piece currentPieceState = PreparePieceForOutput(false);
			
            CamDstvPostProcessor postProcessor = new CamDstvPostProcessor();
            postProcessor.IsRunningAsPostProcessor = false;

            // Only Old and New select defaults; any other value leaves the post-processor's own
            // defaults in place.
            switch (notchVersion)
            {
                case NotchVersion.Old:
                    postProcessor.Set1990StandardDefaults();
                    break;
                case NotchVersion.New:
                    postProcessor.Set1998StandardDefaults();
                    break;
            }
			
            // The comment block is rebuilt from the current cope on every save, keeping the
            // version of any block already held, and it replaces mCopeCommentBlock as a side
            // effect.
            if (mWriteCopeCommentBlock)
            {
                int writeVersion = CopeCommentBlock.ms_CurrentVersion;
                if (mCopeCommentBlock != null)
                {
                    writeVersion = mCopeCommentBlock.Version;
                }

                mCopeCommentBlock = new CopeCommentBlock(writeVersion, mCope);

                if (mCopeCommentBlock.CommentLineStrings != null)
                {
                    postProcessor.HeaderComments.AddRange(mCopeCommentBlock.CommentLineStrings);
                }
            }

            // The DSTV parameters passed are the post-processor's own, so the defaults chosen
            // above apply.
            postProcessor.ProcessPiece(currentPieceState, filename, postProcessor.DstvParameters);
        }
		
		/// <summary>
		/// Builds Fenice notch macros from the cope parameters of each side and writes them to
		/// filename; the return value is true only if every cut on every side could be expressed as
		/// a macro.
		/// </summary>
		public bool SavePieceAsFenice(string filename, string machineParameterFileName)
        {
            // These flags start true and are ANDed with each side's result, so a single side with
            // an unsupported pattern makes the method return false.
            bool fullNotchesApplied = true;
            bool topBottomNotchesApplied = true;

            FeniceUtility.EntityClasses.FenicePiece fenicePiece = new FeniceUtility.EntityClasses.FenicePiece();

            foreach (CopeSide leftRightCopeSide in Cope.LeftRightSides)
            {
                string macroSideCode = FeniceUtil.GetMacroSideCode(leftRightCopeSide);

                List<CopeParameters> cps = mCope.GetSideParameters(leftRightCopeSide).CopeParameters;
                
                // The three notch slots collect the two span values of the matching patterns on
                // this side; a later pattern with the same ID overwrites an earlier one.
                Tuple<double, double> topNotch = null;
                Tuple<double, double> botNotch = null;
                Tuple<double, double> webNotch = null;
                // Cleared by any pattern that is neither recognised below nor a none-cut, which
                // both blocks the combined macro for this side and makes the method return false.
                bool rightAnglesUsed = true;
                foreach (CopeParameters cp in cps)
                {
                    // The three Ficep patterns map directly onto the macros of the same name, with
                    // their spans passed as pairs, and they are added whether or not the side
                    // later turns out to hold unsupported patterns.
                    if (cp.Pattern.ID == CopeLibrary.IDFicepHFL_ND_01)
                    {
                        double A = cp.Variables[CopeLibrary.SpanVariableNames[0]].Value;
                        double B = cp.Variables[CopeLibrary.SpanVariableNames[1]].Value;
                        double C = cp.Variables[CopeLibrary.SpanVariableNames[2]].Value;
                        double D = cp.Variables[CopeLibrary.SpanVariableNames[3]].Value;
                        double E = cp.Variables[CopeLibrary.SpanVariableNames[4]].Value;
                        double F = cp.Variables[CopeLibrary.SpanVariableNames[5]].Value;
                        double G = cp.Variables[CopeLibrary.SpanVariableNames[6]].Value;
                        double H = cp.Variables[CopeLibrary.SpanVariableNames[7]].Value;

                        // Each value pair is normalised so that a half-defined pair, e.g. A 0 and
                        // B 40, is sent as 0 and 0.
                        PrepareNotchVariablesForFeniceMacro(ref A, ref B);
                        PrepareNotchVariablesForFeniceMacro(ref C, ref D);
                        PrepareNotchVariablesForFeniceMacro(ref E, ref F);
                        PrepareNotchVariablesForFeniceMacro(ref G, ref H);

                        FeniceUtility.EntityClasses.FeniceMacro macro = new FeniceUtility.EntityClasses.FeniceMacro() {_MacroName = "ND" + macroSideCode + "01"};
                        macro._NumericParameters.Add("A", A);
                        macro._NumericParameters.Add("B", B);
                        macro._NumericParameters.Add("C", C);
                        macro._NumericParameters.Add("D", D);
                        macro._NumericParameters.Add("E", E);
                        macro._NumericParameters.Add("F", F);
                        macro._NumericParameters.Add("G", G);
                        macro._NumericParameters.Add("H", H);

                        fenicePiece.Macros.Add(macro);
                    }
                    else if (cp.Pattern.ID == CopeLibrary.IDFicepHFL_NL_01)
                    {
                        double A = cp.Variables[CopeLibrary.SpanVariableNames[0]].Value;
                        double B = cp.Variables[CopeLibrary.SpanVariableNames[1]].Value;
                        double C = cp.Variables[CopeLibrary.SpanVariableNames[2]].Value;
                        double D = cp.Variables[CopeLibrary.SpanVariableNames[3]].Value;

                        PrepareNotchVariablesForFeniceMacro(ref A, ref B);
                        PrepareNotchVariablesForFeniceMacro(ref C, ref D);

                        FeniceUtility.EntityClasses.FeniceMacro macro = new FeniceUtility.EntityClasses.FeniceMacro() {_MacroName = "NL" + macroSideCode + "01"};
                        macro._NumericParameters.Add("A", A);
                        macro._NumericParameters.Add("B", B);
                        macro._NumericParameters.Add("C", C);
                        macro._NumericParameters.Add("D", D);

                        fenicePiece.Macros.Add(macro);
                    }
                    else if (cp.Pattern.ID == CopeLibrary.IDFicepHFL_NR_01)
                    {
                        double A = cp.Variables[CopeLibrary.SpanVariableNames[0]].Value;
                        double B = cp.Variables[CopeLibrary.SpanVariableNames[1]].Value;
                        double C = cp.Variables[CopeLibrary.SpanVariableNames[2]].Value;
                        double D = cp.Variables[CopeLibrary.SpanVariableNames[3]].Value;

                        PrepareNotchVariablesForFeniceMacro(ref A, ref B);
                        PrepareNotchVariablesForFeniceMacro(ref C, ref D);

                        FeniceUtility.EntityClasses.FeniceMacro macro = new FeniceUtility.EntityClasses.FeniceMacro() {_MacroName = "NR" + macroSideCode + "01"};
                        macro._NumericParameters.Add("A", A);
                        macro._NumericParameters.Add("B", B);
                        macro._NumericParameters.Add("C", C);
                        macro._NumericParameters.Add("D", D);

                        fenicePiece.Macros.Add(macro);
                    }
                    else if (cp.Pattern.ID == CopeLibrary.IDNotchChamferedTopFlangeOnlyTop_L)
                    {
                        double flangeA = cp.Variables[CopeLibrary.SpanVariableNames[0]].Value;
                        double flangeB = cp.Variables[CopeLibrary.SpanVariableNames[1]].Value;
                        topNotch = new Tuple<double, double>(flangeA, flangeB);
                    }
                    else if (cp.Pattern.ID == CopeLibrary.IDNotchChamferedWebFrontOnlyTop_L)
                    {
                        double webA = cp.Variables[CopeLibrary.SpanVariableNames[0]].Value;
                        double webB = cp.Variables[CopeLibrary.SpanVariableNames[1]].Value;
                        webNotch = new Tuple<double, double>(webA, webB);
                    }
                    else if (cp.Pattern.ID == CopeLibrary.IDNotchSquareTopFlangeOnlyTop_L)
                    {
                        double flangeA = cp.Variables[CopeLibrary.SpanVariableNames[0]].Value;
                        double flangeB = cp.Variables[CopeLibrary.SpanVariableNames[1]].Value;
                        botNotch = new Tuple<double, double>(flangeA, flangeB);
                    }
                    else
                    {
                        if (!cp.Pattern.IsNoneCutPattern())
                        {
                            rightAnglesUsed = false;
                        }
                    }
                }

                // Despite its name, webAndFlangeCuts is true whenever a web notch was found, with
                // or without flange notches.
                bool webAndFlangeCuts = !(webNotch == null);
                bool flangeCuts = (topNotch != null || botNotch != null);
                // Chamfer and square notches are merged into one macro only when every other
                // pattern on the side was understood.
                if (rightAnglesUsed)
                {
                    if (webAndFlangeCuts || flangeCuts)
                    {
                        // Flange notches only: an NR macro with top flange pair A,B and second
                        // flange pair C,D, where an absent notch contributes 0,0.
                        if (!webAndFlangeCuts)
                        {
                            double flangeTopA = topNotch == null ? 0.0 : topNotch.Item1;
                            double flangeTopB = topNotch == null ? 0.0 : topNotch.Item2;
                            double flangeBotA = botNotch == null ? 0.0 : botNotch.Item1;
                            double flangeBotB = botNotch == null ? 0.0 : botNotch.Item2;
                            PrepareNotchVariablesForFeniceMacro(ref flangeTopA, ref flangeTopB);
                            PrepareNotchVariablesForFeniceMacro(ref flangeBotA, ref flangeBotB);

                            FeniceUtility.EntityClasses.FeniceMacro macro = new FeniceUtility.EntityClasses.FeniceMacro() {_MacroName = "NR" + macroSideCode + "01"};
                            macro._NumericParameters.Add("A", flangeTopA);
                            macro._NumericParameters.Add("B", flangeTopB);
                            macro._NumericParameters.Add("C", flangeBotA);
                            macro._NumericParameters.Add("D", flangeBotB);
                            fenicePiece.Macros.Add(macro);
                        }
                        else if (!flangeCuts)
                        {
                            double webA = webNotch == null ? 0.0 : webNotch.Item1;
                            double webB = webNotch == null ? 0.0 : webNotch.Item2;
                            double noneA = 0.0;
                            double noneB = 0.0;
                            PrepareNotchVariablesForFeniceMacro(ref webA, ref webB);
                            PrepareNotchVariablesForFeniceMacro(ref noneA, ref noneB);

                            FeniceUtility.EntityClasses.FeniceMacro macro = new FeniceUtility.EntityClasses.FeniceMacro() {_MacroName = "NL" + macroSideCode + "01"};
                            macro._NumericParameters.Add("A", webA);
                            macro._NumericParameters.Add("B", webB);
                            macro._NumericParameters.Add("C", noneA);
                            macro._NumericParameters.Add("D", noneB);
                            fenicePiece.Macros.Add(macro);
                        }
                        else
                        {
                            double flangeTopA = topNotch == null ? 0.0 : topNotch.Item1;
                            double flangeTopB = topNotch == null ? 0.0 : topNotch.Item2;
                            double flangeBotA = botNotch == null ? 0.0 : botNotch.Item1;
                            double flangeBotB = botNotch == null ? 0.0 : botNotch.Item2;
                            double webA = webNotch == null ? 0.0 : webNotch.Item1;
                            double webB = webNotch == null ? 0.0 : webNotch.Item2;
                            double noneA = 0.0;
                            double noneB = 0.0;
                            PrepareNotchVariablesForFeniceMacro(ref flangeTopA, ref flangeTopB);
                            PrepareNotchVariablesForFeniceMacro(ref flangeBotA, ref flangeBotB);
                            PrepareNotchVariablesForFeniceMacro(ref webA, ref webB);
                            PrepareNotchVariablesForFeniceMacro(ref noneA, ref noneB);

                            FeniceUtility.EntityClasses.FeniceMacro macro = new FeniceUtility.EntityClasses.FeniceMacro() {_MacroName = "ND" + macroSideCode + "01"};
                            macro._NumericParameters.Add("A", flangeTopA);
                            macro._NumericParameters.Add("B", flangeTopB);
                            macro._NumericParameters.Add("C", flangeBotA);
                            macro._NumericParameters.Add("D", flangeBotB);
                            macro._NumericParameters.Add("E", webA);
                            macro._NumericParameters.Add("F", webB);
                            macro._NumericParameters.Add("G", noneA);
                            macro._NumericParameters.Add("H", noneB);
                            fenicePiece.Macros.Add(macro);
                        }
                    }
                }
                fullNotchesApplied &= rightAnglesUsed;
            }

            // The top and bottom sides support only the bottom-flange mid notch, which becomes an
            // NR macro with three span values.
            foreach (CopeSide topBotCopeSide in Cope.TopBotSides)
            {
                string macroSideCode = FeniceUtil.GetMacroSideCode(topBotCopeSide);

                List<CopeParameters> cps = mCope.GetSideParameters(topBotCopeSide).CopeParameters;

                bool rightAnglesUsed = true;
                foreach (CopeParameters cp in cps)
                {
                    if (cp.Pattern.ID == CopeLibrary.IDMidNotchFlangeBot_L)
                    {
                        double flangeA = cp.Variables[CopeLibrary.SpanVariableNames[0]].Value;
                        double flangeB = cp.Variables[CopeLibrary.SpanVariableNames[1]].Value;
                        double flangeC = cp.Variables[CopeLibrary.SpanVariableNames[2]].Value;
                        // The radius is read but only the three spans are written to the macro.
                        double flangeR = cp.Variables[CopeLibrary.RadiusVariableNames[0]].Value;

                        double Parameter01 = flangeA;
                        double Parameter02 = flangeB;
                        double Parameter03 = flangeC;
                        FeniceUtility.EntityClasses.FeniceMacro macro = new FeniceUtility.EntityClasses.FeniceMacro() {_MacroName = "NR" + macroSideCode + "01"};
                        macro._NumericParameters.Add("A", Parameter01);
                        macro._NumericParameters.Add("B", Parameter02);
                        macro._NumericParameters.Add("C", Parameter03);
                        fenicePiece.Macros.Add(macro);
                    }
                    else
                    {
                        if (!cp.Pattern.IsNoneCutPattern())
                        {
                            rightAnglesUsed = false;
                        }
                    }
                }
                topBottomNotchesApplied &= rightAnglesUsed;
            }

            // All macros from every side go into one Fenice piece, which is the only piece
            // written.
            FeniceUtility.EntityClasses.FeniceData feniceData = new FeniceUtility.EntityClasses.FeniceData();
            feniceData.Pieces.Add(fenicePiece);

            FeniceWriter.IFeniceParameters feniceOutputOptions = new FeniceWriter.FeniceOutputOptions();
            // Macro output is switched on because every cut is expressed as a macro; the machine
            // parameter file name argument is not used here.
            feniceOutputOptions.OutputMacros = true;

            FeniceWriter.FeniceWriter feniceWriter = new FeniceWriter.FeniceWriter(feniceData, "C1", "M1", feniceOutputOptions);
            feniceWriter.Output(filename);

            return fullNotchesApplied && topBottomNotchesApplied;
        }

        /// <summary>
        /// Zeros both values when either is zero, e.g. (25, 0) becomes (0, 0), while (25, 40) is
        /// left unchanged.
        /// </summary>
        private void PrepareNotchVariablesForFeniceMacro(ref double a, ref double b)
        {
            if (a == 0 || b == 0)
                a = b = 0;
        }

        /// <summary>
        /// Returns a deep clone of the original piece whose bends, holes, profiles and fittings are
        /// replaced by the current edits, so saving never changes mOriginalPiece.
        /// </summary>
        private Piece PreparePieceForOutput(bool bCreateSeam)
        {
			Piece clonedOriginalPiece = DeepClone<Piece>(mOriginalPiece);
			
			//Soly pieces are always horizontal length x depth x width (never vertical)
			//  therefore their initial length maybe wrong, as if originally drawn as a vertical rolled piece
			//so cop stores the correct length and puts it in here on output
            clonedOriginalPiece.Length = this.PieceLength;

            // Each collection is cleared before its Prepare call, so the clone carries only the
            // edited items and none of the loaded ones.
            clonedOriginalPiece.Bends.Clear();
            PrepareBendsForOutput(clonedOriginalPiece);

            clonedOriginalPiece.HoleList.Clear();
            clonedOriginalPiece.HoleGroups.Clear();
            PrepareHolesForOutput(clonedOriginalPiece);

            clonedOriginalPiece.Profiles.Clear();
            // The seam flag is passed only to the profile step; SavePiece passes true and
            // SavePieceAsDstv passes false.
            PrepareProfilesForOutput(clonedOriginalPiece, bCreateSeam);

            clonedOriginalPiece.Fittings.Clear();
            clonedOriginalPiece.FittingGroups.Clear();
            PrepareScribesForOutput(clonedOriginalPiece);

            // Channel mirroring and angle flange swapping run after every collection is rebuilt,
            // because they rewrite the rebuilt items in place.
            if (clonedOriginalPiece.IsAChannel())
			{
				PrepareChannel(clonedOriginalPiece);					
			}
			else if (clonedOriginalPiece.IsAAngle())
			{
				PrepareAngle(clonedOriginalPiece);					
			}
				
			// Header mitres are prepared last, on the piece after any channel or angle change.
			PrepareHeaderMitresForOutput(clonedOriginalPiece);

            return clonedOriginalPiece;
        }

        /// <summary>
        /// Swaps the top and bottom flange faces of every hole, profile, fitting, contour and
        /// polyline on an angle piece; coordinates are left alone except for flange contours.
        /// </summary>
        private void PrepareAngle(Piece piece)
        {
            foreach (TALLENEX.StruCam.Hole temphole in piece.HoleList)
            {
                // The two flange faces are swapped for holes, profiles, fittings, contours
                // and polylines alike. Each item must be swapped exactly once, or it lands back on
                // its own face.
                if (temphole.Face == TALLENEX.StruCam.Face.TopFlange)
                    temphole.Face = TALLENEX.StruCam.Face.BotFlange;
                else if (temphole.Face == TALLENEX.StruCam.Face.BotFlange)
                    temphole.Face = TALLENEX.StruCam.Face.TopFlange;
            }

            List<Profile> positionedProfiles = new List<Profile>();
            foreach (Profile tempprofile in piece.Profiles)
            {
                if (tempprofile.Face == TALLENEX.StruCam.Face.TopFlange)
                {
                    tempprofile.Face = TALLENEX.StruCam.Face.BotFlange;
                    positionedProfiles.Add(tempprofile);
                }
                else if (tempprofile.Face == TALLENEX.StruCam.Face.BotFlange)
                {
                    tempprofile.Face = TALLENEX.StruCam.Face.TopFlange;
                    positionedProfiles.Add(tempprofile);
                }
            }

            // A fitting's own face and each of its contours are swapped separately, because
            // contours carry their own face.
            foreach (TALLENEX.StruCam.Fitting tempfitting in piece.Fittings)
            {
                if (tempfitting.Face == TALLENEX.StruCam.Face.TopFlange)
                    tempfitting.Face = TALLENEX.StruCam.Face.BotFlange;
                else if (tempfitting.Face == TALLENEX.StruCam.Face.BotFlange)
                    tempfitting.Face = TALLENEX.StruCam.Face.TopFlange;

                foreach (TALLENEX.StruCam.Contour tempcontour in tempfitting.Contours)
                {
                    if (tempcontour.Face == TALLENEX.StruCam.Face.TopFlange)
                        tempcontour.Face = TALLENEX.StruCam.Face.BotFlange;
                    else if (tempcontour.Face == TALLENEX.StruCam.Face.BotFlange)
                        tempcontour.Face = TALLENEX.StruCam.Face.TopFlange;

                    // This runs after the swap, so it catches contours on either flange, whichever they came from.
                    if(tempcontour.Face == TALLENEX.StruCam.Face.TopFlange || tempcontour.Face == TALLENEX.StruCam.Face.BotFlange)
                        tempcontour.FlipInFaceYAxis(false);
                }
            }

            foreach (TALLENEX.StruCam.SLPolyLine tempsl in piece.SLPolyLines)
            {
                if (tempsl.Face == TALLENEX.StruCam.Face.TopFlange)
                    tempsl.Face = TALLENEX.StruCam.Face.BotFlange;
                else if (tempsl.Face == TALLENEX.StruCam.Face.BotFlange)
                    tempsl.Face = TALLENEX.StruCam.Face.TopFlange;
            }

        }

        /// <summary>
        /// Mirrors a channel end to end and top to bottom: each X becomes length minus X, and Y is
        /// mirrored by section depth on web faces or by section width on flange faces.
        /// </summary>
        private void PrepareChannel(Piece piece)
        {
            double pieceLength = piece.Length;
            double webDepth = piece.Section.Depth;

            foreach (TALLENEX.StruCam.Bend tempbend in piece.Bends)
            {
				// Both axis ends are mirrored by length and by web depth, e.g. with length 6000
				// and depth 200 a start at (1000, 30) becomes (5000, 170).
				tempbend.BendAxisStart = new Vector2(pieceLength - tempbend.BendAxisStart.X, webDepth - tempbend.BendAxisStart.Y);
				tempbend.BendAxisEnd = new Vector2(pieceLength - tempbend.BendAxisEnd.X, webDepth - tempbend.BendAxisEnd.Y);
            }

            // Only X is mirrored for holes, and stamp holes keep their position.
            foreach (TALLENEX.StruCam.Hole temphole in piece.HoleList)
            {
                if (temphole.ToolType != ToolType.Stamp)
                    temphole.X = pieceLength - temphole.X;
            }
			
			//Slots are odd, I think SLot and Virtual data gets merged
			List<TALLENEX.StruCam.Hole> slots = new List<TALLENEX.StruCam.Hole>();
			{
				// Holes are split into slots and virtual holes so that each slot can be paired
				// with its partner by SlotId.
				List<TALLENEX.StruCam.Hole> virtualSlots = new List<TALLENEX.StruCam.Hole>();
				
				foreach (TALLENEX.StruCam.Hole temphole in piece.HoleList)
				{
					if (temphole.IsSlot)
					{
						slots.Add(temphole);
					}
					else if (temphole.IsVirtual)
					{
						virtualSlots.Add(temphole);
					}
				}

				foreach (TALLENEX.StruCam.Hole tempslot in slots)
				{
					// Each slot is checked against every virtual hole; on a match the two swap
					// roles, and the former virtual hole takes the slot length and the negated
					// slot angle.
					for (int count = 0; count < virtualSlots.Count; count++)
					{
						if (tempslot.SlotId == virtualSlots[count].SlotId)
						{
							virtualSlots[count].SlotAngle = -tempslot.SlotAngle;
							virtualSlots[count].SlotLength = tempslot.SlotLength;
							virtualSlots[count].IsVirtual = false;
							virtualSlots[count].IsSlot = true;

							tempslot.IsSlot = false;
							tempslot.IsVirtual = true;
						}
					}
				}
			}

			// One variable is shared by all the loops below and is set again before each use, so
			// it holds no value across items.
			double mirroredYPos = 0.0;

			foreach (TALLENEX.StruCam.Profile tempprofile in piece.Profiles)
			{
				foreach(TALLENEX.StruCam.ProfilePoint tempappoint in tempprofile.ProfilePoints)
				{
					tempappoint.Point.X = pieceLength - tempappoint.Point.X;
					
					// Faces other than the four listed keep their Y, with only X mirrored.
					if (tempprofile.Face == TALLENEX.StruCam.Face.WebFront)
					{
                        mirroredYPos = piece.Section.Depth;
						tempappoint.Point.Y = mirroredYPos - tempappoint.Point.Y;
					}
                    else if (tempprofile.Face == TALLENEX.StruCam.Face.TopFlange)
                    {
                        mirroredYPos = piece.Section.Width;
                        tempappoint.Point.Y = mirroredYPos - tempappoint.Point.Y;
                    }
                    else if (tempprofile.Face == TALLENEX.StruCam.Face.WebRear)
                    {
                        mirroredYPos = piece.Section.Depth;
                        tempappoint.Point.Y = mirroredYPos - tempappoint.Point.Y;
                    }
                    else if (tempprofile.Face == TALLENEX.StruCam.Face.BotFlange)
                    {
                        mirroredYPos = piece.Section.Width;
                        tempappoint.Point.Y = mirroredYPos - tempappoint.Point.Y;
                    }
				}
				// After mirroring, each profile's points are set to anticlockwise winding.
				tempprofile.SetRotation(Profile.WindingOrder.AntiClockwise);
			}

			foreach(TALLENEX.StruCam.Fitting tempfitting in piece.Fittings)
			{
				// A fitting's position is mirrored like the profile points, and each of its
				// contours is then flipped in both in-face axes.
				tempfitting.X = pieceLength - tempfitting.X;

				if (tempfitting.Face == TALLENEX.StruCam.Face.WebFront)
				{
                    mirroredYPos = piece.Section.Depth;
					tempfitting.Y = mirroredYPos - tempfitting.Y;					
				}
                else if (tempfitting.Face == TALLENEX.StruCam.Face.TopFlange)
                {
                    mirroredYPos = piece.Section.Width;
                    tempfitting.Y = mirroredYPos - tempfitting.Y;
                }
                else if (tempfitting.Face == TALLENEX.StruCam.Face.WebRear)
                {
                    mirroredYPos = piece.Section.Depth;
                    tempfitting.Y = mirroredYPos - tempfitting.Y;
                }
                else if (tempfitting.Face == TALLENEX.StruCam.Face.BotFlange)
                {
                    mirroredYPos = piece.Section.Width;
                    tempfitting.Y = mirroredYPos - tempfitting.Y;
                }

				foreach(TALLENEX.StruCam.Contour tempcontour in tempfitting.Contours)
				{
					tempcontour.FlipInFaceXAxis(false);
					tempcontour.FlipInFaceYAxis(false);
				}
			}

			foreach(TALLENEX.StruCam.SLPolyLine tempslpoly in piece.SLPolyLines)
			{
				foreach(TALLENEX.StruCam.SLPoint tempslpoint in tempslpoly.SLPoints)
				{
					tempslpoint.Point.X = pieceLength - tempslpoint.Point.X;

					// Polyline points carry their own face, so the Y mirror is chosen per point
					// rather than per polyline.
					if (tempslpoint.Face == TALLENEX.StruCam.Face.WebFront)
					{
                        mirroredYPos = piece.Section.Depth;
						tempslpoint.Point.Y = mirroredYPos - tempslpoint.Point.Y;
					}
                    else if (tempslpoint.Face == TALLENEX.StruCam.Face.TopFlange)
                    {
                        mirroredYPos = piece.Section.Width;
                        tempslpoint.Point.Y = mirroredYPos - tempslpoint.Point.Y;
                    }
                    else if (tempslpoint.Face == TALLENEX.StruCam.Face.WebRear)
                    {
                        mirroredYPos = piece.Section.Depth;
                        tempslpoint.Point.Y = mirroredYPos - tempslpoint.Point.Y;
                    }
                    else if (tempslpoint.Face == TALLENEX.StruCam.Face.BotFlange)
                    {
                        mirroredYPos = piece.Section.Width;
                        tempslpoint.Point.Y = mirroredYPos - tempslpoint.Point.Y;
                    }
				}
			}
        }

        #endregion
    }
}
