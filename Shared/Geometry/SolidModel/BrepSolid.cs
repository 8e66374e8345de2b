namespace TALLENEX.Shared.Geometry.SolidModel
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A boundary-represented solid: lumps of shells of faces bounded by loops of coedges.
    /// </summary>
    [Serializable]
    public class BrepSolid
    {
        public BrepSolid()
        {
            LumpList = new List<Lump>();
        }

        public BrepSolid(Lump lump)
            : this()
        {
            AddLump(lump);
        }

        public List<Lump> LumpList { get; private set; }

        /// <summary>Every face of every shell of every lump.</summary>
        public IEnumerable<Face> FaceList
        {
            get
            {
                var faces = new List<Face>();
                foreach (var lump in LumpList)
                {
                    foreach (var shell in lump.ShellList)
                    {
                        faces.AddRange(shell.FaceList);
                    }
                }
                return faces;
            }
        }

        /// <summary>Each edge once, in the order the faces' loops first use it.</summary>
        public List<Edge> EdgeList
        {
            get
            {
                var edges = new List<Edge>();
                var seen = new HashSet<Edge>();
                foreach (var face in FaceList)
                {
                    foreach (var loop in face.LoopList)
                    {
                        foreach (var coedge in loop.CoedgeList)
                        {
                            if (seen.Add(coedge.Edge))
                            {
                                edges.Add(coedge.Edge);
                            }
                        }
                    }
                }
                return edges;
            }
        }

        /// <summary>Each vertex once, in edge order (start, then end).</summary>
        public List<Vertex> VertexList
        {
            get
            {
                var vertices = new List<Vertex>();
                var seen = new HashSet<Vertex>();
                foreach (var edge in EdgeList)
                {
                    if (seen.Add(edge.StartVertex))
                    {
                        vertices.Add(edge.StartVertex);
                    }
                    if (seen.Add(edge.EndVertex))
                    {
                        vertices.Add(edge.EndVertex);
                    }
                }
                return vertices;
            }
        }

        public void AddLump(Lump lump)
        {
            LumpList.Add(lump);
            foreach (var shell in lump.ShellList)
            {
                foreach (var face in shell.FaceList)
                {
                    face.ParentSolid = this;
                }
            }
        }

        public Box GetBoundingBox()
        {
            return GetBoundingBox(Matrix4.Identity);
        }

        /// <summary>The axis-aligned box of the solid after the transform (arc bulges included).</summary>
        public Box GetBoundingBox(Matrix4 transform)
        {
            var box = new Box();
            foreach (var edge in EdgeList)
            {
                edge.AddToBox(box, transform);
            }
            return box;
        }

        /// <summary>Turns every face inside out: plane normals and loop directions are reversed.</summary>
        public void ReverseFaces()
        {
            foreach (var face in FaceList)
            {
                face.Reverse();
            }
        }
    }
}
