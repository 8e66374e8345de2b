/*
 * Holds an editable copy of one weld's settings for a property grid: the constructor or
 * UpdateFromWeld pulls values from SelectedWeld, the grid edits the properties, and ApplyTo pushes
 * them onto a weld. Each side's line settings live in a nested LineData, which copies to and from
 * Weld.WeldLine by matching property names through reflection. Length properties are shown and
 * parsed by UnitsLengthConverter. That converter reads the static _LengthUnits and
 * _ImperialPrecision, so one setting covers every instance and takes effect the next time a value
 * is converted.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using TALLENEX.Shared.Utility;

namespace TALLENEX.Applications.StruWalker.Controls.Welding
{
    /// <summary>
    /// What the weld property sheet edits: a copy of the selected weld's data (or, with no weld,
    /// the data new welds are made from). The sheet's edits are applied to the weld by the caller.
    /// </summary>
    public class WeldInputData
    {
        public WeldInputData(Weld weld)
        {
            // Above and Below must exist before UpdateFromWeld runs, because it copies into them
            // rather than replacing them. With no weld, Sides starts at Above and every other
            // property keeps its type default.
            SelectedWeld = weld;
            Above = new LineData();
            Below = new LineData();
            Sides = Weld.WeldLinePositionEnum.Above;
            if (weld != null)
            {
                UpdateFromWeld();
            }
        }

        /// <summary>Units the sheet shows lengths in.</summary>
        public static UnitsOfMeasurement _LengthUnits { get; set; }

        /// <summary>
        /// Precision handed to Length.ToString by UnitsLengthConverter; 0, the value of an unset
        /// static, falls back to Length.DefaultImperialPrecision.
        /// </summary>
        public static int _ImperialPrecision { get; set; }

        /// <summary>
        /// Hidden from the property grid. It is null when the data is for new welds, and
        /// UpdateFromWeld dereferences it, so that method must only be called when a weld is set.
        /// </summary>
        [Browsable(false)]
        public Weld SelectedWeld { get; private set; }

        public Weld.WeldStandard Standard { get; set; }
        public Weld.WeldStatusEnum Status { get; set; }
        public string ReferenceText { get; set; }
        public bool ShopWeld { get; set; }
        public bool Around { get; set; }
        public bool Stitch { get; set; }
        public Weld.WeldLinePositionEnum Sides { get; set; }
        public Weld.WeldElectrodeClassificationEnum ElectrodeClassification { get; set; }
        public Weld.WeldFinishEnum Finish { get; set; }
        public Weld.WeldNDTInspectionEnum NDTInspection { get; set; }
        [TypeConverter(typeof(UnitsLengthConverter))]
        public Length RootFace { get; set; }
        [TypeConverter(typeof(UnitsLengthConverter))]
        public Length RootOpening { get; set; }
        public LineData Above { get; private set; }
        public LineData Below { get; private set; }

        /// <summary>Copies the selected weld's current data.</summary>
        public void UpdateFromWeld()
        {
            // Scalar values are assigned, but Above and Below are filled in place, so any
            // references already held to those two objects stay valid and see the new values.
            Weld weld = SelectedWeld;
            Standard = weld.Standard;
            Status = weld.Status;
            ReferenceText = weld.ReferenceText;
            ShopWeld = weld.ShopWeld;
            Around = weld.Around;
            Stitch = weld.Stitch;
            Sides = weld.Sides;
            ElectrodeClassification = weld.ElectrodeClassification;
            Finish = weld.Finish;
            NDTInspection = weld.NDTInspection;
            RootFace = weld.RootFace;
            RootOpening = weld.RootOpening;
            Above.CopyFrom(weld.Above);
            Below.CopyFrom(weld.Below);
        }

        /// <summary>Gives a new weld this data.</summary>
        public void ApplyTo(Weld weld)
        {
            // Status is not written here even though UpdateFromWeld reads it, so the target weld
            // keeps its own Status.
            weld.Standard = Standard;
            weld.ReferenceText = ReferenceText;
            weld.ShopWeld = ShopWeld;
            weld.Around = Around;
            weld.Stitch = Stitch;
            weld.Sides = Sides;
            weld.ElectrodeClassification = ElectrodeClassification;
            weld.Finish = Finish;
            weld.NDTInspection = NDTInspection;
            weld.RootFace = RootFace;
            weld.RootOpening = RootOpening;
            // The weld's own line objects are filled in place, so weld.Above and weld.Below must
            // already exist.
            Above.CopyTo(weld.Above);
            Below.CopyTo(weld.Below);
        }

        /// <summary>
        /// ExpandableObjectConverter lets a property grid expand each side into its own properties,
        /// with ToString supplying the collapsed row text.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class LineData
        {
            public Weld.WeldTypeEnum WeldType { get; set; }
            public Weld.WeldSizeDefinitionEnum SizeDefinition { get; set; }
            [TypeConverter(typeof(UnitsLengthConverter))]
            public Length Size { get; set; }
            public double GrooveAngle { get; set; }
            public Weld.WeldContourEnum Contour { get; set; }
            [TypeConverter(typeof(UnitsLengthConverter))]
            public Length EffectiveThroat { get; set; }
            public Weld.WeldProcessEnum WeldProcess { get; set; }
            [TypeConverter(typeof(UnitsLengthConverter))]
            public Length StitchLength { get; set; }
            [TypeConverter(typeof(UnitsLengthConverter))]
            public Length StitchPitch { get; set; }
            [TypeConverter(typeof(UnitsLengthConverter))]
            public Length StitchOffset { get; set; }
            [TypeConverter(typeof(UnitsLengthConverter))]
            public Length Length { get; set; }

            /// <summary>
            /// Copies by name: for each LineData property, the Weld.WeldLine property with the same
            /// name is read and its value set here. A property added to LineData needs a same-named
            /// property of a compatible type on Weld.WeldLine, or GetProperty returns null and the
            /// copy throws.
            /// </summary>
            internal void CopyFrom(Weld.WeldLine line)
            {
                foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(this))
                {
                    property.SetValue(this, typeof(Weld.WeldLine).GetProperty(property.Name).GetValue(line, null));
                }
            }

            internal void CopyTo(Weld.WeldLine line)
            {
                foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(this))
                {
                    // Reverse of CopyFrom, so each matching Weld.WeldLine property must also have
                    // a setter.
                    typeof(Weld.WeldLine).GetProperty(property.Name).SetValue(line, property.GetValue(this), null);
                }
            }

            public override string ToString()
            {
                return WeldType.ToString();
            }
        }

        /// <summary>Shows and reads lengths in the sheet's units.</summary>
        public class UnitsLengthConverter : TypeConverter
        {
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
            }

            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            {
                Length length;
                if (value is string)
                {
                    // Text is always read in the current _LengthUnits; the culture argument is not
                    // used.
                    if (Length.TryParse((string)value, _LengthUnits, out length))
                    {
                        return length;
                    }
                    // Text that does not parse throws FormatException instead of producing a
                    // value.
                    throw new FormatException("Not a length: " + value);
                }
                return base.ConvertFrom(context, culture, value);
            }

            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                // Only Length-to-string conversion uses the sheet's units and precision; every
                // other conversion goes to the base TypeConverter.
                if (destinationType == typeof(string) && value is Length)
                {
                    return ((Length)value).ToString(_LengthUnits, _ImperialPrecision == 0 ? Length.DefaultImperialPrecision : _ImperialPrecision);
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }
    }
}
