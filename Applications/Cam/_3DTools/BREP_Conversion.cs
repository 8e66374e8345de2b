// Stand-in for the BREP_Conversion boolean kernel (outside code, native, not available here): it takes the B-rep data handed to it; the subtraction itself is not available and says so.
using System;
using System.Collections.Generic;

namespace BREP_Conversion
{
    /// <summary>
    /// SubtractBREPFromBREP throws NotSupportedException on every call, whatever master and cutters
    /// are passed, so a caller must catch it to carry on.
    /// </summary>
    public static class BREPOperations
    {
        /// <summary>Not available without the native kernel; callers keep the uncut solid.</summary>
        public static LorviVia_BREP SubtractBREPFromBREP(LorviVia_BREP master, List<LorviVia_BREP> cutters)
        {
            throw new NotSupportedException("The B-rep boolean kernel is not available.");
        }
    }

    /// <summary>
    /// A solid is built top-down. Surfaces and edges make co-edges, co-edges fill loops, faces take
    /// a surface and loops, shells take faces, lumps take shells, and the BREP takes lumps.
    /// </summary>
    public class LorviVia_BREP
    {
        private readonly List<LorviVia_BREP_Lump> mLumps = new List<LorviVia_BREP_Lump>();

        public void AddLump(LorviVia_BREP_Lump lump) { mLumps.Add(lump); }

        /// <summary>
        /// Returns the internal list itself, so any change a caller makes to it changes this solid.
        /// </summary>
        public List<LorviVia_BREP_Lump> Lumps() { return mLumps; }

        /// <summary>Never reached: no subtraction result exists to read.</summary>
        public List<LorviVia_BREP_Vector3> VertexPositions() { throw new NotSupportedException(); }
    }

    public class LorviVia_BREP_Lump
    {
        /// <summary>
        /// Shells are kept in the order added, with no checks for duplicates or null; faces and
        /// co-edges are stored the same way.
        /// </summary>
        private readonly List<LorviVia_BREP_Shell> mShells = new List<LorviVia_BREP_Shell>();
        public void AddShell(LorviVia_BREP_Shell shell) { mShells.Add(shell); }
        public List<LorviVia_BREP_Shell> Shells() { return mShells; }
    }

    public class LorviVia_BREP_Shell
    {
        private readonly List<LorviVia_BREP_Face> mFaces = new List<LorviVia_BREP_Face>();
        public void AddFace(LorviVia_BREP_Face face) { mFaces.Add(face); }
        public List<LorviVia_BREP_Face> Faces() { return mFaces; }
    }

    public class LorviVia_BREP_Face
    {
        private readonly LorviVia_BREP_Surface mSurface;
        private readonly List<LorviVia_BREP_Loop> mLoops;
        /// <summary>
        /// The loop list is kept by reference, so the caller's later changes to that list show
        /// through Loops().
        /// </summary>
        public LorviVia_BREP_Face(LorviVia_BREP_Surface surface, List<LorviVia_BREP_Loop> loops) { mSurface = surface; mLoops = loops; }
        public List<LorviVia_BREP_Loop> Loops() { return mLoops; }
        public LorviVia_BREP_Surface GetSurface() { return mSurface; }
    }

    public class LorviVia_BREP_Loop
    {
        private readonly List<LorviVia_BREP_CoEdge> mCoEdges = new List<LorviVia_BREP_CoEdge>();
        public void AddCoEdge(LorviVia_BREP_CoEdge coEdge) { mCoEdges.Add(coEdge); }
        public List<LorviVia_BREP_CoEdge> CoEdges() { return mCoEdges; }
    }

    public class LorviVia_BREP_CoEdge
    {
        private readonly LorviVia_BREP_Edge mEdge;
        /// <summary>
        /// Forward is set only here because its setter is private. Nothing stops one edge from
        /// being shared by several co-edges.
        /// </summary>
        public LorviVia_BREP_CoEdge(LorviVia_BREP_Edge edge, bool forward) { mEdge = edge; Forward = forward; }
        public bool Forward { get; private set; }
        public LorviVia_BREP_Edge Edge() { return mEdge; }
    }

    public class LorviVia_BREP_Edge
    {
        public LorviVia_BREP_Edge(LorviVia_BREP_Vector3 start, LorviVia_BREP_Vector3 end) { }
        public int StartVertexIndex() { return -1; }
        public int EndVertexIndex() { return -1; }
    }

    public class LorviVia_BREP_Surface
    {
        private readonly float mNx, mNy, mNz, mD;
        /// <summary>
        /// The plane is held as the four given floats, the normal components and the distance, with
        /// no normalising of the normal.
        /// </summary>
        public LorviVia_BREP_Surface(float nx, float ny, float nz, float d) { mNx = nx; mNy = ny; mNz = nz; mD = d; }
        public float NormalX() { return mNx; }
        public float NormalY() { return mNy; }
        public float NormalZ() { return mNz; }
        public float Distance() { return mD; }
    }

    public class LorviVia_BREP_Vector3
    {
        private readonly double mX, mY, mZ;
        /// <summary>
        /// Coordinates are fixed at construction and only read through X(), Y() and Z().
        /// </summary>
        public LorviVia_BREP_Vector3(double x, double y, double z) { mX = x; mY = y; mZ = z; }
        public double X() { return mX; }
        public double Y() { return mY; }
        public double Z() { return mZ; }
    }
}
