/*
 * Clips the straight edges of one cope face against the horizontal band of an internal plate and
 * records what it finds: crossings of the band's top and bottom lines, a running bounding box,
 * and, when asked, bevels for edges of the other profile face. GatherIntersections drives the
 * work. It clips each edge with GetEdgeIntersectionsToInternalPlate, then, if Bevels is requested,
 * GatherBevelsForInternalPlateIntersection fetches matching edges through
 * GetInternalFaceEdgesThatIntersectThisFace and merges bevels through SetBevel. The count, the box
 * and the bevel list are never reset, so repeated GatherIntersections calls add to the earlier
 * results. The cope side stored at the start of a call steers both the edge lookup and the bevel
 * signs.
 */
using System;
using System.Collections.Generic;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Utility;
using TALLENEX.Applications.Cam.Geometry;

namespace TALLENEX.Applications.Cam {
    /// <summary>
    /// Used for calculating a cope notch (or inverse mitered corner) when a cope profile face intersects an 
    /// internal cut ( ie, cope service hole, cope sig plate holes, cope bevel ) on a different profile view
    /// </summary>
    public class InternalPlateIntersection {
        /// <summary>
        /// Bit values selecting which results GatherIntersections produces; they are powers of two
        /// so they can be OR-ed together, and the code tests them with HasFlag.
        /// </summary>
        public enum TypeMask {
            Origins = 1,
            Bevels  = 2
        }

        /// <summary>
        /// The minimum starts at MaxValue and the maximum at MinValue, so the first clipped edge
        /// passed to Math.Min and Math.Max replaces both outright. Until then the box is inverted
        /// and means "nothing found".
        /// </summary>
        public InternalPlateIntersection ( InternalPlateDef internalPlateDef ) {
            mInternalPlateDef   = internalPlateDef;
            mBevels             = new List<BevelToApply> ();
            mNumFaceIntersectionsFound  = 0;
            mIntersectMin       = new Vector2 ( double.MaxValue, double.MaxValue );
            mIntersectMax       = new Vector2 ( double.MinValue, double.MinValue );
            mCopeSide           = CopeSide.Unknown;
        }

        public InternalPlateDef InternalPlateDef { get { return mInternalPlateDef; } }
        /// <summary>
        /// Band height is Second minus First; for example, Positions (2.0, 5.5) gives 3.5. The
        /// clipping code treats First as the top line and requires it to have the smaller Y, so a
        /// valid plate gives a positive depth.
        /// </summary>
        public double           PlateDepth       { get { Pair<double,double> yPositions = mInternalPlateDef.Positions; 
                                                         return yPositions. Second - mInternalPlateDef.Positions. First; } }

        public PieceView        PieceView        { get { return mInternalPlateDef. PieceView; } }
        public FaceType         FaceType         { get { return mInternalPlateDef. ProfileView. FaceType; } }

        /// <summary>
        /// GatherIntersections overwrites this at the start of each call; the bevel code and the
        /// cope edge lookup both read it.
        /// </summary>
        public CopeSide         CopeSide         { get { return mCopeSide; }                                  set { mCopeSide = value; } }
        /// <summary>
        /// Grows by one for each band line that a clipped edge of nonzero height crosses, so an
        /// edge spanning the whole band adds two.
        /// </summary>
        public int              NumFaceIntersectionsFound   
                                                 { get { return mNumFaceIntersectionsFound; }                 set { mNumFaceIntersectionsFound = value; } }

        /// <summary>
        /// Union of the bounding boxes of every clipped segment of nonzero height seen so far.
        /// </summary>
        public Vector2          IntersectMin     { get { return mIntersectMin; }                              set { mIntersectMin = value; } }
        public Vector2          IntersectMax     { get { return mIntersectMax; }                              set { mIntersectMax = value; } }
        public List<BevelToApply> Bevels         { get { return mBevels;       }                              set { mBevels = value; } }

