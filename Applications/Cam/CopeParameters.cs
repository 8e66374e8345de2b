/**
 * @file CopeParameters.cs
 * @brief Storage class for all parameters which define the shape and position of a single cope.
 *
 * @details Contains a copy one ProfileParameters object for each profile view
 * associated with a particular Cope object (currently there are at most four).
 * These ProfileParameters contain the same information as the Cope's ProfilePatterns and mirror
 * the connected profiles in the Cope's piece view currently; when the strucAM UI edit one
 * of these profiles, the corresponding ProfileParameters object is modified.
 */

using System;
using System.Collections.Generic;
using System.Linq;
using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Utility;

namespace TALLENEX.Applications.Cam
{
    /**
     * Storage class for all configurable parameters describing the shape / dimensions of a cope.
     * Exists primarily to store configured profile parameters, variables and edge components
     */
    public class CopeParameters
    {
        //== Fields ==
        private static int msNextUniqueID;
        private PieceView mPieceView;
        private CopePattern mPattern;
        private Cope mCope;
        private CopeSide mCopeSide;
        private int mUID;
        private CopeVariable mLastModifiedVariable;
        private Dictionary<FaceType, ProfileParameters> mProfileParameters = new Dictionary<FaceType, ProfileParameters>();
        private Dictionary<FaceType, List<InternalPlateIntersection>> mIntersectionData =
            new Dictionary<FaceType, List<InternalPlateIntersection>>();
        private Vector2 mMidOrigin = new Vector2(0.0, 0.0);
        private Dictionary<FaceType, int> mMidCopeStartingEdgeIndices = new Dictionary<FaceType, int>();
        private Dictionary<string, CopeVariable> mVariables = new Dictionary<string, CopeVariable>();
        private Dictionary<string, CopeEdgeComponent> mEdgeComponents = new Dictionary<string, CopeEdgeComponent>();

        //== Construction ==

        public CopeParameters(Cope cope, CopePattern pattern, CopeSide copeSide, Vector2 midOrigin = default(Vector2),
            Dictionary<FaceType, int> midCopeStartingEdgeIndices = null, int UID = -1)
        {
            //If the UID has been specified, then another (clone) parent cope referrs to the Master cope
            if (UID == -1)
            {
                // A fresh ID is drawn from the shared static counter only when none is passed in.
                // Clone passes the source's ID, so a clone and its source share one UID and the
                // counter does not advance.
                mUID = msNextUniqueID++;
            }
            else
            {
                // A supplied UID is kept as given and never checked against the counter, so
                // several instances can hold the same value.
                mUID = UID;
            }
            mCope = cope;
            mPieceView = cope.PieceView;
            mPattern = pattern;
            mCopeSide = copeSide;
            // Every field is copied from the arguments before any profile parameters are built,
            // because ProfileParameters is constructed with this instance and may read the cope,
            // side or origin back from it.
            mMidOrigin = midOrigin;

            //Setup defaults for starting mid-cope indices on each face
            if (midCopeStartingEdgeIndices != null)
            {
                // The supplied indices are copied entry by entry into this object's own
                // dictionary. A clone can then renumber its mid-cope starts without touching the
                // source's map.
                foreach (KeyValuePair<FaceType, int> pair in midCopeStartingEdgeIndices)
                {
                    mMidCopeStartingEdgeIndices.Add(pair.Key, pair.Value);
                }
            }
            else
            {
                // With no indices given, every face starts its mid-cope edge numbering at 0. Each
                // face gets an entry, so later lookups of a face in Cope.AllFaces find a value.
                foreach (FaceType faceType in Cope.AllFaces)
                {
                    mMidCopeStartingEdgeIndices.Add(faceType, 0);
                }
            }

            //Find all edge/profile patterns in use and create parameter sets
            foreach (FaceType faceType in Cope.AllFaces)
            {
                // A ProfileParameters object is created only for faces the pattern defines.
                // Callers must therefore expect faces to be missing from ProfileParameters.
                if (pattern.ProfilePatterns.ContainsKey(faceType))
                {
                    ProfileParameters newParameters = new ProfileParameters(faceType, this);
                    foreach (var edgePattern in pattern.ProfilePatterns[faceType].EdgePatterns)
                    {
                        if (edgePattern.EdgeType == typeof(Edge2D))
                        {
                            // Line edges start with a zero vector. Their real geometry is filled
                            // in later by SetDefaultEdges or by the variable setters.
                            newParameters.AddEdgeParameter(new LineEdgeParameters(edgePattern, Vector2.Zero));
                        }
                        else if (edgePattern.EdgeType == typeof(ArcEdge2D))
                        {
                            // An arc edge whose RangeStart is not an ArcEdgeLimit is skipped
                            // without an error. The face then has fewer edge parameters than the
                            // pattern has edge patterns.
                            if (edgePattern.RangeStart is ArcEdgeLimit)
                            {
                                ArcEdgeLimit arcLimit = edgePattern.RangeStart as ArcEdgeLimit;
                                ArcEdgeParameters arcParameters = new ArcEdgeParameters(edgePattern,
                                    arcLimit.Direction, arcLimit.StartAngle, arcLimit.EndAngle, 0);

                                // On the right side, a face whose cope edges run reversed gets its
                                // arc mirrored in X, so the arc direction and angles match the
                                // flipped edge order.
                                if (Cope.CopeEdgesReversed(faceType, copeSide) && copeSide == CopeSide.Right)
                                {
                                    arcParameters = arcParameters.GenerateXFlippedCopy() as ArcEdgeParameters;
                                }

                                newParameters.AddEdgeParameter(arcParameters);
                            }
                        }
                        else
                        {
                            // Any edge type other than Edge2D or ArcEdge2D stops construction. A
                            // new edge type needs a branch here.
                            throw new Exception("CopeParameters c'tor - unknown edge pattern type");
                        }
                    }
                    // The face is registered only after all of its edge parameters have been
                    // added, so it is never exposed half-built.
                    mProfileParameters.Add(faceType, newParameters);
                }
            }

            //Set the initial edges to the defaults specified by the edge patterns
            //(only do it once all ProfileParameters are constructed to avoid problems in derived classes)
            foreach (ProfileParameters prof in mProfileParameters.Values)
            {
                // Default edges are set in a separate pass, after every face exists. Derived
                // profile classes may look at other faces while they set defaults.
                ProfileSide profSide = Cope.CopeSideToProfileSide(prof.FaceType, copeSide);
                prof.SetDefaultEdges(profSide);
            }

            //Construct the edge components and map them to this cope
            foreach (KeyValuePair<string, string> compExpr in Pattern.EdgeComponentExpressions)
            {
                CopeEdgeComponent comp = new CopeEdgeComponent(compExpr.Key, compExpr.Value, Pattern);
                // Each edge component is mapped to this cope as soon as it is built. Variables, by
                // contrast, stay unmapped until ExtractVariablesValuesFromPiece or
                // ApplyVariablesToPiece maps them.
                comp.MapToCope(this);
                mEdgeComponents.Add(comp.Name, comp);
            }

            //Construct the variables (but don't perform mapping yet)
            foreach (CopeVariablePattern varPattern in Pattern.VariablePatterns.Values)
            {
                // Variables are keyed by name. Two variable patterns with the same name would make
                // Add throw.
                CopeVariable var = new CopeVariable(varPattern, this);
                mVariables.Add(var.Name, var);
            }
        }

