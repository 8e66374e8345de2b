using TALLENEX.Applications.Cam.Geometry;

namespace TALLENEX.Applications.Cam
{
    [System.ComponentModel.TypeConverter(typeof(CamLocalizedEnumTypeConverter))]
    public enum DimensionalReference
    {
        /// <summary>
        /// Default dimensional reference between intersecting shapes
        /// </summary>
        Default,

        /// <summary>
        /// Dimensional references between shapes is the top of each shapes
        /// </summary>
        Top,

        /// <summary>
        /// Dimensional references between shapes is the centre of each shapes
        /// </summary>
        Centre,

        /// <summary>
        /// Dimensional references between shapes is the bottom of each shapes
        /// </summary>
        Bottom
    }
}
