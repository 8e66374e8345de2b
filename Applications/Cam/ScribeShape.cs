/*
 * Four scribe outline shapes, numbered 0 to 3; Rectangle is the default value.
 */
namespace TALLENEX.Applications.Cam
{
	public enum ScribeShape
	{
		Rectangle = 0,
		SingleCorner = 1,
		DiagonalCorners = 2,
		FourCorners = 3
                    
	};
}