        /// <summary>
        /// Performs a deep clone of the internal plate intersection
        /// </summary>
        public InternalPlateIntersection Clone () {
            // The bevels are cloned one by one below, so changing a bevel on the copy leaves the
            // original's list untouched.
            InternalPlateIntersection iClone = new InternalPlateIntersection ( mInternalPlateDef ); // note :: shallow copy only of mInternalPlateDef
            iClone. CopeSide                 = mCopeSide;
            iClone. NumFaceIntersectionsFound= NumFaceIntersectionsFound;
            iClone. IntersectMin             = IntersectMin;
            iClone. IntersectMax             = IntersectMax;

            List<BevelToApply> newBevels     = new List<BevelToApply> ();
            foreach ( BevelToApply bevel in mBevels ) {
                newBevels. Add ( bevel. Clone () );
            }
            iClone. Bevels                   = newBevels;
            return iClone;
        }

        /// <summary>
        /// Performs a very exhaustive intersection test on every edge of a given face for a given internal plate.
        /// </summary>
        public void GatherIntersections ( CopeSide copeSide, List<Edge2D> faceEdges, InternalPlateIntersection.TypeMask intersectionTypes ) {
            // Stored before clipping because GetInternalFaceEdgesThatIntersectThisFace and the
            // bevel sign choices read mCopeSide.
            mCopeSide = copeSide;
            double topEdge;
            double botEdge;
            Pair<double,double> yPositions = mInternalPlateDef.Positions;

            // The band runs from First (smaller Y, top) to Second (larger Y, bottom).
            topEdge = yPositions. First;
            botEdge = mInternalPlateDef.Positions. Second;

            List<EdgeToInternalPlateIntersectData>  dataBlocks   = new List<EdgeToInternalPlateIntersectData>  ();
            List<Edge2D>                            usedEdges    = new List<Edge2D>                            ();
            // First pass keeps only edges that overlap the band; dataBlocks and usedEdges are
            // filled together, so index i in each refers to the same edge.
            for ( int i = 0; i < faceEdges.Count; i++ ) {
                Edge2D edge = faceEdges[i];
                EdgeToInternalPlateIntersectData data = new EdgeToInternalPlateIntersectData ();
                Boolean intersected = GetEdgeIntersectionsToInternalPlate ( edge, topEdge, botEdge, out data );
                if ( intersected ) {
                    dataBlocks. Add ( data );
                    usedEdges.  Add ( edge );
                }
            }

            for ( int i = 0; i < dataBlocks.Count; i++ ) {
                EdgeToInternalPlateIntersectData    clippedData    = dataBlocks[i];
                Edge2D                              clippedEdge    = usedEdges [i];

                // The clipped top always has a Y no larger than the bottom, so this is never
                // negative. Zero means a flat result, such as an edge lying on a band line, and
                // that edge adds no count, box or bevel.
                double edgeLength = clippedData.mClippedEdgeBot.Y - clippedData.mClippedEdgeTop.Y;
                if ( edgeLength == 0.0 ) {
                    continue;
                }

                // Only a real crossing of each line counts. An edge lying wholly inside the band
                // sets neither flag and adds nothing.
                if ( clippedData.mIntersectsTop ) {
                    ++mNumFaceIntersectionsFound;
                }
                if ( clippedData.mIntersectsBot ) {
                    ++mNumFaceIntersectionsFound;
                }

                // Example: clipped top (4, 2) and bottom (1, 5) give an edge box min (1, 2) and
                // max (4, 5).
                Vector2 edgeIntersectMin = new Vector2 ( Math.Min ( clippedData.mClippedEdgeTop.X, clippedData.mClippedEdgeBot.X ),
                                                         Math.Min ( clippedData.mClippedEdgeTop.Y, clippedData.mClippedEdgeBot.Y ) );
                Vector2 edgeIntersectMax = new Vector2 ( Math.Max ( clippedData.mClippedEdgeTop.X, clippedData.mClippedEdgeBot.X ),
                                                         Math.Max ( clippedData.mClippedEdgeTop.Y, clippedData.mClippedEdgeBot.Y ) );

                mIntersectMin        = new Vector2 ( Math.Min ( mIntersectMin.X, edgeIntersectMin.X ),
                                                     Math.Min ( mIntersectMin.Y, edgeIntersectMin.Y ) );
                mIntersectMax        = new Vector2 ( Math.Max ( mIntersectMax.X, edgeIntersectMax.X ),
                                                     Math.Max ( mIntersectMax.Y, edgeIntersectMax.Y ) );

                // Bevels are derived only when the caller asks for them; the bounds and counts are
                // gathered either way.
                if ( intersectionTypes. HasFlag ( InternalPlateIntersection.TypeMask.Bevels ) ) {
                    GatherBevelsForInternalPlateIntersection ( clippedEdge, edgeIntersectMin, edgeIntersectMax, clippedData );
                }
            }
        }

