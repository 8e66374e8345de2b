/*
 * Tests piece loading from NC1 text, the cope editor's variable grid and bevel sketch, relative
 * hole moves and the scribe line tool, on a CamContainerControl in a plain shown form. Each
 * instance gets its own temporary folder for the pieces it writes. LoadSample copies the shared
 * sample there, loads it, fits the view and pumps messages. ClickAt turns a drawing point into
 * client pixels and sends move, press and release to whichever tool is active. Web shifts web-face
 * coordinates by the front web profile's offset.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TALLENEX.Applications.Cam;
using TALLENEX.Applications.Cam.Controls;
using TALLENEX.Shared.Geometry;
using Xunit;

namespace Cam.Tests
{
	/// <summary>
	/// Piece loading, the cope editor and the relative move and scribe line tools, driven on a
	/// CamContainerControl hosted in a plain form, as CamEditJobTests does.
	/// </summary>
	public sealed class CamPieceToolsTests : IDisposable
	{
		/// <summary>
		/// The GUID suffix keeps each test's folder apart, so Dispose deletes only that test's
		/// files.
		/// </summary>
		private readonly string _folder = Path.Combine(Path.GetTempPath(), "CamPieceTools" + Guid.NewGuid().ToString("N"));
		private readonly Form _host = new Form { Size = new Size(1200, 800) };
		private readonly CamContainerControl _container = new CamContainerControl { Dock = DockStyle.Fill };

		public CamPieceToolsTests()
		{
			Directory.CreateDirectory(_folder);
			_host.Controls.Add(_container);
			_host.Show();
		}

		public void Dispose()
		{
			StruWalker.Tests.Dialogs.Check();
			_host.Dispose();
			Directory.Delete(_folder, true);
		}

		private CamControl View2D
		{
			get { return _container.CamControl; }
		}

		private void LoadSample()
		{
			File.Copy(CamJobTests.Sample, Path.Combine(_folder, "beam.nc1"));
			View2D.LoadCamFile(Path.Combine(_folder, "beam.nc1"));
			View2D.FitView();
			Application.DoEvents();
		}

		private void ClickAt(Vector2 drawing)
		{
			Point p = View2D.DrawingPointToClient((PointF)drawing);
			// A move comes before the press so the tool sees the hover position first, as it would
			// from a real cursor.
			View2D.ActiveUserTool.OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
			View2D.ActiveUserTool.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
			View2D.ActiveUserTool.OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
		}

		private Vector2 Web(double x, double y)
		{
			// Piece positions on the web are drawn shifted by ProfileOffset, so Web(200, 103.4) is
			// the sample's hole as it appears on screen.
			return new Vector2(x, y) + View2D.PieceView.GetProfileView(FaceType.WebFront).ProfileOffset;
		}

		[Fact]
		public void BevelSketchOfAnEdgeWithOnlyOutOfPlaneBevelsDraws()
		{
			string file = Path.Combine(_folder, "plate.nc1");
			File.WriteAllLines(file, new[]
			{
				"ST", "** plate", "  P1", "  D1", "  1", "  PL1", "  S275", "  1", "  PL200*10", "  B",
				"  1000.00", "  200.00", "  10.00", "  10.00", "  10.00", "  0.00", "  15.70", "  0.00", "  0.00", "  0.00", "  0.00", "  0.00",
				"EN",
			});
			// Loaded without a view. PrepareToEdit comes before the bevelled mitre is applied with
			// defaults, and ResolveEdits(true) must succeed before the variables are read.
			PieceView piece = PieceView.LoadCamFile(file, false, false);
			piece.Cope.PrepareToEdit();
			piece.Cope.ApplyPatternWithDefaults(CopeLibrary.IDBevelledMitre, CopeSide.Left);
			Assert.True(piece.Cope.ResolveEdits(true));
			// Keeps the mitre's variables for the B-side bevel angle and depth, keyed by component
			// type; exactly two are expected.
			var outOfPlane = piece.Cope.GetParametersImplementingPattern(CopeSide.Left, CopeLibrary.IDBevelledMitre).Variables.Values
				.Where(v => v.PrimaryEdgeComponent.ComponentType == CopeEdgeComponent.Component.BevelAngleB || v.PrimaryEdgeComponent.ComponentType == CopeEdgeComponent.Component.BevelDepthB)
				.ToDictionary(v => v.PrimaryEdgeComponent.ComponentType);
			Assert.Equal(2, outOfPlane.Count);

			// No pattern of the library bevels an edge on its B side alone, so the sketch is asked
			// for the mitre's B pair directly.
			typeof(CopeEditControl).GetMethod("DrawBevelDiagram", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(View2D.CopeEditControl,
				new object[] { piece, new Vector2(6, 10), new Vector2(60, 60), "[1]", outOfPlane.Values.First().PrimaryEdgeComponent.FindAssociatedEdge(false), outOfPlane });
		}

		[Fact]
		public void CopeCommentLineWhosePatternALaterLineReplacesStillLoads()
		{
			// The end mitre takes the left end over, so the first line's pattern is gone from the
			// piece when its variable is set.
			string beam = File.ReadAllText(CamJobTests.Sample).Replace("** sample beam",
				"** STRUMIS_BEGIN_CUTS*****\r\n** Left|NoneWebFrontTop|a=5|\r\n** Left|EndMitre|a=5|\r\n** STRUMIS_END_CUTS*****");
			string file = Path.Combine(_folder, "commented.nc1");
			File.WriteAllText(file, beam);
			PieceView piece = PieceView.LoadCamFile(file, false, false);
			Assert.NotNull(piece);
			// The cut lines must not stop the load: the piece still has the sample's three holes.
			Assert.Equal(3, piece.Holes.Count);
		}

		[Fact]
		public void CopePickedBeforeTheDiagramFirstDrawsFillsTheVariableGrid()
		{
			LoadSample();
			View2D.SelectUserTool(new CopeEditTool());
			// No events run between choosing the tool and the click, so the diagram has not drawn yet.
			ClickAt(Web(50, 280));
			var grid = (Infragistics.Win.UltraWinGrid.UltraGrid)typeof(CopeEditControl).GetField("mUltraGrid", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(View2D.CopeEditControl);
			// The grid is filled when it has a row whose first cell is the arrow character
			// followed by a.
			Assert.Contains(grid.Rows.Cast<Infragistics.Win.UltraWinGrid.UltraGridRow>(), r => (string)r.Cells[0].Value == "\u2194a");
		}

		[Fact]
		public void RelativeMoveOfAHoleIsAnUndoStep()
		{
			LoadSample();
			View2D.SelectUserTool(new SelectionTool());
			// The hole at (200, 103.4) is selected first. The move tool then takes the hole click
			// and a target click at (400, 150), and its message box is answered with OK.
			ClickAt(Web(200, 103.4));
			View2D.SelectUserTool(new MoveRelativeTool());
			StruWalker.Tests.Dialogs.WhenOpens(f => f.GetType().Name == "MessageBoxForm", f => f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick());
			ClickAt(Web(200, 103.4));
			ClickAt(Web(400, 150));
			Assert.DoesNotContain(View2D.PieceView.Holes, h => (h.Position - new Vector2(200, 103.4)).Length() < 0.01);
			// Undo must put a hole back within 0.01 of its starting point.
			Assert.True(View2D.Undo());
			Assert.Contains(View2D.PieceView.Holes, h => (h.Position - new Vector2(200, 103.4)).Length() < 0.01);
		}

		[Fact]
		public void ScribeLineToolStartsWithNoPieceLoaded()
		{
			View2D.SelectUserTool(new ScribeLineTool());
			// The tool must become active even though no piece has been loaded.
			Assert.IsType<ScribeLineTool>(View2D.ActiveUserTool);
		}

		[Fact]
		public void StruCamImportSkipsTheScribePoints()
		{
			string file = Path.Combine(_folder, "piece.txt");
			File.WriteAllLines(file, new[]
			{
				"Contract : C1 Mark : B1 Revision : A Date : 2020/01/01 Version : 1 Type : B",
				"0", "0", "0", "part", "desc", "cust", "rev1", "rev2", "1", "mm", "unit", "attr", "0", "0", "0",
				"[ScribeData]", "2", "10,20", "30,40",
			});
			// Passes if ImportCamFile returns without throwing. The file ends with a ScribeData
			// block holding a count and two points.
			new StruCamImport().ImportCamFile(file);
		}
	}
}
