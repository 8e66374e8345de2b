namespace TALLENEX.Shared.Geometry.SolidModel
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A point of the solid's topology, shared by the edges that meet there.
    /// </summary>
    [Serializable]
    public class Vertex
    {
        /// <summary>Positions closer than this compare as the same.</summary>
        public const double Tolerance = 1e-6;

        private readonly List<Edge> mEdgeList = new List<Edge>();

        public Vertex(Vector3 position)
        {
            Position = position;
        }

        public Vector3 Position { get; set; }

        /// <summary>The edges registered at this vertex with AddEdge.</summary>
        internal List<Edge> EdgeList { get { return mEdgeList; } }

        public void AddEdge(Edge edge)
        {
            if (!mEdgeList.Contains(edge))
            {
                mEdgeList.Add(edge);
            }
        }

        /// <summary>True when the other vertex lies at the same position (within Tolerance).</summary>
        public bool Compare(Vertex other)
        {
            return other != null && (other.Position - Position).Length() <= Tolerance;
        }
    }
}
