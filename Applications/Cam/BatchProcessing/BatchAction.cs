using System;
using System.Collections.Generic;
using System.Linq;

using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Geometry;

namespace TALLENEX.Applications.Cam.BatchProcessing
{
    [Serializable]
    public class BatchAction
    {
        #region Attriubutes

        private ActionType mActionType;
        private Enum mParameter;
        private ActionOperation mOperation;
        private Object mValue;

        public static List<ActionType> ActionsWithRequiredParameters = new List<ActionType>()
        {
            ActionType.ChangeParameter, ActionType.ExtendLeft, ActionType.ExtendRight, ActionType.ExtendCentre
        };

        public static List<ActionType> ActionsWithOptionalParameters = new List<ActionType>()
        {
            ActionType.CutsToScribes
        };

        /// <summary>
        /// List of ActionTypes that we will defer until the final Update call - in this way we can perform all instance
        /// of a specific ActionType that appear in the BatchOperation e.g. multiple cuts to scribes instances.
        /// We gather data from all the BatchOperation Actions and then perform the action of each Action instance of a particular Action
        /// type e.g. we can do lots of cuts to scribes actions for different criteria, and the just perform the cuts to scribes once
        /// after all criteria have been processed.
        /// </summary>
        public static List<ActionType> ActionsToApplyOnceAfterFetchingParameters = new List<ActionType>()
        {
            ActionType.CutsToScribes, ActionType.VShapeEndToMitreCutAndMitreScribe
        };

        #endregion Attriubutes

        #region Properties

        public ActionType ActionType
        {
            get
            {
                return mActionType;
            }

            set
            {
                mActionType = value;
            }
        }

        public Enum Parameter
        {
            get
            {
                return mParameter;
            }

            set
            {
                mParameter = value;
            }
        }

        public ActionOperation Operation
        {
            get
            {
                return mOperation;
            }

            set
            {
                mOperation = value;
            }
        }

        public Object Value
        {
            get
            {
                return mValue;
            }

            set
            {
                mValue = value;
            }
        }

        #endregion Properties

        #region Methods

        public override string ToString()
        {
            // Capture the ActionsWithParameters to allow us to do an if statement to build the caption differently
            // if the action value is a numerical value or an enum value.  We don't want to parse the return if it is from an enum
            // otherwise we get 2x values e.g. "1, 1" parsed to double result is 1.0,1.0 which is not valid as a double.

            // New we have two lists of actions, one for actions with required parameters e.g. chop up and down 1012mm, and one list for
            // actions with optional parameters - in which case, a) the param can be null e.g. CutsToScribes (current methodology is
            // to apply logic to determine notch rounding and whether to drill holes for it), or b) parameters with defaults e.g. 
            // method applyAction has default logic to determine notch rounding (default) and to drill holes when there is notch rounding (default)
            // c) the parameters may be set but mean different things for different actions - hence requires the action type to be passed in to be  parsed
            // when making the method call - having said that, we can still determine the type by checking the param and prefixing with
            // the action type (see code below)

            if (ActionsWithRequiredParameters.Contains(mActionType))
            {
                double tryValueDummy = 0.0;
                // A value that parses as a number is shown as it is. Anything else is treated as
                // an enum and shown by its localised name.
                bool success = double.TryParse(mValue.ToString(), out tryValueDummy);

                string value = string.Empty;
                if (success)
                {
                    value = mValue.ToString();
                }
                else
                {
                    value = mValue.GetLocalisedEnumValue();
                }
                return String.Format("{0} {1} {2}", this.mParameter.GetLocalisedEnumValue(), this.mOperation.GetLocalisedEnumValue(), value);
            }
            else if (ActionsWithOptionalParameters.Contains(mActionType) && this.mValue != null && this.mParameter != null)
            {
                double tryValueDummy = 0.0;
                bool success = double.TryParse(mValue.ToString(), out tryValueDummy);

                string value = string.Empty;
                if (success)
                {
                    value = mValue.ToString();
                }
                else
                {
                    value = mValue.GetLocalisedEnumValue();
                }
                return String.Format("{0}: {1} = {2}", this.mActionType.GetLocalisedEnumValue(), this.mParameter.GetLocalisedEnumValue(), value);                
            }
            else
            {
                return this.mActionType.GetLocalisedEnumValue();
            }
        }

