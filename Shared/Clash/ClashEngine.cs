/*
 * Decides whether two boundary-represented solids clash. CheckQuickClash compares only their
 * (optionally transformed and inflated) bounding boxes, while CheckClash runs a fuller test and
 * also reports a contact point. CheckClash tests the line edges of each solid against the faces of
 * the other through ClashEdgesWithSolid. Each edge collects its face hits as (distance along edge,
 * type) pairs through StoreResults, and CalculateClashPoint or CheckForZoneOverlap then pick one
 * point from them. If no edge hits, CheckClash treats solids with matching vertex lists as
 * clashing and finally tests cone faces and arc edges against each other. No state is kept between
 * calls; every method works only on its arguments.
 */
namespace TALLENEX.Shared.Clash
{
    #region Namespaces

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using TALLENEX.Shared.Geometry;
    using TALLENEX.Shared.Geometry.SolidModel;
    using System.Diagnostics;

    #endregion

    /// <summary>
    /// Holds only static methods and declares no fields, so calls never influence one another.
    /// </summary>
    public class ClashEngine
    {

        #region Constructors 

        #endregion

        #region Methods

        /// <summary>
        /// Check if the two solids to see if they will clash based on their bounding box.
        /// </summary>
        /// <param name="solidA">First solid to check.</param>
        /// <param name="solidB">Second solid to check.</param>
        /// <param name="solidATransform">Matrix to transform solid A into the same coordinate space as solid B</param>
        /// <param name="toleranceA">Inflation value for the first bounding box.</param>
        /// <param name="toleranceB">Inflation value for the second bounding box</param>
        /// <returns>True if boundingboxes intersect otherwise false.</returns>
        public static bool CheckQuickClash(BrepSolid solidA, BrepSolid solidB,
                                           Matrix4? solidATransform, Matrix4? solidBTransform,
                                           double toleranceA, double toleranceB)
        {
            // Get the bounding boxes for both solids
            //
            var boxA = solidATransform == null ? solidA.GetBoundingBox() : solidA.GetBoundingBox(solidATransform.Value);
            // A null transform falls back to the untransformed box, so each solid can be
            // transformed or not independently of the other.
            var boxB = solidBTransform == null ? solidB.GetBoundingBox() : solidB.GetBoundingBox(solidBTransform.Value);

            // Tolerances whose magnitude is 1e-3 or less are ignored; a larger negative value is
            // still passed to Inflate.
            if (Math.Abs(toleranceA) > 1.0e-3)
                boxA.Inflate(toleranceA);

            if (Math.Abs(toleranceB) > 1.0e-3)
                boxB.Inflate(toleranceB);

            // If the two boxes don't intersect then the solids cannot intersect
            //
            if (!boxA.Intersects(boxB))
                return false;

            // A true result only means the boxes touch, so callers needing certainty must still
            // run CheckClash.
            return true;

        }

        /// <summary>
        /// Tests cone faces and arc edges of the two solids against each other, first collecting
        /// only the features whose own box meets the other solid's box. Each candidate pair is
        /// again filtered by its two feature boxes before the exact test, and the first confirmed
        /// hit returns true with intersectionPoint set.
        /// </summary>
        private static bool ClashConeFaces(BrepSolid solidA, BrepSolid solidB, Box solidABox, Box solidBBox, ref Vector3 intersectionPoint)
        {
            // Never changes, so falling through every loop returns false.
            var bClash = false;

            // Each candidate is stored with its bounding box so the pair loops below do not
            // recompute boxes.
            var facesA = new Dictionary<Face, Box>();
            var edgesA = new Dictionary<Edge, Box>();
            var facesB = new Dictionary<Face, Box>();
            var edgesB = new Dictionary<Edge, Box>();
            Box conefaceBox;

            foreach (var f in solidA.FaceList)
                if (f.Surface is Cone && solidBBox.Intersects((conefaceBox = f.GetBoundingBox())))
                    facesA.Add(f, conefaceBox);
            Box cornerBox;
            foreach (var ed in solidA.EdgeList)
                if (ed.Curve is Arc && solidBBox.Intersects((cornerBox = ed.GetBoundingBox())))
                    edgesA.Add(ed, cornerBox);
            foreach (var f in solidB.FaceList)
                if (f.Surface is Cone && solidABox.Intersects((conefaceBox = f.GetBoundingBox())))
                    facesB.Add(f, conefaceBox);
            foreach (var ed in solidB.EdgeList)
                if (ed.Curve is Arc && solidABox.Intersects((cornerBox = ed.GetBoundingBox())))
                    edgesB.Add(ed, cornerBox);

            // Arc edges of A are tested against cone faces of B, then the roles are swapped, and
            // only then are face pairs tried.
            foreach (var ed in edgesA.Keys)
                foreach (var f in facesB.Keys)
                {
                    if (edgesA[ed].Intersects(facesB[f]) &&
                       ClashArcEdgeWithConeFace(ed, f, ref intersectionPoint))
                    {
                        return true;
                    }
                }

            foreach (var ed in edgesB.Keys)
                foreach (var f in facesA.Keys)
                {
                    if (edgesB[ed].Intersects(facesA[f]) &&
                       ClashArcEdgeWithConeFace(ed, f, ref intersectionPoint))
                    {
                        return true;
                    }
                }

            // Cone face against cone face runs last because ClashConeFaceWithConeFace samples
            // lines and costs more than the arc tests.
            foreach (var fA in facesA.Keys)
                foreach (var fB in facesB.Keys)
                {
                    if (facesA[fA].Intersects(facesB[fB]) &&
                          ClashConeFaceWithConeFace(fA, fB, ref intersectionPoint))
                    {
                        return true;
                    }
                }
            return (bClash);

        }

