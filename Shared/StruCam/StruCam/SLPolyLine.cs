using System;
using System.Collections.Generic;
using TALLENEX.Shared.Geometry;

namespace TALLENEX.StruCam
{
	/// <summary>
	/// A split or marking line through points on a face.
	/// </summary>
	[Serializable]
	public class SLPolyLine
	{
		public SLPolyLine()
		{
			SLPoints = new List<SLPoint>();
		}

		public Face Face { get; set; }
		public List<SLPoint> SLPoints { get; private set; }
	}

	/// <summary>
	/// A split line point. Radius is that of the arc to the next point (0 = straight); FullPower
	/// false means the tool runs at low power (marking rather than cutting).
	/// </summary>
	[Serializable]
	public class SLPoint
	{
		public SLPoint()
		{
			Point = new Pair();
			FullPower = true;
		}

		public Face Face { get; set; }
		public Pair Point { get; set; }
		public bool FullPower { get; set; }
		public double Radius { get; set; }
	}

	/// <summary>
	/// A plate bend along an axis on the web face.
	/// </summary>
	[Serializable]
	public class Bend
	{
		public Vector2 BendAxisStart { get; set; }
		public Vector2 BendAxisEnd { get; set; }

		/// <summary>
		/// Bend angle in degrees.
		/// </summary>
		public double BendAngle { get; set; }

		public double? BendRadius { get; set; }
	}

	/// <summary>
	/// Cross-section outline of the piece.
	/// </summary>
	[Serializable]
	public class ShapeProfile
	{
		public ShapeProfile()
		{
			Vertices = new List<ShapeProfileVertex>();
		}

		public List<ShapeProfileVertex> Vertices { get; private set; }
	}

	[Serializable]
	public class ShapeProfileVertex
	{
		public ShapeProfileVertex(double x, double y)
		{
			X = x;
			Y = y;
		}

		public double X { get; private set; }
		public double Y { get; private set; }
	}

	/// <summary>
	/// Geometry helpers for piece data.
	/// </summary>
	public static class Geometry
	{
		/// <summary>
		/// Centre of the circle of the given radius through two points. A positive radius puts the
		/// centre on the left of the direction from the first point to the second (the short arc
		/// then turns anticlockwise), a negative one on the right. False when the points are the
		/// same or further apart than the diameter.
		/// </summary>
		public static bool FindCentreFromRadiusAndTwoPoints(double x1, double y1, double x2, double y2, double radius, out double cx, out double cy)
		{
			double dx = x2 - x1;
			double dy = y2 - y1;
			double chord = Math.Sqrt(dx * dx + dy * dy);
			double r = Math.Abs(radius);
			cx = cy = 0;
			if (chord == 0 || chord > 2 * r + 1e-9)
			{
				return false;
			}

			double h = Math.Sqrt(Math.Max(0, r * r - chord * chord / 4)) * Math.Sign(radius);
			cx = (x1 + x2) / 2 - dy / chord * h;
			cy = (y1 + y2) / 2 + dx / chord * h;
			return true;
		}
	}
}
