/*
 * Turns a V-shaped end of a piece into one mitre cut plus a scribe line. The V end is recognised
 * on the WebFront face, made either from two notch-chamfer copes or from one hanging V-shape cope.
 * The outer class reads the machine's mitre angle limits from an XML settings file and builds one
 * VShapeEndHandler per cope side that has a V end. It then chooses whether the mitre follows the
 * top or the bottom chamfer, going by angle range and the extra material each would need. Each
 * handler clones its chamfer edges and works out its angles when it is built, before any cope is
 * changed. Its PerformOperation then replaces the V copes with none-cut patterns, extends the
 * piece, applies a mitre pattern at the chosen angle and adds a scribe along the other chamfer.
 */
using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.Shared.Geometry;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TALLENEX.Applications.Cam
{
    public class VShapeEndToMitreCutAndMitreScribe
    {
        /// <summary>
        /// Machine mitre angle limits in degrees; both limits are inclusive when
        /// DetermineCutSideAndPerformOperation tests a chamfer angle.
        /// </summary>
        double mMachineMitreMinCutAngle;   
        double mMachineMitreMaxCutAngle;        

        PieceView mPieceView; 
        Cope mCope;

        /// <summary>
        /// The defaults of 0 and 80 degrees stay in force when the settings file cannot be read.
        /// </summary>
        public VShapeEndToMitreCutAndMitreScribe(PieceView pieceView)
        {
            //get settings from settings file
            double minMitreMaxCutAngle = 0;
            double maxMitreMaxCutAngle = 80;

            // The settings file sits in a fixed subfolder of the machine-wide common application
            // data folder.
            string settingsFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"BrivoRix Ltd\BIMReview\");
            string settingsFilePath = Path.Combine(settingsFolderPath, "BIMReviewOptions.xml");
            TALLENEX.Shared.Utility.SettingsFile settingsFile = new Shared.Utility.SettingsFile(settingsFilePath);
            if (settingsFile.Read())
            {
                // Both entries are unboxed straight to double, so a missing entry or one of
                // another type fails here.
                minMitreMaxCutAngle = (double)settingsFile["MachineMitreMinCutAngle"];
                maxMitreMaxCutAngle = (double)settingsFile["MachineMitreMaxCutAngle"];
            }

            mPieceView = pieceView;
            mCope = pieceView.Cope;
            mMachineMitreMinCutAngle = minMitreMaxCutAngle;
            mMachineMitreMaxCutAngle = maxMitreMaxCutAngle;
        }

        /// <summary>
        /// The setter keeps mCope in step with the view, and a null view clears it.
        /// </summary>
        public PieceView PieceView
        {
            get { return mPieceView; }
            set
            {
                mPieceView = value;
                mCope = mPieceView == null ? null : mPieceView.Cope;
            }
        }

        /// <summary>
        /// Each side's top and bottom angles are reported as null when that side has no recognised
        /// V end; the machine limits are always reported. The cope edits themselves are done by
        /// DetermineCutSideAndPerformOperation.
        /// </summary>
        internal bool PerformOperation(out int numVShapesConverted, out int numCutsFullyClippedByClash,
                                       out double minMitreAngle, out double maxMitreAngle, 
                                       out double? topAngleL, out double? topAngleR, 
                                       out double? botAngleL, out double? botAngleR, out bool beyondMachineMitreAngleRange, 
                                       out bool cutSideIsTop, out bool cutPreferredSide, 
                                       out double topMaterialAdded, out double botMaterialAdded)
        {
            bool success = false;

            VShapeEndHandler leftSideHandler = GetVShapeEndParameters(CopeSide.Left);
            VShapeEndHandler rightSideHandler = GetVShapeEndParameters(CopeSide.Right);

            minMitreAngle = mMachineMitreMinCutAngle;
            maxMitreAngle = mMachineMitreMaxCutAngle;
            topAngleL = topAngleR = botAngleL = botAngleR = null;
            if (leftSideHandler != null) 
            {
                topAngleL = leftSideHandler.TopAngleFromVertical;
                botAngleL = leftSideHandler.BotAngleFromVertical;
            }
            if (rightSideHandler != null)
            {
                topAngleR = rightSideHandler.TopAngleFromVertical;
                botAngleR = rightSideHandler.BotAngleFromVertical;
            }

            DetermineCutSideAndPerformOperation(leftSideHandler, rightSideHandler,
                                                out numVShapesConverted, out numCutsFullyClippedByClash, out beyondMachineMitreAngleRange, 
                                                out cutSideIsTop, out cutPreferredSide, 
                                                out topMaterialAdded, out botMaterialAdded);
            return success;
        }

        // if block ends in the form of a V shape returns the cope parameters handler
        private VShapeEndHandler GetVShapeEndParameters(CopeSide side)
        {
            VShapeEndHandler vEndHandler = null;

            // Only DSTV shape types B, I, U and M are handled, and only the WebFront face is
            // examined.
            List<DSTVShapeType> opPieceT = new List<DSTVShapeType>() { DSTVShapeType.B, DSTVShapeType.I, DSTVShapeType.U, DSTVShapeType.M }; //NOTE: I have not determined which ones pieceTypes does make sense
            List<FaceType> opFace = new List<FaceType> { FaceType.WebFront }; //NOTE: by definition the webFront of I and U shape pieces is the guided and the webRear one is the passive one, for M shape piece, there is only the WebFront that exist and thus is the most appropriate to be the target

            DSTVShapeType pieceType = Cope.ShapeTypeToDSTV[mPieceView.ShapeType];
            if (opPieceT.Contains(pieceType))
            {
                double depthTol = 0.01;
                SideParameters sideParams = mCope.GetSideParameters(side);
                foreach (FaceType thisFace in opFace) //foreach face of this side we check if at the end
                {
                    // Copes are grouped by their first coping axis; a count other than one or two
                    // yields no handler for that face.
                    List<CopeParameters> filteredParams = sideParams.CopeParameters.Where(x => x.Pattern.CopingAxes[0] == thisFace).ToList();
                    if (filteredParams.Count == 2)
                    {
                        CopeParameters param1 = filteredParams[0];
                        CopeParameters param2 = filteredParams[1];
                        if ((param1.Pattern.IsNotchChamferedPattern()) && (param2.Pattern.IsNotchChamferedPattern()))
                        {
                            FaceType thisFacePattern = param1.Pattern.CopingAxes[0];
                            double webSizeY = mPieceView.GetProfileView(thisFacePattern).ProfileSize.Y;
                            // The cope that implements the Top span of this face is taken as the
                            // top chamfer, and the other one as the bottom.
                            CopeParameters topParams = param1.Pattern.ImplementsFaceAndSpan(thisFacePattern, CopeSpan.Top, true) ? param1 : param2;
                            CopeParameters botParams = topParams == param2 ? param1 : param2;

                            double topLength = topParams.Variables[CopeLibrary.SpanVariableNames[0]].Value;
                            double botLength = botParams.Variables[CopeLibrary.SpanVariableNames[0]].Value;
                            double topWidth = topParams.Variables[CopeLibrary.SpanVariableNames[1]].Value;
                            double botWidth = botParams.Variables[CopeLibrary.SpanVariableNames[1]].Value;

                            // The two chamfer widths must cover the web height to within 0.01, and
                            // both lengths must exceed 0.01. With a web of 300, widths 150+150
                            // leave 0 and form a V, while 140+150 leave 10 and do not.
                            if (!(webSizeY - (topWidth + botWidth) >= depthTol) && topLength > 0.01 && botLength > 0.01)
                            {
                                List<Edge2D> edges = sideParams.GeneratedStitchedEdges[thisFacePattern];

                                // The first and last stitched edges are cloned as the top and
                                // bottom mitre edges, so at least two edges are needed.
                                if (edges.Count > 1)
                                {
                                    List<CopeParameters> copeParamsList = new List<CopeParameters>();
                                    copeParamsList.Add(topParams);
                                    copeParamsList.Add(botParams);
                                    vEndHandler = new VShapeEndHandler(mCope, side, thisFacePattern, copeParamsList, edges.First().Clone(), edges.Last().Clone());
                                    break;
                                }
                            }
                        }
                    }
                    else if (filteredParams.Count == 1)
                    {
                        CopeParameters param = filteredParams[0];
                        if (param.Pattern.IsHangingVShapePattern())
                        {
                            FaceType thisFacePattern = param.Pattern.CopingAxes[0];
                            double webSizeY = mPieceView.GetProfileView(thisFacePattern).ProfileSize.Y;

                            // Span variables 0 to 3 are read in the order the locals name them;
                            // the end counts as a V when the values read as bottom length and
                            // width cover the web height to within 0.01 and both top values exceed
                            // 0.01.
                            double pTopLength = param.Variables[CopeLibrary.SpanVariableNames[0]].Value;
                            double pTopWidth = param.Variables[CopeLibrary.SpanVariableNames[2]].Value;
                            double pBotLength = param.Variables[CopeLibrary.SpanVariableNames[1]].Value;
                            double pBotWidth = param.Variables[CopeLibrary.SpanVariableNames[3]].Value;

                            if (!(webSizeY - (pBotLength + pBotWidth) >= depthTol) && pTopLength > 0.01 && pTopWidth > 0.01)
                            {
                                List<Edge2D> edges = sideParams.GeneratedStitchedEdges[thisFacePattern];

                                if (edges.Count > 1)
                                {
                                    List<CopeParameters> copeParamsList = new List<CopeParameters>();
                                    copeParamsList.Add(param);
                                    vEndHandler = new VShapeEndHandler(mCope, side, thisFacePattern, copeParamsList, edges.First().Clone(), edges.Last().Clone());
                                    break;
                                }
                            }                        
                        }
                    }
                }
            }

            return vEndHandler;
        }

        private void DetermineCutSideAndPerformOperation(VShapeEndHandler leftSideHandler, VShapeEndHandler rightSideHandler,
                                                         out int numVShapesConverted, out int numCutsFullyClippedByClash,
                                                         out bool beyondMachineMitreAngleRange, 
                                                         out bool cutSideIsTop, out bool cutPreferredSide, 
                                                         out double topMaterialAdded, out double botMaterialAdded)
        {
            // All outputs are zeroed first, so with no handler on either side nothing changes and
            // zeros are reported.
            numVShapesConverted = numCutsFullyClippedByClash = 0;
            beyondMachineMitreAngleRange = cutSideIsTop = cutPreferredSide = false;
            topMaterialAdded = botMaterialAdded = 0;

            if ((leftSideHandler != null) || (rightSideHandler != null))
            {
                bool isTopPreferredSide , isBotPreferredSide         ;
                if (leftSideHandler == null)
                {
                    // A span is usable when its angle from vertical lies within the inclusive
                    // machine range.
                    isTopPreferredSide = (rightSideHandler.TopAngleFromVertical >= mMachineMitreMinCutAngle) && (rightSideHandler.TopAngleFromVertical <= mMachineMitreMaxCutAngle);
                    isBotPreferredSide = (rightSideHandler.BotAngleFromVertical >= mMachineMitreMinCutAngle) && (rightSideHandler.BotAngleFromVertical <= mMachineMitreMaxCutAngle);
                    topMaterialAdded = rightSideHandler.LengthToExtendTopChamferToMitre;
                    botMaterialAdded = rightSideHandler.LengthToExtendBotChamferToMitre;
                }
                else if (rightSideHandler == null)
                {
                    isTopPreferredSide = (leftSideHandler.TopAngleFromVertical >= mMachineMitreMinCutAngle) && (leftSideHandler.TopAngleFromVertical <= mMachineMitreMaxCutAngle);
                    isBotPreferredSide = (leftSideHandler.BotAngleFromVertical >= mMachineMitreMinCutAngle) && (leftSideHandler.BotAngleFromVertical <= mMachineMitreMaxCutAngle);
                    topMaterialAdded = leftSideHandler.LengthToExtendTopChamferToMitre;
                    botMaterialAdded = leftSideHandler.LengthToExtendBotChamferToMitre;
                }
                else
                {
                    // With a V at both ends, a span is usable only if both sides' angles are in
                    // range, and the extra material is summed over both sides.
                    isTopPreferredSide = (rightSideHandler.TopAngleFromVertical >= mMachineMitreMinCutAngle) && (rightSideHandler.TopAngleFromVertical <= mMachineMitreMaxCutAngle);
                    isBotPreferredSide = (rightSideHandler.BotAngleFromVertical >= mMachineMitreMinCutAngle) && (rightSideHandler.BotAngleFromVertical <= mMachineMitreMaxCutAngle);

                    isTopPreferredSide = isTopPreferredSide && (leftSideHandler.TopAngleFromVertical >= mMachineMitreMinCutAngle) && (leftSideHandler.TopAngleFromVertical <= mMachineMitreMaxCutAngle);
                    isBotPreferredSide = isBotPreferredSide && (leftSideHandler.BotAngleFromVertical >= mMachineMitreMinCutAngle) && (leftSideHandler.BotAngleFromVertical <= mMachineMitreMaxCutAngle);

                    topMaterialAdded = leftSideHandler.LengthToExtendTopChamferToMitre + rightSideHandler.LengthToExtendTopChamferToMitre;
                    botMaterialAdded = leftSideHandler.LengthToExtendBotChamferToMitre + rightSideHandler.LengthToExtendBotChamferToMitre;
                }

                // The chamfer needing less extra material is favoured; with equal amounts the
                // bottom is favoured.
                bool cutFromTop = topMaterialAdded < botMaterialAdded;

                if (!isBotPreferredSide && !isTopPreferredSide)
                {
                    beyondMachineMitreAngleRange = true;
                }
                else
                {
                    // If the favoured span is out of range, the other span is used and
                    // cutPreferredSide is false. Example: top needs 5 and bottom 8, but the top
                    // angle is 85 against a maximum of 80 while the bottom angle is 30;
                    // cutSideIsTop ends false.
                    if (cutFromTop)
                    {
                        cutPreferredSide = isTopPreferredSide;
                        cutSideIsTop = isTopPreferredSide;
                    }
                    else
                    {
                        cutPreferredSide = isBotPreferredSide;
                        cutSideIsTop = !isBotPreferredSide;
                    }
                }

                // The right side is processed before the left. numVShapesConverted counts the
                // sides whose operation returned true, and numCutsFullyClippedByClash adds up each
                // side's out value.
                if (!beyondMachineMitreAngleRange)
                {
                    if (rightSideHandler != null)
                    {
                        int numVShapesConvertedPerSide = 0;
                        if (rightSideHandler.PerformOperation(cutSideIsTop, out numVShapesConvertedPerSide))
                        {
                            numVShapesConverted++;
                            numCutsFullyClippedByClash += numVShapesConvertedPerSide;
                        }
                    }

                    if (leftSideHandler != null)
                    {
                        int numVShapesConvertedPerSide = 0;
                        if (leftSideHandler.PerformOperation(cutSideIsTop, out numVShapesConvertedPerSide))
                        {
                            numVShapesConverted++;
                            numCutsFullyClippedByClash += numVShapesConvertedPerSide;
                        }
                    }
                }
            }          
        }     
    }

    //class to store all the important parameters of the design
    internal class VShapeEndHandler
    { 
        /// <summary>
        /// All state is fixed in the constructor. The top mitre edge is the first stitched edge and
        /// the bottom one is the last, both cloned.
        /// </summary>
        Cope mCope;
        CopeSide mSide;
        FaceType mFace;
        List<CopeParameters> mCopeParams;

        Edge2D mTopMitreEdge;
        Edge2D mBotMitreEdge;
        double mTopAngleFromVertical, mBotAngleFromVertical;

        double mLengthToExtendTopChamferToMitre, mLengthToExtendBotChanferToMitre;
        double mDistanceFromApexToEnd; //this is the distance from the apex of the vShape to the end of the piece (this distance depends on the side that we are analyzing)

        /// <summary>
        /// Angles are computed before the material amounts because the material calculation reads
        /// them.
        /// </summary>
        public VShapeEndHandler(Cope cope, CopeSide side, FaceType face, List<CopeParameters> copeParams, Edge2D topEdge, Edge2D botEdge)
        {
            mCope = cope;
            mSide = side;
            mFace = face;
            mCopeParams = copeParams;
            mTopMitreEdge = topEdge;
            mBotMitreEdge = botEdge;

            CalculateEndAngles();
            CalculateMaterialAddedByExtendingEachMitre();

            // Example: with a piece length of 1000 and a top edge ending at X 980, the right side
            // gets 20; the left side uses the X itself.
            if (mSide == CopeSide.Left) mDistanceFromApexToEnd = mTopMitreEdge.EndVertex.Position.X;
            else
            {
                double pieceLength = mCope.PieceView.PieceLength;
                mDistanceFromApexToEnd = pieceLength - mTopMitreEdge.EndVertex.Position.X;
            }
        }

        public double TopAngleFromVertical { get { return mTopAngleFromVertical; } }
        public double BotAngleFromVertical { get { return mBotAngleFromVertical; } }
        public double LengthToExtendTopChamferToMitre { get { return mLengthToExtendTopChamferToMitre; } }
        public double LengthToExtendBotChamferToMitre { get { return mLengthToExtendBotChanferToMitre; } }
        public double DistanceFromApexToEnd { get { return mDistanceFromApexToEnd; } }

        private void CalculateEndAngles()
        {
            Vector2 topVector = mTopMitreEdge.DirectionVector;
            Vector2 botVector = mBotMitreEdge.DirectionVector;

            double topAngle, botAngle;
            // Direction angles are converted to degrees and normalised into [0,360) before being
            // measured from vertical.
            topAngle = Math.Atan2(topVector.Y, topVector.X) * (180 / Math.PI);
            botAngle = Math.Atan2(botVector.Y, botVector.X) * (180 / Math.PI);
            if (topAngle < 0) topAngle += 360;
            if (botAngle < 0) botAngle += 360;

            //calc the angle from the 90 degree vertical line
            if (mSide == CopeSide.Left)
            {
                // These reduce to topAngle-90 and 90-botAngle on the left side, mirrored on the
                // right. A left top edge with direction (-1,1) is at 135 degrees, giving 45.
                mTopAngleFromVertical = 90 - (180 - topAngle);
                mBotAngleFromVertical = 90 - botAngle;
            }
            else
            {
                mTopAngleFromVertical = 90 - topAngle;
                mBotAngleFromVertical = 90 - (180 - botAngle);
            }
        }

        private void CalculateMaterialAddedByExtendingEachMitre()
        {
            mLengthToExtendTopChamferToMitre = MaterialAddedByExtendingMitre(mTopAngleFromVertical, mTopMitreEdge);
            mLengthToExtendBotChanferToMitre = MaterialAddedByExtendingMitre(mBotAngleFromVertical, mBotMitreEdge);
        }

        private double MaterialAddedByExtendingMitre(double absMitreAngle, Edge2D mitreEdge)
        {
            // The horizontal run of a line at this angle across the full web height is tan(angle)
            // times the web size. At 45 degrees with a 300 web this gives 300; minus a chamfer
            // edge spanning 150 in X, that leaves 150.
            double mitreAngleR = absMitreAngle * (Math.PI / 180.0);
            double webSize = mCope.PieceView.GetProfileView(mFace).ProfileSize.Y;
            double length = Math.Tan(mitreAngleR) * webSize;
            // Rounding to 6 decimals removes floating noise from the tangent.
            length = Math.Round(length, 6);

            double mitreLength = Math.Abs(mitreEdge.EndVertex.Position.X - mitreEdge.StartVertex.Position.X);
            double materialAdded = length - mitreLength;
            return materialAdded;
        }

        public bool PerformOperation(bool cutTop, out int numCutsFullyClippedByClash)
        {
            bool success = false;
            numCutsFullyClippedByClash = 0;

            double pieceLength = mCope.PieceView.PieceLength;
            double webSize = mCope.PieceView.GetProfileView(mFace).ProfileSize.Y;

            // Every stored V cope is swapped for a none-cut pattern of its span: Top or Full go to
            // the top none pattern, and Bot goes to the bottom one.
            foreach (CopeParameters cp in mCopeParams)
            { 
                //remove the unneccessary side
                if (cp.Pattern.ImplementsFaceAndSpan(mFace, CopeSpan.Top) || cp.Pattern.ImplementsFaceAndSpan(mFace, CopeSpan.Full))
                {
                    // ApplyNewPatternToSelectedCope acts on the current selection, so the cope is
                    // selected by its UID first.
                    mCope.SetSelection(mSide, mFace, CopeSpan.Top, cp.UID);
                    CopePattern pNew = CopeLibrary.Impl.GetNoneCutPatternFor(mFace, CopeSpan.Top);
                    string pNewID = pNew.ID;
                    mCope.PieceView.ApplyNewPatternToSelectedCope(pNewID);
                    success = true;
                }
                else if (cp.Pattern.ImplementsFaceAndSpan(mFace, CopeSpan.Bot))
                {
                    mCope.SetSelection(mSide, mFace, CopeSpan.Bot, cp.UID);
                    CopePattern pNew = CopeLibrary.Impl.GetNoneCutPatternFor(mFace, CopeSpan.Bot);
                    string pNewID = pNew.ID;
                    mCope.PieceView.ApplyNewPatternToSelectedCope(pNewID);
                    success = true;
                }

            }
            success = true;

            //extend the piece
            //so far this section does the following calculation: 
            //  materialAdded - distanceFromApexToEnd = materialRemoved
            //  the materialRemoved its the one that the mitre cut will consume up in the piece so we need to expand the piece to see the mitre cut fully
            double materialAdded = 0;
            if (success)
            {
                materialAdded = cutTop ? mLengthToExtendTopChamferToMitre : mLengthToExtendBotChanferToMitre;
                // Example: a chosen chamfer extension of 150 with an apex 20 from the end extends
                // the piece by 130.
                materialAdded -= mDistanceFromApexToEnd;
                // Zero skips the call; the right and left sides pass the amount in different
                // argument slots of ChopExtendPiece.
                if (materialAdded != 0)
                {
                    if (mSide == CopeSide.Right) mCope.PieceView.ChopExtendPiece(0, 0, false, pieceLength, materialAdded, false, ChopExtendDirection.X);
                    else mCope.PieceView.ChopExtendPiece(0, materialAdded, false, pieceLength, 0, true, ChopExtendDirection.X);
                }
            }

            //apply mitre cut (we apply the mitre cut before the scribe because in this way the scribe its alredy referenced to the new piece size)
            if (success)
            {
                double angle = 0;
                if (mSide == CopeSide.Left)
                {
                    // The left side uses the negated top angle or the positive bottom angle, and
                    // the right side the reverse; left with cutTop and a top angle of 45 gives
                    // -45.
                    angle = cutTop ? -mTopAngleFromVertical : mBotAngleFromVertical;
                }
                else
                {
                    angle = cutTop ? mTopAngleFromVertical : -mBotAngleFromVertical;
                }

                // If there are no top-span parameters or no mitre pattern for this shape and face,
                // the mitre is not applied but the scribe step still runs.
                ProfileParameters p = mCope.GetParametersForFace(mSide, mFace, CopeSpan.Top);
                if (p != null)
                {
                    mCope.SetSelection(mSide, mFace, CopeSpan.Bot, p.CopeParameters.UID);
                    CopePattern pNew = CopeLibrary.Impl.GetMitreCutPatternFor(mCope.PieceView.ShapeType, mFace);

                    if (pNew != null)
                    {
                        // The returned index is used as a UID to find the new cope's parameters,
                        // whose angle is then set between PrepareToEdit and ResolveEdits.
                        int index = mCope.PieceView.ApplyNewPatternToSelectedCope(pNew.ID);

                        CopeParameters thisCp = mCope.GetParametersWithUID(index);
                        mCope.PrepareToEdit();
                        mCope.SetVariable(thisCp, CopeLibrary.AngleVariableNames[0], angle);
                        mCope.ResolveEdits();
                    }
                }
            }

            //scribe the cut line
            if (success)
            {
                // Copes are refreshed after the pattern changes, before the scribe is clipped
                // against the piece.
                mCope.PieceView.RefreshCopes();

                //generate scribe
                bool useTopCutLine = cutTop;
                // The scribe runs along the chamfer that was not cut: from the start of the bottom
                // edge when cutting the top, and vice versa, for one web height along that edge's
                // unit direction.
                Edge2D fromEdge = useTopCutLine ? mBotMitreEdge : mTopMitreEdge;
                Vector2 pos = fromEdge.StartVertex.Position;
                Vector2 dir = fromEdge.DirectionVector.GetNormalizedCopy();

                // On the left side the start point is moved along X by the same amount that was
                // passed as the left extension.
                if (mSide == CopeSide.Left)
                {
                    pos = new Vector2(pos.X + materialAdded, pos.Y);
                }

                Edge2D scribeEdge = new Edge2D(new Vertex2D(pos), new Vertex2D(pos + dir * webSize), new Bevel2D(), new Bevel2D());

                //if the cope is a U channel, use the webRear (which is the one facing towards the mitre (cut))
                FaceType modifiedFace = mFace;
                DSTVShapeType shapeType = Cope.ShapeTypeToDSTV[mCope.PieceView.ShapeType];
                if(shapeType == DSTVShapeType.U && modifiedFace == FaceType.WebFront)
                {
                    modifiedFace = FaceType.WebRear;
                    // For U channels the edge is moved to WebRear and mirrored in Y across the web
                    // height.
                    scribeEdge.FlipInProfileY(webSize);
                }               

                //chop and apply to faceCut object
                Dictionary<FaceType, List<Edge2D>> faceToCutMap = new Dictionary<FaceType, List<Edge2D>>();
                faceToCutMap.Add(modifiedFace, new List<Edge2D>() { scribeEdge });
                CutsToScribes cutsToScribes = new CutsToScribes(mCope.PieceView);
                Dictionary<FaceType, List<Scribe>> faceToScribesMap;
                // Clipping reports the count through this method's out parameter, and every
                // resulting scribe on every face is appended to the piece view.
                cutsToScribes.ClipScribesToPiece(faceToCutMap, out faceToScribesMap, out numCutsFullyClippedByClash);
                foreach(List<Scribe> scribes in faceToScribesMap.Values)
                {
                    mCope.PieceView.Scribes.AddRange(scribes);
                }
            }

            return success;
        }
    }
}