        /// <summary>
        /// Finds a point shared by two cone faces by casting 12 lines along each cone and
        /// intersecting them with the other cone. A hit counts only when it lies inside the outer
        /// loops of both faces; inner loops are not checked here.
        /// </summary>
        private static bool ClashConeFaceWithConeFace(Face faceA, Face faceB, ref Vector3 intersectionPoint)
        {
            var cone1 = faceA.Surface as Cone;
            var cone2 = faceB.Surface as Cone;

            // The quick rejection only applies when both cones have a CosAngle magnitude below
            // 1e-6; other cones go straight to sampling.
            if (System.Math.Abs(cone1.CosAngle) < 1e-6 && System.Math.Abs(cone2.CosAngle) < 1e-6)
            {
                var distance = Distance.LineToLine(cone1.AxisLine, cone2.AxisLine);

                if (distance > cone1.Radius + cone2.Radius)
                    return false; //lines too far apart for these cones to intersect

                // With nearly parallel axes a small circle can sit wholly inside a larger one
                // without touching it, e.g. radii 1 and 4 with axes 2 apart: 2 + 1 < 4.
                if (System.Math.Abs(cone1.Axis % cone2.Axis) > 1 - Intersect.AngularTolerance)
                {
                    //make sure whol is in
                    if (distance + cone1.Radius < cone2.Radius)
                        return false;
                    if (distance + cone2.Radius < cone1.Radius)
                        return false;
                }
            }
            // The first parameter steps by 2nπ/12, so n = 3 gives π/2; the second parameter is
            // held at 0.
            for (int n = 0; n < 12; n++)
            {
                //Sample 12 surface points evenly around
                var param1 = new Vector2(2 * n * Math.PI / 12, 0);
                var spt1 = cone1.EvaluatePosition(param1);
                // The tangent in the second parameter direction gives the line's direction through
                // the sampled point.
                var axisvec1 = cone1.EvaluateTangentV(param1);
                var line1 = new Line(spt1, axisvec1);

                var intpts = Intersect.LineCone(line1, cone2);
                if (intpts != null)
                    foreach (Vector3 pt in intpts)
                    {
                        // A point on both cone surfaces is still rejected unless it also lies
                        // inside both faces' outer loops.
                        if (faceA.PointWithinOuterLoop(pt) && faceB.PointWithinOuterLoop(pt))
                        {
                            intersectionPoint = pt;
                            return true;
                        }
                    }
            }


            // Repeats the sampling with the cones swapped, since lines on the first cone can miss
            // a contact that lines on the second cone find.
            for (int n = 0; n < 12; n++)
            {
                //Sample 12 surface points evenly around
                var param2 = new Vector2(2 * n * Math.PI / 12, 0);
                var spt2 = cone2.EvaluatePosition(param2);
                var axisvec2 = cone2.EvaluateTangentV(param2);
                var line2 = new Line(spt2, axisvec2);

                var intpts2 = Intersect.LineCone(line2, cone1);
                if (intpts2 != null)
                    foreach (Vector3 pt in intpts2)
                    {
                        if (faceA.PointWithinOuterLoop(pt) && faceB.PointWithinOuterLoop(pt))
                        {
                            intersectionPoint = pt;
                            return true;
                        }
                    }
            }
     
            return (false);
        }

/// <summary>
/// Intersects the arc's curve with the cone's surface and accepts the first point that lies on the
/// edge itself and inside the face's outer loop, writing it to the trace output.
/// </summary>
private static bool ClashArcEdgeWithConeFace(Edge edge, Face face, ref Vector3 intersectionPoint)
        {
            var arc = edge.Curve as Arc;
            var cone = face.Surface as Cone;
            var ipoints = Intersect.ArcCone(arc, cone);
            if (ipoints != null && ipoints.Length > 0)
            {
                foreach (var pt in ipoints)
                {
                    if (edge.IsOnEdge(pt) && face.PointWithinOuterLoop(pt))
                    {
                        intersectionPoint = pt;
                        System.Diagnostics.Trace.WriteLine("Arc with cone: " + intersectionPoint);
                        return true;
                    }
                }
            }
            return false;

        }

