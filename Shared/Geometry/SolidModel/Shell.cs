namespace TALLENEX.Shared.Geometry.SolidModel
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A connected set of faces.
    /// </summary>
    [Serializable]
    public class Shell
    {
        public Shell(Face[] faces)
        {
            FaceList = new List<Face>(faces);
        }

        public List<Face> FaceList { get; private set; }
    }

    /// <summary>
    /// A solid region bounded by one or more shells.
    /// </summary>
    [Serializable]
    public class Lump
    {
        public Lump(Shell[] shells)
        {
            ShellList = new List<Shell>(shells);
        }

        public List<Shell> ShellList { get; private set; }
    }
}
