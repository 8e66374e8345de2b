/*
 * Turns a mouse position over a piece view into a snapped position on one profile face, plus
 * optional reference points that are drawn as guide lines. DoSnapQuery moves the query into
 * profile coordinates and stores the face and position in fields. It then runs the snap methods in
 * a fixed priority order; each successful snap overwrites mPosition and mSnapType. The result and
 * any references are converted back to global coordinates and written into the SnapQuery.
 * GetVertices and GetEdges supply candidate geometry to several snaps, and recently snapped points
 * persist across queries as reference points until the face changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Utility;
using TALLENEX.StruCam;

namespace TALLENEX.Applications.Cam
{
    /// <summary>
    /// Working state lives in fields that DoSnapQuery resets and fills on each call, so the snap
    /// methods only make sense when called from inside a query.
    /// </summary>
    public class SnapsManager
    {
        /// <summary>
        /// AddReferencePoint evicts from the front of the list, so at most this many distinct
        /// points are kept, newest last.
        /// </summary>
        private const int MaxReferencePoints = 5;

        private PieceView mPieceView;
        private ProfileView mProfileView;
        /// <summary>
        /// Face used by the last query; DoSnapQuery compares it with the current face and clears
        /// the reference points when they differ.
        /// </summary>
        private ProfileView mPreviousProfileView;
        /// <summary>
        /// In profile coordinates; null when the query has no original position, which disables the
        /// perpendicular snap and removes it as a reference point.
        /// </summary>
        private Vector2? mOriginalPosition;
        /// <summary>
        /// Working position in profile coordinates; each successful snap overwrites it, and the
        /// reference-line snap may replace X and Y separately.
        /// </summary>
        private Vector2 mPosition;
        /// <summary>
        /// This field and the next two are cleared at the start of every query; only the
        /// reference-line and perpendicular snaps set them.
        /// </summary>
        private Vector2? mHorizontalReference;
        private Vector2? mVerticalReference;
        private Vector2? mPerpendicularReference;
        /// <summary>
        /// Unlike the other working fields, this list survives between queries.
        /// </summary>
        private List<Vector2> mReferencePoints = new List<Vector2>();
        private SnapType mSnapType;
        private SnapFlags mEnabledSnaps = SnapFlags.All;
        /// <summary>
        /// Copied from the DoSnapQuery argument. When set, selected holes and selected scribes are
        /// left out of the candidates, but solid geometry and internal plates are still included.
        /// </summary>
        private bool mIgnoreSelected;
        


        public SnapsManager(PieceView pieceView)
        {
            mPieceView = pieceView;
        }

        /// <summary>
        /// The snaps that are enabled for this object.
        /// </summary>
        public SnapFlags EnabledSnaps { get { return mEnabledSnaps; } set { mEnabledSnaps = value; } }

        /// <summary>
        /// Returns the point closest to the given position.
        /// </summary>
        private Vector2 GetClosestPoint(Vector2 position, List<Vector2> snapPoints)
        {
            // Sorts by squared distance, so the nearest point wins; OrderBy is stable, so on a tie
            // the earliest point in the list is chosen. First throws on an empty list, and every
            // caller checks Count first.
            return snapPoints.OrderBy(x => (x - position).LengthSquared()).First();
        }

        /// <summary>
        /// Remembers a snapped position as a reference point, dropping the oldest ones when full.
        /// </summary>
        public void AddReferencePoint(Vector2 position)
        {
            // An exact duplicate is ignored and keeps its old place in the queue, so snapping to
            // it again does not protect it from eviction.
            if (!mReferencePoints.Contains(position))
            {
                // With five points stored, adding a sixth removes the point at index 0 and the
                // count stays at five.
                while (mReferencePoints.Count >= MaxReferencePoints)
                {
                    mReferencePoints.RemoveAt(0);
                }

                mReferencePoints.Add(position);
            }
        }

        /// <summary>
        /// Removes the reference points that no longer coincide with a snappable point of the current profile.
        /// </summary>
        private void RemoveInvalidReferencePoints()
        {
            // Rebuilds the set of points that vertex and midpoint snapping could still produce.
            // These are vertices (including hole and scribe points), midpoints of straight edges,
            // and arc midpoints. A point added only by an edge-intersection snap survives only if
            // it also matches one of these.
            var validPoints = new HashSet<Vector2>(GetVertices());

            foreach (Pair<Vector2, Vector2> edge in GetEdges())
            {
                Vector2 midPoint = 0.5 * (edge.First + edge.Second);
                validPoints.Add(midPoint);
            }

            foreach (Edge2D edge2D in mProfileView.SolidGeometry.Edges)
            {
                ArcEdge2D arc = edge2D as ArcEdge2D;
                if (arc != null)
                {
                    Vector2 positionAlongEdge = arc.GetPositionAlongEdge(0.5);
                    validPoints.Add(positionAlongEdge);
                }
            }

            // Matching uses exact Vector2 equality, so a reference point whose geometry has moved
            // by any amount is dropped.
            validPoints.IntersectWith(mReferencePoints);
            mReferencePoints = validPoints.ToList();
        }

        /// <summary>
        /// Determines the item that is currently being hovered over.
        /// </summary>
        /// <param name="snapQuery"></param>
        /// <param name="ignoreSelected">True if the objects that are currently selected should be ignored e.g. when moving around.</param>
        /// <returns>True if a snap position was found.</returns>
        public bool DoSnapQuery(SnapQuery snapQuery, bool ignoreSelected = false)
        {
            // Every field shared by the snap methods is reset first, so no result or reference
            // from the previous query can carry over.
            mIgnoreSelected = ignoreSelected;
            mVerticalReference = null;
            mHorizontalReference = null;
            mPerpendicularReference = null;
            mSnapType = SnapType.None;

            snapQuery.SnapPosition = null;
            snapQuery.HorizontalReference = null;
            snapQuery.VerticalReference = null;
            snapQuery.PerpendicularReference = null;

            // During a drag, the face is picked from the original position's Y. The mouse position
            // is then shifted by that face's offset even if it has moved over another face, so the
            // whole drag stays on the starting face.
            if (snapQuery.OriginalPosition != null)
            {
                mProfileView = mPieceView.GetClosestFace(snapQuery.OriginalPosition.Value.Y);
                mOriginalPosition = (snapQuery.OriginalPosition - mProfileView.ProfileOffset);

                mPosition = snapQuery.MousePosition - mProfileView.ProfileOffset;
            }
            else
            {
                // Without an original position, the conversion picks the face from the mouse
                // position and sets both mPosition and mProfileView.
                mPieceView.ConvertGlobalPointToProfilePoint(snapQuery.MousePosition, out mPosition, out mProfileView);
                mOriginalPosition = null;
            }

            // Clear the reference points if the snaps are from different face views as combining them is probably not such a good idea.
            if (mProfileView != mPreviousProfileView)
            {
                mReferencePoints.Clear();
                mPreviousProfileView = mProfileView;
            }

            // The short-circuiting || gives a strict priority: vertex, then edge intersection,
            // end, midpoint and hole. The first hit stops the chain. Only these point snaps record
            // the result as a reference point.
            if (SnapToVertex() || SnapToEdgeIntersection() || SnapToEnd() || SnapToMidpoint() || SnapToHole())
            {
                AddReferencePoint(mPosition);
            }
            else
            {
                // Stale reference points are pruned only when no point snap hit. The fallbacks
                // then run in order: perpendicular, then edge, then reference lines, each only if
                // the previous one failed.
                RemoveInvalidReferencePoints();
                if (!SnapToEdgePerpendicular() && !SnapToEdge())
                {
                    SnapToReferenceLines();
                }
            }

            // SnapPosition stays null when nothing snapped. Otherwise it is converted back through
            // the same profile view used for the query.
            snapQuery.SnapType = mSnapType;
            if (mSnapType != SnapType.None)
            {
                snapQuery.SnapPosition = mPieceView.ConvertProfilePointToGlobalPoint(mProfileView, mPosition);
            }

            if (mHorizontalReference != null)
            {
                snapQuery.HorizontalReference = mPieceView.ConvertProfilePointToGlobalPoint(mProfileView, mHorizontalReference.Value);
            }
            if (mVerticalReference != null)
            {
                snapQuery.VerticalReference = mPieceView.ConvertProfilePointToGlobalPoint(mProfileView, mVerticalReference.Value);
            }
            if (mPerpendicularReference != null)
            {
                snapQuery.PerpendicularReference = mPieceView.ConvertProfilePointToGlobalPoint(mProfileView, mPerpendicularReference.Value);
            }            
            
            return mSnapType != SnapType.None;
        }

        /// <summary>
        /// Snaps the mouse postition along the horizontal and vertical axis if close to the original position.
        /// </summary>
        /// <returns>True if a snapping has occured.</returns>
        [Obsolete("This case is covered by the snap to reference point making SnapAlongAxes redundant")]
        private bool SnapAlongAxes()
        {
            // The snap is skipped when its flag is clear or there is no original position to align
            // with.
            if ((mEnabledSnaps & SnapFlags.AlongAxes) == 0 || !mOriginalPosition.HasValue)
            {
                return false;
            }

            double scaledSnapTolerance = mPieceView.ScaledSnapTolerance;
            bool hasSnapped = false;

            // Each axis is tested on its own with an inclusive tolerance. With original (10, 20),
            // mouse (10.3, 25) and tolerance 0.5, X becomes 10 and Y stays 25. mSnapType is not
            // set here.
            if (Math.Abs(mOriginalPosition.Value.X - mPosition.X) <= scaledSnapTolerance)
            {
                mPosition.X = mOriginalPosition.Value.X;
                hasSnapped = true;
            }

            if (Math.Abs(mOriginalPosition.Value.Y - mPosition.Y) <= scaledSnapTolerance)
            {
                mPosition.Y = mOriginalPosition.Value.Y;
                hasSnapped = true;
            }

            return hasSnapped;
        }

        /// <summary>
        /// Snaps to the closest vertex in the vicinity.
        /// </summary>
        /// <returns>If a snap was performed.</returns>
        private bool SnapToVertex()
        {
            if ((mEnabledSnaps & SnapFlags.Vertex) == 0)
            {
                return false;
            }

            // GetVertices is a lazy iterator, so it is materialised once before the loop.
            var vertices = GetVertices().ToList();
            var closeVertices = new List<Vector2>();
            double snapTolerance = mPieceView.ScaledSnapTolerance;
            // Squared distances avoid a square root. With tolerance 2 the limit is 4: a vertex 1.9
            // away (3.61) qualifies, but one exactly 2 away does not, because the test is strict.
            double snapToleranceSquared = snapTolerance * snapTolerance;

            foreach (Vector2 vertex in vertices)
            {
                double squaredDistance = (vertex - mPosition).LengthSquared();
                if (squaredDistance < snapToleranceSquared)
                {
                    closeVertices.Add(vertex);
                }
            }

            if (closeVertices.Count > 0)
            {
                mPosition = GetClosestPoint(mPosition, closeVertices);
                mSnapType = SnapType.Vertex;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns all the vertices on the piece that can be snapped to.
        /// </summary>
        /// <returns></returns>
        private IEnumerable<Vector2> GetVertices()
        {
            // A lazy iterator that is re-evaluated on every enumeration. It yields solid vertices,
            // holes on this face, holes on the opposite face mirrored in Y, and scribe contour
            // points.
            foreach (Vertex2D vertex in mProfileView.SolidGeometry.Vertices)
            {
                yield return vertex.Position;
            }

            foreach (HoleView hole in mProfileView.ParentPieceView.Holes.Where(x => x.Face == mProfileView.FaceType))
            {
                if (!(mIgnoreSelected && hole.Selected))
                {
                    yield return hole.Position;

                    // Slot-type holes contribute both ends; other hole types contribute only their
                    // position.
                    if (hole.HoleType == HoleType.Slot || hole.HoleType == HoleType.SquareSlot)
                    {
                        yield return hole.SlotEndPosition;
                    }
                }
            }

            // Show holes from the other face as well.
            if (mProfileView.HoleVisibleFromOtherSide())
            {
                FaceType oppositeFace = FaceTypeFunctions.GetSharedFaceType(mProfileView.FaceType);

                foreach (HoleView hole in mProfileView.ParentPieceView.Holes.Where(x => x.Face == oppositeFace))
                {
                    // Pop marks are left out when taken from the opposite face but included from
                    // this face.
                    if (!(mIgnoreSelected && hole.Selected) && hole.HoleType != HoleType.PopMark)
                    {
                        Vector2 position = hole.Position;
                        // Mirrors across the profile height. With a height of 100, a hole at Y 30
                        // on the other face appears at Y 70.
                        position.Y = mProfileView.ProfileSize.Y - position.Y;
                        yield return position;

                        if (hole.HoleType == HoleType.Slot || hole.HoleType == HoleType.SquareSlot)
                        {
                            position = hole.SlotEndPosition;
                            position.Y = mProfileView.ProfileSize.Y - position.Y;
                            yield return position;
                        }
                    }
                }
            }

            foreach (Scribe scribe in mProfileView.ParentPieceView.Scribes.Where(x => x.Face == mProfileView.FaceType))
            {
                if (!(mIgnoreSelected && scribe.Selected))
                {
                    foreach (ScribePart part in scribe.Parts)
                    {
                        // Yields each edge's start and then, below, the last edge's end, so a part
                        // with n edges gives n + 1 points. An empty contour gives none.
                        for (int i = 0; i < part.Contour.Edges.Count; i++)
                        {
                            Vector2 p1 = part.Contour.Edges[i].Start;
                            yield return p1;
                        }

                        if (part.Contour.Edges.Count > 0)
                        {
                            yield return part.Contour.Edges.Last().End;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns all the edges on the piece that can be snapped to.
        /// </summary>
        /// <returns></returns>
        private IEnumerable<Pair<Vector2, Vector2>> GetEdges()
        {
            // Only straight solid edges are yielded. The exact-type test excludes ArcEdge2D
            // itself, whereas the 'as ArcEdge2D' casts elsewhere also match subclasses.
            foreach (Face2D face in mProfileView.SolidGeometry.Faces)
            {
                foreach (Loop2D loop in face.Loops)
                {
                    foreach (Edge2D edge in loop.Edges)
                    {
                        // Doesn't make sense to show midpoints of arcs at the moment so don't bother including them.
                        if (edge.GetType() != typeof(ArcEdge2D))
                        {
                            yield return new Pair<Vector2, Vector2>(edge.StartVertex.Position, edge.EndVertex.Position);
                        }
                    }
                }
            }

            // Each internal plate adds two horizontal lines across the full profile width. With
            // width 500 and positions (40, 46), it adds (0,40)-(500,40) and (0,46)-(500,46).
            foreach (InternalPlateDef internalFace in mProfileView.InternalPlates)
            {
                yield return new Pair<Vector2, Vector2>(
                    new Vector2(0, internalFace.Positions.First),
                    new Vector2(mProfileView.ProfileSize.X, internalFace.Positions.First));
                yield return new Pair<Vector2, Vector2>(
                    new Vector2(0, internalFace.Positions.Second),
                    new Vector2(mProfileView.ProfileSize.X, internalFace.Positions.Second));
            }

            // Scribe contour edges are reduced to straight start-to-end segments here, whatever
            // their shape.
            foreach (Scribe scribe in mPieceView.Scribes.Where(x => x.Face == mProfileView.FaceType))
            {
                if (!(mIgnoreSelected && scribe.Selected))
                {
                    foreach (ScribePart part in scribe.Parts)
                    {
                        for (int i = 0; i < part.Contour.Edges.Count; i++)
                        {
                            Vector2 p1 = part.Contour.Edges[i].Start;
                            Vector2 p2 = part.Contour.Edges[i].End;
                            yield return new Pair<Vector2, Vector2>(p1, p2);
                        }
                    }
                }
            }
        }

        private bool SnapToMidpoint()
        {
            if ((mEnabledSnaps & SnapFlags.MidPoint) == 0)
            {
                return false;
            }

            var closeMidPoints = new List<Vector2>();
            // The distance is 5 divided by ViewScale, not ScaledSnapTolerance, so it shrinks as
            // the view scale grows. With ViewScale 2 it is 2.5 profile units.
            double maxDiatance = 5.0f / mPieceView.ViewScale;

            foreach (Pair<Vector2, Vector2> edge in GetEdges())
            {
                double fraction;
                // For an edge that PointLineIntersection2D reports within that distance, the
                // candidate is the edge's midpoint, not the point under the mouse. The snap can
                // therefore jump along a long edge to its middle. The returned fraction is not
                // used.
                if (Functions.PointLineIntersection2D(mPosition, edge.First, edge.Second, out fraction, maxDiatance))
                {
                    Vector2 midPoint = 0.5 * (edge.First + edge.Second);
                    closeMidPoints.Add(midPoint);
                }
            }

            // Arcs are missing from GetEdges, so their midpoints come from parameter 0.5 along
            // each arc that the mouse is near.
            foreach (Edge2D edge2D in mProfileView.SolidGeometry.Edges)
            {
                ArcEdge2D arc = edge2D as ArcEdge2D;
                if (arc != null && arc.PointOnEdge(mPosition, maxDiatance))
                {
                    Vector2 positionAlongEdge = arc.GetPositionAlongEdge(0.5);
                    closeMidPoints.Add(positionAlongEdge);
                }
            }

            if (closeMidPoints.Count > 0)
            {
                mPosition = GetClosestPoint(mPosition, closeMidPoints);
                mSnapType = SnapType.MidPoint;
                return true;
            }

            return false;
        }

        private bool SnapToEnd()
        {
            if ((mEnabledSnaps & SnapFlags.End) == 0)
            {
                return false;
            }

            var snapPoints = new List<Vector2>();
            // Collects both end points of every loop edge, arcs included. Shared corners appear
            // twice, which does no harm because only the closest point is kept.
            foreach (Face2D face in mProfileView.SolidGeometry.Faces)
            {
                foreach (Loop2D loop in face.Loops)
                {
                    foreach (Edge2D edge in loop.Edges)
                    {
                        snapPoints.Add(edge.StartVertex.Position);
                        snapPoints.Add(edge.EndVertex.Position);
                    }
                }
            }

            // Scribe edge ends are added only for scribes on the current face that are not
            // excluded as selected.
            foreach (Scribe scribe in mPieceView.Scribes.Where(x => x.Face == mProfileView.FaceType))
            {
                if (!(mIgnoreSelected && scribe.Selected))
                {
                    foreach (ScribePart part in scribe.Parts)
                    {
                        for (int i = 0; i < part.Contour.Edges.Count; i++)
                        {
                            snapPoints.Add(part.Contour.Edges[i].Start);
                            snapPoints.Add(part.Contour.Edges[i].End);
                        }
                    }
                }
            }

            var closePoints = new List<Vector2>();
            double snapTolerance = mPieceView.ScaledSnapTolerance;
            double squaredSnapTolerance = snapTolerance * snapTolerance;

            foreach (Vector2 snapPoint in snapPoints)
            {
                double squaredDistance = (snapPoint - mPosition).LengthSquared();
                if (squaredDistance < squaredSnapTolerance)
                {
                    closePoints.Add(snapPoint);
                }
            }

            if (closePoints.Count > 0)
            {
                mPosition = GetClosestPoint(mPosition, closePoints);
                mSnapType = SnapType.End;
                return true;
            }

            return false;
        }

        private bool SnapToHole()
        {
            if ((mEnabledSnaps & SnapFlags.Hole) == 0)
            {
                return false;
            }

            var snapPoints = new List<Vector2>();

            // The same hole candidates as GetVertices, collected eagerly: positions, plus slot
            // ends for slot types.
            foreach (HoleView hole in mProfileView.ParentPieceView.Holes.Where(x => x.Face == mProfileView.FaceType))
            {
                if (!(mIgnoreSelected && hole.Selected))
                {
                    snapPoints.Add(hole.Position);

                    if (hole.HoleType == HoleType.Slot || hole.HoleType == HoleType.SquareSlot)
                    {
                        snapPoints.Add(hole.SlotEndPosition);
                    }
                }
            }

            // Show holes from the other face as well.
            if (mProfileView.HoleVisibleFromOtherSide())
            {
                FaceType oppositeFace = FaceTypeFunctions.GetSharedFaceType(mProfileView.FaceType);

                foreach (HoleView hole in mProfileView.ParentPieceView.Holes.Where(x => x.Face == oppositeFace))
                {
                    if (!(mIgnoreSelected && hole.Selected) && hole.HoleType != HoleType.PopMark)
                    {
                        Vector2 position = hole.Position;
                        // Opposite-face holes are mirrored in Y, as in GetVertices, so both snaps
                        // agree on where the hole appears.
                        position.Y = mProfileView.ProfileSize.Y - position.Y;
                        snapPoints.Add(position);

                        if (hole.HoleType == HoleType.Slot || hole.HoleType == HoleType.SquareSlot)
                        {
                            position = hole.SlotEndPosition;
                            position.Y = mProfileView.ProfileSize.Y - position.Y;
                            snapPoints.Add(position);
                        }
                    }
                }
            }

            var closePoints = new List<Vector2>();
            double snapTolerance = mPieceView.ScaledSnapTolerance;
            double squaredSnapTolerance = snapTolerance * snapTolerance;

            foreach (Vector2 snapPoint in snapPoints)
            {
                double squaredDistance = (snapPoint - mPosition).LengthSquared();
                if (squaredDistance < squaredSnapTolerance)
                {
                    closePoints.Add(snapPoint);
                }
            }

            if (closePoints.Count > 0)
            {
                mPosition = GetClosestPoint(mPosition, closePoints);
                mSnapType = SnapType.Hole;
                return true;
            }

            return false;
        }

        private bool SnapToReferenceLines()
        {
            if ((mEnabledSnaps & SnapFlags.Reference) == 0)
            {
                return false;
            }

            double snapTolerance = mPieceView.ScaledSnapTolerance;

            var verticalReferences = new List<Pair<double, Vector2>>();
            var horizontalReferences = new List<Pair<double, Vector2>>();

            // Make a copy as the mOriginalPostion is added and we could end up causing it to show up twice.
            var referencePoints = new List<Vector2>(mReferencePoints);
            if (mOriginalPosition.HasValue)
            {
                referencePoints.Add(mOriginalPosition.Value);
            }

            // Each reference point is tested per axis. If X is within tolerance, the point becomes
            // a vertical reference; if Y is, a horizontal one. With reference (10,50), mouse
            // (10.4,80) and tolerance 1, X snaps to 10 with vertical reference (10,50), and Y is
            // left at 80.
            foreach (Vector2 referencePoint in referencePoints)
            {
                Vector2 difference = referencePoint - mPosition;

                difference.X = Math.Abs(difference.X);
                difference.Y = Math.Abs(difference.Y);

                if (difference.X < snapTolerance)
                {
                    verticalReferences.Add(new Pair<double, Vector2>(difference.X, referencePoint));
                }

                if (difference.Y < snapTolerance)
                {
                    horizontalReferences.Add(new Pair<double, Vector2>(difference.Y, referencePoint));
                }
            }

            bool hasSnapped = false;

            // Each axis takes its nearest reference independently. The X can come from one point
            // and the Y from another, giving the crossing of their guide lines.
            if (verticalReferences.Count > 0)
            {
                Pair<double, Vector2> pair = verticalReferences.OrderBy(x => x.First).First();

                mVerticalReference = pair.Second;
                mPosition.X = pair.Second.X;
                hasSnapped = true;
            }

            if (horizontalReferences.Count > 0)
            {
                Pair<double, Vector2> pair = horizontalReferences.OrderBy(x => x.First).First();

                mHorizontalReference = pair.Second;
                mPosition.Y = pair.Second.Y;
                hasSnapped = true;
            }

            if (hasSnapped)
            {
                mSnapType = SnapType.Reference;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Snaps to close points pointsOfInterest of intersection with other edges.
        /// </summary>
        private bool SnapToEdgeIntersection()
        {
            if ((mEnabledSnaps & SnapFlags.EdgeIntersection) == 0)
            {
                return false;
            }

            var intersectionPoints = new List<Vector2>();
            // edges is lazy, so each Count() and ElementAt call re-runs GetEdges from the start.
            IEnumerable<Pair<Vector2, Vector2>> edges = GetEdges();

            for (int line1 = 0; line1 < edges.Count(); line1++)
            {
                // Starting line2 at line1 + 1 visits each unordered pair of edges once and never
                // pairs an edge with itself.
                for (int line2 = line1 + 1; line2 < edges.Count(); line2++)
                {
                    Vector2 point1 = edges.ElementAt(line1).First;
                    Vector2 point2 = edges.ElementAt(line1).Second;
                    Vector2 point3 = edges.ElementAt(line2).First;
                    Vector2 point4 = edges.ElementAt(line2).Second;
                    Vector2 vector = point2 - point1;

                    double fraction1;
                    double fraction2;

                    // Both fractions must lie in [0, 1], so only segments that actually cross or
                    // touch count. Adjacent edges sharing an end therefore report that shared
                    // corner.
                    if (Functions.LineLineIntersectionFractions2D(point1, point2, point3, point4, out fraction1, out fraction2, 1e-6)
                        && fraction1 >= 0 && fraction1 <= 1
                        && fraction2 >= 0 && fraction2 <= 1)
                    {
                        // The point is placed along the first segment. For (0,0)-(10,0) and
                        // fraction1 0.3, it gives (3,0).
                        Vector2 intersectionPoint = point1 + vector * fraction1;
                        intersectionPoints.Add(intersectionPoint);
                    }
                }
            }

            // Arcs are absent from GetEdges, so their end points are added directly as candidates
            // instead.
            foreach (Edge2D edge in mProfileView.SolidGeometry.Edges)
            {
                if (edge.GetType() == typeof(ArcEdge2D))
                {
                    intersectionPoints.Add(edge.StartVertex.Position);
                    intersectionPoints.Add(edge.EndVertex.Position);
                }
            }

            // Removes exact duplicates, such as a corner reported by several edge pairs.
            intersectionPoints = intersectionPoints.Distinct().ToList();

            var closePoints = new List<Vector2>();
            double snapTolerance = mPieceView.ScaledSnapTolerance;
            double squaredSnapTolerance = snapTolerance * snapTolerance;

            foreach (Vector2 snapPoint in intersectionPoints)
            {
                double squaredDistance = (snapPoint - mPosition).LengthSquared();
                if (squaredDistance < squaredSnapTolerance)
                {
                    closePoints.Add(snapPoint);
                }
            }

            if (closePoints.Count > 0)
            {
                mPosition = GetClosestPoint(mPosition, closePoints);
                mSnapType = SnapType.EdgeIntersection;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Snaps to the closest position on an edge in the vicinity.
        /// </summary>
        /// <returns>True if the position was altered.</returns>
        private bool SnapToEdge()
        {
            if ((mEnabledSnaps & SnapFlags.Edge) == 0)
            {
                return false;
            }

            var closeEdges = new List<Vector2>();
            double snapTolerance = mPieceView.ScaledSnapTolerance;
            double squaredSnapTolerance = snapTolerance * snapTolerance;

            foreach (Pair<Vector2, Vector2> edge in GetEdges())
            {
                Vector2 start = edge.First;
                Vector2 end = edge.Second;
                Vector2 vector = end - start;

                // The % product of the offset with the edge vector, divided by the squared length,
                // gives the position along the edge.
                double edgeParamater = (mPosition - start) % vector;
                edgeParamater = edgeParamater / vector.LengthSquared();
                // Clamping keeps the point on the segment: a raw parameter of 1.2 becomes 1,
                // giving the end point.
                edgeParamater = MathHelper.Clamp(edgeParamater, 0, 1);

                Vector2 closestPointOnEdge = start + (vector * edgeParamater);

                // Check we are within a certain tolerance to the line. 
                Vector2 difference = mPosition - closestPointOnEdge;
                // Inclusive test here, unlike the strict tests in the point snaps.
                if (difference.LengthSquared() <= squaredSnapTolerance)
                {
                    closeEdges.Add(closestPointOnEdge);
                }
            }

            foreach (Edge2D edge in mProfileView.SolidGeometry.Edges)
            {
                ArcEdge2D arc = edge as ArcEdge2D;
                if (arc != null)
                {
                    // Projects the mouse radially from the arc centre onto the full circle of the
                    // arc's radius.
                    Vector2 vectorToArc = mPosition - arc.Centre;
                    vectorToArc.Normalize();
                    Vector2 closestPointOnEdge = arc.Centre + (arc.Radius * vectorToArc);

                    Vector2 difference = mPosition - closestPointOnEdge;
                    // The radial point is accepted only if it also lies on the arc's actual
                    // extent, checked with the fixed 0.001 tolerance.
                    if (difference.LengthSquared() <= squaredSnapTolerance && arc.PointOnEdge(closestPointOnEdge, 0.001))
                    {
                        closeEdges.Add(closestPointOnEdge);
                    }
                }
            }

            if (closeEdges.Count > 0)
            {
                mPosition = GetClosestPoint(mPosition, closeEdges);
                mSnapType = SnapType.Edge;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Snaps to a perpendicular point to an edge.
        /// </summary>
        /// <returns></returns>
        private bool SnapToEdgePerpendicular()
        {
            if ((mEnabledSnaps & SnapFlags.EdgePerpendicular) == 0)
            {
                return false;
            }

            if (mOriginalPosition == null)
            {
                // There is no original position to perpendicular to.
                return false;
            }

            var snapPointReferences = new List<SnapPointReference>();
            double snapTolerance = mPieceView.ScaledSnapTolerance;

            foreach (Pair<Vector2, Vector2> edge in GetEdges())
            {
                Vector2 start = edge.First;
                Vector2 end = edge.Second;

                double edgeParamater;
                // Edges are picked by the mouse being within 5 divided by ViewScale. The out
                // parameter is then overwritten with the original position's parameter.
                if (Functions.PointLineIntersection2D(mPosition, start, end, out edgeParamater, 5.0f / mPieceView.ViewScale))
                {
                    Vector2 vector = end - start;

                    // The foot of the perpendicular is found from the original position, not from
                    // the mouse, so the snapped point lies square to that start point.
                    edgeParamater = (mOriginalPosition.Value - start) % vector;
                    edgeParamater = edgeParamater / vector.LengthSquared();

                    // No clamping here: when the foot falls outside the segment, that edge gives
                    // no candidate.
                    if (edgeParamater >= 0 && edgeParamater <= 1)
                    {
                        Vector2 closestPointOnEdge = start + (vector * edgeParamater);
                        SnapPointReference perp;
                        // The fields are assigned one by one on an uninitialised local, which
                        // compiles only because SnapPointReference is a struct.
                        perp.SnapPoint = closestPointOnEdge;
                        perp.ReferencePoint = mOriginalPosition.Value;
                        perp.ReferenceType = ReferenceType.Perpendicular;
                        snapPointReferences.Add(perp);
                        
                    }
                }
            }

            if (snapPointReferences.Count > 0)
            {
                // Among edges near the mouse, the perpendicular foot closest to the mouse wins;
                // the original position becomes the perpendicular reference.
                SnapPointReference snap = snapPointReferences.OrderBy(x => (x.SnapPoint - mPosition).LengthSquared()).First();
                mPosition = snap.SnapPoint;
                mPerpendicularReference = snap.ReferencePoint;
                mSnapType = SnapType.EdgePerpendicular;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Routes to EnableSnaps or DisableSnaps, so several flags can be switched in one call.
        /// </summary>
        public void SetSnapsState(SnapFlags snapFlags, bool enabled)
        {
            if (enabled)
            {
                EnableSnaps(snapFlags);
            }
            else
            {
                DisableSnaps(snapFlags);
            }
        }

        public void EnableSnaps(SnapFlags snapFlags)
        {
            // Bitwise OR sets the given flags and leaves all others as they were.
            mEnabledSnaps |= snapFlags;
        }

        public void DisableSnaps(SnapFlags snapFlags)
        {
            // AND with the complement clears only the given flags.
            mEnabledSnaps &= ~snapFlags;
        }

        public bool IsSnapEnabled(SnapFlags snapFlag)
        {
            // Returns true if any bit of the argument is enabled, so for a combined argument one
            // enabled flag is enough.
            return (mEnabledSnaps & snapFlag) != 0;
        }
    }
}
