/*
 * Adds the editable manufacturing details of a part to the read-only shape dimensions it inherits,
 * for display in the same property grid. Each property here has a PropertyOrder from 1 to 10, and
 * a PropertySorter uses these numbers to set the row order. Inherited properties without an order
 * get 0, so a PropertySorter lists them first, alphabetically, ahead of these. Apart from
 * UserAttributes, these properties have no ReadOnly attribute, so a grid lets the user edit them.
 */
using TALLENEX.Shared.StruCad;
using System.ComponentModel;

namespace TALLENEX.Applications.Cam.Controls
{
    public class CamProperties : BaseProperties
    {
        /// <summary>
        /// A plain int with no range check, so a grid accepts zero or negative quantities.
        /// </summary>
        [LocalizedCategory("CamPropertiesCaption"), LocalizedDisplayName("QuantityCaption")]
        [LocalizedDescription("CamPropertiesCaption")]
        [PropertyOrder(1)]
        public int Quantity { get; set; }
        [LocalizedCategory("CamPropertiesCaption"), LocalizedDisplayName("GradeCaption")]
        [LocalizedDescription("CamPropertiesCaption")]
        [PropertyOrder(2)]
        public string Grade { get; set; }
        /// <summary>
        /// Read-only, and shown through StringArrayConverter, so the grid row shows an empty text
        /// cell while the array elements can still be expanded.
        /// </summary>
        [LocalizedCategory("CamPropertiesCaption")]
        [LocalizedDisplayName("UserAttributesCaption")]
        [LocalizedDescription("CamPropertiesCaption")]
        [ReadOnly(true)]
        [PropertyOrder(3)]

        [TypeConverter(typeof(StringArrayConverter))]
        public string[] UserAttributes { get; set; }
        /// <summary>
        /// Contract, Mark and Revision take free text; nothing here checks their format.
        /// </summary>
        [LocalizedCategory("CamPropertiesCaption"), LocalizedDisplayName("ContractCaption")]
        [LocalizedDescription("CamPropertiesCaption")]
        [PropertyOrder(4)]
        public string Contract { get; set; }
        [LocalizedCategory("CamPropertiesCaption"), LocalizedDisplayName("MarkCaption")]
        [LocalizedDescription("CamPropertiesCaption")]
        [PropertyOrder(5)]
        public string Mark { get; set; }
        [LocalizedCategory("CamPropertiesCaption"), LocalizedDisplayName("RevisionCaption")]
        [LocalizedDescription("CamPropertiesCaption")]
        [PropertyOrder(6)]
        public string Revision { get; set; }
        /// <summary>
        /// The four skew cut angles format and parse through CustomDoubleConverter instead of the
        /// default double converter, with orders 7 to 10.
        /// </summary>
        [LocalizedCategory("CamPropertiesCaption"), LocalizedDisplayName("SkewCutWebStartCaption")]
        [LocalizedDescription("CamPropertiesCaption")]
        [TypeConverter(typeof(Shared.Utility.CustomDoubleConverter))]
        [PropertyOrder(7)]
        public double SkewCutAngleWebStart { get; set; }       
        [LocalizedCategory("CamPropertiesCaption"), LocalizedDisplayName("SkewCutWebEndCaption")]
        [LocalizedDescription("CamPropertiesCaption")]
        [TypeConverter(typeof(Shared.Utility.CustomDoubleConverter))]
        [PropertyOrder(8)]
        public double SkewCutAngleWebEnd { get; set; }       
        [LocalizedCategory("CamPropertiesCaption"), LocalizedDisplayName("SkewCutFlangeStartCaption")]
        [LocalizedDescription("CamPropertiesCaption")]
        [TypeConverter(typeof(Shared.Utility.CustomDoubleConverter))]
        [PropertyOrder(9)]
        public double SkewCutAngleFlangeStart { get; set; }        
        [LocalizedCategory("CamPropertiesCaption"), LocalizedDisplayName("SkewCutFlangeEndCaption")]
        [LocalizedDescription("CamPropertiesCaption")]
        [TypeConverter(typeof(Shared.Utility.CustomDoubleConverter))]
        [PropertyOrder(10)]
        public double SkewCutAngleFlangeEnd { get; set; }    
    }
}