        /// <summary>
        /// Creates the beveling data required in order to accomodate an internal plate and edge intersection
        /// </summary>
        private void GatherBevelsForInternalPlateIntersection ( Edge2D edge, Vector2 edgeIntersectMin, Vector2 edgeIntersectMax, EdgeToInternalPlateIntersectData edgeIntersectionData ) {
            // Builds bevels for one clipped face edge. It measures how deep the edge runs into the
            // band from the line it crosses and how far it moves across. For each edge of the
            // plate's first face that meets this face's band, it turns those two lengths into an
            // angle and passes the bevel to SetBevel. A crossing of the top line takes precedence;
            // the bottom case runs only when the top is not crossed.
            double topEdge;
            double botEdge;
            Pair<double,double> yPositions = mInternalPlateDef.Positions;

            topEdge = yPositions. First;
            botEdge = mInternalPlateDef.Positions. Second;

            // The angle to the Y axis is used in degrees, as the radian conversion below shows.
            // Its sign later decides whether a top bevel is flipped.
            double edgeAngle         = edge.DirectionVector.AngleWithVector ( Vector2.YAxis );

            // Only edges within 90 degrees of the Y axis, on either side, yield bevels.
            if ( Math.Abs ( edgeAngle ) >= 90.0 ) {
                return; // wrong direction
            }

            double tempAngle         = edgeAngle;

            // find the correct theta angle and coordinates for the intersection
            if ( edgeIntersectionData.mIntersectsTop == true ) {
                // Depth is measured from the top line down to the lowest clipped Y. For example,
                // top 2.0 and max Y 4.5 give 2.5. Width is the signed horizontal run from the
                // clipped top point to the clipped bottom point.
                double     edgeDepthTop  = Math.Abs(edgeIntersectMax.Y - topEdge);
                double     edgeWidthTop  = (double)(edgeIntersectionData.mClippedEdgeBot.X - edgeIntersectionData.mClippedEdgeTop.X);

                tempAngle = Math.Atan2(edgeWidthTop, edgeDepthTop) * (180.0 / Math.PI);


                List<Edge2D>     faceEdges = null;
                List<Int32>      faceEdgeIndices = null;
                // Matching edges come from the face named first in the plate definition's face
                // types.
                InternalFaceType faceType = mInternalPlateDef.FaceTypes. First;

                // gets all edges that intersect the face we're actually looking for
                GetInternalFaceEdgesThatIntersectThisFace ( faceType, out faceEdges, out faceEdgeIndices );

                // Each matching edge gets its own bevel, keyed by that edge's index in the cope's
                // edge list for that face.
                for ( Int32 i = 0; i < faceEdges.Count; ++i ) { // we'll use one of these edges

                    Vector2 edgeDirection = faceEdges [ i ]. DirectionVector;
                    double edgeAngle2     = edgeDirection. AngleWithVector ( Vector2.YAxis ) * ( Math.PI / 180.0 ); // in radians
                    // The run is scaled by the cosine of the other edge's tilt. With width 2 and
                    // depth 2, an untilted edge gives atan2(2, 2) = 45 degrees. An edge tilted 60
                    // degrees gives atan2(1, 2), about 26.57 degrees.
                    double hypotenuse     = edgeWidthTop * Math.Cos ( edgeAngle2 );
                    tempAngle = Math.Atan2 ( hypotenuse, edgeDepthTop ) * ( 180.0 / Math.PI );

                    // Depth is stored from the far side of the plate: plate depth 3.5 and edge
                    // depth 2.5 give 1.0.
                    BevelToApply bevel          = new BevelToApply (Math.Abs(tempAngle), this.PlateDepth - edgeDepthTop, faceEdgeIndices[i]);
                    // A left cope flips when the face edge leans positive; any other side,
                    // including Unknown, flips when it leans negative. Flipping negates the angle
                    // and turns depth 1.0 back into 3.5 - 1.0 = 2.5.
                    Boolean      shouldFlipSide = mCopeSide == CopeSide.Left ? edgeAngle > 0.0 : edgeAngle < 0.0;
                    if ( shouldFlipSide == true ) {
                        bevel. FlipSides ( this.PlateDepth );                    
                    }
                    SetBevel ( bevel );
                }

            } else if ( edgeIntersectionData.mIntersectsBot == true ) {
                // Depth is measured from the bottom line up to the highest clipped Y. For example,
                // bottom 5.5 and min Y 3.0 give 2.5.
                double     edgeDepthBot  = Math.Abs(botEdge - edgeIntersectMin.Y);
                double     edgeWidthBot  = (double)(edgeIntersectionData.mClippedEdgeBot.X - edgeIntersectionData.mClippedEdgeTop.X);

                tempAngle = Math.Atan2(edgeWidthBot, edgeDepthBot) * (180.0 / Math.PI);

                #region bot edge
                List<Edge2D>     faceEdges = null;
                List<Int32>      faceEdgeIndices = null;
                InternalFaceType faceType = mInternalPlateDef.FaceTypes. First;

                // gets all edges that intersect the face we're actually looking for
                GetInternalFaceEdgesThatIntersectThisFace ( faceType, out faceEdges, out faceEdgeIndices );

                for ( Int32 i = 0; i < faceEdges.Count; ++i ) { // we'll use one of these edges

                    Vector2 edgeDirection = faceEdges [ i ]. DirectionVector;
                    double edgeAngle2     = edgeDirection. AngleWithVector ( Vector2.YAxis ) * ( Math.PI / 180.0 ); // in radians
                    double hypotenuse     = edgeWidthBot * Math.Cos ( edgeAngle2 );
                    tempAngle = Math.Atan2 ( hypotenuse, edgeDepthBot ) * ( 180.0 / Math.PI );

                    // Unlike the top case, the sign depends only on the cope side: left gets a
                    // negative angle. The depth is kept as measured from the bottom line and is
                    // not mirrored.
                    BevelToApply bevel    = mCopeSide == CopeSide.Left ? 
                                            new BevelToApply(-tempAngle, edgeDepthBot, faceEdgeIndices[i]) : // flip side
                                            new BevelToApply( tempAngle, edgeDepthBot, faceEdgeIndices[i]);  // don't flip side

                    SetBevel ( bevel );
                }
                #endregion
            }
        }

