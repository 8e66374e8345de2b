/*
 * The two rotation senses: Clockwise (0) and AntiClockwise (1).
 */
namespace TALLENEX.Applications.Cam.Geometry
{
  public enum CurveDirection
  { 
		Clockwise,
    AntiClockwise
  }
}
