/*
 * Describes a profile cut as a face, a span and an ordered list of edge patterns, and tests that
 * description against a sequence of 2D edges. Match steps through patterns and edges together:
 * forward from the first edge for Full, Top and Mid spans, and backward from the last edge for
 * Bot. An optional pattern that finds no matching edge gets parameters built from its range, and a
 * placeholder edge is generated, chained from the walk's current position. When the walk succeeds,
 * the per-edge parameters are collected into a ProfileParameters in forward order, and the
 * placeholders are reported by their index in the merged edge list.
 */
using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.Shared.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALLENEX.Applications.Cam
{
    public class ProfilePattern
    {
        private FaceType mFaceType;
        private CopeSpan mSpan;
        private List<EdgePattern> mEdgePatterns;
        private bool mCutsThroughToOtherSide;

        /// <summary>
        /// The caller's list is stored by reference, so later changes to it also change this
        /// pattern.
        /// </summary>
        public ProfilePattern(FaceType faceType, CopeSpan span, bool cutsThroughToOtherSide, List<EdgePattern> edgePatterns)
        {
            mFaceType = faceType;
            mSpan = span;
            mEdgePatterns = edgePatterns;

            mCutsThroughToOtherSide = cutsThroughToOtherSide;
        }

        /// <summary>
        /// Wraps the single edge pattern in a new one-element list; the boolean goes into the same
        /// cut-through flag that the other constructor sets.
        /// </summary>
        public ProfilePattern(FaceType faceType, CopeSpan span, bool mirrorsOppositeFace, EdgePattern edgePattern)
        {
            mFaceType = faceType;
            mSpan = span;
            mEdgePatterns = new List<EdgePattern>();
            mEdgePatterns.Add(edgePattern);

            mCutsThroughToOtherSide = mirrorsOppositeFace;
        }

        public FaceType FaceType
        {
            get { return mFaceType; }
        }

        public CopeSpan Span
        {
            get { return mSpan; }
        }

        public List<EdgePattern> EdgePatterns
        {
            get { return mEdgePatterns; }
        }

        public bool CutsThroughToOtherSide
        {
            get { return mCutsThroughToOtherSide; }
        }

        /// <summary>
        /// Returns null when edges is empty, when there are fewer edges than required patterns,
        /// when a required pattern fails, when a Full span leaves edges unaccounted for, or when
        /// the span is not one of the four handled here. Both out collections are always created
        /// first, so callers get empty ones on failure.
        /// </summary>
        public ProfileParameters Match(ProfileSide profileSide, List<Edge2D> edges, CopeParameters buildCopeParams, out Dictionary<int, Edge2D> missingOptionalEdges, out List<Edge2D> matchedEdges)
        {
            ProfileParameters profileParameters = null;
            missingOptionalEdges = new Dictionary<int, Edge2D>();
            matchedEdges = new List<Edge2D>();

            if (edges.Count > 0)
            {
                bool success = false;
                List<EdgeParameters> result = new List<EdgeParameters>();
                bool startOfProfilePatternsCheck = false;

                // Required patterns each need one edge of their own, so this count is the minimum
                // number of edges that can match.
                int numNonOptionalEdges = mEdgePatterns.Count(p => !p.Optional);

                int startEdgeIndex = 0;
                int startPatternIndex = 0;
                int endPatternIndex = mEdgePatterns.Count;
                int direction = 1;
                // For Bot the walk runs from the last edge and last pattern toward index zero. For
                // example, with three edges and two patterns, edges 2 and 1 are tested and edge 0
                // is left unmatched.
                if (mSpan == CopeSpan.Full || mSpan == CopeSpan.Top || mSpan == CopeSpan.Mid)
                {
                    startOfProfilePatternsCheck = edges.Count >= numNonOptionalEdges;
                }
                else if (mSpan == CopeSpan.Bot)
                {
                    startOfProfilePatternsCheck = edges.Count >= numNonOptionalEdges;
                    startEdgeIndex = edges.Count - 1;
                    startPatternIndex = mEdgePatterns.Count - 1;
                    direction = -1;
                    endPatternIndex = -1;
                }

                // Profile size of the matched face, needed only to generate placeholder edges for
                // optional patterns.
                Vector2 profileSize = buildCopeParams.PieceView.GetProfileView(mFaceType).ProfileSize;

                // The walk starts from the start edge; going forward this is the first edge's start
                // vertex, going backward the last edge's end vertex.
                Vector2 startPosition = direction > 0 ? edges[startEdgeIndex].StartVertex.Position : edges[startEdgeIndex].EndVertex.Position;

                int currentEdgeIndex = startEdgeIndex;
                int currentPatternIndex = startPatternIndex;

                if (startOfProfilePatternsCheck)
                {
                    success = true;

                    // Edge and pattern indices move together; when an optional pattern is filled
                    // in, the edge index is stepped back below, so the same edge is tried again
                    // against the next pattern.
                    for (; currentPatternIndex != endPatternIndex; currentEdgeIndex += direction, currentPatternIndex += direction)
                    {
                        Edge2D edge = null;
                        EdgeParameters edgeParams = null;

                        EdgePattern currentEdgePattern = mEdgePatterns[currentPatternIndex];

                        // Once the walk runs past either end of the edge list, edgeParams stays
                        // null, so any remaining patterns succeed only if they are optional.
                        if (currentEdgeIndex < edges.Count && currentEdgeIndex > -1)
                        {
                            edge = edges[currentEdgeIndex];
                            edgeParams = currentEdgePattern.Match(profileSide, edge);
                        }

                        if (edgeParams != null)
                        {
                            matchedEdges.Add(edge);
                            result.Add(edgeParams);
                        }
                        else
                        {
                            if (currentEdgePattern.Optional)
                            {
                                // Construct params for optional edge, based on edge pattern range

                                EdgeParameters optionalEdgeParams;
                                // Arc placeholders take direction and angles from the start of the
                                // pattern's range; every other kind becomes a line with a zero
                                // vector.
                                if (currentEdgePattern.EdgeType == typeof(ArcEdge2D))
                                {
                                    ArcEdgeLimit arcEdgeLimit = currentEdgePattern.RangeStart as ArcEdgeLimit;
                                    optionalEdgeParams = new ArcEdgeParameters(currentEdgePattern, arcEdgeLimit.Direction, arcEdgeLimit.StartAngle, arcEdgeLimit.EndAngle, 0.0d);
                                }
                                else
                                {
                                    optionalEdgeParams = new LineEdgeParameters(currentEdgePattern, Vector2.Zero);
                                }

                                // Right-side profiles are mirrored in X, matching how matched
                                // parameters on that side are expected to look.
                                if (profileSide == ProfileSide.Right)
                                {
                                    optionalEdgeParams = optionalEdgeParams.GenerateXFlippedCopy();
                                }

                                result.Add(optionalEdgeParams);

                                if (direction > 0)
                                {
                                    // For optional edges, generate positions using the relative position of the previous edge.
                                    Edge2D relativeEdge2D = optionalEdgeParams.GenerateEdge(startPosition, profileSize, true);
                                    startPosition = relativeEdge2D.EndVertex.Position;

                                    // The stored edge is the one computed just above, generated
                                    // before the start position was advanced.
                                    missingOptionalEdges.Add(currentEdgeIndex + missingOptionalEdges.Count, relativeEdge2D);
                                }
                                else
                                {
                                    // The list is build in reverse, all current edges need to be bumped up by one.

                                    // Increase all edges locations in the list by one before adding the missing edge.
                                    Dictionary<int, Edge2D> incList = new Dictionary<int, Edge2D>();
                                    foreach (KeyValuePair<int, Edge2D> kvp in missingOptionalEdges)
                                    {
                                        incList.Add(kvp.Key + 1, kvp.Value);
                                    }
                                    missingOptionalEdges = incList;

                                    // For optional edges, generate positions using the relative position of the previous edge.
                                    Edge2D relativeEdge2D = optionalEdgeParams.GenerateEdge(startPosition, profileSize, true);
                                    startPosition = relativeEdge2D.EndVertex.Position;

                                    // Example: edges [A,B] and patterns [p0,opt,p2] on a Bot span.
                                    // p2 matches B at index 1, opt misses A at index 0 and is
                                    // stored at key 1, and p0 then matches A, giving A, opt, B.
                                    missingOptionalEdges.Add(currentEdgeIndex + 1, relativeEdge2D);
                                }

                                // Undoes the upcoming loop step for the edge index, so the edge
                                // that this optional pattern skipped is not consumed.
                                currentEdgeIndex -= direction;
                            }
                            else
                            {
                                success = false;
                                break;
                            }
                        }

                        // Whenever an edge was read at this step, the next position becomes its
                        // far end: the end vertex going forward, the start vertex going backward.
                        if (edge != null)
                        {
                            startPosition = direction > 0 ? edge.EndVertex.Position : edge.StartVertex.Position;
                        }
                    }
                }

                // A Full span must account for every edge. For example, four edges plus one
                // placeholder need exactly five parameters; partial spans may leave edges
                // unmatched.
                if (success && mSpan == CopeSpan.Full)
                {
                    if (result != null)
                        success = result.Count == edges.Count + missingOptionalEdges.Count;
                }

                if (success && result != null && result.Count > 0)
                {
                    // Parameters from a backward walk were collected last-edge-first; reversing
                    // them restores edge order before they are added.
                    if (direction == -1)
                    {
                        result.Reverse();
                    }

                    profileParameters = new ProfileParameters(mFaceType, buildCopeParams);
                    foreach (EdgeParameters edgeParams in result)
                    {
                        profileParameters.AddEdgeParameter(edgeParams);
                    }
                }
            }
            return profileParameters;
        }
    }
}
