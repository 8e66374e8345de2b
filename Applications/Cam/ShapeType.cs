namespace TALLENEX.Applications.Cam
{
    /// <summary>
	/// Section shape types.
	/// </summary>
	public enum ShapeType
	{
		Unknown                   = 0,
		UniversalBeam             = 1,
		UniversalColumn           = 2,
		RolledSteelJoists         = 3,
		AsymmetricBeamSection     = 4,
		RolledSteelChannels       = 5,
		ParallelFlangeChannels    = 6,
		RightSquareAngle          = 7,
		CircularHollowSection     = 8,
		CircularSection           = 9,
		SquareHollowSection       = 10,
		RectangularHollowSection  = 11,
		TeeSection                = 12,
		FlatSection               = 13
	};
}
