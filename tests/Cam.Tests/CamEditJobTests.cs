/*
 * Exercises the 2D editing jobs on a container control hosted in a plain form: each test gets a
 * fresh temp folder holding a copy of the sample piece, which is loaded and fitted before any
 * messages are processed. The tests act as a user would through small helpers: ClickAt sends move,
 * press and release to the active tool at a drawing point turned into client pixels, ContextMenu
 * fires a toolbar tool's click handler by reflection, and Answer fills in and accepts the next
 * modal dialog of a given type from the idle loop. Assertions then read the piece's holes,
 * scribes, cope parameters and web outline, or the undo state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TALLENEX.Applications.Cam;
using TALLENEX.Applications.Cam.Controls;
using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.Shared.Geometry;
using Xunit;

// The form-driving test classes share WinForms and libgdiplus state, which is not safe across
// threads under Mono: the classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Cam.Tests
{
	/// <summary>
	/// The editing jobs C7-C12, driven below the licence-checked form: on a CamContainerControl
	/// hosted in a plain form, the way CamForm's ribbon handlers call it.
	/// </summary>
	public sealed class CamEditJobTests : IDisposable
	{
		private readonly string _folder = Path.Combine(Path.GetTempPath(), "CamEdit" + Guid.NewGuid().ToString("N"));
		private readonly Form _host = new Form { Size = new Size(1200, 800) };
		private readonly CamContainerControl _container = new CamContainerControl { Dock = DockStyle.Fill };

		public CamEditJobTests()
		{
			Directory.CreateDirectory(_folder);
			File.Copy(CamJobTests.Sample, Path.Combine(_folder, "beam.nc1"));
			_host.Controls.Add(_container);
			_host.Show();
			// Loaded and fitted before DoEvents, so the first layout already shows the whole piece
			// and later drawing-to-client mappings are stable.
			View2D.LoadCamFile(Path.Combine(_folder, "beam.nc1"));
			View2D.FitView();
			Application.DoEvents();
		}

		public void Dispose()
		{
			// Disposing the form also disposes the container it hosts.
			_host.Dispose();
			Directory.Delete(_folder, true);
		}

		private CamControl View2D
		{
			get { return _container.CamControl; }
		}

		private PieceView Piece
		{
			get { return View2D.PieceView; }
		}

		private Vector2 Web(double x, double y)
		{
			// Hole positions are kept in web-face coordinates, while clicks need global drawing
			// coordinates: Web(200, 103.4) is the point that At matches against a hole at (200,
			// 103.4).
			return new Vector2(x, y) + Piece.GetProfileView(FaceType.WebFront).ProfileOffset;
		}

		private Point Client(Vector2 drawing)
		{
			return View2D.DrawingPointToClient((PointF)drawing);
		}

		/// <summary>Moves to and clicks at a drawing point with the active tool.</summary>
		private void ClickAt(Vector2 drawing)
		{
			Point p = Client(drawing);
			// The move comes first so the tool sees the cursor at the point before the press, as
			// with a real mouse.
			View2D.ActiveUserTool.OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
			View2D.ActiveUserTool.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
			View2D.ActiveUserTool.OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
		}

		private void ContextMenu(string key)
		{
			var manager = Field<Infragistics.Win.UltraWinToolbars.UltraToolbarsManager>(View2D, "mToolbarsManager");
			// Calls the same handler a click on the menu tool with this key would, without showing
			// the menu.
			Call(View2D, "ToolbarsManager_ToolClick", manager, new Infragistics.Win.UltraWinToolbars.ToolClickEventArgs(manager.Tools[key], null));
		}

		private static bool At(HoleView hole, double x, double y)
		{
			// Positions match within 0.01 drawing units.
			return (hole.Position - new Vector2(x, y)).Length() < 0.01;
		}

		private string Holes(PieceView piece)
		{
			// One line per hole, sorted, so two pieces compare equal regardless of the order of
			// their holes.
			return string.Join(";", piece.Holes.Select(h => h.Face + " " + h.HoleType + " " + h.Diameter + " " + h.Position + " " + h.SlotEndPosition).OrderBy(s => s));
		}

		/// <summary>Answers the next modal dialog of type T: fills it in and presses OK.</summary>
		private static void Answer<T>(Action<T> fill) where T : Form
		{
			// Must be set up before the action that opens the dialog: the dialog's modal loop
			// keeps raising Idle, which is when the handler finds it.
			EventHandler idle = null;
			idle = (sender, e) =>
			{
				T form = Application.OpenForms.OfType<T>().FirstOrDefault();
				if (form != null)
				{
					// Removed before filling so it answers only one dialog; setting DialogResult
					// then closes the modal form.
					Application.Idle -= idle;
					fill(form);
					form.DialogResult = DialogResult.OK;
				}
			};
			Application.Idle += idle;
		}

		private static T Field<T>(object owner, string name)
		{
			// A renamed field makes GetField return null, and the call throws.
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		private static void Call(object owner, string name, params object[] args)
		{
			owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
		}

		[Fact]
		public void C7_SaveAsCam15DstvAndFeniceWriteFilesThatReloadWithTheSameHoles()
		{
			string cam = Path.Combine(_folder, "out.cam");
			string dstv = Path.Combine(_folder, "out.nc1");
			string fenice = Path.Combine(_folder, "out.fnc");
			// Saved as file format version 15, which the reload below checks.
			Piece.SavePiece(cam, 15);
			Piece.SavePieceAsDstv(dstv, TALLENEX.CamDstv.ParDstv.NotchVersion.New);
			Assert.False(Piece.SavePieceAsFenice(fenice, null)); // the web notch has no Fenice macro
			// The Fenice file is still written even though the save reports false.
			Assert.Contains("[PIECE 1]", File.ReadAllText(fenice));
			string holes = Holes(Piece);
			PieceView fromCam = PieceView.LoadCamFile(cam, false, false);
			Assert.Equal(DisplayMode.StruCad, fromCam.Mode);
			Assert.Equal(15, fromCam.OriginalPiece.Version);
			Assert.Equal(holes, Holes(fromCam));
			// The DSTV file must reload with the same holes as the CAM file.
			Assert.Equal(holes, Holes(PieceView.LoadCamFile(dstv, false, false)));
		}

		[Fact]
		public void C8_UndoRestoresADeletedHoleAndRedoDeletesItAgain()
		{
			View2D.SelectUserTool(new SelectionTool());
			// Selects the web hole at (200, 103.4); after its deletion two of the sample's three
			// holes remain.
			ClickAt(Web(200, 103.4));
			ContextMenu("DeleteHole");
			Assert.Equal(2, Piece.Holes.Count);
			Assert.True(_container.Undo());
			Assert.Contains(Piece.Holes, h => At(h, 200, 103.4));
			Assert.True(_container.Redo());
			Assert.Equal(2, Piece.Holes.Count);
		}

		[Fact]
		public void C9_WindowSelectThenDeleteRemovesExactlyTheEnclosedHoles()
		{
			View2D.SelectUserTool(new SelectionWindowTool(View2DControl.PickType.Window));
			// The two clicks are opposite corners of a window from (150, 60) to (250, 150), which
			// encloses only the hole at (200, 103.4).
			ClickAt(Web(150, 60));
			ClickAt(Web(250, 150));
			Assert.Single(Piece.GetSelectedFeatures());
			ContextMenu("DeleteHole");
			Assert.Equal(2, Piece.Holes.Count);
			Assert.DoesNotContain(Piece.Holes, h => At(h, 200, 103.4));
		}

		[Fact]
		public void C10_AddedHoleIsEditedAndDeletedInTheHolesGrid()
		{
			View2D.SelectUserTool(new HoleEditTool());
			// Places a new hole far from the sample's; X > 900 picks it out, making four in all.
			ClickAt(Web(1000, 150));
			View2D.SelectUserTool(new SelectionTool());
			Assert.Equal(4, Piece.Holes.Count);
			HoleView added = Piece.Holes.Single(h => h.Position.X > 900);
			var grid = _container.HolesViewControl.Grid;
			// The grid row is found by the hole it is bound to, through the bound object's Tag.
			var row = grid.Rows.Cast<Infragistics.Win.UltraWinGrid.UltraGridRow>().Single(r => ((dynamic)r.ListObject).Tag == added);
			// Editing the cell writes through to the hole.
			row.Cells[(int)HolesViewControl.HoleColumn.Diameter].Value = (TALLENEX.Shared.Utility.Length)26.0;
			Assert.Equal(26.0, (double)added.Diameter);
			// false suppresses the confirmation prompt, so deleting the row removes the hole at
			// once.
			row.Delete(false);
			Assert.DoesNotContain(added, Piece.Holes);
		}

		[Fact]
		public void C10_RightClickWithTheHoleToolOffersRelativeCoordinates()
		{
			View2D.SelectUserTool(new HoleEditTool());
			View2D.ContextMenuStrip.Show(View2D, Client(Web(1000, 150)));
			// The menu item's text is compared with the tool's resolved caption rather than a
			// fixed string.
			string caption = Field<Infragistics.Win.UltraWinToolbars.UltraToolbarsManager>(View2D, "mToolbarsManager").Tools["EnterRelativeCoordinates"].CaptionResolved;
			Assert.Contains(View2D.ContextMenuStrip.Items.Cast<ToolStripItem>(), item => item.Available && item.Text == caption);
			View2D.ContextMenuStrip.Close();
		}

		[Fact]
		public void C11_PickedCopeTakesAnotherPatternFromTheLibrary()
		{
			View2D.SelectUserTool(new CopeEditTool());
			Application.DoEvents();
			// (50, 280) lies on the web notch at the left end, picking that cope.
			ClickAt(Web(50, 280));
			Assert.NotNull(Piece.Cope.SelectedParameters);
			string before = string.Join(";", Piece.GetProfileView(FaceType.WebFront).SolidGeometry.Vertices.Select(v => v.Position));
			dynamic combo = Field<object>(View2D.CopeEditControl, "mCopeTypeComboEditor");
			Assert.True(combo.Items.Count > 1);
			// Switches to whichever other pattern is not current, so the outline must change.
			combo.SelectedIndex = combo.SelectedIndex == 0 ? 1 : 0;
			Call(View2D.CopeEditControl, "OnUserSelectedPatternFromDropDownMenu", combo, EventArgs.Empty);
			Assert.NotEqual(before, string.Join(";", Piece.GetProfileView(FaceType.WebFront).SolidGeometry.Vertices.Select(v => v.Position)));
		}

		[Fact]
		public void C12_ScribeRectangleAddsAClosedScribeContour()
		{
			View2D.SelectUserTool(new ScribeShapeTool(ScribeShape.Rectangle));
			ClickAt(Web(1000, 100));
			ClickAt(Web(1100, 200));
			Scribe scribe = Piece.Scribes.Single();
			Assert.Equal(FaceType.WebFront, scribe.Face);
			Assert.Equal(4, scribe.Parts.Sum(p => p.Contour.Edges.Count));
			Assert.True(View2D.CanUndo);
		}

		[Fact]
		public void CopeDetectedOnLoadKeepsTheWebOutlineClosed()
		{
			// The left-end notch found on load is 100 long and 50 deep.
			CopeParameters notch = Piece.Cope.GetSideParameters(CopeSide.Left).CopeParameters.Single(c => !c.Pattern.IsNoneCutPattern());
			Assert.Equal(100.0, notch.Variables["a"].Value, 6);
			Assert.Equal(50.0, notch.Variables["b"].Value, 6);
			foreach (Loop2D loop in Piece.GetProfileView(FaceType.WebFront).SolidGeometry.Faces.SelectMany(f => f.Loops))
			{
				for (int i = 0; i < loop.Edges.Count; i++)
				{
					// Each edge must end where the next starts; the modulo wraps the last edge
					// back to the first, so the loop is closed.
					Assert.True((loop.Edges[i].EndVertex.Position - loop.Edges[(i + 1) % loop.Edges.Count].StartVertex.Position).Length() < 0.01);
				}
			}
		}

		[Fact]
		public void CopeVariableEditedInTheGridResizesTheNotch()
		{
			View2D.SelectUserTool(new CopeEditTool());
			Application.DoEvents();
			ClickAt(Web(50, 280));
			var grid = Field<Infragistics.Win.UltraWinGrid.UltraGrid>(View2D.CopeEditControl, "mUltraGrid");
			var cell = grid.Rows.Cast<Infragistics.Win.UltraWinGrid.UltraGridRow>().Single(r => (string)r.Cells[0].Value == "\u2194a").Cells[1]; // a is a span: the length sign
			cell.Value = 150.0;
			cell.Activate();
			// The handler applies the edited value from the active cell.
			Call(View2D.CopeEditControl, "OnUserExitEditVariableMode", grid, EventArgs.Empty);
			Assert.Equal(150.0, Piece.Cope.SelectedParameters.Variables["a"].Value, 6);
			// The notch corner moves to 150 along; 253.4 is the web top at 303.4 less the
			// unchanged depth b of 50.
			Assert.Contains(Piece.GetProfileView(FaceType.WebFront).SolidGeometry.Vertices, v => (v.Position - new Vector2(150, 253.4)).Length() < 0.01);
		}

		[Fact]
		public void DraggedHoleIsOneUndoStep()
		{
			View2D.SelectUserTool(new MoveTool());
			Point from = Client(Web(200, 103.4));
			Point to = Client(Web(400, 150));
			View2D.ActiveUserTool.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
			// The mid-point move leaves the drag with several steps, which must still add up to
			// one undo entry.
			View2D.ActiveUserTool.OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, (from.X + to.X) / 2, to.Y, 0));
			View2D.ActiveUserTool.OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
			View2D.ActiveUserTool.OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
			Assert.DoesNotContain(Piece.Holes, h => At(h, 200, 103.4));
			Assert.True(View2D.Undo());
			Assert.Contains(Piece.Holes, h => At(h, 200, 103.4));
			// Nothing is left to undo, so the drag was a single step.
			Assert.False(View2D.CanUndo);
		}

		[Fact]
		public void ArrayCopyInMetricTakesTheTypedSpacingInMillimetres()
		{
			_container.Units = TALLENEX.Shared.Utility.UnitsOfMeasurement.Metric;
			View2D.SelectUserTool(new SelectionTool());
			ClickAt(Web(200, 203.4));
			// Answer is set up first because the menu action opens the dialog modally.
			Answer<TALLENEX.Applications.Cam.Forms.ArrayCopyForm>(f =>
			{
				Field<dynamic>(f, "mNumColumnsNumericEditor").Value = 3;
				// 100 is typed as text and read in millimetres, placing the copies at 300 and 400
				// from 200.
				Field<dynamic>(f, "mColumnSpacingNumericEditor").Text = "100";
			});
			ContextMenu("ArrayCopyHole");
			Assert.Contains(Piece.Holes, h => At(h, 300, 203.4));
			Assert.Contains(Piece.Holes, h => At(h, 400, 203.4));
			// Five: the sample's three holes plus the two new copies.
			Assert.Equal(5, Piece.Holes.Count);
		}

		[Fact]
		public void HoleArrayPitchPlacesTheHolesApart()
		{
			View2D.SelectUserTool(new HoleEditTool());
			ClickAt(Web(1000, 150));
			HoleArray array = View2D.HoleEditControl.HoleGroupProperties.ComponentsCollection.OfType<HoleArray>().First();
			array.NumHolesX = 3;
			array.NumHolesY = 1;
			array.HoleSpacingX = (TALLENEX.Shared.Utility.Length)70.0;
			// The handler is invoked with null sender and arguments to apply the edited array
			// properties to the piece.
			Call(View2D.HoleEditControl, "PropertyValueChangedHandler", null, null);
			List<double> xs = Piece.Holes.Where(h => h.Position.X > 900).Select(h => h.Position.X).OrderBy(x => x).ToList();
			Assert.Equal(3, xs.Count);
			// Successive holes are 70 apart, the set pitch.
			Assert.Equal(70.0, xs[1] - xs[0], 6);
			Assert.Equal(70.0, xs[2] - xs[1], 6);
		}

		[Fact]
		public void SlotConvertsToAHoleAtEachEnd()
		{
			View2D.SelectUserTool(new SelectionTool());
			// The top-flange slot is picked at its midpoint (530, 40), converted to global
			// coordinates for the click.
			ClickAt(Piece.ConvertProfilePointToGlobalPoint(FaceType.TopFlange, new Vector2(530, 40)));
			ContextMenu("ConvertSlottoTwoEndHoles");
			Assert.Equal(2, Piece.Holes.Count(h => h.Face == FaceType.TopFlange && h.HoleType == HoleType.Regular));
			Assert.Contains(Piece.Holes, h => At(h, 500, 40));
			// The two new holes sit at the slot's ends, 30 each side of the clicked midpoint.
			Assert.Contains(Piece.Holes, h => At(h, 560, 40));
		}

		[Fact]
		public void ScribeLineTextIsEditedInItsPropertiesForm()
		{
			View2D.SelectUserTool(new ScribeLineTool());
			ClickAt(Web(700, 150));
			ClickAt(Web(900, 150));
			Scribe scribe = Piece.Scribes.Single();
			// Part 1's first edge runs along the clicked line, expected near 200 long between
			// (700, 150) and (900, 150).
			Assert.InRange((scribe.Parts[1].Contour.Edges[0].End - scribe.Parts[1].Contour.Edges[0].Start).Length(), 190.0, 210.0);
			View2D.SelectUserTool(new SelectionTool());
			// Selected directly, so the properties action acts on this scribe.
			scribe.Selected = true;
			Answer<TALLENEX.Applications.Cam.Forms.PropertiesForm>(f => f.ScribeText.Name = "W1");
			ContextMenu("ScribeTextProperties");
			// The name typed into the dialog lands on the scribe's first part's text.
			Assert.Equal("W1", scribe.Parts[0].Text.Name);
		}
	}
}