        /// <summary>
        /// Merges one bevel into mBevels. A bevel with the same edge index and the same angle sign
        /// (zero counts as nonnegative) overwrites the first such entry's angle and depth, so the
        /// last one wins. Otherwise the bevel is appended. Through this method, each edge index
        /// therefore holds at most one nonnegative and one negative bevel.
        /// </summary>
        private void SetBevel ( BevelToApply bevel ) {
            Boolean replacedBevel = false;
            // The comparisons are exact. A zero-angle bevel is kept only when its depth is exactly
            // 0 or exactly the full plate depth.
            if ( bevel.AngleDegrees == 0.0 && bevel.Depth != 0.0 && bevel.Depth != this.PlateDepth ) {
                // for some reason we are getting erroneous zero angle bevels at the top/bottom mouth of the cope
                return;
            }
            for ( Int32 i = 0; i < mBevels.Count; i++ ) {
                Boolean matchByEdge = mBevels[i].EdgeIndex == bevel.EdgeIndex;
                Boolean matchForSide= mBevels[i].AngleDegrees >= 0.0 && bevel.AngleDegrees >= 0.0 ||
                                      mBevels[i].AngleDegrees <  0.0 && bevel.AngleDegrees <  0.0;
                if ( matchByEdge ) {
                    if ( matchForSide ) {
                        mBevels[i].AngleDegrees = bevel.AngleDegrees;
                        mBevels[i].Depth        = bevel.Depth;
                        replacedBevel = true;
                        break;
                    }
                }
            }
            if ( replacedBevel == false ) {
                mBevels.Add ( bevel );
            }
        }

