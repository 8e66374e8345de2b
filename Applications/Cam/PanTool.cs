/*
 * Pans the parent view by the pointer's movement while the left button is held and ShiftDown is
 * false.
 */
using System.Drawing;
using System.Windows.Forms;
using TALLENEX.Applications.Cam.Controls;
using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.Shared.Geometry;

namespace TALLENEX.Applications.Cam
{
	public class PanTool : UserTool
	{
		private Point mLastMouseLocation;

		public PanTool() { }

		public override void OnMouseMove(MouseEventArgs e)
		{
			// The offset from the previous move event; e.g. a move from (100,50) to (104,47) pans
			// by (4,-3).
			Point delta = new Point(e.Location.X - mLastMouseLocation.X, e.Location.Y - mLastMouseLocation.Y);

			if (e.Button == MouseButtons.Left && !ShiftDown)
			{
				mParentControl.Pan(delta);
			}

			// This is stored on every move, even when not panning, so a drag's first offset starts
			// from the last hover point.
			mLastMouseLocation = e.Location;
		}
	}
}
