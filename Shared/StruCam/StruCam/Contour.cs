using System;
using System.Collections.Generic;
using TALLENEX.Shared.Geometry;

namespace TALLENEX.StruCam
{
	/// <summary>
	/// A chain of line and arc edges on a face.
	/// </summary>
	[Serializable]
	public class Contour
	{
		private const double DegreesPerTessellationStep = 10.0;

		private readonly Piece mPiece;
		private List<ContourEdge> mEdges = new List<ContourEdge>();

		protected Contour(Piece piece, Face face)
		{
			mPiece = piece;
			Face = face;
		}

		public Face Face { get; set; }

		public List<ContourEdge> Edges
		{
			get { return mEdges; }
		}

		public void AddEdge(ContourEdge edge)
		{
			mEdges.Add(edge);
		}

		/// <summary>
		/// Deep copy, edges included.
		/// </summary>
		public Contour Clone()
		{
			Contour copy = (Contour)MemberwiseClone();
			copy.mEdges = mEdges.ConvertAll(e => e.Clone());
			return copy;
		}

		/// <summary>
		/// Mirrors X about the piece length. With keepWinding the edge order is reversed as well,
		/// so the contour keeps its turning sense.
		/// </summary>
		public void FlipInFaceXAxis(bool keepWinding)
		{
			Mirror(true, mPiece.Length, keepWinding);
		}

		/// <summary>
		/// Mirrors Y about the face height (section depth on webs, width on flanges).
		/// </summary>
		public void FlipInFaceYAxis(bool keepWinding)
		{
			Mirror(false, mPiece.GetFaceDepth(Face), keepWinding);
		}

		/// <summary>
		/// Reverses the traversal: edge order, each edge's ends and each arc's direction.
		/// </summary>
		public void FlipDirection()
		{
			mEdges.Reverse();
			foreach (ContourEdge edge in mEdges)
			{
				Vector2 start = edge.Start;
				edge.Start = edge.End;
				edge.End = start;
				ContourArcEdge arc = edge as ContourArcEdge;
				if (arc != null)
				{
					arc.Direction = Opposite(arc.Direction);
				}
			}
		}

		/// <summary>
		/// Points along the contour; arcs are split into steps of at most 10 degrees.
		/// </summary>
		public List<Vector2> GetTessellatedPoints()
		{
			List<Vector2> points = new List<Vector2>();
			foreach (ContourEdge edge in mEdges)
			{
				if (points.Count == 0)
				{
					points.Add(edge.Start);
				}

				ContourArcEdge arc = edge as ContourArcEdge;
				if (arc != null)
				{
					int steps = Math.Max(1, (int)Math.Ceiling(Math.Abs(arc.SweepRadians) * 180.0 / Math.PI / DegreesPerTessellationStep));
					for (int i = 1; i < steps; i++)
					{
						points.Add(arc.GetPositionAlongEdge((double)i / steps));
					}
				}
				points.Add(edge.End);
			}
			return points;
		}

		internal static ArcDirection Opposite(ArcDirection direction)
		{
			return direction == ArcDirection.Clockwise ? ArcDirection.AntiClockwise : ArcDirection.Clockwise;
		}

		private void Mirror(bool inX, double size, bool keepWinding)
		{
			foreach (ContourEdge edge in mEdges)
			{
				edge.Start = MirrorPoint(edge.Start, inX, size);
				edge.End = MirrorPoint(edge.End, inX, size);
				ContourArcEdge arc = edge as ContourArcEdge;
				if (arc != null)
				{
					arc.Centre = MirrorPoint(arc.Centre, inX, size);
					arc.Direction = Opposite(arc.Direction);
				}
			}

			if (keepWinding)
			{
				FlipDirection();
			}
		}

		private static Vector2 MirrorPoint(Vector2 point, bool inX, double size)
		{
			return inX ? new Vector2(size - point.X, point.Y) : new Vector2(point.X, size - point.Y);
		}
	}

	/// <summary>
	/// A scribed (marked) contour with the DSTV reference its dimensions are taken from.
	/// </summary>
	[Serializable]
	public class ScribeContour : Contour
	{
		public ScribeContour(Piece piece, Face face, DimensionReference dimensionReference)
			: base(piece, face)
		{
			DstvDimensionalReference = dimensionReference;
		}

		public DimensionReference DstvDimensionalReference { get; set; }

		public void SetEdge(int index, ContourEdge edge)
		{
			Edges[index] = edge;
		}

		public void RemoveAllEdges()
		{
			Edges.Clear();
		}
	}

	/// <summary>
	/// A straight edge.
	/// </summary>
	[Serializable]
	public class ContourEdge
	{
		public ContourEdge(Vector2 start, Vector2 end)
		{
			Start = start;
			End = end;
		}

		public Vector2 Start { get; set; }
		public Vector2 End { get; set; }

		public Vector2 DirectionVector
		{
			get { return End - Start; }
		}

		public virtual bool IsArc
		{
			get { return false; }
		}

		/// <summary>
		/// Point at parameter t (0 = Start, 1 = End).
		/// </summary>
		public virtual Vector2 GetPositionAlongEdge(double t)
		{
			return Start + (End - Start) * t;
		}

		public ContourEdge Clone()
		{
			return (ContourEdge)MemberwiseClone();
		}
	}

	/// <summary>
	/// A circular arc from Start to End about Centre, turning in Direction (Y up).
	/// </summary>
	[Serializable]
	public class ContourArcEdge : ContourEdge
	{
		public ContourArcEdge(Vector2 start, Vector2 end, Vector2 centre, ArcDirection direction)
			: base(start, end)
		{
			Centre = centre;
			Direction = direction;
		}

		public Vector2 Centre { get; set; }
		public ArcDirection Direction { get; set; }

		public override bool IsArc
		{
			get { return true; }
		}

		/// <summary>
		/// Signed swept angle: positive anticlockwise; a closed arc sweeps a full turn.
		/// </summary>
		internal double SweepRadians
		{
			get
			{
				double a0 = Math.Atan2(Start.Y - Centre.Y, Start.X - Centre.X);
				double a1 = Math.Atan2(End.Y - Centre.Y, End.X - Centre.X);
				double sweep = a1 - a0;
				if (Direction == ArcDirection.AntiClockwise)
				{
					while (sweep <= 1e-12)
					{
						sweep += 2 * Math.PI;
					}
				}
				else
				{
					while (sweep >= -1e-12)
					{
						sweep -= 2 * Math.PI;
					}
				}
				return sweep;
			}
		}

		public override Vector2 GetPositionAlongEdge(double t)
		{
			double radius = (Start - Centre).Length();
			double angle = Math.Atan2(Start.Y - Centre.Y, Start.X - Centre.X) + SweepRadians * t;
			return new Vector2(Centre.X + radius * Math.Cos(angle), Centre.Y + radius * Math.Sin(angle));
		}
	}
}
