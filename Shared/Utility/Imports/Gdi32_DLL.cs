using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace TALLENEX.Shared.Imports
{
	/// <summary>
	/// The gdi32 calls the applications make. There is no gdi32 under Mono, so lines are drawn with
	/// System.Drawing on the Graphics behind the device context. GDI+ cannot invert pixels, so the
	/// R2_NOT mode draws a dotted line instead of an inverted one.
	/// </summary>
	public static class Gdi32_DLL
	{
		public enum BinaryRasterOperation
		{
			R2_BLACK = 1,
			R2_NOT = 6,
			R2_COPYPEN = 13,
			R2_WHITE = 16
		}

		public struct POINT
		{
			public int x;
			public int y;
		}

		private static readonly Dictionary<IntPtr, BinaryRasterOperation> mModes = new Dictionary<IntPtr, BinaryRasterOperation>();

		/// <summary>
		/// Sets the drawing mode of the device context and returns the previous one.
		/// </summary>
		public static BinaryRasterOperation SetROP2(IntPtr hdc, BinaryRasterOperation mode)
		{
			BinaryRasterOperation previous;
			if (!mModes.TryGetValue(hdc, out previous))
			{
				previous = BinaryRasterOperation.R2_COPYPEN;
			}
			if (mode == BinaryRasterOperation.R2_COPYPEN)
			{
				mModes.Remove(hdc);
			}
			else
			{
				mModes[hdc] = mode;
			}
			return previous;
		}

		public static bool Polyline(IntPtr hdc, POINT[] points, int count)
		{
			if (points == null || count < 2)
			{
				return false;
			}
			BinaryRasterOperation mode;
			mModes.TryGetValue(hdc, out mode);
			PointF[] line = new PointF[Math.Min(count, points.Length)];
			for (int i = 0; i < line.Length; i++)
			{
				line[i] = new PointF(points[i].x, points[i].y);
			}
			using (Graphics graphics = Graphics.FromHdc(hdc))
			using (Pen pen = new Pen(mode == BinaryRasterOperation.R2_WHITE ? Color.White : Color.Black))
			{
				if (mode == BinaryRasterOperation.R2_NOT)
				{
					pen.DashStyle = DashStyle.Dot;
				}
				graphics.DrawLines(pen, line);
			}
			return true;
		}
	}
}
