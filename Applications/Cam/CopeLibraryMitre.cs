/*
 * Registers two end-mitre cope patterns. The first, IDEndMitreB, cuts through the web front and
 * rear along the full span. The second, IDEndMitre, also cuts through both flanges. Angle variable
 * 0 drives the web angle component and angle variable 1 drives the flange angle component. The set
 * delegate also writes section depth and width into height components. Both patterns share a ±89
 * bound, a pre-resolve step that chooses between exposing internal faces and adding flange bevels,
 * and a match delegate. That delegate accepts extracted edges that sit at the piece end and run at
 * a slant.
 */
using System;
using System.Collections.Generic;

using TALLENEX.Shared.Geometry;

using TALLENEX.Applications.Cam.Geometry;

namespace TALLENEX.Applications.Cam
{
    public partial class CopeLibrary
    {
        #region MITRE

        /// <summary>
        /// Each pattern is fully configured on mBuildCopePattern and passed to AddPattern before
        /// the field is reassigned for the next pattern.
        /// </summary>
        private void Build_Standard_Mitre()
        {
            //ID End Mitre B
            mBuildCopePattern =
                new CopePattern(
                        IDEndMitreB,
                        CutTypeFlags.Mitre,
                        mProfilesB,
                        mSidesLeftRight,
                        mCopingAxisWeb, CopePattern.Flags.None);

            //FaceType,Span,IsCutThrough, list of possible edges
            mBuildCopePattern.AddProfilePattern( new ProfilePattern(
                                                    FaceType.WebFront,
                                                    CopeSpan.Full,
                                                    true,
                                                    mEdgeLineAny ));
            // Web front and rear both use the full span and cut through, with any line edge
            // permitted.
            mBuildCopePattern.AddProfilePattern( new ProfilePattern(
                                                    FaceType.WebRear,
                                                    CopeSpan.Full,
                                                    true,
                                                    mEdgeLineAny ));

            //Var Edges
            mBuildCopePattern.AddEdgeComponents( new string[]
                    {
                        "webAngle" + "=" + "wf0" + ".angle",
                        "webHeight" + "=" + "wf0" + ".y",
                    });

            //Var defs
            //VariableName, VariableDefaultValue, componentName, componentIndex (for vector types), isActive
            mBuildCopePattern.MapVariable(AngleVariableNames[0], 10, "webAngle", 0, false);

            // Registers the step that sets bevel and internal-face options on the edited side
            // before the cope is resolved.
            mBuildCopePattern.AddDelegateDelegateResolveEditedFace(new DelegateResolveEditedFace(DelegatePreResolveEditedFace_EndMitre));

            // Three match parameters, read by index in DelegateMatch_Mitre: include flange, must
            // match bevel state, must define bevel. With fewer than three, that method throws.
            mBuildCopePattern.AddDelegateMatch(
                        new DelegateCopeMatch(DelegateMatch_Mitre),
                        new List<System.ValueType>() { true,    //Include FLange
                                                false,  //Don't match bevel state
                                                false   //Do not requre bevel
                                               });

            // The getter copies angle components into the variables, and the setter writes them
            // back together with the height components.
            mBuildCopePattern.AddDelegateGetAndSet(new DelegateVariableGet(DelegateGet_Mitre),
                                                    new DelegateVariableSet(DelegateSet_Mitre));

            // The bounds delegate ignores which variable it is given and always returns the same
            // range.
            mBuildCopePattern.AddDelegateVariableBounds(new DelegateVariableBounds(Delegate_MitreVariableBounds));
            // Adds the web-only pattern; it defines no flange faces or flange components.
            AddPattern(mBuildCopePattern);


            //ID End Mitre
            mBuildCopePattern =
                new CopePattern(
                        IDEndMitre,
                        CutTypeFlags.Mitre,
                        mProfilesIULMT,
                        mSidesLeftRight,
                        mCopingAxisAll_WebFirst,
                        CopePattern.Flags.None);

            //FaceType,Span,IsCutThrough, list of possible edges
            mBuildCopePattern.AddProfilePattern( new ProfilePattern(
                                                    FaceType.WebFront,
                                                    CopeSpan.Full,
                                                    true,
                                                    mEdgeLineAny ));
            // The second pattern repeats the web faces and then adds both flanges, all full span
            // and cut through.
            mBuildCopePattern.AddProfilePattern( new ProfilePattern(
                                                    FaceType.WebRear,
                                                    CopeSpan.Full,
                                                    true,
                                                    mEdgeLineAny ));
            // Top and bottom flange profiles make the flangeAngle and flangeHeight components
            // below available.
            mBuildCopePattern.AddProfilePattern( new ProfilePattern(
                                                    FaceType.TopFlange,
                                                    CopeSpan.Full,
                                                    true,
                                                    mEdgeLineAny ));
            mBuildCopePattern.AddProfilePattern( new ProfilePattern(
                                                    FaceType.BotFlange,
                                                    CopeSpan.Full,
                                                    true,
                                                    mEdgeLineAny ));

            //Var Edges
            mBuildCopePattern.AddEdgeComponents( new string[]
                    {
                        "webAngle" + "=" + "wf0" + ".angle",
                        "flangeAngle" + "=" + "bf0" + ".angle",
                        "webHeight" + "=" + "wf0" + ".y",
                        "flangeHeight" + "=" + "bf0" + ".y",
                    });

            //Var defs
            //VariableName, VariableDefaultValue, componentName, componentIndex (for vector types), isActive
            mBuildCopePattern.MapVariable(AngleVariableNames[0], 10, "webAngle", 0, false);
            // The flange angle defaults to 0 while the web angle defaults to 10; both are mapped
            // as not active.
            mBuildCopePattern.MapVariable(AngleVariableNames[1],  0, "flangeAngle", 0, false);

            // Uses the same pre-resolve step as the web-only pattern.
            mBuildCopePattern.AddDelegateDelegateResolveEditedFace(new DelegateResolveEditedFace(DelegatePreResolveEditedFace_EndMitre));           

            // Same parameter values as the first pattern, so flange edges are considered and
            // bevels are neither required nor rejected.
            mBuildCopePattern.AddDelegateMatch(
                        new DelegateCopeMatch(DelegateMatch_Mitre),
                        new List<System.ValueType>() { true, //Include FLange
                                                false,               //Don't match bevel state
                                                false }              //Do not require bevel (fielcap for multiple rails, bevel not required on flanges)
                                            );

            // Same getter and setter pair; the setter checks for the flange components before
            // writing them.
            mBuildCopePattern.AddDelegateGetAndSet(new DelegateVariableGet(DelegateGet_Mitre),
                                                    new DelegateVariableSet(DelegateSet_Mitre));

            // The same ±89 range also applies to the flange angle.
            mBuildCopePattern.AddDelegateVariableBounds(new DelegateVariableBounds(Delegate_MitreVariableBounds));
            // Adds the web-and-flange pattern; it can be used with more than one profile, where
            // the first pattern is limited to mProfilesB.
            AddPattern(mBuildCopePattern);
        }

