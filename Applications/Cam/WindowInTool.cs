/*
 * Zooms to a window set by two left clicks. The first click anchors a corner and mouse moves
 * redraw the rubber-band rectangle. The second click passes both corners to the parent's WindowIn
 * and then returns to the previous tool. The cursor file depends on the background lightness.
 */
using System.Drawing;
using System.Windows.Forms;
using TALLENEX.Applications.Cam.Controls;
using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.Shared.Geometry;

namespace TALLENEX.Applications.Cam
{
	public class WindowInTool : UserTool
	{
		private int mNumMouseDown = 0;
		private Point mFirstMouseDown;
		private Point mPrevMousePos;

		public WindowInTool()
		{
		}

		public override Cursor GetCursor()
		{
			if (mParentControl.BackColor.GetBrightness() > 0.5f)
			{ return LoadCursor("Cursors.WindowInBlack.cur"); }
			else
			{ return LoadCursor("Cursors.WindowIn.cur"); }
		}

		public override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				mNumMouseDown++;
				// The first left click only records the anchor and seeds the previous position
				// used by the rubber-band drawing.
				if (mNumMouseDown == 1) 
				{
					mFirstMouseDown = e.Location;
					mPrevMousePos = mFirstMouseDown;
				}
				else
				{
					// The raw corners are passed unsorted, in click order; the counter then resets
					// for the next use.
					mParentControl.WindowIn(mFirstMouseDown, e.Location);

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
				// The first call is at the previous corner and the second at the current pointer,
				// matching the pair drawn on the last move.
				DrawXORRectangle(mFirstMouseDown, mPrevMousePos);
				DrawXORRectangle(mFirstMouseDown, e.Location);
			}
			mPrevMousePos = e.Location;
		}
	}
}
