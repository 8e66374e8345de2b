/*
 * Holds the shape dimensions of a part for display in a property grid, all under one localized
 * category. Every property is marked ReadOnly(true), so a grid shows these values but does not let
 * the user edit them. Each property uses the category key as its description key, so all of them
 * show the same description text. None of them carries a PropertyOrder attribute, so a
 * PropertySorter would give each one order 0.
 */
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Utility;
using System.ComponentModel;

namespace TALLENEX.Applications.Cam.Controls
{
    public class BaseProperties
    {
        /// <summary>
        /// The caption, category and description come from resource keys and are resolved by the
        /// localized attribute classes, not written here.
        /// </summary>
        [LocalizedCategory("ShapePropertiesCaption"), LocalizedDisplayName("StockSizeCaption")]
        [LocalizedDescription("ShapePropertiesCaption")]
        [ReadOnly(true)]
        public string StockSize { get; set; }





        [LocalizedCategory("ShapePropertiesCaption"), LocalizedDisplayName("ShapeCaption")]
        [LocalizedDescription("ShapePropertiesCaption")]
        [ReadOnly(true)]
        public string Shape { get; set; }
        /// <summary>
        /// Depth and the other dimensions are Length values rather than plain numbers; how they
        /// display depends on the Length type and its converter.
        /// </summary>
        [LocalizedCategory("ShapePropertiesCaption"), LocalizedDisplayName("DepthCaption")]
        [LocalizedDescription("ShapePropertiesCaption")]
        [ReadOnly(true)]
        public Length Depth { get; set; }
        [LocalizedCategory("ShapePropertiesCaption"), LocalizedDisplayName("FlangeThicknessCaption")]
        [LocalizedDescription("ShapePropertiesCaption")]
        [ReadOnly(true)]
        public Length FlangeThickness { get; set; }
        [LocalizedCategory("ShapePropertiesCaption"), LocalizedDisplayName("RootRadiusCaption")]
        [LocalizedDescription("ShapePropertiesCaption")]
        [ReadOnly(true)]
        public Length RootRadius { get; set; }
        [LocalizedCategory("ShapePropertiesCaption"), LocalizedDisplayName("WebThicknessCaption")]
        [LocalizedDescription("ShapePropertiesCaption")]
        [ReadOnly(true)]
        public Length WebThickness { get; set; }
        [LocalizedCategory("ShapePropertiesCaption"), LocalizedDisplayName("WidthCaption")]
        [LocalizedDescription("ShapePropertiesCaption")]
        [ReadOnly(true)]
        public Length Width { get; set; }
    }
}
