namespace TALLENEX.Applications.Cam
{
	internal enum DrawComponentParts: int
	{
		Profiles          = 1    <<  0,
		ProfileOrigins    = 1    <<  1,
		Stamps            = 1    <<  2,
		Scribes           = 1    <<  3,
		Splits            = 1    <<  4,
		Holes             = 1    <<  5,
		Measurements      = 1    <<  6,
		HoleDimensions    = 1    <<  7,
		ProfileDimensions = 1    <<  8,
		FaceNameLabel     = 1    <<  9,
		CopeLabels        = 1    << 10,
		HoleArea          = 1    << 11, // members used by CamControl and CamPrintDocument
		CutProfile        = 1    << 12,
		CutOutsides       = 1    << 13,
		UCS               = 1    << 14,
		/// <summary>
		/// 32767 is every bit from 0 to 14, that is (1 &lt;&lt; 15) - 1. Update it when adding a
		/// part.
		/// </summary>
		All               = 32767
	};
}