        /// <summary>
        /// Maps the plate's internal face type to a profile view of the same piece. It asks that
        /// view for the band of this intersection's face type, then keeps the cope edges of that
        /// face, on the current cope side, that overlap the band. Both outputs start empty, so a
        /// failed band lookup or a null edge list leaves the callers' loops with nothing to do.
        /// </summary>
        private void GetInternalFaceEdgesThatIntersectThisFace ( InternalFaceType faceOfInternalEdge, out List<Edge2D> internalEdges, out List<Int32> indicesOfInternalEdges ) {
            internalEdges              = new List<Edge2D> ();
            indicesOfInternalEdges     = new List<Int32> ();

            ProfileView            correctProfile = PieceView. GetProfileView ( ProfileView.InternalFaceTypeToFaceType ( faceOfInternalEdge ) );
            ProfileView internalPlateProfile = correctProfile;
            double                 topEdge;
            double                 botEdge;
            // This band comes from the other profile view, not from mInternalPlateDef.Positions.
            Boolean                succeeded      = internalPlateProfile.GetInternalPlateYPositions ( FaceType, out topEdge, out botEdge );
            if ( succeeded == true ) {
                FaceType            internalFaceType   = internalPlateProfile.FaceType;
                List<Edge2D>        internalFaceEdges  = PieceView.Cope. EdgesForFace ( internalFaceType, mCopeSide );
                if ( internalFaceEdges != null ) {
                    for ( Int32 i = 0; i < internalFaceEdges.Count; ++i ) {
                        Edge2D internalEdge = internalFaceEdges [ i ];
                        EdgeToInternalPlateIntersectData clippedData;
                        // Only whether the edge overlaps matters here; the clipped points are
                        // discarded.
                        Boolean intersected = GetEdgeIntersectionsToInternalPlate ( internalEdge, topEdge, botEdge, out clippedData );
                        if ( intersected == true ) {
                            // The recorded index is the edge's position in the cope's full list,
                            // counting edges that were skipped, so it lines up with that list.
                            indicesOfInternalEdges. Add ( i );
                            internalEdges. Add ( internalEdge );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Performs an intersection test to determine where along the edge, relative to an internal plate, we intersect
        /// </summary>
        private Boolean GetEdgeIntersectionsToInternalPlate ( Edge2D   edge,          double yTop,                  double yBot, 
                               out EdgeToInternalPlateIntersectData edgeIntersectionData ) {
            // Clips one edge to the band between yTop and yBot, where yTop must be the smaller Y.
            // It returns true with the clipped end points when any part lies in the band.
            // Otherwise it returns false and both points are zero.
            Vector2    vecPtTop                        = Vector2.Zero;
            Vector2    vecPtBot                        = Vector2.Zero;
            edgeIntersectionData = new EdgeToInternalPlateIntersectData ();

            // Arc edges are never clipped, so they add no crossings, bounds or bevels.
            if ( edge is ArcEdge2D ) {
                return false;
            }

            Vector2 vecEdge = edge.EndVertex.Position - edge.StartVertex.Position;

            double tTop, tT, tBot, tB;
            double y1 = edge.StartVertex.Position. Y;
            double y2 = edge.EndVertex.Position.   Y;

            // The test is strict, so an end point lying exactly on a band line does not count as
            // inside.
            Boolean isYBetween1 = y1 > yTop && y1 < yBot;
            Boolean isYBetween2 = y2 > yTop && y2 < yBot;

            // Each band line is given as two points on the horizontal line at that Y. The second
            // fraction is the position along the edge, as the X interpolation below shows.
            edgeIntersectionData. mIntersectsTop =
                Functions.LineLineIntersectionFractions2D ( new Vector2 ( 0.0, yTop ), new Vector2 ( 1.0, yTop ),
                                                               edge.StartVertex.Position,  edge.EndVertex.Position,
                                                               out tTop, out tT,
                                                               0.0 );
            edgeIntersectionData. mIntersectsBot =
                Functions.LineLineIntersectionFractions2D ( new Vector2 ( 0.0, yBot ), new Vector2 ( 1.0, yBot ),
                                                               edge.StartVertex.Position,  edge.EndVertex.Position,
                                                               out tBot, out tB,
                                                               0.0 );

            // Keeps only hits on the segment itself; fractions of exactly 0 or 1 (the end points)
            // are accepted.
            edgeIntersectionData. mIntersectsTop &= tT >= 0.0 && tT <= 1.0;
            edgeIntersectionData. mIntersectsBot &= tB >= 0.0 && tB <= 1.0;

            // A hit exactly at an end point, with neither end point strictly inside the band,
            // means the edge only touches the line from outside. For example, edge (0, 0) to (1,
            // 2) with yTop 2 and yBot 5 gives tT = 1 and is dropped.
            if ( edgeIntersectionData. mIntersectsTop == true && edgeIntersectionData. mIntersectsBot == false ) {
                if ( tT == 0.0 || tT == 1.0 ) {
                    if ( isYBetween1 == false && isYBetween2 == false ) {
                        edgeIntersectionData. mIntersectsTop = false;
                    }
                }
            }
            if ( edgeIntersectionData. mIntersectsBot == true && edgeIntersectionData. mIntersectsTop == false ) {
                if ( tB == 0.0 || tB == 1.0 ) {
                    if ( isYBetween1 == false && isYBetween2 == false ) {
                        edgeIntersectionData. mIntersectsBot = false;
                    }
                }
            }

            // The edge crosses both lines, so it is cut to the full band height at the
            // interpolated X positions.
            if ( edgeIntersectionData. mIntersectsTop == true && edgeIntersectionData. mIntersectsBot == true ) {
                vecPtTop = new Vector2 ( edge.StartVertex.Position.X + ( tT * vecEdge.X ), yTop );
                vecPtBot = new Vector2 ( edge.StartVertex.Position.X + ( tB * vecEdge.X ), yBot );
                edgeIntersectionData.mIntersects = true;
            } else if ( edgeIntersectionData. mIntersectsTop == true ) {
                vecPtTop = new Vector2 ( edge.StartVertex.Position.X + ( tT * vecEdge.X ), yTop );
                if ( edge.StartVertex.Position. Y > yTop ) {
                    vecPtBot = edge.StartVertex.Position;
                } else if ( edge.EndVertex.Position. Y > yTop ) {
                    vecPtBot = edge.EndVertex.Position;
                } else {
                    vecPtBot = vecPtTop;
                }
                edgeIntersectionData.mIntersects = true;
            } else if ( edgeIntersectionData. mIntersectsBot == true ) {
                vecPtBot = new Vector2 ( edge.StartVertex.Position.X + ( tB * vecEdge.X ), yBot );
                if ( edge.StartVertex.Position. Y < yBot ) {
                    vecPtTop = edge.StartVertex.Position;
                } else if ( edge.EndVertex.Position. Y < yBot ) {
                    vecPtTop = edge.EndVertex.Position;
                } else {
                    vecPtTop = vecPtBot;
                }
                edgeIntersectionData.mIntersects = true;
            } else if ( isYBetween1 == true ) {
                if ( isYBetween2 == true ) {
                    vecPtTop = edge.StartVertex.Position;
                    vecPtBot = edge.EndVertex.Position;
                    edgeIntersectionData.mIntersects = true;
                }
            }

            // Orders the pair so the clipped top has the smaller Y. Callers rely on this when they
            // compute bottom Y minus top Y as a nonnegative height.
            if ( vecPtTop.Y > vecPtBot.Y ) {
                edgeIntersectionData. mClippedEdgeTop = vecPtBot;
                edgeIntersectionData. mClippedEdgeBot = vecPtTop;
            } else {
                edgeIntersectionData. mClippedEdgeTop = vecPtTop;
                edgeIntersectionData. mClippedEdgeBot = vecPtBot;
            }
            return edgeIntersectionData.mIntersects;
        }
        
        #region Fields
        private CopeSide                        mCopeSide;
        private Int32                           mNumFaceIntersectionsFound;
        private Vector2                         mIntersectMin;
        private Vector2                         mIntersectMax;
        /// <summary>
        /// Exposed through the Bevels property; Clone replaces it on the copy with a list of cloned
        /// bevels.
        /// </summary>
        private List<BevelToApply>              mBevels;
        private InternalPlateDef                mInternalPlateDef;      
        #endregion
    }

    /// <summary>
    /// Holds the result of one edge clip. All flags start false and both points start at zero; once
    /// filled, the clipped top's Y is never greater than the clipped bottom's.
    /// </summary>
    public class EdgeToInternalPlateIntersectData {
        public EdgeToInternalPlateIntersectData () {
            mIntersects      = false;
            mIntersectsTop   = false;
            mClippedEdgeTop  = Vector2.Zero;
            mIntersectsBot   = false;
            mClippedEdgeBot  = Vector2.Zero;
        }
        public Boolean  mIntersects;
        public Boolean  mIntersectsTop;
        public Vector2  mClippedEdgeTop;
        public Boolean  mIntersectsBot;
        public Vector2  mClippedEdgeBot;
    };

    /// <summary>
    /// One bevel: a signed angle in degrees, a depth within the plate, and the index of the cope
    /// face edge it applies to. The parameterless constructor sets the index to -1, which matches
    /// no position in a list.
    /// </summary>
    public class BevelToApply {
        public BevelToApply () {
            mAngleDegrees = 0.0;
            mDepth        = 0.0;
            mEdgeIndex    = -1;
        }
        public BevelToApply ( Double angleDegrees, Double depth, Int32 edgeIndex ) {
            mAngleDegrees = angleDegrees;
            mDepth        = depth;
            mEdgeIndex    = edgeIndex;
        }
        public Double AngleDegrees { get { return mAngleDegrees; } set { mAngleDegrees = value; } }
        public Double Depth        { get { return mDepth;        } set { mDepth        = value; } }
        public Int32  EdgeIndex    { get { return mEdgeIndex;    } set { mEdgeIndex    = value; } }

        /// <summary>
        /// Creates a copy of this bevel
        /// </summary>
        public BevelToApply Clone () {
            BevelToApply iClone = new BevelToApply ( mAngleDegrees, mDepth, mEdgeIndex );
            return iClone;
        }
        /// <summary>
        /// Mirrors the bevel to the other side of the plate: plate depth 3.5 and depth 1.0 become
        /// depth 2.5 with the angle negated. A zero-angle bevel is left entirely unchanged, depth
        /// included.
        /// </summary>
        public void FlipSides ( Double plateDepth ) {
            if ( mAngleDegrees != 0.0 ) {
                mAngleDegrees = -mAngleDegrees;
                mDepth        = plateDepth - mDepth;
            }
        }

        private Double mAngleDegrees;
        private Double mDepth;
        private Int32  mEdgeIndex;
    }
}
