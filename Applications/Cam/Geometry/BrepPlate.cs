/*
 * Pairs the solid swept from one profile view with that view's FaceType. Solid3D builds at most
 * one per face and uses FaceType to choose plates when casting hole rays.
 */
using TALLENEX.Shared.Geometry.SolidModel;




namespace TALLENEX.Applications.Cam.Geometry
{
    public class BrepPlate
    {
        private BrepSolid mSolid;
        private FaceType mFaceType;


        public BrepPlate( BrepSolid solid, FaceType faceType)
        {
            mSolid = solid;
            mFaceType = faceType;
        }

        public BrepSolid BrepSolid
        {
            get { return mSolid; }
        }

        public FaceType FaceType
        {
            get { return mFaceType; }
        }
      
    }
}
