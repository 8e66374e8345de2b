/*
 * Holds a list of 2D edges, created empty, for notch edges that are to be added.
 */
using System.Collections.Generic;
using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.Shared.Geometry;

namespace TALLENEX.Applications.Cam
{
    #region NotchEdgesToAdd class

    class NotchEdgesToAdd
    {
        public List<Edge2D> mEdges = new List<Edge2D>();
    }

    #endregion
}
