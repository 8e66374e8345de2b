/*
 * Four coordinate input modes; None is first, so it is the default value 0.
 */
namespace TALLENEX.Applications.Cam
{
	public enum CoordInputMode
	{
		None,
		RelativeLast,
		RelativeSnap,
		RelativeLint
	}
}
