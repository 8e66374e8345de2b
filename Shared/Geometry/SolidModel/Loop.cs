namespace TALLENEX.Shared.Geometry.SolidModel
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A closed chain of coedges bounding a face: the first loop of a face is its outer boundary
    /// (anticlockwise seen from the outward normal), the others are holes.
    /// </summary>
    [Serializable]
    public class Loop
    {
        public Loop(Coedge[] coedges)
        {
            CoedgeList = new List<Coedge>(coedges);
            foreach (var coedge in CoedgeList)
            {
                coedge.Loop = this;
            }
        }

        public List<Coedge> CoedgeList { get; private set; }

        internal Face Face { get; set; }

        /// <summary>The loop as a closed polyline (last point not repeated), arcs faceted, in loop order.</summary>
        public List<Vector3> GetLoopFacets()
        {
            var facets = new List<Vector3>();
            foreach (var coedge in CoedgeList)
            {
                var points = coedge.Edge.GetFacetPoints();
                if (coedge.Orientation != Coedge.Direction.FORWARD)
                {
                    points.Reverse();
                }
                points.RemoveAt(points.Count - 1);
                facets.AddRange(points);
            }
            return facets;
        }

        internal void Reverse()
        {
            CoedgeList.Reverse();
            foreach (var coedge in CoedgeList)
            {
                coedge.Orientation = coedge.Orientation == Coedge.Direction.FORWARD ? Coedge.Direction.REVERSE : Coedge.Direction.FORWARD;
            }
        }
    }
}