        /// <summary>
        /// Gives every variable the range -89 to 89 and always reports it as handled. For example,
        /// 90 is outside the range.
        /// </summary>
        private bool Delegate_MitreVariableBounds(
                            CopeVariable var,
                            ref double min,
                            ref double max)
        {   min = -89;
            max = 89;
            return true;
        }

        /// <summary>
        /// On every call, whatever the variable, webHeight is overwritten with the section depth of
        /// the original piece.
        /// </summary>
        public void DelegateSet_Mitre(
                            CopeVariable var)
        {
            //Need to store this info somewhere but it fails on all new cope.
            var.EdgeComponents["webHeight"].SetComponentValue(var.Cope.PieceView.OriginalPiece.Section.Depth);
            // Only IDEndMitre defines flangeHeight, so for IDEndMitreB the flange height is
            // skipped.
            if (var.EdgeComponents.ContainsKey("flangeHeight"))
                var.EdgeComponents["flangeHeight"].SetComponentValue(var.Cope.PieceView.OriginalPiece.Section.Width);

            // The angle is written only to the component that belongs to this variable's name;
            // other names write only the heights.
            if (var.NameIs(AngleVariableNames[0]))
            {
                var.EdgeComponents["webAngle"].SetComponentValue(var.Value);
            }
            else if (var.NameIs(AngleVariableNames[1]))
            {
                var.EdgeComponents["flangeAngle"].SetComponentValue(var.Value);
            }
        }

        /// <summary>
        /// Only the two angle variables are read back; the height components have no variable to
        /// return to.
        /// </summary>
        public void DelegateGet_Mitre(
                            CopeVariable var)
        {
            //Evaluate what we need from the variable and set our own local value
            if (var.NameIs(AngleVariableNames[0]))
            {
                double angle;
                var.EdgeComponents["webAngle"].GetComponentValue(out angle);
                var.SetValue(angle);
            }
            else if (var.NameIs(AngleVariableNames[1]))
            {
                double angle;
                var.EdgeComponents["flangeAngle"].GetComponentValue(out angle);
                var.SetValue(angle);
            }
        }

