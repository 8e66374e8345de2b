// Stand-in for the BREP_Conversion boolean kernel (outside code, native, not available here): it takes the B-rep data handed to it; the subtraction itself is not available and says so.
using System;
using System.Collections.Generic;

namespace BREP_Conversion
{
    public static class BREPOperations
    {
        /// <summary>Not available without the native kernel; callers keep the uncut solid.</summary>
        public static LorviVia_BREP SubtractBREPFromBREP(LorviVia_BREP master, List<LorviVia_BREP> cutters)
        {
            throw new NotSupportedException("The B-rep boolean kernel is not available.");
        }
    }

    public class LorviVia_BREP
    {
        private readonly List<LorviVia_BREP_Lump> _lumps = new List<LorviVia_BREP_Lump>();

        public void AddLump(LorviVia_BREP_Lump lump) { _lumps.Add(lump); }

        public List<LorviVia_BREP_Lump> Lumps() { return _lumps; }

        /// <summary>Never reached: no subtraction result exists to read.</summary>
        public List<LorviVia_BREP_Vector3> VertexPositions() { throw new NotSupportedException(); }
    }

    public class LorviVia_BREP_Lump
    {
        private readonly List<LorviVia_BREP_Shell> _shells = new List<LorviVia_BREP_Shell>();
        public void AddShell(LorviVia_BREP_Shell shell) { _shells.Add(shell); }
        public List<LorviVia_BREP_Shell> Shells() { return _shells; }
    }

    public class LorviVia_BREP_Shell
    {
        private readonly List<LorviVia_BREP_Face> _faces = new List<LorviVia_BREP_Face>();
        public void AddFace(LorviVia_BREP_Face face) { _faces.Add(face); }
        public List<LorviVia_BREP_Face> Faces() { return _faces; }
    }

    public class LorviVia_BREP_Face
    {
        private readonly LorviVia_BREP_Surface _surface;
        private readonly List<LorviVia_BREP_Loop> _loops;
        public LorviVia_BREP_Face(LorviVia_BREP_Surface surface, List<LorviVia_BREP_Loop> loops) { _surface = surface; _loops = loops; }
        public List<LorviVia_BREP_Loop> Loops() { return _loops; }
        public LorviVia_BREP_Surface GetSurface() { return _surface; }
    }

    public class LorviVia_BREP_Loop
    {
        private readonly List<LorviVia_BREP_CoEdge> _coEdges = new List<LorviVia_BREP_CoEdge>();
        public void AddCoEdge(LorviVia_BREP_CoEdge coEdge) { _coEdges.Add(coEdge); }
        public List<LorviVia_BREP_CoEdge> CoEdges() { return _coEdges; }
    }

    public class LorviVia_BREP_CoEdge
    {
        private readonly LorviVia_BREP_Edge _edge;
        public LorviVia_BREP_CoEdge(LorviVia_BREP_Edge edge, bool forward) { _edge = edge; Forward = forward; }
        public bool Forward { get; private set; }
        public LorviVia_BREP_Edge Edge() { return _edge; }
    }

    public class LorviVia_BREP_Edge
    {
        public LorviVia_BREP_Edge(LorviVia_BREP_Vector3 start, LorviVia_BREP_Vector3 end) { }
        public int StartVertexIndex() { return -1; }
        public int EndVertexIndex() { return -1; }
    }

    public class LorviVia_BREP_Surface
    {
        private readonly float _nx, _ny, _nz, _d;
        public LorviVia_BREP_Surface(float nx, float ny, float nz, float d) { _nx = nx; _ny = ny; _nz = nz; _d = d; }
        public float NormalX() { return _nx; }
        public float NormalY() { return _ny; }
        public float NormalZ() { return _nz; }
        public float Distance() { return _d; }
    }

    public class LorviVia_BREP_Vector3
    {
        private readonly double _x, _y, _z;
        public LorviVia_BREP_Vector3(double x, double y, double z) { _x = x; _y = y; _z = z; }
        public double X() { return _x; }
        public double Y() { return _y; }
        public double Z() { return _z; }
    }
}
