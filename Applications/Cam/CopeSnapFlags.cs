using System;

using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.Shared.Geometry;


namespace TALLENEX.Applications.Cam
{
	/// <summary>
	/// Represents the different allowed modes of snapping to be in when dragging a shape.
	/// </summary>
	[Flags]
	public enum SnapFlags
	{
		None               =      0x000,
		Vertex             =      0x001,
		EdgeIntersection   =      0x002,
		EdgePerpendicular  =      0x004,
		Edge               =      0x008,
		MidPoint           =      0x010,
		AlongAxes          =      0x020,
		Reference          =      0x040,
		End                =      0x080,
      Hole               =      0x100,
      /// <summary>
      /// 0x19f includes Vertex, EdgeIntersection, EdgePerpendicular, Edge, MidPoint, End and Hole,
      /// but leaves out AlongAxes (0x20) and Reference (0x40).
      /// </summary>
      All                =      0x19f
   }

	/// <summary>
	/// Represents the details of a single snap event.
	/// </summary>
	public struct SnapPointReference
	{
		public Vector2 SnapPoint;
		public Vector2 ReferencePoint;
		public ReferenceType ReferenceType;
	}
}
