namespace TALLENEX.Applications.Cam
{
    /// <summary>
    /// Enumeration that defines the location of the dimension text on the measurement line.
    /// </summary>
    internal enum DimensionTextPosition
    {
        /// <summary>Indicates that the text will be positioned in a straight line along the measurement line.</summary>
        Parallel,

        /// <summary>Indicates that the text will be positioned perpendicular to the measurement line.</summary>
        Perpendicular,

        /// <summary>Text centred on the measured points (used by PieceView.DrawDimension).</summary>
        Centre
    }
}
