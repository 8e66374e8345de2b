/*
 * DSTV shape codes, each a distinct power of two from 1 to 256.
 */
namespace TALLENEX.Applications.Cam
{
	public enum DSTVShapeType
	{
		Unknown = 1,
		I = 2,
		U = 4,
		L = 8,
		RO = 16,
		RU = 32,
		M = 64,
		T = 128,
		B = 256
    }
}
