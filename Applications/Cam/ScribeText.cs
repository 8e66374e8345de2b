/*
 * Stores a scribe's text: its string, height, rotation angle and position in the face's profile
 * coordinates, plus the unit settings that IUnitsProvider requires. Name, Height and Angle appear
 * in a property grid in PropertyOrder, with localized captions, while the other properties are
 * hidden from browsing. The text reaches its face and piece only through its owning ScribePart, so
 * Face and GetGlobalPosition need a parent whose scribe is set. Clone binds a full field copy to a
 * new part, while CopyFrom copies the editable values into an existing text.
 */
using TALLENEX.Applications.Cam.Controls;
using TALLENEX.DSTV;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Utility;
using System.ComponentModel;

namespace TALLENEX.Applications.Cam
{
    /// <summary>
    /// class that stores the text data
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class ScribeText : IUnitsProvider
    {
        #region Fields

        /// <summary>
        /// location of the text
        /// </summary>
        private Vector2 mPosition = new Vector2();
        /// <summary>
        /// string of text contained inside the part
        /// </summary>
        [LocalizedCategoryAttribute("TextPropertiesCaption")]
        [PropertyOrder(1)]
        [LocalizedDisplayName("TextContentCaption")]
        [LocalizedDescription("TextContentDescriptionCaption")]
        [ReadOnly(false)]
        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }
        /// <summary>
        /// Starts empty. Scribe and ScribePart treat a text with an empty Name as absent when
        /// choosing a position or looking up a scribe's text.
        /// </summary>
        private string mName = string.Empty;
        /// <summary>
        /// Font size of the text
        /// </summary>
        [LocalizedDisplayName("TextSizeCaption")]
        [PropertyOrder(2)]
        [LocalizedCategory("TextPropertiesCaption")]
        [LocalizedDescription("TextSizeDescriptionCaption")]
        [ReadOnly(false)]
        [TypeConverter(typeof(CustomDoubleConverter))]
        public double Height
        {
            get { return mHeight; }
            set { mHeight = value; }
        }
        /// <summary>
        /// A new text has a height of 8 until it is set.
        /// </summary>
        private double mHeight = 8;
        /// <summary>
        /// size of the text that has been rendered
        /// </summary>
        private Vector2 mRenderedSize = Vector2.Zero;

        private bool mSelected;

        /// <summary>
        /// mark group where this text belongs
        /// </summary>
        private ScribePart mParent;

        /// <summary>
        /// angle of rotation for the text
        /// </summary>
        private double mAngle;
        /// <summary>
        /// angle of rotation for the text
        /// </summary>
        [TypeConverter(typeof(CustomDoubleConverter))]
        [LocalizedDescription("TextRotationAngleDescriptionCaption")]
        [LocalizedDisplayName("TextRotationAngleCaption")]
        [LocalizedCategory("TextPropertiesCaption")]
        [PropertyOrder(3)]
        [ReadOnly(false)]
        public double Angle
        {
            get { return mAngle; }
            set { mAngle = value; }
        }

        #endregion

        #region Properties

        [Browsable(false)]
        public bool IsMovable
        {
            get
            {
                return true;
            }
        }

        [Browsable(false)]
        public bool Selected
        {
            get { return mSelected; }
            set { mSelected = value; }
        }

        [Browsable(false)]
        public Vector2 Position
        {
            get { return mPosition; }
            set { mPosition = value; }
        }

        [Browsable(false)]
        public Vector2 RenderedSize
        {
            get { return mRenderedSize; }
            set { mRenderedSize = value; }
        }

        [Browsable(false)]
        public FaceType Face
        {
            // No face is stored here, so changing the owning scribe's face also changes the face
            // this text reports.
            get { return mParent.ParentScribe.Face; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public UnitsOfMeasurement Units
        {
            get;
            set;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UnitsOfMass UnitsOfMass { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UnitsOfArea UnitsOfArea
        {
            get;
            set;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UnitsOfVolume UnitsOfVolume
        {
            get;
            set;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ImperialPrecision
        {
            get;
            set;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public InchDisplayStyle InchesDisplayStyle
        {
            get;
            set;
        }

        [Browsable(false)] public UnitsOfNthPower UnitsOfNthPower { get; set; }

        #endregion

        /// <summary>
        /// Only binds the parent part. The text starts with an empty name, a height of 8, an angle
        /// of 0 and a default position.
        /// </summary>
        public ScribeText(ScribePart parent)
        {
            mParent = parent;
        }

        #region Methods

        public Vector2 GetGlobalPosition()
        {
            // Converts Position into global coordinates through the piece that owns this text's
            // scribe.
            return mParent.ParentScribe.ParentPiece.ConvertProfilePointToGlobalPoint(Face, Position);
        }
        internal ScribeText Clone(ScribePart newParent)
        {
            // MemberwiseClone copies every field, including the rendered size and unit settings.
            // Only the parent link is changed, so the clone's Face resolves through newParent.
            ScribeText clone = (ScribeText)this.MemberwiseClone();
            clone.mParent = newParent;
            return clone;
        }

        /// <summary>
        /// Copies only the name, position, selection, height and angle; the parent, rendered size
        /// and unit settings stay as they are. A null source throws NullReferenceException.
        /// </summary>
        public void CopyFrom(ScribeText otherScribeText)
        {
            Name = otherScribeText.Name;
            Position = otherScribeText.Position;
            Selected = otherScribeText.Selected;
            Height = otherScribeText.Height;
            Angle = otherScribeText.Angle;
        }

        #endregion
    }
}
