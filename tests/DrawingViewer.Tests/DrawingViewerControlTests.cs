/*
 * Hosts a DrawingViewerControl filling a shown 400 by 300 form, and checks loading, zooming,
 * panning and background colour both through the view's own state and through what reaches the
 * screen. The view is the control's first child, and its scale and position are read from the
 * first view of its private graphics device, reached by reflection. Mouse input is fed by invoking
 * the protected OnMouse handlers, and colours are sampled as single screen pixels, so a display
 * must be present. xUnit builds a new instance per test, so each test gets a fresh form and file,
 * and Dispose removes both.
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

namespace DrawingViewer.Tests
{
    /// <summary>Drives a DrawingViewerControl on a shown form (run under Xvfb).</summary>
    public class DrawingViewerControlTests : IDisposable
    {
        private readonly Form _form = new Form { ClientSize = new Size(400, 300), StartPosition = FormStartPosition.Manual, Location = new Point(40, 40) };
        private readonly DrawingViewerControl _viewer = new DrawingViewerControl { Dock = DockStyle.Fill };
        private readonly string _file = Path.Combine(Path.GetTempPath(), "DrawingViewerTest.dwg");

        public DrawingViewerControlTests()
        {
            // The file only has to exist at this fixed temporary path when LoadDrawing is called.
            File.WriteAllBytes(_file, new byte[0]);
            _form.Controls.Add(_viewer);
            // Showing the form and pumping messages creates the window handles before any test
            // draws or reads the screen.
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
            get { return (DrawingView)_viewer.Controls[0]; }
        }

        private OdGsView View0
        {
            get { return ((OdGsDevice)typeof(DrawingView).GetField("_gsDevice", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(View)).viewAt(0); }
        }

        private double PixelsPerUnit()
        {
            OdGePoint2d density = new OdGePoint2d();
            // The pixel count of a unit square at the origin gives the current scale; only x is
            // read, so the tests treat the x and y scales as equal.
            View0.getNumPixelsInUnitSquare(new OdGePoint3d(), density);
            return density.x;
        }

        private static void Raise(Control control, string handler, MouseEventArgs e)
        {
            // The protected handler is looked up on Control but invoked on the instance, so the
            // view's own override runs, as it would for real input.
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(MouseEventArgs) }, null).Invoke(control, new object[] { e });
        }

        private Color ScreenColourAtCentre()
        {
            // Refresh paints synchronously before the pixel is copied, so the sample reflects the
            // current state.
            View.Refresh();
            Application.DoEvents();
            Point centre = View.PointToScreen(new Point(View.Width / 2, View.Height / 2));
            using (Bitmap pixel = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(pixel))
            {
                graphics.CopyFromScreen(centre, Point.Empty, new Size(1, 1));
                return pixel.GetPixel(0, 0);
            }
        }

        [Fact] // D1: the host hands the read database to the view the control made for the file.
        public void LoadDrawing_ShowsTheDwgInAViewFillingTheControl()
        {
            _viewer.LoadDrawing(_file);
            View.TDDatabase = OdDbDatabase.readFile(_file);
            View.ResetDevice(View.IsDWG);

            Assert.True(View.IsDWG);
            Assert.Equal(DockStyle.Fill, View.Dock);
            Assert.Equal(Color.White.ToArgb(), ScreenColourAtCentre().ToArgb());
        }

        [Fact] // D2
        public void ZoomInThenOut_GivesBackTheFirstScale()
        {
            _viewer.LoadDrawing(_file);
            double first = PixelsPerUnit();

            _viewer.Zoom(DrawingViewerControl.ZoomType.ZoomIn);
            // One zoom in multiplies pixels per unit by 1.5, and one zoom out must divide by the
            // same factor, checked to nine decimal places.
            Assert.Equal(first * 1.5, PixelsPerUnit(), 9);
            _viewer.Zoom(DrawingViewerControl.ZoomType.ZoomOut);
            Assert.Equal(first, PixelsPerUnit(), 9);
        }

        [Fact] // D2
        public void WheelUp_ZoomsInTowardsTheCursor()
        {
            _viewer.LoadDrawing(_file);
            double first = PixelsPerUnit();

            // A wheel delta of 120 is one notch up, with the cursor 100 pixels right of the
            // centre.
            Raise(View, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, View.Width / 2 + 100, View.Height / 2, 120));

            Assert.Equal(first * 1.5, PixelsPerUnit(), 9);
            // The point under the cursor must stay put: at scale d it lies 100/d units right of
            // centre, and after zooming to 1.5d the centre must move by 100/d − 100/(1.5d) = 100 ×
            // 0.5 / (1.5d), given a starting x of 0.
            Assert.Equal(100 * 0.5 / PixelsPerUnit(), View0.position().x, 9);
        }

        [Fact] // D2
        public void LeftDragInPanMode_MovesTheViewWithTheCursor()
        {
            _viewer.LoadDrawing(_file);
            double density = PixelsPerUnit();

            Raise(View, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            Raise(View, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 60, 30, 0));

            // The drag is 50 pixels right and 20 down; the centre moves 50/density units left and,
            // because screen y grows downwards, 20/density units up.
            Assert.Equal(-50 / density, View0.position().x, 9);
            Assert.Equal(20 / density, View0.position().y, 9);
        }

        [Fact] // D3
        public void BackgroundColourSetBeforeLoading_IsShownByTheViewMadeLater()
        {
            Color colour = Color.FromArgb(200, 30, 40);
            _viewer.BackgroundColor = colour;

            _viewer.LoadDrawing(_file);

            Assert.Equal(colour, View.BackgroundColour);
            Assert.Equal(colour.ToArgb(), ScreenColourAtCentre().ToArgb());
        }
    }
}
