/*
 * The two logical operators, And and Or, for joining batch filters.
 */
namespace TALLENEX.Applications.Cam.BatchProcessing
{
	public enum LogicalOperation
	{
		And,
		Or
	}
}
