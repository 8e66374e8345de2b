/*
 * Cope sides use single bit values 1, 2, 4 and 8; CopeSpan Full (3) equals Top plus Bot.
 */
namespace TALLENEX.Applications.Cam
{
	public enum CopeSide
	{
		Unknown = 0,
		Left = 1,
		Right = 2,
		Top = 4,
		Bot = 8
	}


	public enum CopeSpan
	{
		Unknown = 0,
		Top = 1,
		Bot = 2,
		Full = 3,
		Mid = 4
	}
}
