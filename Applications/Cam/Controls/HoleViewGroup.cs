/*
 * Describes a hole that is the base of a hole array. It keeps the ordering axis, the horizontal
 * and vertical alignment and a collection of array components on top of the hole data it copies
 * from a HoleView. ResetArrays puts these array settings back to their defaults. Clone copies the
 * settings and clones each component one by one.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Geometry;
using System.ComponentModel;
using TALLENEX.Shared.Utility;
using TALLENEX.Shared.Controls;
using System.Drawing.Design;

namespace TALLENEX.Applications.Cam.Controls
{
    public class HoleViewGroup : HoleView
    {
        #region Static Members

        public static double _defaultHoleDiameter = 22;
        /// <summary>
        /// Static initializers run once, in order, so both spacings start at 2 × 22 = 44. Assigning
        /// a new _defaultHoleDiameter later does not change either spacing.
        /// </summary>
        public static double _defaultHoleSpacingX = 2 * _defaultHoleDiameter;
        public static double _defaultHoleSpacingY = 2 * _defaultHoleDiameter;

        #endregion

        #region Enumeradores

        public enum ArrayOrderAxis
        {
            XAxis, YAxis
        }

        public enum HorizontalAlignment
        {
            Left, Right
        }

        public enum VerticalAlignment
        {
            Top, Bot
        }
        #endregion

        #region constructor

        /// <summary>
        /// Passes the source hole's face, type, diameter, positions, depth and head data to the
        /// base constructor. The units and precision are copied after that. The new group starts
        /// with an empty component collection.
        /// </summary>
        public HoleViewGroup(PieceView pieceView, HoleView hole) : base(pieceView, hole.Face, hole.HoleType,
            hole.Diameter, hole.Position, hole.SlotEndPosition, hole.Depth, hole.HeadDiameter, hole.CountersunkBored)
        {
            Units = hole.Units;
            ImperialPrecision = hole.ImperialPrecision;

            mComponentsCollection = new HoleArrayCollection();
        }

        #endregion

        #region Propriedades
        /// <summary>
        /// Unset enum fields start at their first members: XAxis, Left and Top. These are the same
        /// values ResetArrays assigns.
        /// </summary>
        private ArrayOrderAxis mArrayOrderAxis;
        private HorizontalAlignment mHorizontalAlignment;
        private VerticalAlignment mVerticalAlignment;

        [ReadOnly(false)]
        [LocalizedDisplayName("HoleArraysOrderAxisCaption")]
        [LocalizedDescription("HoleArraysOrderAxisDescriptionCaption")]
        [Slot(true)]
        [TypeConverter(typeof (LocalizedEnumTypeConverter))]
        [StandardHole(true)]
        [CountersunkHole(true)]
        [BlindHole(true)]
        [LocalizedCategory("HoleArrayPropertiesCaption")]
        public ArrayOrderAxis ArrayOrderingAxis
        {
            get { return mArrayOrderAxis; }
            set { mArrayOrderAxis = value; }
        }

        /// <summary>
        /// Browsable(false) keeps both alignment settings out of the property grid, so only code
        /// can change them.
        /// </summary>
        [TypeConverter(typeof(LocalizedEnumTypeConverter))]
        [ReadOnly(false)]
        [Browsable(false)]
        public HorizontalAlignment ArrayHorizontalAlignment
        {
            get { return mHorizontalAlignment; }
            set { mHorizontalAlignment = value; }
        }

        [TypeConverter(typeof(LocalizedEnumTypeConverter))]
        [ReadOnly(false)]
        [Browsable(false)]
        public VerticalAlignment ArrayVerticalAlignment
        {
            get { return mVerticalAlignment; }
            set { mVerticalAlignment = value; }
        }

        private HoleArrayCollection mComponentsCollection;

        [ReadOnly(false)]
        [TypeConverter(typeof(HoleArrayConverter))]
        [StandardHole(true)]
        [CountersunkHole(true)]
        [BlindHole(true)]
        [Slot(true)]
        [LocalizedCategory("HoleArrayPropertiesCaption")]
        [LocalizedDisplayName("HoleArraysCaption")]
        [LocalizedDescription("HoleArraysDescriptionCaption")]
        public HoleArrayCollection ComponentsCollection
        {
            get
            {
                return mComponentsCollection;
            }
        }

        #endregion

        [Browsable(false)]
        public void ResetArrays()
        {
            mArrayOrderAxis = ArrayOrderAxis.XAxis;
            mHorizontalAlignment = HorizontalAlignment.Left;
            mVerticalAlignment = VerticalAlignment.Top;
            mComponentsCollection = new HoleArrayCollection();
        }

        public HoleViewGroup Clone()
        {
            HoleViewGroup newHole = new HoleViewGroup(this.ParentPiece, this);
            newHole.Units = Units;
            newHole.ImperialPrecision = ImperialPrecision;

            newHole.mArrayOrderAxis = mArrayOrderAxis;
            newHole.mHorizontalAlignment = mHorizontalAlignment;
            newHole.mVerticalAlignment = mVerticalAlignment;

            newHole.mComponentsCollection = new HoleArrayCollection();
            // Each component is cloned rather than shared, so editing the copy's components leaves
            // the original's untouched.
            foreach (HoleArrayComponent item in mComponentsCollection)
            {
                newHole.mComponentsCollection.Add(item.Clone());
            }

            return newHole;
        }

        #region Members

        /// <summary>
        /// Holds HoleView objects grouped as a list of lists and starts empty. Clone does not copy
        /// it, so a clone starts with an empty list.
        /// </summary>
        private List<List<HoleView>> mCreatedHoles = new List<List<HoleView>>();

        #endregion
    }
}
