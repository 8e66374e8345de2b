namespace ClashExample
{
    using System.Collections.Generic;
    using System.Linq;

    using TALLENEX.Shared.Geometry;
    using TALLENEX.Shared.Geometry.SolidModel;

    /// <summary>
    /// Builds planar solids from the solid-model classes: shared vertices and edges, one face per
    /// polygon, outer loops anticlockwise seen from outside (so plane normals point outwards).
    /// </summary>
    internal static class SolidBuilder
    {
        /// <summary>The box with the given minimum corner and size.</summary>
        public static BrepSolid Box(Vector3 origin, Vector3 size)
        {
            var corners = new Vector3[8];
            for (var i = 0; i < 8; i++)
            {
                corners[i] = origin + new Vector3((i & 1) * size.X, ((i >> 1) & 1) * size.Y, ((i >> 2) & 1) * size.Z);
            }
            var faces = new[]
            {
                new[] { 0, 2, 3, 1 }, new[] { 4, 5, 7, 6 }, new[] { 0, 1, 5, 4 },
                new[] { 2, 6, 7, 3 }, new[] { 0, 4, 6, 2 }, new[] { 1, 3, 7, 5 }
            };
            return Polyhedron(corners, faces.Select(f => new[] { f }).ToArray());
        }

        /// <summary>
        /// A solid from corner positions and faces; each face is a list of loops of corner indices,
        /// the first the outer loop, the others holes (clockwise seen from outside).
        /// </summary>
        public static BrepSolid Polyhedron(Vector3[] corners, int[][][] faces)
        {
            var vertices = corners.Select(c => new Vertex(c)).ToArray();
            var edges = new Dictionary<long, Edge>();
            var brepFaces = new List<Face>();
            foreach (var face in faces)
            {
                var loops = new List<Loop>();
                foreach (var loop in face)
                {
                    var coedges = new Coedge[loop.Length];
                    for (var i = 0; i < loop.Length; i++)
                    {
                        int a = loop[i], b = loop[(i + 1) % loop.Length];
                        var key = (long)System.Math.Min(a, b) * corners.Length + System.Math.Max(a, b);
                        Edge edge;
                        if (!edges.TryGetValue(key, out edge))
                        {
                            edge = new Edge(vertices[a], vertices[b]);
                            vertices[a].AddEdge(edge);
                            vertices[b].AddEdge(edge);
                            edges.Add(key, edge);
                        }
                        coedges[i] = new Coedge(null, edge, edge.StartVertex == vertices[a] ? Coedge.Direction.FORWARD : Coedge.Direction.REVERSE);
                    }
                    loops.Add(new Loop(coedges));
                }
                var outer = face[0];
                var plane = new Plane(corners[outer[0]], corners[outer[1]], corners[outer[2]]);
                brepFaces.Add(new Face(plane, loops.ToArray()));
            }
            return new BrepSolid(new Lump(new[] { new Shell(brepFaces.ToArray()) }));
        }
    }
}
