/*
 * Two batch action operations: set a value equal, or add to it.
 */
namespace TALLENEX.Applications.Cam.BatchProcessing
{
	public enum ActionOperation
	{
		SetEqual,
		Add
	}
}
