namespace TALLENEX.Applications.Cam
{
	/// <summary>
	/// Represents the different types of snap that can occur when dragging a shape.
	/// </summary>
	public enum SnapType
	{
		/// <summary>
		/// The members follow the same order as SnapFlags, each flag bit standing for one snap
		/// type.
		/// </summary>
		None,
		Vertex,
		EdgeIntersection,
		EdgePerpendicular,
		Edge,
		MidPoint,
		AlongAxes,
		Reference,
		End,
      Hole
   }
}
