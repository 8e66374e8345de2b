using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Linq;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.StruCad;
using TALLENEX.StruCam;

namespace TALLENEX.Applications.Cam
{
    /// <summary>
    /// Class to represent a scribe(s) on a specific face of a specific piece
    /// The GroupType defines what is contained inside this scribe group
    /// The GroupData defines the properties inside the scribe
    /// A scribe group contains parts, wherewhich each part contains the Contour
    ///  and optionally the Text of that contour
    /// </summary>
    public class Scribe
    {
        #region Fields

        private GroupType mGroupType;
        private List<ScribePart> mParts = new List<ScribePart>();
        private FaceType mFace;
        private PieceView mParentPiece;
        private ScribeData mGroupData;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a scribe group
        /// </summary>
        /// <param name="groupType"></param>
        /// <param name="piece"></param>
        /// <param name="faceType"></param>
        /// <param name="data"></param>
        public Scribe(GroupType groupType, PieceView piece, FaceType faceType, ScribeData data)
        {
            mGroupType = groupType;
            mParentPiece = piece;
            mFace = faceType;
            mGroupData = data;
        }

        #endregion

        #region Properties

        /// <summary>
        /// What type of content the scribe group contains
        /// </summary>
        public GroupType TypeOfGroup
        {
            get { return mGroupType; }
        }

        public ProfileMarkType TypeOfProfileMark
        {
            get;
            set;
        }

        public ScribeData GroupData
        {
            get
            {
                return mGroupData;
            }
            set
            {
                mGroupData = value;
            }
        }

        public bool Selected
        {
            get { return mParts.Any(x => x.Selected); }
            set { mParts.ForEach(x => x.Selected = value); }
        }

        /// <summary>
        /// face of the piece the scribe is found
        /// </summary>
        public FaceType Face
        {
            get
            {
                return mFace;
            }
            set
            {
                mFace = value;

                // Each part's contour carries its own StruCam face, so it must follow the group
                // face or the parts would be drawn on the old face.
                foreach (ScribePart part in mParts)
                {
                    part.Contour.Face = PieceView.FaceTypeToStruCamFace[value];
                    continue;
                }
            }
        }

        /// <summary>
        /// Text for the scribe
        /// </summary>
        public ScribeText Text
        {
            get
            {
                if (mParts.Count > 0)
                {
                    foreach (ScribePart part in mParts)
                    {
                        // A part whose text has an empty name counts as having no text, so such a
                        // part is skipped.
                        if (part.Text != null && part.Text.Name != string.Empty)
                        {
                            return part.Text;
                        }
                    }
                }
                return null;
            }
            set
            {

                bool foundText = false;
                foreach (ScribePart part in mParts)
                {
                    // Every part that already has named text is overwritten, not only the first
                    // one found.
                    if (part.Text != null && part.Text.Name != string.Empty)
                    {
                        part.Text = value;
                        foundText = true;
                    }
                }

                // A new part is added only when no part held named text and the new value is
                // itself named; null or empty-named values are otherwise dropped silently.
                if (!foundText && value != null && value.Name != string.Empty)
                {
                    ScribePart newPart = new ScribePart(this);
                    newPart.Text = value;
                    mParts.Add(newPart);
                }
                
            }
        }

        public List<ScribePart> Parts
        {
            get { return mParts; }
            set { mParts = value; }
        }

        public PieceView ParentPiece
        {
            get { return mParentPiece; }
        }

        #endregion

        #region Methods

        public Scribe Clone()
        {
            // The memberwise copy shares the parent piece; the group data and parts are copied
            // again below so the undo snapshot does not change with the live scribe.
            Scribe clone = (Scribe)this.MemberwiseClone();
            clone.GroupData = this.mGroupData == null ? null : this.mGroupData.Clone();
            clone.Parts = new List<ScribePart>();
            foreach (ScribePart part in mParts)
            {
                // Each part is cloned with the clone as parent, so its Face reads come from the
                // copy.
                clone.Parts.Add(part.Clone(clone));
            }
            return clone;
        }


        /// <summary>
        /// Zero or a negative count leaves the parts unchanged; otherwise every part is replaced by
        /// one part per dash.
        /// </summary>
        public void CreateDashesInContour(int numDashes, double minLength = 0, bool straightEdgesOnly = true)
        {
            // Create a contour for every dash
            if (numDashes > 0)
            {
                List<ScribePart> finalScribePartDashes = new List<ScribePart>();

                foreach (ScribePart part in this.mParts)
                {
                    var mDashedScribeParts = part.CreatePartsForDashedContour(numDashes, minLength, straightEdgesOnly);
                    finalScribePartDashes.AddRange(mDashedScribeParts);
                }
                this.mParts.Clear();
                this.mParts.AddRange(finalScribePartDashes);
            }
        }


        #endregion

        #region Enums

        /// <summary>
        /// Defines what data a scribe group contains
        /// </summary>
        public enum GroupType
        {
            Unknown = 0,
            Default = 1,
            WeldMarking = 2,
            LayoutMarking = 3
        }
        public enum ProfileMarkType
        {
            Punch,
            Powder
        }

        #endregion
    }
}