        /// <summary>
        /// Returns a copy of the solid's edges, extended with one extra edge per cone face bounded
        /// by two loops that each hold a single closed arc edge.
        /// </summary>
        static List<Edge> GetClashEdgeList(BrepSolid solid)
        {
            var edgeList = new List<Edge>(solid.EdgeList);
            Vector3 cornerpt;
            foreach (Face f in solid.FaceList)
            {
                // A closed arc edge is one whose start vertex equals its end vertex under ==,
                // which is how a full circular rim appears here.
                if (f.Surface is Cone && f.LoopList.Count == 2 && f.LoopList[0].CoedgeList.Count == 1 && f.LoopList[1].CoedgeList.Count == 1
                    && f.LoopList[0].CoedgeList[0].Edge.Curve is Arc && f.LoopList[1].CoedgeList[0].Edge.Curve is Arc
                    && f.LoopList[0].CoedgeList[0].Edge.StartVertex == f.LoopList[0].CoedgeList[0].Edge.EndVertex
                    && f.LoopList[1].CoedgeList[0].Edge.StartVertex == f.LoopList[1].CoedgeList[0].Edge.EndVertex)
                    {
                        // The added edge runs from the first rim's vertex to the nearest point on
                        // the second rim, giving the edge test a segment that crosses the cone
                        // face.
                        cornerpt = f.LoopList[0].CoedgeList[0].Edge.StartVertex.Position;
                        var arc = f.LoopList[1].CoedgeList[0].Edge.Curve as Arc;
                        double param = arc.NearParameter(cornerpt);
                        Vector3 pt = arc.EvaluatePosition(param);
                        // These edges are built here and are not added to the solid, only to the
                        // returned list.
                        var ed = new Edge(new Vertex(cornerpt), new Vertex(pt));
                        edgeList.Add(ed);
                    }
            }
            return (edgeList);
        }


