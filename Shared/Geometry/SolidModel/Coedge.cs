namespace TALLENEX.Shared.Geometry.SolidModel
{
    using System;

    /// <summary>
    /// The use of an edge by a loop, in the edge's own direction or against it.
    /// </summary>
    [Serializable]
    public class Coedge
    {
        public enum Direction
        {
            FORWARD,
            REVERSE,
            Same = FORWARD
        }

        public Coedge(Loop loop, Edge edge, Direction orientation)
        {
            Loop = loop;
            Edge = edge;
            Orientation = orientation;
        }

        internal Loop Loop { get; set; }

        public Edge Edge { get; private set; }

        public Direction Orientation { get; internal set; }

        public Vertex StartVertex { get { return Orientation == Direction.FORWARD ? Edge.StartVertex : Edge.EndVertex; } }

        public Vertex EndVertex { get { return Orientation == Direction.FORWARD ? Edge.EndVertex : Edge.StartVertex; } }
    }
}
