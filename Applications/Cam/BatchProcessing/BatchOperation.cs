using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using TALLENEX.Shared.StruCad;

namespace TALLENEX.Applications.Cam.BatchProcessing
{
    [Serializable]
    public class BatchOperation
    {
        #region Attriubutes

        private List<BatchFilter> mFilters = new List<BatchFilter>();
                
        private List<BatchAction> mActions = new List<BatchAction>();

        private FeatureType mFeature;

        private LogicalOperation mLogicalOperation;

        [NonSerialized] // per-run working state; saving an operation set must not need it
        private CutsToScribes mCutsToScribes;

        [NonSerialized]
        private VShapeEndToMitreCutAndMitreScribe mVShapeEndToMitreCutAndMitreScribe;

        #endregion Attriubutes

        #region Properties

        public List<BatchFilter> Filters
        {
            get
            {
                return mFilters;
            }

            set
            {
                mFilters = value;
            }
        }
                        
        public List<BatchAction> Actions
        {
            get
            {
                return mActions;
            }

            set
            {
                mActions = value;
            }
        }

        public FeatureType Feature
        {
            get
            {
                return mFeature;
            }

            set
            {
                mFeature = value;
            }
        }

        public LogicalOperation LogicalOperation
        {
            get
            {
                return mLogicalOperation;
            }

            set
            {
                mLogicalOperation = value;
            }
        }

        public CutsToScribes CutsToScribesOperation
        {
            get
            {
                return mCutsToScribes;
            }

            set
            {
                mCutsToScribes = value;
            }
        }

        public VShapeEndToMitreCutAndMitreScribe VShapeEndToMitreCutAndMitreScribeOperation
        {
            get
            {
                return mVShapeEndToMitreCutAndMitreScribe;
            }

            set
            {
                mVShapeEndToMitreCutAndMitreScribe = value;
            }
        }

        #endregion Properties

        #region Methods

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("{0}: {1} ", CamViewerStrings.FilterStatement, CamStringHandler.GetLocalisedEnumValue(mFeature));

            if (mFilters.Count > 0)
            {
                sb.AppendFormat("{0} ", CamViewerStrings.WhereStatement);
                for (int i = 0; i < mFilters.Count; i++)
                {
                    if (i > 0)
                    {
                        sb.AppendFormat(" {0} ", CamStringHandler.GetLocalisedEnumValue(mLogicalOperation));
                    }

                    sb.Append(mFilters[i].ToString());
                }
            }

            sb.AppendFormat(" - {0}: ", CamViewerStrings.ActionStatement);
            if (mActions.Count > 0)
            {
                for (int i = 0; i < mActions.Count; i++)
                {
                    if (i > 0)
                    {
                        sb.Append(", ");
                    }

                    sb.Append(mActions[i].ToString());
                }
            }
            else
            {
                sb.AppendFormat(CamViewerStrings.NoneStatement);
            }

            return sb.ToString();
        }

