using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.Applications.Cam.Controls;

namespace TALLENEX.Applications.Cam
{
    /// <summary>
	/// The possible FaceTypes that a geometric component can occupy.  Complex (I-BEAM) profiles have
	/// 4 faces: Top Flange, Web Front, Bot Flange, and Web Rear.
	/// Using the FaceType enum allows strong linkages between components (by passing around a FaceType)
	/// for the cases when the calling function doesn't know the class of the feature.
	/// e.g. Laser.AddFeature(componentFaceType, ...) with componentFaceType being FaceType.TopFlange
    /// </summary>
	public enum FaceType
	{
		/// <summary>
		/// The numbering matches the first four values of InternalFaceType.
		/// </summary>
		Unknown    = 0,
		TopFlange  = 1,
		WebFront   = 2,
		BotFlange  = 3,
		WebRear    = 4
	}
}
