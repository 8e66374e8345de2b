/*
 * Builds a "None" cope pattern for every face with a single straight edge, and gives it a set
 * delegate and a match delegate. Top and Bot spans are allowed on the left and right sides and use
 * a downward vertical edge whose y is bound to component a0. The Mid span is allowed on the top
 * and bottom sides and uses a rightward horizontal edge whose x is bound to a0. Span variable 0
 * maps to a0 with default 1 and is active. No get delegate is given. The match delegate requires
 * the extracted edges to lie on the piece end, or on the top or bottom of the profile.
 */
using System.Collections.Generic;
using System.Linq;

using TALLENEX.Shared.Geometry;

using TALLENEX.Applications.Cam.Geometry;

namespace TALLENEX.Applications.Cam
{
    public partial class CopeLibrary
    {
        //******************************************************************DefinitionComponents

        #region None

        //name - noNe
        public static string IDNone
        { get { return "None"; } }

        /// <summary>
        /// Pattern IDs join IDNone, the face and the span. For example, face WebFront and span Top
        /// give "NoneWebFrontTop".
        /// </summary>
        private void BuildNoneLibrary()
        {
            foreach (FaceType faceType in Cope.AllFaces)
            {
                foreach (CopeSpan span in new CopeSpan[] { CopeSpan.Top, CopeSpan.Bot })
                {
                    //ID,CopeType,ProfileSelectAppliesTo,CopeSidesPermitted,PrimaryFace, CopePattern.Flags flags
                    mBuildCopePattern =
                        new CopePattern(
                                IDNone + faceType + span,
                                CutTypeFlags.None,
                                mProfilesAll,
                                mSidesLeftRight,
                                faceType, CopePattern.Flags.None);

                    //FaceType,Span,IsCutThrough,Edge
                    mBuildCopePattern.AddProfilePattern( new ProfilePattern(
                                                            faceType,
                                                            span,
                                                            false,
                                                            mEdgeLineVerticalDown ));

                    // This binds component a0 to the y of edge 0's vector, the length of the
                    // vertical edge. The mid-span loop binds x, the length of its horizontal edge.
                    string compname = FaceTypeToFaceCode[faceType] + "0.y";
                    mBuildCopePattern.AddEdgeComponents( new string[] { "a0" + "=" + compname } );

                    //Var defs
                    //VariableName, VariableDefaultValue, componentName, componentIndex (for vector types), isActive
                    mBuildCopePattern.MapVariable( SpanVariableNames[0], 1,"a0", 0, true);

                   // The match parameters are null because DelegateMatch_NoneCope does not read
                   // them. The get delegate is null, so only the set delegate is registered.
                   mBuildCopePattern.AddDelegateMatch(new DelegateCopeMatch(DelegateMatch_NoneCope), null);
                   mBuildCopePattern.AddDelegateGetAndSet(null, new DelegateVariableSet(DelegateSet_None));

                    AddPattern(mBuildCopePattern);
                }
            }

            // The mid span runs along the length, so its single edge is horizontal and its
            // length is x.
            foreach (FaceType faceType in Cope.AllFaces)
            {
                // A one-element span array, kept in the same loop shape as the Top/Bot loop above.
                foreach (CopeSpan span in new CopeSpan[] { CopeSpan.Mid })
                {
                    //ID,CopeType,ProfileSelectAppliesTo,CopeSidesPermitted,PrimaryFace, CopePattern.Flags flags
                    mBuildCopePattern =
                        new CopePattern(
                                IDNone + faceType + span,
                                CutTypeFlags.None,
                                mProfilesAll,
                                mSidesTopBot,
                                faceType, CopePattern.Flags.None);

                    //FaceType,Span,IsCutThrough,Edge
                    mBuildCopePattern.AddProfilePattern( new ProfilePattern(
                                                    faceType,
                                                    span,
                                                    false,
                                                    mEdgeLineHorizRight ));

                    // The Mid span binds x instead of y.
                    string compname = FaceTypeToFaceCode[faceType] + "0.x";
                    mBuildCopePattern.AddEdgeComponents( new string[] { "a0" + "=" + compname } );

                    //Var defs
                    //VariableName, VariableDefaultValue, componentName, componentIndex (for vector types), isActive
                    mBuildCopePattern.MapVariable( SpanVariableNames[0], 1,"a0", 0, true);

                    mBuildCopePattern.AddDelegateMatch(new DelegateCopeMatch(DelegateMatch_NoneCope), null);
                    mBuildCopePattern.AddDelegateGetAndSet(null, new DelegateVariableSet(DelegateSet_None));

                    AddPattern(mBuildCopePattern);
                }
            }
        }

