using TALLENEX.Applications.Cam.Geometry;

namespace TALLENEX.Applications.Cam.Drawing
{
	/// <summary>
	/// Represents the different possible positions within a hole (and where the origin is located).
	/// </summary>
	[System.ComponentModel.TypeConverter(typeof(CamLocalizedEnumTypeConverter))]
	public enum HoleOrigin
	{
     Near,
     Centre,
     Far
  }
}