        public void Process(out List<Tuple<BatchProcessor.LogLevel, string>> logMessages, PieceView pieceView)
        {
            logMessages = new List<Tuple<BatchProcessor.LogLevel, string>>();
            List<Object> allFeatures = new List<object>();
            switch (mFeature)
            {
                case FeatureType.Hole:
                    allFeatures.AddRange(pieceView.Holes.Cast<Object>());
                    break;
                case FeatureType.Scribe:
                    allFeatures.AddRange(pieceView.Scribes.Cast<Object>());
                    break;
                case FeatureType.PieceDimensions:
                    allFeatures.Add(pieceView);
                    break;
                case FeatureType.Cuts:

                    // Build a List of all CopeParameter options for the piece, provided there are entries in all four sides e.g. the profile
                    // dropdown has a selection for each side, so we have a number of features
                    
                    List<CopeParameters> allSelectableCopeParameters = new List<CopeParameters>();
                    allSelectableCopeParameters.AddRange(pieceView.Cope.GetSideParameters(CopeSide.Left).CopeParameters);
                    allSelectableCopeParameters.AddRange(pieceView.Cope.GetSideParameters(CopeSide.Right).CopeParameters);
                    allSelectableCopeParameters.AddRange(pieceView.Cope.GetSideParameters(CopeSide.Top).CopeParameters);
                    allSelectableCopeParameters.AddRange(pieceView.Cope.GetSideParameters(CopeSide.Bot).CopeParameters);
                    allFeatures.AddRange(allSelectableCopeParameters);
                    break;
            }
            
            // Apply the filter to work out how many features meet the criteria and which should be operated on
            HashSet<Object> filteredFeatures = null;
            foreach (BatchFilter filter in mFilters)
            {
                IEnumerable<Object> featuresFoundResult = filter.ApplyFilter(allFeatures, mFeature);

                // The first filter sets the starting set. Each later filter is intersected for And
                // and unioned for any other logical operation, so the filters are combined
                // strictly left to right.
                if (filteredFeatures == null)
                {
                    filteredFeatures = new HashSet<Object>(featuresFoundResult);
                }
                else
                {
                    if (mLogicalOperation == LogicalOperation.And)
                    {
                        filteredFeatures.IntersectWith(featuresFoundResult);
                    }
                    else
                    {
                        filteredFeatures.UnionWith(featuresFoundResult);
                    }
                }
            }

            // There are no filters specified, or the piece has no features, so assume all features selected
            if (filteredFeatures == null)
            {
                filteredFeatures = new HashSet<Object>(allFeatures);
            }

            // Perform the action on the feature(s) found
            if (filteredFeatures.Count > 0)
            {
                int numberOfFeaturesFound = filteredFeatures.Count;
                bool deleteFeatures = false;

                // Keep track of any deferred actions, so that we can group them together e.g. multiple cuts to scribes and apply need 
                // them all to be done at once, so counting the number of such instances will mean ensuring
                // the settings are applied and executed in the same block
                List<BatchAction> outstandingDeferredActions = new List<BatchAction>();

                // Apply the actions
                foreach (BatchAction action in mActions)
                {
                    // If a Delete operation then some logic changes e.g. the amount count is the amount removed
                    deleteFeatures = action.ActionType == ActionType.Delete;

                    // Some action types are deferred until the final call, because they would behave differently
                    // if repeatedly instigated for each feature e.g. convert to scribes replaces a cut with a scribe (optional drilling)
                    // and if done twice we would have two scribes.
                    // When we defer the action, the action value isn't captured. Hence any features are detected, but we don't run
                    // the action of the features until complete - then duplicated deferred actions take on the value of the first
                    // recorded instance.
                    if (BatchAction.ActionsToApplyOnceAfterFetchingParameters.Contains(action.ActionType))
                    {
                        // Check if this action has already been deferred
                        bool deferredActionAlreadyOutstanding = false;
                        foreach (BatchAction outstandingDeferredAction in outstandingDeferredActions)
                        {
                            if (outstandingDeferredAction.ActionType == action.ActionType)
                            {
                                deferredActionAlreadyOutstanding = true;
                                break;
                            }
                        }
                        if (!deferredActionAlreadyOutstanding)
                        {
                            BatchAction newDeferredAction = new BatchAction();
                            newDeferredAction.ActionType = action.ActionType;
                            outstandingDeferredActions.Add(newDeferredAction);
                        }
                    }
                    else
                    {
                        // Process the action for the features found
                        List<Tuple<BatchProcessor.LogLevel, string>> actionResultsMessages;
                        // Immediate actions run in list order, so property changes happen before
                        // the deferred cuts to scribes and mitre operations that follow.
                        action.ApplyAction(pieceView, filteredFeatures, this, false, out actionResultsMessages);
                        if(actionResultsMessages != null && actionResultsMessages.Count > 0)
                        {
                            logMessages.AddRange(actionResultsMessages);
                        }
                    }
                }

                foreach(BatchAction outstandingDeferredAction in outstandingDeferredActions)
                {
                    List<Tuple<BatchProcessor.LogLevel, string>> actionResultsMessages;
                    outstandingDeferredAction.ApplyAction(pieceView, filteredFeatures, this, true, out actionResultsMessages);
                    if(actionResultsMessages != null && actionResultsMessages.Count > 0)
                    {
                        logMessages.AddRange(actionResultsMessages);
                    }
                }

                // The generic count message is only added when no action logged anything. Delete
                // is judged by the last action in the list only.
                if (logMessages.Count == 0)
                {
                    if (deleteFeatures)
                    {
                        string matchingCriteriaString = String.Format(CamViewerStrings.DeletedMatchingCriteria, numberOfFeaturesFound, mFeature.GetLocalisedEnumValue());
                        var logMessage = new Tuple<BatchProcessor.LogLevel, string>(BatchProcessor.LogLevel.Information, matchingCriteriaString);
                        logMessages.Add(logMessage);
                    }
                    else
                    {
                        string matchingCriteriaString = String.Format(CamViewerStrings.ModifiedMatchingCriteria, numberOfFeaturesFound, mFeature.GetLocalisedEnumValue());
                        var logMessage = new Tuple<BatchProcessor.LogLevel, string>(BatchProcessor.LogLevel.Information, matchingCriteriaString);
                        logMessages.Add(logMessage);
                    }
                }
            }
            else
            {
                var logMessage = new Tuple<BatchProcessor.LogLevel, string>(BatchProcessor.LogLevel.Information, CamViewerStrings.NoFeaturesMatchingCriteriaCaption);
                logMessages.Add(logMessage);
            }
        }
        
        #endregion Methods
    }
}
