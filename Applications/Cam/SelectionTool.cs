/*
 * Picks features with the left mouse button. A click picks at a point, while a drag of more than
 * five pixels draws a rubber-band rectangle and picks by area on release. Dragging rightward gives
 * a Cross pick and leftward a Window pick. A held Control key toggles items instead of replacing
 * the selection, and view changes are refused while a press is pending.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using TALLENEX.Applications.Cam.Controls;
using TALLENEX.Shared.Imports;

namespace TALLENEX.Applications.Cam
{
	public class SelectionTool : UserTool
	{
		#region Fields
		private bool mWindowSelect = false;
		private Point? mMouseDownPosition = null;
		private Point? mPreviousMousePosition = null;
		#endregion

		#region Events
		public override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				mMouseDownPosition = e.Location;
				mWindowSelect = false;
			}
		}

		public override void OnMouseUp(MouseEventArgs e)
		{
			// GetKeyState returns a negative value while the key is down, and both Control keys
			// are read.
			bool lshiftDown = (User32_DLL.GetKeyState(User32_DLL.VK_LCONTROL) < 0);
			bool rshiftDown = (User32_DLL.GetKeyState(User32_DLL.VK_RCONTROL) < 0);
			bool controlDown = lshiftDown || rshiftDown;

			if (e.Button == MouseButtons.Left && mMouseDownPosition != null)
			{
				if (mWindowSelect)
				{
					if (mPreviousMousePosition != null)
						DrawXORRectangle(mMouseDownPosition.Value, mPreviousMousePosition.Value);

					Point start = mMouseDownPosition.Value;
					Point end = e.Location;

					View2DControl.PickType type;
					// Example: pressing at X 100 and releasing at X 150 gives Cross; releasing at
					// X 80 gives Window.
					if (end.X > start.X)
						type = View2DControl.PickType.Cross;
					else
						type = View2DControl.PickType.Window;

					Rectangle rectangle = new Rectangle();
					rectangle.X = Math.Min(start.X, end.X);
					rectangle.Y = Math.Min(start.Y, end.Y);
					rectangle.Width = Math.Abs(start.X - end.X);
					rectangle.Height = Math.Abs(start.Y - end.Y);

					// With Control held, window picking toggles items in the selection, as a single click does.
					mParentControl.Pick(rectangle, type, (controlDown ? View2DControl.SelectionModifier.Toggle : View2DControl.SelectionModifier.Replace));
				}
				else
				{
					Point start = mMouseDownPosition.Value;
					Rectangle rectangle = new Rectangle(start, Size.Empty);

					mParentControl.Pick(rectangle, View2DControl.PickType.Point, (controlDown ? View2DControl.SelectionModifier.Toggle : View2DControl.SelectionModifier.Replace));
				}

				// Clearing the press point ends the pick, so AllowViewChange returns true again.
				CancelWindowSelect();
			}
		}

		public override bool AllowViewChange()
		{
			return (mMouseDownPosition == null);
		}

		public override void OnMouseMove(MouseEventArgs e)
		{
			//window select rectangle
			if (mMouseDownPosition != null)
			{
				int x1 = e.Location.X - mMouseDownPosition.Value.X;
				int y1 = e.Location.Y - mMouseDownPosition.Value.Y;
				// Once the cursor has moved more than 5 pixels on either axis from the press
				// point, the press stays a window select until release, even if the cursor comes
				// back.
				if (Math.Abs(x1) > 5 || Math.Abs(y1) > 5)
				{
					mWindowSelect = true;
				}
				if (mWindowSelect)
				{
					// The last rectangle is drawn again before the new one, so with XOR drawing
					// only the current outline is left on screen.
					if (mPreviousMousePosition != null)
						DrawXORRectangle(mMouseDownPosition.Value, mPreviousMousePosition.Value);
					DrawXORRectangle(mMouseDownPosition.Value, e.Location);
					mPreviousMousePosition = e.Location;
				}
			}
		}
		#endregion

		#region Private Methods
		private void CancelWindowSelect()
		{
			mMouseDownPosition = null;
			mPreviousMousePosition = null;
		}
		#endregion
	}
}