        /// <summary>
        /// This method applys the action against any selected features e.g. cut pattern, hole, scribe.
        /// This is called for each applicable feature in the collection (if any features are selected) - so because we only call this method
        /// for features that are selected/fetched, we can just set the method call to (pieceView, feature) for lots of these 
        /// methods e.g. ChangeParameter
        /// </summary>
        /// <param name="pieceView"></param>
        /// <param name="feature"></param>
        /// <param name="parentOpertaion"></param>
        /// <returns></returns>
        public bool ApplyAction(PieceView pieceView, IEnumerable<Object> features, BatchOperation parentOperation, bool FinalCallForDeferredActions, out List<Tuple<BatchProcessor.LogLevel, string>> logMessages)
        {
            // Set the status to be overwritten based on the logic below
            bool successfulAction = false;

            // We are dealing with two groups of action types:
            // 1) actions that we apply to each feature e.g. cut left end to parallel, set chop end to off etc.
            // 2) actions that we apply to the piece just once, but we gather all the feature always so that we can pass a
            // feature into the ApplyAction and THEN gather all the features at the end to perform the action.
            //                
            // Inside the BatchOperation class, there is some logic which groups deferred actions into a single instance of that action.
            // So if we have two ActionType.CutsToScribes entries in a particular BatchOperation, we arrive to this
            // ApplyAction() call twice, we can read the values and apply the settings to our batchProcesser parameters each time.
            // At the end when we have finished handling the criteria checking (FeatureType e.g. Cuts) and reading the values
            // we do the actual ApplyAction (one instance of this object) by calling the method overload that takes more parameters
            // which determines whether this call is the "final call" when we can do the actual operation.  
            // Trigger points are:
            // = at the end of the operation if there are deferred actions
            // = at the end of the ActionType.CutsToScribes check in the actions processsing for loop - to be after the 
            //   rest of the actions (changing property actions always happens first)

            logMessages = new List<Tuple<BatchProcessor.LogLevel, string>>();

            if (parentOperation.Feature == FeatureType.Cuts)
            {
                // call the method that handles deferred actions for cuts since we might need to set some settings e.g. cuts to scribes,
                // and when we do the feature data gathering process (see above)
                successfulAction = ApplyCutsAction(pieceView, features, parentOperation, FinalCallForDeferredActions, out logMessages);
            }
            else
            {
                // Handle all other features including Hole, Scribe, PieceDimensions                
                if(mActionType == ActionType.Delete)
                {
                    successfulAction = true;

                    switch(parentOperation.Feature)
                    {
                        case FeatureType.Hole:
                            // Only the listed feature types are removed; for other features Delete
                            // still reports success without changing anything.
                            pieceView.Holes.RemoveAll(x => features.Contains(x));
                            break;
                        case FeatureType.Scribe:
                            pieceView.Scribes.RemoveAll(x => features.Contains(x));
                            break;

                    }
                }
                else if (mActionType == ActionType.ChangeParameter)
                {
                    successfulAction = true;

                    // For the value of the change action, set it here otherwise make it null so that the default constructor is called when resetting the value
                    // e.g. if the FeatureType is Hole and mParameter is HoleTool - then the default is the first enum of the Hole type e.g. HoleTool.Island
                    foreach (Object feature in features)
                    {
                        Object newValue = null;
                        // Any operation other than SetEqual passes null, which resets the property
                        // to its default.
                        if (this.mOperation == ActionOperation.SetEqual)
                        {
                            newValue = this.mValue;
                        }
                        BatchProcessor.SetValue(parentOperation.Feature, this.mParameter, feature, newValue);
                    }

                }
                else if (mActionType == ActionType.ExtendCentre || mActionType == ActionType.ExtendLeft || mActionType == ActionType.ExtendRight)
                {
                    // Extending only runs for the Length parameter with the Add operation. Any
                    // other combination leaves the piece unchanged and returns false.
                    if (mParameter is ExtendLengthParameters && (ExtendLengthParameters)mParameter == ExtendLengthParameters.PieceLength
                        && this.mOperation == ActionOperation.Add)
                    {
                        // This is a direct unbox, so the value must be stored as a boxed double;
                        // an int or other type throws here.
                        double value = (double)mValue;

                        // If the extend amount is negative result is undefined, so don't handle in that case
                        if (value < 0.0)
                        {
                            logMessages.Add(new Tuple<BatchProcessor.LogLevel, string>(BatchProcessor.LogLevel.Error, CamViewerStrings.BatchExtendNegativeLength));
                        }
                        else
                        {
                            successfulAction = true;

                            ChopExtendDirection direction = ChopExtendDirection.X;

                            bool extendLeft = false;
                            bool extendRight = false;

                            // We need to work out how much to extend each side e.g. if type is extend left, then left gets the amount
                            // and right gets nothing, for the centre we split the lengths in half,etc
                            // We can limit the bounds of the extend by using the crop lines so that the extended amount doesn't shorten
                            // the piece
                            double leftLimit = 0.0;
                            double rightLimit = 0.0;
                            double leftExtend = 0.0;
                            double rightExtend = 0.0;
                            if (mActionType == ActionType.ExtendLeft)
                            {
                                leftExtend = value;
                            }
                            if (mActionType == ActionType.ExtendRight)
                            {
                                rightExtend = value;
                            }
                            if (mActionType == ActionType.ExtendCentre)
                            {
                                // For a centre extend the amount is split evenly between the ends,
                                // so 100 adds 50 at each end.
                                leftExtend = (value / 2.0);
                                rightExtend = (value / 2.0);
                            }
                            // Both limits start at the piece mid-length, so without a crop line on
                            // a side the extend is bounded at the centre; e.g. PieceLength 6000
                            // gives 3000 for each side.
                            rightLimit = leftLimit = pieceView.PieceLength / 2.0;

                            // Determine the maxium we can chop from left using the left crop line
                            Vector2 startPoint = Vector2.Null;
                            Vector2 endPoint = Vector2.Null;
                            if (pieceView.GetCopeBounds(CopeSide.Left, Cope.AllFaces, out startPoint, out endPoint))
                            {
                                leftLimit = endPoint.X;
                                // cope.GetBounds checks PieceLength.Between(value, value)
                                // - so we need to make this check inclusive:
                                leftLimit = NextToward(leftLimit, double.PositiveInfinity);
                            }

                            // Determine the maxium we can chop from right using hte right crop line
                            if (pieceView.GetCopeBounds(CopeSide.Right, Cope.AllFaces, out startPoint, out endPoint))
                            {
                                rightLimit = startPoint.X;
                                // cope.GetBounds checks PieceLength.Between(value, value)
                                // - so we need to make this check inclusive:
                                rightLimit = NextToward(rightLimit, double.NegativeInfinity);
                            }
                            pieceView.ChopExtendPiece(leftLimit, leftExtend, extendLeft, rightLimit, rightExtend, extendRight, direction);
                        }
                    }
                }
            }

            return successfulAction;
        }

