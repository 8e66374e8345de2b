/*
 * The six comparison operators that a batch filter can apply.
 */
namespace TALLENEX.Applications.Cam.BatchProcessing
{
	public enum FilterOperation
	{
		EqualTo,
		NotEqualTo,
		GreaterThan,
		GreaterThanOrEqualTo,
		LessThan,
		LessThanOrEqualTo
	}
}