        public void DelegatePreResolveEditedFace_EndMitre(Cope cope, FaceType editedFaceType, CopeSide editedCopeSide)
        {
            // Pieces without flanges are left unchanged.
            if (cope.PieceView.HasFlanges())
            {
                // Parameters are fetched for the edited side only; only the web front, web rear
                // and bottom flange are read.
                ProfileParameters webFrontProfileParams = cope.GetParametersForFace(editedCopeSide, FaceType.WebFront, CopeSpan.Full);
                ProfileParameters webRearProfileParams  = cope.GetParametersForFace(editedCopeSide, FaceType.WebRear, CopeSpan.Full);
                ProfileParameters botFlangeProfileParams = cope.GetParametersForFace(editedCopeSide, FaceType.BotFlange, CopeSpan.Full);

                // An angle stays 0 when the first edge of that face is not a LineEdgeParameters.
                double wfDegrees = 0.0;
                double bfDegrees = 0.0;

                LineEdgeParameters wfLineEdgePamams = webFrontProfileParams.EdgeParameters[0] as LineEdgeParameters; ;
                LineEdgeParameters bfLineEdgePamams = botFlangeProfileParams.EdgeParameters[0] as LineEdgeParameters; ;

                if (wfLineEdgePamams != null)
                    wfDegrees = wfLineEdgePamams.AngleDegrees;

                if (bfLineEdgePamams != null)
                    bfDegrees = bfLineEdgePamams.AngleDegrees;

                //cope builds a bevel prim line. When the delegate profile generator runs it exposes the internal faces for production.
                //if this cope can't be exposes as a true polygon, we will create bevels to ensure the line cope is as close to the delegate cope
                //as possible.
                bool exposeInternalFaces = wfDegrees == 0.0 || bfDegrees == 0.0;

                // Web front and web rear receive the same internal-face flag. For example, web 0°
                // and flange 30° set it true, while web 20° and flange 30° set it false.
                if (webFrontProfileParams != null)
                    webFrontProfileParams.BevelsInternalFaces = exposeInternalFaces;

                if (webRearProfileParams != null)
                    webRearProfileParams.BevelsInternalFaces = exposeInternalFaces;

                //if we aren't exposing internal faces, the cope will be a kinked line, we will add seperate bevels to ensure the cope matches
                //the original as well as possible. If we add bevels in any other cases, the cope will not connect properly.
                if(!exposeInternalFaces)
                {
                    // Reached only when both angles are non-zero. Fresh Bevel2D objects are placed
                    // at both ends of the first bottom-flange edge.
                    botFlangeProfileParams.EdgeParameters[0].FirstBevel = new Bevel2D();
                    botFlangeProfileParams.EdgeParameters[0].SecondBevel = new Bevel2D();
                }
            }
        }

