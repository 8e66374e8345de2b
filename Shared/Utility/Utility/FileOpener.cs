using System;
using System.Drawing;
using System.Windows.Forms;

namespace TALLENEX.Shared.Utility
{
	public static class FileOpener
	{
		/// <summary>
		/// Draws the window's current image onto the device context. There is no user32 under Mono,
		/// so the control draws itself into a bitmap through WinForms, which is then copied.
		/// </summary>
		public static bool PrintWindow(IntPtr hwnd, IntPtr hdc, int flags)
		{
			Control control = Control.FromHandle(hwnd);
			if (control == null || control.Width <= 0 || control.Height <= 0)
			{
				return false;
			}
			using (Bitmap bitmap = new Bitmap(control.Width, control.Height))
			{
				control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
				using (Graphics graphics = Graphics.FromHdc(hdc))
				{
					graphics.DrawImageUnscaled(bitmap, Point.Empty);
				}
			}
			return true;
		}
	}
}