        public bool ApplyCutsAction(PieceView pieceView, IEnumerable<Object> features, BatchOperation parentOperation, bool FinalCallForDeferredActions, out List<Tuple<BatchProcessor.LogLevel, string>> logMessages)
        {
            logMessages = new List<Tuple<BatchProcessor.LogLevel, string>>();
            bool actionSuccessful = false;

            // See the comment in the "pretext" above about how we group the Cuts to Scribes action instances so
            // that we gather the information at each action instance,  but then perform the operation once

            #region Cut Features gathering

            // Build a List of all CopeParameter options for the piece, provided there are entries in all four sides e.g. the profile
            // dropdown has a selection for each side, so we have a number of entries
            List<CopeParameters> allSelectableCopeParameters = new List<CopeParameters>();
            allSelectableCopeParameters.AddRange(pieceView.Cope.GetSideParameters(CopeSide.Left).CopeParameters);
            allSelectableCopeParameters.AddRange(pieceView.Cope.GetSideParameters(CopeSide.Right).CopeParameters);
            allSelectableCopeParameters.AddRange(pieceView.Cope.GetSideParameters(CopeSide.Top).CopeParameters);
            allSelectableCopeParameters.AddRange(pieceView.Cope.GetSideParameters(CopeSide.Bot).CopeParameters);
            // Every selectable cope entry counts as chosen when the feature count reaches the
            // total over all four sides, so the whole-piece path is used instead of selecting cuts
            // one by one.
            bool allCopeParamtersAreFound = features.Count() >= allSelectableCopeParameters.Count;

            // Get a collection of tuples which specify a unique cut pattern definition - we'll use the unique id
            List<Tuple<FaceType, CopeSide, CopeSpan, int>> cutDefinitions = new List<Tuple<FaceType, CopeSide, CopeSpan, int>>();
            if (!allCopeParamtersAreFound)
            {
                // If we haven't selected all of the possible options in the piece cut pattern collection, then we need to build the selection
                if (pieceView.Cope != null && pieceView.Cope.Editable)
                {
                    foreach (Object feature in features)
                    {
                        // FaceType and Span are extracted from the profile features format
                        CopeParameters currentParams = feature as CopeParameters;
                        if (currentParams != null && !currentParams.Pattern.IsNoneCutPattern())
                        {
                            // Only the first profile entry supplies the face type and span used to
                            // find the cut again by side and UID.
                            ProfileParameters profileParameters = currentParams.ProfileParameters.First().Value;
                            cutDefinitions.Add(Tuple.Create(profileParameters.FaceType, currentParams.CopeSide, profileParameters.Pattern.Span, currentParams.UID));
                        }
                    }
                }
            }

            // Work out how many cope pattern instances are not set to none cut pattern type, this is the number of cuts
            // affected when all of them are selected
            int numberOfCuts = allSelectableCopeParameters.Count;
            // Every feature is cast to CopeParameters here, so this path assumes the Cuts feature
            // list holds only cope parameters. Entries with a none pattern are taken off the
            // total, so numberOfCuts counts only real cuts.
            List<Object> noneCutFeatures = features.Where(x => (x as CopeParameters).Pattern.IsNoneCutPattern()).ToList();
            numberOfCuts -= noneCutFeatures.Count;

            #endregion Cut Features gathering

            #region Feature Action            

            // Handle the actions (ActionType) given that the criteria (feature)has found some features
            if (mActionType == ActionType.Delete)
            {
                // The cut pattern definition is simply to remove the cope followed by replacing with none cut type

                int deletedCuts = 0;
                if (allCopeParamtersAreFound)
                {
                    // No selection of individual copes is required, this can be done by resetting once

                    // Recorded the number of cuts we have removing (could be zero e.g. someone wants to remove from a piece with no copes)
                    deletedCuts = numberOfCuts;

                    // Remove all of the explicit cut patterns -provided they haven't already been removed
                    pieceView.RemoveAllCuts(false);
                    actionSuccessful = true;
                }
                else
                {

                    // Select each of the criteria cut patterns and apply the None cut pattern types of the same face and span.
                    if (pieceView.Cope != null && pieceView.Cope.Editable)
                    {
                        foreach (Tuple<FaceType, CopeSide, CopeSpan, int> currentCutDefinition in cutDefinitions)
                        {
                            FaceType faceType = currentCutDefinition.Item1;
                            CopeSide side = currentCutDefinition.Item2;
                            CopeSpan span = currentCutDefinition.Item3;
                            int uid = currentCutDefinition.Item4;

                            // Use the logic for a full span to reset the cut profile, the active span will return "top" as the default.
                            if (span == CopeSpan.Full)
                            {
                                span = CopeSpan.Top;
                            }

                            // Generate a none cut pattern of the same face and span  
                            CopePattern noneCutPatternMatch = CopeLibrary.Impl.GetNoneCutPatternFor(faceType, span);

                            // The count only goes up when the selection by side, face, span and
                            // UID succeeds, so cuts that cannot be selected are not reported as
                            // deleted.
                            if (pieceView.Cope.SetSelection(side, faceType, span, uid))
                            {
                                pieceView.ApplyNewPatternToSelectedCope(noneCutPatternMatch.ID, false);
                                deletedCuts++;
                            }
                        }
                    }
                    actionSuccessful = true;
                }
                string deletedMatchString = string.Format(CamViewerStrings.DeletedMatchingCriteria, deletedCuts, parentOperation.Feature.GetLocalisedEnumValue());
                logMessages.Add(new Tuple<BatchProcessor.LogLevel, string>(BatchProcessor.LogLevel.Information, deletedMatchString));            
            }
            else if (mActionType == ActionType.CutsToScribes)
            {
                // One CutsToScribes object is shared by every CutsToScribes action in the
                // operation. Each call only sets its parameters, and the final call runs it.
                if (parentOperation.CutsToScribesOperation == null)
                {
                    parentOperation.CutsToScribesOperation = new CutsToScribes(pieceView);
                }

                // While here, its convenient to read the parameters in case we need to set them (e.g. "UseDashedScribeLines" action
                // causes us to set the dashes value for CTS operation object)
                if (mParameter != null)
                {
                    if (mParameter is CutsToScribesParameters && (CutsToScribesParameters)mParameter == CutsToScribesParameters.DrillHolesAtNotchRoundingRadius
                        && mOperation == ActionOperation.SetEqual)
                    {
                        bool parameterValue = (bool)mValue;
                        parentOperation.CutsToScribesOperation.DrillHolesForNotchRoundingRadius = parameterValue;
                    }
                    if (mParameter is CutsToScribesParameters && (CutsToScribesParameters)mParameter == CutsToScribesParameters.DefaultNotchRoundingRadius
                       && mOperation == ActionOperation.SetEqual)
                    {
                        double parameterValue = (double)mValue;
                        parentOperation.CutsToScribesOperation.DefaultNotchRoundingRadiusWhereZero = parameterValue;
                    }
                    if (mParameter is CutsToScribesParameters && (CutsToScribesParameters)mParameter == CutsToScribesParameters.UseDashedScribeLines
                       && mOperation == ActionOperation.SetEqual)
                    {
                        // The CTS takes a number of dashes per edge, so translate the boolean action value into 1 or 0
                        bool parameterValue = (bool)mValue;
                        // A true value becomes one dash per edge and false becomes zero dashes.
                        parentOperation.CutsToScribesOperation.PreferredNumberOfLineDashesPerEdge = parameterValue ? 1 : 0;
                    }
                }


                // See the comment for the method in the pretext about how we gather the data for the action first, but then run
                // the operation when done/at the end via this block
                if (FinalCallForDeferredActions)
                {
                    int cutsConverted = 0;
                    int clashScribes = 0;

                    parentOperation.CutsToScribesOperation.PieceView = pieceView;

                    // When every cut is chosen, one call without selection converts all sides.
                    // Otherwise each cut is selected first and converted on its own, and the clash
                    // counts are summed.
                    if (allCopeParamtersAreFound)
                    {
                        // No selection of individual copes is required

                        // Recorded the number of cuts we have removing (could be zero e.g. someone wants to remove from a piece with no copes)
                        cutsConverted = numberOfCuts;

                        // Perform the operation without resetting any copes first through RemoveAllCuts() or selection because all features are 
                        // if the count equals the total number that could be set in the cut profile dropdown - so there is no need to update the 
                        // selections since the call is applied to all sides.
                        parentOperation.CutsToScribesOperation.PerformOperation(false, out clashScribes);
                    }
                    else
                    {
                        // Select each of the explict criteria cut patterns - implying we set the selection correctly then convert it
                        if (pieceView.Cope != null && pieceView.Cope.Editable)
                        {
                            foreach (Tuple<FaceType, CopeSide, CopeSpan, int> currentCutDefinition in cutDefinitions)
                            {
                                FaceType faceType = currentCutDefinition.Item1;
                                CopeSide side = currentCutDefinition.Item2;
                                CopeSpan span = currentCutDefinition.Item3;
                                int uid = currentCutDefinition.Item4;

                                // Use the logic for a full span to convert a cut profile, the active span will return "top" as the default
                                if (span == CopeSpan.Full)
                                {
                                    span = CopeSpan.Top;
                                }

                                if (pieceView.Cope.SetSelection(side, faceType, span, uid))
                                {
                                    cutsConverted++;

                                    int clashScribesForOnCope = 0;                                    
                                    parentOperation.CutsToScribesOperation.PerformOperation(true, out clashScribesForOnCope);
                                    clashScribes += clashScribesForOnCope;
                                }
                            }
                        }
                    }

                    #region Work out results

                    // Report cuts converted
                    string cutsToScribesResultsCaption = string.Format(CamViewerStrings.CutsToScribesResultsCaption, cutsConverted, parentOperation.Feature.GetLocalisedEnumValue());
                    logMessages.Add(new Tuple<BatchProcessor.LogLevel, string>(BatchProcessor.LogLevel.Information, cutsToScribesResultsCaption));

                    // Report scribes that clashed                
                    if (clashScribes != 0)
                    {
                        string clashCaption = string.Format(CamViewerStrings.CutsToScribesClashScribesCaption, clashScribes);
                        logMessages.Add(new Tuple<BatchProcessor.LogLevel, string>(BatchProcessor.LogLevel.Warning, clashCaption));
                    }                    

                    #endregion Work out results

                    // Reset the CTS operation so that we can redefine the next time this feature is used
                    parentOperation.CutsToScribesOperation = null;

                    actionSuccessful = true;
                }
            }
            else if (mActionType == ActionType.VShapeEndToMitreCutAndMitreScribe)
            {
                if (parentOperation.VShapeEndToMitreCutAndMitreScribeOperation == null)
                {
                    parentOperation.VShapeEndToMitreCutAndMitreScribeOperation = new VShapeEndToMitreCutAndMitreScribe(pieceView);
                }

                // See the comment for the method in the pretext about how we gather the data for the action first, but then run
                // the operation when done/at the end via this block
                if (FinalCallForDeferredActions)
                {
                    parentOperation.VShapeEndToMitreCutAndMitreScribeOperation.PieceView = pieceView;
                    int numberOfVShapesFound;
                    int numberOfClashScribes;
                    double minimumAngle;
                    double maximumAngle;
                    double? preferredAngleTop;
                    double? preferredAngleBottom;
                    double? actualAngleTop;
                    double? actualAngleBottom;
                    bool usedPreferredAngles;
                    bool invertedCuts;
                    bool preferredCutChosen;
                    double topCutExtend;
                    double botCutExtend;
                    parentOperation.VShapeEndToMitreCutAndMitreScribeOperation.PerformOperation(out numberOfVShapesFound, out numberOfClashScribes, 
                        out minimumAngle, out maximumAngle,
                        out preferredAngleTop, out actualAngleTop, out preferredAngleBottom, out actualAngleBottom, out usedPreferredAngles,
                        out invertedCuts, out preferredCutChosen, out topCutExtend, out botCutExtend);

                    string preferredAngleText = "";
                    // The angle block is only written when at least one preferred or actual angle
                    // exists. Where a side has both, the preferred angle is printed first, then a
                    // comma, then the actual angle.
                    if(preferredAngleTop.HasValue || actualAngleTop.HasValue || preferredAngleBottom.HasValue || actualAngleBottom.HasValue)
                    {
                        preferredAngleText = Environment.NewLine + CamViewerStrings.VShapeToMitreAngleLimitsCaption;
                        preferredAngleText += " ";
                        preferredAngleText += CamViewerStrings.MinimumCaption + "=" + minimumAngle.ToString("#,0.0") + "  " + CamViewerStrings.MaximumCaption + "=" + maximumAngle.ToString("#,0.0");
                        preferredAngleText += Environment.NewLine;
                        preferredAngleText += CamViewerStrings.VShapeToMitreAnglesPieceCaption;
                        preferredAngleText += " ";
                        if (preferredAngleTop.HasValue || actualAngleTop.HasValue)
                        {
                            preferredAngleText += CamViewerStrings.TopCaption + "=";

                            if (preferredAngleTop.HasValue)
                            {
                                preferredAngleText += preferredAngleTop.Value.ToString("#,0.0");
                                if (actualAngleTop.HasValue)
                                {
                                    preferredAngleText += " , ";
                                }
                            }
                            if (actualAngleTop.HasValue)
                            {
                                preferredAngleText += actualAngleTop.Value.ToString("#,0.0");
                            }
                            if (preferredAngleBottom.HasValue || actualAngleBottom.HasValue)
                            {
                                preferredAngleText += "  ";
                            }
                        }
                        if (preferredAngleBottom.HasValue || actualAngleBottom.HasValue)
                        {
                            preferredAngleText += CamViewerStrings.BottomCaption + "=";

                            if (preferredAngleBottom.HasValue)
                            {
                                preferredAngleText += preferredAngleBottom.Value.ToString("#,0.0");
                                if (actualAngleBottom.HasValue)
                                {
                                    preferredAngleText += " , ";
                                }
                            }
                            if (actualAngleBottom.HasValue)
                            {
                                preferredAngleText += actualAngleBottom.Value.ToString("#,0.0");
                            }
                        }
                        preferredAngleText += Environment.NewLine;
                    }

                    // With no V shapes found, the angle limits are only shown if preferred angles
                    // were tried, so the error explains why they failed.
                    if (numberOfVShapesFound == 0)
                    {
                        if (usedPreferredAngles)
                        {
                            string noCutText = preferredAngleText;
                            noCutText += CamViewerStrings.VShapeToMitreTopBotAnglesFailCaption;
                            logMessages.Add(new Tuple<BatchProcessor.LogLevel, string>(BatchProcessor.LogLevel.Error, noCutText));
                        }
                        else
                        {
                            string noCutText = CamViewerStrings.VShapeToMitreFailShapeCaption;
                            logMessages.Add(new Tuple<BatchProcessor.LogLevel, string>(BatchProcessor.LogLevel.Error, noCutText));
                        }
                    }
                    else
                    {
                        string resultsSummaryText = preferredAngleText;

                        resultsSummaryText += CamViewerStrings.VShapeToMitreTopExtendCaption + "=" + topCutExtend.ToString("#,0.0");
                        resultsSummaryText += Environment.NewLine;
                        resultsSummaryText += CamViewerStrings.VShapeToMitreBotExtendCaption + "=" + botCutExtend.ToString("#,0.0");
                        resultsSummaryText += Environment.NewLine;

                        // If the preferred cut was not used, a note names the side actually
                        // chosen. Inverted cuts mean the top side was chosen.
                        if (!preferredCutChosen)
                        {
                            if (invertedCuts)
                            {                                
                                resultsSummaryText += CamViewerStrings.VShapeToMitreChoseTopNotPreferredCaption + Environment.NewLine;
                            }
                            else
                            {                                
                                resultsSummaryText += CamViewerStrings.VShapeToMitreChoseBotNotPreferredCaption + Environment.NewLine;
                            }
                        }
                        if (invertedCuts)
                        {
                            resultsSummaryText += CamViewerStrings.VShapeToMitreChoseTopCaption + Environment.NewLine;
                        }
                        else
                        {
                            resultsSummaryText += CamViewerStrings.VShapeToMitreChoseBotCaption + Environment.NewLine;
                        }
                        
                        logMessages.Add(new Tuple<BatchProcessor.LogLevel, string>(BatchProcessor.LogLevel.Information, resultsSummaryText));
                        // Report scribes that clashed       
                        if (numberOfClashScribes != 0)
                        {
                            string clashCaption = string.Format(CamViewerStrings.CutsToScribesClashScribesCaption, numberOfClashScribes);
                            logMessages.Add(new Tuple<BatchProcessor.LogLevel, string>(BatchProcessor.LogLevel.Warning, clashCaption));
                        }
                    }

                    // Reset the operation so that we can redefine the next time this feature is used
                    parentOperation.VShapeEndToMitreCutAndMitreScribeOperation = null;

                    actionSuccessful = true;
                }
            }

            #endregion Feature Action

            return actionSuccessful;
        }

        // Helper method to determine the prior value if the end is unbounded - this was originally from PieceView.ChopPiece
        private double NextToward(double x, double y)
        {
            // Edge cases:
            if (double.IsPositiveInfinity(x) || double.IsNegativeInfinity(x))
            {
                return x;
            }

            if (double.IsNaN(x))
            {
                return x;
            }

            double down, up;
            if (x > y)
            {
                // count down toward y
                down = x;
                // Binary search for the smallest down such that x - down rounds to x.
                do
                {
                    up = x - (down / 2);
                    if (up == x) break;
                    down /= 2;
                } while (true);
                return x - down;
            }
            // count up toward y
            up = x;
            // Binary search for the smallest up such that x + up rounds to x.
            do
            {
                down = x + (up / 2);
                if (down == x) break;
                up /= 2;
            } while (true);
            return x + up;
        }

        #endregion Methods
    }
}
