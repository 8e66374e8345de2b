using System;
using System.Collections.Generic;
using System.Drawing;

using TALLENEX.Shared.Geometry;

namespace TALLENEX.Applications.Cam
{
	public class HoleArrayLayout
	{
		#region Fields
		Type mArrayType;
		List<Vector2> mHolePositions = new List<Vector2>();
		RectangleF mBounds = RectangleF.Empty;
		#endregion

		#region Public Properties
		public Type ArrayType
		{
			get
			{
				return mArrayType;
			}
			set
			{
				mArrayType = value;
			}
		}
		public List<Vector2> HolePositions
		{
			get
			{
				return mHolePositions;
			}
			set
			{
				mHolePositions = value;
			}
		}
		public RectangleF Bounds
		{
			get
			{
				return mBounds;
			}
			set
			{
				mBounds = value;
			}
		}
		#endregion

		//Defines a layout for the hole array that pieceview may create. These will either define the holes in the array, or the bounds for a gap that
		//pieceview makes into an array, depending on whether this is a hole array layout, or a gap layout
		public void RecalculateBounds()
		{
			// Only hole-array layouts hold hole positions; a gap layout's bounds come from
			// SetGapBounds, so recomputing them here would overwrite the gap.
			if (mArrayType != typeof(Controls.HoleArray))
				throw new Exception("HoleArrayLayout: RecalculateBounds called on gap!");

			// With no holes the bounds stay RectangleF.Empty rather than keeping a stale box.
			mBounds = RectangleF.Empty;
			if(mHolePositions.Count > 0)
			{
				Vector2 min, max;
				min = max = mHolePositions[0];
				for(int i = 1; i < mHolePositions.Count; i++)
				{
					Vector2 holePos = mHolePositions[i];
					min.X = Math.Min(min.X, holePos.X);
					min.Y = Math.Min(min.Y, holePos.Y);
					max.X = Math.Max(max.X, holePos.X);
					max.Y = Math.Max(max.Y, holePos.Y);
				}
				// Holes at (2,3), (8,1) and (5,7) give a rectangle at (2,1) of size 6 by 6; a
				// single hole gives zero size.
				mBounds = new RectangleF(new PointF((float)min.X, (float)min.Y), new SizeF((float)(max.X - min.X), (float)(max.Y - min.Y)));
			}
		}

		public void SetGapBounds(Vector2 origin, Vector2 size)
		{
			// Gap bounds are set directly, so this is only valid for a gap layout.
			if(mArrayType != typeof(Controls.HoleArrayGap))
				throw new Exception("HoleArrayLayout: SetGapBounds called on hole array!");

			mBounds = new RectangleF(new PointF((float)origin.X, (float)origin.Y), new SizeF((float)size.X, (float)size.Y));
		}
	}
}
