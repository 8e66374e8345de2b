/*
 * Subtracts a list of cutting solids from a master solid. Each BrepSolid is converted into the
 * LorviVia_BREP model, BREPOperations.SubtractBREPFromBREP is called, and a new BrepSolid is
 * rebuilt from the result. The outbound conversion walks lumps, shells, faces, loops and coedges,
 * copying plane data and coedge endpoint coordinates. The return conversion rebuilds the same
 * hierarchy from indexed vertex positions, sharing Vertex objects across the whole solid and Edge
 * objects within each shell. If a first lump has a curved face, or if conversion or the library
 * call throws, the master is returned unchanged.
 */
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Geometry.SolidModel;
using BREP_Conversion;
namespace TALLENEX.Applications.Cam._3DTools
{
	public static class BREP_Boolean_Subtract
	{
		/// <summary>
		/// Returns the master object itself on each fallback and a newly built solid otherwise.
		/// Reference equality with master therefore shows that no cut was applied.
		/// </summary>
		public static BrepSolid PerformBREPSubtraction(BrepSolid master, System.Collections.Generic.List<BrepSolid> cutSolids)
		{
			// Only first lumps are screened here. A curved face in a later lump reaches
			// ConvertToLorviViaBrepFace, which throws; the exception is caught below and master is
			// returned.
			if (BREP_Boolean_Subtract.HasFirstLumpGotCurvedSurface(master))
			{
				return master;
			}
			foreach (BrepSolid current in cutSolids)
			{
				if (BREP_Boolean_Subtract.HasFirstLumpGotCurvedSurface(current))
				{
					return master;
				}
			}
			LorviVia_BREP masterBrep;
			System.Collections.Generic.List<LorviVia_BREP> list;
			LorviVia_BREP item;
			LorviVia_BREP brep;
			try
			{
				masterBrep = BREP_Boolean_Subtract.ConvertToLorviViaBREP(master);
				list = new System.Collections.Generic.List<LorviVia_BREP>();
				foreach (BrepSolid cutSolid in cutSolids)
				{
					item = BREP_Boolean_Subtract.ConvertToLorviViaBREP(cutSolid);
					list.Add(item);
				}
				brep = BREPOperations.SubtractBREPFromBREP(masterBrep, list);
			}
			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine("Exception occured when performing BRep cut operation: " + ex.Message);
				return master;
			}
			// Vertices are built in the order of brep.VertexPositions, so the vertex indices on
			// result edges map directly into this list.
			BrepSolid brepSolid = new BrepSolid();
			System.Collections.Generic.List<LorviVia_BREP_Vector3> vertexPositions = brep.VertexPositions();
			System.Collections.Generic.List<Vertex> vertices = new System.Collections.Generic.List<Vertex>();
			foreach (LorviVia_BREP_Vector3 vertexPosition in vertexPositions)
			{
				Vector3 position = new Vector3(vertexPosition.X(), vertexPosition.Y(), vertexPosition.Z());
				Vertex vertex = new Vertex(position);
				vertices.Add(vertex);
			}
			System.Collections.Generic.List<LorviVia_BREP_Lump> lumps = brep.Lumps();
			int count = System.Linq.Enumerable.Count<LorviVia_BREP_Lump>(lumps);
			for (int i = 0; i < count; i++)
			{
				brepSolid.AddLump(BREP_Boolean_Subtract.CreateLump(lumps[i], vertices));
			}
			return brepSolid;
		}
		/// <summary>
		/// Checks every face of every shell in LumpList[0] only, and stops at the first curved
		/// face.
		/// </summary>
		public static bool HasFirstLumpGotCurvedSurface(BrepSolid solid)
		{
			foreach (Shell shell in solid.LumpList[0].ShellList)
			{
				foreach (Face face in shell.FaceList)
				{
					if (face.HasCurvedSurface)
					{
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Every shell receives the same vertex list, so a given vertex index resolves to the same
		/// Vertex object in every lump and shell.
		/// </summary>
		private static Lump CreateLump(LorviVia_BREP_Lump convert, System.Collections.Generic.List<Vertex> occBRepVertices)
		{
			System.Collections.Generic.List<LorviVia_BREP_Shell> shells = convert.Shells();
			int count = shells.Count;
			System.Collections.Generic.List<Shell> list = new System.Collections.Generic.List<Shell>();
			for (int i = 0; i < count; i++)
			{
				list.Add(BREP_Boolean_Subtract.CreateShell(shells[i], occBRepVertices));
			}
			return new Lump(list.ToArray());
		}
		/// <summary>
		/// A new edge table is created for each shell and passed by reference through every face,
		/// loop and coedge. Faces in one shell therefore share Edge objects, but different shells
		/// never do.
		/// </summary>
		private static Shell CreateShell(LorviVia_BREP_Shell convert, System.Collections.Generic.List<Vertex> occBRepVertices)
		{
			System.Collections.Generic.List<LorviVia_BREP_Face> faces = convert.Faces();
			int count = faces.Count;
			System.Collections.Generic.List<Face> list = new System.Collections.Generic.List<Face>();
			System.Collections.Generic.List<System.Tuple<int, int, Edge>> edges = new System.Collections.Generic.List<System.Tuple<int, int, Edge>>();
			for (int i = 0; i < count; i++)
			{
				list.Add(BREP_Boolean_Subtract.CreateFace(faces[i], ref edges, occBRepVertices));
			}
			return new Shell(list.ToArray());
		}
		private static Face CreateFace(LorviVia_BREP_Face convert, ref System.Collections.Generic.List<System.Tuple<int, int, Edge>> edges, System.Collections.Generic.List<Vertex> occBRepVertices)
		{
			System.Collections.Generic.List<LorviVia_BREP_Loop> loops = convert.Loops();
			int count = loops.Count;
			System.Collections.Generic.List<Loop> list = new System.Collections.Generic.List<Loop>();
			for (int i = 0; i < count; i++)
			{
				list.Add(BREP_Boolean_Subtract.CreateLoop(loops[i], ref edges, occBRepVertices));
			}
			LorviVia_BREP_Surface surface = convert.GetSurface();
			double x = surface.NormalX();
			double y = surface.NormalY();
			double z = surface.NormalZ();
			double distance = surface.Distance();
			Vector3 normal = new Vector3(x, y, z);
			Plane plane = new Plane(normal, distance);
			// The start point of loop 0's first coedge is tested against each other loop. For a
			// face built as [hole, boundary], the hole's point is tested against the boundary at j
			// = 1. On a hit, outerLoopIndex becomes 1 and the two loops swap, giving [boundary,
			// hole]. With no hit, or only one loop, the order stays as received.
			Vector3 position = list[0].CoedgeList[0].StartVertex.Position;
			int outerLoopIndex = -1;
			for (int j = 1; outerLoopIndex < 0 && j < count; j++)
			{
				if (Functions.PointOnPolygon(position, list[j].GetLoopFacets(), 0.001, normal))
				{
					outerLoopIndex = j;
				}
			}
			if (outerLoopIndex > 0)
			{
				Loop value = list[0];
				list[0] = list[outerLoopIndex];
				list[outerLoopIndex] = value;
			}
			return new Face(plane, list.ToArray());
		}
		private static Loop CreateLoop(LorviVia_BREP_Loop convert, ref System.Collections.Generic.List<System.Tuple<int, int, Edge>> edges, System.Collections.Generic.List<Vertex> occBRepVertices)
		{
			System.Collections.Generic.List<LorviVia_BREP_CoEdge> coEdges = convert.CoEdges();
			int count = System.Linq.Enumerable.Count<LorviVia_BREP_CoEdge>(coEdges);
			System.Collections.Generic.List<Coedge> list = new System.Collections.Generic.List<Coedge>();
			for (int i = 0; i < count; i++)
			{
				list.Add(BREP_Boolean_Subtract.CreateCoEdge(coEdges[i], ref edges, occBRepVertices));
			}
			return new Loop(list.ToArray());
		}
		/// <summary>
		/// Looks up the edge by its vertex index pair in the shell's table, which is searched
		/// linearly. A matching pair reuses the Edge as FORWARD, and a swapped pair reuses it as
		/// REVERSE. An unseen pair creates a new Edge from start to end and records it. For
		/// example, a coedge from 3 to 7 creates edge (3,7), and a later coedge from 7 to 3 gets
		/// that same Edge with REVERSE.
		/// </summary>
		private static Coedge CreateCoEdge(LorviVia_BREP_CoEdge convert, ref System.Collections.Generic.List<System.Tuple<int, int, Edge>> edges, System.Collections.Generic.List<Vertex> occBRepVertices)
		{
			Edge edge = null;
			LorviVia_BREP_Edge lorviVia_BREP_Edge = convert.Edge();
			int startVertexIndex = lorviVia_BREP_Edge.StartVertexIndex();
			int endVertexIndex = lorviVia_BREP_Edge.EndVertexIndex();
			bool reversed = false;
			for (int i = 0; edge == null && i < edges.Count; i++)
			{
				System.Tuple<int, int, Edge> tuple = edges[i];
				int tupleStart = tuple.Item1;
				int tupleEnd = tuple.Item2;
				if (tupleStart == startVertexIndex && tupleEnd == endVertexIndex)
				{
					edge = tuple.Item3;
				}
				else
				{
					if (tupleStart == endVertexIndex && tupleEnd == startVertexIndex)
					{
						edge = tuple.Item3;
						reversed = true;
					}
				}
			}
			if (edge == null)
			{
				edge = new Edge(occBRepVertices[startVertexIndex], occBRepVertices[endVertexIndex]);
				System.Tuple<int, int, Edge> newEdgeEntry = new System.Tuple<int, int, Edge>(startVertexIndex, endVertexIndex, edge);
				edges.Add(newEdgeEntry);
			}
			Coedge.Direction orientation = reversed ? Coedge.Direction.REVERSE : Coedge.Direction.FORWARD;
			return new Coedge(null, edge, orientation);
		}
		/// <summary>
		/// Copies the three coordinates of a library vector into a Vector3.
		/// </summary>
		private static Vector3 ConvertToVector3(LorviVia_BREP_Vector3 vector)
		{
			return new Vector3(vector.X(), vector.Y(), vector.Z());
		}
		/// <summary>
		/// Same copy as ConvertToVector3, wrapped in a new Vertex.
		/// </summary>
		private static Vertex ConvertToVertex(LorviVia_BREP_Vector3 vector)
		{
			Vector3 position = new Vector3(vector.X(), vector.Y(), vector.Z());
			return new Vertex(position);
		}
		private static LorviVia_BREP ConvertToLorviViaBREP(BrepSolid brep)
		{
			LorviVia_BREP lorviVia_BREP = new LorviVia_BREP();
			foreach (Lump current in brep.LumpList)
			{
				LorviVia_BREP_Lump lump = BREP_Boolean_Subtract.ConvertToLorviViaBrepLump(current);
				lorviVia_BREP.AddLump(lump);
			}
			return lorviVia_BREP;
		}
		private static LorviVia_BREP_Lump ConvertToLorviViaBrepLump(Lump lump)
		{
			LorviVia_BREP_Lump lorviVia_BREP_Lump = new LorviVia_BREP_Lump();
			foreach (Shell current in lump.ShellList)
			{
				LorviVia_BREP_Shell shell = BREP_Boolean_Subtract.ConvertToLorviViaBrepShell(current);
				lorviVia_BREP_Lump.AddShell(shell);
			}
			return lorviVia_BREP_Lump;
		}
		private static LorviVia_BREP_Shell ConvertToLorviViaBrepShell(Shell shell)
		{
			LorviVia_BREP_Shell lorviVia_BREP_Shell = new LorviVia_BREP_Shell();
			foreach (Face current in shell.FaceList)
			{
				LorviVia_BREP_Face face = BREP_Boolean_Subtract.ConvertToLorviViaBrepFace(current);
				lorviVia_BREP_Shell.AddFace(face);
			}
			return lorviVia_BREP_Shell;
		}
		private static LorviVia_BREP_Face ConvertToLorviViaBrepFace(Face face)
		{
			// Only planar faces can be converted. Any other surface type throws, and
			// PerformBREPSubtraction catches that and returns master.
			Plane plane = face.Surface as Plane;
			if (plane == null)
			{
				throw new System.Exception("Cannot yet deal with curved surfaces.");
			}
			Vector3 normal = plane.Normal;
			// The normal and distance are narrowed to float for the library surface, keeping about
			// seven significant digits.
			LorviVia_BREP_Surface surface = new LorviVia_BREP_Surface((float)normal.X, (float)normal.Y, (float)normal.Z, (float)plane.Distance);
			System.Collections.Generic.List<LorviVia_BREP_Loop> list = new System.Collections.Generic.List<LorviVia_BREP_Loop>();
			foreach (Loop current in face.LoopList)
			{
				LorviVia_BREP_Loop lorviVia_BREP_Loop = BREP_Boolean_Subtract.ConvertToLorviViaBrepLoop(current);
				list.Add(lorviVia_BREP_Loop);
			}
			return new LorviVia_BREP_Face(surface, list);
		}
		private static LorviVia_BREP_Loop ConvertToLorviViaBrepLoop(Loop loop)
		{
			LorviVia_BREP_Loop lorviVia_BREP_Loop = new LorviVia_BREP_Loop();
			// Each coedge is sent as its start and end coordinates plus a flag that is true for
			// FORWARD. Shared Vertex and Edge objects are not passed on, only positions.
			foreach (Coedge current in loop.CoedgeList)
			{
				Vector3 position = current.StartVertex.Position;
				Vector3 position2 = current.EndVertex.Position;
				LorviVia_BREP_Vector3 start = new LorviVia_BREP_Vector3(position.X, position.Y, position.Z);
				LorviVia_BREP_Vector3 end = new LorviVia_BREP_Vector3(position2.X, position2.Y, position2.Z);
				LorviVia_BREP_Edge edge = new LorviVia_BREP_Edge(start, end);
				LorviVia_BREP_CoEdge coEdge = new LorviVia_BREP_CoEdge(edge, current.Orientation == Coedge.Direction.FORWARD);
				lorviVia_BREP_Loop.AddCoEdge(coEdge);
			}
			return lorviVia_BREP_Loop;
		}
	}
}