        //Required to support symetrical coping - a line and a corner cope for instance
        public bool DelegateMatch_Mitre(
                            Dictionary<FaceType, List<Edge2D>> extractedCopeEdges,
                            CopePattern copePattern,
                            Cope cope,
                            CopeSide copeSide,
                            List<System.ValueType> delegateParams)
        {
            // A match needs the piece end to be touched, a slanted edge (or flange excluded) and
            // an acceptable bevel state. Only the first edge of each face is examined.
            if (delegateParams.Count < 3)
                throw new Exception("DelegateMatch_Mitre - Incorrect number of params");

            bool includeFlange = (bool)delegateParams[0];
            bool mustMatchBevelState = (bool)delegateParams[1];
            bool mustDefineBevel = (bool)delegateParams[2];
            bool match = false;
            bool atEnd = false;
            bool isCutThrough = false;
            PieceView pv = cope.PieceView;
            if (pv != null)
            {
                // The Left side is compared against X = 0; any other side is compared against the
                // piece length.
                double endPos = copeSide == CopeSide.Left ? 0 : pv.PieceLength;

                // Flange faces are checked only on flanged pieces. Any start or end X within
                // tolerance of the end counts.
                if (pv.HasFlanges())
                {
                    if (extractedCopeEdges.ContainsKey(FaceType.TopFlange))
                    {
                        var edges = extractedCopeEdges[FaceType.TopFlange];
                        atEnd |= PosWithinEndOfPieceTolerence(edges[0].StartVertex.Position.X, endPos);
                        atEnd |= PosWithinEndOfPieceTolerence(edges[0].EndVertex.Position.X, endPos);
                    }
                    if (extractedCopeEdges.ContainsKey(FaceType.BotFlange))
                    {
                        var edges = extractedCopeEdges[FaceType.BotFlange];
                        atEnd |= PosWithinEndOfPieceTolerence(edges[0].StartVertex.Position.X, endPos);
                        atEnd |= PosWithinEndOfPieceTolerence(edges[0].EndVertex.Position.X, endPos);
                    }
                }

                if (extractedCopeEdges.ContainsKey(FaceType.WebFront))
                {
                    var edges = extractedCopeEdges[FaceType.WebFront];
                    atEnd |= PosWithinEndOfPieceTolerence(edges[0].StartVertex.Position.X, endPos);
                    atEnd |= PosWithinEndOfPieceTolerence(edges[0].EndVertex.Position.X, endPos);
                }

                //Pair of TEE cut copes can be at the same place. So they will genuinely pass this point
                if (pv.OriginalPiece.IsATee())
                {
                    // On a tee piece, the end check is skipped entirely by forcing atEnd to true.
                    atEnd = true;
                }

                // True when any checked face's first edge has different start and end X, that is,
                // it is not square across the piece. For example, X 0 to 12 gives true.
                bool hasTwoEdges = false;

                if (extractedCopeEdges.ContainsKey(FaceType.WebFront))
                {
                    var edges = extractedCopeEdges[FaceType.WebFront];
                    hasTwoEdges |= (edges[0].StartVertex.Position.X != edges[0].EndVertex.Position.X);
                }
                if (extractedCopeEdges.ContainsKey(FaceType.WebRear))
                {
                    var edges = extractedCopeEdges[FaceType.WebRear];
                    hasTwoEdges |= (edges[0].StartVertex.Position.X != edges[0].EndVertex.Position.X);
                }
                if (pv.HasFlanges())
                {
                    if (extractedCopeEdges.ContainsKey(FaceType.TopFlange))
                    {
                        var edges = extractedCopeEdges[FaceType.TopFlange];
                        hasTwoEdges |= (edges[0].StartVertex.Position.X != edges[0].EndVertex.Position.X);
                    }
                    if (extractedCopeEdges.ContainsKey(FaceType.BotFlange))
                    {
                        var edges = extractedCopeEdges[FaceType.BotFlange];
                        hasTwoEdges |= (edges[0].StartVertex.Position.X != edges[0].EndVertex.Position.X);
                    }
                }

                // With include flange true, as both patterns here set it, a square end with every
                // X equal does not count as cut through.
                isCutThrough = !includeFlange || hasTwoEdges;

                // A near-side or far-side bevel on the first edge of any checked face sets this.
                bool hasBevel = false;
                if (extractedCopeEdges.ContainsKey(FaceType.WebFront))
                {
                    var edges = extractedCopeEdges[FaceType.WebFront];
                    hasBevel |= edges[0].HasNearsideBevel() || edges[0].HasFarsideBevel();
                }
                if (extractedCopeEdges.ContainsKey(FaceType.WebRear))
                {
                    var edges = extractedCopeEdges[FaceType.WebRear];
                    hasBevel |= edges[0].HasNearsideBevel() || edges[0].HasFarsideBevel();
                }
                if (pv.HasFlanges())
                {
                    if (extractedCopeEdges.ContainsKey(FaceType.TopFlange))
                    {
                        var edges = extractedCopeEdges[FaceType.TopFlange];
                        hasBevel |= edges[0].HasNearsideBevel() || edges[0].HasFarsideBevel();
                    }
                    if (extractedCopeEdges.ContainsKey(FaceType.BotFlange))
                    {
                        var edges = extractedCopeEdges[FaceType.BotFlange];
                        hasBevel |= edges[0].HasNearsideBevel() || edges[0].HasFarsideBevel();
                    }
                }

                //Assum match until dis proved
                match = true;

                // When bevel state must match, any bevel rejects the cut.
                if (mustMatchBevelState)
                {
                    if (hasBevel)
                    {
                        match = false;
                    }
                }

                // When a bevel is required, a cut with no bevel is rejected. Both flags are false
                // for the patterns above, so match stays true.
                if (mustDefineBevel && !hasBevel)
                {
                    match = false;
                }
            }

            // A null PieceView leaves atEnd false, so the result is false.
            return atEnd ? isCutThrough && match : false;
        }

        #endregion
    }
}
