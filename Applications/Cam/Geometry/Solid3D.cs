/*
 * Builds a boundary-representation model of a steel piece from its profile views, then drills the
 * piece's holes into that model. CreateSolidFromProfileViews records the piece and its DSTV shape
 * code, then turns each supported face's profile loops into a swept BrepPlate.
 * GetProfile2DToWorld3DTransformation places the 2D profile coordinates on the piece's uncut
 * bounding box. DrillTheSolid later casts rays against those plates to find where each hole enters
 * and leaves, drills the plate solid that was hit, and records each resulting hole solid as a
 * BrepHole. PieceView must be assigned before either call, because the bounds and every face
 * transformation read it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TALLENEX.StruCam;

using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Geometry.SolidModel;
using Face = TALLENEX.Shared.Geometry.SolidModel.Face;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.Graphics3D.Render;

using TALLENEX.DSTV;





namespace TALLENEX.Applications.Cam.Geometry
{
    public class Solid3D
    {
        /// <summary>
        /// DSTV shape code derived from the piece's section in CreateSolidFromProfileViews. It
        /// decides which faces get a plate, how round sections are swept, and where each face's
        /// origin sits.
        /// </summary>
        private String mOrignalShapeNameDSTV = string.Empty;
        /// <summary>
        /// One entry per face that produced geometry. DrillTheSolid's ray casts search only these
        /// plates.
        /// </summary>
        private List<BrepPlate> mBrepPlates = new List<BrepPlate>();
        /// <summary>
        /// Null until DrillTheSolid runs. Each call to that method replaces it with a new list.
        /// </summary>
        private List<BrepHole> mBrepHoles;
        /// <summary>
        /// IDs handed to Impl.DebugRemovedWorldMarker when the solid is rebuilt. The list is
        /// emptied afterwards.
        /// </summary>
        private List<int> mWorldMarkerIDs = new List<int>();
      
        /// <summary>
        /// Lower X limit of the piece, filled by CalculateXMaxMin during
        /// CreateSolidFromProfileViews.
        /// </summary>
        private double mMinimumXOrdinate;
        
        /// <summary>
        /// Source piece whose Section supplies the web and flange thicknesses and the round-section
        /// radius. Set by CreateSolidFromProfileViews and read by every transformation and drilling
        /// step.
        /// </summary>
        TALLENEX.StruCam.Piece mOriginalPiece;
        /// <summary>
        /// Must be set through PieceView before building. UnCutBounds, the face origin flips and
        /// the round-section sweep lengths all read it.
        /// </summary>
        PieceView mPieceView;

        const float msDistanceBetweenSections = 50.0f;
        const double msSnapTolerance = 50.0;
        const int msNumDefaultFaces = 4;

        public static bool msBevelsCutStrict = false;



        /// <summary>
        /// Empty. The solid is filled by assigning PieceView, calling CreateSolidFromProfileViews
        /// and then DrillTheSolid.
        /// </summary>
        public Solid3D()
        {
        }

        
        #region "Internal properties"
        // ======================================

        internal List<BrepHole> BrepHoles
        {
            // Null before DrillTheSolid has run.
            get { return mBrepHoles; }
        }

        internal List<BrepPlate> BrepPlates
        {
            get { return mBrepPlates; }
        }


        internal PieceView PieceView
        {
            get { return mPieceView; }
            set { mPieceView = value; }
        }

      


        /// <summary>
        /// Axis-aligned box centred on X and Y, with Z running from 0 to PieceLength. X spans
        /// Section.Depth; Y spans Section.Width, or Depth again for a circular hollow section. For
        /// depth 300, width 150 and length 6000 the box is X -150..150, Y -75..75, Z 0..6000. The
        /// box is recomputed on every read from PieceView's own original piece, not from
        /// mOriginalPiece.
        /// </summary>
        internal Box UnCutBounds
        {
            get
            {
                // (Uncut solid just from sepcification -  doesn't take in account cuts or bevels)
                double xMax = mPieceView.PieceLength;
                
                // Circular hollow sections use Depth for both extents, so their box is square in
                // cross-section.
                double yMax = mPieceView.ShapeType == ShapeType.CircularHollowSection ?  mPieceView.OriginalPiece.Section.Depth:  mPieceView.OriginalPiece.Section.Width;
                // xMin holds Section.Depth and becomes the full X extent, split evenly about zero
                // below.
                double xMin = mPieceView.OriginalPiece.Section.Depth;

                Vector3 minP;
                minP.Z = 0.0;
                Vector3 maxP;
                maxP.Z = xMax;

                minP.X = -xMin / 2.0;
                maxP.X = xMin / 2.0;
                minP.Y = -yMax / 2.0;
                maxP.Y = yMax / 2.0;

                return new Box(minP, maxP);
            }
        }




       
        // ======================================
        #endregion

        #region "Brep conversion"
        // ======================================

        public void CreateSolidFromProfileViews( TALLENEX.StruCam.Piece originalPiece, List<ProfileView> profileViews)
        {
            // Stored first, because every later step, including the face transformation used for
            // each profile, reads the section through this field.
            mOriginalPiece = originalPiece;

            // The shape code drives all face filtering in CreateBrepPlateFromProfile, so it must
            // be set before the loop below.
            DstvUtility.ConvertToDSTVShapeCode( mOriginalPiece.Section.Shape, out mOrignalShapeNameDSTV);
            
            // Determine offset length to remove from length
            double lengthMax;
            // Only the minimum is kept, in mMinimumXOrdinate; lengthMax is not used further.
            mOriginalPiece.CalculateXMaxMin(out lengthMax, out mMinimumXOrdinate);

            //Remove world markers
            DebugRemoveAllWorldMarkers();


            // Create a brep plate for each profile 
            // ------------------------------
            foreach (ProfileView profile in profileViews)
            {
                // Plates are appended to mBrepPlates in profile order. A face with no plate for
                // this shape adds nothing, and a WebFront profile for C, SO or a zero-length code
                // throws out of this loop.
                CreateBrepPlateFromProfile(profile);
            }
        }




        /// <summary>
        /// Filters the face by shape code, then builds the plate. Round codes sweep a circular
        /// face; other codes sweep the profile's loops at each bevel depth into shells. At most one
        /// BrepPlate is added for this face. WebRear is accepted only for the M code.
        /// </summary>
        public void CreateBrepPlateFromProfile(ProfileView profileView)
        {
            BrepSolid solid = null;

            //Watch out for solid or hollow RO or RU profiles!
            if (profileView.FaceType == FaceType.WebRear && mOrignalShapeNameDSTV != "M")
            {
                // Only one profile possible - there is no rear flange 
                return;
            }

            // TopFlange yields nothing for the L, B, RO and RU codes.
            if (profileView.FaceType == FaceType.TopFlange)
            {
                if (mOrignalShapeNameDSTV == "L" || mOrignalShapeNameDSTV == "B" ||
                    mOrignalShapeNameDSTV == "RO" || mOrignalShapeNameDSTV == "RU")
                {
                    // Only one profile possible - there is no flange 
                    return;
                }
            }
            // BotFlange yields nothing for the B, T, RO and RU codes.
            if (profileView.FaceType == FaceType.BotFlange)
            {
                if (mOrignalShapeNameDSTV == "B" || mOrignalShapeNameDSTV == "T" ||
                    mOrignalShapeNameDSTV == "RO" || mOrignalShapeNameDSTV == "RU")
                {
                    // Only one profile possible - there is no flange 
                    return;
                }
            }

            if (mOrignalShapeNameDSTV == "RU")
            {
                // With a RU shape there is no plate space - just the hole
                if (profileView.FaceType != FaceType.WebFront)
                {
                    return;
                }

                Face face = null;
                // A circle of radius Depth/2, swept along +Z by PieceLength, which matches the Z
                // range of UnCutBounds.
                Construct.MakeCircleFace(mOriginalPiece.Section.Depth / 2.0, out face);

                Sweep.SweepFace(face, new Vector3(0, 0, mPieceView.PieceLength), out solid);
                mBrepPlates.Add(new BrepPlate(solid, profileView.FaceType));
                return;
            }

            if (mOrignalShapeNameDSTV == "RO")
            {
                // With a RO shape there is no plate space - just the hole
                if (profileView.FaceType != FaceType.WebFront)
                {
                    return;
                }

                Face face = null;
                // A hollow circular face built from radius Depth/2 and the section's WebThickness,
                // swept the same way as in the RU case.
                Construct.MakeCircleHollowFace(mOriginalPiece.Section.Depth / 2.0, mOriginalPiece.Section.WebThickness, out face);

                Sweep.SweepFace(face, new Vector3(0, 0, mPieceView.PieceLength), out solid);
                mBrepPlates.Add(new BrepPlate(solid, profileView.FaceType));
                return;
            }

            // These codes never produce a plate. Other faces return quietly and WebFront throws,
            // so the caller sees the exception at the first WebFront profile.
            if (mOrignalShapeNameDSTV == "C" || mOrignalShapeNameDSTV == "SO" || mOrignalShapeNameDSTV.Length == 0)
            {
                if (profileView.FaceType != FaceType.WebFront)
                {
                    return;
                }
                throw new NotImplementedException("Profile face type not supported");
            }

            Vector3 worldFaceOrigin = Vector3.Zero;
            Vector3 worldFaceAxisX = Vector3.Zero;
            Vector3 worldFaceAxisY = Vector3.Zero;
            Vector3 worldFaceAxisZ = Vector3.Zero;
            // The origin and axes place profile 2D coordinates in world space. The profile Z axis
            // is the face's depth direction, used both for the sweep offsets and for the loop
            // normals.
            GetProfile2DToWorld3DTransformation(profileView.FaceType,
                                                out worldFaceOrigin,
                                                out worldFaceAxisX,
                                                out worldFaceAxisY,
                                                out worldFaceAxisZ);

            // The base plane passes through the face origin and is built with the negated depth
            // axis, while the sweeps below move along the depth axis by each bevel depth.
            Plane vMainSweepProfileSurface = new Plane(worldFaceOrigin, -worldFaceAxisZ);


            // Determine the distance between the various bevel profiles
            List<List<Loop2D>> profileLoopsAtBevelDepths;
            List<double> bevelDepths;
            // Returns one loop list per bevel level together with the matching depths. The two
            // lists are indexed together below.
            profileView.GetProfileLoopsAtAllBevelDepths(out profileLoopsAtBevelDepths, out bevelDepths);


            // Determine which loops on the profile at minimum beval depth
            // are nested within each other
            // ------------------------------

            if (profileLoopsAtBevelDepths.Count == 0) { return; }

            // Counts the OUTSIDE-typed loops at the first level. Each becomes its own shell below,
            // so a profile made only of INSIDE loops yields no plate.
            int numInternalLoops = (profileLoopsAtBevelDepths[0].Where(x => (x.ProfileType == TALLENEX.StruCam.Profile.ProfileType.OUTSIDE))).ToList().Count;
            List<List<int>> nestedLoopIndexes = new List<List<int>>();

            if (numInternalLoops > 0)
            {
                for (int i = 0; i < numInternalLoops; i++)
                {
                    // Recomputed on each iteration. Here internalLoops holds the OUTSIDE-typed
                    // loops and externalLoops the INSIDE-typed ones.
                    List<Loop2D> internalLoops = (profileLoopsAtBevelDepths[0].Where(x => (x.ProfileType == TALLENEX.StruCam.Profile.ProfileType.OUTSIDE))).ToList();
                    List<Loop2D> externalLoops = (profileLoopsAtBevelDepths[0].Where(x => (x.ProfileType == StruCam.Profile.ProfileType.INSIDE))).ToList();
                    List<int> externalLoopIndexesText = new List<int>();
                    for (int indexExt = 0; indexExt < externalLoops.Count; indexExt++)
                    {
                        // An INSIDE loop counts as nested in OUTSIDE loop i when any of its
                        // vertices lies inside it, so a loop that reaches into two outlines is
                        // listed under both.
                        if (externalLoops[indexExt].HasAnyVertexInsideOtherLoop(internalLoops[i]))
                        {
                            externalLoopIndexesText.Add(indexExt);
                        }
                    }
                    // nestedLoopIndexes[i] lists the holes belonging to outline i, by their
                    // position among the level-0 INSIDE loops. For example, one outline with two
                    // holes gives [[0, 1]].
                    nestedLoopIndexes.Add(externalLoopIndexesText);
                }
            }


            //
            // Convert the 2D Loop2D's to 3D Loops
            //

            if (profileLoopsAtBevelDepths.Count != 0)
            {
                List<Shell> plateFaceShells = new List<Shell>();
                // One shell per outline. Every bevel level reuses level-0 indexes for the outline
                // and its holes. Each level must therefore list its OUTSIDE and INSIDE loops in
                // the same number and order as level 0; otherwise the lookups below go out of
                // range or pair the wrong loops.
                for (int indexShell = 0; indexShell < numInternalLoops; indexShell++)
                {
                    List<List<Loop>> profiles3DLoopsAtBevelDepths = new List<List<Loop>>();
                    List<Vector3> vLoopsSweepDirectionAtBevelDepths = new List<Vector3>();

                    for (int i = 0, numSeg = bevelDepths.Count; i < numSeg; i++)
                    {
                        double bevelDepth = bevelDepths[i];


                        // Here the names match the loop types: externalLoops are OUTSIDE loops and
                        // internalLoops are INSIDE loops.
                        List<Loop2D> externalLoops = (profileLoopsAtBevelDepths[i].Where(x => (x.ProfileType == StruCam.Profile.ProfileType.OUTSIDE))).ToList();
                        List<Loop2D> internalLoops = (profileLoopsAtBevelDepths[i].Where(x => (x.ProfileType == StruCam.Profile.ProfileType.INSIDE))).ToList();
                        List<Loop> loops3D = new List<Loop>();

                        // Above convert to Loop 3D proper and add to loops
                        Loop temp4eg = Loop2DToLoop3D(profileView.FaceType, externalLoops[indexShell]);
                        // The outline goes first in loops3D, followed by its holes. For the [[0,
                        // 1]] example each level gives [outline, hole 0, hole 1].
                        loops3D.Add(temp4eg);

                        // Now convert the external loops
                        List<int> array = nestedLoopIndexes[indexShell];
                        for (int indexArray = 0; indexArray < array.Count; indexArray++)
                        {

                            Loop temp = Loop2DToLoop3D(profileView.FaceType, internalLoops[array[indexArray]]);
                            loops3D.Add(temp);
                        }

                        // Add the 3D loops created for specific bevel depth to 3D profile
                        profiles3DLoopsAtBevelDepths.Add(loops3D);

                        // Sweep offset for this level is the depth axis scaled by the bevel depth.
                        // A depth of 10 on a TopFlange, whose depth axis is +X, gives (10, 0, 0).
                        Vector3 sd = worldFaceAxisZ * bevelDepth;
                        vLoopsSweepDirectionAtBevelDepths.Add(sd);
                    }


                    List<Face> faces;
                    // A failed sweep drops only this outline's shell; the other outlines still
                    // form the plate.
                    if (Sweep.SweepSurfaceUsingMultipleProfilesAtDepths(vMainSweepProfileSurface, profiles3DLoopsAtBevelDepths, vLoopsSweepDirectionAtBevelDepths, out faces))
                    {
                        plateFaceShells.Add(new Shell(faces.ToArray()));
                    }
                }
                if (plateFaceShells.Count > 0)
                {
                    // All outline shells of the face go into a single lump, so one profile view
                    // gives one BrepSolid and one BrepPlate.
                    Lump lump = new Lump(plateFaceShells.ToArray());
                    solid = new BrepSolid(lump);
                    mBrepPlates.Add(new BrepPlate(solid, profileView.FaceType));
                }
            }



        }

        /// <summary>
        /// Maps a profile loop onto its face in world space as a closed Loop of straight or arc
        /// edges. INSIDE loops are reversed first so the winding is consistent. Every point goes
        /// through TransformPosProfile2DToWorld3D, which rebuilds the face transformation on each
        /// call.
        /// </summary>
        private Loop Loop2DToLoop3D(FaceType faceType, Loop2D loop)
        {
            // Profile -Z mapped to world is the negated face depth axis. It becomes the arc axis
            // for anticlockwise arcs.
            Vector3 worldPlateDirectionNormal = TransformVectorProfile2DToWorld3D(faceType, new Vector3(0, 0, -1.0));


            // Ensure ClampUpEdge creates sensible holes etc - loops are not in a consistent direction

            Loop2D repairedLoop = loop.Clone();

            bool oldHoleLooopsRClockWise = (loop.ProfileType == StruCam.Profile.ProfileType.INSIDE);
            if (oldHoleLooopsRClockWise)
            {
                repairedLoop.Reverse();
            }

            int edgeCount = repairedLoop.Edges.Count;
            Vertex[] vertices = new Vertex[edgeCount];
            for (int i = 0; i < edgeCount; i++)
            {
                // Each edge contributes its start vertex, so the loop has as many vertices as
                // edges.
                vertices[i] = new Vertex(TransformPosProfile2DToWorld3D(faceType, repairedLoop.Edges[i].StartVertex.Position));
            }

            // Create a array of all the EdgeTopologyCoedges
            Coedge[] lineOfCoeges = new Coedge[edgeCount];
            for (int i = 0; i < edgeCount; i++)
            {
                // The modulo closes the loop: with four edges, edge 3 runs from vertices[3] back
                // to vertices[0].
                Edge edge = new Edge(vertices[i], vertices[(i + 1) % edgeCount]);

                //Deal with arc edges
                if (repairedLoop.Edges[i] is ArcEdge2D)
                {
                    ArcEdge2D arc2d = repairedLoop.Edges[i] as ArcEdge2D;

                    Vector3 centerP = TransformPosProfile2DToWorld3D(faceType, arc2d.Centre);
                    // Anticlockwise arcs take the plate normal as their axis; any other direction
                    // takes its negation.
                    Vector3 axisDirectr = arc2d.Direction == CurveDirection.AntiClockwise ? worldPlateDirectionNormal : -worldPlateDirectionNormal;
                    // The radius is used unscaled. The face axes are unit world axes, so profile
                    // lengths carry over unchanged.
                    double rad = arc2d.Radius;


                    Arc arcEdgeAs3d = new Arc(centerP, axisDirectr, rad);
                    edge.Curve = arcEdgeAs3d;
                }

                // Each vertex registers the edge that starts at it.
                vertices[i].AddEdge(edge);
                // Every coedge runs in its edge's own direction.
                lineOfCoeges[i] = new Coedge(null, edge, Coedge.Direction.Same);
            }

            Loop loop3D = new Loop(lineOfCoeges);

            return loop3D;
        }


        /// <summary>
        /// Turns a profile direction into world space without adding the origin, so it suits
        /// normals and offsets rather than points. For example, (0, 0, -1) yields the negated face
        /// depth axis.
        /// </summary>
        public Vector3 TransformVectorProfile2DToWorld3D(FaceType faceType, Vector3 profileVector)
        {

            Vector3 worldOrigin = Vector3.Zero;
            Vector3 faceAxisXToWorld = Vector3.Zero;
            Vector3 faceAxisYToWorld = Vector3.Zero;
            Vector3 faceAxisZToWorld = Vector3.Zero;
            GetProfile2DToWorld3DTransformation(faceType, out worldOrigin, out faceAxisXToWorld, out faceAxisYToWorld, out faceAxisZToWorld);

            Vector3 x = profileVector.X * faceAxisXToWorld;
            Vector3 y = profileVector.Y * faceAxisYToWorld;
            Vector3 z = profileVector.Z * faceAxisZToWorld;
            Vector3 pos = (x) + (y) + (z);
            return pos;
        }

        /// <summary>
        /// Vector2 form of the method above. The result has no component along the face depth axis.
        /// </summary>
        public Vector3 TransformVectorProfile2DToWorld3D(FaceType faceType, Vector2 profileVector)
        {

            Vector3 worldOrigin = Vector3.Zero;
            Vector3 faceAxisXToWorld = Vector3.Zero;
            Vector3 faceAxisYToWorld = Vector3.Zero;
            Vector3 faceAxisZToWorld = Vector3.Zero;
            GetProfile2DToWorld3DTransformation(faceType, out worldOrigin, out faceAxisXToWorld, out faceAxisYToWorld, out faceAxisZToWorld);

            Vector3 x = profileVector.X * faceAxisXToWorld;
            Vector3 y = profileVector.Y * faceAxisYToWorld;
            Vector3 pos = (x) + (y);
            return pos;
        }

        public Vector3 TransformPosProfile2DToWorld3D(FaceType faceType, Vector3 profilePos)
        {
            Vector3 worldOrigin = Vector3.Zero;
            Vector3 faceAxisXToWorld = Vector3.Zero;
            Vector3 faceAxisYToWorld = Vector3.Zero;
            Vector3 faceAxisZToWorld = Vector3.Zero;
            GetProfile2DToWorld3DTransformation(faceType, out worldOrigin, out faceAxisXToWorld, out faceAxisYToWorld, out faceAxisZToWorld);

            Vector3 x = profilePos.X * faceAxisXToWorld;
            Vector3 y = profilePos.Y * faceAxisYToWorld;
            Vector3 z = profilePos.Z * faceAxisZToWorld;
            Vector3 pos = worldOrigin + (x) + (y) + (z);
            return pos;
        }

        /// <summary>
        /// Same mapping, with the depth along the face's depth axis passed separately. A positive
        /// depth moves in the direction the sweeps and drilling use.
        /// </summary>
        public Vector3 TransformPosProfile2DToWorld3D(FaceType faceType, Vector2 profilePos, double profileDepth)
        {
            Vector3 worldOrigin = Vector3.Zero;
            Vector3 faceAxisXToWorld = Vector3.Zero;
            Vector3 faceAxisYToWorld = Vector3.Zero;
            Vector3 faceAxisZToWorld = Vector3.Zero;
            GetProfile2DToWorld3DTransformation(faceType, out worldOrigin,
                                                out faceAxisXToWorld, out faceAxisYToWorld, out faceAxisZToWorld);

            Vector3 x = profilePos.X * faceAxisXToWorld;
            Vector3 y = profilePos.Y * faceAxisYToWorld;
            Vector3 z = profileDepth * faceAxisZToWorld;
            Vector3 pos = worldOrigin + (x) + (y) + (z);
            return pos;
        }

        /// <summary>
        /// For points on the face plane itself; the depth term is dropped.
        /// </summary>
        public Vector3 TransformPosProfile2DToWorld3D(FaceType faceType, Vector2 profilePos)
        {
            Vector3 worldOrigin = Vector3.Zero;
            Vector3 faceAxisXToWorld = Vector3.Zero;
            Vector3 faceAxisYToWorld = Vector3.Zero;
            Vector3 faceAxisZToWorld = Vector3.Zero;
            GetProfile2DToWorld3DTransformation(faceType, out worldOrigin, out faceAxisXToWorld, out faceAxisYToWorld, out faceAxisZToWorld);

            Vector3 x = profilePos.X * faceAxisXToWorld;
            Vector3 y = profilePos.Y * faceAxisYToWorld;
            Vector3 pos = (worldOrigin) + (x) + (y);
            return pos;
        }

        #region "Get transformation methods"
        // Transformer
        // AxisXProfile = X as an offset to the original length start point
        // AxisYProfile = Y
        // AxisZProfile = Z
        public void GetProfile2DToWorld3DTransformation( FaceType faceType,
                                                         out Vector3 worldOrigin,
                                                         out Vector3 faceAxisXToWorld,
                                                         out Vector3 faceAxisYToWorld,
                                                         out Vector3 faceAxisZToWorld)
        {
            // Builds the frame for one face. Profile X runs along the piece length (world Z),
            // profile Y across the face, and profile Z is the depth axis. Within the handled cases
            // every axis is a unit world axis; for any other face type, all four outputs stay
            // zero.
            double webThickness = mOriginalPiece.Section.WebThickness;
            double flangeThickness = mOriginalPiece.Section.FlangeThickness;
            // Each read recomputes the bounds from PieceView.
            Box bounds = UnCutBounds;

            bool xDirNeg = false;
            bool yDirNeg = false;
            bool zDirNeg = false;

            // Without a profile view for this face, both flips stay false.
            ProfileView profileView = mPieceView.GetProfileView(faceType);
            if (profileView != null)
            {
                System.Drawing.PointF profileOrigin = profileView.OriginMarker;

                // Flips when the origin marker sits past the middle of the profile. With
                // ProfileSize.X 6000, a marker at X 6000 sets xDirNeg: the origin goes to world Z
                // 0 and profile X runs along +Z. A marker at 0 puts the origin at Z = PieceLength,
                // with profile X running along -Z.
                xDirNeg = profileOrigin.X > profileView.ProfileSize.X * 0.5;
                // Likewise, a marker above half the profile height starts profile Y at the upper
                // bound of its world axis and runs it in the negative direction.
                yDirNeg = profileView.OriginMarker.Y > profileView.ProfileSize.Y * 0.5;
            }

            // The L and U codes invert the length flip after it is read from the marker, so for
            // the same marker their profile X runs opposite to the other shapes.
            if( mOrignalShapeNameDSTV == "L" ) { xDirNeg = !xDirNeg; }
            if( mOrignalShapeNameDSTV == "U" ) { xDirNeg = !xDirNeg; }

            


            // Outputs start at zero, which is what a face type outside the switch returns.
            worldOrigin = Vector3.Zero;
            faceAxisXToWorld = Vector3.Zero;
            faceAxisYToWorld = Vector3.Zero;
            faceAxisZToWorld = Vector3.Zero;


            switch (faceType)
            {
                case FaceType.TopFlange:

                    // Positioning information
                    worldOrigin.X = bounds.MinPoint.X;
                    // With zDirNeg false, the depth axis is world +X, starting from the bounds'
                    // MinX side.
                    faceAxisZToWorld = zDirNeg ? new Vector3(-1.0, 0, 0) : new Vector3(1.0, 0, 0);

                    worldOrigin.Y = yDirNeg ? bounds.MaxPoint.Y : bounds.MinPoint.Y;
                    faceAxisYToWorld = yDirNeg ? new Vector3(0, -1.0, 0) : new Vector3(0, 1.0, 0);

                    worldOrigin.Z = xDirNeg ? bounds.MinPoint.Z : bounds.MaxPoint.Z;
                    faceAxisXToWorld = xDirNeg ? new Vector3(0, 0, 1.0) : new Vector3(0, 0, -1.0);

                    break;


                case FaceType.BotFlange:

                    if (mOrignalShapeNameDSTV == "L")
                    {
                        // For L and T, the bottom-flange plane sits one flange thickness in from
                        // MinX. For example, MinX -150 and flange 15 give -135.
                        worldOrigin.X = bounds.MinPoint.X + flangeThickness;
                    }
                    else if (mOrignalShapeNameDSTV == "T")
                    {
                        worldOrigin.X = bounds.MinPoint.X + flangeThickness;
                    }
                    else
                    {
                        // Other shapes start at MaxX, and the depth axis below is -X.
                        worldOrigin.X = bounds.MaxPoint.X;
                    }
                    faceAxisZToWorld = zDirNeg ? new Vector3(1.0, 0, 0) : new Vector3(-1.0, 0, 0);

                    worldOrigin.Y = yDirNeg ? bounds.MaxPoint.Y : bounds.MinPoint.Y;
                    faceAxisYToWorld = yDirNeg ? new Vector3(0, -1.0, 0) : new Vector3(0, 1.0, 0);

                    worldOrigin.Z = xDirNeg ? bounds.MinPoint.Z : bounds.MaxPoint.Z;
                    faceAxisXToWorld = xDirNeg ? new Vector3(0, 0, 1.0) : new Vector3(0, 0, -1.0);


                    break;


                case FaceType.WebFront:

                    if (mOrignalShapeNameDSTV == "M" || mOrignalShapeNameDSTV == "RO" || mOrignalShapeNameDSTV == "RU")
                    {
                        // Rectangular hollow
                        worldOrigin.Y = bounds.MaxPoint.Y;    // z
                    }
                    else if (mOrignalShapeNameDSTV == "I" || mOrignalShapeNameDSTV == "T")
                    {
                        // Centre of Y plus half the web: width 150 and web 10 give 75 - 75 + 5 =
                        // 5.
                        worldOrigin.Y = bounds.MaxPoint.Y - (bounds.MaxPoint.Y - bounds.MinPoint.Y) * (0.5) + (webThickness * 0.5);
                    }
                    else
                    {
                        // Other codes put the plane one web thickness above MinY. For example,
                        // MinY -75 and web 10 give -65.
                        worldOrigin.Y = bounds.MinPoint.Y + webThickness;    // z
                    }



                    // With zDirNeg false, the depth axis is -Y, pointing from this plane toward
                    // MinY.
                    faceAxisZToWorld = zDirNeg ? new Vector3(0, 1.0, 0) : new Vector3(0, -1.0, 0);


                    // Profile Y runs along world X, starting at MinX unless the marker flip moves
                    // the start to MaxX.
                    worldOrigin.X = yDirNeg ? bounds.MaxPoint.X : bounds.MinPoint.X;    // y
                    faceAxisYToWorld = yDirNeg ? new Vector3(-1, 0, 0) : new Vector3(1, 0, 0);

                    worldOrigin.Z = xDirNeg ? bounds.MinPoint.Z : bounds.MaxPoint.Z;    // x
                    faceAxisXToWorld = xDirNeg ? new Vector3(0, 0, 1.0) : new Vector3(0, 0, -1.0);



                    break;



                case FaceType.WebRear:

                    if (mOrignalShapeNameDSTV == "I" || mOrignalShapeNameDSTV == "T")
                    {
                        // Mirror of WebFront: centre minus half the web, which is -5 for width 150
                        // and web 10.
                        worldOrigin.Y = bounds.MinPoint.Y + (bounds.MaxPoint.Y - bounds.MinPoint.Y) * (0.5) - (webThickness * 0.5);
                    }
                    else
                    {
                        worldOrigin.Y = bounds.MinPoint.Y;    // z
                    }

                    // The depth axis is +Y, pointing from the rear plane toward MaxY, opposite to
                    // WebFront.
                    faceAxisZToWorld = zDirNeg ? new Vector3(0, -1.0, 0) : new Vector3(0, 1.0, 0);


                    // This is the same as for FaceType.WebFront at present

                    worldOrigin.X = yDirNeg ? bounds.MaxPoint.X : bounds.MinPoint.X;    // y
                    faceAxisYToWorld = yDirNeg ? new Vector3(-1, 0, 0) : new Vector3(1, 0, 0);

                    worldOrigin.Z = xDirNeg ? bounds.MinPoint.Z : bounds.MaxPoint.Z;    // x
                    faceAxisXToWorld = xDirNeg ? new Vector3(0, 0, 1.0) : new Vector3(0, 0, -1.0);


                    break;

            }
            return;
        }


        #endregion


        #endregion
        #region "Internal DEBUG STUFFF"
        // ======================================

        private void DebugRemoveAllWorldMarkers()
        {
            // Removes every recorded debug marker before a rebuild; the ID list is then emptied.
            foreach (int worldMarkerID in mWorldMarkerIDs)
            {
                Impl.DebugRemovedWorldMarker(worldMarkerID);
            }
            mWorldMarkerIDs.Clear();
        }

       
       
        // ======================================
        #endregion

        #region "Drilling"
        // ======================================

        private double? FindHoleFaceAndDistance(Vector3 startpos, Vector3 direction, FaceType holeFace, out Face returnface)
        {

            // We exclude the face that the hole resides in from the face check
            bool skipFlangeFaces = (holeFace == FaceType.TopFlange || holeFace == FaceType.BotFlange);


            // Casts a ray and returns the nearest hit distance among the planar faces of the
            // plates on the hole's side. Flange holes skip web plates; all other holes skip flange
            // plates. Hits are taken against each face's bounding box, not its exact outline. The
            // face is returned through returnface, and both results are null when nothing is hit.
            Ray ray = new Ray(startpos, direction);

            double distance;
            double? returnDistance = null;
            returnface = null;


            foreach (BrepPlate plate in mBrepPlates)
            {

                if (skipFlangeFaces && (plate.FaceType == FaceType.WebFront || plate.FaceType == FaceType.WebRear)) { continue; }
                if (!skipFlangeFaces && (plate.FaceType == FaceType.TopFlange || plate.FaceType == FaceType.BotFlange)) { continue; }

                   
                 
                // Check all face solids in this plate for intersections
                foreach (Face brepFace in plate.BrepSolid.FaceList)
                {

                    // Only planar faces are tested.
                    if (!(brepFace.Surface is Plane)) { continue; }

                    //get boundingbox for face
                    Box faceBounds = brepFace.GetBoundingBox();
                    //test start position against bounding box
                    if (ray.Intersects(faceBounds, out distance))
                    {
                        // An intersection distance between the ray and the plane has been found
                        if (!returnDistance.HasValue)
                        {
                            returnDistance = distance;
                            returnface = brepFace;
                        }
                        else if (distance < returnDistance)
                        {
                            // Strict less-than keeps the first face found when two hits are
                            // equally near.
                            returnDistance = distance;
                            returnface = brepFace;
                        }
                    }
                 
                }
            }
            return returnDistance;

        }



        /// <summary>
        /// Drills each HoleView into the plate solid its ray hits first and collects the hole
        /// solids in a fresh mBrepHoles. CreateSolidFromProfileViews must run first, because both
        /// the face frames and the ray targets come from it.
        /// </summary>
        public bool DrillTheSolid( List<HoleView> holes)
        {

            // Stays true unless some hole finds no start face. Such holes are skipped, and the
            // remaining holes are still drilled.
            bool successCode = true;
            mBrepHoles = new List<BrepHole>();


            for (int index = 0; index < holes.Count; index++)
            {

                HoleView hole = holes[index];

                FaceType faceType = hole.Face;
                // Flange holes are sized against FlangeThickness; all others against WebThickness.
                bool horizontalDrilling = (faceType == FaceType.TopFlange || faceType == FaceType.BotFlange);

                Section section = mOriginalPiece.Section;
                double holeFaceThickness = horizontalDrilling ? section.FlangeThickness : section.WebThickness;


                HoleType holeType = hole.HoleType;
                bool isSlottedHole = ( holeType == HoleType.Slot || holeType == HoleType.SquareSlot);


                // Set up defaults
                //
                double holeDrillDepth = holeFaceThickness;
                // Half of hole.Diameter. This value and the head value below become the Drill.Hole
                // sizes, and they are equal unless the switch changes the head value.
                double holeDrillDiameter = (double)hole.Diameter / 2.0;
                double holeCounterSunkHeadDiameter = (double)hole.Diameter / 2.0;
                double holeCounterSunkDepth = 0.0;
                double counterSurnkAngle = 110.0;
                bool holeCountersunkBored = false;


                switch (hole.HoleType)
                {
                    case HoleType.PopMark:
                        // Pop marks are shallow: min(1, 10% of thickness), so a thickness of 8
                        // gives 0.8 and a thickness of 20 gives 1.0.
                        holeDrillDepth = Math.Min(1.0, holeFaceThickness * 0.1);
                        // The head size comes from that depth, the drill value and a 110 angle,
                        // doubled and capped at 10.
                        holeCounterSunkHeadDiameter = Math.Min(10.0, HoleView.CalculateCountersunkHeadDiameterFromDepthAndAngle(holeDrillDepth,
                                                                                                                        holeDrillDiameter,
                                                                                                                        110.0) * 2.0);
                        break;
                    case HoleType.CounterSunk:
                        holeCounterSunkDepth = (double)hole.Depth;
                        counterSurnkAngle = hole.CounterSunkAngle;
                        holeCountersunkBored = hole.CountersunkBored;
                        holeCounterSunkHeadDiameter = (double)hole.HeadDiameter / 2.0;
                        break;
                    case HoleType.BlindHole:
                        // The blind depth comes straight from the hole. Whether the hole is
                        // actually blind is decided later by comparing this depth with the
                        // thickness.
                        holeDrillDepth = (double)hole.Depth;
                        break;
                    default:
                        holeDrillDepth = holeFaceThickness;
                        break;
                }



                
                // Determine the start direction for the holes
                // (We use the axis direction) and machinge direction is during many of the sweeps in Hole
                // ----------------------------
                Vector3 faceStartPos, axisDirection;
                // The face point and depth axis come from the profile of the hole's own parent
                // piece. The axis has unit length, so scaling it by the depth gives the cut vector
                // in length units.
                GetGlobalHolePosition(  hole.Position, hole.ParentPiece.GetProfileView(hole.Face), out faceStartPos, out axisDirection);
                Vector3 globalMachineCutDirection = holeDrillDepth * axisDirection;

                // For slotted holes we calculate the slot length - but we use 
                // it later to create two different hole solids
                Vector3 vSlotDir;
                if (isSlottedHole)
                {

                    // (GlobalHolePosition uses y value in the profile world transformation) - so will need same slot end 
                    // position calculation
                    Vector3 endSlotPos, unusedAxis;
                    GetGlobalHolePosition(hole.SlotEndPosition, hole.ParentPiece.GetProfileView(hole.Face), out endSlotPos, out unusedAxis);
                    // Both ends go through the same face frame, so their difference lies in the
                    // face plane. A start of (100, 50) and an end of (160, 50) give a slot vector
                    // 60 long along profile X.
                    vSlotDir = endSlotPos - faceStartPos;
                }
                else
                {
                    vSlotDir = Vector3.Zero;
                }






                // Now construct the hole solid:
                //
                //      We want to cut the hole between a 'solid surface'
                //      Using FindHoleFaceAndDistance we attempt to ensure this
                //      (for the start point - the end point is just the other side
                //       of the near face, so we don't do anything with this).
               
                Face startFace;
              
                // The ray starts 0.2 behind the face point, so a face lying exactly at the point
                // is still ahead of it.
                double? startDist = FindHoleFaceAndDistance(faceStartPos - axisDirection * 0.2, axisDirection, faceType,
                                                        out startFace);

                if (startFace == null)
                {
                    // No planar face was found: the hole counts as a failure and nothing is
                    // drilled for it.
                    successCode = false;
                    continue;
                }
               
                // The plate solid that owns the hit face is the one drilled.
                BrepSolid solid = startFace.ParentSolid;
            
              
               
                if (startDist.HasValue)
                {
                    // Moves the start onto the hit point. The ray began 0.2 back, so a hit at 5.2
                    // moves the start 5 along the axis and a hit at 0.2 leaves it unchanged.
                    faceStartPos += axisDirection * (startDist.Value - 0.2);
                }

                Vector3 faceEndPos = faceStartPos + globalMachineCutDirection;
                // The end point or counter sunk point of the hole construction line:
                //  Check if a cutting pass is to be used, if so set the hole point to desired cutting pass depth
                //  else project a vector to the other side of the original solid (nearest face not in oposite
                //  notional direction) and cut there.
                if (hole.HoleType == HoleType.BlindHole && holeDrillDepth < holeFaceThickness || hole.HoleType == HoleType.PopMark)
                {
                    // && binds before ||, so this branch covers a blind hole shallower than the
                    // face, or any pop mark. Its end lies the drill depth along the axis.
                    faceEndPos = faceStartPos + axisDirection * holeDrillDepth;
                }
                else
                {
                    // Through holes probe from 0.2 past the nominal exit and cast back to land the
                    // end on the far face. For example, thickness 10 probes at 10.2, and a hit at
                    // 0.2 ends the hole at 10. With no hit, the end stays at the probe point.
                    faceEndPos = faceStartPos + globalMachineCutDirection + axisDirection * 0.2;

                    double? endDist = FindHoleFaceAndDistance(faceEndPos, -axisDirection, faceType, out startFace);
                    if (endDist.HasValue)
                    {
                        faceEndPos += -axisDirection * endDist.Value;
                    }
                }


                bool isSquareHole = (holeType == HoleType.Square || holeType == HoleType.SquareSlot);


                Drill.Hole.HoleShape shape = isSquareHole ? Drill.Hole.HoleShape.Square : Drill.Hole.HoleShape.Circular;
                Vector3 vSlotMidPointOffsetVector = (vSlotDir / 2);

                // Slotted holes are centred on the slot midpoint and given the full slot vector,
                // so the 60-long slot above is centred 30 from its start.
                Vector3 holeFaceStartPos = isSlottedHole ? faceStartPos + vSlotMidPointOffsetVector : faceStartPos;
                Vector3 holeFaceEndPos = isSlottedHole ? faceEndPos + vSlotMidPointOffsetVector : faceEndPos;

               

                // The start shape faces along the depth axis with the head size; the end shape
                // faces back with the drill size.
                Drill.Hole holeStart = new Drill.Hole(shape, holeFaceStartPos, axisDirection, holeCounterSunkHeadDiameter);
                Drill.Hole holeEnd = new Drill.Hole(shape, holeFaceEndPos, -axisDirection, holeDrillDiameter);


                if (isSlottedHole)
                {
                    holeStart.SlotVector = vSlotDir;
                    holeEnd.SlotVector = vSlotDir;
                }
                
                bool finalPass = true;



                // Blind and countersunk depths at or beyond the face thickness fall through to the
                // through-hole call.
                if (hole.HoleType == HoleType.BlindHole && holeDrillDepth < holeFaceThickness)
                {
                    Drill.DrillBlindHole(solid, holeStart, holeDrillDepth, finalPass);
                }
                else if (hole.HoleType == HoleType.PopMark)
                {
                    Drill.DrillPopMark(solid, holeStart, holeEnd, finalPass);
                }

                else if (hole.HoleType == HoleType.CounterSunk && holeCounterSunkDepth < holeFaceThickness)
                {
                    // Same action as the blind hole but the extrusion is variable based upon a surface of extrudion
                    // through a line that must intersect with the surface of the plate


                    Drill.DrillCountersunkHole(solid, holeStart, holeEnd, holeCounterSunkDepth,
                                               holeCountersunkBored, finalPass);
                }
                else
                {
                    Drill.DrillHole(solid, holeStart, holeEnd, finalPass);
                }




                // Drill reports its result through its own state, so this must be read straight
                // after the drill call. A null result adds no BrepHole and leaves the return value
                // unchanged.
                BrepSolid holeSolid = Drill.LastHoleDrilled();
                
                if(holeSolid != null)
                {
                   
                    holeSolid.ReverseFaces();
                    bool isHoleClashing = false;

                    // The clash check uses this solid's PieceView, while the hole position came
                    // from hole.ParentPiece. Without a profile view, the hole counts as not
                    // clashing.
                    ProfileView profileView = mPieceView.GetProfileView(faceType);

                    if (profileView != null)
                       {
                          isHoleClashing = profileView.HoleCentreLineIsClashing(hole);
                       }



                      mBrepHoles.Add(new BrepHole(holeSolid, hole, isHoleClashing));
                    
                }
            }
            return successCode;
        }


       

        /// <summary>
        /// Places a 2D hole centre on its face plane, with no depth term, and returns the face's
        /// depth axis as the drilling direction. The mapping is the same as
        /// TransformPosProfile2DToWorld3D for a Vector2.
        /// </summary>
        private void GetGlobalHolePosition( Vector2 holeStartCentrePoint, ProfileView profileView,
                                            out Vector3 solidStartPoint, out Vector3 axisDirectionVector)
        {
            Vector3 worldFaceOrigin = Vector3.Zero;
            Vector3 worldFaceAxisX = Vector3.Zero;
            Vector3 worldFaceAxisY = Vector3.Zero;
            Vector3 worldFaceAxisZ = Vector3.Zero;
            GetProfile2DToWorld3DTransformation(profileView.FaceType,
                                                out worldFaceOrigin,
                                                out worldFaceAxisX,
                                                out worldFaceAxisY,
                                                out worldFaceAxisZ);


            solidStartPoint = worldFaceOrigin +
                              (holeStartCentrePoint.X * worldFaceAxisX) +
                              (holeStartCentrePoint.Y * worldFaceAxisY);
            axisDirectionVector = worldFaceAxisZ;

            
        }

        // ======================================
        #endregion


    }
}