        //== Properties ==
        public Cope Cope { get { return mCope; } }
        public PieceView PieceView { get { return mPieceView; } }
        public CopePattern Pattern { get { return mPattern; } }
        public CopeSide CopeSide { get { return mCopeSide; } }
        public Vector2 MidOrigin { get { return mMidOrigin; } }

        public CopeVariable LastModifiedVariable
        {
            get { return mLastModifiedVariable; }
            set { mLastModifiedVariable = value; }
        }

        public int UID { get { return mUID; } }

        public Dictionary<FaceType, ProfileParameters> ProfileParameters { get { return mProfileParameters; } }

        public Dictionary<FaceType, List<InternalPlateIntersection>> IntersectionData
        {
            get { return mIntersectionData; }
            set { mIntersectionData = value; }
        }

        public Dictionary<string, CopeVariable> Variables { get { return mVariables; } }
        public Dictionary<string, CopeEdgeComponent> EdgeComponents { get { return mEdgeComponents; } }

        //== Methods ==
        /// <summary>
        /// Clone this CopeParameters such that changing any subordinate parameters in the clone
        /// will not affect this one. Also clone all the children!
        /// (Mainly used for copy-paste of cope functionality. Clone functions are a bit controversial,
        /// but werv decided that in this case it is a fairly safe use of the pattern.)
        /// </summary>
        /// <param name="clonedCope">The new parent Cope which "owns" the (cloned) parameters</param>
        /// <returns>New CopeParameters object which is a "clone" of this one but with the new parent</returns>
        public CopeParameters Clone(Cope clonedCope)
        {
            // The clone is built through the constructor using the source's UID, pattern, side,
            // origin and start indices. Its default edges, components and variables are then
            // replaced or overwritten below.
            CopeParameters clonedInstance = new CopeParameters(clonedCope, mPattern, mCopeSide, mMidOrigin,
                                                               mMidCopeStartingEdgeIndices, mUID);



            // The face order here only sets the order of the copying below. Each face is handled
            // on its own.
            FaceType[] faces = new FaceType[] {FaceType.TopFlange, FaceType.WebFront, FaceType.BotFlange,
                                               FaceType.WebRear};

            foreach (FaceType face in faces)
            {
                if (ProfileParameters.ContainsKey(face))
                {
                    // The freshly built profile parameters are replaced with deep clones of this
                    // instance's edits, owned by the new instance.
                    clonedInstance.ProfileParameters[face] = ProfileParameters[face].Clone(clonedInstance);
                }

                if (this.IntersectionData.ContainsKey(face))
                {
                    List<InternalPlateIntersection> originalData = IntersectionData[face];
                    // The intersection lists are deep-copied element by element so that the
                    // clone's plate data can be edited on its own.
                    List<InternalPlateIntersection> clonedData = new List<InternalPlateIntersection>();
                    for (int i = 0; i < originalData.Count; ++i)
                    {
                        clonedData.Add(originalData[i].Clone());
                    }
                    // The clone's IntersectionData starts empty, because the constructor never
                    // fills it, so Add cannot hit a duplicate key here.
                    clonedInstance.IntersectionData.Add(face, clonedData);
                }

                //Clone all the variables (do it with bounds checking off to ensure successful copying of
                //out of bounds values!)
                bool isCheckEnabled = CopeVariable.BoundsCheckEnabled;
                // Bounds checking is switched off so that values already outside their limits
                // still copy exactly. The previous global setting is restored afterwards. This
                // block runs once per face in the loop, and the outcome is the same on each pass.
                CopeVariable.BoundsCheckEnabled = false;
                foreach (CopeVariable variable in Variables.Values)
                {
                    // The clone has a variable of every name, because both were built from the
                    // same pattern's VariablePatterns.
                    clonedInstance.Variables[variable.Name].SetValue(variable.Value);
                }
                if (mLastModifiedVariable == null)
                {
                    clonedInstance.LastModifiedVariable = null;
                }
                else
                {
                    // The last-modified reference is pointed at the clone's own variable of the
                    // same name, never at this instance's object.
                    clonedInstance.LastModifiedVariable = clonedInstance.Variables[mLastModifiedVariable.Name];
                }
                // The check flag is static and shared by all instances. If SetValue throws before
                // this line, the flag stays off.
                CopeVariable.BoundsCheckEnabled = isCheckEnabled;
            }

            return clonedInstance;
        }

