using System.Collections.Generic;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Graphics3D;

namespace TALLENEX.Applications.Cam
{
    /// <summary>
    /// Represents a single split on a profile face (and the BREP faces associated with it)
    /// </summary>
    public class Split
    {


        #region Fields

        private bool mSelected;
        private FaceType mFace;
        private PieceView mParentPiece;
        private List<SplitPoint> mPoints = new List<SplitPoint>();

        #endregion

        #region Constructor

        public Split(PieceView parentPiece)
        {
            mParentPiece = parentPiece;
        }

        public Split(PieceView parentPiece, FaceType face)
        {
            mParentPiece = parentPiece;
            mFace = face;
        }

        #endregion

        #region Properties

        public bool Selected
        {
            get { return this.mSelected; }
            set { this.mSelected = value; }
        }

        /// <summary>
        /// On which face of the profile the split was created.
        /// </summary>
        public FaceType Face
        {
            get { return mFace; }
            set { mFace = value; }
        }

        /// <summary>
        /// All the points of different shapes inside the split.
        /// </summary>
        public List<SplitPoint> Points
        {
            get { return mPoints; }
            set { mPoints = value; }
        }

        public PieceView ParentPiece
        {
            get { return mParentPiece; }
        }

        #endregion

        #region Methods

        public Split Clone()
        {
            // The memberwise copy shares the parent piece, but points are cloned into a new list
            // so the undo copy's points are independent.
            Split clone = (Split)this.MemberwiseClone();
            clone.mPoints = new List<SplitPoint>();
            foreach (SplitPoint point in mPoints)
            {
                // The cloned points still point to the original split through ParentSplit, as
                // SplitPoint.Clone does not change it.
                clone.mPoints.Add(point.Clone());
            }
            return clone;
        }

        #endregion
    }
}
