/*
 * Represents one point of a split, with a position in the face's profile coordinates, a radius and
 * a DSTV power code, which can be selected and moved. Its face and global position come from
 * ParentSplit, a public field that the constructors do not set, so it must be assigned before Face
 * or GetGlobalPosition is used.
 */
using TALLENEX.Shared.Geometry;
using TALLENEX.DSTV;

namespace TALLENEX.Applications.Cam
{
    /// <summary>
    /// Individual point inside a split
    /// </summary>
    public class SplitPoint : ISelectable
    {
        #region Fields

        private Vector2 mPosition;
        public double Radius;
        public Split ParentSplit;

        #endregion

        #region Properties

        public bool IsMovable
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// With no radius or power code given, the radius is 0 and the power code is Cross.
        /// </summary>
        public SplitPoint(Vector2 position)
        {
            mPosition = position;
            this.Radius = 0;
            this.PowerCode = DstvUtility.SLPowerCode.Cross;
        }

        public SplitPoint(Vector2 position, double radius)
        {
            mPosition = position;
            this.Radius = radius;
            this.PowerCode = DstvUtility.SLPowerCode.Cross;
        }

        public SplitPoint(Vector2 position, double radius, DstvUtility.SLPowerCode powerCode)
        {
            mPosition = position;
            this.Radius = radius;
            this.PowerCode = powerCode;
        }

        #endregion

        #region Properties

        public Vector2 Position
        {
            get { return mPosition; }
            set { mPosition = value; }
        }

        public DstvUtility.SLPowerCode PowerCode { get; set; }

        public bool Selected { get; set; }

        public FaceType Face
        {
            get { return ParentSplit.Face; }
        }

        #endregion

        #region Methods

        public Vector2 GetGlobalPosition()
        {
            // Uses the split's face and the split's piece, the same path that Face takes.
            return this.ParentSplit.ParentPiece.ConvertProfilePointToGlobalPoint(this.ParentSplit.Face, this.Position);
        }

        public SplitPoint Clone()
        {
            // The copy keeps the same ParentSplit, so it reports the original split's face until
            // that field is reassigned.
            SplitPoint clone = (SplitPoint)this.MemberwiseClone();

            return clone;
        }

        #endregion
    }
}
