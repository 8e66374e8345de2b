/*
 * Holds the result of drilling one hole: the hole's solid, the HoleView it came from, and whether
 * its centre line clashes. Solid3D.DrillTheSolid creates these, and only the constructor sets the
 * fields.
 */
using TALLENEX.StruCam;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Geometry.SolidModel;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.Graphics3D.Render;



namespace TALLENEX.Applications.Cam.Geometry
{
    public class BrepHole
    {
        BrepSolid mSolid;
        HoleView mHoleView;
        bool mClashing;

        public BrepHole(BrepSolid solid, HoleView holeView, bool clashing)
        {
            mSolid = solid;
            mHoleView = holeView;
            mClashing = clashing;
        }

        public BrepSolid BrepSolid
        {
            get { return mSolid; }

        }

        public HoleView HoleView
        {

            get { return mHoleView; }

        }

        public bool IsClashing
        {

            get { return mClashing; }
        }
    }
}
