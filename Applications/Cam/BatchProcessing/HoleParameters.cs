/*
 * Hole properties, from type to face, that batch rules can refer to.
 */
namespace TALLENEX.Applications.Cam.BatchProcessing
{
	public enum HoleParameters
	{
		HoleType,
		Diameter,
		PositionX,
		PositionY,
		SlotLength,
		SlotAngle,
		Face
	}
}