        //== Primary Configuration Functions ==
        /** Functions called by the cope dialog to extract and apply configurations */
        internal void SetMidPlacement(double origin, bool insertNewNonePatternsBetweenCopes = true)
        {
            // A mid placement makes sense only when every face of the pattern is a mid span. Any
            // other pattern throws.
            if (Pattern.IsAllMidSpans())
            {
                // Only X carries the position along the beam. Y is always reset to 0.
                mMidOrigin = new Vector2(origin, 0.0);
                // Changing the origin can reorder the mid copes, so the starting edge indices of
                // every mid cope on this side are renumbered.
                RebuildMidCopeSequence(insertNewNonePatternsBetweenCopes);
            }
            else
            {
                throw new Exception("CopeParameters - Attempt to set mid-placement of none-mid cope");
            }
        }

        /** Called whenever a the component copes within the sequence of mid copes has changed, so the edges of each
         * parameter can be correctly processed from one cope to another. */
        public void RebuildMidCopeSequence(bool insertNewNonePatternsBetweenCopes = true)
        {
            if (insertNewNonePatternsBetweenCopes)
            {
                //Insert none patterns between copes. This is not necessary for completing the edit since it is
                //handled before the storage list is iterated through, but it is visible to the user and provides
                //a visual verification that the cope states are as they expect at a given mid-position.
                mCope.GetSideParameters(mCopeSide).ReInsertNonePatternsBetweenMidCopes();
            }

            //Get the list of mid cope settings in order of their mid-positions
            foreach (FaceType face in Cope.AllFaces)
            {
                // The list covers every mid cope on this side of the cope, not just this one. Each
                // one's start index is set through its own CopeParameters.
                List<ProfileParameters> orderedList = mCope.GetSideParameters(mCopeSide).GetOrderedParametersForFace(face);
                int currentEdgeIndex = 0;
                for (int i = 0; i < orderedList.Count; i++)
                {
                    // Start indices run on from the cope before. For example, with copes of 3, 2
                    // and 4 edges, the starts are 0, 3 and 5.
                    orderedList[i].CopeParameters.SetStartingEdgeIndexForMidCope(face, currentEdgeIndex);
                    // This cope's edge count is added after its start is set, so the first cope
                    // always starts at 0.
                    currentEdgeIndex += orderedList[i].EdgeParameters.Count;
                }
            }
        }

        private void SetStartingEdgeIndexForMidCope(FaceType face, int edgeIndex)
        {
            // The indexer adds the face if it is not there yet, instead of throwing.
            mMidCopeStartingEdgeIndices[face] = edgeIndex;
        }

        internal bool GetStartingEdgeIndexForMidCope(FaceType face, out int edgeIndex)
        {
            bool found = mMidCopeStartingEdgeIndices.ContainsKey(face);
            if (found)
            {
                edgeIndex = mMidCopeStartingEdgeIndices[face];
            }
            else
            {
                // -1 is returned alongside false as a clear "no index" value for callers that
                // ignore the return.
                edgeIndex = -1;
            }
            return found;
        }
        /** Called by cope dialog when parameters are changed */
        internal bool GetVariable(string variableName, out CopeVariable var)
        {
            bool found = false;
            var = null;
            if (Variables.ContainsKey(variableName))
            {
                var = Variables[variableName];
                found = true;
            }

            return found;
        }

        /// <summary>
        /// Variable values are read back from the current cope geometry. The return is true only
        /// when there were both variables and getter handlers to run.
        /// </summary>
        public bool ExtractVariablesValuesFromPiece()
        {
            //Map all the ID's to cope fields
            foreach (CopeVariable var in mVariables.Values)
            {
                // Mapping has to come before the getters run, because the handlers read the cope
                // fields that each variable is bound to.
                var.MapToCope(this);
            }

            //Don't enforce bounds checking when loading values - the machine may have been bizzare
            bool enableCheck = CopeVariable.BoundsCheckEnabled;
            // The static flag is turned off so that odd stored geometry can still load. It is
            // restored before returning.
            CopeVariable.BoundsCheckEnabled = false;

            //Call the user variable setting code
            foreach (CopeVariable var in mVariables.Values)
            {
                foreach (DelegateVariableGet handler in mPattern.DelegateVariableGetters)
                {
                    // Every getter handler is called for every variable, so each handler must
                    // ignore variables it does not own.
                    handler(var);
                }
            }

            //Restore
            CopeVariable.BoundsCheckEnabled = enableCheck;
            return (mVariables.Count > 0 && mPattern.DelegateVariableGetters.Count > 0);
        }

        public bool ApplyVariablesToPiece()
        {
            //Map all the ID's to cope fields - this makes calling the variable handlers easy
            List<FaceType> affectedFaces = new List<FaceType>();
            foreach (CopeVariable var in mVariables.Values)
            {
                // Variables are mapped again on every apply, because edge parameters may have been
                // rebuilt since the last mapping.
                var.MapToCope(this);
            }

            //Clear the default edges on this parameters set - assume we are going
            //to write the full set of parameters!
            foreach (CopeVariable variable in mVariables.Values)
            {
                // Default edges are cleared only on faces some variable touches, and only when
                // they already hold edges. The setters below then rebuild those faces from
                // nothing.
                List<FaceType> faceList = variable.AllAssociatedFaces;
                foreach (FaceType faceType in faceList)
                {
                    if (mProfileParameters.ContainsKey(faceType))
                    {
                        if (mProfileParameters[faceType].EdgeParameters.Count > 0)
                        {
                            mProfileParameters[faceType].ClearDefaultEdges();
                        }
                    }
                }
            }

            //Call the handler for the last modified variable first to maintain relative placements
            //of objects being set
            if (mLastModifiedVariable != null)
            {
                // The last-edited variable is applied first. Later setters then place other parts
                // relative to the value the user just changed.
                foreach (DelegateVariableSet handler in mPattern.DelegateVariableSetters)
                {
                    handler(mLastModifiedVariable);
                }
            }

            //Call the user variable setting code
            foreach (CopeVariable var in mVariables.Values)
            {
                foreach (DelegateVariableSet handler in mPattern.DelegateVariableSetters)
                {
                    // The last-modified variable runs a second time in this loop. Its setters must
                    // give the same result when applied twice.
                    handler(var);

                    //Record the faces affected by this variable setting event
                    List<FaceType> faceList = mCope.GetAllFacesAssociatedWithVariable(mPattern.ID, var.Name, mCopeSide);
                    // The face lookup runs once per handler, not once per variable. Duplicates are
                    // filtered out just below.
                    foreach (FaceType face in faceList)
                    {
                        if (!affectedFaces.Contains(face))
                        {
                            affectedFaces.Add(face);
                        }
                    }
                }
            }

            //Mirror all the shared faces affected for when we come to check orientations for overlapping
            //internally plated faces.
            foreach (FaceType face in affectedFaces)
            {
                // Shared or cut-through opposite faces are re-mirrored only after every setter has
                // run, so the mirror copies the final edges.
                MirrorSharedFaceParameters(face, mCopeSide);
            }

            //Clear the last modified variable field so when we come to apply again only one actual variable
            //is treated specially.
            mLastModifiedVariable = null;
            // Like the extract method, this returns true only when there were both variables and
            // setter handlers.
            return (mVariables.Count > 0 && mPattern.DelegateVariableSetters.Count > 0);
        }

