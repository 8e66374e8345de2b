/*
 * Exercises the CAM program's chop and extend, rotation, property editing, batch processing,
 * command-line conversion, batch print and About jobs. Each test works on a private copy of the
 * shared sample piece inside a fresh temporary folder. Start turns arguments into a shown CamForm,
 * and the reflection helpers Field and Call reach the form's private controls and handlers.
 * EditProperty and TypeIntoCell enter values the way the grids' own editors do. Dialogs that open
 * during a step are answered by handlers registered with StruWalker.Tests.Dialogs.WhenOpens before
 * that step runs. Several tests skip the form and run BatchOperation or BatchProcessor directly on
 * a loaded PieceView.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TALLENEX.Applications.Cam;
using TALLENEX.Applications.Cam.BatchProcessing;
using TALLENEX.Applications.Cam.Controls;
using TALLENEX.Applications.Cam.Forms;
using TALLENEX.Shared.StruCad;
using Xunit;

namespace Cam.Tests
{
	/// <summary>
	/// Jobs C13-C19 on the CAM program as Program.Main starts it (no licence key): the editing jobs
	/// are driven below the form, the way the ribbon handlers call them.
	/// </summary>
	public sealed class CamBatchJobTests : IDisposable
	{
		/// <summary>
		/// The GUID suffix gives each test instance its own folder, so the recursive delete in
		/// Dispose touches only this test's files.
		/// </summary>
		private readonly string _dir = Path.Combine(Path.GetTempPath(), "CamBatch" + Guid.NewGuid().ToString("N"));
		private readonly string _file;
		/// <summary>
		/// Set only by Start, which is why Dispose checks it for null: tests that never call Start
		/// leave it unset.
		/// </summary>
		private CamForm _form;

		public CamBatchJobTests()
		{
			Directory.CreateDirectory(_dir);
			_file = Path.Combine(_dir, "beam.nc1");
			// Tests edit, print and convert this copy, so every output they write lands in the
			// temporary folder and the shared sample is left as it was.
			File.Copy(CamJobTests.Sample, _file);
		}

		public void Dispose()
		{
			if (_form != null && !_form.IsDisposed)
			{
				_form.Dispose();
			}
			// The recursive delete also removes outputs written beside the copy, such as
			// X_beam.cam, C17's out folder and the saved operation sets.
			Directory.Delete(_dir, true);
			StruWalker.Tests.Dialogs.Check();
		}

		private CamForm Start(params string[] args)
		{
			string key, piece;
			// ParseArguments returns the argument groups and hands back the key and piece through
			// out parameters; an empty group list is passed to CamForm as null rather than as an
			// empty list.
			List<List<string>> groups = Program.ParseArguments(args, out key, out piece);
			_form = new CamForm(key, groups.Count > 0 ? groups : null);
			_form.Show();
			if (piece != null)
			{
				_form.LoadCamFile(piece);
			}
			// Pumping queued window messages lets layout and load events finish before the test
			// inspects the form.
			Application.DoEvents();
			return _form;
		}

		private CamContainerControl Container
		{
			// GetField returns null if the private field is renamed, and the GetValue call then
			// throws NullReferenceException.
			get { return (CamContainerControl)typeof(CamForm).GetField("mCamContainerControl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_form); }
		}

		private static T Field<T>(object owner, string name)
		{
			// DeclaredOnly sees only the fields a type declares itself, so the loop climbs through
			// base types to find a private field declared higher up. A name that is never found
			// ends in NullReferenceException once BaseType passes object and returns null.
			for (Type type = owner.GetType(); ; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (field != null)
				{
					return (T)field.GetValue(owner);
				}
			}
		}

		private static object Call(object owner, string name, params object[] args)
		{
			// Uses the same base-type walk as Field, for private instance methods. Invoke wraps
			// anything the method throws in TargetInvocationException, and
			// OperationSetNamingAnotherTypeIsRefused relies on that.
			for (Type type = owner.GetType(); ; type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (method != null)
				{
					return method.Invoke(owner, args);
				}
			}
		}

		/// <summary>Types a value into the properties panel's grid row, as the grid's own editor does.</summary>
		private void EditProperty(string name, object value)
		{
			// Starts from the selected item and climbs to the root, because the property rows are
			// reached only through the grid's item tree.
			GridItem root = Field<PropertyGrid>(Container.CamPropertiesControl, "mPropertyGrid").SelectedGridItem;
			while (root.Parent != null)
			{
				root = root.Parent;
			}
			// Searches exactly two levels below the root, the category rows and their property
			// rows. A property nested deeper is not found, and First then throws.
			GridItem item = root.GridItems.Cast<GridItem>().SelectMany(c => c.GridItems.Cast<GridItem>()).First(i => i.PropertyDescriptor != null && i.PropertyDescriptor.Name == name);
			item.GetType().GetMethod("SetValue").Invoke(item, new[] { value, null });
		}

		/// <summary>Types into a grid cell as a person does: clicks the cell, types and leaves it.</summary>
		private static void TypeIntoCell(Control grid, int row, int column, string text)
		{
			// Pumps messages first so the grid has built its rows before a cell is made current.
			Application.DoEvents();
			// _view is a private DataGridView inside the grid control, found through Field's
			// base-type walk.
			DataGridView view = Field<DataGridView>(grid, "_view");
			view.CurrentCell = view.Rows[row].Cells[column];
			// BeginEdit(true) opens the cell's editing control. Setting its text and then calling
			// EndEdit commits the value through the grid's own parsing, as leaving the cell would.
			view.BeginEdit(true);
			view.EditingControl.Text = text;
			view.EndEdit();
			Application.DoEvents();
		}

		[Fact]
		public void C13_ChopBothEndsThroughThePaneShortensThePieceAndStopsAtTheOrigin()
		{
			Start(_file);
			CamControl view = Container.CamControl;
			view.SelectUserTool(new ChopExtendTool());
			// A right extend of -1000 chops 1000 off the right end of the 6000 sample piece.
			Field<NumericUpDown>(Container.ChopExtendControl, "mExtendRight").Value = -1000;
			// Typed beyond the piece: the left end stops at the origin, the centre (3000).
			Field<NumericUpDown>(Container.ChopExtendControl, "mExtendLeft").Value = -7000;
			// Switching back to the selection tool precedes the checks. The piece is 6000 less
			// 1000 on the right and 3000 on the left, so 2000, and the change must be an undo
			// step.
			view.SelectUserTool(new SelectionTool());
			Assert.Equal(2000.0, view.PieceView.PieceLength);
			Assert.True(view.CanUndo);
		}

		[Fact]
		public void C14_RotateInWebPlaneTurnsThePieceEndForEnd()
		{
			Start(_file);
			CamControl view = Container.CamControl;
			string outline = Outline(view.PieceView);
			// Turning end for end maps a hole at x to 6000 - x, so the sample's holes at x 200,
			// 200 and 500 become 5800, 5800 and 5500. Positions are rounded to one decimal to
			// absorb floating-point error.
			view.RotateInWebPlane();
			Assert.Equal(new[] { 5500.0, 5800.0, 5800.0 }, view.PieceView.Holes.Select(h => Math.Round(h.Position.X, 1)).OrderBy(x => x));
			Assert.Equal(CopeSide.Right, Notch(view.PieceView));
			Assert.Contains("<5900, 50>", Outline(view.PieceView));
			// A second turn must restore the left notch and the exact first outline. Undo then
			// reverses only that second turn, which leaves the right notch.
			view.RotateInWebPlane();
			Assert.Equal(CopeSide.Left, Notch(view.PieceView));
			Assert.Equal(outline, Outline(view.PieceView));
			Assert.True(view.Undo());
			Assert.Equal(CopeSide.Right, Notch(view.PieceView));
		}

		private static string Outline(PieceView piece)
		{
			// Formatting vertices to one decimal and sorting them makes the string independent of
			// vertex order and of tiny numeric differences.
			return string.Join(";", piece.GetProfileView(FaceType.WebFront).SolidGeometry.Vertices.Select(v => string.Format("<{0:0.#}, {1:0.#}>", v.Position.X, v.Position.Y)).OrderBy(v => v));
		}

		private static CopeSide Notch(PieceView piece)
		{
			// Single throws unless exactly one end has a cope parameter whose pattern is not the
			// none pattern. The helper therefore also checks that the notch is on one end only.
			return new[] { CopeSide.Left, CopeSide.Right }.Single(side => piece.Cope.GetSideParameters(side).CopeParameters.Any(c => !c.Pattern.IsNoneCutPattern()));
		}

		[Fact]
		public void C15_EditedSteelQualityIsWrittenToThePiece()
		{
			Start(_file);
			// The value goes in through the grid item, so it has to pass through the panel down to
			// the piece's grade and mark the panel as changed.
			EditProperty("SteelQuality", "S355");
			Assert.Equal("S355", Container.CamControl.PieceView.OriginalPiece.Grade);
			Assert.True(Container.CamPropertiesControl.PropertiesChanged);
		}

		[Fact]
		public void C16_BatchFormsExtendEveryPieceAndWriteCam()
		{
			Start();
			BatchProcessForm processForm = new BatchProcessForm(new List<string> { _file });
			processForm.Show();
			Application.DoEvents();
			// Registered before the click that opens BatchOperationForm. The handler chooses piece
			// dimensions and extend right, sets piece length plus 500, and presses OK.
			StruWalker.Tests.Dialogs.WhenOpens(f => f is BatchOperationForm, f =>
			{
				Field<Infragistics.Win.UltraWinEditors.UltraComboEditor>(f, "mSelectComboEditor").Value = FeatureType.PieceDimensions;
				Field<Infragistics.Win.UltraWinEditors.UltraComboEditor>(f, "mActionComboEditor").Value = ActionType.ExtendRight;
				var grid = Field<Control>(f, "mActionGrid");
				// Row 0 column 0 takes the parameter, and row 1 columns 1 and 2 take the operation
				// and the value. The texts are the localised enum names that the combo cells list.
				TypeIntoCell(grid, 0, 0, ExtendLengthParameters.PieceLength.GetLocalisedEnumValue());
				TypeIntoCell(grid, 1, 1, ActionOperation.Add.GetLocalisedEnumValue());
				TypeIntoCell(grid, 1, 2, "500");
				Field<Infragistics.Win.Misc.UltraButton>(f, "mOkButton").PerformClick();
			});
			DataGridView cells = Field<DataGridView>(Field<Control>(processForm, "mBatchOperationsGrid"), "_view");
			// A content click on column 0 of the last operations row is what brings up the
			// BatchOperationForm answered above.
			Call(cells, "OnCellContentClick", new DataGridViewCellEventArgs(0, cells.Rows.Count - 1));
			var type = Field<Infragistics.Win.UltraWinEditors.UltraComboEditor>(processForm, "mOutputFileTypeSelector");
			// The selection handler is called by hand after the index is set. Index 2 is the
			// choice that yields the .cam file checked below.
			type.SelectedIndex = 2;
			Call(processForm, "OnUserSelectedOutputFileTypeFromDropDownMenu", type, EventArgs.Empty);
			Field<Control>(processForm, "mOutputFilenamePrefix").Text = "X_";
			Call(processForm, "ProcessButton_Click", null, EventArgs.Empty);
			processForm.Close();

			// Extending the 6000 piece by 500 on the right gives 6500. The output name is the
			// prefix, then the input name with a .cam extension.
			Assert.Equal(6500.0, PieceView.LoadCamFile(Path.Combine(_dir, "X_beam.cam"), false, false).PieceLength);
		}

		[Fact]
		public void C17_CommandLineConvertsAFolderToPrefixedCamFilesAndExits()
		{
			string outPath = Path.Combine(_dir, "out");
			Directory.CreateDirectory(outPath);
			// Runs the built program under mono as a separate process. Every .nc1 file in the
			// folder converts to .cam with the Y_ prefix in outPath, and the test fails if the
			// process has not exited within 60 seconds.
			var start = new System.Diagnostics.ProcessStartInfo("mono", string.Format("\"{0}\" \"in={1}/*.nc1\" outtype=.cam outprefix=Y_ \"outpath={2}\" exitapp=true",
				new Uri(typeof(CamForm).Assembly.CodeBase).LocalPath, _dir, outPath)) { UseShellExecute = false };
			using (var process = System.Diagnostics.Process.Start(start))
			{
				Assert.True(process.WaitForExit(60000));
			}
			// No operations are given, so the converted piece keeps its 6000 length.
			Assert.Equal(6000.0, PieceView.LoadCamFile(Path.Combine(outPath, "Y_beam.cam"), false, false).PieceLength);
		}

		[Fact]
		public void C18_BatchPrintLoadsEachFileInTurnAndSkipsTheMissingOne()
		{
			Start();
			string bad = Path.Combine(_dir, "bad.nc1");
			// A file holding only the EN line fails to load and raises an error dialog.
			File.WriteAllText(bad, "EN\r\n");
			// The print dialog, then the load error of the bad file; the good one loads last.
			var loadedWhenAsked = new List<string>();
			// Each dialog that opens records the file loaded at that moment and is closed with OK.
			// The expected order is the print dialog with nothing loaded (an empty name), then the
			// load error with bad as the loaded name; the missing none.nc1 adds no entry.
			StruWalker.Tests.Dialogs.WhenOpens(f => true, f =>
			{
				loadedWhenAsked.Add(Container.CamControl.LoadedFileName);
				f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
			}, true);
			// This machine has no printer: printing the good file may throw, after it is loaded.
			Record.Exception(() => _form.BatchPrintCamFiles(new List<string> { Path.Combine(_dir, "none.nc1"), bad, _file }));
			Assert.Equal(new[] { "", bad }, loadedWhenAsked);
			// After the whole list, the last good file is the one left loaded.
			Assert.Equal(_file, Container.CamControl.LoadedFileName);
		}

		[Fact]
		public void C19_AboutListsTheProgramAndItsAssemblies()
		{
			Start();
			List<string> names = null;
			StruWalker.Tests.Dialogs.WhenOpens(f => f is TALLENEX.Shared.Controls.Forms.AboutForm, f =>
			{
				names = f.Controls.OfType<ListView>().First().Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
				f.Close();
			});
			// About is private, so it runs through Call. The handler copies the list view's item
			// texts and closes the form.
			Call(_form, "About");
			Assert.Contains("TALLENEX.Applications.Cam", names);
			Assert.Contains("TALLENEX.StruCam", names);
		}

		[Fact]
		public void ChopWithShiftedLeftEndRemovesHolesInTheCutPart()
		{
			Start(_file);
			CamControl view = Container.CamControl;
			view.SelectUserTool(new ChopExtendTool());
			ChopExtendTool tool = (ChopExtendTool)view.ActiveUserTool;
			// With the left origin at 300, an extend of -150 chops 150, so the length becomes
			// 5850. With features shifted, the hole at 500 moves to 350, and the two holes at x
			// 200, inside the removed span, are deleted.
			tool.ExtendLeftOrigin = 300;
			tool.ShiftLeftFeatures = true;
			tool.ExtendLeft = -150;
			view.SelectUserTool(new SelectionTool());
			Assert.Equal(5850.0, view.PieceView.PieceLength);
			Assert.Equal(350.0, view.PieceView.Holes.Single().Position.X, 3);
		}

		[Fact]
		public void EdgeLimitDecidesWhichHolesClashWithTheEdges()
		{
			PieceView piece = PieceView.LoadCamFile(_file, false, false);
			// A coefficient of 0 counts clashes with no edge margin. Raising it to 5 must make
			// more holes count as clashing.
			piece.DistanceFromEdgeCoefficient = 0;
			int loose = piece.GetNumClashingHoles();
			piece.DistanceFromEdgeCoefficient = 5;
			Assert.True(loose < piece.GetNumClashingHoles());
		}

		[Fact]
		public void RotateAboutMemberAxisMovesFlangeHolesToTheOtherFlange()
		{
			Start(_file);
			Container.CamControl.RotateAboutMemberAxis();
			// The sample's one 18 mm hole must move to the bottom flange and keep its x of 500.
			HoleView hole = Container.CamControl.PieceView.Holes.Single(h => h.Diameter == 18);
			Assert.Equal(FaceType.BotFlange, hole.Face);
			Assert.Equal(500.0, hole.Position.X, 3);
		}

		[Fact]
		public void SkewCutAngleEditAddsAnEndMitre()
		{
			Start(_file);
			// The angle edit raises a message box, which is answered with OK. The edit must then
			// leave an end mitre on the right end.
			StruWalker.Tests.Dialogs.WhenOpens(f => f.GetType().Name == "MessageBoxForm", f => f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick());
			EditProperty("SkewCutAngleWebEnd", 10.0);
			Assert.NotNull(Container.CamControl.PieceView.Cope.GetParametersImplementingPattern(CopeSide.Right, CopeLibrary.IDEndMitre));
		}

		[Fact]
		public void HoleFilterDeletesOnlyTheMatchingHoles()
		{
			PieceView piece = PieceView.LoadCamFile(_file, false, false);
			BatchOperation operation = new BatchOperation { Feature = FeatureType.Hole };
			// Deleting every hole over 20 in diameter must leave only the sample's 18 mm hole.
			operation.Filters.Add(new BatchFilter { FilterBy = HoleParameters.Diameter, Operation = FilterOperation.GreaterThan, Value = 20.0 });
			operation.Actions.Add(new BatchAction { ActionType = ActionType.Delete });
			List<Tuple<BatchProcessor.LogLevel, string>> log;
			operation.Process(out log, piece);
			Assert.Equal(18.0, (double)piece.Holes.Single().Diameter);
		}

		[Fact]
		public void NegativeExtendIsRefusedWithAnError()
		{
			PieceView piece = PieceView.LoadCamFile(_file, false, false);
			BatchOperation operation = new BatchOperation { Feature = FeatureType.PieceDimensions };
			// Adding -10 with ExtendCentre must log exactly one entry, an error, and leave the
			// length at 6000.
			operation.Actions.Add(new BatchAction { ActionType = ActionType.ExtendCentre, Parameter = ExtendLengthParameters.PieceLength, Operation = ActionOperation.Add, Value = -10.0 });
			List<Tuple<BatchProcessor.LogLevel, string>> log;
			operation.Process(out log, piece);
			Assert.Equal(BatchProcessor.LogLevel.Error, log.Single().Item1);
			Assert.Equal(6000.0, piece.PieceLength);
		}

		[Fact]
		public void SavedOperationSetLoadsBack()
		{
			BatchOperation operation = new BatchOperation { Feature = FeatureType.Cuts };
			operation.Actions.Add(new BatchAction { ActionType = ActionType.CutsToScribes, Parameter = CutsToScribesParameters.UseDashedScribeLines, Operation = ActionOperation.SetEqual, Value = true });
			string set = Path.Combine(_dir, "set.bat");
			using (BatchProcessForm saved = new BatchProcessForm(new List<string>()))
			{
				// The set, save, load and get members are private and are reached through Call.
				// The round trip is compared by ToString text.
				Call(saved, "SetBatchOperations", new List<BatchOperation> { operation });
				Call(saved, "SaveBatchOperations", set);
			}
			using (BatchProcessForm loaded = new BatchProcessForm(new List<string>()))
			{
				Call(loaded, "LoadBatchOperations", set);
				Assert.Equal(operation.ToString(), ((List<BatchOperation>)Call(loaded, "GetBatchOperations")).Single().ToString());
			}
		}

		[Fact]
		public void OperationSetNamingAnotherTypeIsRefused()
		{
			BatchOperation operation = new BatchOperation { Feature = FeatureType.Hole };
			// A filter value of an unrelated type, Version, is saved. Loading that set must throw
			// SerializationException, which arrives wrapped by Invoke, and must leave the
			// operation list empty.
			operation.Filters.Add(new BatchFilter { FilterBy = HoleParameters.Diameter, Operation = FilterOperation.EqualTo, Value = new Version(1, 0) });
			string set = Path.Combine(_dir, "other.bat");
			using (BatchProcessForm saved = new BatchProcessForm(new List<string>()))
			{
				Call(saved, "SetBatchOperations", new List<BatchOperation> { operation });
				Call(saved, "SaveBatchOperations", set);
			}
			using (BatchProcessForm loaded = new BatchProcessForm(new List<string>()))
			{
				TargetInvocationException refused = Assert.Throws<TargetInvocationException>(() => Call(loaded, "LoadBatchOperations", set));
				Assert.IsType<System.Runtime.Serialization.SerializationException>(refused.InnerException);
				Assert.Empty((List<BatchOperation>)Call(loaded, "GetBatchOperations"));
			}
		}

		[Fact]
		public void OutputNameTakesPathThenPrefixThenExtension()
		{
			BatchProcessor processor = new BatchProcessor { OutputFileType = BatchProcessor.FileOutputType.DSTV, OutputPath = "/out", OutputFilenamePrefix = "X_" };
			List<string> names;
			List<BatchProcessor.FileOutputType> types;
			processor.ResolveOutputFiles(new[] { "/in/B1.cam" }, out names, out types);
			// /in/B1.cam as DSTV output gives /out/X_B1.nc1: the output folder, then the prefix,
			// then the name with the .nc1 extension.
			Assert.Equal(Path.Combine("/out", "X_B1.nc1"), names.Single());
		}

		[Fact]
		public void CutsToScribesTurnsTheNotchIntoScribes()
		{
			PieceView piece = PieceView.LoadCamFile(_file, false, false);
			BatchOperation operation = new BatchOperation { Feature = FeatureType.Cuts };
			// Runs the action with no parameter on the sample's notched piece; afterwards the
			// piece must have scribes.
			operation.Actions.Add(new BatchAction { ActionType = ActionType.CutsToScribes });
			List<Tuple<BatchProcessor.LogLevel, string>> log;
			operation.Process(out log, piece);
			Assert.NotEmpty(piece.Scribes);
		}
	}
}
