/*
 * Holds the DSTV sheet for a property grid: order, drawing, phase and piece identification, steel
 * quality, piece count, four skew-cut angles and eight reference points, added to the read-only
 * section sizes inherited from BaseProperties. All captions, categories and help texts come from
 * resource keys in the Localized attributes, so the wording shown lives outside this class. Every
 * member is a plain auto-property with no checks. The grid reads and writes the values directly,
 * and the class-level converter decides the row order.
 */
using TALLENEX.Shared.StruCad;
using System.ComponentModel;

namespace TALLENEX.Applications.Cam.Controls
{
    /// <summary>
    /// PropertySorter replaces the grid's default alphabetical order with the PropertyOrder
    /// numbers. Unnumbered properties count as 0.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class DstvProperties : BaseProperties
    {
        /// <summary>
        /// Orders 1 to 6 keep the identification fields in a fixed sequence. Two equal numbers fall
        /// back to sorting by name.
        /// </summary>
        [LocalizedCategory("DstvPropertiesCaption"), LocalizedDisplayName("OrderIdentificationCaption")]
        [LocalizedDescription("DstvPropertiesCaption")]
        [PropertyOrder(1)]
        public string OrderIdentification { get; set; }
        /// <summary>
        /// Identification fields are strings with no length or format check, and any field that is
        /// never set stays null.
        /// </summary>
        [LocalizedCategory("DstvPropertiesCaption"), LocalizedDisplayName("DrawingIdentificationCaption")]
        [LocalizedDescription("DstvPropertiesCaption")]
        [PropertyOrder(2)]
        public string DrawingIdentification { get; set; }
        [LocalizedCategory("DstvPropertiesCaption"), LocalizedDisplayName("PhaseIdentificationCaption")]
        [LocalizedDescription("DstvPropertiesCaption")]
        [PropertyOrder(3)]
        public string PhaseIdentification { get; set; }


        /// <summary>
        /// The numbers 1 to 6 are unique in this category. Reusing one would let sorting by name
        /// decide between the two rows.
        /// </summary>
        [LocalizedCategory("DstvPropertiesCaption"), LocalizedDisplayName("PieceIdentificationCaption")]
        [LocalizedDescription("DstvPropertiesCaption")]
        [PropertyOrder(4)]
        public string PieceIdentification { get; set; }
        /// <summary>
        /// Unlike the inherited section sizes, none of these fields is ReadOnly, so the user can
        /// edit them in the grid.
        /// </summary>
        [LocalizedCategory("DstvPropertiesCaption"), LocalizedDisplayName("SteelQualityCaption")]
        [LocalizedDescription("DstvPropertiesCaption")]
        [PropertyOrder(5)]
        public string SteelQuality { get; set; }
        /// <summary>
        /// Defaults to 0. No attribute sets a range, so zero or a negative count passes through
        /// unchanged.
        /// </summary>
        [LocalizedCategory("DstvPropertiesCaption"), LocalizedDisplayName("QuantityOfPiecesCaption")]
        [LocalizedDescription("DstvPropertiesCaption")]
        [PropertyOrder(6)]
        public int QuantityOfPieces { get; set; }
        /// <summary>
        /// The skew-cut angles use the same numbers, 7 to 10, as on CamProperties, so both sheets
        /// list them in the same sequence.
        /// </summary>
        [LocalizedCategory("DstvPropertiesCaption"), LocalizedDisplayName("SkewCutWebStartCaption")]
        [LocalizedDescription("DstvPropertiesCaption")]
        [TypeConverter(typeof(Shared.Utility.CustomDoubleConverter))]
        [PropertyOrder(7)]
        public double SkewCutAngleWebStart { get; set; }
        /// <summary>
        /// Each angle defaults to 0.0 and has no range limit in this class. CustomDoubleConverter
        /// handles its text form in the grid.
        /// </summary>
        [LocalizedCategory("DstvPropertiesCaption"), LocalizedDisplayName("SkewCutWebEndCaption")]
        [LocalizedDescription("DstvPropertiesCaption")]
        [TypeConverter(typeof(Shared.Utility.CustomDoubleConverter))]
        [PropertyOrder(8)]
        public double SkewCutAngleWebEnd { get; set; }
        /// <summary>
        /// The flange angles follow the web angles because of orders 9 and 10, not because of where
        /// they sit in the file.
        /// </summary>
        [LocalizedCategory("DstvPropertiesCaption"), LocalizedDisplayName("SkewCutFlangeStartCaption")]
        [LocalizedDescription("DstvPropertiesCaption")]
        [TypeConverter(typeof(Shared.Utility.CustomDoubleConverter))]
        [PropertyOrder(9)]
        public double SkewCutAngleFlangeStart { get; set; }
        /// <summary>
        /// Order 10 is the highest number here, so this is the last numbered row in the category.
        /// </summary>
        [LocalizedCategory("DstvPropertiesCaption"), LocalizedDisplayName("SkewCutFlangeEndCaption")]
        [LocalizedDescription("DstvPropertiesCaption")]
        [TypeConverter(typeof(Shared.Utility.CustomDoubleConverter))]
        [PropertyOrder(10)]
        public double SkewCutAngleFlangeEnd { get; set; }





        /// <summary>
        /// Reference-point properties have no PropertyOrder. They sort as order 0 by name, and the
        /// grid groups them under their own category.
        /// </summary>
        [LocalizedCategory("HoleReferencePointsCaption"), LocalizedDisplayName("TopFlangeCaption")]
        [LocalizedDescription("HoleReferencePointsCaption")]
        public DimensionalReference TopFlangeHolesReferencePoint { get; set; }

        /// <summary>
        /// These four share their display-name keys with the contour group below. Only the category
        /// heading tells a hole row from a cut row with the same caption.
        /// </summary>
        [LocalizedCategory("HoleReferencePointsCaption"), LocalizedDisplayName("BottomFlangeCaption")]
        [LocalizedDescription("HoleReferencePointsCaption")]
        public DimensionalReference BottomFlangeHolesReferencePoint { get; set; }

        /// <summary>
        /// No TypeConverter is set on these properties, so the grid shows them through whatever
        /// DimensionalReference itself declares.
        /// </summary>
        [LocalizedCategory("HoleReferencePointsCaption"), LocalizedDisplayName("WebFrontCaption")]
        [LocalizedDescription("HoleReferencePointsCaption")]
        public DimensionalReference WebFrontHolesReferencePoint { get; set; }

        [LocalizedCategory("HoleReferencePointsCaption"), LocalizedDisplayName("WebRearCaption")]
        [LocalizedDescription("HoleReferencePointsCaption")]
        public DimensionalReference WebRearHolesReferencePoint { get; set; }

        /// <summary>
        /// The contour group uses "ContourReferencePoints" as its category and description key,
        /// unlike the "...Caption" keys elsewhere.
        /// </summary>
        [LocalizedCategory("ContourReferencePoints"), LocalizedDisplayName("TopFlangeCaption")]
        [LocalizedDescription("ContourReferencePoints")]
        public DimensionalReference TopFlangeCutsReferencePoint { get; set; }

        /// <summary>
        /// Each cut reference point is a separate property from the hole one for the same face, so
        /// changing one leaves the other as it was.
        /// </summary>
        [LocalizedCategory("ContourReferencePoints"), LocalizedDisplayName("BottomFlangeCaption")]
        [LocalizedDescription("ContourReferencePoints")]
        public DimensionalReference BottomFlangeCutsReferencePoint { get; set; }

        [LocalizedCategory("ContourReferencePoints"), LocalizedDisplayName("WebFrontCaption")]
        [LocalizedDescription("ContourReferencePoints")]
        public DimensionalReference WebFrontCutsReferencePoint { get; set; }

        [LocalizedCategory("ContourReferencePoints"), LocalizedDisplayName("WebRearCaption")]
        [LocalizedDescription("ContourReferencePoints")]
        public DimensionalReference WebRearCutsReferencePoint { get; set; }
    }
}
