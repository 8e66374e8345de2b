using TALLENEX.Applications.Cam.Controls;
using System.Drawing.Design;
using System.Windows.Forms;
using TALLENEX.Shared.Utility;
using TALLENEX.Shared.StruCad;
using System.ComponentModel;

namespace TALLENEX.Applications.Cam.Drawing
{
    #region CreateHoleView

    /// <summary>
    /// Represents a dialog properties view of a hole.
    /// </summary>
    /// <remarks> This class is identical to the HoleView class in all ways save for: 
    /// the use of the HoleCentreInX and HoleCentreInY properties instead of the 
    /// PitchArray property, and the addition of a CentreY property.
    /// <para>This class type is used when creating a new hole
    /// by dialog. </para>
    /// <para>As a property grid hole drawings are capable of previewing
    /// user changes and also have special constraints applied to their properties for
    /// data entry errors.</para></remarks>
    [TypeConverter(typeof(PropertySorter))]
    public class CreateHoleView : HoleView
    {
        /// <summary>
        /// Starts false in the constructor; its setter also toggles the read-only state of
        /// PositionY, so the two must stay in step.
        /// </summary>
        private bool mCentreY;
        /// <summary>
        /// Both pitch lists start empty in the constructor rather than copied from the source hole,
        /// so a new pattern begins with no separations.
        /// </summary>
        PitchList mSeperationInX;
        PitchList mSeperationInY;
        /// <summary>
        /// Kept to reach the piece's section dimensions when CentreY is switched on.
        /// </summary>
        CamControl mCamControl;
      
        /// <summary>
        /// Initializes a new instance of the <see cref="CreateHoleView"/> class.
        /// </summary>
        /// <param name="camControl">The camControl.</param>
        public CreateHoleView(CamControl camControl, HoleView hole) 
            : base(camControl.PieceView,
            hole.Face,
            hole.HoleType,
            hole.Diameter,
            hole.Position,
            hole.SlotEndPosition,
            hole.Depth,
            hole.HeadDiameter,
            hole.CountersunkBored)
        {
            // Must be assigned before CentreY is set below, because the setter reads mCamControl
            // when the value is true.
            mCamControl = camControl;
            
            // Units and precision are copied after the base call, which does not take them, so the
            // new view displays lengths the same way as the source hole.
            this.Units = hole.Units;
            this.ImperialPrecision = hole.ImperialPrecision;

            // Going through the setter rather than the field also resets the shared ReadOnly
            // attribute on PositionY to false.
            this.CentreY = false;
            mSeperationInX = new PitchList();
            mSeperationInY = new PitchList();
        }

        /// <summary>
        /// Gets or sets the seperation of the first and last hole centres in X
        /// for a hole diamond, rectangle or arc pattern.
        /// </summary>
        /// <value>The <see cref="TALLENEX.Applications.Cam.PitchList"/> representing the seperation of the first and last hole centres in X
        /// for a hole diamond, rectangle or arc pattern.</value>
        /// <remarks>This property is only visible in the dialog properties view.
        /// For the Diamond type holes this property represents the holes centre for the x seperation and the y seperation. 
        /// For the Rectangle type holes this property represents the holes seperation along the x axis.
        /// This could equally be set to the chord length of an Arc.</remarks>
        [LocalizedCategory("HoleArrayPropertiesCaption")]
        [TALLENEX.Applications.Cam.Controls.PropertyOrder(1)]
        [SlotAttribute(true), StandardHoleAttribute(true), CountersunkHoleAttribute(true), BlindHoleAttribute(true)]
        [LocalizedDescription("HoleCentresInXDescriptionCaption")]
        [LocalizedDisplayName("HoleCentresInXCaption")]
        [TypeConverter(typeof(PitchListConverter))]
        [Editor(typeof(PitchListEditor), typeof(UITypeEditor))]
        [ReadOnly(false)]
        public PitchList HoleCentresInX
        {
            get
            {
                return mSeperationInX;
            }
            set
            {
                mSeperationInX = value;
            }
        }

