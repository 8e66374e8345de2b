/*
 * Profile sides with bit values 1, 2, 4 and 8, the same codes as CopeSide.
 */
namespace TALLENEX.Applications.Cam
{
	public enum ProfileSide
	{
		Unknown = 0,
		Left = 1,
		Right = 2,
		Top = 4,
		Bot = 8
    }
}
