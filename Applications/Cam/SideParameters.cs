/*
 * Keeps the per-side state of a cope: an origin for each of four faces, the list of cope
 * parameters, and the stitched edges generated per face. Clone rebuilds all three against a new
 * parent cope. GetOrderedParametersForFace arranges each face's profile parameters by span, and
 * ReInsertNonePatternsBetweenMidCopes relies on that order to rebuild the none-cut filler copes on
 * top and bottom sides. GetBounds measures the generated part edges of the stored copes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.Shared.Geometry;

namespace TALLENEX.Applications.Cam
{
    class SideParameters
    {
        private Cope mParentCope;
        private CopeSide mCopeSide;
        /// <summary>
        /// Every constructed instance starts with a zero entry for each of the four faces, so reads
        /// by these keys do not throw.
        /// </summary>
        internal Dictionary<FaceType, double> mFaceOrigins = new Dictionary<FaceType, double>();
        private List<CopeParameters> mCopeParameters = new List<CopeParameters>();
        private Dictionary<FaceType, List<Edge2D>> mGeneratedStitchedEdges = new Dictionary<FaceType, List<Edge2D>>();

        private SideParameters()
        {

        }

        public SideParameters(Cope parentCope, CopeSide copeSide)
        {
            mParentCope = parentCope;
            mCopeSide = copeSide;
            FaceType[] faceTypes = new FaceType[] { FaceType.TopFlange, FaceType.WebFront, FaceType.BotFlange, FaceType.WebRear };
            foreach (FaceType faceType in faceTypes)
            {
                mFaceOrigins.Add(faceType, 0);
            }
        }

        internal int NumCopeParameters
        {
            get { return mCopeParameters.Count; }
        }

        internal List<CopeParameters> CopeParameters { get { return mCopeParameters; } }


        internal CopeSide CopeSide
        {
            get { return mCopeSide; }
        }

        internal Dictionary<FaceType, List<Edge2D>> GeneratedStitchedEdges
        {
            get { return mGeneratedStitchedEdges; }
        }

        /// <summary>
        /// Cope parameters are cloned against the new parent. Stitched edges are read from whatever
        /// side the current parent cope returns for copeSide and cloned edge by edge; a face whose
        /// list is null is not carried over.
        /// </summary>
        public SideParameters Clone(Cope newParentCope, CopeSide copeSide)
        {
            FaceType[] faceTypes = new FaceType[] { FaceType.TopFlange, FaceType.WebFront, FaceType.BotFlange, FaceType.WebRear };

            SideParameters newSideParams = new SideParameters(newParentCope, copeSide);

            foreach (FaceType faceType in faceTypes)
            {
                newSideParams.mFaceOrigins[faceType] = mFaceOrigins[faceType];
            }

            foreach (CopeParameters copeParams in mCopeParameters)
            {
                CopeParameters newCopeParams = copeParams.Clone(newParentCope);
                newSideParams.mCopeParameters.Add(newCopeParams);
            }

            foreach (FaceType faceType in faceTypes)
            {
                if (mParentCope.GetSideParameters(copeSide).GeneratedStitchedEdges.ContainsKey(faceType))
                {
                    List<Edge2D> generatedEdges = mParentCope.GetSideParameters(copeSide).GeneratedStitchedEdges[faceType];
                    if (generatedEdges != null)
                    {
                        List<Edge2D> newGeneratedEdges = new List<Edge2D>();
                        foreach (Edge2D edgeToClone in generatedEdges)
                        {
                            newGeneratedEdges.Add(edgeToClone.Clone());
                        }
                        newSideParams.SetGeneratedStitchedEdges(faceType, newGeneratedEdges);
                    }
                }
            }

            return newSideParams;
        }

        /// <summary>
        /// Replaces any list already stored for the face and keeps the given list by reference.
        /// </summary>
        internal void SetGeneratedStitchedEdges(FaceType faceType, List<Edge2D> edges)
        {
            mGeneratedStitchedEdges[faceType] = edges;
        }

        /// <summary>
        /// Builds the list in span order: a Full span is allowed only as the first entry, Top goes
        /// to the front, Bot to the end, and Mid is appended. For example, Bot then Top gives [Top,
        /// Bot]. A Full span after any entry throws, as does a Top or Bot once two entries exist.
        /// </summary>
        internal List<ProfileParameters> GetOrderedParametersForFace(FaceType faceType)
        {
            List<ProfileParameters> orderedParams = new List<ProfileParameters>();

            foreach (CopeParameters copeParams in mCopeParameters)
            {
                if (copeParams.ProfileParameters.ContainsKey(faceType))
                {
                    ProfileParameters profileParams = copeParams.ProfileParameters[faceType];

                    switch (profileParams.Pattern.Span)
                    {
                        case CopeSpan.Full:
                            {
                                if (orderedParams.Count == 0)
                                {
                                    orderedParams.Add(profileParams);
                                }
                                else
                                    throw new Exception("SideParameters - Adding full span when count > 0");
                            }
                            break;
                        case CopeSpan.Top:
                            {
                                if (orderedParams.Count < 2)
                                {
                                    orderedParams.Insert(0, profileParams);
                                }
                                else
                                    throw new Exception("SideParameters - Adding top span when count >= 2");
                            }
                            break;
                        case CopeSpan.Bot:
                            {
                                if (orderedParams.Count < 2)
                                {
                                    orderedParams.Add(profileParams);
                                }
                                else
                                    throw new Exception("SideParameters - Adding bot span when count >= 2");
                            }
                            break;
                        case CopeSpan.Mid:
                            {
                                orderedParams.Add(profileParams);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }

            // On top and bottom sides the span order is replaced by an ordering on MidOrigin.X. At
            // equal X, none-cut patterns sort first, because true sorts before false when
            // descending.
            if (orderedParams.Count > 0 && Cope.TopBotSides.Contains(orderedParams[0].CopeSide))
            {
                orderedParams = orderedParams
                    .OrderBy(x => x.CopeParameters.MidOrigin.X)
                    .ThenByDescending(x => x.CopeParameters.Pattern.IsNoneCutPattern())
                    .ToList();
            }

            return orderedParams;
        }

        /// <summary>
        /// Only top and bottom sides are rebuilt. All none-cut fillers are dropped, then one Mid
        /// filler is placed before each face's first profile, one at the far end of every profile,
        /// and one after the last profile. A face with no profiles gets a single filler at (0,0).
        /// </summary>
        internal void ReInsertNonePatternsBetweenMidCopes()
        {
            if (Cope.TopBotSides.Contains(mCopeSide))
            {
                // True when the selection lies anywhere on this side. Combined with the check
                // after removal, this detects that the selected cope was one of the removed
                // fillers.
                bool selectionWasNoneSpan = mCopeParameters.Contains(mParentCope.SelectedParameters);

                mCopeParameters.RemoveAll(x => x.Pattern.IsNoneCutPattern());

                bool copeRemoved = selectionWasNoneSpan && !mCopeParameters.Contains(mParentCope.SelectedParameters);

                Dictionary<FaceType, List<ProfileParameters>> parametersByFaceType = new Dictionary<FaceType, List<ProfileParameters>>();

                // Ordered lists for all faces are computed before any filler is added, so new
                // fillers never feed back into the ordering.
                foreach (FaceType faceType in Cope.AllFaces)
                {
                    parametersByFaceType[faceType] = GetOrderedParametersForFace(faceType);
                }

                foreach (FaceType faceType in Cope.AllFaces)
                {
                    List<ProfileParameters> parameters = parametersByFaceType[faceType];

                    Vector2 lastOrigin = new Vector2(0, 0);

                    CopePattern emptyProfilePattern = CopeLibrary.Impl.GetNoneCutPatternFor(faceType, CopeSpan.Mid);

                    foreach (ProfileParameters profileParams in parameters)
                    {
                        mCopeParameters.Add(new CopeParameters(mParentCope, emptyProfilePattern, mCopeSide, lastOrigin, null, -1));

                        // Example: profiles with MidOrigin.X of 100 and 300 and edge deltas of 50
                        // each place fillers at X 0, 150 and 350. Y is taken from each profile's
                        // MidOrigin.
                        lastOrigin = profileParams.CopeParameters.MidOrigin;
                        lastOrigin.X += profileParams.DeltaSumAllEdges.X;

                    }
                    mCopeParameters.Add(new CopeParameters(mParentCope, emptyProfilePattern, mCopeSide, lastOrigin, null, -1));
                }

                if (copeRemoved)
                {
                    // When the selected filler was removed, the selection moves to the first cope
                    // parameters on this side, keeping the selected side, face and span.
                    mParentCope.SetSelection(mParentCope.SelectedSide, mParentCope.SelectedFace, mParentCope.SelectedSpan, mCopeParameters.First().UID);
                }
            }
        }

        /// <summary>
        /// Returns false and leaves bounds at MaxValue/MinValue when nothing is measured. Measuring
        /// only takes place once some stitched edges have been stored, but the extents come from
        /// each profile's GeneratedPartEdges. By default, none-cut fillers are skipped.
        /// </summary>
        internal bool GetBounds(FaceType face, out Vector2[] bounds, bool ignoreNonePatternCopes = true)
        {
            bool result = false;

            bounds = new Vector2[]{
                            new Vector2(double.MaxValue, double.MaxValue),
                            new Vector2(double.MinValue, double.MinValue)};

            if (mGeneratedStitchedEdges != null && mGeneratedStitchedEdges.Count > 0)
            {
                foreach (CopeParameters copeParams in mCopeParameters)
                {
                    ProfileParameters profileParams = copeParams.ProfileParameters.ContainsKey(face) ? copeParams.ProfileParameters[face] : null;
                    if (profileParams != null && profileParams.GeneratedPartEdges != null)
                    {
                        if (!(ignoreNonePatternCopes && copeParams.Pattern.IsNoneCutPattern()))
                        {
                            foreach (Edge2D edge in profileParams.GeneratedPartEdges)
                            {
                                Vector2[] edgeBounds = edge.GetBounds();
                                if (!result)
                                {
                                    // The first edge's bounds array becomes the result itself;
                                    // later edges widen it in place, with index 0 as the minimum
                                    // corner and index 1 as the maximum.
                                    bounds = edgeBounds;
                                    result = true;
                                }
                                else
                                {
                                    bounds[0].X = Math.Min(bounds[0].X, edgeBounds[0].X);
                                    bounds[0].Y = Math.Min(bounds[0].Y, edgeBounds[0].Y);
                                    bounds[1].X = Math.Max(bounds[1].X, edgeBounds[1].X);
                                    bounds[1].Y = Math.Max(bounds[1].Y, edgeBounds[1].Y);
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }
    }
}
