namespace TALLENEX.Applications.Cam
{
    /// <summary>
    /// Enumeration that defines the direction a measurement cherry takes to reference their measurement lines.
    /// </summary>
    internal enum DimensionDirection
    {
        /// <summary>Indicates that the cherry will measure to the top or bottom of the measurement line.</summary>
        Vertical,

        /// <summary>Indicates that the cherry will measure to the left or the right of the measurement line.</summary>
        Horizontal
    }
}