        /// <summary>
        /// Check if the two solids have clashed by determining if any of the edges of one intersects any of the faces of the other.
        /// </summary>
        /// <param name="solidA">First solid to check.</param>
        /// <param name="solidB">Second solid to check.</param>
        /// <param name="intersectionPoint">Output point if solids have clashed.</param>
        /// <returns>True if the solids are clashing otherwise false.</returns>
        public static bool CheckClash(BrepSolid solidA, BrepSolid solidB, bool bOmitNonPlanar, out Vector3 intersectionPoint)
        {
            // Zero is the reported point whenever the result is false, including when either solid
            // is null.
            intersectionPoint = Vector3.Zero;

            if ((solidA != null) && (solidB != null))
            {
                var solidABox = solidA.GetBoundingBox(Matrix4.Identity);
                var solidBBox = solidB.GetBoundingBox(Matrix4.Identity);

                // Edges of A are tested against B first; edges of B against A run only when that
                // finds nothing.
                if (!ClashEdgesWithSolid(GetClashEdgeList(solidA), solidABox, solidB, solidBBox, bOmitNonPlanar, out  intersectionPoint))
                {
                    if (!ClashEdgesWithSolid(GetClashEdgeList(solidB), solidBBox, solidA, solidABox, bOmitNonPlanar, out  intersectionPoint))
                    {
                        var vListA = solidA.VertexList;
                        var vListB = solidB.VertexList;

                        // Solids with the same vertex count are compared vertex by vertex in list
                        // order, so matching vertices listed in a different order do not count as
                        // identical here.
                        if (Enumerable.Count(vListA) == Enumerable.Count(vListB))
                        {
                            var eaVert = vListA.GetEnumerator();
                            var ebVert = vListB.GetEnumerator();

                            var bSame = true;
                            Vertex clash = null;

                            while (eaVert.MoveNext() && ebVert.MoveNext())
                            {
                                if (!eaVert.Current.Compare(ebVert.Current))
                                {
                                    bSame = false;
                                    break;
                                }
                                else
                                {
                                    // Remembers the first matched vertex so an identical pair can
                                    // report a concrete point.
                                    if (clash == null) clash = eaVert.Current;
                                }
                            }

                            // Empty vertex lists leave clash null, so two empty solids fall
                            // through to the cone test.
                            if (bSame && clash != null)
                            {
                                intersectionPoint = clash.Position;
                                return true;
                            }
                        }
                        // Runs whatever bOmitNonPlanar says, since that flag only limits
                        // ClashEdgesWithSolid.
                        if (ClashConeFaces(solidA, solidB, solidABox, solidBBox, ref intersectionPoint))
                            return (true);

                    }
                    else
                        return true;
                }
                else
                    return true;


            }
            return false;
        }


        /// <summary>
        /// Tests each straight edge against the solid's faces and returns at the first edge whose
        /// hits yield a clash point. Planar faces are kept only if the edge box straddles their
        /// plane, and cone faces are tested unless bOmitNonPlanar is set. Non-line edges are
        /// skipped.
        /// </summary>
        public static bool ClashEdgesWithSolid(IEnumerable<Edge> edges, Box edgesBox, BrepSolid solid, Box solidBoundingBox, bool bOmitNonPlanar, out Vector3 intersectionPoint)
        {
            // Reused for every edge; each axis is rewritten before it is read for the current
            // edge.
            var edgeNormal = new Vector3();

            intersectionPoint = Vector3.Zero;

            var faces = new List<Face>();
            //pre-check faces by testing the solids Min & Max against the edges Bounding Box
            foreach (Face f in solid.FaceList)
            {

                // The edge box corners are projected on the plane normal and shifted by the plane
                // distance; a face is kept only when the corners lie strictly on both sides.
                // Example: corner values -2 and 3 give a product of -6, so the face is kept.
                if (f.Surface is Plane)
                {
                    var face = f.Surface as Plane;
                    var extremes = new double[2] { double.MaxValue, double.MinValue };

                    foreach (var vpos in edgesBox.GetBoundaryVertices())
                    {
                        var result = vpos % face.Normal;

                        extremes[0] = Math.Min(extremes[0], result);
                        extremes[1] = Math.Max(extremes[1], result);
                    }

                    extremes[0] += face.Distance;
                    extremes[1] += face.Distance;

                    if (extremes[0] * extremes[1] < 0)
                        faces.Add(f);
                }
                else
                    faces.Add(f);

            }
            // Each edge's per-axis extent must overlap the solid box on all three axes before any
            // face is tested.
            foreach (Edge ed in edges)
            {
                if (ed.Curve is Line)
                {
                    var edgeLength = 0.0;
                    var inBox = true;

                    // Is the edge within the bounding box of the solid
                    var zone1 = new double[2];

                    for (var i = 0; i < 3; i++)
                    {
                        var zone2 = new double[2];

                        zone1[0] = Math.Min(ed.StartVertex.Position[i], ed.EndVertex.Position[i]);
                        zone1[1] = Math.Max(ed.StartVertex.Position[i], ed.EndVertex.Position[i]);

                        zone2[0] = solidBoundingBox.MinPoint[i];
                        zone2[1] = solidBoundingBox.MaxPoint[i];

                        // Because CheckOverlap excludes touching ranges, an edge lying exactly on
                        // a face of the solid box fails here.
                        if (CheckOverlap(zone1[0], zone1[1], zone2[0], zone2[1]))
                        {
                            edgeNormal[i] = ed.EndVertex.Position[i] - ed.StartVertex.Position[i];
                            edgeLength += edgeNormal[i] * edgeNormal[i];
                        }
                        else
                        {
                            inBox = false;
                            break;
                        }
                    }

                    // edgeLength still holds the squared length at this point, so the 0.001 limit
                    // applies to the square.
                    if (inBox && edgeLength >= 0.001)
                    {
                        edgeLength = Math.Sqrt(edgeLength);
                        for (var i = 0; i < 3; i++)
                            edgeNormal[i] = edgeNormal[i] / edgeLength;

                        // Each entry holds a distance along the edge and a hit type, filled
                        // through StoreResults.
                        var results = new List<double[]>();
                        double intersection;
                        int output;
                        foreach (Face f in faces)
                        {
                            if (f.Surface is Plane)
                            {
                                intersection = 0.0;
                                output = ClashLineEdgeWithPlaneFace(ed, f, edgeNormal, out intersection);
                                if (output >= 0)
                                {
                                    StoreResults(results, intersection, output);
                                }
                            }
                            else
                            {
                                if (f.Surface is Cone && !bOmitNonPlanar)
                                {
                                    intersection = 0.0;
                                    output = ClashLineEdgeWithConeFace(ed, f, out intersection);
                                    if (output >= 0)
                                    {
                                        StoreResults(results, intersection, output);
                                    }

                                }

                            }
                        }
                        // One hit goes to CalculateClashPoint; several are sorted and reduced by
                        // CheckForZoneOverlap, which overwrites clash.
                        if (results.Count > 0)
                        {
                            var clash = CalculateClashPoint(edgeLength, results[0]);
                            var bNoOverlap = results.Count == 1 || CheckForZoneOverlap(0, edgeLength, results, out clash);

                            if (bNoOverlap)
                            {
                                for (var i = 0; i < 3; i++)
                                {
                                    // clash is a distance along the unit direction, so the point
                                    // is start plus direction times that distance.
                                    intersectionPoint[i] = ed.StartVertex.Position[i] + edgeNormal[i] * clash;
                                }
                                return true;
                            }

                        }
                    }

                }
            }
            return false;


        }

