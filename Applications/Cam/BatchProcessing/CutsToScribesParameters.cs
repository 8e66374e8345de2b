/*
 * Named settings for the batch action that converts cuts into scribes.
 */
namespace TALLENEX.Applications.Cam.BatchProcessing
{
	public enum CutsToScribesParameters
	{
		DrillHolesAtNotchRoundingRadius,
		DefaultNotchRoundingRadius,
		UseDashedScribeLines
	}
}
