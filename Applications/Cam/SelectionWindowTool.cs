/*
 * Selects items inside a window set by two left clicks. The first click anchors a corner, and
 * mouse moves redraw a rubber-band rectangle. The second click sorts the corners into a Rectangle,
 * calls the parent's Pick with the chosen pick type in Replace mode, and then returns to the
 * previous tool. The cursor depends on the pick type and the background lightness.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TALLENEX.Applications.Cam.Controls;
using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.Shared.Geometry;

namespace TALLENEX.Applications.Cam
{
	public class SelectionWindowTool : UserTool
	{
		/// <summary>
		/// Counts left clicks: 0 means idle and 1 means a corner is anchored; the second click
		/// completes the pick and resets the count.
		/// </summary>
		private int mNumMouseDown = 0;
		private Point mFirstMouseDown;
		private Point mPrevMousePos;

		private View2DControl.PickType mPickType;
		public View2DControl.PickType PickType { get { return mPickType; } }

		public SelectionWindowTool(View2DControl.PickType pickType)
		{
			mPickType = pickType;
		}

		public override Cursor GetCursor()
		{
			if (mPickType == View2DControl.PickType.Cross)
			{
				Color back = mParentControl.BackColor;
				// GetBrightness gives HSL lightness from 0 to 1; a light background such as white
				// (1.0) gets the Black cursor file.
				if (back.GetBrightness() > 0.5f)
				{ return LoadCursor("Cursors.CrossSelectionBlack.cur"); }
				else
				{ return LoadCursor("Cursors.CrossSelection.cur"); }
			}
			else
			{
				if (mParentControl.BackColor.GetBrightness() > 0.5f)
				{ return LoadCursor("Cursors.WindowSelectionBlack.cur"); }
				else
				{ return LoadCursor("Cursors.WindowSelection.cur"); }
			}
		}

		public override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				mNumMouseDown++;
				// Other buttons are ignored, so a right click never anchors or completes a window.
				if (mNumMouseDown == 1) 
				{
					mFirstMouseDown = e.Location;
					mPrevMousePos = mFirstMouseDown;
				}
				else
				{
					Point p1 = mFirstMouseDown;
					Point p2 = e.Location;

					// Corners can come in any order; e.g. (50,80) then (10,20) give X 10, Y 20,
					// width 40, height 60.
					Rectangle rect = new Rectangle();
					rect.X = Math.Min(p1.X, p2.X);
					rect.Y = Math.Min(p1.Y, p2.Y);
					rect.Width = Math.Abs(p1.X - p2.X);
					rect.Height = Math.Abs(p1.Y - p2.Y);

					mParentControl.Pick(rect, mPickType, View2DControl.SelectionModifier.Replace);
					mNumMouseDown = 0;

					// Return to previous tool.
					mParentControl.RestorePreviousTool();
				}
			}
		}

		public override void OnMouseMove(MouseEventArgs e)
		{
			if (mNumMouseDown > 0)
			{
				// The first call targets the rectangle from the previous move, and the second
				// targets the current pointer; mPrevMousePos is updated afterwards so each move
				// pairs correctly.
				DrawXORRectangle(mFirstMouseDown, mPrevMousePos);
				DrawXORRectangle(mFirstMouseDown, e.Location);
			}
			mPrevMousePos = e.Location;
		}
	}
}
