/*
 * Zooms about the view centre while the left button is held and ShiftDown is false. The zoom
 * amount is the vertical drag divided by the control height.
 */
using System.Drawing;
using System.Windows.Forms;
using TALLENEX.Applications.Cam.Controls;
using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.Shared.Geometry;

namespace TALLENEX.Applications.Cam
{
	public class ZoomTool : UserTool
	{
		private Point mLastMouseLocation;

		public ZoomTool() { }

		/// <summary>
		/// Returns true, allowing view changes while this tool is active.
		/// </summary>
		public override bool AllowViewChange() 
		{
			return true;
		}

		public override void OnMouseMove(MouseEventArgs e)
		{
			Point delta = new Point(e.Location.X - mLastMouseLocation.X, e.Location.Y - mLastMouseLocation.Y);

			if (e.Button == MouseButtons.Left && !ShiftDown)
			{
				// E.g. a 30 px downward drag in a 600 px tall control gives 0.05; an upward drag
				// gives a negative value.
				float zoomDelta = (float)delta.Y / mParentControl.Height;
				mParentControl.Zoom(zoomDelta, mParentControl.Centre);
			}

			mLastMouseLocation = e.Location;
		}
	}
}