        /// <summary>
        /// Find out which profile faces are locally different between this from the
        /// otherParams cope (used to generate a cut list after editing a cope, to see
        /// which parts of the cope have actually changed)
        /// </summary>
        /// <param name="otherParams">Copope parameters to compare with</param>
        /// <param name="checkEdgeVectors">False to ignore differences in edge lengths/angles</param>
        /// <param name="checkBevels">False to ignore differences in bevels</param>
        /// <returns>List of ProfileParameters which have local differences.</returns>
        internal List<ProfileParameters> FindParametersWithEdits(CopeParameters otherParams,
                                                                 bool checkEdgeVectors, bool checkBevels)
        {
            List<ProfileParameters> result = new List<ProfileParameters>();

            //Find the ProfileParameters whose span is full (not end, mid) and compare
            foreach (ProfileParameters thisProfileParams in this.ProfileParameters.Values)
            {
                foreach (ProfileParameters otherProfileParams in otherParams.ProfileParameters.Values)
                {
                    if (thisProfileParams.FaceType == otherProfileParams.FaceType)
                    {
                        // A change between full span and end or mid span on the same face always
                        // counts as an edit.
                        if ((thisProfileParams.Pattern.Span == CopeSpan.Full &&
                             otherProfileParams.Pattern.Span != CopeSpan.Full) ||
                            (thisProfileParams.Pattern.Span != CopeSpan.Full &&
                             otherProfileParams.Pattern.Span == CopeSpan.Full))
                        {
                            result.Add(thisProfileParams);
                        }
                        else if (thisProfileParams.Pattern.Span == otherProfileParams.Pattern.Span)
                        {
                            // With the same span, a different cope pattern counts as an edit
                            // without comparing any edges.
                            if (thisProfileParams.CopeParameters.Pattern.ID !=
                                otherProfileParams.CopeParameters.Pattern.ID)
                            {
                                result.Add(thisProfileParams);
                            }
                            else
                            {
                                //Cope patterns are the same - check edges
                                if (!thisProfileParams.AreEdgeParametersSame(otherProfileParams,
                                                                             checkEdgeVectors, checkBevels) ||
                                    MidOrigin != otherParams.MidOrigin)
                                {
                                    // A face can match more than once when the other set repeats a
                                    // face type, so duplicates are skipped.
                                    if (!result.Contains(thisProfileParams))
                                    {
                                        result.Add(thisProfileParams);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Retrieve the profile parameters for a given face, on a given cope side and with a
        /// given span. When dealing with internal plates, this can be useful to retrieve parameters
        /// for the correct cope span on a particular side.
        /// </summary>
        /// <param name="faceType">The face to retrieve profile parameters for</param>
        /// <param name="side">The cope side the parameters should apply to</param>
        /// <param name="span">The span (full, end or mid) the parameters should apply to</param>
        /// <returns>The matching profile parameters, or null if none could be found.</returns>
        public ProfileParameters GetProfileParametersFor(FaceType faceType, CopeSide side, CopeSpan span)
        {
            ProfileParameters result = null;

            // Null is returned when the face is missing from either the pattern or the parameters,
            // or when its span differs. The side argument is not used in the match.
            if (mPattern.ProfilePatterns.ContainsKey(faceType) &&
                this.ProfileParameters.ContainsKey(faceType))
            {
                ProfileParameters parameters = this.ProfileParameters[faceType];
                if (parameters != null && parameters.Pattern.Span == span)
                {
                    result = parameters;
                }
            }

            return result;
        }

        //== Internally plated faces ==
        /** Checks for side offsets needing to be set for the opposite side in accordance with an
         * edited cope (i.e. haunches and flange tapers), and detects cope errors and warnings
         * for the edited face. */
        internal void DetectHaunches(FaceType editedFace, CopeSide editedCopeSide)
        {
            // Faces with no profile view in the piece are skipped without clearing the haunch or
            // setting any error.
            ProfileView editedFaceProfileView = mCope.PieceView.GetProfileView(editedFace);
            if (editedFaceProfileView == null)
            {
                return;
            }

            //Clear any old values
            mCope.ClearDetectedHaunch(editedFace);

            // The other side is based on this instance's side, not on editedCopeSide. Callers pass
            // matching sides.
            CopeSide otherSide = (mCopeSide == CopeSide.Left ? CopeSide.Right : CopeSide.Left);
            List<Edge2D> editedEdges = mCope.EdgesForFace(editedFace, editedCopeSide);
            List<Edge2D> otherEdges = mCope.EdgesForFace(editedFace, otherSide);
            if (otherEdges != null && editedEdges != null)
            {
                //Intersect all the edited face edges with the other side's edges
                foreach (Edge2D editedEdge2D in editedEdges)
                {
                    foreach (Edge2D otherEdge2D in otherEdges)
                    {
                        Vector2[] intersections;
                        if (editedEdge2D.IntersectsWith(otherEdge2D, out intersections))
                        {
                            // Edges that cross the other side's cope are allowed only when this
                            // pattern is a mitre and the other side is an end mitre of either
                            // kind. Any other crossing is an error.
                            if (Pattern.IsMitreCutPattern())
                            {
                                if (mCope.ImplementsPattern(otherSide, CopeLibrary.IDEndMitre) ||
                                    mCope.ImplementsPattern(otherSide, CopeLibrary.IDEndMitreB))
                                {
                                    //Determine the haunch direction (lining the piece up with left-hand cope at zero)
                                    bool haunchLHS = false;
                                    // The haunch direction comes from the first edge of whichever
                                    // side is closer to horizontal. The sign tests are opposite on
                                    // the two sides because the piece is lined up with the left
                                    // cope at zero.
                                    if (editedCopeSide == CopeSide.Left)
                                    {
                                        if (Math.Abs(editedEdges[0].DirectionVector.X) >
                                            Math.Abs(otherEdges[0].DirectionVector.X))
                                        {
                                            haunchLHS = (editedEdges[0].DirectionVector.X < 0);
                                        }
                                        else
                                        {
                                            haunchLHS = (otherEdges[0].DirectionVector.X > 0);
                                        }
                                    }
                                    else
                                    {
                                        if (Math.Abs(editedEdges[0].DirectionVector.X) >
                                            Math.Abs(otherEdges[0].DirectionVector.X))
                                        {
                                            haunchLHS = (editedEdges[0].DirectionVector.X > 0);
                                        }
                                        else
                                        {
                                            haunchLHS = (otherEdges[0].DirectionVector.X < 0);
                                        }
                                    }

                                    // Only the first intersection point of the crossing is passed
                                    // on as the haunch point. Every crossing pair reports again,
                                    // so the last crossing found is the one that stands.
                                    mCope.OnDetectedHaunch(editedFace, intersections[0], haunchLHS);
                                    // The out-of-bounds error raised while placing the haunch is
                                    // cleared here, because cope generation reports it later.
                                    if (Cope.LastError == Cope.Error.EdgeOutsidePieceBounds)
                                    {
                                        //This error will be detected by the cope generation process
                                        Cope.LastError = Cope.Error.None;
                                    }
                                }
                                else
                                {
                                    Cope.LastError = Cope.Error.EdgeIntersectsOppositeCope;
                                    // The break leaves only the inner loop, so later edited edges
                                    // can still be tested and can report the error again.
                                    break;
                                }
                            }
                            else
                            {
                                Cope.LastError = Cope.Error.EdgeIntersectsOppositeCope;
                                break;
                            }
                        }
                    }
                }
            }

            //Detect errors - this needs to be done here (and not at cope generation)
            //since the info may be lost there if there are Mid-copes
            if (Cope.LastError == Cope.Error.None && Cope.LastWarning == Cope.Error.None &&
                editedEdges != null &&
                editedFaceProfileView.EdgesIntersectAnyInnerProfile(editedEdges))
            {
                Cope.LastWarning = Cope.Error.EdgeIntersectsInnerprofile;
            }

            // The inner-profile removal test uses the profile side that matches the edited cope
            // side, since which side counts as removed depends on the face.
            if (Cope.LastError == Cope.Error.None && Cope.LastWarning == Cope.Error.None &&
                editedEdges != null &&
                editedFaceProfileView.IsAnyInnerProfileFullyOnSideOfEdges(Cope.CopeSideToProfileSide(editedFaceProfileView.FaceType, editedCopeSide), editedEdges))
            {
                Cope.LastWarning = Cope.Error.RemovesInnerprofile;
            }

            if (Cope.LastError == Cope.Error.None)
            {
                Loop2D copeBounds;
                int startIndex;
                Loop2D startEdges;
                int endIndex;

                if (Cope.LastError == Cope.Error.None)
                {
                    // A cope whose start or end cannot be found in the face profile cannot be
                    // given an origin, so it is marked as an error.
                    mCope.FindCopeEndsInProfile(mCopeSide, editedFace, out copeBounds, out startIndex,
                                                out startEdges, out endIndex);
                    if (startIndex == -1 || endIndex == -1)
                    {
                        Cope.LastError = Cope.Error.UnableToDetermineCopeOrigin;
                    }
                }
            }
        }

        //== Internally Plated Faces ==
        /**
         * Resolve all the conflicts that might arise between internal plates
         */
        internal void ResolveInternalPlateBevels()
        {
            // The face order decides the order in which bevels are applied. A later face can
            // overwrite a bevel set on the same edge by an earlier one.
            FaceType[] faces = new FaceType[] {FaceType.TopFlange, FaceType.WebFront, FaceType.BotFlange,
                                               FaceType.WebRear};

            //Set up intersection data sets based on cope geometry
            Dictionary<FaceType, List<InternalPlateIntersection>> intersectionData =
                new Dictionary<FaceType, List<InternalPlateIntersection>>();
            foreach (FaceType face in faces)
            {
                // Intersections are gathered only for faces whose parameters bevel internal faces.
                // Other faces keep their bevels untouched.
                if (mProfileParameters.ContainsKey(face) && mProfileParameters[face].BevelsInternalFaces)
                {
                    List<InternalPlateIntersection> dataSet = GatherInternalPlateIntersectionData(face,
                                                                                                  InternalPlateIntersection.TypeMask.Bevels);
                    intersectionData[face] = dataSet;
                }
            }

            //Reset bevels that are involved in internal plate intersections
            foreach (FaceType face in faces)
            {
                // All generated bevels are cleared in a full pass before any are reapplied.
                // Otherwise, clearing for one plate could wipe bevels another plate had just set.
                if (intersectionData.ContainsKey(face))
                {
                    List<InternalPlateIntersection> dataSet = intersectionData[face];
                    foreach (InternalPlateIntersection plateIntersection in dataSet)
                    {
                        if (plateIntersection.NumFaceIntersectionsFound != 0)
                        {
                            Pair<InternalFaceType, InternalFaceType> faces2 = plateIntersection.InternalPlateDef.FaceTypes;
                            FaceType internalFace = ProfileView.InternalFaceTypeToFaceType(faces2.First);

                            //Clear any edges impacted
                            ClearIntersectionBevels(internalFace, plateIntersection);
                        }
                    }
                }
            }

            //Bevel computation outcome is best achieved if processed in this order
            foreach (FaceType face in faces)
            {
                if (intersectionData.ContainsKey(face))
                {
                    List<InternalPlateIntersection> dataSet = intersectionData[face];
                    foreach (InternalPlateIntersection plateIntersection in dataSet)
                    {
                        if (plateIntersection.NumFaceIntersectionsFound != 0)
                        {
                            Pair<InternalFaceType, InternalFaceType> faces2 = plateIntersection.InternalPlateDef.FaceTypes;
                            FaceType faceType = ProfileView.InternalFaceTypeToFaceType(faces2.First);
                            // A plate's inside face has its bevel sides flipped across the plate
                            // depth before the bevel is applied.
                            bool isInsideFace = ProfileView.InternalFaceTypeIsInside(
                                plateIntersection.InternalPlateDef.FaceTypes.First);

                            //Apply the edits
                            ApplyEditedFaceInternalPlateBevelChanges(face, faceType, isInsideFace, plateIntersection);
                        }
                    }
                }
            }
        }

        /** Loops through each edge parameter for the plate profile and resets all of its edges' bevels if they
         * are in use by the plate intersection data */
        private void ClearIntersectionBevels(FaceType internalPlateFace, InternalPlateIntersection postEditIntersection)
        {
            double plateDepth = postEditIntersection.PlateDepth;

            //Get plate parameters
            ProfileParameters parameters = mCope.GetParametersForFace(mCopeSide, internalPlateFace, CopeSpan.Full);

            //Get plate parameters for the opposite side of the piece, as the edge count should equal
            //and we want to edit both.
            ProfileParameters mirroredParameters = null;
            // For a shared face the mirrored face is cleared too, since its bevels were copied
            // from this one.
            if (mPieceView.IsSharedFace(internalPlateFace))
            {
                FaceType mirroredFace = FaceTypeFunctions.GetSharedFaceType(internalPlateFace);
                // The mirrored parameters are looked up with this cope's own side, not the
                // opposite side.
                mirroredParameters = mCope.GetParametersForFace(mCopeSide, mirroredFace, CopeSpan.Full);
            }

            if (parameters != null)
            {
                foreach (EdgeParameters edgeParameters in parameters.EdgeParameters)
                {
                    if (edgeParameters.FirstBevel.IsGeneratedByInternalPlateIntersection)
                    {
                        edgeParameters.FirstBevel = new Bevel2D();
                    }
                    if (edgeParameters.SecondBevel.IsGeneratedByInternalPlateIntersection)
                    {
                        edgeParameters.SecondBevel = new Bevel2D();
                    }
                }
            }

            if (mirroredParameters != null)
            {
                foreach (EdgeParameters edgeParameters in mirroredParameters.EdgeParameters)
                {
                    if (edgeParameters.FirstBevel.IsGeneratedByInternalPlateIntersection)
                    {
                        edgeParameters.FirstBevel = new Bevel2D();
                    }
                    if (edgeParameters.SecondBevel.IsGeneratedByInternalPlateIntersection)
                    {
                        edgeParameters.SecondBevel = new Bevel2D();
                    }
                }
            }
        }

        /** Loops through the plate intersection bevel data and applies edits. If the internal plate edited is
         * mirrored on the opposite side of the beam, apply changes to mirrored parameters too.
         */
        private void ApplyEditedFaceInternalPlateBevelChanges(FaceType editedFaceType, FaceType internalPlateFace, bool flipBevels,
                                                              InternalPlateIntersection postEditIntersection)
        {
            double plateDepth = postEditIntersection.PlateDepth;

            //Get plate parameters
            ProfileParameters parameters = mCope.GetParametersForFace(mCopeSide, internalPlateFace, CopeSpan.Full);

            //Get plate parameters for the opposite side of the piece, as the edge count should equal
            //and we want to edit both.
            ProfileParameters mirroredParameters = null;
            if (mPieceView.IsSharedFace(internalPlateFace))
            {
                FaceType mirroredFace = FaceTypeFunctions.GetSharedFaceType(internalPlateFace);
                mirroredParameters = mCope.GetParametersForFace(mCopeSide, mirroredFace, CopeSpan.Full);
            }

            //Apply bevels - need to clone so that opposite side can use the flipped values..
            foreach (BevelToApply bevel in postEditIntersection.Bevels)
            {
                BevelToApply bevelDataCopy = bevel.Clone();

                // The bevel data is cloned so that flipping it for an inside face does not change
                // the shared intersection data.
                if (flipBevels)
                {
                    bevelDataCopy.FlipSides(plateDepth);
                }

                //Apply bevel to this face
                if (parameters != null && bevelDataCopy.AngleDegrees != 0.0)
                {
                    int edgeIndex = bevelDataCopy.EdgeIndex;
                    if (edgeIndex != -1)
                    {
                        // The sign of the angle decides the end: a non-negative angle is a first
                        // bevel and a negative angle is a second bevel. The true flag marks it as
                        // generated so a later clear can remove it.
                        if (bevelDataCopy.AngleDegrees >= 0.0)
                        {
                            parameters.EdgeParameters[edgeIndex].FirstBevel = new Bevel2D(bevelDataCopy.AngleDegrees,
                                                                                          bevelDataCopy.Depth, true);
                        }
                        else
                        {
                            parameters.EdgeParameters[edgeIndex].SecondBevel = new Bevel2D(bevelDataCopy.AngleDegrees,
                                                                                           bevelDataCopy.Depth, true);
                        }

                        //Mirror same edit to opposite face on the beam
                        if (mirroredParameters != null)
                        {
                            Bevel2D bevel1 = parameters.EdgeParameters[edgeIndex].FirstBevel.Clone();
                            Bevel2D bevel2 = parameters.EdgeParameters[edgeIndex].SecondBevel.Clone();

                            bevel1.FlipSides(plateDepth);
                            bevel2.FlipSides(plateDepth);

                            // The mirrored face lists its edges in reverse order. For example,
                            // with 5 edges, edge 1 maps to mirrored edge 3.
                            int mirroredIndex = mirroredParameters.EdgeParameters.Count - 1 - edgeIndex;
                            if (mirroredIndex != -1)
                            {
                                // Across the mirror, first and second bevels swap ends, and each
                                // is flipped across the plate depth.
                                mirroredParameters.EdgeParameters[mirroredIndex].SecondBevel = bevel1;
                                mirroredParameters.EdgeParameters[mirroredIndex].FirstBevel = bevel2;
                            }
                        }
                    }
                }
            }
        }

        //== Internally Plated Faces ==
        /**
         * Resolve all the conflicts that might arise between internal plates
         */
        internal void ResolveInternalPlateOffsets(FaceType editedFace, CopeSide editedCopeSide)
        {
            //Origins depend on bevels being set (in initial pass) so have to wait til bevel offsets resolved first.
            //Take care to resolve in increasing distance of offset from the edited face, to avoid conflicts and losses
            //in accuracy on the second pass. Do this by doing the most offset faces first.
            if (mProfileParameters.ContainsKey(editedFace))
            {
                // Origins are resolved after bevels, because the gathered intersections depend on
                // the bevelled edges.
                List<InternalPlateIntersection> intersectionData = GatherInternalPlateIntersectionData(editedFace,
                                                                                                       InternalPlateIntersection.TypeMask.Origins);
                foreach (InternalPlateIntersection plateIntersection in intersectionData)
                {
                    if (plateIntersection.NumFaceIntersectionsFound != 0)
                    {
                        Pair<InternalFaceType, InternalFaceType> faces = plateIntersection.InternalPlateDef.FaceTypes;
                        FaceType offsetFace1 = ProfileView.InternalFaceTypeToFaceType(faces.First);
                        FaceType offsetFace2 = ProfileView.InternalFaceTypeToFaceType(plateIntersection.InternalPlateDef.
                                                                                          FaceTypes.Second);
                        // A plate that touches two different faces moves both origins. A plate on
                        // one face moves it once.
                        if (offsetFace2 != offsetFace1)
                        {
                            ApplyEditedFaceInternalPlateOriginChanges(editedFace, offsetFace1, plateIntersection);
                            ApplyEditedFaceInternalPlateOriginChanges(editedFace, offsetFace2, plateIntersection);
                        }
                        else
                        {
                            ApplyEditedFaceInternalPlateOriginChanges(editedFace, offsetFace1, plateIntersection);
                        }
                    }
                }
            }
        }

        private void ApplyEditedFaceInternalPlateOriginChanges(FaceType editedFaceType, FaceType internalPlateFace,
                                                               InternalPlateIntersection plateIntersection)
        {
            double origin = mCope.FaceOrigin(CopeSide, internalPlateFace);

            // The left side lines up with the smallest intersection X and the right side with the
            // largest. Any other side throws.
            if (CopeSide == CopeSide.Left)
            {
                double currentOrigin = 0.0;
                if (GetIntersectionWithInternalPlateNoFaceOrigin(mCopeSide, internalPlateFace,
                                                                 editedFaceType, out currentOrigin))
                {
                    // The change is the gap between the present intersection and the one measured
                    // with the face origin taken out. That gap is passed to SetFaceOrigin.
                    double delta = plateIntersection.IntersectMin.X - currentOrigin;
                    mCope.SetFaceOrigin(internalPlateFace, mCopeSide, delta);
                }
            }
            else if (CopeSide == CopeSide.Right)
            {
                double currentOrigin = 0.0;
                if (GetIntersectionWithInternalPlateNoFaceOrigin(mCopeSide, internalPlateFace,
                                                                 editedFaceType, out currentOrigin))
                {
                    double delta = plateIntersection.IntersectMax.X - currentOrigin;
                    mCope.SetFaceOrigin(internalPlateFace, mCopeSide, delta);
                }
            }
            else
            {
                throw new Exception("ApplyEditedFaceInternalPlateChanges - " +
                                    "Invalid face side " + CopeSide);
            }
        }

        private bool GetIntersectionWithInternalPlateNoFaceOrigin(CopeSide copeSide,
                                                                  FaceType faceType, FaceType internalFaceType,
                                                                  out double xIntersect)
        {
            bool foundIntersection = false;
            // The starting values are the X extremes that a real intersection always beats, so
            // they are never taken as a result.
            xIntersect = (copeSide == CopeSide.Left ? double.MaxValue : double.MinValue);

            ProfileView profileView = PieceView.GetProfileView(faceType);

            foreach (var plateDef in profileView.InternalPlates)
            {
                FaceType face1Type =
                    ProfileView.InternalFaceTypeToFaceType(plateDef.FaceTypes.First);
                FaceType face2Type =
                    ProfileView.InternalFaceTypeToFaceType(plateDef.FaceTypes.Second);

                if (face1Type == internalFaceType || face2Type == internalFaceType)
                {
                    //This plate is mirrored on an internal face. Can't use cope.EdgesForFace because that retrieves
                    //values which were modified by the internal plate intersection algorithm - want the unmodified
                    //values, so we call mCope.GenerateAndStitchEdgesForFace, and then restore the edge origins to
                    //zero relative to the global origin.
                    //Reset edges to relative positions rather than looking for bevel intersections, since
                    //this would not work if the internal plate is bevelled.
                    double origin = mCope.FaceOrigin(copeSide, faceType);
                    // The edges are rebuilt here rather than read from EdgesForFace, which returns
                    // edges already moved by the plate algorithm.
                    List<Edge2D> edges = mCope.GenerateAndStitchEdgesForFace(faceType, copeSide);
                    if (edges != null)
                    {
                        foreach (Edge2D edge in edges)
                        {
                            // The face origin is subtracted so that intersections are measured
                            // relative to the global origin, not the shifted face.
                            edge.StartVertex.Position = new Vector2(edge.StartVertex.Position.X - origin,
                                edge.StartVertex.Position.Y);
                            edge.EndVertex.Position = new Vector2(edge.EndVertex.Position.X - origin,
                                edge.EndVertex.Position.Y);
                        }

                        InternalPlateIntersection intersection = new InternalPlateIntersection(plateDef);
                        intersection.GatherIntersections(mCopeSide, edges,
                                                         InternalPlateIntersection.TypeMask.Origins);

                        if (intersection.NumFaceIntersectionsFound > 0)
                        {
                            foundIntersection = true;
                            // Each matching plate is compared with the result so far, so the
                            // extreme intersection across all plates is kept.
                            xIntersect = (copeSide == CopeSide.Left
                                              ? Math.Min(xIntersect, intersection.IntersectMin.X)
                                              : Math.Max(xIntersect, intersection.IntersectMax.X));
                        }
                    }
                }
            }

            return foundIntersection;
        }

        public List<InternalPlateIntersection> GatherInternalPlateIntersectionData(FaceType faceType,
                                                                                    InternalPlateIntersection.TypeMask intersectionTypes)
        {
            List<InternalPlateIntersection> newList = new List<InternalPlateIntersection>();

            ProfileView profileView = PieceView.GetProfileView(faceType);

            //Gather cope edge data
            List<Edge2D> copeEdges = mCope.EdgesForFace(faceType, mCopeSide);

            // An empty list is returned when the face has no cope edges or no profile view, so
            // callers can loop without checking.
            if (copeEdges != null && profileView != null)
            {
                foreach (InternalPlateDef plateDef in PieceView.GetProfileView(faceType).InternalPlates)
                {
                    InternalPlateIntersection plateIntersection = new InternalPlateIntersection(plateDef);
                    plateIntersection.GatherIntersections(mCopeSide, copeEdges, intersectionTypes);
                    // A plate is added even when it has no intersections. Callers filter on
                    // NumFaceIntersectionsFound.
                    newList.Add(plateIntersection);
                }
            }

            return newList;
        }

        internal FaceType MirrorSharedFaceParameters(FaceType editedFaceType, CopeSide editedCopeSide)
        {
            //Check whether we need to mirror
            bool isSharedFace = PieceView.IsSharedFace(editedFaceType);
            FaceType mirrorFace = FaceType.Unknown;
            if (isSharedFace)
            {
                mirrorFace = FaceTypeFunctions.GetSharedFaceType(editedFaceType);
            }
            // A cut-through pattern mirrors to the opposite face even when that face is not
            // shared, and this overrides the shared-face result.
            if (mPattern.ProfilePatterns.ContainsKey(editedFaceType) &&
                mPattern.ProfilePatterns[editedFaceType].CutsThroughToOtherSide)
            {
                //Non-shared faces handle their own mirroring as well ("CutsThroughToOtherSide" parameter set in
                //the cope pattern). Need to handle these edits too however, or one face will become outdated from its
                //opposing edited face.
                if (editedFaceType == FaceType.WebFront) mirrorFace = FaceType.WebRear;
                if (editedFaceType == FaceType.WebRear) mirrorFace = FaceType.WebFront;
                if (editedFaceType == FaceType.TopFlange) mirrorFace = FaceType.BotFlange;
                if (editedFaceType == FaceType.BotFlange) mirrorFace = FaceType.TopFlange;

                // A cut-through pattern that lacks the opposite face in its parameters is a
                // pattern definition error, so it throws.
                if (!ProfileParameters.ContainsKey(mirrorFace))
                {
                    throw new Exception("CopeParameters: Pattern " + Pattern.ID + " cuts through from " + editedFaceType +
                                        " to " + mirrorFace + " but does not include " + mirrorFace + " in its parameters set.");
                }
            }

            if(mirrorFace != FaceType.Unknown)
                if(ProfileParameters.ContainsKey(editedFaceType) && ProfileParameters.ContainsKey(mirrorFace))
            {
                ProfileParameters editedParams = ProfileParameters[editedFaceType];
                ProfileParameters mirroredParams = ProfileParameters[mirrorFace];

                // Mirroring matches edges one to one, so the two faces must have the same number
                // of edges.
                if (editedParams.EdgeParameters.Count != mirroredParams.EdgeParameters.Count)
                {
                    //This error is thrown if the opposite cope set is not defined to the same span as this
                    throw new Exception("MirrorSharedFaceParameters: Opposite face has different parameter count!");
                }

                if (editedParams != null && mirroredParams != null)
                {
                    // Web faces mirror across the web thickness and flange faces across the flange
                    // thickness.
                    double thickness = (editedFaceType == FaceType.WebFront || editedFaceType == FaceType.WebRear ?
                        PieceView.OriginalPiece.Section.WebThickness : PieceView.OriginalPiece.Section.FlangeThickness);

                    for (int i = 0; i < mirroredParams.EdgeParameters.Count; ++i)
                    {
                        EdgeParameters edgeParams;

                        // Left and right sides read the edited edges in reverse order, because the
                        // mirrored face runs the other way. Other sides keep the same order.
                        if(Cope.LeftRightSides.Contains(editedCopeSide))
                        {
                            edgeParams = editedParams.EdgeParameters[mirroredParams.EdgeParameters.Count - 1 - i];
                        }
                        else
                        {
                            edgeParams = editedParams.EdgeParameters[i];
                        }

                        //Generate mirrored parameters and assign. (Remember to flip cope side if called from
                        //the mirrored face)
                        bool isSharedPlate = isSharedFace;
                        EdgeParameters mirror = edgeParams.GenerateMirroredSharedFaceCopy(editedCopeSide,
                            isSharedPlate, thickness);
                        // Each mirrored edge replaces the one at index i. The opposite face is
                        // rewritten completely and never merged.
                        mirroredParams.SetEdgeParameter(i, mirror);
                    }
                }
            }

            // FaceType.Unknown is returned when no mirroring applied.
            return mirrorFace;
        }
    };
}
