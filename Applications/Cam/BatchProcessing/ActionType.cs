/*
 * Kinds of batch action, from deletion and parameter changes to extending and cut conversions.
 */
namespace TALLENEX.Applications.Cam.BatchProcessing
{
	public enum ActionType
	{
		Delete,
		ChangeParameter,
		ExtendCentre,
		ExtendLeft,
		ExtendRight,
		CutsToScribes,
		VShapeEndToMitreCutAndMitreScribe
	}
}
