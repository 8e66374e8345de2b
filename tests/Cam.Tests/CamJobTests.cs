/*
 * Drives the CAM form end to end on a fresh temp copy of the sample beam for each test, opened the
 * way a command-line file argument is handled, and deletes that copy on dispose. Private fields
 * and the toolbar click handler of the form are reached by reflection. This lets a toolbar tool be
 * triggered by its key: a state button is flipped, and any other tool goes through the form's
 * click handler. The tests then check the loaded piece, zoom and pan, display toggles, snapping
 * and measuring, page printing, and closing.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using TALLENEX.Applications.Cam;
using TALLENEX.Applications.Cam.Controls;
using TALLENEX.Applications.Cam.Forms;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Utility;
using Xunit;

namespace Cam.Tests
{
	/// <summary>
	/// The viewer jobs C1-C6 on the CAM program as Program.Main starts it (no licence key:
	/// the limited viewer), on a copy of the sample beam.
	/// </summary>
	public sealed class CamJobTests : IDisposable
	{
		/// <summary>The sample DSTV beam: 6000 long, a 100x50 notch at the left end, three holes.</summary>
		internal static readonly string Sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../Applications/Cam/samples/beam.nc1");

		/// <summary>
		/// The GUID gives each test instance its own file name; xUnit builds a new instance for
		/// every test, so tests do not share or delete one another's copy.
		/// </summary>
		private readonly string _file = Path.Combine(Path.GetTempPath(), "CamJob" + Guid.NewGuid().ToString("N") + ".nc1");
		private readonly CamForm _form;

		public CamJobTests()
		{
			// Copying first leaves the shared sample untouched by whatever a test does to its own
			// file.
			File.Copy(Sample, _file);
			string key, piece;
			// The parser splits the single path argument into a key, passed to the form unchanged,
			// and the piece path that is then loaded.
			Program.ParseArguments(new[] { _file }, out key, out piece);
			_form = new CamForm(key, null);
			// The form is shown before the piece loads, and DoEvents runs queued window messages,
			// so the tests read the view as it stands after layout and painting.
			_form.Show();
			_form.LoadCamFile(piece);
			Application.DoEvents();
		}

		public void Dispose()
		{
			// C6 closes the form, which already disposes it, so a second Dispose is skipped.
			if (!_form.IsDisposed)
			{
				_form.Dispose();
			}
			File.Delete(_file);
		}

		private CamContainerControl Container
		{
			// If the private field is renamed, GetField returns null and every test using this
			// property fails with a NullReferenceException.
			get { return (CamContainerControl)typeof(CamForm).GetField("mCamContainerControl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_form); }
		}

		private CamControl View2D
		{
			get { return Container.CamControl; }
		}

		private void Click(string key)
		{
			// The toolbars manager lives on the form's base class, hence BaseType; Public is
			// included so the field is found whether it is private or public there.
			UltraToolbarsManager manager = (UltraToolbarsManager)typeof(CamForm).BaseType.GetField("mToolbarsManager", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(_form);
			ToolBase tool = manager.Tools[key];
			StateButtonTool state = tool as StateButtonTool;
			if (state != null)
			{
				// Because it toggles, clicking the same key twice restores the option, which C3
				// relies on for Imperial.
				state.Checked = !state.Checked; // a state button raises ToolClick itself
				return;
			}
			// Non-state tools get a new ToolClickEventArgs for the tool passed straight to the
			// form's private handler, with the manager as sender.
			typeof(CamForm).GetMethod("ToolbarsManager_ToolClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_form, new object[] { manager, new ToolClickEventArgs(tool, null) });
		}

		[Fact]
		public void C1_OpenedPieceShowsInFaceViewsHolesAnd3D()
		{
			PieceView piece = View2D.PieceView;
			Assert.Equal("B1", piece.OriginalPiece.Mark);
			Assert.Equal(6000.0, piece.PieceLength);
			Assert.Equal(3, piece.Holes.Count);
			// Only displayed profile views that are not dummies are counted.
			Assert.Equal(3, piece.ProfileViews.Count(p => p.DisplayProfile && !p.DummyProfile));
			// With the 303.4 web edge used in C4, 253.4 is 50 below it, and x = 100 is the notch
			// length, so the web front outline must hold the notch corner within 0.01.
			Assert.Contains(piece.GetProfileView(FaceType.WebFront).SolidGeometry.Vertices, v => (v.Position - new Vector2(100, 253.4)).Length() < 0.01);
			// Plates are checked only as a lower bound of three, while the hole solids must match
			// the three holes exactly.
			Assert.True(View2D.SolidUpdater.RendrablePlates.Count >= 3);
			Assert.Equal(3, View2D.SolidUpdater.RenderableSolidsHoles.Count);
		}

		[Fact]
		public void C2_FitZoomPanAndWindowZoomMoveTheView()
		{
			// Fitting first makes the scale compared against the fitted one, whatever zoom the
			// load left behind.
			Click("FitView");
			float fitted = View2D.ViewScale;
			// A factor of 0.5 about the centre is expected to raise the scale, that is, zoom in.
			View2D.Zoom(0.5f, View2D.Centre);
			Assert.True(View2D.ViewScale > fitted);
			PointF before = View2D.ViewOffset;
			View2D.Pan(new Point(40, 0));
			Assert.NotEqual(before.X, View2D.ViewOffset.X);
			// Refitting before the window zoom measures its scale against the fitted scale again,
			// not the already zoomed one.
			Click("FitView");
			View2D.WindowIn(new Point(10, 10), new Point(60, 40));
			Assert.True(View2D.ViewScale > fitted);
			// The private tab control is held as dynamic so SelectedTab and Tabs can be used
			// without naming its control type.
			dynamic tabs = typeof(CamContainerControl).GetField("DisplaysTab", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Container);
			tabs.SelectedTab = tabs.Tabs["3D"];
			// Queued messages from the tab change run before Is3DViewActive is read.
			Application.DoEvents();
			Assert.True(Container.Is3DViewActive);
		}

		[Fact]
		public void C3_DisplayAllFacesAndUnitsChangeTheDrawing()
		{
			PieceView piece = View2D.PieceView;
			// Recording the start value lets the check hold whichever way the option begins.
			bool allFaces = piece.DisplayAllFaces;
			Click("DisplayAllFaces");
			Assert.NotEqual(allFaces, piece.DisplayAllFaces);
			// After the toggle, the rear web face's display must follow the option.
			Assert.Equal(piece.DisplayAllFaces, piece.GetProfileView(FaceType.WebRear).DisplayProfile);
			// Imperial is clicked, the units sampled, then clicked again, so the check is that a
			// click changes the view's units whatever the starting state.
			Click("Imperial");
			UnitsOfMeasurement units = View2D.Units;
			Click("Imperial");
			Assert.NotEqual(units, View2D.Units);
		}

		[Fact]
		public void C3_TheDesiredLengthPopupShowsItsTrackBar()
		{
			UltraToolbarsManager manager = (UltraToolbarsManager)typeof(CamForm).BaseType.GetField("mToolbarsManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_form);
			// The ribbon is found as one MenuStrip inside the toolbar dock areas; Single fails if
			// there is none or more than one.
			MenuStrip ribbon = _form.Controls.OfType<UltraToolbarsDockArea>().SelectMany(area => area.Controls.OfType<MenuStrip>()).Single();
			ToolStripMenuItem display = ribbon.Items.OfType<ToolStripMenuItem>().Single(tab => tab.Text == "Display");
			display.ShowDropDown();
			// The menu item is matched by the desired-length tool's displayed caption, read from
			// the manager.
			ToolStripMenuItem desired = display.DropDownItems.OfType<ToolStripMenuItem>().Single(item => item.Text == manager.Tools["DesiredLengthContainer"].CaptionResolved);
			// Both dropdowns are opened in turn so the hosted track bar can actually become
			// visible for the Visible check.
			desired.ShowDropDown();
			Control trackBar = desired.DropDownItems.OfType<ToolStripControlHost>().Single().Control;
			Assert.Equal("mDesiredLengthTrackBar", trackBar.Name);
			Assert.True(trackBar.Visible);
			// Closes the Display dropdown again so it does not stay open after the test.
			display.HideDropDown();
		}

		[Fact]
		public void C4_MeasureBetweenSnappedVertices()
		{
			PieceView piece = View2D.PieceView;
			// Face coordinates are converted to the view's space by adding the web front's profile
			// offset; the snap and measurement points below all get it.
			Vector2 offset = piece.GetProfileView(FaceType.WebFront).ProfileOffset;
			Click("SnapVertex");
			// The mouse sits one unit past the 6000 long end (6001) and just under the 303.4 edge
			// (302), close to that far corner, so a vertex snap is expected.
			SnapQuery query = new SnapQuery { MousePosition = new Vector2(6001, 302) + offset };
			Assert.True(piece.SnapsManager.DoSnapQuery(query));
			Assert.Equal(SnapType.Vertex, query.SnapType);
			Vector2 end = query.SnapPosition.Value;
			// Measures horizontally from (0, 303.4) to the snapped vertex; the third point, 50
			// above the end, places the dimension line.
			Measurement m = piece.CreateMeasurement(new Vector2(0, 303.4) + offset, end, end + new Vector2(0, 50), MeasurementType.Horizontal);
			View2D.AddMeasurement(m);
			Measurement hit;
			// Hit testing at mid length x = 3000 and y = 353.4 (303.4 + 50, on the dimension line)
			// with tolerance 5 must return the very same measurement object.
			Assert.True(piece.GetMeasurement(new Vector2(3000, 353.4) + offset, 5, out hit));
			Assert.Same(m, hit);
		}

		[Fact]
		public void C5_PrintPageDrawsThePiece()
		{
			// The page is drawn into an in-memory 850 x 1100 bitmap, so no printer is needed; the
			// margin rectangle leaves 750 x 1000 starting at (50, 50).
			using (Bitmap page = new Bitmap(850, 1100))
			using (Graphics graphics = Graphics.FromImage(page))
			using (CamPrintDocument document = new CamPrintDocument(View2D.PieceView))
			{
				graphics.Clear(Color.White);
				PrintPageEventArgs e = new PrintPageEventArgs(graphics, new Rectangle(50, 50, 750, 1000), new Rectangle(0, 0, 850, 1100), new PageSettings());
				// OnPrintPage is protected, so it is invoked by reflection to run the document's
				// drawing for one page.
				typeof(PrintDocument).GetMethod("OnPrintPage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(document, new object[] { e });
				int inked = 0;
				// Every fifth pixel each way is sampled, 170 x 220 = 37400 samples; more than 50
				// dark ones (brightness below 0.5) on the white page count as the piece drawn.
				for (int x = 0; x < page.Width; x += 5)
				{
					for (int y = 0; y < page.Height; y += 5)
					{
						inked += page.GetPixel(x, y).GetBrightness() < 0.5f ? 1 : 0;
					}
				}
				Assert.True(inked > 50);
			}
		}

		[Fact]
		public void C6_UnchangedPieceClosesAndOptionsRaisesEvent()
		{
			bool options = false;
			// The handler only records that the event fired.
			_form.OptionsRequested += (s, e) => options = true;
			Click("Options");
			Assert.True(options);
			// The piece must be unchanged, with nothing to undo, before the close is checked.
			Assert.False(View2D.CanUndo);
			_form.Close();
			// Closing a shown, non-modal form disposes it, which is why Dispose above checks
			// IsDisposed.
			Assert.True(_form.IsDisposed);
		}
	}
}
