/*
 * Wraps a 2D position in a mutable vertex, and Clone returns a new Vertex2D built from the current
 * position.
 */
using TALLENEX.Shared.Geometry;

namespace TALLENEX.Applications.Cam.Geometry
{
	public class Vertex2D
	{
		private Vector2 mPosition;
		
		public Vertex2D(Vector2 position)
		{
			mPosition = position;
		}

		public Vector2 Position
		{
			get {return mPosition; }
			set { mPosition = value;}
		}

		public Vertex2D Clone()
		{
			return new Vertex2D(mPosition);
		}

		public override string ToString()
		{
			return string.Format("{0} ({1})", GetType().Name, mPosition);
		}
	}
}
