namespace TALLENEX.Shared.Geometry.SolidModel
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Extrudes flat loops into solids: a face along one vector, or a plate whose loops change
    /// from depth to depth (bevelled edges).
    /// </summary>
    public static class Sweep
    {
        public static void SweepFace(Face face, Vector3 direction, out BrepSolid solid)
        {
            var loops = face.LoopList.Select(l => l.GetLoopFacets()).ToList();
            var faces = new List<Face>();
            Vector3 normal = direction.GetNormalizedCopy();
            faces.Add(SolidBuilder.MakePlaneFace(loops.Select(l => Enumerable.Reverse(l).ToList()).ToList(), -normal));
            faces.Add(SolidBuilder.MakePlaneFace(loops.Select(l => SolidBuilder.Offset(l, direction)).ToList(), normal));
            foreach (var loop in loops)
            {
                SolidBuilder.AddSides(faces, loop, SolidBuilder.Offset(loop, direction));
            }
            solid = SolidBuilder.MakeSolid(faces);
        }

        /// <summary>
        /// The loops of depth i, moved by offsets[i], are joined to those of depth i + 1 by side
        /// faces; the first and last depths are capped. Loops that change their point count
        /// between depths are joined to the first depth's outline instead. False with fewer than
        /// two depths.
        /// </summary>
        public static bool SweepSurfaceUsingMultipleProfilesAtDepths(Plane surface, List<List<Loop>> loopsAtDepths, List<Vector3> offsets, out List<Face> faces)
        {
            faces = new List<Face>();
            if (loopsAtDepths.Count < 2 || offsets.Count != loopsAtDepths.Count || loopsAtDepths[0].Count == 0)
            {
                return false;
            }
            var levels = new List<List<List<Vector3>>>();
            for (int d = 0; d < loopsAtDepths.Count; d++)
            {
                var level = new List<List<Vector3>>();
                for (int l = 0; l < loopsAtDepths[0].Count; l++)
                {
                    Loop loop = l < loopsAtDepths[d].Count ? loopsAtDepths[d][l] : loopsAtDepths[0][l];
                    var points = loop.GetLoopFacets();
                    if (points.Count != loopsAtDepths[0][l].GetLoopFacets().Count)
                    {
                        points = loopsAtDepths[0][l].GetLoopFacets();
                    }
                    level.Add(SolidBuilder.Offset(points, offsets[d]));
                }
                levels.Add(level);
            }
            Vector3 down = offsets[offsets.Count - 1] - offsets[0];
            Vector3 normal = down.Length() > 0 ? down.GetNormalizedCopy() : surface.Normal;
            faces.Add(SolidBuilder.MakePlaneFace(levels[0].Select(l => Enumerable.Reverse(l).ToList()).ToList(), -normal));
            faces.Add(SolidBuilder.MakePlaneFace(levels[levels.Count - 1], normal));
            for (int d = 0; d + 1 < levels.Count; d++)
            {
                for (int l = 0; l < levels[d].Count; l++)
                {
                    SolidBuilder.AddSides(faces, levels[d][l], levels[d + 1][l]);
                }
            }
            return true;
        }
    }
}
