/*
 * Defines an internal plate on a profile view by pairing two internal face types with a lower and
 * an upper position, whose difference is the plate's thickness. It also maps each flange or web
 * face to the face on the other side of the same material.
 */
using System.Windows.Forms;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Utility;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;

namespace TALLENEX.Applications.Cam
{
    public class InternalPlateDef
    {
        private ProfileView mProfileView;
        private Pair<InternalFaceType, InternalFaceType> mFaceTypes;
        private Pair<double, double> mPositions;

        #region Constructors

        /// <summary>
        /// faceTypeA is paired with yMin as the First members and faceTypeB with yMax as the Second
        /// members. For example, yMin 10 and yMax 25 give a Thickness of 15.
        /// </summary>
        public InternalPlateDef(ProfileView profileView, InternalFaceType faceTypeA, double yMin, InternalFaceType faceTypeB, double yMax)
        {
            this.mProfileView = profileView;
            this.mFaceTypes = new Pair<InternalFaceType, InternalFaceType>(faceTypeA, faceTypeB);
            this.mPositions = new Pair<double, double>(yMin, yMax);
        }

        #endregion

        #region Properties

        public PieceView PieceView
        {
            // The piece is reached through the stored profile view, so the plate always reports
            // the piece that owns that view.
            get { return this.mProfileView.ParentPieceView; }
        }

        public ProfileView ProfileView
        {
            get { return this.mProfileView; }
        }

        public Pair<double, double> Positions
        {
            get { return this.mPositions; }
        }

        public double Thickness
        {
            get { return this.mPositions.Second - this.mPositions.First; }
        }

        public Pair<InternalFaceType, InternalFaceType> FaceTypes
        {
            get { return this.mFaceTypes; }
        }

        #endregion
    }

    internal static class FaceTypeFunctions
    {
        /// <summary>
        /// Returns the face on the opposite side of the same material
        /// </summary>
        internal static FaceType GetSharedFaceType(FaceType faceType)
        {
            // TopFlange and BotFlange swap with each other, and WebFront and WebRear swap with
            // each other; every other value, including Unknown, gives Unknown.
            switch (faceType)
            {
                case FaceType.TopFlange:
                    return FaceType.BotFlange;
                case FaceType.BotFlange:
                    return FaceType.TopFlange;
                case FaceType.WebFront:
                    return FaceType.WebRear;
                case FaceType.WebRear:
                    return FaceType.WebFront;
                default:
                    return FaceType.Unknown;
            }
        }
    }
}