        /// <summary>
        /// Gets or sets the seperation of the first and last hole centres in Y.
        /// </summary>
        /// <value>The <see cref="TALLENEX.Applications.Cam.PitchList"/> representing the seperation of the first and last hole centres in Y,
        /// for a hole diamond, rectangle or arc pattern.</value>
        /// <remarks>This property is only visible in the dialog properties view.
        /// For the Diamond type holes this property represents the holes centre for the x seperation and the y seperation. 
        /// For the Rectangle type holes this property represents the holes seperation along the y axis.
        /// This could equally be set to the chord length of an Arc.</remarks>
        [Editor(typeof(PitchListEditor), typeof(UITypeEditor))]
        [TALLENEX.Applications.Cam.Controls.PropertyOrder(3)]
        [SlotAttribute(true), StandardHoleAttribute(true), CountersunkHoleAttribute(true), BlindHoleAttribute(true)]
        [LocalizedCategory("HoleArrayPropertiesCaption")]
        [LocalizedDisplayName("HoleCentresInYCaption")]
        [LocalizedDescription("HoleCentresInYDescriptionCaption")]
        [TypeConverter(typeof(PitchListConverter))]
        [ReadOnly(false)]
        public PitchList HoleCentresInY
        {
            get
            {
                return mSeperationInY;
            }
            set
            {
                mSeperationInY = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Y position of 
        /// the Pieces holes are calculated from the web or flange
        /// centreline.
        /// </summary>
        /// <remarks>Setting this value to true will calculate the
        /// hole centre offset from the web or flange centreline.
        /// It also sets the fixed value of <see cref="HoleView.PositionY"/>, 
        /// to the hole centre offset from the web or flange centreline.
        /// The value of PositionY is changed from ReadOnly to ReadWrite.  
        /// <para>Setting it to False sets the value of PositionY back to 
        /// ReadOnly.</para></remarks>
        [BlindHoleAttribute(true)]
        [TALLENEX.Applications.Cam.Controls.PropertyOrder(4)]
        [LocalizedDisplayName("CentreYCaption")]
        [LocalizedCategory("HoleArrayPropertiesCaption")]
        [LocalizedDescription("CentreYDescriptionCaption")]
        [SlotAttribute(true), StandardHoleAttribute(true), CountersunkHoleAttribute(true)]
        [TypeConverter(typeof(YesNoLocalizedBooleanTypeConverter))]
        [ReadOnly(false)]
        [RefreshProperties(RefreshProperties.All)]
        public bool CentreY
        {
            get
            {
                return mCentreY;
            }
            set
            {
                mCentreY = value;

                // Only the true branch moves PositionY; setting false leaves the last value in
                // place.
                if (mCentreY)
                {
                    // Stays 0 for any face not listed, so PositionY becomes 0 on such faces.
                    double sectionDepth = 0;

                    // Web faces centre across the section depth, flange faces across the width;
                    // for example a depth of 300 gives PositionY 150.
                    if (this.Face == FaceType.WebRear)
                    {
                        sectionDepth = mCamControl.PieceView.OriginalPiece.Section.Depth;
                    }
                    else if (this.Face == FaceType.BotFlange)
                    {
                        sectionDepth = mCamControl.PieceView.OriginalPiece.Section.Width;
                    }
                    else if (this.Face == FaceType.WebFront)
                    {
                        sectionDepth = mCamControl.PieceView.OriginalPiece.Section.Depth;
                    }
                    else if (this.Face == FaceType.TopFlange)
                    {
                        sectionDepth = mCamControl.PieceView.OriginalPiece.Section.Width;
                    }

                    this.PositionY = 0.5 * sectionDepth;

                } // if ( mCentreY ) ...

                // ReadOnlyAttribute has no public setter, so its private isReadOnly field is
                // written by reflection to flip the grid's editing state at run time.
                PropertyDescriptor descriptor = TypeDescriptor.GetProperties(this.GetType())["PositionY"];
                // The attribute instance comes from TypeDescriptor and may be shared by every
                // object of this type, so the change can reach other views too.
                ReadOnlyAttribute attribute = (ReadOnlyAttribute)descriptor.Attributes[typeof(ReadOnlyAttribute)];
                System.Reflection.FieldInfo isReadOnly = attribute.GetType().GetField("isReadOnly", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                // Written on both true and false, so the flag always matches mCentreY after a set;
                // RefreshProperties.All makes the grid redraw to show it.
                isReadOnly.SetValue(attribute, mCentreY);

            } // set ...

        } // public bool CentreY ...

    } // CreateHoleView ...
    
    #endregion CreateHoleView

} // TALLENEX.Applications.Cam.Drawing