        /// <summary>
        /// Copies the variable's value straight into a0, with no bounds or offsets applied.
        /// </summary>
        public void DelegateSet_None(
                            CopeVariable var)
        {
            var.EdgeComponents["a0"].SetComponentValue(var.Value);
        }

        public bool DelegateMatch_NoneCope(
                            Dictionary<FaceType, List<Edge2D>> extractedCopeEdges,
                            CopePattern copePattern,
                            Cope cope,
                            CopeSide copeSide,
                            List<System.ValueType> delegateParams)
        {
            // Patterns that allow a Top or Bot cope side are checked against profile Y; other
            // patterns are checked against piece-end X.
            bool isCopeOnSide = copePattern.SupportsCopeSide(CopeSide.Top) || copePattern.SupportsCopeSide(CopeSide.Bot);

            bool match = false;

            PieceView pv = cope.PieceView;
            if (pv != null)
            {
                // Match starts true once a PieceView exists. Faces without extracted edges,
                // without a profile pattern, or flanges on a flangeless piece are skipped and
                // cannot clear it.
                match = true;
                foreach ( FaceType face in Cope.AllFaces )
                {
                    bool flange = face == FaceType.TopFlange || face == FaceType.BotFlange;
                    if (!flange || pv.HasFlanges())
                    {
                        if (copePattern.ProfilePatterns.ContainsKey(face))
                        {
                            ProfileSide profileSide = Cope.CopeSideToProfileSide(face, copeSide);
                            //Unaffected copes are not in the dictionary
                            if (extractedCopeEdges.ContainsKey(face))
                            {
                                List<Edge2D> edges = extractedCopeEdges[face];
                                if (isCopeOnSide)
                                {
                                    // Both ends of the first edge must lie at Y = 0 for the Top
                                    // profile side, or at the profile height otherwise.
                                    double pos = profileSide == ProfileSide.Top ? 0 : pv.GetProfileView(face).ProfileSize.Y;

                                    match &= PosWithinEndOfPieceTolerence(edges.First().StartVertex.Position.Y, pos);
                                    match &= PosWithinEndOfPieceTolerence(edges.First().EndVertex.Position.Y, pos);
                                }
                                else
                                {
                                    // The Left profile side is compared against X = 0; any other
                                    // side is compared against the piece length.
                                    double endPos = profileSide == ProfileSide.Left ? 0 : pv.PieceLength;

                                    bool foundFaceAtTop = copePattern.ImplementsFaceAndSpan(face, CopeSpan.Top, false);
                                    // The bottom check asks for the exact span, unlike the top
                                    // check. None patterns have no Full span, so both find theirs.
                                    bool foundFaceAtBot = copePattern.ImplementsFaceAndSpan(face, CopeSpan.Bot, true);

                                    // A Top-span pattern tests the first extracted edge, and a
                                    // Bot-span pattern tests the last one.
                                    if (foundFaceAtTop)
                                    {
                                        match &= PosWithinEndOfPieceTolerence(edges.First().StartVertex.Position.X, endPos);
                                        match &= PosWithinEndOfPieceTolerence(edges.First().EndVertex.Position.X, endPos);
                                    }
                                    if (foundFaceAtBot)
                                    {
                                        match &= PosWithinEndOfPieceTolerence(edges.Last().StartVertex.Position.X, endPos);
                                        match &= PosWithinEndOfPieceTolerence(edges.Last().EndVertex.Position.X, endPos);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Returns true when no check failed. This includes the case where no face had
            // extracted edges, while a null PieceView gives false.
            return match;
        }

        #endregion
    }
}
