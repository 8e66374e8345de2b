/*
 * Faces 1 to 4 share FaceType's codes; each inside face is its outer code plus 4, e.g. WebFront 2
 * becomes WebFrontInside 6.
 */
namespace TALLENEX.Applications.Cam
{
	public enum InternalFaceType
	{
		Unknown            = 0,
		TopFlange          = 1,
		WebFront           = 2,
		BottomFlange       = 3,
		WebRear            = 4,
		TopFlangeInside    = 5,
		WebFrontInside     = 6,
		BottomFlangeInside = 7,
		WebRearInside      = 8,
	}
}
