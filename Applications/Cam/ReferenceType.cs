using System.Drawing.Drawing2D;
using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.Shared.Geometry;


namespace TALLENEX.Applications.Cam
{
	/// <summary>
	/// Represents the different types of references (of that generate alignment lines).
	/// </summary>
	public enum ReferenceType
	{
		Horizontal = 0,
		Vertical,
		Perpendicular,
		/// <summary>
		/// Count is the number of real reference types, 3, and can be used to size arrays.
		/// </summary>
		Count
	}
}