        /// <summary>
        /// Picks a clash distance from a single hit, clamped to the edge from 0 to ptl2. Example:
        /// length 10 and hit {4, 2} give d1 = 4, and (-4)(4 - 10) = 24 ≥ 0, so 4 is returned. A hit
        /// of type -1 leaves d1 at 0 and returns 0.
        /// </summary>
        private static double CalculateClashPoint(double ptl2, double[] resultSet)
        {
            var clash = 0.0;
            var d1 = 0.0;
            var d2 = 0.0;
            // |type + 1| > 0.5 means the type is not -1, the mark for an ignored hit.
            if (Math.Abs(resultSet[1] + 1) > 0.5)
                d1 = resultSet[0];
            else if (Math.Abs(resultSet[1] + 1) > 0.5)
                d2 = resultSet[0];

            if (((0 - d1) * (d1 - ptl2)) >= 0.0)
                clash = d1;
            else if (((0 - d2) * (d2 - ptl2)) >= 0.0)
                clash = d2;
            else if (((d1 - 0) * (0 - d2)) >= 0.0)
                clash = 0.0;
            else if (((d1 - ptl2) * (ptl2 - d2)) >= 0.0)
                clash = ptl2;

            return clash;
        }

        /// <summary>
        /// Sorts hits by distance, marks redundant ones as -1, then takes the first two remaining
        /// hits as a zone and returns true if it overlaps the edge range from ptl1 to ptl2. The
        /// list is changed in place.
        /// </summary>
        private static bool CheckForZoneOverlap(double ptl1, double ptl2, List<double[]> results, out double clash)
        {
            var bSwapped = true;
            clash = 0.0;

            // A bubble sort that swaps distance and type together so each pair stays intact.
            while (bSwapped)
            {
                bSwapped = false;
                var temp = 0.0;

                for (var i = 0; i < results.Count - 1; i++)
                {
                    if (results[i + 1][0] < results[i][0])
                    {
                        bSwapped = true;

                        temp = results[i][0];
                        results[i][0] = results[i + 1][0];
                        results[i + 1][0] = temp;

                        temp = results[i][1];
                        results[i][1] = results[i + 1][1];
                        results[i + 1][1] = temp;
                    }
                }
            }

            var lastResult = -1;

            // Hits are walked in order while tracking the side in lastResult, which flips between
            // -1 and 1. Hits judged redundant for entering or leaving the solid are marked -1, and
            // the later scan skips them. The loop includes the last element, so a low-type hit
            // there is marked redundant by the check for i == results.Count - 1.
            for (var i = 0; i < results.Count; i++)
            {
                var resultSet = results[i];
                // Types are stored as doubles, so 0.001 is added before conversion to keep a value
                // like 11 from rounding down.
                var type = Convert.ToInt32(resultSet[1] + 0.001);

                if (type == 10 && lastResult == 1)
                    resultSet[1] = -1;
                else if (type == 11 && lastResult == -1)
                    resultSet[1] = -1;
                else if (type <= 1)
                {
                    if (i == results.Count - 1)
                        resultSet[1] = -1;
                    else if (lastResult == -1)
                    {
                        var type2 = Convert.ToInt32(results[i + 1][1] + 0.001);
                        // A low-type hit is kept only when the next hit is of type 11 or above 12,
                        // or 3 to 9.
                        if (type2 > 2 && type2 != 10)
                            lastResult = -lastResult;
                        else
                            resultSet[1] = -1;
                    }
                    else
                        lastResult = -lastResult;
                }
                else
                    lastResult = -lastResult;
            }

            var iTracker = 0;
            var edge1 = 0.0;
            var edge2 = 0.0;

            // Finds the first hit not marked -1; iTracker lets the next loop start after it.
            for (var i = iTracker; i < results.Count; i++)
            {
                var resultSet = results[i];

                if (Math.Abs(resultSet[1] + 1) > 0.5)
                {
                    edge1 = resultSet[0];
                    iTracker = i + 1;
                    break;
                }
            }

            for (var i = iTracker; i < results.Count; i++)
            {
                var resultSet = results[i];

                if (Math.Abs(resultSet[1] + 1) > 0.5)
                {
                    edge2 = resultSet[0];
                    break;
                }
            }
            // Example: hits at 3 and 7 of type 2 on an edge of length 10 survive marking, and
            // CheckOverlap(0, 10, 3, 7) is true, so (0 - 3)(3 - 10) = 21 ≥ 0 gives clash = 3.
            if (CheckOverlap(ptl1, ptl2, edge1, edge2))
            {
                // Prefers the zone start if it lies on the edge, then the zone end, then an edge
                // end lying inside the zone.
                if (((ptl1 - edge1) * (edge1 - ptl2)) >= 0.0)
                    clash = edge1;
                else if (((ptl1 - edge2) * (edge2 - ptl2)) >= 0.0)
                    clash = edge2;
                else if (((edge1 - ptl1) * (ptl1 - edge2)) >= 0.0)
                    clash = ptl1;
                else if (((edge1 - ptl2) * (ptl2 - edge2)) >= 0.0)
                    clash = ptl2;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Appends a hit or merges it into an earlier hit at nearly the same distance. Callers pass
        /// only outputs of 0 or above.
        /// </summary>
        private static void StoreResults(List<double[]> results, double intersection, int output)
        {
            //information         type
            // -1                  don't know - not interested

            //  0                  was outside the loop
            //  1                  was within a inner layer (too low to matter)

            // 10                  boarder of inner loop - consider continuous (outside)
            // 11                  boarder of inner loop - consider continuous (within)

            // 20 +                was on the outer loop

            if ((results.Count == 0) || (output >= 2))
            {
                var result = new double[2];

                result[0] = intersection;
                result[1] = output;

                results.Add(result);
                return;
            }

            var bFound = true;

            foreach (var resultset in results)
            {
                // A low-type hit within 0.1 of an earlier one changes only the first such entry: a
                // type under 10 gains 10, so 0 becomes 10 and 2 becomes 12, and a new type of 1
                // then overrides it to 1.
                if (Math.Abs(resultset[0] - intersection) <= 0.1)
                {
                    if (resultset[1] < 10)
                        resultset[1] += 10;
                    if (output == 1)
                        resultset[1] = 1;
                    bFound = false;
                    break;
                }
            }
            if (bFound)
            {
                var result = new double[2];

                result[0] = intersection;
                result[1] = output;

                results.Add(result);
            }

        }


        /// <summary>
        /// Returns 12 and the line parameter of the first cone intersection that lies on the edge
        /// and inside the face's outer loop, or -1 when none does.
        /// </summary>
        private static int ClashLineEdgeWithConeFace(Edge edge, Face face, out double intersection)
        {
            intersection = 0.0;
            var cone = face.Surface as Cone;
            var line = edge.Curve as Line;
            if ((cone != null) && (line != null))
            {
                var ipoints = Intersect.LineCone(line, cone);
                if (ipoints != null)
                {
                    foreach (var pt in ipoints)
                    {
                        if (edge.IsOnEdge(pt) && face.PointWithinOuterLoop(pt))
                        {
                            intersection = line.NearParameter(pt);
                            return 12;
                        }
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns -1 when the edge misses the planar face; otherwise returns 0 or 1 for the side
        /// test below, raised to 2 or 12 when the point is reported On the face boundary.
        /// intersection gets the distance along the unit edge direction.
        /// </summary>
        private static int ClashLineEdgeWithPlaneFace(Edge edge, Face face, Vector3 edgeNormal, out double intersection)
        {
            var fSuppDotStprt = 0.0;
            var n_dot_u = 0.0;
            intersection = 0.0;
            var planeFace = face.Surface as Plane;

            if (planeFace != null)
            {
                // Signed distances of both endpoints from the plane, using % as the dot product
                // with the normal; both beyond 0.001 on the same side means no crossing.
                var ptl1 = planeFace.Normal % edge.StartVertex.Position + planeFace.Distance;
                var ptl2 = planeFace.Normal % edge.EndVertex.Position + planeFace.Distance;
                if (((ptl1 > 0.001) && (ptl2 > 0.001)) || ((ptl1 < -0.001) && (ptl2 < -0.001)))
                    return -1;

                var faceLoop = face.LoopList[0];

                // The first facet point of the first loop serves as a known point on the plane.
                var fSupport = faceLoop.GetLoopFacets().ElementAt(0);

                for (var i = 0; i < 3; i++)
                {
                    fSuppDotStprt += (edge.StartVertex.Position[i] - fSupport[i])*planeFace.Normal[i];
                    n_dot_u += planeFace.Normal[i]*edgeNormal[i];
                }

                // A near-zero dot product means the edge is almost parallel to the plane, so no
                // single crossing is found.
                if (Math.Abs(n_dot_u) <= 0.001)
                    return -1;


                // Example: plane z = 0 with normal (0, 0, 1), start (0, 0, -2) and unit direction
                // (0, 0, 1) give -(-2)/1 = 2.
                intersection = -fSuppDotStprt/n_dot_u;

                var iPosition = new Vector3();

                for (var i = 0; i < 3; i++)
                {
                    iPosition[i] = edge.StartVertex.Position[i] + edgeNormal[i]*intersection;
                }

                var result = face.PointInPlaneFaceCheckInnerLoops(iPosition);

                if (result == Face.PointOnFaceState.NotOn)
                    return -1;

                //															Compute variables for self compare not on edge

                var vAtocl = new double[3];
                // Takes the point one unit past the hit along the edge, relative to the support
                // point; its direction against the normal sets output to 1 when positive.
                for (var i = 0; i < 3; i++)
                    vAtocl[i] = iPosition[i] + edgeNormal[i] - fSupport[i];

                var vAtoc = Math.Sqrt(vAtocl[0]*vAtocl[0] + vAtocl[1]*vAtocl[1] + vAtocl[2]*vAtocl[2]);
                for (var i = 0; i < 3; i++)
                    vAtocl[i] = vAtocl[i]/vAtoc;

                /////						Calculate angle to the normal
                vAtoc = vAtocl[0]*planeFace.Normal[0] + vAtocl[1]*planeFace.Normal[1] + vAtocl[2]*planeFace.Normal[2];
                var output = 0;
                if (vAtoc > 0.0)
                    output = 1;

                if (result == Face.PointOnFaceState.On)
                    output = output*10 + 2;

                return output;
            }
            return -1;
        }

        /// <summary>
        /// Reports whether two open ranges overlap; touching ends do not count, so (0, 5) and (5,
        /// 8) return false.
        /// </summary>
        public static bool CheckOverlap(double zone1Min, double zone1Max, double zone2Min, double zone2Max)
        {
            if ((zone2Min >= zone1Max) || (zone2Max <= zone1Min))
                return false;

            return true;
        }

        #endregion
    }
}
