/*
 * The two axes, X and Y, for a chop or extend operation.
 */
namespace TALLENEX.Applications.Cam
{
	public enum ChopExtendDirection
	{
		X,
		Y
	}
}
