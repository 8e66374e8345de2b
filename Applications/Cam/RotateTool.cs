/*
 * A UserTool with an empty mouse-move override, so moving the pointer while it is active does
 * nothing here.
 */
using System.Drawing;
using System.Windows.Forms;
using TALLENEX.Applications.Cam.Controls;
using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.Shared.Geometry;

namespace TALLENEX.Applications.Cam
{
	public class RotateTool : UserTool
	{
		private Point mLastMouseLocation;

		public RotateTool() { }

		public override void OnMouseMove(MouseEventArgs e)
		{
		}
	}
}
