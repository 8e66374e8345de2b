using System;
using System.Collections.Generic;

namespace TALLENEX.StruCam
{
	/// <summary>
	/// One closed cut contour on a face (DSTV AK = outside, IK = inside).
	/// </summary>
	[Serializable]
	public class Profile
	{
		public enum ProfileType
		{
			None,
			OUTSIDE,
			INSIDE
		}

		public enum WindingOrder
		{
			Clockwise,
			AntiClockwise
		}

		private readonly Piece mPiece;

		public Profile(Piece piece)
		{
			mPiece = piece;
			ProfilePoints = new List<ProfilePoint>();
			ProfileTypeSetting = ProfileType.OUTSIDE;
			ScribeProfileType = ScribeType.None;
		}

		public Face Face { get; set; }
		public List<ProfilePoint> ProfilePoints { get; private set; }
		public ProfileType ProfileTypeSetting { get; set; }
		public ScribeType ScribeProfileType { get; set; }

		/// <summary>
		/// Winding of the points, from the sign of the enclosed area (Y up).
		/// </summary>
		public WindingOrder ContourDirection
		{
			get
			{
				double area = 0;
				for (int i = 0; i < ProfilePoints.Count; i++)
				{
					Pair a = ProfilePoints[i].Point;
					Pair b = ProfilePoints[(i + 1) % ProfilePoints.Count].Point;
					area += a.X * b.Y - b.X * a.Y;
				}
				return area < 0 ? WindingOrder.Clockwise : WindingOrder.AntiClockwise;
			}
		}

		public void SetRotation(WindingOrder order)
		{
			if (ContourDirection != order)
			{
				ReverseProfilePoints();
			}
		}

		public void ReverseProfilePoints()
		{
			ProfilePoints.Reverse();
		}

		public void GetProfileBounds(out double minX, out double minY, out double maxX, out double maxY)
		{
			minX = minY = double.MaxValue;
			maxX = maxY = double.MinValue;
			foreach (ProfilePoint point in ProfilePoints)
			{
				minX = Math.Min(minX, point.X);
				minY = Math.Min(minY, point.Y);
				maxX = Math.Max(maxX, point.X);
				maxY = Math.Max(maxY, point.Y);
			}

			if (ProfilePoints.Count == 0)
			{
				minX = minY = maxX = maxY = 0;
			}
		}

		/// <summary>
		/// Height of the face the profile lies on, from the piece's section.
		/// </summary>
		public double GetDepthOfFace()
		{
			return mPiece.GetFaceDepth(Face);
		}
	}

	/// <summary>
	/// A contour point with its optional weld preparation bevels (X = angle in degrees, Y = depth).
	/// </summary>
	[Serializable]
	public class ProfilePoint
	{
		public enum EdgeType
		{
			Web,
			Other2,
			Other3
		}

		public ProfilePoint(Piece piece, Face face, Pair point)
			: this(piece, face, point, new Pair(), new Pair())
		{
		}

		public ProfilePoint(Piece piece, Face face, Pair point, Pair bevelA, Pair bevelB)
		{
			Point = point;
			FirstBevel = new Pair(bevelA.X, bevelA.Y);
			SecondBevel = new Pair(bevelB.X, bevelB.Y);
		}

		public Pair Point { get; set; }
		public Pair FirstBevel { get; private set; }
		public Pair SecondBevel { get; private set; }
		public DimensionReference? DstvDimensionalReference { get; set; }
		public EdgeType SourceEdgeType { get; set; }

		public double X
		{
			get { return Point.X; }
		}

		public double Y
		{
			get { return Point.Y; }
			set { Point.Y = value; }
		}

		public bool HasBevelData
		{
			get { return FirstBevel.X != 0 || FirstBevel.Y != 0 || SecondBevel.X != 0 || SecondBevel.Y != 0; }
		}
	}

	/// <summary>
	/// A 2D point or value pair.
	/// </summary>
	[Serializable]
	public class Pair
	{
		public Pair()
		{
		}

		public Pair(double x, double y)
		{
			X = x;
			Y = y;
		}

		public double X { get; set; }
		public double Y { get; set; }

		public double Length
		{
			get { return Math.Sqrt(X * X + Y * Y); }
		}

		public static Pair operator -(Pair a, Pair b)
		{
			return new Pair(a.X - b.X, a.Y - b.Y);
		}
	}
}
