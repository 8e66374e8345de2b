/*
 * Measurement orientations: Aligned 0, Horizontal 1, Vertical 2.
 */
namespace TALLENEX.Applications.Cam
{
	public enum MeasurementType
	{
		Aligned = 0,
		Horizontal,
		Vertical
	}
}
