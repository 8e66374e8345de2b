/*
 * Drives the DrawingView that a DrawingViewerControl creates, on a shown form. One test checks a
 * rendered pixel, and the other checks the view's position after a zoom. Each test writes an empty
 * .dwg file to the temp folder and loads it. View0 reads the private graphics device by reflection
 * and takes its first view, which gives the position and pixel density. ScreenColourAtCentre
 * refreshes, pumps messages and copies one screen pixel, so it needs the form visible on a
 * display.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using TALLENEX.Applications.DrawingViewer.Controls;
using Teigha.Core;
using Teigha.TD;
using Xunit;

// The views are WinForms controls on one display: test classes must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DrawingViewer.Tests
{
    /// <summary>Drives the DrawingView a DrawingViewerControl makes, on a shown form (run under Xvfb).</summary>
    public class DrawingViewTests : IDisposable
    {
        private readonly Form _form = new Form { ClientSize = new Size(400, 300), StartPosition = FormStartPosition.Manual, Location = new Point(40, 40) };
        private readonly DrawingViewerControl _viewer = new DrawingViewerControl { Dock = DockStyle.Fill };
        private readonly string _file = Path.Combine(Path.GetTempPath(), "DrawingViewTest.dwg");

        public DrawingViewTests()
        {
            File.WriteAllBytes(_file, new byte[0]);
            _form.Controls.Add(_viewer);
            _form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            _form.Dispose();
            File.Delete(_file);
        }

        private DrawingView View
        {
            // The viewer's first child control is taken to be its DrawingView; the cast fails if
            // some other control comes first.
            get { return (DrawingView)_viewer.Controls[0]; }
        }

        private OdGsView View0
        {
            get { return ((OdGsDevice)typeof(DrawingView).GetField("_gsDevice", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(View)).viewAt(0); }
        }

        private Color ScreenColourAtCentre()
        {
            View.Refresh();
            Application.DoEvents();
            Point centre = View.PointToScreen(new Point(View.Width / 2, View.Height / 2));
            using (Bitmap pixel = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(pixel))
            {
                // Reads the actual screen, not the control's buffer, so any window covering the
                // centre would change the result.
                graphics.CopyFromScreen(centre, Point.Empty, new Size(1, 1));
                return pixel.GetPixel(0, 0);
            }
        }

        [Fact] // D3: colours off gives the white monochrome background, with only a DWG database loaded.
        public void ShowColorsOff_WithADwgLoaded_ShowsTheMonochromeBackground()
        {
            // A non-white background makes a white pixel show that turning colours off replaced
            // it.
            _viewer.BackgroundColor = Color.FromArgb(200, 30, 40);
            _viewer.LoadDrawing(_file);
            // The database is read and the device reset directly, so the view is in DWG mode
            // before colours are switched off.
            View.TDDatabase = OdDbDatabase.readFile(_file);
            View.ResetDevice(View.IsDWG);

            _viewer.ShowColors = false;

            Assert.Equal(Color.White.ToArgb(), ScreenColourAtCentre().ToArgb());
        }

        [Fact] // D2: the zoom command pans by the cursor's offset from the view centre, in drawing units.
        public void ZoomIn_MovesTowardsTheCursorInDrawingUnits()
        {
            _viewer.LoadDrawing(_file);
            // The cursor sits 100 pixels right of the view centre and level with it.
            Cursor.Position = View.PointToScreen(new Point(View.Width / 2 + 100, View.Height / 2));
            Application.DoEvents();

            _viewer.Zoom(DrawingViewerControl.ZoomType.ZoomIn);

            OdGePoint2d density = new OdGePoint2d();
            View0.getNumPixelsInUnitSquare(new OdGePoint3d(), density);
            // The expected pan is 100 pixels × 0.5 ÷ pixels per drawing unit; at 2 pixels per unit
            // that is 25 units along x. y stays 0 because the cursor is level with the centre.
            Assert.Equal(100 * 0.5 / density.x, View0.position().x, 9);
            Assert.Equal(0, View0.position().y, 9);
        }
    }
}
