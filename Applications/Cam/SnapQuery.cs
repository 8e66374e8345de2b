using TALLENEX.Shared.Geometry;


namespace TALLENEX.Applications.Cam
{
	/// <summary>
	/// Carries one snap lookup: the mouse position in, and the snapped position, alignment
	/// references and snap kind out. Null fields mean no snap or reference was found.
	/// </summary>
	public class SnapQuery
	{
		public Vector2? OriginalPosition;
		public Vector2 MousePosition;

		public Vector2? SnapPosition;
		public Vector2? HorizontalReference;
		public Vector2? VerticalReference;
		public Vector2? PerpendicularReference;

		public SnapType SnapType;

    }
}
