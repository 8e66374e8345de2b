/*
 * Holds the edge settings for one face of a cope: the face's ProfilePattern taken from the cope
 * parameters, an ordered list of EdgeParameters, and the Edge2D list produced from them.
 * GenerateEdges walks the edge parameters in list order, starts each edge where the previous
 * generated edge ended (the first at the given origin), snaps vertices close to the face bounds
 * and stores the result. GetBounds and cloning then work from that stored edge list.
 * SetDefaultEdges and ClearDefaultEdges edit only the first edge, and only when it is a
 * LineEdgeParameters, and record the edit in a flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.Shared.Geometry;

namespace TALLENEX.Applications.Cam
{
    /// <summary>
    /// Instances can only be made through the public constructor, which needs the face to be listed
    /// in the cope pattern's ProfilePatterns.
    /// </summary>
    public class ProfileParameters
    {
        // Members
        FaceType mFaceType;
        CopeParameters mCopeParameters = null;
        ProfilePattern mPattern = null;
        List<EdgeParameters> mEdgeParameters = new List<EdgeParameters>();
        bool mBevelsInternalFaces;
        /// <summary>
        /// Filled by GenerateEdges or replaced wholesale by SetGeneratedPartEdges, which can store
        /// null; Clone and GetBounds therefore test it for null.
        /// </summary>
        List<Edge2D> mGeneratedPartEdges = new List<Edge2D>();

        //Default ctor is private because the user should manipulate patterns by requesting them from the CopeLibrary
        private ProfileParameters() { }

        /// <summary>
        /// Contructs with an exisiting ProfilePattern
        /// </summary>
        public ProfileParameters(FaceType faceType, CopeParameters copeParameters)
        {
            mFaceType = faceType;
            mCopeParameters = copeParameters;
            // Clone overwrites this default with the source's value.
            mBevelsInternalFaces = true;

            // A face missing from the pattern throws, so an instance only exists for faces the
            // pattern lists.
            if (mCopeParameters.Pattern.ProfilePatterns.ContainsKey(faceType))
            {
                mPattern = mCopeParameters.Pattern.ProfilePatterns[faceType];
            }
            else
            {
                throw new Exception("ProfileParameters::Ctor - The pattern in the passed cope parameters does not include this face!");
            }
        }

        public FaceType FaceType { get { return mFaceType; } }
        public ProfilePattern Pattern { get { return mPattern; } }
        public CopeSide CopeSide { get { return mCopeParameters.CopeSide; } }
        public Cope Cope { get { return mCopeParameters.Cope; } }

        public CopeParameters CopeParameters { get { return mCopeParameters; } }
        public List<EdgeParameters> EdgeParameters { get { return mEdgeParameters; } }
        /// <summary>
        /// Records that SetDefaultEdges has run; ClearDefaultEdges does nothing while it is false.
        /// </summary>
        bool mDefaultEdgesApplied = false;

        public bool DefaultEdgesApplied
        {
            get { return mDefaultEdgesApplied; }
            set { mDefaultEdgesApplied = value; }
        }

        /// <summary>
        /// The sum is the displacement from the first edge's start to the last edge's end, and zero
        /// with no edges; deltas (10,0) and (0,5) give (10,5).
        /// </summary>
        public Vector2 DeltaSumAllEdges
        {
            get
            {
                Vector2 result = Vector2.Zero;
                foreach(EdgeParameters param in mEdgeParameters)
                {
                    result += param.GetStartToEndDelta();
                }
                return result;
            }
        }

        /// <summary>
        /// Each edge's bounds are offset by the running sum of the earlier edges' deltas. The left
        /// side keeps the smallest lower X and the right side the largest upper X, both starting
        /// from 0. Left example: the first edge has lower X -3 and delta (-4,0), and the second has
        /// lower X -2, so -6 is kept.
        /// </summary>
        public double EdgesOriginOffsetX
        {
            get
            {
                double result = 0;

                Vector2 deltaSoFar = Vector2.Zero;
                Vector2[] edgeBounds;
                foreach (EdgeParameters param in mEdgeParameters)
                {
                    param.GetBounds(out edgeBounds);
                    if (mCopeParameters.CopeSide == CopeSide.Left)
                        result = Math.Min(result, deltaSoFar.X + edgeBounds[0].X);
                    else
                        result = Math.Max(result, deltaSoFar.X + edgeBounds[1].X);

                    deltaSoFar += param.GetStartToEndDelta();
                }
                // Negating turns the extreme into an offset: 6 in the left example above, and zero
                // or negative on the right side.
                result = -result;

                return result;
            }
        }

        public bool BevelsInternalFaces
        {
            get { return mBevelsInternalFaces; }
            set { mBevelsInternalFaces = value; }
        }

        internal List<Edge2D> GeneratedPartEdges
        {
            get { return mGeneratedPartEdges; }
        }

        /// <summary>
        /// Cut a default flat edge on the side of the passed profile side
        /// </summary>
        public void SetDefaultEdges(ProfileSide profileSide)
        {
            double faceWidth = mCopeParameters.PieceView.OriginalPiece.Section.Width;
            double faceDepth = mCopeParameters.PieceView.OriginalPiece.Section.Depth;
            double pieceLength = mCopeParameters.PieceView.PieceLength;

            // Section sizes are read before this check, so a missing PieceView or section fails
            // even when the list is empty.
            if (mEdgeParameters.Count > 0)
            {
                EdgeParameters edgeParam = mEdgeParameters[0];
                LineEdgeParameters lineEdgeParams = edgeParam as LineEdgeParameters;

                //set the top edge
                if (lineEdgeParams != null)
                {
                    // Left and Right sides get a vertical vector, using the section depth for web
                    // faces and the width otherwise; a WebFront face of depth 300 gives (0,300).
                    // Top and Bot get a horizontal vector of the piece length.
                    if ((profileSide == ProfileSide.Left) || (profileSide == ProfileSide.Right))
                    {
                        double size = (mFaceType == FaceType.WebFront) || (mFaceType == FaceType.WebRear) ? faceDepth : faceWidth;
                        lineEdgeParams.Vector = new Vector2(0.0, size);
                    }
                    else if ((profileSide == ProfileSide.Top) || (profileSide == ProfileSide.Bot))
                    {
                        lineEdgeParams.Vector = new Vector2(pieceLength, 0.0);
                    }
                }
            }

            // The flag is set even when no vector changed, because the list was empty or its first
            // entry is not a line edge.
            mDefaultEdgesApplied = true;
        }

        /// <summary>
        /// Restores any edits made by SetDefaultEdge
        /// </summary>
        public void ClearDefaultEdges()
        {
            // The first line edge's vector becomes (0,0), not the value it held before
            // SetDefaultEdges.
            if (mDefaultEdgesApplied)
            {
                if (mEdgeParameters.Count > 0)
                {
                    EdgeParameters edgeParam = mEdgeParameters[0];
                    LineEdgeParameters lineEdgeParams = edgeParam as LineEdgeParameters;

                    //set the top edge
                    if (lineEdgeParams != null)
                    {
                        lineEdgeParams.Vector = new Vector2(0.0, 0.0);
                    }
                }

                mDefaultEdgesApplied = false;
            }
        }

        public ProfileParameters Clone(CopeParameters copeParameters)
        {
            // The constructor looks up this face in the new cope parameters' pattern, so cloning
            // onto parameters without this face throws.
            ProfileParameters clone = new ProfileParameters(mFaceType, copeParameters);

            foreach (EdgeParameters param in this.EdgeParameters)
            {
                clone.AddEdgeParameter(param.Clone());
            }
            clone.DefaultEdgesApplied = mDefaultEdgesApplied;
            clone.BevelsInternalFaces = mBevelsInternalFaces;

            //clone generated edges
            List<Edge2D> newEdges = null;
            // A null generated list stays null in the clone.
            if (mGeneratedPartEdges != null)
            {
                newEdges = new List<Edge2D>();
                foreach (Edge2D pGenEdge in mGeneratedPartEdges)
                {
                    newEdges.Add(pGenEdge.Clone());
                }
            }
            // isCloning skips the count check, since GenerateEdges leaves out edges that fail to
            // generate and the counts can then differ.
            clone.SetGeneratedPartEdges(newEdges, isCloning: true);

            return clone;
        }

        /// <summary>
        /// Entries are compared pairwise by index and the loop stops at the first mismatch; with
        /// both flags false, only the counts are compared.
        /// </summary>
        internal bool AreEdgeParametersSame(ProfileParameters otherParams, bool checkEdgeVectors, bool checkBevels)
        {
            bool same = (EdgeParameters.Count == otherParams.EdgeParameters.Count);
            if (same)
            {
                for (int i = 0; i < EdgeParameters.Count; i++)
                {
                    if (checkEdgeVectors)
                    {
                        if (!EdgeParameters[i].AreVectorsSame(otherParams.EdgeParameters[i]))
                        {
                            same = false;
                            break;
                        }
                    }
                    if (checkBevels)
                    {
                        if (!EdgeParameters[i].AreBevelsSame(otherParams.EdgeParameters[i]))
                        {
                            same = false;
                            break;
                        }
                    }
                }
            }
            return same;
        }

        public void AddEdgeParameter(EdgeParameters param)
        {
            mEdgeParameters.Add(param);
        }

        /// <summary>
        /// An index at or beyond Count leaves the list unchanged.
        /// </summary>
        public bool SetEdgeParameter(int index, EdgeParameters param)
        {
            bool success = false;
            if(index < mEdgeParameters.Count)
            {
                mEdgeParameters[index] = param;
            }
            return success;
        }

        /// <summary>
        /// Earlier results are cleared first, so an empty parameter list returns true with no
        /// generated edges.
        /// </summary>
        public bool GenerateEdges(Vector2 faceSize, Vector2 origin, bool disablePieceBoundsCheck)
        {
            bool success = true;
            mGeneratedPartEdges.Clear();

            if (this.EdgeParameters.Count == 0)
                return true;

            Vector2 deltaSoFar = new Vector2(origin.X, origin.Y);

            for (int i = 0; i < this.EdgeParameters.Count; i++)
            {
                EdgeParameters param = this.EdgeParameters[i];
                // Each edge starts at the end of the last edge that was generated; origin (0,0)
                // and a first edge ending at (50,0) start the second at (50,0).
                Edge2D edge = param.GenerateEdge(deltaSoFar, faceSize, disablePieceBoundsCheck);
                if (edge != null)
                {
                    // Snapping happens before the end position is carried forward, so the next
                    // edge starts from the snapped point.
                    edge.StartVertex.Position = ClampVertexToEdgeBoundsIfWithinTolerence(edge.StartVertex.Position, faceSize);
                    edge.EndVertex.Position = ClampVertexToEdgeBoundsIfWithinTolerence(edge.EndVertex.Position, faceSize);

                    mGeneratedPartEdges.Add(edge);
                    deltaSoFar = edge.EndVertex.Position;
                }
                else
                {
                    // A failed edge marks the whole call as failed, but the loop goes on, and the
                    // next edge starts from the last successful end.
                    success = false;
                }
            }
            return success;
        }

        // Some operations induce rounding errors on the ends of the edges, and so generate very small 
        //  edges. Calling this function sets them back to the extrema of the profile edge.
        public Vector2 ClampVertexToEdgeBoundsIfWithinTolerence(Vector2 pos, Vector2 faceSize)
        {
            // Each coordinate is snapped on its own to 0 or to the face size when within 1e-6;
            // with a face 100 wide, x=99.9999995 becomes 100 and x=0.0000004 becomes 0.
            double tolerence = 0.000001;

            double x = pos.X;
            double y = pos.Y;
            if (x < tolerence && x > -tolerence)
            {
                x = 0;
            }
            if (x > faceSize.X - tolerence && x < faceSize.X + tolerence)
            {
                x = faceSize.X;
            }
            if (y < tolerence && y > -tolerence)
            {
                y = 0;
            }
            if (y > faceSize.Y - tolerence && y < faceSize.Y + tolerence)
            {
                y = faceSize.Y;
            }
            
            return new Vector2(x, y);
        }

        internal void SetGeneratedPartEdges(List<Edge2D> edges, bool isCloning = false)
        {
            // The edge count must equal the edge parameter count, except for a null list,
            // unknown-cut patterns or cloning.
            if (edges != null && !mCopeParameters.Pattern.IsUnknownCutPattern() && !isCloning)
            {
                if (edges.Count != mEdgeParameters.Count)
                {
                    throw new Exception("ProfileParameters::SetGeneratedPartEdges - num edges != num edge parameters");
                }
            }

            // The caller's list object is stored, not a copy.
            mGeneratedPartEdges = edges;
        }

        internal bool GetBounds(out Vector2[] bounds, bool ignoreArcEdges = false)
        {
            bool found = false;
            // The bounds start inverted, so the first counted edge sets both corners; they stay
            // inverted if no edge is counted and the fallback does not apply.
            bounds = new Vector2[] { new Vector2(double.MaxValue, double.MaxValue), new Vector2(double.MinValue, double.MinValue) };

            if (mGeneratedPartEdges != null)
            {
                // found is true only if at least one edge survives the arc filter.
                found = mGeneratedPartEdges.Any(e => !(ignoreArcEdges && e is ArcEdge2D));
                foreach (Edge2D edge in mGeneratedPartEdges)
                {
                    if (ignoreArcEdges && edge is ArcEdge2D)
                        continue;

                    Vector2[] edgeBounds = edge.GetBounds();

                    bounds[0].X = Math.Min(bounds[0].X, edgeBounds[0].X);
                    bounds[0].Y = Math.Min(bounds[0].Y, edgeBounds[0].Y);
                    bounds[1].X = Math.Max(bounds[1].X, edgeBounds[1].X);
                    bounds[1].Y = Math.Max(bounds[1].Y, edgeBounds[1].Y);
                }
            }

            // For unknown-cut patterns with no usable edges, the whole profile view from (0,0) to
            // ProfileSize is used, provided the view exists and has geometry.
            if (!found && mCopeParameters.Pattern.IsUnknownCutPattern() && (mCopeParameters.PieceView.GetProfileView(mFaceType) != null))
            {
                if (mCopeParameters.PieceView.GetProfileView(mFaceType).HasGeometry())
                {
                    found = true;
                    Vector2 profileSize = mCopeParameters.PieceView.GetProfileView(mFaceType).ProfileSize;
                    bounds[0] = Vector2.Zero;
                    bounds[1] = new Vector2(profileSize.X, profileSize.Y); ;
                }
            }

            return found;
        }
    }
}
