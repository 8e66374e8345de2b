/*
 * Holds and edits the 2D outline of one face of a steel piece for its owning PieceView, in face
 * coordinates where X runs along the piece and Y across the face. ConstructFaceGeometry or
 * RestoreUncutGeometry builds mSolidGeometry, which nearly every other member reads without a null
 * check. ConstructProfileInternalLines fills the internal plate and root radius lines that
 * drawing, limits and clash tests use. Editing members flip, chop or extend the loops in place,
 * while GetProfileLoopsAtAllBevelDepths builds per-depth copies whose edges are offset by their
 * bevels and then reconnected corner by corner. The Draw members paint with GDI+ using the
 * parent's holes, scribes, splits, cope data, scale and section sizes, and the Pick members
 * subtract mProfileOffset from a pick rectangle before hit-testing the same items. BeginPieceDraw
 * must run before DrawCopeLabels so that each mid cope name is written once per piece draw.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using TALLENEX.StruCam;
using TALLENEX.DSTV;
using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Utility;
using TALLENEX.Shared.StruCad;
using TALLENEX.Applications.Cam.Forms;
using TALLENEX.Shared;
using TALLENEX.Applications.Cam.Controls;


namespace TALLENEX.Applications.Cam
{
    /// <summary>
    /// Each instance is tied to one FaceType and filters the parent's shared lists of holes,
    /// scribes and splits down to that face and, for rear holes, to the face opposite it.
    /// </summary>
    public class ProfileView
    {
        /// <summary>
        /// Used as a minimum in three places: scribe text must be taller than this to be drawn, a
        /// split segment's radius must exceed it to be drawn as an arc, and it is the loosest step
        /// of the tolerance ladder in FindEdge.
        /// </summary>
        private const double MINIMUMSCRIBEHEIGHT = 0.1;
        /// <summary>
        /// Default for PosWithinTolerence, first step of the FindEdge ladder, and the tolerance
        /// passed to the line-line intersection test. It is also the slot length at or below which
        /// no angled slot dimension is drawn.
        /// </summary>
        private const double POSITION_TOLERENCE = 0.000001;
        /// <summary>
        /// DirWithinTolerence compares an angle difference in degrees against this; FindEdge also
        /// reuses the value 0.01 as one of its position tolerances.
        /// </summary>
        private const double PARALLEL_TOLERENCE_DEGREES = 0.01;

        /// <summary>
        /// X is the profile length and Y the face width. Mirroring, restoring the uncut rectangle,
        /// clamping in FindEdge and mirroring rear holes (y becomes Y minus y) all measure against
        /// these two values.
        /// </summary>
        private Vector2 mProfileSize = new Vector2( );
        /// <summary>
        /// Subtracted from every pick rectangle, so picks given in the parent's space are tested in
        /// this face's own coordinates.
        /// </summary>
        private Vector2 mProfileOffset = new Vector2( );
        private FaceType mFaceType = FaceType.Unknown;
	    /// <summary>
	    /// DrawProfile applies this translation only to the background rectangle and origin marker;
	    /// a non-zero Y also moves that rectangle so it sits above the origin.
	    /// </summary>
	    private PointF mOriginMarker = new PointF( );
        private PieceView mParentPiece = null;
        /// <summary>
        /// Stays null until ConstructFaceGeometry (with matching list counts) or
        /// RestoreUncutGeometry assigns it. Most members dereference it directly, so HasGeometry is
        /// the guarded way to ask whether outline data exists.
        /// </summary>
        private Solid2D mSolidGeometry = null;
        private List<Profile> mProfiles = new List<Profile>();
        /// <summary>
        /// Pairs of Y positions where another plate of the section meets this face.
        /// ConstructProfileInternalLines rebuilds them, and drawing, DrawLimits and the clash
        /// distance read them.
        /// </summary>
        private List<InternalPlateDef> mInternalPlates = new List<InternalPlateDef>();
        /// <summary>
        /// Two Y values per internal plate, each pushed outward from the plate by the root radius;
        /// the list stays empty when the radius is zero or negative.
        /// </summary>
        private List<double> mRootRadiusLines = new List<double>();
        /// <summary>
        /// CentreLines hands this list out directly so callers can fill it; DrawProfile draws one
        /// chain line per value.
        /// </summary>
        private List<float> mCentreLines = new List<float>();
        /// <summary>
        /// Starts true, so the face counts as displayable only when the parent shows all faces or a
        /// caller clears this flag.
        /// </summary>
        private bool mDummyProfile = true;
        /// <summary>
        /// In DrawProfile, selects a grey filled rectangle or a dashed outline for internal plates;
        /// ConstructProfileInternalLines sets it per shape and face.
        /// </summary>
        private bool mInternalPlatesVisible = false;
        /// <summary>
        /// Mid copes whose name has already been written during the current piece draw.
        /// BeginPieceDraw empties it, so a name is written once even when DrawCopeLabels runs for
        /// several draw sections.
        /// </summary>
        private List<ProfileParameters> mMidCopesWithDrawnCopeNames = new List<ProfileParameters>();
        private DimensionalReference mCutsDimensionalReference;
        private DimensionalReference mHolesDimensionalReference;

        /// <summary>
        /// Folds an inside-face variant onto the face it belongs to; for example, WebRearInside and
        /// WebRear both give WebRear. Unknown and any unlisted value give FaceType.Unknown.
        /// </summary>
        public static FaceType InternalFaceTypeToFaceType(InternalFaceType internalFaceType)
        {
            FaceType result = FaceType.Unknown;

            switch ( internalFaceType )
            {
                case InternalFaceType.WebFront:
                case InternalFaceType.WebFrontInside:       result = FaceType.WebFront;     break;
                case InternalFaceType.WebRear:
                case InternalFaceType.WebRearInside:        result = FaceType.WebRear;      break;
                case InternalFaceType.TopFlange:
                case InternalFaceType.TopFlangeInside:      result = FaceType.TopFlange;    break;
                case InternalFaceType.BottomFlange:
                case InternalFaceType.BottomFlangeInside:   result = FaceType.BotFlange;    break;
            }

            return result;
        }

        /// <summary>
        /// Maps to the outside variant only, so a round trip from WebFrontInside through
        /// InternalFaceTypeToFaceType and back ends on WebFront, not the inside value.
        /// </summary>
        public static InternalFaceType FaceTypeToInternalFaceType(FaceType faceType)
        {
            InternalFaceType result = InternalFaceType.Unknown;

            switch ( faceType )
            {
                case FaceType.WebFront:     result = InternalFaceType.WebFront;         break;
                case FaceType.WebRear:      result = InternalFaceType.WebRear;          break;
                case FaceType.TopFlange:    result = InternalFaceType.TopFlange;        break;
                case FaceType.BotFlange:    result = InternalFaceType.BottomFlange;     break;
            }

            return result;
        }

        /// <summary>
        /// True for exactly the four Inside values and false for everything else, including
        /// Unknown.
        /// </summary>
        public static bool InternalFaceTypeIsInside(InternalFaceType internalFaceType)
        {
            switch ( internalFaceType )
            {
                case InternalFaceType.WebFrontInside:
                case InternalFaceType.WebRearInside:
                case InternalFaceType.TopFlangeInside:
                case InternalFaceType.BottomFlangeInside:   return true;
            }

            return false;
        }

        /// <summary>
        /// Stores only the owner and the face; size, geometry, plates and lines stay empty until
        /// the construction members are called.
        /// </summary>
        internal ProfileView( PieceView parent, FaceType faceType )
        {
            mParentPiece = parent;
            mFaceType = faceType;
        }

        internal PieceView ParentPieceView
        {
            get { return mParentPiece; }
        }

        internal Vector2 ProfileSize
        {
            get { return mProfileSize; }
            set { mProfileSize = value; }
        }

        /// <summary>
        /// Web faces take the web thickness and flange faces take the flange thickness. The same
        /// choice is written out inline in the bevel and drawing code below, so any change to the
        /// rule must be repeated there.
        /// </summary>
        internal double PlateDepth
        {
            get
            {
                if ( mFaceType == FaceType.WebFront || mFaceType == FaceType.WebRear )
                {
                    return mParentPiece.OriginalPiece.Section.WebThickness;
                }

                return mParentPiece.OriginalPiece.Section.FlangeThickness;
            }
        }

        internal Vector2 ProfileOffset
        {
            get { return mProfileOffset; }
            set { mProfileOffset = value; }
        }

        internal FaceType FaceType
        {
            get { return mFaceType; }
            set { mFaceType = value; }
        }

        internal PointF OriginMarker
        {
            get { return mOriginMarker; }
            set { mOriginMarker = value; }
        }

        internal Solid2D SolidGeometry
        {
            get { return mSolidGeometry; }
            set { mSolidGeometry = value; }
        }

        /// <summary>
        /// Wraps the live list, so the results of a later ConstructProfileInternalLines call show
        /// through a collection returned earlier.
        /// </summary>
        public ReadOnlyCollection<InternalPlateDef> InternalPlates
        {
            get { return mInternalPlates.AsReadOnly( ); }
        }

        public int NumInternalPlates
        {
            get { return mInternalPlates.Count; }
        }

        internal ReadOnlyCollection<double> RootRadiusLines
        {
            get { return mRootRadiusLines.AsReadOnly( ); }
        }

        /// <summary>
        /// Unlike the other list properties, this returns the list itself, which is how callers add
        /// centre line positions.
        /// </summary>
        internal List<float> CentreLines
        {
            get { return mCentreLines; }
        }

        internal ReadOnlyCollection<Profile> Profiles
        {
            get { return mProfiles.AsReadOnly( ); }
        }

        internal bool InternalPlatesVisible
        {
            get { return mInternalPlatesVisible; }
            set { mInternalPlatesVisible = value; }
        }

        internal bool DummyProfile
        {
            get { return mDummyProfile; }
            set { mDummyProfile = value; }
        }

        /// <summary>
        /// DrawProfileDimensions uses this to find the first displayed view of the parent, and only
        /// that view carries the overall length dimension.
        /// </summary>
        internal bool DisplayProfile
        {
            get { return mParentPiece.DisplayAllFaces || ( ! mDummyProfile ); }
        }

        internal DimensionalReference CutsDimensionalReference
        {
            get { return mCutsDimensionalReference; }
            set { mCutsDimensionalReference = value; }
        }

        internal DimensionalReference HolesDimensionalReference
        {
            get { return mHolesDimensionalReference; }
            set { mHolesDimensionalReference = value; }
        }

        public void DebugTest()
        {
        }

        /// <summary>
        /// Profiles are appended in call order; the Profiles property exposes them read-only.
        /// </summary>
        internal void AddProfile( Profile profile )
        {
            mProfiles.Add( profile );
        }

        /// <summary>
        /// Only the first face's first loop is inspected. The result is true when the solid exists
        /// and that loop has at least one edge, and false if anything along that chain is null or
        /// empty.
        /// </summary>
        public bool HasGeometry()
        {
	        bool result = false;

	        if ( mSolidGeometry != null &&
                 mSolidGeometry.Faces != null && mSolidGeometry.Faces.Count != 0 &&
                 mSolidGeometry.Faces[0].Loops != null && mSolidGeometry.Faces[0].Loops.Count != 0 &&
                 mSolidGeometry.Faces[0].Loops[0].Edges != null && mSolidGeometry.Faces[0].Loops[0].Edges.Count != 0 )
	        {
		        result = true;
	        }

	        return result;
        }

        /// <summary>
        /// Every edge of every loop flips its bevels against this face's plate thickness, chosen
        /// the same way as PlateDepth; the thickness is read again for each edge.
        /// </summary>
        public void FlipSolidGeometryBevels()
        {
            double thickness;

            foreach ( Face2D face in mSolidGeometry.Faces )
	        {
                foreach ( Loop2D loop in face.Loops )
		        {
                    foreach ( Edge2D edge in loop.Edges )
			        {
                        if ( mFaceType == FaceType.WebFront || mFaceType == FaceType.WebRear )
				        {
                            thickness = mParentPiece.OriginalPiece.Section.WebThickness;
				        }
				        else
				        {
                            thickness  = mParentPiece.OriginalPiece.Section.FlangeThickness;
				        }

                        edge.FlipBevels( thickness );
			        }
		        }
	        }
        }

        /// <summary>
        /// Rotates the outline 180 degrees about the centre of the profile rectangle: each point
        /// (x, y) becomes (X − x, Y − y). With ProfileSize (1000, 200), a vertex at (100, 50) moves
        /// to (900, 150). Because this is a rotation and not a mirror, loop orientation and arc
        /// directions are kept unchanged.
        /// </summary>
        public void FlipSolidGeometryXY()
        {
            foreach ( Face2D face in mSolidGeometry.Faces )
            {
                foreach ( Loop2D l in face.Loops )
                {
                    for ( int e = 0; e < l.Edges.Count; ++e )
                    {
                        // Edges are replaced by index, which is why a for loop is used rather than
                        // foreach over the list being changed.
                        Edge2D edge = l.Edges[e];

                        Vector2 startVec = edge.StartVertex.Position;
                        Vector2 endVec = edge.EndVertex.Position;

                        Vector2 newStartVec = new Vector2( ProfileSize.X - startVec.X, ProfileSize.Y - startVec.Y );
                        Vector2 newEndVec = new Vector2( ProfileSize.X - endVec.X, ProfileSize.Y - endVec.Y );

                        // The replacement edge is given clones of the old bevels rather than the
                        // old bevel objects.
                        Bevel2D bevelA = edge.BevelA.Clone();
                        Bevel2D bevelB = edge.BevelB.Clone();

                        if ( edge is ArcEdge2D )
	                    {
                            ArcEdge2D arcEdge = (ArcEdge2D) edge;

                            Vector2 curveCentreVec = arcEdge.Centre;
                            Vector2 newCurveCentreVec = new Vector2( ProfileSize.X - curveCentreVec.X, ProfileSize.Y - curveCentreVec.Y );

                            // Every replaced edge gets its own new vertices, so after the flip no
                            // two edges share a vertex object, and later code that moves one
                            // edge's end does not move its neighbour's start.
                            Vertex2D newStartVertex = new Vertex2D( newStartVec );
		                    Vertex2D newEndVertex = new Vertex2D( newEndVec );
		                    CurveDirection newCurveDirection = arcEdge.Direction;

                            l.Edges[e] = new ArcEdge2D( newStartVertex, newEndVertex, newCurveCentreVec, newCurveDirection, bevelA, bevelB );
	                    }
                        else
                        {
                            Vertex2D newStartVertex = new Vertex2D( newStartVec );
                            Vertex2D newEndVertex = new Vertex2D( newEndVec );

                            l.Edges[e] = new Edge2D( newStartVertex, newEndVertex, bevelA, bevelB );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one copy of the face's loops for each distinct through-thickness depth at which a
        /// bevel starts or ends, shaping every edge by how far its bevels have cut in at that
        /// depth. Each depth is the thickness minus a bevel depth; values are snapped to 0 or to
        /// the thickness within 0.00001, both ends are forced in, duplicates are removed and the
        /// list is sorted ascending. allProfiles gets one entry per depth and face, in that order,
        /// and is finally replaced by the reconnected stack from
        /// HandleNonJoinedEdgesInProfileStack.
        /// </summary>
        public void GetProfileLoopsAtAllBevelDepths( out List<List<Loop2D>> allProfiles, out List<double> allProfileDepths )
        {
            // Get profile type as 3 letter dstv code
            string profileTypeSDSTV;
            DstvUtility.ConvertToDSTVShapeCode( mParentPiece.OriginalPiece.Section.Shape, out profileTypeSDSTV );

            // Get the thickness of the plate for this section
            double thickness = mFaceType == FaceType.WebFront || mFaceType == FaceType.WebRear ? mParentPiece.OriginalPiece.Section.WebThickness : mParentPiece.OriginalPiece.Section.FlangeThickness;

            // Find out all bevel depths that occur on any of this face's edges
            List<double> allUnsortedDepths = new List<double>();

            // Example with thickness 10: a bevel of depth 10 gives 0 and a bevel of depth 4 gives
            // 6, so once both ends are checked the depth list becomes 0, 6, 10.
            foreach ( Face2D face in mSolidGeometry.Faces )
            {
                foreach ( Loop2D loop in face.Loops )
                {
                    foreach ( Edge2D edge in loop.Edges )
                    {
                        // Only valid bevels contribute a depth, so a face without bevels ends up
                        // with just 0 and the thickness.
                        if ( edge.BevelA.IsValid )
                        {
                            double v = thickness - edge.BevelA.Depth;

                            // Contains compares exact doubles, so values that differ only by
                            // rounding survive here and are merged only if the snapping below
                            // makes them equal.
                            if ( ! allUnsortedDepths.Contains( v ) )
                            {
                                allUnsortedDepths.Add( v );
                            }
                        }

                        if ( edge.BevelB.IsValid )
                        {
                            double v = thickness - edge.BevelB.Depth;

                            if ( ! allUnsortedDepths.Contains( v ) )
                            {
                                allUnsortedDepths.Add( v );
                            }
                        }
                    }
                }
            }

            // create a profile geometry entry on this face for every depth where a bevel vertex is
            // start at the unmodified face loops and work our way 'up' to the inverted profile depth
            // a face loop is then formed by modifying the lines and arcs that represent an edge by their 
            // length based on the depths of its nearside and farside bevels

            bool hasZeroDepth = false;
            bool hasFaceThicknessDepth = false;
        
            // Values within 0.00001 of 0 or of the thickness are set exactly, so the
            // exact-equality pass below merges them with the end values. Any negative value, from
            // a bevel deeper than the plate, also becomes 0 because the test has no lower bound.
            for ( int depthIndex = 0; depthIndex < allUnsortedDepths.Count; ++depthIndex )
            {
                if ( allUnsortedDepths[depthIndex] < 0.00001 )
                {
                    allUnsortedDepths[depthIndex] = 0;
                    hasZeroDepth = true;
                }

                if ( Math.Abs( allUnsortedDepths[depthIndex] - thickness ) < 0.00001 )
                {
                    allUnsortedDepths[depthIndex] = thickness;
                    hasFaceThicknessDepth = true;
                }
            }

            // Both faces of the plate are always represented, so the stack runs from depth 0 to
            // the full thickness even when no bevel reaches either face.
            if ( ! hasZeroDepth )
            {
                allUnsortedDepths.Add( 0 );
            }

            if ( ! hasFaceThicknessDepth )
            {
                allUnsortedDepths.Add( thickness );
            }

            allProfileDepths = new List<double>();

            // This second pass removes duplicates created by the snapping; for example, 0.000003
            // and 0 both become 0.
            foreach ( double dv in allUnsortedDepths )
            {
                if ( ! allProfileDepths.Contains( dv ) )
                {
                    allProfileDepths.Add( dv );
                }
            }

            // Ascending order puts the depth-0 entries first and the full-thickness entries last
            // in allProfiles.
            allProfileDepths.Sort( (double x, double y) => x.CompareTo( y ) );

            allProfiles = new List<List<Loop2D>>();

            for ( int depthIndex = 0; depthIndex < allProfileDepths.Count; ++depthIndex )
            {
                double depth = allProfileDepths[depthIndex];

                // The inner loop over faces makes allProfiles depth-major; with a single face, its
                // index equals the depth index in allProfileDepths.
                foreach ( Face2D face in mSolidGeometry.Faces )
                {
                    List<Loop2D> profileLoops = new List<Loop2D>();

                    foreach ( Loop2D loop in face.Loops )
                    {
                        // The clone receives all the offsets, while the original loop's edges
                        // supply the unmoved start and end points, so offsets never build up from
                        // one depth to the next.
                        Loop2D clonedLoop = loop.Clone( );

                        bool outsideProfile = loop.ProfileType == Profile.ProfileType.OUTSIDE;

                        for ( int edgeIndex = 0; edgeIndex < loop.Edges.Count; ++edgeIndex )
                        {
                            Edge2D edge = loop.Edges[edgeIndex];
                            // Edges are matched by index, so this relies on the clone keeping the
                            // original edge order and count.
                            Edge2D modifiedEdge = clonedLoop.Edges[edgeIndex];

                            double bevelInnerContourLength = 0;

                            Bevel2D nearsideBevel = edge.NearsideBevel( );

                            if ( nearsideBevel.IsValid )
                            {
                                double A_Depth = thickness - nearsideBevel.Depth;

                                // Fraction of the nearside bevel's span already passed. For
                                // example, thickness 10 and bevel depth 4 give A_Depth 6, and
                                // depth 3 then gives 0.5.
                                double bevelNormalisedDepthA = depth / A_Depth;

                                // Inside the span the fraction is inverted, so in that example the
                                // offset is full at depth 0, half at depth 3, and zero from depth
                                // 6 on; depths at or beyond A_Depth leave the edge unmoved by this
                                // bevel.
                                if ( bevelNormalisedDepthA >= 0.0 && bevelNormalisedDepthA < 1.0 )
                                {
                                    bevelNormalisedDepthA = 1.0 - bevelNormalisedDepthA;

                                    // Account for reversal of outside edges due to the way the eAST fab data writer handles arc direction
                                    bool flipoutsidecontour = false;
                                    // For arcs the flag is set when an outside loop runs clockwise
                                    // or an inside loop runs anticlockwise; for straight edges it
                                    // is set for inside loops. It is passed with the thickness to
                                    // the inner contour query.
                                    if ( edge is ArcEdge2D )
                                    {
                                        ArcEdge2D arcEdge = edge as ArcEdge2D;

                                        if ( outsideProfile && arcEdge.Direction == CurveDirection.Clockwise )
                                        {
                                            flipoutsidecontour = !flipoutsidecontour;
                                        }
                                        else if ( ( ! outsideProfile ) && arcEdge.Direction == CurveDirection.AntiClockwise )
                                        {
                                            flipoutsidecontour = !flipoutsidecontour;
                                        }
                                    }
                                    else
                                    {
                                        if ( ! outsideProfile )
                                        {
                                            flipoutsidecontour = !flipoutsidecontour;
                                        }
                                    }

                                    Vector2 pointA = edge.StartVertex.Position;
                                    Vector2 pointB = edge.EndVertex.Position;

                                    Vector2 outerA;
                                    Vector2 outerB;

                                    // outerA and outerB are the bevel's inner contour points at
                                    // the full cut, and the edge's ends move toward them by the
                                    // fraction. For example, with outerA 5 units from the start,
                                    // the start moves 2.5 units at fraction 0.5.
                                    edge.GetNearsideBevelInnerContourStartEnd( thickness, flipoutsidecontour, out outerA, out outerB );

                                    Vector2 outerSegment = ( outerA - pointA ) * bevelNormalisedDepthA;
                                    Vector2 endOuterNoLengthSeg = ( outerB - pointB ) * bevelNormalisedDepthA;

                                    // Length of the start point's move, stored below as
                                    // mStackedProfileBevelDistance; if the farside bevel also
                                    // applies, its value overwrites this one.
                                    bevelInnerContourLength = outerSegment.Length();

                                    modifiedEdge.StartVertex.Position += outerSegment;
                                    modifiedEdge.EndVertex.Position += endOuterNoLengthSeg;
                                }
                            }

                            Bevel2D farsideBevel = edge.FarsideBevel( );

                            if ( farsideBevel.IsValid )
                            {
                                double B_Depth = thickness - farsideBevel.Depth;

                                // The farside bevel cuts over the last farside.Depth of the
                                // thickness. With thickness 10 and depth 4, B_Depth is 6, and the
                                // fraction (depth − 6) / 4 is 0.5 at depth 8 and 1 at depth 10.
                                // The range (0, 1] leaves depth 6 itself unmoved and gives the
                                // full offset at the plate's far face.
                                double bevelNormalisedDepthB = ( depth - B_Depth ) / farsideBevel.Depth;

                                if ( bevelNormalisedDepthB > 0.0 && bevelNormalisedDepthB <= 1.0 )
                                {
                                    // Account for reversal of outside edges due to the way the eAST fab data writer handles arc direction
                                    bool flipoutsidecontour = false;
                                    if ( edge is ArcEdge2D )
                                    {
                                        ArcEdge2D arcEdge = edge as ArcEdge2D;

                                        if ( outsideProfile && arcEdge.Direction == CurveDirection.Clockwise )
                                        {
                                            flipoutsidecontour = !flipoutsidecontour;
                                        }
                                        else if ( ( ! outsideProfile ) && arcEdge.Direction == CurveDirection.AntiClockwise )
                                        {
                                            flipoutsidecontour = !flipoutsidecontour;
                                        }
                                    }
                                    else
                                    {
                                        if ( ! outsideProfile )
                                        {
                                            flipoutsidecontour = !flipoutsidecontour;
                                        }
                                    }

                                    Vector2 pointA = edge.StartVertex.Position;
                                    Vector2 pointB = edge.EndVertex.Position;

                                    Vector2 outerA;
                                    Vector2 outerB;

                                    // Same flag rule as the nearside case. The offset vectors are
                                    // measured from the original edge's points and added to the
                                    // clone's points, which the nearside bevel may already have
                                    // moved.
                                    edge.GetFarsideBevelInnerContourStartEnd( thickness, flipoutsidecontour, out outerA, out outerB );

                                    Vector2 outerSegment = ( outerA - pointA ) * bevelNormalisedDepthB;
                                    Vector2 endOuterNoLengthSeg = ( outerB - pointB ) * bevelNormalisedDepthB;

                                    bevelInnerContourLength = outerSegment.Length();

                                    modifiedEdge.StartVertex.Position += outerSegment;
                                    modifiedEdge.EndVertex.Position += endOuterNoLengthSeg;
                                }
                            }

                            // Store the InnerContourLength so that the data can be used for joining edges later
                            modifiedEdge.mStackedProfileBevelDistance = bevelInnerContourLength;
                        }

                        // One cloned loop per original loop, in face order, so loop indexes line
                        // up across depth entries.
                        profileLoops.Add( clonedLoop );
                    }

                    allProfiles.Add( profileLoops );
                }
            }

            // Remove any edges that have become zero length
            foreach ( List<Loop2D> loops in allProfiles )
            {
                foreach ( Loop2D loop in loops )
                {
                    // Edges shrunk to nothing by the offsets are dropped before reconnection; as a
                    // result, loops at different depths may hold different edge counts.
                    loop.RemoveZeroLengthEdges( );
                }
            }

            // Now check all the profiles have joining edges
            //
            // In the case where the end vertex of an edge doesn't meet the start vertex of the following edge, there are
            // two possible actions:
            //
            // If the edges intersect, we alter the position of the end vertex of Edge1 and the start vertex of Edge2 so 
            // that they both equal the intersection point. If the edges don't intersect, then we need to create a new edge which fills
            // the gap

            double tolerence = 0.0001;

            // First, neighbouring ends are snapped to where the two edges' extended shapes cross.
            // The next call bridges any corners still open with new edges and builds the list that
            // replaces allProfiles.
            HandleIntersectingEdgesInProfileStack( allProfiles, tolerence );

            List<List<Loop2D>> joinedProfiles;

            HandleNonJoinedEdgesInProfileStack( allProfiles, out joinedProfiles, tolerence );

            allProfiles = joinedProfiles;
        }

        /// <summary>
        /// For every corner of every loop at every depth, checks the edge against its previous and
        /// next neighbours and, where ProcessEdgeIntersect accepts a crossing, moves both touching
        /// endpoints onto it. Loops are treated as closed: edge 0's previous edge is the last one,
        /// and the last edge's next edge is edge 0. Corners are visited twice, once as an end and
        /// once as a start, and the second visit sees any moves made by the first.
        /// </summary>
        private void HandleIntersectingEdgesInProfileStack( List<List<Loop2D>> allProfiles, double tolerence )
        {
            for ( int profileIndex = 0; profileIndex < allProfiles.Count; ++profileIndex )
            {
                List<Loop2D> loops = allProfiles[profileIndex];

                for ( int loopIndex = 0; loopIndex < loops.Count; ++loopIndex )
                {
                    Loop2D loop = loops[loopIndex];
                    
                    for ( int edgeIndex = 0; edgeIndex < loop.Edges.Count; ++edgeIndex )
                    {
                        int prevEdgeIndex = edgeIndex == 0 ? loop.Edges.Count - 1 : edgeIndex - 1;
                        int nextEdgeIndex = ( edgeIndex + 1 ) % loop.Edges.Count;

                        Edge2D prevEdge = loop.Edges[prevEdgeIndex];
                        Edge2D edge = loop.Edges[edgeIndex];
                        Edge2D nextEdge = loop.Edges[nextEdgeIndex];

                        bool intersectStart;
                        Vector2 intersectPtStart;

                        // The previous edge is passed as the earlier edge, so
                        // EdgeToFollowingEdgeIntersection always sees the pair in loop order.
                        ProcessEdgeIntersect( edge, prevEdge, true, tolerence, out intersectStart, out intersectPtStart );

                        bool intersectEnd;
                        Vector2 intersectPtEnd;

                        ProcessEdgeIntersect( edge, nextEdge, false, tolerence, out intersectEnd, out intersectPtEnd );

                        // Setting both positions closes the corner even when the two edges hold
                        // separate vertex objects.
                        if ( intersectStart )
                        {
                            edge.StartVertex.Position = intersectPtStart;
                            prevEdge.EndVertex.Position = intersectPtStart;
                        }

                        if ( intersectEnd )
                        {
                            edge.EndVertex.Position = intersectPtEnd;
                            nextEdge.StartVertex.Position = intersectPtEnd;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports whether two neighbouring edges should be joined where their full lines or
        /// circles cross. With Solid3D.msBevelsCutStrict off, the point must lie within the extents
        /// of any arc involved, or, for two straight edges, on at least one of them. With it on, a
        /// join is considered only when the other edge's stacked bevel distance exceeds this edge's
        /// by no more than the tolerance, and the point must then lie on both edges.
        /// </summary>
        private void ProcessEdgeIntersect( Edge2D thisEdge, Edge2D otherEdge, bool otherIsPrevious, double tolerence, out bool edgesIntersect, out Vector2 intersectionPos )
        {
            edgesIntersect = false;
            intersectionPos = Vector2.Zero;

            // Arguments are ordered so the earlier edge in the loop always comes first, which
            // decides which of two circle crossings is chosen.
            bool edgesIntersectInfInf = otherIsPrevious 
                                            ? EdgeToFollowingEdgeIntersection( otherEdge, thisEdge, out intersectionPos )
                                            : EdgeToFollowingEdgeIntersection( thisEdge, otherEdge, out intersectionPos );

            if ( edgesIntersectInfInf )
            { 
                // We include a code switch to allow this function to work as it used to with ACUTES, or to work for CURVE PROFILES stacks
                //
                if ( ! Solid3D.msBevelsCutStrict  )
                {
                    // The new implementation - used to allow for non acutes geometry. For edges, all intersections within the extended bounds
                    // are required. For non arc edges, only intersections on the line segment are required
                    bool arc1 = thisEdge is ArcEdge2D;
                    bool arc2 = otherEdge is ArcEdge2D;

                    // Two arcs: the point is accepted only when it lies within both arcs' extents.
                    if ( arc1 && arc2 )
                    {
                        bool tempIntersect1 = false;
                        bool tempIntersect2 = false;

                        tempIntersect1 = thisEdge.PointOnEdgeAndWithinExtents( intersectionPos, tolerence );
                        tempIntersect2 = otherEdge.PointOnEdgeAndWithinExtents( intersectionPos, tolerence );

                        edgesIntersect = tempIntersect1 && tempIntersect2;
                    }
                    else if ( arc1 )
                    {
                        // One arc and one line: only the arc is tested, so the caller may move the
                        // line's end off its original segment to reach the arc.
                        bool tempIntersect = false;

                        tempIntersect = thisEdge.PointOnEdgeAndWithinExtents( intersectionPos, tolerence );
                        edgesIntersect = tempIntersect;
                    }
                    else if ( arc2 )
                    {
                        bool tempIntersect = false;

                        tempIntersect = otherEdge.PointOnEdgeAndWithinExtents( intersectionPos, tolerence );
                        edgesIntersect = tempIntersect;
                    }
                    else // Neither edge is an arc - both can cross extended bounds but their line segment can't
                    {
                        bool tempIntersect1 = false;
                        bool tempIntersect2 = false;

                        tempIntersect1 = thisEdge.PointOnEdgeAndWithinExtents( intersectionPos, tolerence );
                        tempIntersect2 = otherEdge.PointOnEdgeAndWithinExtents( intersectionPos, tolerence );

                        edgesIntersect = tempIntersect1 || tempIntersect2;    // Join at this intersection if either point is on the segment
                                                                              // The point that is not on the segment will extend beyond the extended bounds, and so will
                                                                              // be cut / ignored, this is why we have 'OR' instead of 'AND'
                    }
                }
                else if ( otherEdge.mStackedProfileBevelDistance - thisEdge.mStackedProfileBevelDistance <= tolerence )
                {
                    // Strict mode example with tolerance 0.0001: if this edge is offset 2.0 and
                    // the other 1.5, the difference is −0.5 and the crossing is tested. If this
                    // edge is offset 1.0 and the other 2.0, the difference is 1.0 and the corner
                    // is left for HandleNonJoinedEdgesInProfileStack.
                    bool tempIntersect1 = false;
                    bool tempIntersect2 = false;

                    tempIntersect1 = thisEdge.PointOnEdgeAndWithinExtents( intersectionPos, tolerence );
                    tempIntersect2 = otherEdge.PointOnEdgeAndWithinExtents( intersectionPos, tolerence );

                    edgesIntersect = tempIntersect1 && tempIntersect2;
                }
            }
        }

        /// <summary>
        /// Bridges corners still open after intersection snapping, and rebuilds every loop so that
        /// the same loop has the same edge count at every depth. The first pass collects, for each
        /// depth, loop and corner, the filler edges HandleEdgesNotJoining proposes, and keeps the
        /// largest filler count seen for that loop and corner across all depths. The second pass
        /// writes that many edges before each original edge: the depth's own fillers first, then
        /// zero-length padding edges at the original edge's start.
        /// </summary>
        private void HandleNonJoinedEdgesInProfileStack( List<List<Loop2D>> allProfiles, out List<List<Loop2D>> joinedProfiles, double tolerence )
        {
            // Despite its name, this holds the filler edges per depth, loop and corner, and the
            // rebuild below reads them back.
            List<List<List<NotchEdgesToAdd>>> debugEdgesToAdd = new List<List<List<NotchEdgesToAdd>>>();

            // Indexed by loop and edge only, not by depth, which is what makes each stored count
            // the maximum over all depths.
            List<List<int>> newEdgesToAddPerEdge = new List<List<int>>();

            for ( int profileIndex = 0; profileIndex < allProfiles.Count; ++profileIndex )
            {
                List<Loop2D> loops = allProfiles[profileIndex];
                debugEdgesToAdd.Add( new List<List<NotchEdgesToAdd>>() );

                for ( int loopIndex = 0; loopIndex < loops.Count; ++loopIndex )
                {
                    Loop2D loop = loops[loopIndex];
                    debugEdgesToAdd[profileIndex].Add( new List<NotchEdgesToAdd>() );

                    if ( loopIndex >= newEdgesToAddPerEdge.Count )
                    {
                        newEdgesToAddPerEdge.Add( new List<int>() );
                    }
                    
                    for ( int edgeIndex = 0; edgeIndex < loop.Edges.Count; ++edgeIndex )
                    {
                        int prevEdgeIndex = edgeIndex == 0 ? loop.Edges.Count - 1 : edgeIndex - 1;
                        int nextEdgeIndex = ( edgeIndex + 1 ) % loop.Edges.Count;

                        Edge2D prevEdge = loop.Edges[prevEdgeIndex];
                        Edge2D edge = loop.Edges[edgeIndex];
                        Edge2D nextEdge = loop.Edges[nextEdgeIndex];

                        // A corner counts as joined when the previous edge's end lies within the
                        // tolerance of this edge's start; any gap is bridged in the slot before
                        // this edge.
                        bool intersectEnd1 = ( prevEdge.EndVertex.Position - edge.StartVertex.Position ).Length() <= tolerence;
                        
                        NotchEdgesToAdd notchEdges = new NotchEdgesToAdd();
                        
                        if ( ! intersectEnd1 )
                        {
                            HandleEdgesNotJoining( profileIndex, loopIndex, prevEdgeIndex, edgeIndex, allProfiles, tolerence, out notchEdges );
                        }

                        debugEdgesToAdd[profileIndex][loopIndex].Add( notchEdges );

                        // The list grows the first time a corner is seen; after that, the stored
                        // count is raised whenever this depth needs more fillers.
                        if ( edgeIndex >= newEdgesToAddPerEdge[loopIndex].Count )
                        {
                            newEdgesToAddPerEdge[loopIndex].Add( notchEdges.mEdges.Count );
                        }
                        else if ( newEdgesToAddPerEdge[loopIndex][edgeIndex] < notchEdges.mEdges.Count )
                        {
                            newEdgesToAddPerEdge[loopIndex][edgeIndex] = notchEdges.mEdges.Count;
                        }
                    }
                }
            }

            joinedProfiles = new List<List<Loop2D>>();

            for ( int profileIndex = 0; profileIndex < allProfiles.Count; ++profileIndex )
            {
                List<Loop2D> loops = allProfiles[profileIndex];

                joinedProfiles.Add( new List<Loop2D>() );

                for ( int loopIndex = 0; loopIndex < loops.Count; ++loopIndex )
                {
                    Loop2D loop = loops[loopIndex];
                    Loop2D newLoop = loop.Clone();

                    newLoop.Edges.Clear();
                    
                    // Example: if the corner before edge 3 needs two fillers at one depth and none
                    // at another, the first loop gets its two fillers and the second gets two
                    // zero-length edges, so edge 3 sits at index 5 in both loops.
                    for ( int edgeIndex = 0; edgeIndex < loop.Edges.Count; ++edgeIndex )
                    {
                        int numberOfEdgesToAdd = newEdgesToAddPerEdge[loopIndex][edgeIndex];

                        NotchEdgesToAdd notchEdges = debugEdgesToAdd[profileIndex][loopIndex][edgeIndex];

                        for ( int newEdgeIndex = 0; newEdgeIndex < numberOfEdgesToAdd; ++newEdgeIndex )
                        {
                            if ( newEdgeIndex < notchEdges.mEdges.Count )
                            {
                                newLoop.Edges.Add( notchEdges.mEdges[newEdgeIndex] );
                            }
                            else // Create a null edge of zero length
                            {
                                // A padding edge starts and ends on the same new vertex at the
                                // following edge's start, so it adds no length and carries empty
                                // bevels.
                                Vertex2D v1 = new Vertex2D( loop.Edges[edgeIndex].StartVertex.Position );
                                
                                newLoop.Edges.Add( new Edge2D( v1, v1, new Bevel2D(), new Bevel2D() ) );
                            }
                        }

                        // Original edges are cloned, while filler and padding edges are inserted
                        // as built.
                        newLoop.Edges.Add( loop.Edges[edgeIndex].Clone() );
                    }

                    joinedProfiles[profileIndex].Add( newLoop );
                }
            }
        }

        /// <summary>
        /// Proposes the edges that close the gap between the end of badEdge0 and the start of
        /// badEdge1. With msBevelsCutStrict off, this is one straight edge across the gap. With it
        /// on, the gap is bridged as two edges through a point taken from the depth whose copy of
        /// either edge has the smallest stacked bevel distance. Where one of those two edges
        /// crosses a neighbour, the neighbour's end is moved onto the crossing and a single edge is
        /// used instead. None of the added edges carries a bevel.
        /// </summary>
        private void HandleEdgesNotJoining( int badProfileIndex, int badLoopIndex, int badEdgeIndex0, int badEdgeIndex1, List<List<Loop2D>> allProfiles, double tolerence, out NotchEdgesToAdd edgesToAdd )
        {
            edgesToAdd = new NotchEdgesToAdd();

            Loop2D loop = allProfiles[badProfileIndex][badLoopIndex];
            Edge2D badEdge0 = loop.Edges[badEdgeIndex0];
            Edge2D badEdge1 = loop.Edges[badEdgeIndex1];

            // The new implementation - used to allow for non acutes geometry
            if ( ! Solid3D.msBevelsCutStrict )
            {
                Vertex2D newLoopCloseVertexPos = new Vertex2D( badEdge0.EndVertex.Position );
                Vertex2D newEdgeCloseVertexPos = new Vertex2D( badEdge1.StartVertex.Position );

                Edge2D newNotchingEdge = new Edge2D( newLoopCloseVertexPos, newEdgeCloseVertexPos, new Bevel2D(), new Bevel2D() );

                edgesToAdd.mEdges.Add( newNotchingEdge );

                return;
            }

            Edge2D nextStackBadEdgeJoin = null;
            Edge2D nextStackBadEdgeNotJoin = null;
            Edge2D lastNewEdge = null;

            Vector2 nextStackPos = Vector2.Zero;
            double nextStackDepth = double.MaxValue;

            // Scans the same loop and corner at every depth. nextStackDepth starts at
            // double.MaxValue, so any finite distance replaces it, and the strict less-than keeps
            // the earliest depth on ties, preferring badEdge0's end over badEdge1's start.
            for ( int profileIndex = 0; profileIndex < allProfiles.Count; ++profileIndex )
            {
                List<Loop2D> loops = allProfiles[profileIndex];
                Loop2D loop2 = loops[badLoopIndex];

                if ( loop2.Edges[badEdgeIndex0].mStackedProfileBevelDistance < nextStackDepth )
                {
                    nextStackDepth = loop2.Edges[badEdgeIndex0].mStackedProfileBevelDistance;
                    nextStackPos = loop2.Edges[badEdgeIndex0].EndVertex.Position;
                }

                if ( loop2.Edges[badEdgeIndex1].mStackedProfileBevelDistance < nextStackDepth )
                {
                    nextStackDepth = loop2.Edges[badEdgeIndex1].mStackedProfileBevelDistance;
                    nextStackPos = loop2.Edges[badEdgeIndex1].StartVertex.Position;
                }
            }

            Vertex2D loopCloseVert = new Vertex2D( badEdge0.EndVertex.Position );
            Vertex2D newStackEndPoint = new Vertex2D( nextStackPos );
            Vertex2D edgeCloseVert = new Vertex2D( badEdge1.StartVertex.Position );
            
            // Two edges: one from the gap's start to the chosen point, then one from that point to
            // the gap's end.
            nextStackBadEdgeJoin = new Edge2D( loopCloseVert, newStackEndPoint, new Bevel2D(), new Bevel2D() );             // Stack distance == 0         
            nextStackBadEdgeNotJoin = new Edge2D( newStackEndPoint, edgeCloseVert, new Bevel2D(), new Bevel2D() );          // Stack distance == 0

            // Find out if our new edges on the next stacking depth form a connection by extending the bevels
            // if they do, then we need to alter one edge to allow for future logic
            Vector2 interSectionPos2 = Vector2.Zero;
            
            // If the first new edge crosses badEdge1 within both extents, at a point not already
            // at badEdge1's start, badEdge1 is moved to start there and the bridge becomes a
            // single edge from the gap's start to that point.
            if ( EdgeToFollowingEdgeIntersection( nextStackBadEdgeJoin, badEdge1, out interSectionPos2 ) )
            {
                if ( badEdge1.PointOnEdgeAndWithinExtents( interSectionPos2, tolerence ) )
                {
                    if ( nextStackBadEdgeJoin.PointOnEdgeAndWithinExtents( interSectionPos2, tolerence ) )
                    {
                        if ( ( interSectionPos2 - badEdge1.StartVertex.Position).Length() > tolerence )
                        {
                            badEdge1.StartVertex.Position = interSectionPos2;

                            edgeCloseVert = new Vertex2D( badEdge1.StartVertex.Position );

                            nextStackBadEdgeNotJoin = new Edge2D( newStackEndPoint, edgeCloseVert, new Bevel2D(), new Bevel2D() );

                            lastNewEdge = new Edge2D( loopCloseVert, new Vertex2D( interSectionPos2 ), new Bevel2D(), new Bevel2D() ); // Stack distance == 0          
                        }
                    }
                }
            }
            
            // The mirrored test against badEdge0 uses the second edge, which the first test may
            // have rebuilt; when both tests succeed, the edge from this second test is the one
            // kept.
            if ( EdgeToFollowingEdgeIntersection( nextStackBadEdgeNotJoin, badEdge0, out interSectionPos2 ) )
            {
                if ( badEdge0.PointOnEdgeAndWithinExtents( interSectionPos2, tolerence ) )
                {
                    if ( nextStackBadEdgeNotJoin.PointOnEdgeAndWithinExtents( interSectionPos2, tolerence ) )
                    {
                        if ( ( interSectionPos2 - badEdge0.EndVertex.Position).Length() > tolerence )
                        {
                            badEdge0.EndVertex.Position = interSectionPos2;

                            loopCloseVert = new Vertex2D( badEdge0.EndVertex.Position );

                            nextStackBadEdgeJoin = new Edge2D( loopCloseVert, newStackEndPoint, new Bevel2D(), new Bevel2D() );

                            lastNewEdge = new Edge2D( new Vertex2D( interSectionPos2 ), edgeCloseVert, new Bevel2D(), new Bevel2D() ); // Stack distance == 0          
                        }
                    }
                }
            }

            // A single edge is added when a crossing was found; otherwise the two-edge bridge
            // through the chosen point is added.
            if ( lastNewEdge != null )
            {
                edgesToAdd.mEdges.Add( lastNewEdge );
            }
            else
            {
                edgesToAdd.mEdges.Add( nextStackBadEdgeJoin );
                edgesToAdd.mEdges.Add( nextStackBadEdgeNotJoin );
            }
        }

        private void AddDebugMarkerToWorld( Vector2 profilePos2D, double depth, Color color )
        {

        }

        /// <summary>
        /// Finds where two neighbouring edges would meet if extended, treating straight edges as
        /// infinite lines and arcs as full circles. A line and an arc, or two arcs, can cross
        /// twice, and the crossing nearer the end of e1 (the shared corner) is returned. For two
        /// lines the crossing is placed by the fraction mua along e1: e1 from (0, 0) to (10, 0)
        /// with mua 1.2 gives (12, 0), past e1's end, which is why callers then test the point
        /// against the edge extents. Returns false, with intersectPoint zero, when no crossing is
        /// reported.
        /// </summary>
        private bool EdgeToFollowingEdgeIntersection( Edge2D e1, Edge2D e2, out Vector2 intersectPoint )
        {
            bool edgesIntersect = false;
            double tolerence = POSITION_TOLERENCE;

            intersectPoint = Vector2.Zero;

            Vector2 e1Start = e1.StartVertex.Position;
            Vector2 e1End = e1.EndVertex.Position;
            Vector2 e2Start = e2.StartVertex.Position;
            Vector2 e2End = e2.EndVertex.Position;

            double mua,mub;

            ArcEdge2D e1Arc = null;
            ArcEdge2D e2Arc = null;

            Vector2 lineStart = Vector2.Zero;
            Vector2 lineDir = Vector2.Zero;

            if ( e1 is ArcEdge2D && e2 is ArcEdge2D )
            {
                e1Arc = (ArcEdge2D) e1;
                e2Arc = (ArcEdge2D) e2;
            }
            else if ( e1 is ArcEdge2D )
            {
                e1Arc = (ArcEdge2D) e1;
                lineStart = e2Start;
                // The line is passed as a start point and a unit direction, so the whole infinite
                // line is tested against the circle.
                lineDir = ( e2End - e2Start ).GetNormalizedCopy();
            }
            else if ( e2 is ArcEdge2D )
            {
                // The single arc is always handled as the first arc
                e1Arc = (ArcEdge2D) e2;
                // When only e2 is an arc it is moved into e1Arc, but e1End was read before the
                // swap and still holds the first edge's end, so the nearest crossing is still
                // measured from the corner.
                lineStart = e1Start;
                lineDir = ( e1End - e1Start ).GetNormalizedCopy();
            }

            if ( e1Arc != null && e2Arc == null )
            {
                Vector2 p1;
                Vector2 p2;

                if ( Functions.LineIntersectsWithCircle( lineStart, lineDir, e1Arc.Centre, e1Arc.Radius, out p1, out p2 ) )
                {
                    Vector2 v1 = p1 - e1End;
                    Vector2 v2 = p2 - e1End;

                    // Takes whichever circle crossing is nearer e1's end; on equal distances p2 is
                    // taken.
                    if ( v1.Length() < v2.Length() )
                    {
                        intersectPoint = p1;
                    }
                    else
                    {
                        intersectPoint = p2;
                    }

                    edgesIntersect = true;
                }
            }
            else if ( e1Arc != null && e2Arc != null )
            {
                Vector2 p1;
                Vector2 p2;

                if ( Functions.CircleIntersectsWithCircle( e1Arc.Centre, e1Arc.Radius, e2Arc.Centre, e2Arc.Radius, out p1, out p2 ) )
                {
                    Vector2 v1 = p1 - e1End;
                    Vector2 v2 = p2 - e1End;

                    if ( v1.Length( ) < v2.Length( ) )
                    {
                        intersectPoint = p1;
                    }
                    else
                    {
                        intersectPoint = p2;
                    }


                    edgesIntersect = true;
                }
            }
            else if ( Functions.LineLineIntersectionFractions2D( e1Start, e1End, e2Start, e2End, out mua, out mub, tolerence ) )
            {
                intersectPoint = e1Start +  ( e1End - e1Start ) * mua;
                edgesIntersect = true;
            }

            return edgesIntersect;
        }

        /// <summary>
        /// Collects a Clone of every loop of every face, in face order.
        /// </summary>
        public List<Loop2D> GetLoopsAtDepth( double Depth )
        {
            List<Loop2D> result = new List<Loop2D>();

            foreach ( Face2D face in mSolidGeometry.Faces )
            {
                foreach ( Loop2D loop in face.Loops )
                {
                    Loop2D cloneLoop = loop.Clone();

                    result.Add( cloneLoop );
                }
            }

            return result;
        }

        /// <summary>
        /// The list is new but holds the live loop objects, so changes made through it alter
        /// mSolidGeometry.
        /// </summary>
        public List<Loop2D> GetProfileLoops()
        {
	        List<Loop2D> result = new List<Loop2D>();

	        foreach ( Face2D face in mSolidGeometry.Faces )
	        {
		        foreach ( Loop2D loop in face.Loops )
		        {
			        result.Add( loop );
		        }
	        }

	        return result;
        }

        /// <summary>
        /// Empties the loop list of every face while keeping the faces themselves; HasGeometry then
        /// returns false.
        /// </summary>
        public void RemoveAllProfileLoops()
        {
	        List<Loop2D> result = new List<Loop2D>();

	        foreach ( Face2D face in mSolidGeometry.Faces )
	        {
                face.Loops.Clear();
	        }
        }

        /// <summary>
        /// Returns only the live OUTSIDE loops, in face and loop order; INSIDE loops are left out.
        /// </summary>
        public List<Loop2D> GetExternalProfileLoops()
        {
	        List<Loop2D> result = new List<Loop2D>();

	        foreach ( Face2D face in mSolidGeometry.Faces )
	        {
		        foreach ( Loop2D loop in face.Loops )
		        {
                    if ( loop.ProfileType == Profile.ProfileType.OUTSIDE )
			        {
				        result.Add( loop );
			        }
		        }
	        }

	        return result;
        }

        /// <summary>
        /// Picks the outside loop that reaches furthest toward the given side: least X for Left,
        /// greatest X for Right, least Y for Top, greatest Y for Bot. The running extreme carries
        /// over from loop to loop, and a loop is chosen when one of its vertices equals the extreme
        /// at the moment it is visited, so on a tie the later loop wins. For example, with loop A
        /// spanning X 0 to 600 visited before loop B spanning 50 to 400, Left gives A. Returns null
        /// when there is no outside loop.
        /// </summary>
        public Loop2D GetExternalProfileLoop( ProfileSide alignSide )
        {
	        Loop2D resultProfileLoop = null;

	        // Left and Top start from the largest double so the first vertex sets a new minimum;
	        // Right and Bot start from the smallest double for a maximum.
	        double axisPos = alignSide == ProfileSide.Left || alignSide == ProfileSide.Top ? double.MaxValue : double.MinValue;	

	        // Work out which outer profile loop has an edge that best matches the alignment axis requirement
	        //
	        foreach ( Face2D face in mSolidGeometry.Faces )
	        {
		        foreach ( Loop2D loop in face.Loops )
		        {
                    if ( loop.ProfileType == Profile.ProfileType.OUTSIDE )
			        {
				        bool loopFound = false;
    
				        foreach ( Edge2D edge in loop.Edges )
				        {
                            if ( alignSide == ProfileSide.Left )
					        {
						        axisPos = Math.Min( axisPos, edge.StartVertex.Position.X );
						        axisPos = Math.Min( axisPos, edge.EndVertex.Position.X );
    					
						        // Exact equality works here because axisPos was copied from one of
						        // these same coordinates; once the flag is true it stays true for
						        // the rest of the loop.
						        loopFound |= axisPos == edge.StartVertex.Position.X || axisPos == edge.EndVertex.Position.X;
					        }
					        else if ( alignSide == ProfileSide.Right )
					        {
						        axisPos = Math.Max( axisPos, edge.StartVertex.Position.X );
						        axisPos = Math.Max( axisPos, edge.EndVertex.Position.X );
    					
						        loopFound |= axisPos == edge.StartVertex.Position.X || axisPos == edge.EndVertex.Position.X;
					        }
					        else if ( alignSide == ProfileSide.Top )
					        {
						        axisPos = Math.Min( axisPos, edge.StartVertex.Position.Y );
						        axisPos = Math.Min( axisPos, edge.EndVertex.Position.Y );
    					
						        loopFound |= axisPos == edge.StartVertex.Position.Y || axisPos == edge.EndVertex.Position.Y;
					        }
					        else if ( alignSide == ProfileSide.Bot )
					        {
						        axisPos = Math.Max( axisPos, edge.StartVertex.Position.Y );
						        axisPos = Math.Max( axisPos, edge.EndVertex.Position.Y );
    					
						        loopFound |= axisPos == edge.StartVertex.Position.Y || axisPos == edge.EndVertex.Position.Y;
					        }
				        }

				        if ( loopFound )
				        {
					        resultProfileLoop = loop;
				        }
			        }
		        }
	        }

	        return resultProfileLoop;
        }

        private bool PosWithinTolerence( double a, double b )
        {
	        // Strictly less than, so a gap exactly equal to POSITION_TOLERENCE does not count as
	        // within tolerance.
	        return Math.Abs( a-b ) < POSITION_TOLERENCE;
        }

        private bool PosWithinTolerence( double a, double b, double tolerence )
        {
	        return Math.Abs( a-b ) < tolerence;
        }

        /// <summary>
        /// True when two directions differ by less than PARALLEL_TOLERENCE_DEGREES. Both vectors
        /// are scaled to unit length and their angles taken with Atan2(X, Y); measuring from the Y
        /// axis does not change the difference. Opposite directions differ by 180 degrees and fail.
        /// Example: (−5, 0.0001) against (−1, 0) differ by about 0.0011 degrees and pass. FindEdge
        /// calls this only for vectors at least 0.0001 long.
        /// </summary>
        private bool DirWithinTolerence( Vector2 v1, Vector2 v2 )
        {
	        v1 *= ( 1 / v1.Length() );
	        v2 *= ( 1 / v2.Length() );

	        double a1 = Math.Atan2( v1.X, v1.Y );
	        double a2 = Math.Atan2( v2.X, v2.Y );

	        double diff = a1 - a2;
	        diff *= ( 180.0 / Math.PI );

	        return Math.Abs( diff ) < PARALLEL_TOLERENCE_DEGREES;
        }

        /// <summary>
        /// Returns the index of the edge of profileLoop that lies along the horizontal line y =
        /// axisPos and runs in direction dir, or −1 if there is none. Tolerances are tried from
        /// tightest to loosest, and the search stops at the first tolerance that finds any edge.
        /// Among matching edges, the one reaching furthest toward alignSide wins; Left and Right
        /// add a tie rule that prefers a loop neighbour of the current choice.
        /// </summary>
        private int FindEdge( Loop2D profileLoop, ProfileSide alignSide, Vector2 dir, double axisPos )
        {
            int result = -1;

            double foundAxisExtent = 0.0;

            int count = 0;
            // Ladder of position tolerances: 0.000001, 0.00001, 0.0001, 0.001, 0.01 and 0.1.
            // Example: an edge from (120, 0.0004) to (40, 0.0004), tested against axisPos 0, is
            // first matched on the fourth pass, at 0.001.
            double[] edgeAlignmentTolerences = new double[] { POSITION_TOLERENCE, 0.00001, 0.0001, 0.001, PARALLEL_TOLERENCE_DEGREES, MINIMUMSCRIBEHEIGHT };

	        // ***** Try and find the closest edge with a combnation of a tighter and then more loose tolerence *****
	        //
            double maximumCopeGrindRadius = 0.0001;

            // The whole edge scan is repeated for each tolerance, so a later, looser pass can
            // never override a match from a tighter one.
            while ( result == -1 && count < edgeAlignmentTolerences.Length )
	        {
		        double tolerence = edgeAlignmentTolerences[count++];

                for ( int edgeIndex = 0; edgeIndex < profileLoop.Edges.Count; ++edgeIndex )
                {
                    Edge2D edge = profileLoop.Edges[edgeIndex];

			        Vector2 startVec = edge.StartVertex.Position;
			        Vector2 endVec = edge.EndVertex.Position;
			
			        // It's possible that we may have a larger bevel depth than actual thickness such that the starting and ending vertex of an edge
			        // surpass the profile size by a few microns. Therefore, we clamp the values to the profile size / zero , so that the normalised
			        // distance limits will work correctly
			        //
			        startVec.X = Math.Min( startVec.X, ProfileSize.X );
			        startVec.Y = Math.Min( startVec.Y, ProfileSize.Y );	
			        startVec.X = Math.Max( startVec.X, 0 );
			        startVec.Y = Math.Max( startVec.Y, 0 );	

			        endVec.X = Math.Min( endVec.X, ProfileSize.X );
			        endVec.Y = Math.Min( endVec.Y, ProfileSize.Y );		
			        endVec.X = Math.Max( endVec.X, 0 );
			        endVec.Y = Math.Max( endVec.Y, 0 );		

			        bool startOnAxis = false;
			        bool parallel = false;

                    // Either clamped end being near the axis is enough; the parallel test that
                    // follows rules out edges that leave the line.
                    startOnAxis = PosWithinTolerence( startVec.Y, axisPos, tolerence ) || PosWithinTolerence( endVec.Y, axisPos, tolerence );

			        if ( startOnAxis )
			        {
				        Vector2 d = endVec - startVec;

				        // Edges shorter than 0.0001 are accepted as parallel without the angle
				        // test, which would divide by their length.
				        if ( d.Length() < maximumCopeGrindRadius )
                        {
                            parallel = true;
                        }
				        else 
                        {
                            parallel = DirWithinTolerence( d, dir );
                        }
			        }

			        if ( startOnAxis && parallel )
			        {	
				        // v1 to v4 are the edge's least and greatest X and Y after clamping; Left
				        // compares least X, Right greatest X, Top least Y and Bot greatest Y.
				        double v1 = startVec.X < endVec.X ? startVec.X : endVec.X;
				        double v2 = startVec.X > endVec.X ? startVec.X : endVec.X;

				        double v3 = startVec.Y < endVec.Y ? startVec.Y : endVec.Y;
				        double v4 = startVec.Y > endVec.Y ? startVec.Y : endVec.Y;

				        if ( result == -1 )
				        {
					        result = edgeIndex;

					        if ( alignSide == ProfileSide.Left )
					        {
						        foundAxisExtent = v1;
					        }
					        else if ( alignSide == ProfileSide.Right )
					        {
						        foundAxisExtent = v2;
					        }
					        else if ( alignSide == ProfileSide.Top )
					        {
						        foundAxisExtent = v3;
					        }
					        else if ( alignSide == ProfileSide.Bot )
					        {
						        foundAxisExtent = v4;
					        }
				        }
				        else if ( alignSide == ProfileSide.Left && v1 <= foundAxisExtent )
				        {
					        // On an exact tie with the current choice for Left, the candidate
					        // replaces it only when it is the current choice's loop neighbour on
					        // one particular side: the next edge when axisPos is 0, otherwise the
					        // previous edge, wrapping between the first and last edges.
					        bool edgeChangeIsMoreRecentlyGrindable = v1 == foundAxisExtent;

					        if ( edgeChangeIsMoreRecentlyGrindable )
					        {
						        bool xAxis = axisPos == 0.0;
    							
						        bool edgeIsNext = edgeIndex == result + 1 || ( edgeIndex == 0 && result == profileLoop.Edges.Count - 1 );
						        bool edgeIsPrev = edgeIndex == result - 1 || ( edgeIndex == profileLoop.Edges.Count - 1 && result == 0 );
    					
						        if ( ( xAxis && edgeIsNext ) || ( ! xAxis && edgeIsPrev ) )
						        {
							        result = edgeIndex;
							        foundAxisExtent = v1;
						        }
					        }
					        else
					        {
						        result = edgeIndex;
						        foundAxisExtent = v1;
					        }
				        }
				        else if ( alignSide == ProfileSide.Right && v2 >= foundAxisExtent )
				        {
					        bool edgeChangeIsMoreRecentlyGrindable = v2 == foundAxisExtent;

					        if ( edgeChangeIsMoreRecentlyGrindable )
					        {
						        // For Right the tie rule keys on axisPos being equal to
						        // ProfileSize.Y rather than 0, again taking the next edge on that
						        // axis and the previous edge otherwise.
						        bool xAxis = axisPos == ProfileSize.Y;
    							
						        bool edgeIsNext = edgeIndex == result + 1 || ( edgeIndex == 0 && result == profileLoop.Edges.Count - 1 );
						        bool edgeIsPrev = edgeIndex == result - 1 || ( edgeIndex == profileLoop.Edges.Count - 1 && result == 0 );
						        
						        if ( ( xAxis && edgeIsNext ) || ( ! xAxis && edgeIsPrev ) )
						        {
							        result = edgeIndex;
							        foundAxisExtent = v2;
						        }
					        }
					        else
					        {
						        result = edgeIndex;
						        foundAxisExtent = v2;
					        }
				        }
				        else if ( alignSide == ProfileSide.Top && v3 <= foundAxisExtent )
				        {
					        // Top and Bot have no tie rule: with <= and >=, a later edge at the
					        // same extent simply replaces the earlier one.
					        result = edgeIndex;
					        foundAxisExtent = v3;
				        }
				        else if ( alignSide == ProfileSide.Bot && v4 >= foundAxisExtent )
				        {
					        result = edgeIndex;
					        foundAxisExtent = v4;
				        }
			        }
		        }
	        }

	        return result;
        }

        /// <summary>
        /// True as soon as one of the given edges crosses any INSIDE loop. The break only leaves
        /// the loop over that face's loops, but the result cannot go back to false.
        /// </summary>
        public bool EdgesIntersectAnyInnerProfile( List<Edge2D> edges )
        {
	        bool result = false;

	        foreach ( Face2D face in mSolidGeometry.Faces )
	        {
		        foreach ( Loop2D loop in face.Loops )
		        {
                    if ( loop.ProfileType == Profile.ProfileType.INSIDE && EdgesIntersectLoop( edges, loop ) )
			        {
				        result = true;
				        break;
			        }
		        }
	        }

	        return result;
        }

        public bool IsAnyInnerProfileFullyOnSideOfEdges( ProfileSide side, List<Edge2D> edges )
        {
	        bool result = false;

	        bool intersection = EdgesIntersectAnyInnerProfile( edges );


	        return result;
        }

        /// <summary>
        /// Tests every loop edge against every given edge with IntersectsWith at tolerance 0, and
        /// returns true if any pair reports an intersection. The break leaves only the inner loop,
        /// so the remaining loop edges are still tested.
        /// </summary>
        public bool EdgesIntersectLoop( List<Edge2D> edges, Loop2D loop )
        {
    	    bool result = false;

    	    double tolerence = 0.0;

            bool tempIntersect = false;

            for ( int edgeIndex = 0; edgeIndex < loop.Edges.Count; ++edgeIndex )
            {
                Edge2D loopEdge = loop.Edges[edgeIndex];

                foreach ( Edge2D edge in edges )
				{
                    Vector2[] interSectPoints = null;

                    tempIntersect = edge.IntersectsWith( loopEdge, out interSectPoints, tolerence );

                    if ( tempIntersect )
                    {
                        result = true;
                        break;
                    }
				}
            }

	        return result;
        }

        /// <summary>
        /// Finds the first edge of a left or right cope in the outside loop that reaches furthest
        /// to that side. FindEdge locates the edge on the line y = 0 running in −X for Left, or on
        /// y = ProfileSize.Y running in +X for Right, and the result is the edge after it, wrapping
        /// to 0. Example: axis edge 5 of a 6-edge loop gives index 0. Top and Bot throw; if no loop
        /// is found, index stays −1 and false is returned.
        /// </summary>
        public bool FindCopeFirstEdgeIndex( ProfileSide side, out Loop2D profileLoop, out int index )
        {
	        index = -1;

	        if ( side == ProfileSide.Left ||
		         side == ProfileSide.Right )
	        {
		        profileLoop = GetExternalProfileLoop( side );

		        if ( profileLoop != null )
		        {
			        if ( side == ProfileSide.Left )
			        {
                        index = FindEdge( profileLoop, side, new Vector2( -1.0, 0.0 ), 0.0 );
			        }
			        else if ( side == ProfileSide.Right )
			        {
                        index = FindEdge( profileLoop, side, new Vector2( 1.0, 0.0 ), ProfileSize.Y );
			        }

			        if ( index != -1 )
			        {
				        index = ( index + 1 ) % profileLoop.Edges.Count;
			        }
		        }
	        }
	        else
	        {
		        throw new Exception( "FindCopeFirstEdgeIndex - unsupported side: " + side );
	        }

	        return index != -1;
        }

        /// <summary>
        /// Mirror of FindCopeFirstEdgeIndex that uses the opposite axis line (y = ProfileSize.Y in
        /// +X for Left, y = 0 in −X for Right) and steps to the edge before it, so an axis edge at
        /// index 0 gives the last index. For index 1 or more, the modulo has no effect and the
        /// result is index − 1.
        /// </summary>
        public bool FindCopeLastEdgeIndex( ProfileSide side, out Loop2D profileLoop, out int index )
        {
	        index = -1;

	        if ( side == ProfileSide.Left ||
		         side == ProfileSide.Right )
	        {
		        profileLoop = GetExternalProfileLoop( side );

		        if ( profileLoop != null )
		        {
			        if ( side == ProfileSide.Left )
			        {
                        index = FindEdge( profileLoop, side, new Vector2( 1.0, 0.0 ), ProfileSize.Y );
			        }
			        else if ( side == ProfileSide.Right )
			        {
                        index = FindEdge( profileLoop, side, new Vector2( -1.0, 0.0 ), 0.0 );
			        }

			        if ( index != -1 )
			        {
				        if ( index == 0 )
				        {
					        index = profileLoop.Edges.Count - 1;
				        }
				        else
				        {
					        index = ( index - 1 ) % profileLoop.Edges.Count;
				        }
			        }
		        }
	        }
	        else
	        {
		        throw new Exception( "FindCopeLastEdgeIndex - unsupported side: " + side );
	        }

	        return index != -1;
        }

        /// <summary>
        /// Moves outline coordinates along X, or along Y for any other direction value, through
        /// ChopExtendTool.ChopExtendPosition using the left and right origin and distance pairs.
        /// Straight edges are always rebuilt from their processed ends. An arc stays an arc only
        /// when the tool reports neither end as changed and both ends then shift together under the
        /// rules below; otherwise it becomes a straight edge between the new ends. Bevels are
        /// carried over as clones.
        /// </summary>
        public void ChopExtend( double leftOrigin, double leftDistance, double rightOrigin, double rightDistance, ChopExtendDirection direction )
        {
	        if ( direction == ChopExtendDirection.X )
	        { 
		        double edgeChopExtend;
		        bool doChopExtend;

		        foreach ( Face2D face in mSolidGeometry.Faces )
		        {
			        foreach ( Loop2D loop in face.Loops )
			        {
                        for ( int edgeIndex = 0; edgeIndex < loop.Edges.Count; ++edgeIndex )
				        {
					        Edge2D edge = loop.Edges[edgeIndex];

					        Vector2 start = edge.StartVertex.Position;
					        Vector2 end = edge.EndVertex.Position;

					        Bevel2D bevA = edge.BevelA.Clone();
					        Bevel2D bevB = edge.BevelB.Clone();

					        if ( edge is ArcEdge2D )
					        {
						        ArcEdge2D edgeArc = ( ArcEdge2D ) edge;

						        Vector2 centre = edgeArc.Centre;

						        double startXPos = start.X;
						        double endXPos = end.X;

                                double startChopExtend;
                                double endChopExtend;

						        ChopExtendTool.ChopExtendPosition( start.X, out startChopExtend, out doChopExtend, leftOrigin, leftDistance, true, rightOrigin, rightDistance, true, true );
						        bool startAffected = doChopExtend;

						        ChopExtendTool.ChopExtendPosition( end.X, out endChopExtend, out doChopExtend, leftOrigin, leftDistance, true, rightOrigin, rightDistance, true, true );
						        bool endAffected = doChopExtend;

						        // A chopped or extended end turns the arc into a chord between the
						        // new end positions; the centre is not used.
						        if ( startAffected || endAffected )
						        {
							        // The arc ends were chopped/extended, so the arc is replaced by a straight edge
						            start.X = startChopExtend;
						            end.X = endChopExtend;

						            loop.Edges[edgeIndex] = new Edge2D( new Vertex2D( start ), new Vertex2D( end ), bevA, bevB );
						        }
						        else
						        {
							        // Not affected by chop/extend - move the arc with the origins it lies beyond. If only one
							        // end moves the arc is replaced by a straight edge
                                    if ( leftDistance != 0.0 )
					                {
						                // Shift rules when the tool left both ends alone: an arc
						                // with both ends at or past leftOrigin moves as a whole by
						                // leftDistance, centre included. If only one end
						                // qualifies, that end alone moves, and the flag named
						                // startAffected turns the arc into a straight edge.
						                if ( startXPos >= leftOrigin && endXPos >= leftOrigin )
						                {
						                    start.X += leftDistance;
						                    centre.X += leftDistance;
						                    end.X += leftDistance;
						                }
						                else if ( startXPos >= leftOrigin )
						                {
                                            start.X += leftDistance;
                                            startAffected = true;
						                }
						                else if ( endXPos >= leftOrigin )
						                {
                                            end.X += leftDistance;
                                            startAffected = true;
						                }

					                }

					                if ( rightDistance != 0.0 )
					                {
						                // The right shift uses strictly greater than rightOrigin
						                // and is added to any left shift already applied: with
						                // leftDistance 10 and rightDistance 20, an arc past both
						                // origins moves 30 in total.
						                if ( startXPos > rightOrigin && endXPos > rightOrigin )
						                {
						                    start.X += rightDistance;
						                    centre.X += rightDistance;
						                    end.X += rightDistance;
						                }
						                else if ( startXPos > rightOrigin )
						                {
                                            start.X += rightDistance;
                                            startAffected = true;
						                }
						                else if ( endXPos > rightOrigin )
						                {
                                            end.X += rightDistance;
                                            startAffected = true;
						                }
					                }
					                // At this point startAffected records a one-ended move from
					                // either shift, which is why moving a single end turns the arc
					                // into a line.
					                if ( startAffected )
					                {
						                loop.Edges[edgeIndex] = new Edge2D( new Vertex2D( start ), new Vertex2D( end ), bevA, bevB );
					                }
					                else
					                {
                                        loop.Edges[edgeIndex] = new ArcEdge2D( new Vertex2D(start), new Vertex2D(end), centre, edgeArc.Direction, bevA, bevB );
					                }
						        }
					        }
					        else
					        {
						        // The two ends of a straight edge go through the tool
						        // independently; doChopExtend is not read because the edge is
						        // rebuilt either way.
						        ChopExtendTool.ChopExtendPosition( start.X, out edgeChopExtend, out doChopExtend, leftOrigin, leftDistance, true, rightOrigin, rightDistance, true, true );
						        start.X = edgeChopExtend;

						        ChopExtendTool.ChopExtendPosition( end.X, out edgeChopExtend, out doChopExtend, leftOrigin, leftDistance, true, rightOrigin, rightDistance, true, true );
						        end.X = edgeChopExtend;

						        {
							        loop.Edges[edgeIndex] = new Edge2D( new Vertex2D( start ), new Vertex2D( end ), bevA, bevB );
						        }
					        }
				        }
			        }
		        }
	        }
	        else
	        { 
		        double edgeChopExtend;
		        bool doChopExtend;

		        foreach ( Face2D face in mSolidGeometry.Faces )
		        {
			        foreach ( Loop2D loop in face.Loops )
			        {
                        for ( int edgeIndex = 0; edgeIndex < loop.Edges.Count; ++edgeIndex )
				        {
					        Edge2D edge = loop.Edges[edgeIndex];

					        Vector2 start = edge.StartVertex.Position;
					        Vector2 end = edge.EndVertex.Position;

					        Bevel2D bevA = edge.BevelA.Clone();
					        Bevel2D bevB = edge.BevelB.Clone();

					        if ( edge is ArcEdge2D )
					        {
						        ArcEdge2D edgeArc = ( ArcEdge2D ) edge;

						        Vector2 centre = edgeArc.Centre;

						        double startYPos = start.Y;
						        double endYPos = end.Y;

                                double startChopExtend;
                                double endChopExtend;

						        // Same process along Y, feeding Y coordinates to the tool; the
						        // origins and distances keep their left and right names.
						        ChopExtendTool.ChopExtendPosition( start.Y, out startChopExtend, out doChopExtend, leftOrigin, leftDistance, true, rightOrigin, rightDistance, true, true );
						        bool startAffected = doChopExtend;

						        ChopExtendTool.ChopExtendPosition( end.Y, out endChopExtend, out doChopExtend, leftOrigin, leftDistance, true, rightOrigin, rightDistance, true, true );
						        bool endAffected = doChopExtend;

						        if ( startAffected || endAffected )
						        {
							        // The arc ends were chopped/extended, so the arc is replaced by a straight edge
							        start.Y = startChopExtend;
							        end.Y = endChopExtend;

							        loop.Edges[edgeIndex] = new Edge2D( new Vertex2D( start ), new Vertex2D( end ), bevA, bevB );
						        }
                                else
						        {
							        // Not affected by chop/extend - move the arc with the origins it lies beyond. If only one
							        // end moves the arc is replaced by a straight edge
							        if ( leftDistance != 0.0 )
					                {
						                if ( startYPos >= leftOrigin && endYPos >= leftOrigin )
						                {
						                    start.Y += leftDistance;
						                    centre.Y += leftDistance;
						                    end.Y += leftDistance;
						                }
						                else if ( startYPos >= leftOrigin )
						                {
                                            start.Y += leftDistance;
                                            startAffected = true;
						                }
						                else if ( endYPos > leftOrigin )
						                {
                                            end.Y += leftDistance;
                                            startAffected = true;
						                }
					                }

					                if ( rightDistance != 0.0 )
					                {
						                if ( startYPos > rightOrigin && endYPos > rightOrigin )
						                {
						                    start.Y += rightDistance;
						                    centre.Y += rightDistance;
						                    end.Y += rightDistance;
						                }
						                else if ( startYPos > rightOrigin )
						                {
                                            start.Y += rightDistance;
                                            startAffected = true;
						                }
						                else if ( endYPos > rightOrigin )
						                {
                                            end.Y += rightDistance;
                                            startAffected = true;
						                }
					                }

						            if ( startAffected )
						            {
							            loop.Edges[edgeIndex] = new Edge2D( new Vertex2D( start ), new Vertex2D( end ), bevA, bevB );
						            }
						            else
						            {
                                        loop.Edges[edgeIndex] = new ArcEdge2D( new Vertex2D(start), new Vertex2D(end), centre, edgeArc.Direction, bevA, bevB );
						            }
						        }
					        }
					        else
					        {
						        ChopExtendTool.ChopExtendPosition( start.Y, out edgeChopExtend, out doChopExtend, leftOrigin, leftDistance, true, rightOrigin, rightDistance, true, true );
						        start.Y = edgeChopExtend;

						        ChopExtendTool.ChopExtendPosition( end.Y, out edgeChopExtend, out doChopExtend, leftOrigin, leftDistance, true, rightOrigin, rightDistance, true, true );
						        end.Y = edgeChopExtend;

						        {
							        loop.Edges[edgeIndex] = new Edge2D( new Vertex2D( start ), new Vertex2D( end ), bevA, bevB );
						        }
					        }
				        }
			        }
		        }
	        }
        }

        /// <summary>
        /// Builds a GraphicsPath with one closed figure per loop; the caller owns it and must
        /// dispose it. Each arc is added on the square of side 2r around its centre, starting at
        /// the angle of its start point and sweeping SignedAngleDegrees; for example, centre (50,
        /// 20) and radius 10 give bounds (40, 10, 20, 20). Arcs of zero radius add nothing, but
        /// within a figure GDI+ joins consecutive segments with straight lines, so the next segment
        /// still connects.
        /// </summary>
        internal GraphicsPath GetOutlinePath( )
        {
            GraphicsPath path = new GraphicsPath();

            foreach ( Face2D face in mSolidGeometry.Faces )
            {
                foreach ( Loop2D loop in face.Loops )
                {
                    path.StartFigure();

                    foreach ( Edge2D edge in loop.Edges )
                    {
                        if ( edge is ArcEdge2D )
						{
                            ArcEdge2D arcEdge = (ArcEdge2D) edge;

                            double radius = arcEdge.Radius;

                            if ( radius != 0 )
                            {
                                RectangleF bounds = new RectangleF( arcEdge.Centre, SizeF.Empty );

                                bounds.Inflate( (float) radius, (float) radius );

                                Vector2 radialVec = arcEdge.StartVertex.Position - arcEdge.Centre;

                                // Atan2(Y, X) converted to degrees matches the GDI+ convention of
                                // angles measured from the +X axis toward +Y.
                                double initialAngle = Math.Atan2( radialVec.Y, radialVec.X );
                                initialAngle *= 180.0 / Math.PI;

                                path.AddArc( bounds, (float) initialAngle, (float) arcEdge.SignedAngleDegrees );
                            }
						}
						else
						{
							path.AddLine( edge.StartVertex.Position, edge.EndVertex.Position );
						}
                    }

                    path.CloseFigure();
                }
            }

            return path;
        }

        /// <summary>
        /// DrawProfile calls this before the lines, so bevel bands and edges drawn later sit on top
        /// of the fill.
        /// </summary>
        internal void FillOutlineGeometry( Graphics graphics )
        {
            using ( GraphicsPath path = GetOutlinePath() )
            {
                graphics.FillPath( Brushes.WhiteSmoke, path );
            }
        }

        /// <summary>
        /// Draws every edge with a zero-width pen, which GDI+ renders one device pixel wide. For an
        /// edge with a nearside bevel, it first fills the band between the edge and the bevel's
        /// inner contour with Palette.BevelBrush, then draws the edge in the bevelled colour. For
        /// arcs, the contour flag is set for outside loops running anticlockwise and inside loops
        /// running clockwise; for straight edges, it is set for inside loops.
        /// </summary>
        internal void DrawOutlineGeometry( Graphics graphics )
        {
            using ( Pen edgePen = new Pen( Palette.PieceEdge, 0 ) )
            {
                using ( Pen edgeBevelledPen = new Pen( Palette.PieceEdgeBevelled, 0 ) )
                {
                    foreach ( Face2D face in mSolidGeometry.Faces )
                    {
                        foreach ( Loop2D loop in face.Loops )
                        {
                            bool outsideProfile = loop.ProfileType == Profile.ProfileType.OUTSIDE;

                            foreach ( Edge2D edge in loop.Edges )
                            {
                                bool flipContour = false;

						        if ( edge is ArcEdge2D )
						        {
							        ArcEdge2D edgeArc = ( ArcEdge2D ) edge;
							        double radius = edgeArc.Radius;

							        RectangleF bounds = new RectangleF( edgeArc.Centre, SizeF.Empty );
							        bounds.Inflate( ( float ) radius, ( float ) radius );

							        Vector2 radialVec = edgeArc.StartVertex.Position - edgeArc.Centre;
							        double initialAngle = edgeArc.StartAngleDegrees;
							        double initialAngleRad = ( initialAngle * Math.PI ) / 180;

							        if ( edge.HasNearsideBevel() )
							        {
								        // Account for reversal of outside edges due to the way the eAST fab data writer handles arc direction
                                        if ( outsideProfile && edgeArc.Direction == CurveDirection.AntiClockwise )
								        {
									        flipContour = ! flipContour;
								        }
								        else if ( ! outsideProfile && edgeArc.Direction == CurveDirection.Clockwise )
								        {
									        flipContour = ! flipContour;
								        }

                                        double bevelDepth = mFaceType == FaceType.WebFront || mFaceType == FaceType.WebRear ? mParentPiece.OriginalPiece.Section.WebThickness : mParentPiece.OriginalPiece.Section.FlangeThickness;
                                        // The cut-in distance is measured with the full plate
                                        // thickness, so the band shows the full cut-in; for
                                        // example, radius 30 with a cut-in of 5 gives an inner arc
                                        // of radius 25.
                                        double innerContourLength = edgeArc.GetNearsideBevelCutInDistance( bevelDepth, flipContour );

								        RectangleF innerBounds = new RectangleF( edgeArc.Centre, SizeF.Empty );
								        innerBounds.Inflate( ( float ) radius - ( float) innerContourLength, ( float ) radius - ( float) innerContourLength );

								        Vector2 start = edge.StartVertex.Position;
                                        Vector2 end = edge.EndVertex.Position;

								        Vector2  outerA;
						                Vector2  outerB;

								        edgeArc.GetNearsideBevelInnerContourStartEnd( bevelDepth, flipContour, out outerA, out outerB );

								        // Band outline: the outer arc forward, a line to outerB,
								        // the inner arc swept back over the same angle, then a
								        // line from outerA to the start.
								        using ( GraphicsPath gpath = new GraphicsPath() )
                                        {
                                            gpath.AddArc( bounds, ( float ) initialAngle, ( float ) edgeArc.SignedAngleDegrees );
							                gpath.AddLine( end, outerB );
							                gpath.AddArc( innerBounds, ( float ) (initialAngle+edgeArc.SignedAngleDegrees), ( float ) (-edgeArc.SignedAngleDegrees) );
							                gpath.AddLine( outerA, start );

                                            graphics.FillPath( Palette.BevelBrush, gpath );
                                        }

                                        graphics.DrawArc( edgeBevelledPen, bounds, ( float ) initialAngle, ( float ) edgeArc.SignedAngleDegrees );
							        }
							        else if ( bounds.Size.Height > 0f || bounds.Size.Width > 0f )
							        {
                                        graphics.DrawArc( edgePen, bounds, ( float ) initialAngle, ( float ) edgeArc.SignedAngleDegrees );
							        }
						        }
						        else
						        {
							        if ( edge.HasNearsideBevel() )
							        {
								        // Account for reversal of outside edges due to the way the eAST fab data writer handles arc direction
								        if ( ! outsideProfile )
								        {
									        flipContour = ! flipContour;
								        }

                                        double bevelDepth = mFaceType == FaceType.WebFront || mFaceType == FaceType.WebRear ? mParentPiece.OriginalPiece.Section.WebThickness : mParentPiece.OriginalPiece.Section.FlangeThickness;

								        Vector2 start = edge.StartVertex.Position;
                                        Vector2 end = edge.EndVertex.Position;

								        Vector2  outerA;
						                Vector2  outerB;

								        edge.GetNearsideBevelInnerContourStartEnd( bevelDepth, flipContour, out outerA, out outerB );

								        // The quadrilateral start, outerA, outerB, end is filled
								        // as the straight edge's bevel band.
								        using ( GraphicsPath gpath = new GraphicsPath() )
                                        {
						                    gpath.StartFigure( );

								            gpath.AddLine( start, outerA  );
								            gpath.AddLine( outerA, outerB );
								            gpath.AddLine( outerB, end );
								            gpath.AddLine( end, start );

						                    gpath.CloseFigure( );

                                            graphics.FillPath( Palette.BevelBrush, gpath );
                                        }

                                        graphics.DrawLine( edgeBevelledPen, edge.StartVertex.Position, edge.EndVertex.Position );
							        }
							        else
							        {
                                        graphics.DrawLine( edgePen, edge.StartVertex.Position, edge.EndVertex.Position );
							        }
						        }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Whitens the band inside the outline where centres of holes of diameter holeDiameter
        /// would be too close to an edge. The pen is 2 × DistanceFromEdgeCoefficient × holeDiameter
        /// wide and centred on the path, so half of it (coefficient × diameter) falls inside the
        /// outline, and the clip removes the outside half. That half width equals the distance at
        /// or below which HoleCentreIsClashing reports a clash for a hole of that diameter.
        /// Example: coefficient 1.5 and diameter 20 give a pen 60 wide and a band 30 wide.
        /// </summary>
        internal void DrawLimits( Graphics graphics, double holeDiameter )
        {
            // fill needed to clip limits
            using ( GraphicsPath path = GetOutlinePath() )
            {
                using ( Region pathRegion = new Region( path ) )
                {
                    // The clip is saved before the outline region is intersected with it, and
                    // restored at the end so later drawing is not restricted.
                    Region prevClip = graphics.Clip;

                    // restrict graphics in the current draw scope to outline
                    pathRegion.Intersect( prevClip );

                    graphics.Clip = pathRegion;

                    using ( Pen limitPen = new Pen( Color.White ) )
                    {
                        limitPen.Width = 2 * mParentPiece.DistanceFromEdgeCoefficient * ( float ) holeDiameter;
                        // Round joins keep the band a constant width around corners.
                        limitPen.LineJoin = LineJoin.Round;

                        // see http://msdn2.microsoft.com/en-us/library/system.drawing.pen.width.aspx
                        // pen width is + width_units / 2
                        //
                        graphics.DrawPath( limitPen, path );
				
                        // The same wide pen is drawn along both Y positions of each internal
                        // plate, marking a band on either side of each plate line.
                        foreach ( double d in mInternalPlates.SelectMany( x => new [] {x.Positions.First,x.Positions.Second}))
                        {
                            float f = ( float ) d;

                            graphics.DrawLine( limitPen, 0, f, ( float ) mProfileSize.X, f );
                        }
                    }
				
                    graphics.Clip = prevClip;
                }
            }
        }

        internal void ClearDebugPoints( )
        {
        }

        internal void AddDebugPoint( Vector2 pos, Color color, double radius = -1 )
        {
        }

        internal void DrawDebugRenderPrimitives( Graphics graphics, List<PieceViewDebugRenderPrimitive> debugRenderPrimitives )
        {
        }

	    [ Conditional( "DEBUG" ) ]
        internal void DrawDebug( Graphics graphics )
        {
        }

        /// <summary>
        /// Draws the whole face in layers. First comes a background rectangle spanning the face's Y
        /// extents under the origin translation, with an optional green origin marker. Then the
        /// outline fill, chain centre lines, and internal plates and root radius lines clipped to
        /// the outline. The outline edges and bevel bands come last.
        /// </summary>
        internal void DrawProfile( Graphics graphics, bool drawOriginMarker )
        {
            // Only the background rectangle and the origin marker use the origin translation; the
            // transform is restored before any outline drawing.
            Matrix oldMatrix = graphics.Transform;

            graphics.TranslateTransform( mOriginMarker.X, mOriginMarker.Y );

            // A non zero origin marker Y flips the profile rectangle above the origin
            bool flipProfileView = mOriginMarker.Y != 0f;

            double ymin, ymax;

            GetYExtents( out ymin, out ymax );

            RectangleF profileRect;

            if ( flipProfileView )
            {
                // The flipped case places the rectangle directly above ymin: with ymin 0 and ymax
                // 200 it spans y −200 to 0, otherwise 0 to 200.
                profileRect = new RectangleF( 0.0f, ( float ) ( ymin - ( ymax - ymin ) ), ( float ) mProfileSize.X, ( float ) ( ymax - ymin ) );
            }
            else
            {
                profileRect = new RectangleF( 0.0f, ( float ) ymin, ( float ) mProfileSize.X, ( float ) ( ymax - ymin ) );
            }

            graphics.FillRectangle( Brushes.MintCream, profileRect );

            using ( Pen p = new Pen( Palette.RemovedMaterialEdges, 0 ) )
            {
                graphics.DrawRectangle( p, profileRect );
            }

            {
                if ( drawOriginMarker )
                {
                    // Marker size follows the parent's drawing scale: a scale of 600 gives 2-unit
                    // squares, drawn at the origin and diagonally opposite it, inside an outline
                    // twice that size.
                    float originMarkerScale = mParentPiece.DrawingScale / 300;

                    graphics.FillRectangle( Brushes.Green, 0, 0, originMarkerScale, originMarkerScale );
                    graphics.FillRectangle( Brushes.Green, -originMarkerScale, -originMarkerScale, originMarkerScale, originMarkerScale );

                    using ( Pen pen = new Pen( Color.Green, 0 ) )
                    {
                        graphics.DrawRectangle( pen, -originMarkerScale, -originMarkerScale, 2 * originMarkerScale, 2 * originMarkerScale );
                    }
                }
            }

            graphics.Transform = oldMatrix;

            // Layer order: outline fill, centre lines, internal plates and root radius lines, then
            // edges last so nothing covers them.
            FillOutlineGeometry( graphics );

            using ( Pen centreLinePen = new Pen( Color.Black, 0 ) )
            {
                // Centre lines run past both ends of the profile by DrawingScale / 150, for
                // example 4 units at a scale of 600.
                float dashScale = mParentPiece.DrawingScale / 150;

                centreLinePen.DashPattern = mParentPiece.ChainPattern;

                foreach ( float yPos in mCentreLines )
                {
                    float d = ( float ) yPos;

                    graphics.DrawLine( centreLinePen, -dashScale, d, ( float ) mProfileSize.X + dashScale, d );
                }
            }
            
            // Branch is to make sure dot style dash lines are antialised
            GraphicsState oldState = graphics.Save();

            graphics.SmoothingMode = SmoothingMode.Default;
            graphics.PixelOffsetMode = PixelOffsetMode.Default;

            Color limitColor = Color.FromArgb( 128, 64, 64 );

            using ( Pen limitLinePen = new Pen( limitColor, 0 ) )
            {
                using ( Pen internalPlatePen = new Pen( Color.Black, 0 ) )
                {
                    using ( Pen unselectedInternalPlatePen = new Pen( Color.Black, 0 ) )
                    {
                        internalPlatePen.DashPattern = mParentPiece.DashPattern;

                        // Plates and root radius lines are clipped to the outline, so they stop
                        // where the outline has been cut away.
                        Region oldClip = graphics.Clip;

                        using ( GraphicsPath gp = GetOutlinePath( ) )
                        {
                            using ( Region r = new Region( gp ) )
                            {
                                r.Intersect( oldClip );

                                graphics.Clip = r;

                                foreach ( InternalPlateDef internalPlate in mInternalPlates )
                                {
                                    float startYMarker = ( float ) internalPlate.Positions.First;
                                    float endYMarker = ( float ) internalPlate.Positions.Second;

                                    float stringYOffset = Math.Abs( endYMarker - startYMarker );

                                    // Each plate is drawn as a full-length rectangle from its
                                    // first to its second Y position.
                                    RectangleF internalPlateRect = new RectangleF( 0.0f, startYMarker, ( float ) mProfileSize.X, endYMarker - startYMarker );

                                    StringFormat sf = new StringFormat( );

                                    sf.Alignment = StringAlignment.Center;

                                    sf.LineAlignment = StringAlignment.Center;

                                    sf.FormatFlags = StringFormatFlags.NoClip;

                                    // When InternalPlatesVisible is set, the plate is filled grey
                                    // with a solid outline; otherwise only a dashed outline is
                                    // drawn.
                                    if ( mInternalPlatesVisible )
                                    {
                                        graphics.FillRectangle( Brushes.LightGray, internalPlateRect );
                                        graphics.DrawRectangle( unselectedInternalPlatePen, internalPlateRect );
                                    }
                                    else
                                    {
                                        graphics.DrawRectangle( internalPlatePen, internalPlateRect );
                                    }
                                }

                                // Root radius lines use the parent's dot pattern and limitColor,
                                // and run the full profile length.
                                limitLinePen.DashPattern = mParentPiece.DotPattern;

                                foreach ( double limitLine in mRootRadiusLines )
                                {
                                    float d = ( float ) limitLine;

                                    graphics.DrawLine( limitLinePen, 0, d, ( float ) mProfileSize.X, d );
                                }

                                graphics.Clip = oldClip;
                            }
                        }
                    }
                }
            }
            
            // Restores the smoothing and pixel offset settings before the edges are drawn.
            graphics.Restore( oldState );
            
            DrawOutlineGeometry( graphics );
        }

        /// <summary>
        /// Draws the marker on a hole. Rear-side holes swap the left and right threaded markers.
        /// The arm half-length is 1.25 × radius for countersunk holes and 1.5 × radius otherwise,
        /// so a diameter of 20 gives 12.5 or 15. Regular, pop mark, slot, square and blind holes
        /// get a plus cross, countersunk holes one diagonal (a full X on the rear side), and
        /// threaded holes four 45-degree ticks starting at the hole edge. Other types, such as
        /// SquareSlot, get no marker.
        /// </summary>
        private void DrawHoleSymbol( Graphics graphics, Pen pen, PointF position, float diameter, HoleType holeType, bool rearSide )
        {
            // Swap left and right threaded symbols for rear side holes
            if ( rearSide )
            {
                if ( holeType == HoleType.RightThreaded )
                {
                    holeType = HoleType.LeftThreaded;
                }
                else if ( holeType == HoleType.LeftThreaded )
                {
                    holeType = HoleType.RightThreaded;
                }
            }

            float radius = diameter / 2.0f;

            if ( holeType == HoleType.CounterSunk )
            {
                radius *= 1.25f;
            }
            else
            {
                radius *= 1.5f;
            }

            switch ( holeType )
            {
                case HoleType.Regular:
                case HoleType.PopMark:
                case HoleType.Slot:
                case HoleType.Square:
                case HoleType.BlindHole:
                {
                    graphics.DrawLine( pen, position.X - radius, position.Y, position.X + radius, position.Y );
                    graphics.DrawLine( pen, position.X, position.Y - radius, position.X, position.Y + radius );
                    break;
                }

                case HoleType.CounterSunk:
                {
                    graphics.DrawLine( pen, position.X + radius, position.Y - radius, position.X - radius, position.Y + radius );

                    if ( rearSide )
                    {
                        graphics.DrawLine( pen, position.X - radius, position.Y - radius, position.X + radius, position.Y + radius );
                    }

                    break;
                }
                    
                 case HoleType.LeftThreaded:
                 case HoleType.RightThreaded:
                {
                    // Ticks start at the hole radius and run a quarter of the diameter along each
                    // axis: a diameter of 20 gives ticks that start 10 from the centre and run 5
                    // across and 5 sideways.
                    float holeSize = diameter / 2.0f;
                    float threateSize = diameter / 2.0f;
                    float xyOffset = threateSize * 0.5f;

                    // The two handednesses differ only in the slant of each tick, which makes
                    // their patterns mirror images of each other.
                    if ( holeType == HoleType.LeftThreaded )
                    {
                        // Lines for left side
                        graphics.DrawLine( pen, position.X + holeSize, position.Y, position.X + holeSize + xyOffset, position.Y + xyOffset);
                        graphics.DrawLine( pen, position.X - holeSize, position.Y, position.X - holeSize - xyOffset, position.Y - xyOffset);
                        
                        // Lines for right side
                        graphics.DrawLine( pen, position.X, position.Y + holeSize, position.X - xyOffset, position.Y + holeSize + xyOffset);
                        graphics.DrawLine( pen, position.X, position.Y - holeSize, position.X + xyOffset, position.Y - holeSize - xyOffset);
                    }
                    else
                    {
                        // Lines for left side
                        graphics.DrawLine( pen, position.X + holeSize, position.Y, position.X + holeSize + xyOffset, position.Y - xyOffset);
                        graphics.DrawLine( pen, position.X - holeSize, position.Y, position.X - holeSize - xyOffset, position.Y + xyOffset);
                        
                        // Lines for right side
                        graphics.DrawLine( pen, position.X, position.Y + holeSize, position.X + xyOffset, position.Y + holeSize + xyOffset);
                        graphics.DrawLine( pen, position.X, position.Y - holeSize, position.X - xyOffset, position.Y - holeSize - xyOffset);
                    }
                    break;
                }
            }
        }

        internal bool HoleVisibleFromOtherSide()
        {
            // Only webFront and webRear are visible so check only for those faceTypes.

            switch ( mParentPiece.ShapeType )
            {	
                case ShapeType.UniversalBeam:
                case ShapeType.UniversalColumn:
                case ShapeType.AsymmetricBeamSection:
                case ShapeType.RolledSteelChannels:
                case ShapeType.ParallelFlangeChannels:
		        {
			        return (mFaceType == FaceType.WebFront || mFaceType == FaceType.WebRear);
                }

                case ShapeType.SquareHollowSection:
                case ShapeType.RectangularHollowSection:
		        {
					return false;
                }

                default:
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Drawn only on the parent's stamp face and only when there is stamp text; the text is
        /// placed at the stamp position, rotated by the negated stamp angle, and the previous
        /// transform is then restored.
        /// </summary>
        internal void DrawStamp( Graphics graphics )
        {
            if ( ! String.IsNullOrEmpty( mParentPiece.StampText ) && mFaceType == mParentPiece.StampFace )
            {
                Matrix oldMatrix = graphics.Transform;

                graphics.TranslateTransform( ( float ) mParentPiece.StampPosition.X, ( float ) mParentPiece.StampPosition.Y );
                graphics.RotateTransform( - (float) mParentPiece.StampTextAngle );

                graphics.DrawString( mParentPiece.StampText, mParentPiece.DrawFont, Brushes.Black, PointF.Empty );

                graphics.Transform = oldMatrix;            
            }
        }

        /// <summary>
        /// Draws the scribes of this face. A text part is drawn when it has a name that does not
        /// start with "$" and is taller than MINIMUMSCRIBEHEIGHT, using a world-unit font whose
        /// size equals the text height; its measured size is stored in RenderedSize, which
        /// PickScribes uses to build text hit boxes. Contours are drawn as polylines through their
        /// tessellated points: a selected part with the 2-wide selected pen, a part of a selected
        /// scribe with the thin selected pen, and other parts with the scribe pen.
        /// </summary>
        internal void DrawScribes( Graphics graphics )
        {
            double changeTolerence = 5.0f / mParentPiece.ViewScale;

            using ( Pen scribePen = new Pen( Palette.Scribe ) )
            {
                using ( Pen pickedScribePen = new Pen( Palette.Selected, 2 ) )
                {
                    using ( Pen copeLabelPen = new Pen( Palette.Selected ) )
                    {
                        scribePen.LineJoin = LineJoin.Bevel;
                        pickedScribePen.LineJoin = LineJoin.Bevel;
                        copeLabelPen.LineJoin = LineJoin.Bevel;

                        foreach ( Scribe scribe in mParentPiece.Scribes.Where( x => x.Face == mFaceType ) )
                        {
                            foreach ( ScribePart scribePart in scribe.Parts )
                            {
                                if ( scribePart.Text != null && ! String.IsNullOrEmpty( scribePart.Text.Name ) && ! scribePart.Text.Name.StartsWith( "$" ) && scribePart.Text.Height > MINIMUMSCRIBEHEIGHT )
                                {
                                    Matrix oldMatrix = graphics.Transform;

                                    Font font = new Font( mParentPiece.FontFamily, ( float ) scribePart.Text.Height, GraphicsUnit.World );
                                    Brush textBrush = Palette.ScribeBrush;

                                    if ( scribePart.Selected || scribe.Selected )
                                    {
                                        textBrush = Palette.SelectedBrush;
                                    }

                                    graphics.TranslateTransform( ( float ) scribePart.Text.Position.X, ( float ) scribePart.Text.Position.Y );
                                    // The rotation is negated around the text position, the same
                                    // convention DrawStamp uses and PickScribes matches with a
                                    // negative angle.
                                    graphics.RotateTransform( -( float ) scribePart.Text.Angle );

                                    graphics.DrawString( scribePart.Text.Name, font, textBrush, PointF.Empty );

                                    SizeF stringSize = graphics.MeasureString( scribePart.Text.Name, font );

                                    scribePart.Text.RenderedSize = new Vector2( stringSize.Width, stringSize.Height );

                                    graphics.Transform = oldMatrix;
                                }

                                if ( scribePart.Contour.Edges.Count > 0 )
                                {
                                    List<Vector2> points = scribePart.Contour.GetTessellatedPoints();

                                    PointF[] pts = points.Select( x => new PointF( ( float ) x.X, ( float ) x.Y ) ).ToArray();

                                    if ( scribePart.Selected )
                                    {
                                        graphics.DrawLines( pickedScribePen, pts );
                                    }
                                    else if ( scribe.Selected )
                                    {
                                        graphics.DrawLines( copeLabelPen, pts );
                                    }
                                    else
                                    {
                                        graphics.DrawLines( scribePen, pts );
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws each split of this face as a chain of segments, each styled by its start point's
        /// power code: CUT points in solid purple 2 wide, others dashed. A segment whose start
        /// point has a radius above MINIMUMSCRIBEHEIGHT is drawn as an arc through both points when
        /// a centre is found, and as a straight line otherwise.
        /// </summary>
        internal void DrawSplits( Graphics graphics )
        {
            double changeTolerence = 5.0f / mParentPiece.ViewScale;

            using ( Pen cutPen = new Pen( Color.Purple, 2 ) )
            {
                using ( Pen markPen = new Pen( Color.Purple, 2 ) )
                {
                    using ( Pen pickedCutPen = new Pen( Color.DarkBlue ) )
                    {
                        markPen.DashStyle = DashStyle.Dash;

                        foreach ( Split split in mParentPiece.Splits.Where( x => x.Face == mFaceType ) )
                        {
                            if ( split.Points.Count > 1 )
                            {
                                // Convert the points to core windows equivalent
                                PointF[] pts = split.Points.Select( x => new PointF( ( float ) x.Position.X, ( float ) x.Position.Y ) ).ToArray();

                                for ( int v = 0; v < pts.Count( ) - 1; ++v )
                                {
                                    Pen pen;
                                    
                                    if ( split.Points[v].PowerCode== DstvUtility.SLPowerCode.CUT )
                                    {
                                        pen = cutPen;
                                    }
                                    else
                                    {
                                        pen = markPen;
                                    }

                                    double radius = Math.Abs( split.Points[v].Radius );

                                    if ( radius > MINIMUMSCRIBEHEIGHT )
                                    {
                                        double cx,cy;

                                        bool ok = StruCam.Geometry.FindCentreFromRadiusAndTwoPoints( split.Points[v].Position.X, split.Points[v].Position.Y, split.Points[v + 1].Position.X, split.Points[v + 1].Position.Y, split.Points[v].Radius, out cx, out cy );

                                        if ( ok )
                                        {
                                            double a1 = Math.Atan2( split.Points[v].Position.Y - cy, split.Points[v].Position.X - cx );
                                            double a2 = Math.Atan2( split.Points[v + 1].Position.Y - cy, split.Points[v + 1].Position.X - cx );

                                            // Atan2 returns angles in −π to π, so a sweep across
                                            // the ±π seam is unwrapped. For a positive radius, a1
                                            // 170° with a2 −170° turns a2 into 190°, a +20° sweep.
                                            // For a negative radius, a1 −170° with a2 170° turns
                                            // a1 into 190°, a −20° sweep.
                                            if ( split.Points[v].Radius < 0 )
                                            {
                                                if ( a1 < a2 && a1*a2<0 )
                                                {
                                                    a1 += 2 * Math.PI;
                                                }
                                                else if ( Math.Abs( a2 - Math.PI ) < 0.001 && a1 > -0.001 )
                                                {
                                                    a2 = -Math.PI;
                                                }
                                            }
                                            else  
                                            {
                                                if ( a1 > a2 && a1*a2<0 )
                                                {
                                                    a2 += 2*Math.PI;
                                                }
                                                else if ( Math.Abs( a1 - Math.PI ) < 0.001 && a2 > -0.001 )
                                                {
                                                    a1 = -Math.PI;
                                                }
                                            }

                                            // Bounds and angles are truncated to whole units
                                            // before drawing: a centre x of 10.7 with radius 5.2
                                            // gives a left edge of 5 and a width of 10, and the
                                            // sweep is the difference of the truncated angles.
                                            int ox = ( ( int ) ( cx - radius ) );
                                            int oy = ( ( int ) ( cy - radius ) );
                                            int sw = ( ( int ) ( 2 * radius ) );
                                            int sh = ( ( int ) ( 2 * radius ) );
                                            int sa = ( ( int ) ( 180 / Math.PI * a1 ) );
                                            int ea = ( ( int ) ( 180 / Math.PI * a2 ) );
                                            int sd = (int) ( ea - sa );

                                            graphics.DrawArc( pen, ox, oy, sw, sh, sa, sd );
                                        }
                                        else
                                        {
                                            graphics.DrawLine( pen, pts[v], pts[v+1]);
                                        }
                                    }
                                    else
                                    {
                                        graphics.DrawLine( pen, pts[v], pts[v+1]);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws this face's holes first. Then, when HoleVisibleFromOtherSide allows, it draws the
        /// opposite face's holes other than pop marks, at their positions mirrored across the face
        /// width. Own holes are coloured as selected, partly selected (new hole edit tool, hole
        /// selected through grouping or not as an array), highlighted (limits shown and centre
        /// clashing) or selectable. Rear holes are not-selectable when selected as an array and
        /// rear-selectable otherwise.
        /// </summary>
        internal void DrawHoles( Graphics graphics )
        {
            Brush selectableBrush = Palette.SelectableBrush;
            Brush selectableRearBrush = Palette.SelectableRearFaceBrush;
            Brush selectedBrush = Palette.SelectedBrush;
            Brush partialSelectedBrush = Palette.PartialSelectedBrush;
            Brush notSelectableBrush = Palette.NotSelectableBrush;
            Brush hilightedBrush = Palette.HiLightedBrush;

            using ( Pen selectablePen = new Pen( Palette.Selectable , 0.0f) )
            {
                using ( Pen selectableRearPen = new Pen( Palette.SelectableRearFace, 0.0f ) )
                {
                    using ( Pen notSelectablePen = new Pen( Palette.NotSelectable, 0.0f ) )
                    {
                        using ( Pen partialSelectedPen = new Pen( Palette.PartialSelected, 0.0f ) )
                        {
                            using ( Pen selectedPen = new Pen( Palette.Selected, 0.0f ) )
                            {
                                using ( Pen hiLightedPen = new Pen( Palette.HiLighted, 0.0f ) )
                                {
                                    foreach ( HoleView hole in mParentPiece.Holes.Where( x => x.Face == this.FaceType ) )
                                    {
                                        Brush brush;
                                        Pen edgePen;

                                        if ( hole.Selected )
                                        {
									        if ( ! CamForm.UseNewHoleEditTool )
									        {
										        brush = selectedBrush;
										        edgePen = selectedPen;
									        }
									        else
									        {
										        // If the group was selected from holes, we use the other color
										        // Else if the group was selected from a hole, we use the full selected color
										        //
										        if ( hole.WasSelectedDueToGrouping || ! hole.SelectedArray )
										        {
											        brush = partialSelectedBrush;
											        edgePen = partialSelectedPen;
										        }
										        else
										        {
											        brush = selectedBrush;
											        edgePen = selectedPen;
										        }
									        }
                                        }
                                        else if ( mParentPiece.DisplayLimits && HoleCentreLineIsClashing( hole ) )
                                        {
                                            brush = hilightedBrush;
                                            edgePen = hiLightedPen;
                                        }
                                        else
                                        {
                                            brush = selectableBrush;
                                            edgePen = selectablePen;
                                        }

                                        DrawHole( graphics, hole, brush, edgePen, false, false );
                                    }

                                    // Draw rear faces as selectable / notSelectable based on whether it is selected or not.

                                    bool visibleFromOtherSide = HoleVisibleFromOtherSide();
                                    
                                    if ( visibleFromOtherSide )
                                    {                                        
                                        FaceType oppositeFace = FaceTypeFunctions.GetSharedFaceType( mFaceType );

					                    Pen edgePen;

                                        foreach ( HoleView hole in mParentPiece.Holes.Where( x => x.Face == oppositeFace && ! ( x.HoleType == HoleType.PopMark ) ) )
                                        {
                                            Vector2 rearPos = hole.Position;
                                            Vector2 rearSlotEnd = hole.SlotEndPosition;

                                            // Mirroring across the width: with ProfileSize.Y 200,
                                            // a rear hole at y 50 is drawn at 150; X is unchanged.
                                            rearPos.Y = mProfileSize.Y - rearPos.Y;
                                            rearSlotEnd.Y = mProfileSize.Y - rearSlotEnd.Y;

                                            // A temporary HoleView carries the mirrored positions
                                            // so DrawHole can be reused; the real hole's position
                                            // values are only read.
                                            HoleView pseudoHole = new HoleView( mParentPiece, oppositeFace, hole.HoleType, hole.Diameter, rearPos, rearSlotEnd, hole.Depth, hole.HeadDiameter, hole.CountersunkBored );

					                        Brush rearBrush;

                                            if ( hole.SelectedArray )
                                            {
							                    rearBrush = notSelectableBrush;
							                    edgePen = notSelectablePen;
                                            }
                                            else                                                    
                                            {
							                    rearBrush = selectableRearBrush;
							                    edgePen = selectableRearPen;
                                            }

                                            if ( visibleFromOtherSide )
                                            {
                                                edgePen.DashStyle = DashStyle.Solid;
                                            }
                                            else
                                            {
                                                edgePen.DashStyle = DashStyle.Dot;
                                            }

                                            DrawHole( graphics, pseudoHole, rearBrush, edgePen, true, !visibleFromOtherSide );
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws one hole, filled with brush, or only its outline with pen when outlineOnly, and
        /// then its marker unless outlineOnly. Slots are drawn in a local frame moved to the hole
        /// position and rotated by the slot angle, so the slot runs along +X from 0 to its length,
        /// with width equal to the diameter. The transform is restored before the markers, which
        /// use face coordinates. Pop marks get no shape, only a marker.
        /// </summary>
        private void DrawHole( Graphics graphics, HoleView hole, Brush brush, Pen pen, bool rearSide, bool outlineOnly )
        {
            if ( hole.HoleType == HoleType.Slot || hole.HoleType == HoleType.SquareSlot )
            {
                Matrix prevMatrix = graphics.Transform;

                float angleInDegs = ( float ) hole.SlotAngleDegrees;
                float slotLength = ( float ) hole.SlotLength;
                
                graphics.TranslateTransform( ( float ) hole.Position.X, ( float ) hole.Position.Y );
                graphics.RotateTransform( angleInDegs );

                if ( hole.HoleType == HoleType.Slot )
                {
                    if ( outlineOnly )
                    {
                        // Draw the outside edges of the slot and two arcs
                        graphics.DrawLine( pen, 0, ( float ) hole.Diameter / 2, slotLength, ( float ) hole.Diameter / 2 );
                        graphics.DrawLine( pen, 0, - ( float ) hole.Diameter / 2, slotLength, -( float ) hole.Diameter / 2 );
                        
                        graphics.DrawArc( pen, new PointF( 0.0f, 0.0f), ( float ) hole.Diameter, 90, 180 );
                        graphics.DrawArc( pen, new PointF( slotLength, 0.0f), ( float ) hole.Diameter, -90, 180 );
                    }
                    else
                    {
                        // Rounded slot: a body rectangle as tall as the full diameter plus a disc
                        // at each end.
                        graphics.FillRectangle( brush, 0, -(float) hole.Diameter / 2, slotLength, (float) hole.Diameter / 2 * 2 );
                        graphics.FillCircle( brush, new PointF( 0.0f, 0.0f ), ( float ) hole.Diameter );
                        graphics.FillCircle( brush, new PointF( slotLength, 0.0f ), ( float ) hole.Diameter );
                    }
                }
                else // Square Slot
                {
                    float halfSize = ( float ) hole.Diameter / 2;

                    if ( outlineOnly )
                    {
                        graphics.DrawRectangle( pen, 0, -halfSize, slotLength, (float) hole.Diameter );
                    }
                    else
                    {
                        graphics.FillRectangle( brush, 0, -halfSize, slotLength, (float) hole.Diameter );
                    }
                }
                
                graphics.Transform = prevMatrix;
            }
            else if ( hole.HoleType == HoleType.Square )
            {
                if ( outlineOnly )
                {
                    graphics.DrawSquare( pen, hole.Position, ( float ) hole.Diameter );
                }
                else
                {
                    graphics.FillSquare( brush, hole.Position, ( float ) hole.Diameter );
                }
            }
            else if ( hole.HoleType != HoleType.PopMark )
            {
                // Pop mark holes are drawn by their symbol only
                //
                if ( outlineOnly )
                {
                    graphics.DrawCircle( pen, hole.Position, ( float ) hole.Diameter );
                }
                else
                {
                    graphics.FillCircle( brush, hole.Position, ( float ) hole.Diameter );
                }
            }

	        if ( ! outlineOnly )
	        {
		        if ( hole.HoleType == HoleType.Slot )
		        {
			        DrawHoleSymbol( graphics, pen, hole.Position, ( float ) hole.Diameter, HoleType.Slot, rearSide );

			        DrawHoleSymbol( graphics, pen, hole.SlotEndPosition, ( float ) hole.Diameter, HoleType.Slot, rearSide );
		        }
		        else if ( hole.HoleType == HoleType.PopMark )
		        {
			        // A fixed value of 14 gives pop mark cross arms reaching 10.5 from the centre,
			        // whatever the stored diameter.
			        DrawHoleSymbol( graphics, pen, hole.Position, 14.0f, HoleType.PopMark, rearSide );
		        }
		        else
		        {
			        DrawHoleSymbol( graphics, pen, hole.Position, ( float ) hole.Diameter, hole.HoleType, rearSide );
		        }
	        }
        }

        /// <summary>
        /// Dimensions the selected holes of this face. When HoleVisibleFromOtherSide allows, it
        /// also dimensions rear-selected holes of the opposite face (not pop marks) at their
        /// mirrored positions, as pseudo holes that carry this face's type.
        /// </summary>
        internal void DrawHoleDimensions( Graphics graphics )
        {
            foreach( HoleView hole in mParentPiece.Holes.Where( x => x.Face == this.FaceType && x.Selected ) )
            {
                DrawHoleDimensions( graphics, hole );
            }

            if ( HoleVisibleFromOtherSide() )
            {
                FaceType oppositeFace = FaceTypeFunctions.GetSharedFaceType( mFaceType );

                foreach ( HoleView hole in mParentPiece.Holes.Where( x => x.Face == oppositeFace && x.RearSelected && ! ( x.HoleType == HoleType.PopMark ) ) )
                {
                    Vector2 rearPos = hole.Position;
                    Vector2 rearSlotEnd = hole.SlotEndPosition;

                    rearPos.Y = mProfileSize.Y - rearPos.Y;
                    rearSlotEnd.Y = mProfileSize.Y - rearSlotEnd.Y;

                    HoleView pseudoHole = new HoleView( mParentPiece, mFaceType, hole.HoleType, hole.Diameter, rearPos, rearSlotEnd, hole.Depth, hole.HeadDiameter, hole.CountersunkBored );

                    DrawHoleDimensions( graphics, pseudoHole );
                }
            }
        }

        /// <summary>
        /// Draws a horizontal dimension from the corner (0, Y) to the hole, offset to Y +
        /// DrawingScale / 100. The vertical dimension starts from (X, Y) when the parent flips this
        /// hole's face for display and from (X, 0) otherwise, offset to X + DrawingScale / 100.
        /// With a scale of 1000, both sit 10 units past the profile. Slots longer than
        /// POSITION_TOLERENCE also get an angled length dimension offset by 0.75 × diameter.
        /// </summary>
        private void DrawHoleDimensions( Graphics graphics, HoleView hole )
        {
            bool flip = mParentPiece.FlipHoleForDisplay( hole.Face );
            float xDimOffset = ( float ) mProfileSize.X + mParentPiece.DrawingScale / 100;
            float yDimOffset = ( float ) mProfileSize.Y + mParentPiece.DrawingScale / 100;

            mParentPiece.DrawDimension( graphics, new PointF( 0.0f, ( float ) mProfileSize.Y ), hole.Position, yDimOffset, DimensionDirection.Horizontal, DimensionTextPosition.Perpendicular, null );

            if ( flip )
            {
                mParentPiece.DrawDimension( graphics, new PointF( ( float ) mProfileSize.X, ( float ) mProfileSize.Y ), hole.Position, xDimOffset, DimensionDirection.Vertical, DimensionTextPosition.Perpendicular, null );
            }
            else
            {
                mParentPiece.DrawDimension( graphics, new PointF( ( float ) mProfileSize.X, 0.0f ), hole.Position, xDimOffset, DimensionDirection.Vertical, DimensionTextPosition.Perpendicular, null );
            }

            if ( hole.HoleType == HoleType.Slot || hole.HoleType == HoleType.SquareSlot )
            {
                if ( hole.SlotLength > POSITION_TOLERENCE )
                {
                    mParentPiece.DrawAngledDimension( graphics, hole.Position, hole.SlotEndPosition, ( float ) hole.Diameter * 0.75f );
                }
            }
        }

        /// <summary>
        /// Only the first of the parent's displayed profile views draws the overall length, with
        /// the section's stock size, offset −DrawingScale / 50 from y = 0. Every view draws its
        /// depth dimension on the left, offset −DrawingScale / 100. Circular sections supply a
        /// formatted text for it; other shapes pass null.
        /// </summary>
        internal void DrawProfileDimensions(  System.Drawing.Graphics graphics)
        {
            float yDimVert = mParentPiece.DrawingScale / 100;
            float xDimOffset = mParentPiece.DrawingScale / 50;

            RectangleF profileRect = new RectangleF( PointF.Empty, new SizeF( ( float ) mProfileSize.X, ( float ) mProfileSize.Y ) );

            if ( this == mParentPiece.ProfileViews.Where( x => x.DisplayProfile).FirstOrDefault() )
            {
                String stockSizeStr = mParentPiece.OriginalPiece.Section.StockSize;

                String xDimStr = string.Format( CamViewerStrings.OverallLength, stockSizeStr, mParentPiece.GetLengthString( profileRect.Width ) );

                mParentPiece.DrawDimension( graphics, new PointF( ( float ) profileRect.Left, 0 ), new PointF( ( float ) profileRect.Right, 0 ), -xDimOffset, DimensionDirection.Horizontal, DimensionTextPosition.Parallel, xDimStr );
            }

            String sectionDepthDimString = null;

            // Neither of these are stock size values really
            if ( mParentPiece.ShapeType == ShapeType.CircularHollowSection || mParentPiece.ShapeType == ShapeType.CircularSection )
            {
                sectionDepthDimString = string.Format("\x00D8{0}", mParentPiece.GetLengthString(profileRect.Height));
            }
            
            // AssymBeam section has to be drawn from its centre, not the profile top
            //
            double profileStart = mParentPiece.ShapeType == ShapeType.AsymmetricBeamSection ? 0.5 * ( mParentPiece.OriginalPiece.Section.Width - mProfileSize.Y ) : 0.0;

            // For asymmetric beams, the depth dimension is shifted by half the difference between
            // section width and face width: width 300 and Y 200 give 50, so it spans 50 to 250,
            // matching GetYExtents for flange faces.
            mParentPiece.DrawDimension( graphics, new PointF( 0, ( float ) profileStart + profileRect.Top ), new PointF( 0, ( float ) profileStart + profileRect.Bottom ), -yDimVert, DimensionDirection.Vertical, DimensionTextPosition.Parallel, sectionDepthDimString );
        }

        /// <summary>
        /// Writes the localised face name centred at half the shrunk profile length, with the
        /// text's bottom on the line y = −DrawingScale / 400.
        /// </summary>
        internal void DrawFaceNameLabel( Graphics graphics)
        {
            float faceNameFontSize = mParentPiece.DrawingScale / 400;

            StringFormat format = new StringFormat( );

            format.Alignment = StringAlignment.Center;

            format.LineAlignment = StringAlignment.Far;

            PointF location = new PointF( ( float ) mParentPiece.GetShrunkPosition( mProfileSize.X ) / 2, 0.0f - faceNameFontSize );

            graphics.DrawString( SystemStringHandler.GetLocalisedEnumValue( mFaceType ), mParentPiece.DrawFont, Brushes.Black, location, format );
        }

        /// <summary>
        /// Must be called at the start of each piece draw so DrawCopeLabels can again write every
        /// mid cope name once.
        /// </summary>
        internal void BeginPieceDraw( )
        {
            mMidCopesWithDrawnCopeNames.Clear( );
        }

        /// <summary>
        /// Draws cope labels for the requested sides. Left and right sides get two brackets beside
        /// the profile end, one over each half of the height, with pattern names at a quarter and
        /// three quarters of the height; a Full parameter set is used for both halves, otherwise
        /// the Top and Bot sets. Top and bottom sides get one bracket per mid cope along its
        /// bounds, outside the profile. Exact or pattern selections use the selected colour;
        /// otherwise the cope label colour is used when the Full span is selected, and the
        /// not-selectable colour when it is not.
        /// </summary>
        internal void DrawCopeLabels( Graphics graphics , CopeSide[] sidesToDraw )
        {
            // Sizes follow the drawing scale: a scale of 1800 gives lengthScale 10 and places the
            // bracket origin 20 units past the profile end.
            float lengthScale = mParentPiece.DrawingScale / 180;

            float bracketLength = lengthScale;
            float bracketDepth = lengthScale * 2;

            Cope parameters = mParentPiece.Cope;

            foreach ( CopeSide copeSide in Cope.LeftRightSides )
            {
                if ( sidesToDraw.Contains( copeSide ) )
                {
                    ProfileSide alignSide = Cope.CopeSideToProfileSide( mFaceType, copeSide );

                    Color copeLabelBrushCol = parameters.SelectedSpan == CopeSpan.Full ? Palette.SelectableCopeLabel : Palette.NotSelectable;
                    Brush copeLabelBrush = parameters.SelectedSpan == CopeSpan.Full ? Palette.SelectableBrushCopeLabel : Palette.NotSelectableBrush;

                    float yPos = ( float ) ( mProfileSize.Y * 0.5 );
                    float xOrigin = alignSide == ProfileSide.Left ? -bracketDepth : ( float) mParentPiece.GetShrunkPosition( mProfileSize.X ) + bracketDepth;

                    PointF topOrigin = new PointF( xOrigin, yPos );

                    float topBracketLength = ( float ) ( mProfileSize.Y * 0.25 );
                    PointF topTextOrigin = new PointF( xOrigin, topBracketLength );

                    float botBracketLength = ( float ) ( mProfileSize.Y * 0.75 );
                    PointF botTextOrigin = new PointF( xOrigin, botBracketLength );

                    Color topCopeBracketCol = copeLabelBrushCol;
                    Brush topCopeBracketBrush = copeLabelBrush;

                    Color botCopeBracketCol = copeLabelBrushCol;
                    Brush botCopeBracketBrush = copeLabelBrush;

                    ProfileParameters topParams = null;
                    ProfileParameters botParams = null;
                    ProfileParameters fullParams = parameters.GetParametersForFace( copeSide, mFaceType, CopeSpan.Full );

                    if ( fullParams == null )
                    {
                        topParams = parameters.GetParametersForFace( copeSide, mFaceType, CopeSpan.Top );
                        botParams = parameters.GetParametersForFace( copeSide, mFaceType, CopeSpan.Bot );
                    }
                    else
                    {
                        topParams = botParams = fullParams;
                        fullParams = null;
                    }

                    bool topCopeBracketExactSelection = parameters.IsExactSelectedFace( copeSide, mFaceType, CopeSpan.Top, topParams.CopeParameters.UID );
                    bool topCopeBracketPartOfSelection = parameters.IsPartOfSelectedPattern( topParams.CopeParameters.UID );

                    topCopeBracketCol = topCopeBracketExactSelection ? Palette.Selected : topCopeBracketPartOfSelection ? Palette.Selected : copeLabelBrushCol;
                    topCopeBracketBrush = topCopeBracketExactSelection ? Palette.SelectedBrush : topCopeBracketPartOfSelection ? Palette.SelectedBrush : copeLabelBrush;

                    bool botCopeBracketExactSelection = parameters.IsExactSelectedFace( copeSide, mFaceType, CopeSpan.Bot, botParams.CopeParameters.UID );
                    bool botCopeBracketPartOfSelection = parameters.IsPartOfSelectedPattern( botParams.CopeParameters.UID );

                    botCopeBracketCol = botCopeBracketExactSelection ? Palette.Selected : botCopeBracketPartOfSelection ? Palette.Selected : copeLabelBrushCol;
                    botCopeBracketBrush = botCopeBracketExactSelection ? Palette.SelectedBrush : botCopeBracketPartOfSelection ? Palette.SelectedBrush : copeLabelBrush;

                    StringFormat sfc = new StringFormat();

                    sfc.Alignment = alignSide == ProfileSide.Left ? StringAlignment.Far : StringAlignment.Near;
                    sfc.LineAlignment = StringAlignment.Center;

                    // Labels that would sit closer than two lengthScale apart are each nudged by
                    // half a lengthScale: with Y 30 and lengthScale 10, the positions 7.5 and 22.5
                    // become 12.5 and 17.5.
                    if ( Math.Abs ( botTextOrigin.Y - topTextOrigin.Y ) < lengthScale * 2 )
                    {
                        botTextOrigin.Y -= lengthScale / 2;
                        topTextOrigin.Y += lengthScale / 2;
                    }

                    string pattName = "";
                    float textXPos = 0;

                    // Names are written when the Full span is selected or the bracket belongs to
                    // the selected pattern, offset outward by lengthScale plus bracketLength.
                    if ( parameters.SelectedSpan == CopeSpan.Full || topCopeBracketPartOfSelection )
                    {
                        textXPos = ( float ) topTextOrigin.X;

                        if ( alignSide == ProfileSide.Left )
                        {
                            textXPos -= lengthScale + bracketLength;
                        }
                        else
                        {
                            textXPos += lengthScale + bracketLength;
                        }

                        pattName = topParams.CopeParameters.Pattern.DisplayName;

                        graphics.DrawString( pattName, mParentPiece.DrawFont, topCopeBracketBrush, new PointF( textXPos, topTextOrigin.Y ), sfc );
                    }

                    if ( parameters.SelectedSpan == CopeSpan.Full || botCopeBracketPartOfSelection )
                    {
                        textXPos = ( float ) botTextOrigin.X;

                        if ( alignSide == ProfileSide.Left )
                        {
                            textXPos -= lengthScale + bracketLength;
                        }
                        else
                        {
                            textXPos += lengthScale + bracketLength;
                        }

                        pattName = botParams.CopeParameters.Pattern.DisplayName;

                        graphics.DrawString( pattName, mParentPiece.DrawFont, botCopeBracketBrush, new PointF( textXPos, botTextOrigin.Y ), sfc );
                    }

                    // Both brackets start at mid-height: the top one has a negative length, so it
                    // runs up to y 0, and the bottom one runs down to Y.
                    DrawCopeBracket( graphics, alignSide, lengthScale, topCopeBracketExactSelection, topCopeBracketPartOfSelection, topCopeBracketCol, topOrigin, ( float ) ( -mProfileSize.Y * 0.5 ) );
                    DrawCopeBracket( graphics, alignSide, lengthScale, botCopeBracketExactSelection, botCopeBracketPartOfSelection, botCopeBracketCol, topOrigin, ( float ) ( mProfileSize.Y * 0.5 ) );

                }
            }
            

            foreach ( CopeSide copeSide in Cope.TopBotSides )
            {
                if ( sidesToDraw.Contains( copeSide ) )
                {
                    ProfileSide alignSide = Cope.CopeSideToProfileSide( mFaceType, copeSide );

                    // Mid copes are taken in the order the side parameters give for this face; if
                    // GetBounds fails, the zero bounds are kept and the bracket has no length.
                    List<ProfileParameters> orderedSidesParamters = parameters.GetSideParameters( copeSide ).GetOrderedParametersForFace( mFaceType );

                    foreach ( ProfileParameters profileParams in orderedSidesParamters )
                    {
                        bool isPossible = true;

                        string copeNameDisplayString = profileParams.CopeParameters.Pattern.DisplayName;

                        Vector2[] boundingEdges = new Vector2[2] { Vector2.Zero, Vector2.Zero};
                        
                        Vector2[] bounds; 

                        if ( profileParams.GetBounds( out bounds, isPossible ) )
                        {
                            boundingEdges = bounds;
                        }

                        Color copeLabelBrushCol = parameters.SelectedSpan == CopeSpan.Full ? Palette.SelectableCopeLabel : Palette.NotSelectable;
                        Brush copeLabelBrush = parameters.SelectedSpan == CopeSpan.Full ? Palette.SelectableBrushCopeLabel : Palette.NotSelectableBrush;

                        // Brackets sit bracketDepth before y = 0 for the top side, or the same
                        // distance past the face width for the bottom side; origin takes the
                        // cope's start X as its X and this offset as its Y.
                        float xPos = alignSide == ProfileSide.Top ? -bracketDepth : ( float ) mProfileSize.Y + bracketDepth;

                        float yPos = ( float ) boundingEdges[0].X;

                        PointF origin = new PointF( yPos, xPos );

                        float bracketLength2 = ( float ) (boundingEdges[1].X-boundingEdges[0].X );

                        Color copeBracketCol = copeLabelBrushCol;
                        Brush copeBracketBrush = copeLabelBrush;

                        bool copeBracketExactSelection = parameters.IsExactSelectedFace( copeSide, mFaceType, CopeSpan.Mid, profileParams.CopeParameters.UID );
                        bool copeBracketPartOfSelection = parameters.IsPartOfSelectedPattern( profileParams.CopeParameters.UID );

                        copeBracketCol = copeBracketExactSelection ? Palette.Selected : copeBracketPartOfSelection ? Palette.Selected : copeLabelBrushCol;
                        copeBracketBrush = copeBracketExactSelection ? Palette.SelectedBrush : copeBracketPartOfSelection ? Palette.SelectedBrush : copeLabelBrush;

                        if ( parameters.SelectedSpan == CopeSpan.Full || copeBracketPartOfSelection )
                        {                       
                            // Each name is written once per piece draw. A cope is recorded only
                            // when one of its bounds lies within the active draw section, and in
                            // that case the text anchor is also clamped to the section ends, with
                            // near or far alignment.
                            if ( ! mMidCopesWithDrawnCopeNames.Contains( profileParams ) )
                            {
                                StringFormat sfc = new StringFormat();

                                sfc.Alignment = StringAlignment.Center;
                                sfc.LineAlignment = StringAlignment.Center;
                            
				                PointF stringOrigin =  new PointF( ( float ) (boundingEdges[0].X + bracketLength2*0.5), origin.Y );

				                double start = mParentPiece.ActiveDrawSection.Start;
				                double end =  mParentPiece.ActiveDrawSection.End;

                                // Only draw a string if part of the string lies within the current sectioned section
                                //
				                if ( ( boundingEdges[0].X >= start && boundingEdges[0].X <= end ) ||
					                ( boundingEdges[1].X >= start && boundingEdges[1].X <= end ) )
				                {
					                mMidCopesWithDrawnCopeNames.Add( profileParams );

					                if ( stringOrigin.X < mParentPiece.ActiveDrawSection.Start )
					                {
						                stringOrigin.X = ( float ) mParentPiece.ActiveDrawSection.Start;
							
						                sfc.Alignment = StringAlignment.Near;
					                }
					                else if ( stringOrigin.X > mParentPiece.ActiveDrawSection.End )
					                {
						                stringOrigin.X = ( float ) mParentPiece.ActiveDrawSection.End;
							
						                sfc.Alignment = StringAlignment.Far;
					                }
				                }

				                // The text is moved further out from the bracket by lengthScale
				                // plus bracketLength.
				                if ( alignSide == ProfileSide.Top )
				                {
					                stringOrigin.Y -= lengthScale + bracketLength;
				                }
				                else
				                {
					                stringOrigin.Y += lengthScale + bracketLength;
				                }

                                int startingEdgeIndex;

                                profileParams.CopeParameters.GetStartingEdgeIndexForMidCope( mFaceType, out startingEdgeIndex );

                                graphics.DrawString( copeNameDisplayString, mParentPiece.DrawFont, copeBracketBrush, stringOrigin, sfc );
                            }
                        }

				        // Draw Cope bracket last so it is in front of and doesn't get overlapped by other text
				        //
				        DrawCopeBracket( graphics, alignSide, lengthScale, copeBracketExactSelection, copeBracketPartOfSelection, copeBracketCol, origin, bracketLength2 );
                    }
                }
            }
        }

        /// <summary>
        /// Draws a bracket outside the profile on the given side. The origin is first moved out by
        /// bracketDepth, and legs of that same length point back toward the profile, so they end on
        /// the original origin line. An exact selection is drawn as one solid bar as wide as a leg,
        /// centred half a leg from the moved origin. Otherwise a spine and two legs are drawn, 2
        /// wide for a pattern selection and one pixel otherwise.
        /// </summary>
        private void DrawCopeBracket( Graphics graphics, ProfileSide side, float bracketDepth, bool exactSelection, bool partofSelection, Color color, PointF origin, float bracketLength )
        {
            if ( side == ProfileSide.Left )
            {
                origin.X -= bracketDepth;
            }
            else if ( side == ProfileSide.Right )
            {
                origin.X += bracketDepth;
            }
            else if ( side == ProfileSide.Top )
            {
                origin.Y -= bracketDepth;
            }
            else if ( side == ProfileSide.Bot )
            {
                origin.Y += bracketDepth;
            }

            float legLength = side == ProfileSide.Left || side == ProfileSide.Top ? bracketDepth : -bracketDepth;
            bool lengthAlongX = side == ProfileSide.Top || side == ProfileSide.Bot;

            if ( exactSelection )
            {
                using ( Pen debugpen = new Pen( color, Math.Abs( legLength ) ) )
                {
                    PointF start;
                    PointF end;

                    if ( lengthAlongX )
                    {
                        start = new PointF( origin.X, origin.Y + legLength * 0.5f );
                        end = new PointF( origin.X + bracketLength, origin.Y + legLength * 0.5f );
                    }
                    else
                    {
                        start = new PointF( origin.X + legLength * 0.5f, origin.Y );
                        end = new PointF( origin.X + legLength * 0.5f, origin.Y + bracketLength );
                    }

                    graphics.DrawLine( debugpen, start, end );
                }
            }
            else
            {
                using ( Pen pen = new Pen( color, partofSelection ? 2 : 0 ) )
                {
                    PointF start0;
                    PointF end0;

                    PointF start1;
                    PointF end1;

                    PointF start2;
                    PointF end2;

                    if ( lengthAlongX )
                    {
                        start0 = new PointF( origin.X, origin.Y );
                        end0 = new PointF( origin.X + bracketLength, origin.Y );

                        start1 = new PointF( origin.X + bracketLength, origin.Y );
                        end1 = new PointF( origin.X + bracketLength, origin.Y + legLength );

                        start2 = new PointF( origin.X, origin.Y );
                        end2 = new PointF( origin.X, origin.Y + legLength );
                    }
                    else
                    {
                        start0 = new PointF( origin.X, origin.Y );
                        end0 = new PointF( origin.X, origin.Y + bracketLength );

                        start1 = new PointF( origin.X, origin.Y + bracketLength );
                        end1 = new PointF( origin.X + legLength, origin.Y + bracketLength );

                        start2 = new PointF( origin.X, origin.Y );
                        end2 = new PointF( origin.X + legLength, origin.Y );
                    }

                    graphics.DrawLine( pen, start0, end0 );
                    graphics.DrawLine( pen, start1, end1 );
                    graphics.DrawLine( pen, start2, end2 );
                }
            }
        }

        internal void DrawCopeEdges( Graphics graphics )
        {
        }

        /// <summary>
        /// Outlines in red the area covered by one end's stitched cope edges. The box starts as a
        /// zero-width line at x 0 (left) or x = ProfileSize.X (right), with its Y limits inverted.
        /// It then grows in X from the edges of all four faces and in Y only from this face's
        /// edges, so with no edges on this face its height stays negative.
        /// </summary>
        internal void DrawCopeBounds( System.Drawing.Graphics graphics, CopeSide copeSide )
        {
            Cope cope = mParentPiece.Cope;

	        if ( cope != null )
	        { 
                Vector2 copeBoundMin = new Vector2( copeSide == CopeSide.Left ? 0 : mProfileSize.X, mProfileSize.Y );
                Vector2 copeBoundMax = new Vector2( copeSide == CopeSide.Left ? 0 : mProfileSize.X, 0 );
                
                Dictionary<FaceType, List<Edge2D>> stitchedEdges = cope.GetSideParameters( copeSide ).GeneratedStitchedEdges;

                // Stitched edges are looked up per face in this fixed order; faces missing from
                // the dictionary are skipped.
                FaceType[] faceTypes = new FaceType[] { FaceType.TopFlange, FaceType.WebFront, FaceType.BotFlange, FaceType.WebRear };

                foreach ( FaceType thisFaceType in faceTypes )
                {
                    if ( stitchedEdges.ContainsKey( thisFaceType ) )
                    {
                        List<Edge2D> orderedEdges = stitchedEdges == null ? null : stitchedEdges[thisFaceType];

                        if ( orderedEdges != null )
                        {
                            foreach ( Edge2D edge in orderedEdges )
                            {
                                copeBoundMin.X = Math.Min( edge.StartVertex.Position.X, copeBoundMin.X );
                                copeBoundMax.X = Math.Max( edge.StartVertex.Position.X, copeBoundMax.X );

                                copeBoundMin.X = Math.Min( edge.EndVertex.Position.X, copeBoundMin.X );
                                copeBoundMax.X = Math.Max( edge.EndVertex.Position.X, copeBoundMax.X );

                                if ( thisFaceType == mFaceType )
                                {
                                    copeBoundMin.Y = Math.Min( edge.StartVertex.Position.Y, copeBoundMin.Y );
                                    copeBoundMax.Y = Math.Max( edge.StartVertex.Position.Y, copeBoundMax.Y );

                                    copeBoundMin.Y = Math.Min( edge.EndVertex.Position.Y, copeBoundMin.Y );
                                    copeBoundMax.Y = Math.Max( edge.EndVertex.Position.Y, copeBoundMax.Y );
                                }
                            }
                        }
                    }
                }

                Vector2 boundStart = copeBoundMin;

                float boundWidth = ( float ) ( copeBoundMax.X - boundStart.X );
                float boundHeight = ( float ) ( copeBoundMax.Y - boundStart.Y );

                using ( Pen copeBoundsPen = new Pen( Color.Red, 1 ) )
                {
                    graphics.DrawRectangle( copeBoundsPen, ( float ) boundStart.X, ( float ) boundStart.Y, boundWidth, boundHeight );
                }
	        }
        }

        /// <summary>
        /// Selects a cope from a click at the rectangle's location, after moving it into face
        /// coordinates. Mid copes on the top and bottom sides are tried first: each cope's bounds
        /// are extended outward past the profile edge by DrawingScale / 180 × 6 on its label side
        /// and inward to mid-height, and the first cope containing the point is selected with its
        /// own span. If none is hit, four end regions are tried: the left and right halves of the
        /// profile, each split into top and bottom halves and reaching DrawingScale / 180 × 20 past
        /// the ends.
        /// </summary>
        internal void PickCopes( RectangleF rectangle, View2DControl.PickType pickType )
        {
            rectangle.X -= ( float ) mProfileOffset.X;
            rectangle.Y -= ( float ) mProfileOffset.Y;

            float markerMinSize = 15 / mParentPiece.ViewScale;

            bool anyCopeHit = false;

            Cope parameters = mParentPiece.Cope;

            foreach ( CopeSide copeSide in Cope.TopBotSides )
            {
                ProfileSide alignSide = Cope.CopeSideToProfileSide( mFaceType, copeSide );
                List<ProfileParameters> orderedSidesParamters = mParentPiece.Cope.GetSideParameters( copeSide ).GetOrderedParametersForFace( mFaceType );

                foreach ( ProfileParameters profileParams in orderedSidesParamters )
                {
                    Vector2[] bounds;

                    if ( profileParams.GetBounds( out bounds, false ) )
                    {
                        CopeSpan copeSpan = profileParams.Pattern.Span;

                        // Example: a drawing scale of 1800 extends the hit box 60 units outward.
                        double expandModifier = mParentPiece.DrawingScale / 180 * 6;

                        if ( alignSide == ProfileSide.Top )
                        {
                            bounds[0].Y -= expandModifier;
                            bounds[1].Y = mProfileSize.Y * 0.5;
                        }
                        else
                        {
                            bounds[0].Y = mProfileSize.Y * 0.5;
                            bounds[1].Y += expandModifier;
                        }

                        Vector2 pickVec = ( Vector2 ) rectangle.Location;

                        if ( ( pickVec.X >= bounds[0].X && pickVec.X <= bounds[1].X ) &&
                            ( pickVec.Y >= bounds[0].Y && pickVec.Y <= bounds[1].Y ) )
                        {
                            parameters.SetSelection( copeSide, mFaceType, copeSpan, profileParams.CopeParameters.UID );  
                            anyCopeHit = true;
                            break;
                        }
                    }
                }

                if ( anyCopeHit )
                {
                    break;
                }
            }

            if ( ! anyCopeHit )
            {
                CopeSpan[] copeSpans = new CopeSpan[] {CopeSpan.Top, CopeSpan.Bot};

                // Example: X 1000 and a drawing scale of 1800 make the left region span x −200 to
                // 500 and the right region 500 to 1200.
                float mainBracketDetectionOffset = mParentPiece.DrawingScale / 180 * 20;

                foreach ( CopeSide copeSide in Cope.LeftRightSides )
                {
                    foreach ( CopeSpan copeSpan in copeSpans )
                    {
                        Vector2[] bounds = new Vector2[] {Vector2.Zero, Vector2.Zero};

                        if ( copeSide == CopeSide.Left )
                        {
                            bounds[1].X = mProfileSize.X * 0.5;
                            bounds[0].X = - mainBracketDetectionOffset;
                        }
                        else
                        {
                            bounds[0].X = mProfileSize.X * 0.5;
                            bounds[1].X = mProfileSize.X + mainBracketDetectionOffset;
                        }

                        if ( copeSpan == CopeSpan.Top )
                        {
                            bounds[0].Y = 0.0;
                            bounds[1].Y = ( float ) ( ProfileSize.Y * 0.5 );
                        }
                        else
                        {
                            bounds[0].Y = ProfileSize.Y * 0.5;
                            bounds[1].Y = ProfileSize.Y;
                        }

                        Vector2 pickVec = ( Vector2 ) rectangle.Location;

                        if ( ( pickVec.X >= bounds[0].X && pickVec.X <= bounds[1].X ) &&
                            ( pickVec.Y >= bounds[0].Y && pickVec.Y <= bounds[1].Y ) )
                        {
                            // Pick for these two cases is a 'full' pick in that areas not covered by a pattern are still selectable
                            // at the defintion level
                            //
                            ProfileParameters profileParams = parameters.GetParametersForFace( copeSide, mFaceType, copeSpan );

                            if ( profileParams == null ) // There may be small gaps where a pick for 'top' or 'bot' has no pattern associated with the point
                            {
                                profileParams = parameters.GetParametersForFace( copeSide, mFaceType, CopeSpan.Full );
                            }

                            if ( profileParams != null )
                            {
                                // The selection uses the clicked half's span even when the
                                // parameters came from the Full fallback.
                                parameters.SetSelection( copeSide, mFaceType, copeSpan, profileParams.CopeParameters.UID );
                                anyCopeHit = true;
                                break;
                            }                            
                        }
                    }

                    if ( anyCopeHit )
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the scribe parts of this face hit by the rectangle, after moving it into face
        /// coordinates. Text is tested against a box built from the truncated position and the
        /// RenderedSize stored by DrawScribes, rotated by the negated text angle: point and cross
        /// picks need an intersection, and window picks need all four rotated corners inside.
        /// Contour edges are then tested: point picks within markerMinSize of an edge; cross picks
        /// also by an edge crossing the integer rectangle; window picks need every edge end inside
        /// and at least one edge.
        /// </summary>
        internal IEnumerable<ScribePart> PickScribes( RectangleF rectangle, View2DControl.PickType pickType )
        {
	        List<ScribePart> list = new List<ScribePart>( );

            // The pick distance shrinks as ViewScale grows: 15 divided by ViewScale, for example
            // 1.5 units at ViewScale 10.
            double markerMinSize = 15 / mParentPiece.ViewScale;
      
	        // Account for our own profile offset
	        //
	        rectangle.X -= ( float ) mProfileOffset.X;
	        rectangle.Y -= ( float ) mProfileOffset.Y;

            foreach ( Scribe scribe in mParentPiece.Scribes )
            {
                if ( scribe.Face == this.FaceType )
                {
                    foreach ( ScribePart scribePart in scribe.Parts )
                    {
                        if ( scribePart.Text != null && ! String.IsNullOrEmpty( scribePart.Text.Name ) && ! scribePart.Text.Name.StartsWith( "$" ) )
                        {
                            if ( pickType == View2DControl.PickType.Point )
                            {
                                // Text positions and sizes are truncated to whole units; for
                                // example, a width of 12.8 becomes 12.
                                RectangleF scaledTextRect = new RectangleF( ( float ) ( int ) scribePart.Text.Position.X, ( float ) ( int ) scribePart.Text.Position.Y, ( float ) ( int ) scribePart.Text.RenderedSize.X, ( float ) ( int ) scribePart.Text.RenderedSize.Y );

                                if ( Functions.RotatedRectanglesIntersect( rectangle, scaledTextRect, 0.0, -( scribePart.Text.Angle * ( Math.PI / 180.0 ) ) ) )
                                {
                                    list.Add( scribePart );
                                }
                            }
                            else if ( pickType == View2DControl.PickType.Cross )
                            {
                                RectangleF scaledTextRect = new RectangleF( ( float ) ( int ) scribePart.Text.Position.X, ( float ) ( int ) scribePart.Text.Position.Y, ( float ) ( int ) scribePart.Text.RenderedSize.X, ( float ) ( int ) scribePart.Text.RenderedSize.Y );

                                if ( Functions.RotatedRectanglesIntersect( rectangle, scaledTextRect, 0.0, -( scribePart.Text.Angle * ( Math.PI / 180.0 ) ) ) )
                                {
                                    list.Add( scribePart );
                                }
                            }
                            else if ( pickType == View2DControl.PickType.Window )
                            {
                                RectangleF scaledTextRect = new RectangleF( ( float ) ( int ) scribePart.Text.Position.X, ( float ) ( int ) scribePart.Text.Position.Y, ( float ) ( int ) scribePart.Text.RenderedSize.X, ( float ) ( int ) scribePart.Text.RenderedSize.Y );

                                Matrix2 rotation = Matrix2.Rotation( -( ( Math.PI / 180.0 ) * scribePart.Text.Angle ) );

                                Vector2[] vec = new Vector2[4];

                                // Each corner is the box's origin plus a width and height vector
                                // rotated by the negated angle, the same rotation used for point
                                // and cross picks.
                                vec[0] = ( Vector2 ) scaledTextRect.Location + rotation * new Vector2( 0, 0 );
                                vec[1] = ( Vector2 ) scaledTextRect.Location + rotation * new Vector2( scaledTextRect.Width, 0 );
                                vec[2] = ( Vector2 ) scaledTextRect.Location + rotation * new Vector2( scaledTextRect.Width, scaledTextRect.Height );
                                vec[3] = ( Vector2 ) scaledTextRect.Location + rotation * new Vector2( 0, scaledTextRect.Height );

                                if ( rectangle.Contains( vec[0] ) && rectangle.Contains( vec[1] ) &&
                                    rectangle.Contains( vec[2] ) && rectangle.Contains( vec[3] ) )
                                {
                                    list.Add( scribePart );
                                }
                            }
                        }

                        if ( pickType == View2DControl.PickType.Point )
                        {
                            for ( int edgeIndex = 0; edgeIndex < scribePart.Contour.Edges.Count; ++edgeIndex )
                            {
                                Vector2 start = scribePart.Contour.Edges[edgeIndex].Start;
                                Vector2 end = scribePart.Contour.Edges[edgeIndex].End;

                                double t; // Not used - just an out of the function

                                if ( Functions.PointLineIntersection2D( rectangle.Location, start, end, out t, markerMinSize ) )
                                {
                                    list.Add( scribePart );

                                    continue;
                                }
                            }
                        }
                        else if ( pickType == View2DControl.PickType.Cross )
                        {
                            PointF iPoint = rectangle.Location;
                            Rectangle rect = new Rectangle( ( ( int ) iPoint.X ), ( int ) rectangle.Location.Y, ( ( int ) rectangle.Width ), ( ( int ) rectangle.Height ) );

                            for ( int edgeIndex = 0; edgeIndex < scribePart.Contour.Edges.Count; ++edgeIndex )
                            {

                                Vector2 start = scribePart.Contour.Edges[edgeIndex].Start;
                                Vector2 end = scribePart.Contour.Edges[edgeIndex].End;

                                double t; // Not used - just an out of the function

                                if ( Functions.LineCrossRectangle( start.X, start.Y, end.X, end.Y, rect) ||
                                     Functions.PointLineIntersection2D( rectangle.Location, start, end, out t, markerMinSize ) )
                                {
                                    list.Add( scribePart );

                                    continue;
                                }
                            }
                        }
                        else if ( pickType == View2DControl.PickType.Window )
                        {
                            bool bounded = scribePart.Contour.Edges.Count > 0;

                            foreach ( ContourEdge edge in scribePart.Contour.Edges )
                            {
                                bounded &= rectangle.Contains( edge.Start ) && rectangle.Contains( edge.End );
                            }

                            if ( bounded )
                            {
                                list.Add( scribePart );
                            }
                        }
                    }
                }
            }

	        return list.AsEnumerable<ScribePart>( );
        }

        /// <summary>
        /// Point, cross and window picks map to HoleView's point intersection, rectangle
        /// intersection and containment tests; other pick types return nothing.
        /// </summary>
        internal IEnumerable<HoleView> PickHoles( RectangleF rectangle, View2DControl.PickType pickType )
        {
            List<HoleView> list = new List<HoleView>( );
            
            // Account for our own profile offset
            //
            rectangle.X -= ( float ) mProfileOffset.X;
            rectangle.Y -= ( float ) mProfileOffset.Y;

            foreach ( HoleView hole in mParentPiece.Holes.Where( x => x.Face == this.FaceType ) )
            {
                if ( pickType == View2DControl.PickType.Point )
                {
                    if ( hole.Intersects( rectangle.Location ) )
                    {
                        list.Add( hole );
                    }
                }
                else if ( pickType == View2DControl.PickType.Cross )
                {
                    if ( hole.Intersects( rectangle ) )
                    {
                        list.Add( hole );
                    }
                }
                else if ( pickType == View2DControl.PickType.Window )
                {
                    if ( hole.ContainedBy( rectangle ) )
                    {
                        list.Add( hole );
                    }
                }
            }

            return list.AsEnumerable<HoleView>( );
        }

        /// <summary>
        /// Picks opposite-face holes where they appear on this face. The test uses a pseudo hole at
        /// the mirrored Y position, but the original hole is returned, so selection applies to the
        /// hole on its own face. Nothing is returned when HoleVisibleFromOtherSide is false, and
        /// pop marks are never picked here.
        /// </summary>
        internal IEnumerable<HoleView> PickRearHoles( RectangleF rectangle, View2DControl.PickType pickType )
        {
            List<HoleView> list = new List<HoleView>( );

            if ( HoleVisibleFromOtherSide() )
            {
                FaceType oppositeFace = FaceTypeFunctions.GetSharedFaceType( mFaceType );

                // Account for our own profile offset
                //
                rectangle.X -= ( float ) mProfileOffset.X;
                rectangle.Y -= ( float ) mProfileOffset.Y;

                foreach ( HoleView hole in mParentPiece.Holes.Where( x => x.Face == oppositeFace && ! ( x.HoleType == HoleType.PopMark ) ) )
                {
                    Vector2 rearPos = hole.Position;
                    Vector2 rearSlotEnd = hole.SlotEndPosition;

                    rearPos.Y = mProfileSize.Y - rearPos.Y;
                    rearSlotEnd.Y = mProfileSize.Y - rearSlotEnd.Y;

                    // Holes are stored in their face adress space, we have to convert them to the correct position on the client face
                    // based on the drawing orientation
                    //
                    HoleView pseudoHole = new HoleView( mParentPiece, mFaceType, hole.HoleType, hole.Diameter, rearPos, rearSlotEnd, hole.Depth, hole.HeadDiameter, hole.CountersunkBored );
               
                    if ( pickType == View2DControl.PickType.Point )
                    {
                        if ( pseudoHole.Intersects( rectangle.Location ) )
                        {
                            list.Add( hole );
                        }
                    }
                    else if ( pickType == View2DControl.PickType.Cross )
                    {
                        if ( pseudoHole.Intersects( rectangle ) )
                        {
                            list.Add( hole );
                        }
                    }
                    else if ( pickType == View2DControl.PickType.Window )
                    {
                        if ( pseudoHole.ContainedBy( rectangle ) )
                        {
                            list.Add( hole );
                        }
                    }
                }
            }

            return list.AsEnumerable<HoleView>( );
        }

        /// <summary>
        /// Builds a fresh single-face solid from parallel lists: for loop i, profilePoints[i] gives
        /// the vertices, profileBevels[i] two bevels per vertex, and profileTypes[i] and
        /// scribeTypes[i] its kinds. If the points and bevels lists differ in count, the current
        /// geometry is left unchanged; with empty lists, the solid has no face. A loop whose bevel
        /// count is not twice its point count is skipped.
        /// </summary>
        internal void ConstructFaceGeometry( List<List<Vector2>> profilePoints, List<List<Bevel2D>> profileBevels, List<Profile.ProfileType> profileTypes, List<ScribeType> scribeTypes )
        {
            int numProfiles = profilePoints.Count;

            if ( profilePoints.Count == profileBevels.Count )
            {
                mSolidGeometry = new Solid2D();

                if ( profilePoints.Count > 0 )
                {
                    Face2D face = mSolidGeometry.AddFace();

                    for ( int profileIndex = 0; profileIndex < profilePoints.Count; ++profileIndex )
                    {
                        List<Vector2> profilePoint = profilePoints[profileIndex];
                        List<Bevel2D> profileBevel = profileBevels[profileIndex];

                        Profile.ProfileType profileType = profileTypes[profileIndex];
                        ScribeType scribeType = scribeTypes[profileIndex];

                        if ( profilePoint.Count * 2 == profileBevel.Count )
                        {
                            Loop2D loop = face.AddLoop( profileType, scribeType );

                            Vertex2D firstVertex = null;
                            Vertex2D prevVertex = null;

                            Bevel2D prevBevel = null;
                            Bevel2D prevNextBevel = null;

                            // Each vertex is shared by the edge ending at it and the edge starting
                            // at it. Edge k runs from point k to point k+1 and takes point k's two
                            // bevels, at indexes 2k and 2k+1; for example, four points and eight
                            // bevels give four edges, the last running from point 3 back to point
                            // 0 with bevels 6 and 7.
                            for ( int pointIndex = 0; pointIndex < profilePoint.Count; ++pointIndex )
                            {
                                Vector2 profilePos = profilePoint[pointIndex];
                                Bevel2D bevel = profileBevel[pointIndex * 2].Clone();
                                Bevel2D nextBevel = profileBevel[pointIndex * 2 + 1].Clone();

                                Vertex2D profileVertex = new Vertex2D( profilePos );

                                if ( firstVertex == null )
                                {
                                    firstVertex = profileVertex;
                                }

                                if ( prevVertex != null )
                                {
                                    loop.AddEdge( new Edge2D( prevVertex, profileVertex, prevBevel, prevNextBevel ) );
                                }

                                prevVertex = profileVertex;
                                prevBevel = bevel;
                                prevNextBevel = nextBevel;
                            }

                            // Closing edge back to the first vertex, using the last point's
                            // bevels.
                            loop.AddEdge( new Edge2D( prevVertex, firstVertex, prevBevel, prevNextBevel ) );

                            // Piecewise linear runs are converted into arcs once the loop is
                            // closed.
                            loop.ConvertPieceWiseLinearCurvesIntoArcs();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds this face's internal plate markers and root radius lines from the section's
        /// width, depth and thicknesses. Positions run across the face: flange faces see web plates
        /// and web faces see flange plates, each as a pair of Y values with a face type named at
        /// each side. Shapes without a case here get no plates and keep their previous
        /// InternalPlatesVisible. With a positive root radius, every plate then gets lines at its
        /// first position minus the radius and its second position plus the radius.
        /// </summary>
        internal void ConstructProfileInternalLines( StruCam.Section pieceSection, ShapeType shapeType, double rootRadius )
        {
            mRootRadiusLines.Clear();
            mInternalPlates.Clear();

            // Face
            //
            FaceType face = this.FaceType;
			
            bool isTopFlange = face == FaceType.TopFlange;
            bool isBotFlange = face == FaceType.BotFlange;
            bool isFront = face == FaceType.WebFront;
            bool isRear = face == FaceType.WebRear;

            // Values
            //
            double width = pieceSection.Width;
            double halfWidth = width / 2.0;
            double webThickness = pieceSection.WebThickness;
            double flangeThickness = pieceSection.FlangeThickness;
            double halfWebThickness = webThickness / 2.0;

            bool hasRootRadius = rootRadius > 0;

            switch ( shapeType )
            {
                case ShapeType.UniversalBeam:
                case ShapeType.UniversalColumn:
                case ShapeType.AsymmetricBeamSection:
                {
                    if ( isTopFlange )
                    {
                        InternalPlatesVisible = false;

                        AddInternalPlateMarkers
                        (
                            InternalFaceType.WebRear,  halfWidth-halfWebThickness,
                            InternalFaceType.WebFront, halfWidth+halfWebThickness
                        );
                    }
                    else if ( isBotFlange )
                    {
                        InternalPlatesVisible = false;

                        AddInternalPlateMarkers
                        (
                            InternalFaceType.WebFront, halfWidth-halfWebThickness,
                            InternalFaceType.WebRear,  halfWidth+halfWebThickness
                        );
                    }
                    else
                    {
                        InternalPlatesVisible = true;

                        // Web faces see both flanges, each flange-thickness wide at an edge; the
                        // front face lists the top flange first and the rear face lists the bottom
                        // flange first.
                        if ( isFront )
                        {
                            AddInternalPlateMarkers
                            (
                                InternalFaceType.TopFlange,        0.0,
                                InternalFaceType.TopFlangeInside,  flangeThickness
                            );

                            AddInternalPlateMarkers
                            (
                                InternalFaceType.BottomFlangeInside, ( ( double ) pieceSection.Depth ) - flangeThickness,
                                InternalFaceType.BottomFlange,  ( double ) pieceSection.Depth
                            );
                        }
                        else
                        {
                            AddInternalPlateMarkers
                            (
                                InternalFaceType.BottomFlange,   0.0,
                                InternalFaceType.BottomFlangeInside, flangeThickness
                            );

                            AddInternalPlateMarkers
                            (
                                InternalFaceType.TopFlangeInside,    ( ( double ) pieceSection.Depth ) - flangeThickness,
                                InternalFaceType.TopFlange,      ( double ) pieceSection.Depth
                            );
                        }
                    }

                    break;
                }

                case ShapeType.RolledSteelChannels:
                case ShapeType.ParallelFlangeChannels:
                {
                    // Channels: the web sits at one edge of each flange face, from 0 to the web
                    // thickness on the bottom flange and from width minus the web thickness to
                    // width on the top flange; plates are shown filled only on the web front face.
                    if ( isBotFlange )
                    {
                        AddInternalPlateMarkers
                        (
                            InternalFaceType.WebRear,  0,
                            InternalFaceType.WebFront, webThickness
                        );
                    }
                    else if ( isTopFlange )
                    {
                        AddInternalPlateMarkers
                        (
                            InternalFaceType.WebFront, width-webThickness,
                            InternalFaceType.WebRear,  width
                        );
                    }
                    else if ( isRear )
                    {
                        AddInternalPlateMarkers
                        (
                            InternalFaceType.TopFlange,       0,
                            InternalFaceType.TopFlangeInside, flangeThickness
                        );

                        AddInternalPlateMarkers
                        (
                            InternalFaceType.BottomFlangeInside, ( double ) pieceSection.Depth - flangeThickness,
                            InternalFaceType.BottomFlange, ( double ) pieceSection.Depth
                        );
                    }
                    else
                    {
                        AddInternalPlateMarkers
                        (
                            InternalFaceType.BottomFlange,          0,
                            InternalFaceType.BottomFlangeInside,    flangeThickness
                        );

                        AddInternalPlateMarkers
                        (
                            InternalFaceType.TopFlangeInside,  ( double ) pieceSection.Depth - flangeThickness,
                            InternalFaceType.TopFlange,        ( double ) pieceSection.Depth
                        );
                    }

                    InternalPlatesVisible = ( this.FaceType == FaceType.WebFront );

                    break;
                }

                // Angles: each face sees the other leg at one edge; plates are shown filled only
                // on the bottom flange and web front faces.
                case ShapeType.RightSquareAngle:
                {
                    if ( isTopFlange )
                    {
                        AddInternalPlateMarkers
                        (
                            InternalFaceType.WebFront, width - webThickness,
                            InternalFaceType.WebRear,  width
                        );

                        InternalPlatesVisible = false;
                    }
                    else if ( isBotFlange )
                    {
                        AddInternalPlateMarkers
                        (
                            InternalFaceType.WebRear,  0,
                            InternalFaceType.WebFront, webThickness
                        );

                        InternalPlatesVisible = true;
                    }
                    else if ( this.FaceType == FaceType.WebFront )
                    {
                        AddInternalPlateMarkers
                        (
                            InternalFaceType.BottomFlange,      pieceSection.Depth - flangeThickness,
                            InternalFaceType.BottomFlangeInside, ( double ) pieceSection.Depth

                        );
                        InternalPlatesVisible = true;
                    }
                    else if ( this.FaceType == FaceType.WebRear )
                    {
                        AddInternalPlateMarkers
                        (
                            InternalFaceType.TopFlange,         0,
                            InternalFaceType.TopFlangeInside,   flangeThickness

                        );
                        InternalPlatesVisible = false;
                    }
                    break;
                }

                case ShapeType.SquareHollowSection:
                case ShapeType.RectangularHollowSection:
                {
                    // Hollow sections: each face sees two plates, one at each edge, with an Inside
                    // type on the side toward the other plate; plates are never shown filled.
                    InternalPlatesVisible = false;

                    if ( isTopFlange )
                    {
                        AddInternalPlateMarkers
                        (
                            InternalFaceType.WebRear,      0,
                            InternalFaceType.WebRearInside,    webThickness
                        );

                        AddInternalPlateMarkers
                        (
                            InternalFaceType.WebFrontInside,   width-webThickness,
                            InternalFaceType.WebFront,    width
                        );
                    }
                    else if ( isBotFlange )
                    {
                        AddInternalPlateMarkers
                        (
                            InternalFaceType.WebFront,     0,
                            InternalFaceType.WebFrontInside,    webThickness
                        );

                        AddInternalPlateMarkers
                        (
                            InternalFaceType.WebRearInside,    width-webThickness,
                            InternalFaceType.WebRear,      width
                        );
                    }
                    else if ( isFront )
                    {
                        AddInternalPlateMarkers
                        (
                            InternalFaceType.TopFlange,        0,
                            InternalFaceType.TopFlangeInside,  flangeThickness
                        );

                        AddInternalPlateMarkers
                        (
                            InternalFaceType.BottomFlangeInside,   ( double ) pieceSection.Depth - flangeThickness,
                            InternalFaceType.BottomFlange, ( double ) pieceSection.Depth
                        );
                    }
                    else
                    {
                        AddInternalPlateMarkers
                        (
                            InternalFaceType.BottomFlange,     0,
                            InternalFaceType.BottomFlangeInside,   flangeThickness
                        );

                        AddInternalPlateMarkers
                        (
                            InternalFaceType.TopFlangeInside,  ( double ) pieceSection.Depth - flangeThickness,
                            InternalFaceType.TopFlange,    ( double ) pieceSection.Depth
                        );
                    }

                    break;
                }

                // Tees: flange faces see the centred web, the front web face sees the top flange
                // from 0 to the flange thickness, and the rear web face sees the bottom flange at
                // its far end; plates are filled on every face except the top flange.
                case ShapeType.TeeSection:
                {
                    if ( isTopFlange )
                    {
                        AddInternalPlateMarkers
                        (
                            InternalFaceType.WebRear,  halfWidth-halfWebThickness,
                            InternalFaceType.WebFront, halfWidth+halfWebThickness
                        );
                    }
                    else if ( isBotFlange )
                    {
                        AddInternalPlateMarkers
                        (
                            InternalFaceType.WebFront, halfWidth-halfWebThickness,
                            InternalFaceType.WebRear,  halfWidth+halfWebThickness
                        );
                    }
                    else if ( this.FaceType == FaceType.WebFront )
                    {
                        AddInternalPlateMarkers
                        (
                            InternalFaceType.TopFlange, 0,
                            InternalFaceType.TopFlangeInside, flangeThickness
                        );
                    }
                    else if ( this.FaceType == FaceType.WebRear )
                    {
                        AddInternalPlateMarkers
                        (
                            InternalFaceType.BottomFlange, ( double ) pieceSection.Depth - flangeThickness,
                            InternalFaceType.BottomFlangeInside, ( double ) pieceSection.Depth
                        );
                    }

                    InternalPlatesVisible = ( this.FaceType != FaceType.TopFlange );

                    break;
                }
            }

            // Example: a plate from 95 to 105 with root radius 8 gives root radius lines at 87 and
            // 113.
            if ( hasRootRadius )
            {
                foreach ( InternalPlateDef plateDef in InternalPlates )
                {
                    mRootRadiusLines.Add( plateDef.Positions.First - rootRadius );

                    mRootRadiusLines.Add( plateDef.Positions.Second + rootRadius );
                }
            }
        }

        /// <summary>
        /// Appends one marker; the list is not cleared here.
        /// </summary>
        internal void AddInternalPlateMarkers( InternalFaceType faceTypeMin, double yMin, InternalFaceType faceTypeMax, double yMax )
        {
            mInternalPlates.Add( new InternalPlateDef( this, faceTypeMin, yMin, faceTypeMax, yMax ) );
        }

        /// <summary>
        /// Matches the exact internal face type, so an Inside value matches only a plate that lists
        /// that Inside value.
        /// </summary>
        public bool HasInternalFaceType( InternalFaceType faceType )
        {
            bool contains = false;

            foreach ( InternalPlateDef plate in mInternalPlates )
            {
                if ( plate.FaceTypes.First == faceType || plate.FaceTypes.Second == faceType )
                {
                    contains = true;
                    break;
                }
            }

            return contains;
        }

        /// <summary>
        /// Returns the two Y positions of the first plate with a side that maps, through
        /// InternalFaceTypeToFaceType, to the requested face. When no plate matches, the outputs
        /// are 0 and the result is false.
        /// </summary>
        public bool GetInternalPlateYPositions( FaceType faceType, out double yMin, out double yMax )
        {
            bool foundLocal = false;

            yMin = yMax = 0;

            foreach ( InternalPlateDef plate in mInternalPlates )
            {
                if ( InternalFaceTypeToFaceType( plate.FaceTypes.First ) == faceType || InternalFaceTypeToFaceType( plate.FaceTypes.Second ) == faceType )
                {
			        yMin = plate.Positions.First;
			        yMax = plate.Positions.Second;

			        foundLocal = true;
                    break;
                }
            }

	        // Web plates only get marked on the Front face in the shared face case (as both
	        // holes and features will get symmetrical cuts) so query again
	        // only for the shared face
	        if ( ! foundLocal && mParentPiece.IsSharedFace( faceType ) )
	        {
                // The shared face comes from FaceTypeFunctions.GetSharedFaceType, and the first
                // plate touching it supplies the positions.
                FaceType sharedFace = FaceTypeFunctions.GetSharedFaceType( faceType );

                foreach ( InternalPlateDef plate in mInternalPlates )
                {
                    if ( InternalFaceTypeToFaceType( plate.FaceTypes.First ) == sharedFace || InternalFaceTypeToFaceType( plate.FaceTypes.Second ) == sharedFace )
                    {
				        yMin = plate.Positions.First;
				        yMax = plate.Positions.Second;

				        foundLocal = true;
                        break;
                    }
                }
	        }

	        return foundLocal;
        }

        /// <summary>
        /// Returns the first plate's Thickness, or 0 when there are no plates.
        /// </summary>
        public double GetInternalPlateThickness()
        {
            double mas = 0.0;

            // They are all the same - just return the first one
            if ( mInternalPlates.Count > 0 )
            {
                mas = mInternalPlates[0].Thickness;
            }

            return mas;
        }

        public bool InternalPlateIsInCentreOfProfile()
        {
            bool result = false;

            if ( mInternalPlates.Count > 0 )
            {
                result = mInternalPlates[0].Positions.First != 0.0 && mInternalPlates[0].Positions.First != mProfileSize.Y;
            }

            return result;
        }

        /// <summary>
        /// Replaces the outline with the plain rectangle from x 0 to ProfileSize.X and from yMin to
        /// yMax, with no bevels, as one face holding one OUTSIDE loop. Unless
        /// removeInternalCutsAlso is true, the INSIDE loops of all current faces are carried over,
        /// as the same objects, into that face.
        /// </summary>
        internal void RestoreUncutGeometry( bool removeInternalCutsAlso = false )
        {
            double yMin;
            double yMax;

            GetYExtents( out yMin, out yMax );

            // Preserve internal cuts
            //
            List<Loop2D> oldInternalLines = new List<Loop2D>();

            if ( ! removeInternalCutsAlso )
            {
                foreach ( Face2D face in mSolidGeometry.Faces )
                {
                    List<Loop2D> oldInternalLinesThisLoop = face.Loops.Where( x => x.ProfileType == Profile.ProfileType.INSIDE ).ToList();

                    if ( oldInternalLinesThisLoop.Count > 0 )
                    {
                        oldInternalLines.AddRange( oldInternalLinesThisLoop );
                    }
                }
            }

            // Update geometry
            //
            Solid2D geom = new Solid2D();
            Face2D f = geom.AddFace();

            Loop2D l = f.AddLoop( Profile.ProfileType.OUTSIDE, ScribeType.None );
            {
                Vertex2D v1 = new Vertex2D( new Vector2( 0, yMin ) );
                Vertex2D v2 = new Vertex2D( new Vector2( mProfileSize.X, yMin ) );
                Vertex2D v3 = new Vertex2D( new Vector2( mProfileSize.X, yMax ) );
                Vertex2D v4 = new Vertex2D( new Vector2( 0, yMax ) );

                // Edges run from (0, yMin) to (0, yMax) to (X, yMax) to (X, yMin) and back, with
                // consecutive edges sharing their vertices.
                l.AddEdge( new Edge2D( v1, v4, new Bevel2D(), new Bevel2D() ) );
                l.AddEdge( new Edge2D( v4, v3, new Bevel2D(), new Bevel2D() ) );
                l.AddEdge( new Edge2D( v3, v2, new Bevel2D(), new Bevel2D() ) );
                l.AddEdge( new Edge2D( v2, v1, new Bevel2D(), new Bevel2D() ) );

                // Preserve internal cuts
                //
                if ( ! removeInternalCutsAlso )
                {
                    foreach ( Loop2D oldLine in oldInternalLines )
                    {
                        f.AddLoop( oldLine );
                    }
                }

                mSolidGeometry = geom;
            }
        }

        /// <summary>
        /// Changes only the length; Y, geometry and plates are untouched.
        /// </summary>
        internal void ResetProfile( double xExtent )
        {
            mProfileSize.X = xExtent;
        }

        /// <summary>
        /// Converts piecewise linear runs into arcs in every loop of every face.
        /// </summary>
        internal void ConvertPieceWiseLinearCurvesIntoArcs()
        {
            foreach ( Face2D face in mSolidGeometry.Faces )
	        {
		        foreach ( Loop2D loop in face.Loops )
		        {
                    loop.ConvertPieceWiseLinearCurvesIntoArcs( );
		        }
	        }
        }

        /// <summary>
        /// Y range of the face in its drawing space. Flange faces of asymmetric beams are centred
        /// within the section width, so width 300 and face width 250 give 25 to 275; every other
        /// face runs from 0 to ProfileSize.Y.
        /// </summary>
        internal void GetYExtents( out double yMin, out double yMax )
        {
            double ysize = mProfileSize.Y;
            
            if ( mParentPiece.ShapeType == ShapeType.AsymmetricBeamSection && ( mFaceType == FaceType.TopFlange || mFaceType == FaceType.BotFlange )  )
            {
                yMin = 0.5 * ( mParentPiece.OriginalPiece.Section.Width - ysize );
                yMax = yMin + ysize;
            }
            else
            {
                yMin = 0.0;
                yMax = ysize;
            }
        }

        /// <summary>
        /// Squared distance from a point to the straight segment between an edge's ends, so arcs
        /// are measured to their chord. The projection parameter t is clamped to 0..1 so the
        /// nearest point stays between start and end.
        /// </summary>
        private double GetClosestDistanceToEdgeSquared( Vector2 position, Edge2D edge )
        {
            Vector2 start = edge.StartVertex.Position;
            Vector2 end = edge.EndVertex.Position;

            Vector2 lineNormal = end - start;

            double t = ( ( position - start ) % lineNormal ) / lineNormal.LengthSquared();
            t = MathHelper.Clamp( t, 0.0, 1.0 );

            Vector2 closestLinePosition = start + lineNormal * t;

            return ( position - closestLinePosition ).LengthSquared();
        }

        /// <summary>
        /// Distance to the horizontal line y = line.
        /// </summary>
        private double GetClosestDistanceToLine( Vector2 position, double line )
        {
            return Math.Abs( position.Y - line );
        }

        private double GetClosestDistanceToEdge( Vector2 position )
        {
            double v1 = Math.Sqrt( mSolidGeometry.Edges.Min( x => GetClosestDistanceToEdgeSquared( position, x ) ) );
            double v2;

            if ( mInternalPlates.Count > 0 )
            {
                v2 = mInternalPlates.SelectMany( x => new double[] { x.Positions.First, x.Positions.Second } ).Min( y => GetClosestDistanceToLine( position, y ) );

                return Math.Min( v1, v2 );
            }

            return v1;
        }

        private double GetClosestDistanceToRootRadius( Vector2 position )
        {
            double v1 = mRootRadiusLines.Min( x => GetClosestDistanceToLine( position, x ) );

            return v1;
        }

        /// <summary>
        /// Clash test on the hole's rim. A centre outside the solid clashes; otherwise the gap from
        /// the rim to the nearest edge or plate line (distance minus radius) must exceed
        /// DistanceFromEdgeCoefficient × diameter. Example: coefficient 1.5 and radius 10 give a
        /// limit of 30, so a centre 35 away leaves a 25 gap and clashes, while one 45 away leaves
        /// 35 and does not.
        /// </summary>
        private bool CircleIsClashing( Vector2 position, double radius )
        {
            if ( ! mSolidGeometry.PointInsideSolid( position ) )
            {
                return true;
            }

            double v = GetClosestDistanceToEdge( position );

            if ( ( v - radius ) <= mParentPiece.DistanceFromEdgeCoefficient * 2 * radius )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Clash test on the centre: the same limit as CircleIsClashing, applied to the centre
        /// distance itself, so with coefficient 1.5 and radius 10 a centre 35 from an edge does not
        /// clash. This is the band DrawLimits whitens.
        /// </summary>
        private bool HoleCentreIsClashing( Vector2 position, double radius )
        {
            if ( ! mSolidGeometry.PointInsideSolid( position ) )
            {
                return true;
            }

            double v = GetClosestDistanceToEdge( position );

            if ( v <= mParentPiece.DistanceFromEdgeCoefficient * 2 * radius )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Tests the rim at the hole position and, for slots, the rim at the slot end; the slot
        /// body between the two centres is not tested.
        /// </summary>
        public bool HoleIsClashing( HoleView hole )
        {
	        if ( CircleIsClashing( hole.Position, hole.Diameter / 2 ) )
	        {
		        return true;
	        }

	        if ( hole.HoleType == HoleType.Slot ||
		         hole.HoleType == HoleType.SquareSlot )
	        {
		        if ( CircleIsClashing( hole.SlotEndPosition, hole.Diameter / 2 ) )
		        {
			        return true;
		        }
	        }

	        return false;
        }

        /// <summary>
        /// Centre-based test used by DrawHoles to highlight holes when limits are shown; slots also
        /// test their end centre.
        /// </summary>
        public bool HoleCentreLineIsClashing( HoleView hole )
        {
	        if ( HoleCentreIsClashing( hole.Position, hole.Diameter / 2 ) )
	        {
		        return true;
	        }

	        if ( hole.HoleType == HoleType.Slot ||
		         hole.HoleType == HoleType.SquareSlot )
	        {
		        if ( HoleCentreIsClashing( hole.SlotEndPosition, hole.Diameter / 2 ) )
		        {
			        return true;
		        }
	        }

	        return false;
        }
    }
}
