/*
 * Shows one loaded piece in a 2D view and edits its holes, scribes and measurements through
 * picking, toolbar and context-menu commands, printing and undo. LoadCamFile assigns the piece
 * through the PieceView setter, which builds a CamSolids updater; OnCamFileChanged then copies
 * units into the piece, makes a fresh UndoManager, fits the view and resets the active tool to
 * selection. Editing commands finish through shared helpers such as OnFeaturesMoved,
 * OnFeaturesDeleted and OnHoleCreated, which repaint, flag the solids as edited, raise the
 * matching event and usually save an undo state. Coordinate conversions shrink the X axis for
 * display and unshrink it for picking. Side panels are reached through a CamContainerControl three
 * parents up, and the context menu's items are rebuilt each time it opens.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using TALLENEX.Applications.Cam.Forms;
using TALLENEX.Applications.Cam.Properties;
using TALLENEX.Shared;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Controls.Forms;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Utility;
using TALLENEX.StruCam;
using Infragistics.Win;
using Infragistics.Win.Printing;
using Infragistics.Win.UltraWinToolbars;
using Color = System.Drawing.Color;

namespace TALLENEX.Applications.Cam.Controls
{
	/// <summary>
	/// The active and previous user tools (mActiveUserTool, mPrevUserTool) are used here but not
	/// declared in this class, so they come from View2DControl. As an IUnitsProvider this control
	/// answers only for length units.
	/// </summary>
	public class CamControl : View2DControl, IUnitsProvider
	{
		/// <summary>
		/// Chooses which axes MirrorSelected reflects. Rotate180 reflects both axes, which is why
		/// it also keeps contour winding unchanged.
		/// </summary>
		private enum MirrorDirection
		{
			Horizontally,
			Vertically,
			Rotate180
		}

		/// <summary>
		/// Result of GetMouseOverType. The context menu uses it to decide whether DeleteMeasurement
		/// is offered at the click point.
		/// </summary>
		private enum MouseOverType
		{
			None,
			Profile,
			Hole,
			CutPoint,
			CutEdge,
			Measurement
		}

		/// <summary>
		/// Radius in client pixels within which a measurement counts as being under the cursor. It
		/// is divided by ViewScale before it is compared with drawing coordinates.
		/// </summary>
		private const double PickTolerance = 15.0;

		/// <summary>
		/// Empty until the first LoadCamFile. It is set before the load is tried, so it also holds
		/// the name of a file whose load produced no piece.
		/// </summary>
		private string mLoadedFileName = string.Empty;

		/// <summary>
		/// Null until a file loads. Many members, including the hole and scribe commands,
		/// MoveSelected and two of the coordinate conversions, read it without a null check, so
		/// they must only run while a piece is loaded.
		/// </summary>
		private PieceView mPieceView;

		/// <summary>
		/// Pushed into the current piece by the Units setter, and copied into each newly loaded
		/// piece by OnCamFileChanged.
		/// </summary>
		private UnitsOfMeasurement mUnits;

		/// <summary>
		/// Treated like mUnits: the setter forwards it to the current piece, and OnCamFileChanged
		/// copies it into each new piece.
		/// </summary>
		private int mImperialPrecision = 16;

		private DisplayMode mMode;

		/// <summary>
		/// Client-coordinate position of the cursor when the context menu last opened. Point-based
		/// menu commands act at this spot.
		/// </summary>
		private Point mContextMenuClickPoint;

		/// <summary>
		/// Replaced for every loaded file, and null before the first load. Because of that,
		/// CanUndo, CanRedo, Undo and Redo all return false until a file loads.
		/// </summary>
		private UndoManager mUndoManager;

		/// <summary>
		/// Passed to the loader by LoadCamFile, so a change takes effect on the next load. The
		/// context menu and ShouldEdittingToolsBeOn read it every time they run.
		/// </summary>
		private bool mViewOnlyMode;

		/// <summary>
		/// Copied from the parent CamForm on each file load and reset to false when there is no
		/// such parent. Disabling tools is handled separately by ApplyLimitedVersionChanges.
		/// </summary>
		private bool mLimitedVersion;

		/// <summary>
		/// Designer container. The toolbars manager is created inside it, so Dispose releases both.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Built by the PieceView setter for each assigned piece and set to null with it. Every
		/// edit helper flags it so the 3D solids are known to be out of date.
		/// </summary>
		private CamSolids mSolidUpdater;

		//this is a hack used to avoid loosing userdefined position after circumventing portrait/landscape show/hide hack
		private bool mHasSetCopeEditControlDefaultSize;

		/// <summary>
		/// Same one-time sizing flag as the cope one, but for the chop/extend pane.
		/// </summary>
		private bool mHasSetChopExtendControlDefaultSize;

		/// <summary>
		/// Same one-time sizing flag, for the hole editor pane.
		/// </summary>
		private bool mHasSetHoleEditControlDefaultSize;

		/// <summary>
		/// Tool keys that stay enabled in the limited version; every other tool is disabled.
		/// </summary>
		private static readonly List<string> LimitedVersionTools = new List<string>
		{
			"CutProperties",
			"DeleteMeasurement",
			"MeasureAligned",
			"MeasureHorizontal",
			"MeasureVertical"
		};

		/// <summary>
		/// Owns every toolbar and context-menu tool, and the "Tools" option set that keeps one
		/// navigation button checked. All tool clicks go to ToolbarsManager_ToolClick.
		/// </summary>
		private UltraToolbarsManager mToolbarsManager;

		/// <summary>
		/// The four dock areas hold the toolbars manager's toolbars along each edge of this
		/// control.
		/// </summary>
		private UltraToolbarsDockArea _View2DControl_Toolbars_Dock_Area_Left;

		private UltraToolbarsDockArea _View2DControl_Toolbars_Dock_Area_Right;

		private UltraToolbarsDockArea _View2DControl_Toolbars_Dock_Area_Top;

		private UltraToolbarsDockArea _View2DControl_Toolbars_Dock_Area_Bottom;

		/// <summary>
		/// SelectionTool is the starting tool. The dropdown handler is attached after
		/// InitializeComponent, because the ContextMenu tool exists only from then on.
		/// </summary>
		public CamControl()
		{
			InitializeComponent();
			SelectUserTool(new SelectionTool());
			mToolbarsManager.Tools["ContextMenu"].BeforeToolDropdown += new BeforeToolDropdownEventHandler(ContextMenu_BeforeToolDropdown);
		}

		public PieceView PieceView
		{
			get
			{
				return mPieceView;
			}
			// Solids are tied to one piece, so a new updater is made on every assignment and
			// cleared with the piece.
			set
			{
				// Assigning PieceView directly does not run OnCamFileChanged. Units, the undo
				// manager and the view fit are set up only when the piece arrives through
				// LoadCamFile.
				mPieceView = value;
				if (mPieceView != null)
				{
					mSolidUpdater = new CamSolids(mPieceView);
				}
				else
				{
					mSolidUpdater = null;
				}
			}
		}

		/// <summary>
		/// The container is expected three parents up. Null is returned when any link is missing or
		/// of another type.
		/// </summary>
		public CopeEditControl CopeEditControl
		{
			get
			{
				if ((Parent != null) && (Parent.Parent != null))
				{
					CamContainerControl containerControl = Parent.Parent.Parent as CamContainerControl;
					if (containerControl != null)
					{
						return containerControl.CopeEditControl;
					}
				}

				return null;
			}
		}

		/// <summary>
		/// Uses the same three-parent lookup as CopeEditControl and returns null in the same cases.
		/// </summary>
		public ChopExtendControl ChopExtendControl
		{
			get
			{
				if ((Parent != null) && (Parent.Parent != null))
				{
					CamContainerControl containerControl = Parent.Parent.Parent as CamContainerControl;
					if (containerControl != null)
					{
						return containerControl.ChopExtendControl;
					}
				}

				return null;
			}
		}

		/// <summary>
		/// Same three-parent lookup, returning the container's hole editor.
		/// </summary>
		public HoleEditControl HoleEditControl
		{
			get
			{
				if ((Parent != null) && (Parent.Parent != null))
				{
					CamContainerControl containerControl = Parent.Parent.Parent as CamContainerControl;
					if (containerControl != null)
					{
						return containerControl.HoleEditControl;
					}
				}

				return null;
			}
		}

		/// <summary>
		/// Same three-parent lookup, returning the container's holes list view.
		/// </summary>
		public HolesViewControl HolesViewControl
		{
			get
			{
				if ((Parent != null) && (Parent.Parent != null))
				{
					CamContainerControl containerControl = Parent.Parent.Parent as CamContainerControl;
					if (containerControl != null)
					{
						return containerControl.HolesViewControl;
					}
				}

				return null;
			}
		}

		/// <summary>
		/// Same three-parent lookup, returning the container's properties panel.
		/// </summary>
		public CamPropertiesControl CamPropertiesControl
		{
			get
			{
				if ((Parent != null) && (Parent.Parent != null))
				{
					CamContainerControl containerControl = Parent.Parent.Parent as CamContainerControl;
					if (containerControl != null)
					{
						return containerControl.CamPropertiesControl;
					}
				}

				return null;
			}
		}

		/// <summary>
		/// Reports the name last passed to LoadCamFile, even when that load produced no piece.
		/// </summary>
		public string LoadedFileName
		{
			get
			{
				return mLoadedFileName;
			}
		}

		public UnitsOfMeasurement Units
		{
			get
			{
				return mUnits;
			}
			set
			{
				// The stored value outlives the piece. With no piece loaded, OnCamFileChanged
				// applies it to the next one, and Invalidate repaints any labels that depend on
				// it.
				mUnits = value;
				if (mPieceView != null)
				{
					mPieceView.Units = value;
				}

				Invalidate();
			}
		}

		public int ImperialPrecision
		{
			get
			{
				return mImperialPrecision;
			}
			set
			{
				// Forwarded and repainted exactly like Units.
				mImperialPrecision = value;
				if (mPieceView != null)
				{
					mPieceView.ImperialPrecision = value;
				}

				Invalidate();
			}
		}

		/// <summary>
		/// Only length units are provided; the other unit kinds throw if requested.
		/// </summary>
		public UnitsOfMass UnitsOfMass { get { throw new NotSupportedException(); } }
		public UnitsOfArea UnitsOfArea { get { throw new NotSupportedException(); } }
		public UnitsOfVolume UnitsOfVolume { get { throw new NotSupportedException(); } }
		public UnitsOfNthPower UnitsOfNthPower { get { throw new NotSupportedException(); } }
		public InchDisplayStyle InchesDisplayStyle { get { throw new NotSupportedException(); } }

		/// <summary>
		/// Converts the fixed 15-pixel pick radius into drawing units, so it stays the same size on
		/// screen. At ViewScale 3 it is 5 drawing units; at 0.5 it is 30.
		/// </summary>
		private double ScaledPickTolerance
		{
			get
			{
				return PickTolerance / ViewScale;
			}
		}

		/// <summary>
		/// False before any file has loaded, because no manager exists yet.
		/// </summary>
		public bool CanUndo
		{
			get
			{
				return mUndoManager != null && mUndoManager.CanUndo;
			}
		}

		public bool CanRedo
		{
			get
			{
				return mUndoManager != null && mUndoManager.CanRedo;
			}
		}

		/// <summary>
		/// Changing this does not reload the current piece. It changes only the next LoadCamFile
		/// and later context-menu and tool-enabling checks.
		/// </summary>
		public bool ViewOnlyMode
		{
			get
			{
				return mViewOnlyMode;
			}
			set
			{
				mViewOnlyMode = value;
			}
		}

		/// <summary>
		/// Reads the toggle state of the HolesGrid button. Clicking that button raises
		/// GridPanelChanged, after which the new state can be read here.
		/// </summary>
		public bool HolesGridChecked
		{
			get { return ((StateButtonTool) mToolbarsManager.Tools["HolesGrid"]).Checked; }
		}
	
		public bool CutsGridChecked
		{
			get { return ((StateButtonTool) mToolbarsManager.Tools["CutsGrid"]).Checked; }
		}

		public DisplayMode Mode
		{
			get
			{
				return mMode;
			}
			set
			{
				mMode = value;
			}
		}

		/// <summary>
		/// OnCamFileChanged replaces the manager on every load, so one assigned here lasts only
		/// until the next file is loaded.
		/// </summary>
		public UndoManager UndoManager
		{
			get
			{
				return mUndoManager;
			}
			set
			{
				mUndoManager = value;
			}
		}

		/// <summary>
		/// Refreshed from the parent CamForm on each load, not when CamForm's own flag changes.
		/// </summary>
		public bool LimitedVersion
		{
			get
			{
				return mLimitedVersion;
			}
		}

		internal CamSolids SolidUpdater
		{
			get { return mSolidUpdater; }
		}

		internal bool ShouldCutToolsBeEnabled
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// OnPaint uses the tool's type to decide which piece parts are drawn, and the context menu
		/// uses it to decide which items are offered.
		/// </summary>
		internal UserTool ActiveUserTool
		{
			get { return mActiveUserTool; }
		}

		/// <summary>
		/// Raised last in OnCamFileChanged, after the new piece is fitted and the tool is reset to
		/// selection.
		/// </summary>
		public event EventHandler CamFileChanged;

		/// <summary>
		/// Raised by OnSelectionChanged right after Invalidate. Picking raises it once per pick,
		/// even when both front and rear selections changed.
		/// </summary>
		public event EventHandler SelectionChanged;

		/// <summary>
		/// Raised for every move, preview or final, with the features that were moved.
		/// </summary>
		public event EventHandler<FeatureEventArgs> FeatureMoved;

		public event EventHandler<FeatureEventArgs> FeatureDeleted;

		public event EventHandler HoleCreated;

		public event EventHandler CutPointAdded;

		/// <summary>
		/// Raised after each SaveState, after each successful undo or redo, and when a newly loaded
		/// file gets its manager.
		/// </summary>
		public event EventHandler UndoStateChanged;

		/// <summary>
		/// Raised when either grid toggle button is clicked.
		/// </summary>
		public event EventHandler GridPanelChanged;

		public event EventHandler ScribeCreated;

		public event EventHandler ScribePointAdded;

		public event EventHandler ScribePartAdded;

		/// <summary>
		/// Returns false when the control is not hosted in a container three parents up.
		/// </summary>
		public bool Invalidate3DView()
		{
		    if (Parent == null || Parent.Parent == null || Parent.Parent.Parent == null)
                return false;

            CamContainerControl containerControl = Parent.Parent.Parent as CamContainerControl;
		    if (containerControl == null)
                return false;

		    containerControl.Invalidate3DView();
		    return true;
		}

		/// <summary>
		/// If the load yields null, the view is left empty and no change event is raised.
		/// </summary>
		public void LoadCamFile(string filename)
		{
			// The name is stored before loading, so LoadedFileName reports it even when the load
			// returns null.
			mLoadedFileName = filename;
			// Assigning through the property also builds the CamSolids updater that
			// OnCamFileChanged uses. ViewOnlyMode is passed to the loader.
			PieceView = PieceView.LoadCamFile(filename, ViewOnlyMode, true);

			if (mPieceView != null)
			{
				OnCamFileChanged();
			}
		}

		/// <summary>
		/// The piece view is given the current offset and scale on every paint, so its drawing
		/// matches the transform used for picking.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			// The base paint runs first, then the piece, then the active tool, so each layer draws
			// over the one before it.
			base.OnPaint(e);

			if (mPieceView != null)
			{
				mPieceView.ViewOffset = ViewOffset;
				mPieceView.ViewScale = ViewScale;

				DrawComponentParts drawParts = DrawComponentParts.All;
				// While editing copes, only the cut outsides are shown, without hole areas,
				// measurements or the cut profile. In every other tool the outsides are hidden.
				if (ActiveUserTool is CopeEditTool)
				{
					drawParts = drawParts & ~DrawComponentParts.HoleArea;
					drawParts = drawParts & ~DrawComponentParts.Measurements;
					drawParts = drawParts & ~DrawComponentParts.CutProfile;
				}
				else
				{
					drawParts = drawParts & ~DrawComponentParts.CutOutsides;
				}

				mPieceView.DrawPiece(e.Graphics, drawParts, Width, Height);
			}

			// The tool draws last, so its markers and previews appear on top of the piece.
			if (mActiveUserTool != null)
			{
				mActiveUserTool.Draw(e.Graphics);
			}
		}

		private void DrawSnapIcon(Graphics graphics, Image image, Point point)
		{
			// The rectangle takes the image's own width and height, so the icon is drawn unscaled
			// at its natural size.
			Rectangle destRect = new Rectangle(
				point.X,
				point.Y,
				image.Width,
				image.Height);
			// Shifts by half of a 16-pixel icon so the icon is centred on the snap point.
			destRect.X -= 8;
			destRect.Y -= 8;

			graphics.DrawImage(image, destRect);
		}

		public void DrawSnapQueryResult(Graphics graphics, SnapQuery snapQuery)
		{
			// Snap markers are drawn in client pixels, so any drawing transform is cleared first.
			graphics.ResetTransform();

			// When the query found no snap point, nothing is drawn at all, not even reference
			// lines or the origin icon.
			if (!snapQuery.SnapPosition.HasValue)
			{
				return;
			}

			// A pen width of 0 draws a one-pixel line whatever the transform. All three pens are
			// dotted so guide lines stand apart from the piece outline.
			using (Pen redPen = new Pen(Color.Red, 0f), greenPen = new Pen(Color.Green, 0f),
				bluePen = new Pen(Color.Blue, 0f))
			{
				redPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
				greenPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
				bluePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;

				// Conversion goes through the overridden DrawingPointToClient, which applies the X
				// shrink, so markers land exactly where the piece is drawn.
				Point snapPosition = DrawingPointToClient(snapQuery.SnapPosition.Value);

				// Red lines mark axis and horizontal references, green vertical, blue
				// perpendicular.
				if (snapQuery.OriginalPosition.HasValue && snapQuery.SnapType == SnapType.AlongAxes)
				{
					Point orig = DrawingPointToClient(snapQuery.OriginalPosition.Value);
					graphics.DrawLine(redPen, orig, snapPosition);
				}
				else if (snapQuery.SnapType == SnapType.Vertex || snapQuery.SnapType == SnapType.End ||
						 snapQuery.SnapType == SnapType.Hole || snapQuery.SnapType == SnapType.EdgeIntersection)
				{
					// These icon branches are exclusive with the AlongAxes case, which draws a
					// line from the original position and no type icon.
					DrawSnapIcon(graphics, StruCadImages.SnapVertex16, snapPosition);
				}
				else if (snapQuery.SnapType == SnapType.Edge || snapQuery.SnapType == SnapType.EdgePerpendicular)
				{
					DrawSnapIcon(graphics, StruCadImages.SnapNear16, snapPosition);
				}
				else if (snapQuery.SnapType == SnapType.MidPoint)
				{
					DrawSnapIcon(graphics, StruCadImages.SnapMidpoint16, snapPosition);
				}

				// Reference lines are independent of the snap type, so several can be drawn
				// together with the type icon.
				if (snapQuery.PerpendicularReference.HasValue)
				{
					Point refPoint = DrawingPointToClient(snapQuery.PerpendicularReference.Value);
					graphics.DrawLine(bluePen, refPoint, snapPosition);
					DrawSnapIcon(graphics, StruCadImages.SnapReference16, refPoint);
				}

				if (snapQuery.HorizontalReference.HasValue)
				{
					Point refPoint = DrawingPointToClient(snapQuery.HorizontalReference.Value);
					graphics.DrawLine(redPen, refPoint, snapPosition);
					DrawSnapIcon(graphics, StruCadImages.SnapReference16, refPoint);
				}

				if (snapQuery.VerticalReference.HasValue)
				{
					Point refPoint = DrawingPointToClient(snapQuery.VerticalReference.Value);
					graphics.DrawLine(greenPen, refPoint, snapPosition);
					DrawSnapIcon(graphics, StruCadImages.SnapReference16, refPoint);
				}

				// The origin icon is drawn last, so it sits above any guide line that ends at the
				// original position.
				if (snapQuery.OriginalPosition.HasValue)
				{
					Point orig = DrawingPointToClient(snapQuery.OriginalPosition.Value);
					DrawSnapIcon(graphics, StruCadImages.SnapOrigin16, orig);
				}
			}
		}

		/// <summary>
		/// BorderRect is cleared so the fit uses the piece's drawing bounds alone.
		/// </summary>
		public void FitView()
		{
			if (mPieceView != null)
			{
				mPieceView.BorderRect = null;
				FitView(mPieceView.DrawingBounds);
			}
		}

		/// <summary>
		/// Every resize refits the view, so a manual zoom or pan is lost when the control is
		/// resized.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			FitView();
		}

		/// <summary>
		/// Each loaded file gets a fresh UndoManager, so undo never crosses files. mSolidUpdater is
		/// assumed non-null because the PieceView setter creates it for a non-null piece.
		/// </summary>
		private void OnCamFileChanged()
		{
			if (mPieceView != null)
			{
				// The loader receives no units, so the control's current units and precision are
				// copied into each new piece here.
				mPieceView.Units = mUnits;
				mPieceView.ImperialPrecision = mImperialPrecision;
				mUndoManager = new UndoManager(mPieceView);
				// Raised now so undo buttons re-read CanUndo and CanRedo from the new manager.
				OnUndoStateChanged();

				CamForm camForm = ParentForm as CamForm;
				mLimitedVersion = false;
				bool is3DViewActive = false;
				// Without a CamForm parent, the limited flag stays false and the 3D solids are
				// flagged but not rebuilt.
				if (camForm != null)
				{
					mLimitedVersion = camForm.LimitedVersion;
					is3DViewActive = camForm.Is3DViewActive;
				}

				// The updater is not null here, because the PieceView setter built it for this
				// same non-null piece.
				CamSolids solidUpdater = mSolidUpdater;
				solidUpdater.FlagPieceEdited();
				// BReps are rebuilt right away only while the 3D view is visible. Otherwise the
				// edit flag defers the work.
				if (is3DViewActive)
				{
					solidUpdater.EnsureBRepsAreCurrent();
				}

				// The fit runs after the solids step and before the tool reset, and it also clears
				// any BorderRect the piece carried.
				FitView();
			}

			// The constructor's SelectUserTool ensures there is an active tool. The test is for
			// exact type, so a SelectionTool subclass is also replaced by a plain SelectionTool.
			if (mActiveUserTool.GetType() != typeof(SelectionTool))
			{
				SelectUserTool(new SelectionTool());
			}

			if (CamFileChanged != null)
			{
				CamFileChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// Needs a loaded piece. Raises SelectionChanged only when some hole was selected, front or
		/// rear.
		/// </summary>
		public void DeselectAllHoles()
		{
			bool changedSelections = false;
			// Both flags are checked for each hole, so a hole selected only at the rear still
			// causes a SelectionChanged.
			foreach (HoleView holeView in mPieceView.Holes)
			{
				if (holeView.Selected)
				{
					holeView.Selected = false;
					changedSelections = true;
				}

				if (holeView.RearSelected)
				{
					holeView.RearSelected = false;
					changedSelections = true;
				}
			}

			if (changedSelections)
			{
				OnSelectionChanged();
			}
		}

		public void DeselectAllCuts()
		{
		}

		/// <summary>
		/// Returns true only when a front or rear selection was actually cleared. The array and
		/// grouping flags and the cope selection are reset without counting as a change. No event
		/// is raised; callers do that.
		/// </summary>
		public bool DeselectEverything()
		{
			bool changedSelections = false;
			if (mPieceView != null)
			{
				foreach (HoleView holeView in mPieceView.Holes)
				{
					holeView.SelectedArray = false;
					holeView.WasSelectedDueToGrouping = false;
				}

				IEnumerable<ISelectable> selectableFeatures = mPieceView.GetSelectedFeatures();
				foreach (ISelectable selectableFeature in selectableFeatures)
				{
					changedSelections = true;
					selectableFeature.Selected = false;
				}

				IEnumerable<HoleView> selectedRearHoles = (from x in mPieceView.Holes where x.RearSelected select x);
				foreach (HoleView selectedRearHole in selectedRearHoles)
				{
					changedSelections = true;
					selectedRearHole.RearSelected = false;
				}


                mPieceView.Cope.ClearSelection();
            }
			
			return changedSelections;
		}

		/// <summary>
		/// Each position is rebuilt from its stored start plus the total offset, not nudged from
		/// where it is now. Repeated preview calls therefore never accumulate. Only the final call,
		/// with preview false, saves undo state.
		/// </summary>
		public void MoveSelected(List<Pair<ISelectable, Vector2>> selectedPositions, Vector2 offset, bool preview)
		{
			foreach (Pair<ISelectable, Vector2> selectedPosition in selectedPositions)
			{
				// Second holds the position captured when the move began. With a start of
				// (100,50), an offset of (10,-5) gives (110,45) every time it is applied, and a
				// later offset of (20,-5) gives (120,45), not (130,40).
				selectedPosition.First.Position = selectedPosition.Second + offset;
			}

			OnFeaturesMoved(selectedPositions.Select(x => x.First).ToList(), preview);
		}

		/// <summary>
		/// Used after whole-piece rotations. Every feature is reported as moved, and one undo state
		/// is saved.
		/// </summary>
		public void OnAllFeaturesMoved()
		{
			OnFeaturesMoved(mPieceView.GetAllFeatures().ToList(), false);
		}

		/// <summary>
		/// The layout is refreshed before the synchronous Refresh so the repaint uses the moved
		/// positions. Preview moves skip SaveState, so a drag leaves one undo step.
		/// </summary>
		private void OnFeaturesMoved(List<ISelectable> features, bool preview)
		{
			mPieceView.RefreshLayout();
			Refresh();

			if (mSolidUpdater != null)
			{
				// The solids are flagged even on preview moves, so each drag step marks them out
				// of date without rebuilding them.
				mSolidUpdater.FlagPieceEdited();
			}

			if (FeatureMoved != null)
			{
				FeatureMoved(this, new FeatureEventArgs(features));
			}

			if (!preview)
			{
				SaveState();
			}
		}

        /// <summary>
        /// The tool active before a window tool is remembered only on the first entry. Chained
        /// window tools therefore still return to the original tool, and any other tool forgets it.
        /// Escape uses this through RestorePreviousTool.
        /// </summary>
        public void SelectUserTool(UserTool userTool)
		{
				// The old tool is captured before the switch, so OnUserToolChanged receives both
				// the old and the new tool.
				UserTool prevUserTool = mActiveUserTool;
				if (userTool is WindowInTool|| userTool is SelectionWindowTool)
				{
					if (mPrevUserTool == null)
					{
						mPrevUserTool = mActiveUserTool;
					}
				}
				else
				{
					mPrevUserTool = null;
				}

				mActiveUserTool = userTool;
				// ParentControl is set on every selection, so a tool instance that is selected
				// again is rebound to this control.
				userTool.ParentControl = this;
				OnUserToolChanged(prevUserTool, mActiveUserTool);
		}

		/// <summary>
		/// Selection rules: Select clears everything first and then adds what is picked, Toggle
		/// flips each picked feature, and any other modifier only adds. Nothing is deselected by
		/// the pick itself except through Toggle.
		/// </summary>
		protected override void OnPick(Rectangle rect, PickType pickType, SelectionModifier selectionModifier)
		{
			if (mPieceView == null)
			{
				return;
			}

			bool changedSelection = false;
			bool foundVertex = false;
			// The changed flag from clearing counts as a selection change, so a Replace pick that
			// finds nothing still raises SelectionChanged if anything had been selected.
			if (selectionModifier == SelectionModifier.Replace)
			{
				changedSelection = DeselectEverything();
			}

			// The two corners are converted separately and the rectangle is rebuilt from them.
			// This keeps the X values in unshrunk drawing space, through the PointsToDrawing
			// override.
			PointF[] clientPoints = {rect.Location, new PointF(rect.Right, rect.Bottom)};
			PointsToDrawing(clientPoints);
			RectangleF boundingRect = new RectangleF(
				clientPoints[0].X,
				clientPoints[0].Y,
				clientPoints[1].X - clientPoints[0].X,
				clientPoints[1].Y - clientPoints[0].Y);

			// The query is lazy, so the ordering by Selected reflects the state after
			// DeselectEverything above. Under Toggle, an already selected feature comes first, so
			// a point pick on overlapping features turns that one off rather than selecting a
			// neighbour.
			IEnumerable<ISelectable> selectables = mPieceView.PickFeatures(this, boundingRect, pickType).OrderByDescending(x => x.Selected);

			// A point pick acts on one feature and stops at the first match. A window pick
			// processes every match.
			bool gotOne = pickType == PickType.Point;

			// Picking a grouped hole selects the whole group.
			if (gotOne && selectables.Count() > 0 && selectables.First() is HoleView)
			{
				// Count() and First() each run the lazy query again. Both see the same state,
				// because nothing changes between them.
				HoleView holeView = selectables.First() as HoleView;

				// Group holes get special treatment.
				if (holeView.Group != null)
				{
					// Clearing gotOne makes the loop below walk the whole group instead of
					// stopping after the first hole.
					gotOne = false;

					// This could be cached in the holeView.
					IEnumerable<HoleView> groupHoles = mPieceView.GetAllHolesInGroup(holeView.Group);
					// Group holes come from the piece in their own order, not sorted by Selected.
					// Under Toggle each group hole flips on its own, so a group with one selected
					// hole ends with that hole off and the others on.
					selectables = groupHoles.AsEnumerable();
				}
			}

			// Example: a point pick with Add over two overlapping unselected holes that have no
			// group selects the first hole only, sets foundVertex and leaves the loop.
			foreach (ISelectable selectable in selectables)
			{
				if (selectionModifier == SelectionModifier.Toggle)
				{
					selectable.Selected = !selectable.Selected;
					changedSelection = true;
				}
				else if (!selectable.Selected)
				{
					selectable.Selected = true;
					changedSelection = true;
				}

				// The break comes after the first feature has been changed, so a point pick never
				// touches a second front feature.
				if (gotOne)
				{
					foundVertex = true;
					break;
				}
			}

			// Rear holes are considered only when a point pick found nothing at the front, or for
			// every window pick. Rear selection uses RearSelected, a separate flag from Selected.
			if (!foundVertex || !gotOne)
			{
				// Rear hits are ordered by RearSelected, the same way the front hits are ordered
				// by Selected, so Toggle turns off an already rear-selected hole first.
				IEnumerable<ISelectable> selectableRearHoles = mPieceView.PickRearHoles(boundingRect, pickType).OrderByDescending(x => x.RearSelected);

				if (gotOne && selectableRearHoles.Count() > 0)
				{
					HoleView holeView = selectableRearHoles.First() as HoleView;

					// Group holes get special treatment.
					if (holeView != null && holeView.Group != null)
					{
						gotOne = false;
						
						// This could be cached in the holeView.
						IEnumerable<HoleView> groupHoles = mPieceView.GetAllHolesInGroup(holeView.Group);
						// The group's holes replace the rear hits. Because gotOne is now false,
						// the whole group is walked and each hole's RearSelected is set or
						// toggled.
						selectableRearHoles = groupHoles.Cast<ISelectable>();
					}
				}

				foreach (HoleView selectableRearHole in selectableRearHoles)
				{
					if (selectionModifier == SelectionModifier.Toggle)
					{
						selectableRearHole.RearSelected = !selectableRearHole.RearSelected;
						changedSelection = true;
					}
					else if (!selectableRearHole.RearSelected)
					{
						selectableRearHole.RearSelected = true;
						changedSelection = true;
					}

					if (gotOne)
					{
						foundVertex = true;
						break;
					}
				}
			}

			// A single event covers both the front and rear passes.
			if (changedSelection)
			{
				OnSelectionChanged();
			}
		}

		public void OnSelectionChanged()
		{
			// Only repaints and notifies listeners. No undo state is saved for selection changes.
			Invalidate();

			if (SelectionChanged != null)
			{
				SelectionChanged(this, new EventArgs());
			}
		}

		public void OnFeaturesDeleted(List<ISelectable> features)
		{
			// The order is repaint and flag the solids, notify listeners, then save state, so the
			// undo snapshot is taken after listeners have reacted to the deletion.
			Invalidate2DAndFlagSolidsForRegeneration();

			if (FeatureDeleted != null)
			{
				FeatureDeleted(this, new FeatureEventArgs(features));
			}

			SaveState();
		}

		public void OnHoleCreated(bool saveState = true)
		{
			// Passing saveState false leaves the undo snapshot to the caller. The repaint, solids
			// flag, event and layout refresh still happen.
			Invalidate2DAndFlagSolidsForRegeneration();

			if (HoleCreated != null)
			{
				HoleCreated(this, new EventArgs());
			}

			// The layout is refreshed after HoleCreated listeners run. OnFeaturesMoved refreshes
			// before its event instead.
			mPieceView.RefreshLayout();

		    if (saveState)
                SaveState();
		}

        public void OnScribeCreated()
        {
            // The three scribe notifications follow the same sequence as OnFeaturesDeleted:
            // repaint and flag the solids, raise the event, then save one undo state.
            Invalidate2DAndFlagSolidsForRegeneration();

            if (ScribeCreated != null)
            {
                ScribeCreated(this, new EventArgs());
            }

            SaveState();
        }

        public void OnScribePointAdded()
        {
            Invalidate2DAndFlagSolidsForRegeneration();

            if (ScribePointAdded != null)
            {
                ScribePointAdded(this, new EventArgs());
            }

            SaveState();
        }

        public void OnScribePartAdded()
        {
            Invalidate2DAndFlagSolidsForRegeneration();

            if (ScribePartAdded != null)
            {
                ScribePartAdded(this, new EventArgs());
            }

            SaveState();
        }

        public void OnUndoStateChanged()
		{
			if (UndoStateChanged != null)
			{
				UndoStateChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// With no piece loaded, tools depend only on view-only mode, not on focus.
		/// </summary>
		internal void ShouldEdittingToolsBeOn(bool focusOn2D, out bool shouldAddCutToolsBeEnabled, out bool shouldNonCutEdittingToolsBeEnabled)
		{
			if (mPieceView != null)
			{
				// With a piece loaded, both outputs are the same: on only when the 2D view has
				// focus and editing is allowed.
				shouldNonCutEdittingToolsBeEnabled = focusOn2D && !mViewOnlyMode;
				shouldAddCutToolsBeEnabled = shouldNonCutEdittingToolsBeEnabled;
			}
			else
			{
				shouldNonCutEdittingToolsBeEnabled = !mViewOnlyMode;
				shouldAddCutToolsBeEnabled = !mViewOnlyMode;
			}
		}
        
        /// <summary>
        /// Assumes the control is already parented three levels deep.
        /// </summary>
        internal void ShowCopeEditControl()
		{
            CamContainerControl containerControl = Parent.Parent.Parent as CamContainerControl;
            if (containerControl != null)
            {
                containerControl.DockManager.PaneFromControl(containerControl.CopeEditControl).Show();
                if (!mHasSetCopeEditControlDefaultSize)
                {
                    Size controlSize = containerControl.DockManager.PaneFromControl(containerControl.CopeEditControl).DockAreaPane.Size;
                    // The pane is widened once to 40% of this control's width, or kept if already
                    // wider. At a width of 1000, a 300-wide pane becomes 400 and a 450-wide pane
                    // stays. Later user resizing is then left alone.
                    Size desiredSize = new Size((int)Math.Max(Size.Width * 0.4, controlSize.Width), Size.Height);
                    containerControl.DockManager.PaneFromControl(containerControl.CopeEditControl).DockAreaPane.Size = desiredSize;
                    mHasSetCopeEditControlDefaultSize = true; //hack to avoid loosing user defined postition after show/close
                }
            }
		}

        internal void CloseCopeEditControl()
        {
            CamContainerControl containerControl = Parent.Parent.Parent as CamContainerControl;
            if (containerControl != null)
            {
                // Closing the cope editor clears its selection but saves no undo state, unlike the
                // other editors.
                containerControl.DockManager.PaneFromControl(containerControl.CopeEditControl).Close();
                containerControl.CopeEditControl.ClearSelection();
            }
        }

        internal void ShowChopExtendControl()
		{
            CamContainerControl containerControl = Parent.Parent.Parent as CamContainerControl;
            if (containerControl != null)
            {
                containerControl.DockManager.PaneFromControl(containerControl.ChopExtendControl).Show();
                // Values are read from the active tool after the pane is shown, so the pane opens
                // with the tool's current settings.
                containerControl.ChopExtendControl.FetchValuesFromTool();
                if (!mHasSetChopExtendControlDefaultSize)
                {
                    Size controlSize = containerControl.DockManager.PaneFromControl(containerControl.ChopExtendControl).DockAreaPane.Size;
                    // Same one-time sizing at 30%: a width of 1000 gives at least 300.
                    Size desiredSize = new Size((int)Math.Max(Size.Width * 0.3, controlSize.Width), Size.Height);
                    containerControl.DockManager.PaneFromControl(containerControl.ChopExtendControl).DockAreaPane.Size = desiredSize;
                    mHasSetChopExtendControlDefaultSize = true; //hack to avoid loosing user defined postition after show/close
                }
            }
		}

        /// <summary>
        /// Closing the chop, hole or holes editors saves undo state so the edits become a step.
        /// </summary>
        internal void CloseChopExtendControl()
        {
            CamContainerControl containerControl = Parent.Parent.Parent as CamContainerControl;
            if (containerControl != null)
            {
                containerControl.DockManager.PaneFromControl(containerControl.ChopExtendControl).Close();
                SaveState();
            }
        }

        internal void ShowHoleEditControl()
		{
            CamContainerControl containerControl = Parent.Parent.Parent as CamContainerControl;
            if (containerControl != null)
            {
                // The template hole sits at the origin on the web front with the default diameter.
                // Start and end positions are equal, so it is not a slot.
                Vector2 defaultVector = new Vector2(0, 0);
                const HoleType defaultHoleType = HoleType.Regular;
                double defaultDiameter = HoleViewGroup._defaultHoleDiameter;
                const FaceType defaultFaceType = FaceType.WebFront;

                // The template depth is half the web-front PlateDepth. A PlateDepth of 20 gives a
                // depth of 10.
                double defaultPlateThickness = this.mPieceView.GetProfileView(defaultFaceType).PlateDepth / 2.0; //potential bug waiting to materialize: depth of one face assumed for ALL faces

                double defaultHeadDiameter = defaultDiameter;
                const bool defaultBored = false;

                HoleView holeView = new HoleView(mPieceView, defaultFaceType, defaultHoleType, defaultDiameter, defaultVector, defaultVector,
                    defaultPlateThickness, defaultHeadDiameter, defaultBored);
                
                // The template takes the view's units so the editor formats values the same way.
                holeView.Units = Units;
				holeView.ImperialPrecision = ImperialPrecision;

                containerControl.DockManager.PaneFromControl(containerControl.HoleEditControl).Show();
                containerControl.HoleEditControl.CreateNewHoleGroup(holeView, null);
               
                // The hole editor pane gets the same one-time widening, to at least 30% of this
                // control's width.
                if (!mHasSetHoleEditControlDefaultSize)
                {
                    Size controlSize = containerControl.DockManager.PaneFromControl(containerControl.HoleEditControl).DockAreaPane.Size;
                    Size desiredSize = new Size((int)Math.Max(Size.Width * 0.3, controlSize.Width), Size.Height);
                    containerControl.DockManager.PaneFromControl(containerControl.HoleEditControl).DockAreaPane.Size = desiredSize;
                    mHasSetHoleEditControlDefaultSize = true; //hack to avoid loosing user defined postition after show/close
                }
            }
		}

        internal void CloseHoleEditControl()
        {
            CamContainerControl containerControl = Parent.Parent.Parent as CamContainerControl;
            if (containerControl != null)
            {
                containerControl.DockManager.PaneFromControl(containerControl.HoleEditControl).Close();
                SaveState();
            }
        }

        internal void ShowHolesViewControl()
		{
            CamContainerControl containerControl = Parent.Parent.Parent as CamContainerControl;
            if (containerControl != null)
            {
                containerControl.DockManager.PaneFromControl(containerControl.HolesViewControl).Show();
            }
		}

        internal void CloseHolesViewControl()
		{
            CamContainerControl containerControl = Parent.Parent.Parent as CamContainerControl;
            if (containerControl != null)
            {
                containerControl.DockManager.PaneFromControl(containerControl.HolesViewControl).Close();
                SaveState();
            }
		}

        /// <summary>
        /// Removing a scribe's last part removes the scribe itself from its piece, so no empty
        /// scribe remains.
        /// </summary>
        private void DeleteScribeParts(List<ScribePart> scribeParts)
        {
            foreach (ScribePart part in scribeParts)
            {
                Scribe scribe = part.ParentScribe;
                scribe.Parts.Remove(part);
                if (scribe.Parts.Count == 0)
                {
                    scribe.ParentPiece.Scribes.Remove(scribe);
                }
            }

            // Events and undo fire once for the whole list, not once per part. An empty list
            // changes nothing and raises nothing.
            if (scribeParts.Count > 0)
            {
                OnFeaturesDeleted(scribeParts.Cast<ISelectable>().ToList());
                OnSelectionChanged();
            }
        }

        /// <summary>
        /// The parts are collected before RemoveAll, because they are unreachable once their
        /// scribes are gone. They are what the FeatureDeleted event reports.
        /// </summary>
        private void DeleteSelectedScribes()
        {
            var selectedScribeParts = mPieceView.Scribes.Where(x => x.Selected).SelectMany(y => y.Parts).ToList();
            // RemoveAll returns the number removed, so no event or undo step follows when no
            // scribe was selected.
            if (mPieceView.Scribes.RemoveAll(x => x.Selected) > 0)
            {
                List<ISelectable> selectableList = new List<ISelectable>();
                selectableList.AddRange(selectedScribeParts.Cast<ISelectable>().ToList());
                OnFeaturesDeleted(selectableList);
                OnSelectionChanged();
            }
        }

        /// <summary>
        /// Only the first selected part with text is edited. Its clone is written back only on OK.
        /// </summary>
        private void ScribeTextProperties()
        {
            ScribePart firstSelectedScribePartWithText = (mPieceView.GetSelectedFeatures().OfType<ScribePart>().Where(
                x => x.Text != null)).FirstOrDefault();
            if (firstSelectedScribePartWithText != null)
            {
                // The clone is made against the owning part. Edits in the form therefore touch
                // only the copy until OK.
                ScribeText clone = firstSelectedScribePartWithText.Text.Clone(firstSelectedScribePartWithText);
                using (PropertiesForm propertiesForm = new PropertiesForm(this, clone))
                {
                    if (DialogResult.OK == propertiesForm.ShowDialog(this))
                    {
                        // CopyFrom writes into the existing text object, so references held by the
                        // part stay valid. No undo state is saved and the solids are not flagged
                        // for this change.
                        firstSelectedScribePartWithText.Text.CopyFrom(clone);
                        OnSelectionChanged();
                    }
                }
            }
        }

        private void ScribeGroupProperties()
        {
            // Weld marking data is looked for first. Layout marking data is considered only when
            // no selected part belongs to a scribe with weld data.
            ScribePart selectedScribeGroupPart = (mPieceView.GetSelectedFeatures().OfType<ScribePart>().Where(
                 x => (x.ParentScribe.GroupData != null) && (x.ParentScribe.GroupData is ScribeWWeldMarkingData))).FirstOrDefault();

            if (selectedScribeGroupPart != null)
            {
                Scribe scribe = selectedScribeGroupPart.ParentScribe;
                if (scribe != null)
                {
                    ScribeWWeldMarkingData wWeldGroupData = scribe.GroupData as ScribeWWeldMarkingData;
                    if (wWeldGroupData != null)
                    {
                        ScribeWWeldMarkingData cloneOfWWeldGroupData = wWeldGroupData.Clone() as ScribeWWeldMarkingData;
                        using (PropertiesForm propertiesForm = new PropertiesForm(this, cloneOfWWeldGroupData))
                        {
                            propertiesForm.ShowDialog(this);
                        }
                    }
                }
            }
            else
            {
                // Each branch gives the form a clone of the scribe's group data, not the stored
                // object.
                var layoutMarkingGroup = mPieceView.GetSelectedFeatures().OfType<ScribePart>().Where(
                    x => ((x.ParentScribe.GroupData != null) && (x.ParentScribe.GroupData is ScribeLayoutMarkingData))).FirstOrDefault();
                if (layoutMarkingGroup != null)
                {
                    selectedScribeGroupPart = layoutMarkingGroup;
                    if (selectedScribeGroupPart != null)
                    {
                        Scribe scribe = selectedScribeGroupPart.ParentScribe;
                        if (scribe != null)
                        {
                            ScribeLayoutMarkingData layoutMarkingData = scribe.GroupData as ScribeLayoutMarkingData;
                            if (layoutMarkingData != null)
                            {
                                ScribeLayoutMarkingData cloneOfLayoutMarkingData = layoutMarkingData.Clone() as ScribeLayoutMarkingData;
                                using (PropertiesForm propertiesForm = new PropertiesForm(this, cloneOfLayoutMarkingData))
                                {
                                    propertiesForm.ShowDialog(this);
                                }
                            }
                        }
                    }
                }
            }
        }

        private void DeleteSelectedScribeParts()
        {
            // Parts are chosen by their own Selected flag across all scribes, whether or not their
            // parent scribe is selected.
            List<ScribePart> selectedScribeParts = mPieceView.Scribes.SelectMany(x => x.Parts).Where(y => y.Selected).ToList();
            DeleteScribeParts(selectedScribeParts);
        }

		/// <summary>
		/// When deleting splits a hole group, the user must confirm. Cancel leaves everything
		/// untouched. OK detaches the group's remaining holes so no partial group survives.
		/// </summary>
		private void DeleteSelectedHoles()
		{
		    int numPartialDeletedGroupsDueToHoleSelection;
            int numPartialDeletedGroups;
            int numPartialDeletedGroupsDueToMissingHolesFromGroup;
            List<HoleView> groupedHolesWithRemainingHolesInGroup;

            // The returned list is what gets reported as deleted. The out counts only decide
            // whether the user is warned.
            List<HoleView> holesDeletedFromGroupsGettingParttoPartialWarning = mPieceView.GetSelectedHolesIdentifyingPartialGroupSelection(
                out numPartialDeletedGroupsDueToHoleSelection,
                out numPartialDeletedGroups,
                out numPartialDeletedGroupsDueToMissingHolesFromGroup,
                out groupedHolesWithRemainingHolesInGroup);

            // Here only a split caused by the selection triggers the warning. EditHoleProperties
            // also weighs the other two counts.
            if (numPartialDeletedGroupsDueToHoleSelection > 0)
            {
                if (MessageBox.Show(
                    CamViewerStrings.DeleteToolUnGroupHolesCaption,
                    CamViewerStrings.WarningCaption,
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                    return;

                foreach (HoleView holesGettingPartialWarning in groupedHolesWithRemainingHolesInGroup)
                {
                    holesGettingPartialWarning.Group = null;
                }
            }
            

			// Holes are removed even when the returned list is empty. Events and the undo snapshot
			// follow only when the list has entries.
			mPieceView.Holes.RemoveAll(x => x.Selected);

            if (holesDeletedFromGroupsGettingParttoPartialWarning.Count > 0)
            {
                List<ISelectable> selectableList = new List<ISelectable>(holesDeletedFromGroupsGettingParttoPartialWarning.Cast<ISelectable>().ToList());
                OnFeaturesDeleted(selectableList);
                OnSelectionChanged();
            }

		}

		/// <summary>
		/// Clears only holes that were pulled in by their group, and keeps those picked directly.
		/// The event is raised even when nothing changed.
		/// </summary>
		private void DeselectRelatedGroupHoles()
		{
			// With the old hole editor this command does nothing and raises no event.
			if (CamForm.UseNewHoleEditTool)
			{
                // The selection is copied to a list first, because Selected is changed inside the
                // loop.
                var selectedItems = mPieceView.GetSelectedFeatures().ToList();

				foreach (var item in selectedItems)
				{
					if (item is HoleView)
					{ 
						var holeView = item as HoleView;
							if (holeView.WasSelectedDueToGrouping)
							{
								holeView.Selected = false;
								holeView.SelectedArray = false;
								holeView.WasSelectedDueToGrouping = false;
							}
						
					}
				}
				
				OnSelectionChanged();
			}
		}

		/// <summary>
		/// In the new editor, state is saved first so a cancel can restore the piece. The selected
		/// holes are then removed and rebuilt as detected groups inside HoleEditTool.
		/// </summary>
		private void EditHoleProperties()
		{
			if (CamForm.UseNewHoleEditTool)
			{
				SaveState();
				HoleEditControl.SavePieceStateForCancelWhenEditingExistingHoleProperties();
				var holeTool = new HoleEditTool { ParentControl = this };
				var selectedItems = mPieceView.GetSelectedFeatures().ToList();
				var gatheredHoles = new List<HoleView>();

				foreach (var item in selectedItems)
				{
					if (item is HoleView)
					{
						gatheredHoles.Add(item as HoleView);
					}
				}

				HoleViewGroup grpl;
				FaceType typel;
				Vector2 origl;
				// Nothing more happens unless the selected holes form a detectable array group.
				// The out values then give the group, face and origin that
				// CreateDetectedHoleGroups rebuilds from.
				if (holeTool.DetectHoleArrayGroupsFromHoleList(gatheredHoles, mPieceView, out grpl, out typel, out origl))
				{
					List<HoleView> groupedHolesWithRemainingHolesInGroup;

                    int numPartialDeletedGroupsDueToHoleSelection;
                    int numPartialDeletedGroups;
                    int numPartialDeletedGroupsDueToMissingHolesFromGroup;

					// Only the counts and the remaining-holes list are used here. The returned
					// list of holes is discarded.
					mPieceView.GetSelectedHolesIdentifyingPartialGroupSelection(out numPartialDeletedGroupsDueToHoleSelection, out numPartialDeletedGroups, out numPartialDeletedGroupsDueToMissingHolesFromGroup, out groupedHolesWithRemainingHolesInGroup);
				
                    
					// Confirmation is needed when the selection splits a group, spans more than
					// one group, or leaves holes missing from a group alongside another partial
					// group.
					if ((numPartialDeletedGroupsDueToHoleSelection != 0) || (numPartialDeletedGroups > 1) ||
						(numPartialDeletedGroupsDueToMissingHolesFromGroup > 0 && (numPartialDeletedGroupsDueToHoleSelection != 0 || numPartialDeletedGroups != 0)))
					{
						// Example counts (split, partial groups, missing): (0,2,0) prompts because
						// two groups are touched, (0,1,1) prompts because holes are missing
						// alongside a partial group, and (0,1,0) does not prompt.
						if (
						MessageBox.Show(
							CamViewerStrings.EditHolesUnGroupHolesCaption,
							CamViewerStrings.WarningCaption,
							MessageBoxButtons.OKCancel,
							MessageBoxIcon.Exclamation) == DialogResult.Cancel)
							return;

						foreach (HoleView holesGettingPartialWarning in groupedHolesWithRemainingHolesInGroup)
						{
							holesGettingPartialWarning.Group = null;
						}
					}

					// Removal happens only after the prompt. The selected holes are then recreated
					// inside the newly selected HoleEditTool, and the editor pane switches to
					// editing existing holes.
					PieceView.Holes.RemoveAll(x => x.Selected);
					SelectUserTool(holeTool);
					holeTool.CreateDetectedHoleGroups(grpl, typel, origl);
					HoleEditControl.EditSelectedHolePropertiesMode();
					return;
				}
			}
			else
			{
			    // Old editor path: only the first selected hole is edited, even when several are
			    // selected.
			    HoleView holeView = mPieceView.Holes.Where(x => x.Selected).FirstOrDefault();
				if (holeView != null)
				{
					List<ISelectable> features = new List<ISelectable>();
					features.Add(holeView);
					// The dialog edits a clone, so Cancel leaves the hole untouched. On OK the
					// hole is replaced as a delete plus a create, and hole listeners see a removal
					// followed by an addition.
					HoleView clone = holeView.Clone();

                    using (PropertiesForm propertiesForm = new PropertiesForm(this, clone))
                    {
                        if (DialogResult.OK == propertiesForm.ShowDialog(this))
                        {
                            mPieceView.Holes.Remove(holeView);
                            // The deleted list holds the original hole, so listeners can drop it
                            // before the clone is announced as new.
                            OnFeaturesDeleted(features);

                            mPieceView.Holes.Add(clone);
                            OnHoleCreated();
                            OnSelectionChanged();
                        }
                    }
				}
			}
		}

		/// <summary>
		/// Copies are made in place, take over the selection, and the user then places them with
		/// MoveRelativeTool. OnHoleCreated saves undo state before the move begins.
		/// </summary>
		private void DuplicateHoles()
		{
		    // The selection is materialised before any hole is added, so the new copies are not
		    // picked up and copied again.
		    List<ISelectable> selectedHoles =((from x in mPieceView.Holes where x.Selected select x)).Cast<ISelectable>().ToList();
			foreach (HoleView holeView in selectedHoles)
			{
				// Copies keep face, type, diameter, both slot ends, depth, head diameter and
				// countersunk flag. Group membership is not passed to the constructor, so copies
				// start outside any group.
				HoleView newHole = new HoleView(mPieceView, holeView.Face, holeView.HoleType, holeView.Diameter, holeView.Position, holeView.SlotEndPosition, holeView.Depth, holeView.HeadDiameter, holeView.CountersunkBored);
				newHole.Selected = true;
				mPieceView.Holes.Add(newHole);
				holeView.Selected = false;
			}

			OnHoleCreated();
			OnSelectionChanged();

			SelectUserTool(new MoveRelativeTool());
		}

		/// <summary>
		/// Each selected hole is the (0,0) cell of a rows × columns grid. Columns step in X and
		/// rows in Y. For 2 rows and 3 columns with spacings 50 and 100, the copies sit at offsets
		/// (100,0), (200,0), (0,50), (100,50) and (200,50): 5 new holes. At 1 × 1 nothing is copied
		/// and the original stays selected, but OnHoleCreated still runs.
		/// </summary>
		private void ArrayCopyHoles()
		{
			using (ArrayCopyForm arrayCopyForm = new ArrayCopyForm(this))
			{
				if (DialogResult.OK == arrayCopyForm.ShowDialog(this))
				{
					int numRows = arrayCopyForm.NumRows;
					int numColumns = arrayCopyForm.NumColumns;
					double rowSpacing = arrayCopyForm.RowSpacing;
					double colSpacing = arrayCopyForm.ColumnSpacing;
					// Materialised first for the same reason as in DuplicateHoles: new holes are
					// selected as they are added.
					List<ISelectable> selectedHoles =((from x in mPieceView.Holes where x.Selected select x)).Cast<ISelectable>().ToList();

					foreach (HoleView holeView in selectedHoles)
					{
						for (int rowIndex = 0; rowIndex < numRows; ++rowIndex)
						{
							for (int colIndex = 0; colIndex < numColumns; ++colIndex)
							{
								if (rowIndex != 0 || colIndex != 0) // Skip first one
								{
									// Both slot ends move by the same offset, so a slot keeps its
									// length and direction in every copy.
									Vector2 offset = new Vector2(colIndex * colSpacing, rowIndex * rowSpacing);
									HoleView newHole = new HoleView(mPieceView, holeView.Face, holeView.HoleType, holeView.Diameter, holeView.Position + offset, holeView.SlotEndPosition + offset, holeView.Depth, holeView.HeadDiameter, holeView.CountersunkBored);
									newHole.Selected = true;
									mPieceView.Holes.Add(newHole);
									// Selection moves from the source to its copies, so a
									// follow-up move acts on the new holes only.
									holeView.Selected = false;
								}
							}
						}
					}

					OnHoleCreated();
					OnSelectionChanged();
				}
			}
		}

		private void EditCutProperties()
		{
		}

		private void DeleteSelectedCuts()
		{
		}

		private void DeleteAllCuts()
		{
		}

		private void DeleteSelectedCutPoint()
		{
		}

		/// <summary>
		/// Only Measurement and Profile are ever returned here. The other enum values never come
		/// from this method.
		/// </summary>
		private MouseOverType GetMouseOverType(Point point)
		{
			double scaledPickTolerance = ScaledPickTolerance;
			// Conversion goes through the unshrinking override, so the measurement test runs in
			// unshrunk drawing coordinates.
			Vector2 drawingLocation = PointToDrawing(point);

			Measurement hoveredMeasurement;
			if (mPieceView.GetMeasurement(drawingLocation, scaledPickTolerance, out hoveredMeasurement))
			{
				return MouseOverType.Measurement;
			}

			return MouseOverType.Profile;
		}

		private void AddCutPoint(Point point)
		{
		}

		/// <summary>
		/// Uses the menu's click point and the on-screen pick radius. A miss does nothing.
		/// </summary>
		private void DeleteMeasurement(Point point)
		{
			Measurement measurement;
			double pickTolerance = ScaledPickTolerance;
			if (mPieceView.GetMeasurement(PointToDrawing(point), pickTolerance, out measurement))
			{
				// Calls the overload that takes a Measurement, which saves undo state only when
				// something was removed.
				DeleteMeasurement(measurement);
				Invalidate();
			}
		}

        /// <summary>
        /// The X axis is shown shrunk. Drawing to client applies GetShrunkPosition before the base
        /// transform, and the reverse conversions apply GetUnshrunkPosition after it. The two
        /// mappings must stay inverse, or picks land away from what is drawn. This override needs a
        /// loaded piece, because mPieceView is used without a check.
        /// </summary>
        public override Point DrawingPointToClient(PointF point)
		{
			point.X = (float)mPieceView.GetShrunkPosition(point.X);
			return base.DrawingPointToClient(point);
		}

		/// <summary>
		/// This is the only conversion here that tolerates no loaded piece. It then returns the
		/// base result without the unshrink step.
		/// </summary>
		public override PointF PointToDrawing(Point point)
		{
			PointF drawingPoint = base.PointToDrawing(point);
			if (mPieceView != null)
			{
				drawingPoint.X = (float)mPieceView.GetUnshrunkPosition(drawingPoint.X);
			}

			return drawingPoint;
		}

		/// <summary>
		/// Converts in place and needs a loaded piece. Only X is adjusted; Y comes straight from
		/// the base transform.
		/// </summary>
		public override void PointsToDrawing(PointF[] points)
		{
			base.PointsToDrawing(points);

			for (int pointIndex = 0; pointIndex < points.Length; ++pointIndex)
			{
				points[pointIndex].X = (float)mPieceView.GetUnshrunkPosition(points[pointIndex].X);
			}
		}

		private void ConvertSlotToCentralHole()
		{
		    // The slots are captured in a set before new holes are added. This keeps the new
		    // regular holes out of the loop, and lets RemoveAll drop exactly the originals
		    // afterwards.
		    HashSet<HoleView> slotHoles = new HashSet<HoleView>(mPieceView.Holes.Where(x => (x.Selected && (x.HoleType == HoleType.Slot || x.HoleType == HoleType.SquareSlot))));
			foreach (HoleView holeView in slotHoles)
			{
				// The replacement sits at the slot midpoint. A slot from (100,50) to (160,50)
				// becomes one hole at (130,50) with the same diameter.
				Vector2 average = 0.5 * (holeView.Position + holeView.SlotEndPosition);
				HoleView newHole = new HoleView(mPieceView, holeView.Face, HoleType.Regular, holeView.Diameter, average, average, holeView.Depth, holeView.HeadDiameter, holeView.CountersunkBored);
				newHole.Selected = true;
				mPieceView.Holes.Add(newHole);
			}

			mPieceView.Holes.RemoveAll(x => slotHoles.Contains(x));

			// The removed slots are not reported through FeatureDeleted. The whole conversion is
			// one HoleCreated event and one undo step.
			OnHoleCreated();
		}

		private void ConvertSlotToTwoEndHoles()
		{
		    // The same set-then-remove pattern as the central-hole conversion keeps the new holes
		    // out of both the loop and the removal.
		    HashSet<HoleView> slotHoles = new HashSet<HoleView>(mPieceView.Holes.Where(x => (x.Selected && (x.HoleType == HoleType.Slot || x.HoleType == HoleType.SquareSlot))));
			foreach (HoleView holeView in slotHoles)
			{
				// Each slot becomes two regular holes, one at each end, with start and end
				// position equal.
				HoleView newHole1 = new HoleView(mPieceView, holeView.Face, HoleType.Regular, holeView.Diameter, holeView.Position, holeView.Position, holeView.Depth, holeView.HeadDiameter, holeView.CountersunkBored);
				// A slot from (100,50) to (160,50) becomes regular holes at (100,50) and (160,50),
				// both selected and with the slot's diameter.
				HoleView newHole2 = new HoleView(mPieceView, holeView.Face, HoleType.Regular, holeView.Diameter, holeView.SlotEndPosition, holeView.SlotEndPosition, holeView.Depth, holeView.HeadDiameter, holeView.CountersunkBored);
				newHole1.Selected = true;
				mPieceView.Holes.Add(newHole1);
				newHole2.Selected = true;
				mPieceView.Holes.Add(newHole2);
			}

			mPieceView.Holes.RemoveAll(x => slotHoles.Contains(x));

			OnHoleCreated();
		}

		/// <summary>
		/// Reflects a point inside the face rectangle from 0 to profileSize. With a width of 1000,
		/// an X of 200 becomes 800. Rotate180 reflects both axes, which equals a half turn about
		/// the face centre.
		/// </summary>
		private Vector2 MirrorPosition(Vector2 position, Vector2 profileSize, MirrorDirection mirrorDirection)
		{
			if (mirrorDirection == MirrorDirection.Horizontally || mirrorDirection == MirrorDirection.Rotate180)
			{
				position.X = profileSize.X - position.X;
			}

			if (mirrorDirection == MirrorDirection.Vertically || mirrorDirection == MirrorDirection.Rotate180)
			{
				position.Y = profileSize.Y - position.Y;
			}

			return position;
		}

		private void MirrorSelected(MirrorDirection mirrorDirection)
		{
		    foreach (HoleView holeView in mPieceView.Holes.Where(x => x.Selected))
			{
				// Each hole mirrors within its own face's ProfileSize, so holes on different faces
				// are reflected across different extents.
				ProfileView profile = mPieceView.GetProfileView(holeView.Face);
				holeView.Position = MirrorPosition(holeView.Position, profile.ProfileSize, mirrorDirection);

				// Slot angles are in radians. A vertical mirror negates the angle, a horizontal
				// mirror maps θ to π − θ (30° becomes 150°), and a half turn adds π. The slot is
				// re-oriented through its angle, not by mirroring SlotEndPosition.
				if (mirrorDirection == MirrorDirection.Vertically)
				{
					holeView.SlotAngleRadians = -holeView.SlotAngleRadians;
				}
				else if (mirrorDirection == MirrorDirection.Horizontally)
				{
					holeView.SlotAngleRadians = Math.PI - holeView.SlotAngleRadians;
				}
				else if (mirrorDirection == MirrorDirection.Rotate180)
				{
					holeView.SlotAngleRadians = Math.PI + holeView.SlotAngleRadians;
				}
			}

			// Scribes are mirrored by the scribe's own Selected flag. Selecting only some of a
			// scribe's parts does not mirror it.
			foreach (Scribe scribe in mPieceView.Scribes.Where(x => x.Selected))
			{
				ProfileView profile = mPieceView.GetProfileView(scribe.Face);
				// A scribe without text skips the text step but still has its parts flipped.
				if (scribe.Text != null)
				{
					scribe.Text.Position = MirrorPosition(scribe.Text.Position, profile.ProfileSize, mirrorDirection);

					// Scribe text angles are in degrees, unlike slot angles, hence 180 here rather
					// than π.
					if (mirrorDirection == MirrorDirection.Vertically)
					{
						scribe.Text.Angle = -scribe.Text.Angle;
					}
					else if (mirrorDirection == MirrorDirection.Horizontally)
					{
						scribe.Text.Angle = 180 - scribe.Text.Angle;
					}
					else if (mirrorDirection == MirrorDirection.Rotate180)
					{
						scribe.Text.Angle = 180 + scribe.Text.Angle;
					}
				}

				foreach (ScribePart scribePart in scribe.Parts)
				{
					if (mirrorDirection == MirrorDirection.Horizontally || mirrorDirection == MirrorDirection.Rotate180)
					{
						scribePart.Contour.FlipInFaceXAxis(false);
					}

					if (mirrorDirection == MirrorDirection.Vertically || mirrorDirection == MirrorDirection.Rotate180)
					{
						scribePart.Contour.FlipInFaceYAxis(false);
					}

					// A single reflection reverses the contour's winding, so its direction is
					// flipped back. Rotate180 is two reflections and keeps the winding.
					if (mirrorDirection != MirrorDirection.Rotate180)
					{
						scribePart.Contour.FlipDirection();
					}
				}
			}

			// Mirroring is committed as a non-preview move, so it raises FeatureMoved and saves
			// one undo state.
			OnFeaturesMoved(mPieceView.GetSelectedFeatures().ToList(), false);
		}

		/// <summary>
		/// Every added measurement is an undo step. A deletion is one only when the measurement was
		/// present.
		/// </summary>
		public void AddMeasurement(Measurement measurement)
		{
			// The measurement is added without a check for duplicates, and every call makes one
			// undo step.
			mPieceView.Measurements.Add(measurement);
			SaveState();
		}

		public bool DeleteMeasurement(Measurement measurement)
		{
			bool removed = mPieceView.Measurements.Remove(measurement);
			if (removed)
			{
				SaveState();
			}

			return removed;
		}

		/// <summary>
		/// Returns false without a loaded piece. After a successful step, listeners are told and
		/// the solids are flagged for regeneration.
		/// </summary>
		public bool Undo()
		{
			if (mUndoManager == null)
			{
				return false;
			}

			bool undid = mUndoManager.Undo();
			if (undid)
			{
				OnUndoStateChanged();
				Invalidate2DAndFlagSolidsForRegeneration();
			}
			return undid;
		}

		public bool Redo()
		{
			if (mUndoManager == null)
			{
				return false;
			}

			// Same guard and notifications as Undo, in the opposite direction.
			bool redid = mUndoManager.Redo();
			if (redid)
			{
				OnUndoStateChanged();
				Invalidate2DAndFlagSolidsForRegeneration();
			}

			return redid;
		}

		/// <summary>
		/// UndoStateChanged is raised even without a manager, so undo buttons are refreshed either
		/// way.
		/// </summary>
		public void SaveState()
		{
			if (mUndoManager != null)
			{
				mUndoManager.SaveState();
			}

			OnUndoStateChanged();
		}

		public void Invalidate2DAndFlagSolidsForRegeneration()
		{
			// Invalidate schedules a later repaint rather than painting at once. The solids are
			// only marked as edited, not rebuilt.
			Invalidate();
			if (mSolidUpdater != null)
			{
				mSolidUpdater.FlagPieceEdited();
			}
		}

		/// <summary>
		/// Pages are landscape only when the piece is strictly wider than tall. A square piece
		/// prints portrait.
		/// </summary>
		private CamPrintDocument GetPrintDocument()
		{
			// A new document is built on every call, so each print, quick print or preview starts
			// from fresh page settings.
			CamPrintDocument printDocument = new CamPrintDocument(mPieceView);
			RectangleF bounds = mPieceView.DrawingBounds;
		    // Bounds 400 wide by 250 high give landscape. Bounds 250 by 400, or 300 by 300, stay
		    // portrait.
		    if (bounds.Width > mPieceView.DrawingBounds.Height)
                printDocument.DefaultPageSettings.Landscape = true;

		    return printDocument;
		}
        
		public void Print()
		{
			CamPrintDocument printDocument = GetPrintDocument();
			PrintDialog printDialog = new PrintDialog {Document = printDocument, UseEXDialog = true};
			// Nothing prints when the dialog is cancelled.
			if (DialogResult.OK == printDialog.ShowDialog())
			{
				printDocument.Print();
			}
		}

		public void QuickPrint()
		{
			// Prints at once with the document's default printer settings and no dialog.
			CamPrintDocument printDocument = GetPrintDocument();
			printDocument.Print();
		}

        public void QuickPrint(PrinterSettings settings)
        {
            // The caller's printer settings replace the document's, and printing starts with no
            // dialog.
            CamPrintDocument printDocument = GetPrintDocument();
            printDocument.PrinterSettings = settings;
            printDocument.Print();
        }
		/// <summary>
		/// The shell's print preview service is preferred, and the stand-alone dialog is used only
		/// when this control is not hosted in a shell ribbon form.
		/// </summary>
		public void PrintPreview()
		{
			bool showed = false;

			// Both the ribbon form and its shell are needed for the shared preview. If either is
			// missing, the local dialog below is used.
			BaseRibbonForm ribbonForm = this.ParentForm as BaseRibbonForm;
			if (ribbonForm != null)
			{
				IShellInterface shellForm = ribbonForm.ShellForm as IShellInterface;
				if (shellForm != null)
				{
					IPrintPreviewInterface printPviewInterface = shellForm.GetApplicationInterface<IPrintPreviewInterface>();
					printPviewInterface.ShowPrintPreview(GetPrintDocument());
					showed = true;
				}
			}
			if (!showed)
			{
				UltraPrintPreviewDialog printPreviewDialog = new UltraPrintPreviewDialog {Document = GetPrintDocument()};
				printPreviewDialog.ShowDialog(this);
			}
		}

		protected override void OnUserToolChanged(UserTool prevUserTool, UserTool newUserTool)
		{
			base.OnUserToolChanged(prevUserTool, newUserTool);

			// The manager is null only before InitializeComponent has run.
			if (mToolbarsManager != null)
			{
				OptionSet optionSet = mToolbarsManager.OptionSets["Tools"];

				string key;
				// SelectionTool is matched by exact type, so subclasses do not light the Select
				// button. The others use "is". For an unlisted tool, the button group is left as
				// it was.
				if (newUserTool.GetType() == typeof(SelectionTool))
				{
					key = "Select";
				}
				else if (newUserTool is PanTool)
				{
					key = "Pan";
				}
				else if (newUserTool is ZoomTool)
				{
					key = "Zoom";
				}
				else if (newUserTool is WindowInTool)
				{
					key = "WindowZoom";
				}
				else if (newUserTool is MeasureTool)
				{
					key = "Measure";
				}
                else if (newUserTool is RotateTool)
                {
                    key = "Rotate";
                }
				else
				{
					return;
				}

				// The "Tools" option set has AllowAllUp off, so selecting one button here unchecks
				// the others in the set.
				optionSet.SelectedTool = (StateButtonTool)optionSet.Tools[key];
			}
		}

		private void OnGridPanelChanged()
		{
			if (GridPanelChanged != null)
			{
				GridPanelChanged(this, new EventArgs());
			}
		}

		public void RotateAboutMemberAxis()
		{
			// Rotations act on the whole piece and are reported as every feature moved, with a
			// single undo step.
			mPieceView.RotateAboutMemberAxis();
			OnAllFeaturesMoved();
		}

		public void RotateInFlangePlane()
		{
			mPieceView.RotateInFlangePlane();
			OnAllFeaturesMoved();
		}

		public void RotateInWebPlane()
		{
			mPieceView.RotateInWebPlane();
			OnAllFeaturesMoved();
		}

        /// <summary>
        /// Disables every tool not in LimitedVersionTools. Nothing here re-enables them.
        /// </summary>
        public void ApplyLimitedVersionChanges()
        {
			foreach (ToolBase toolBase in mToolbarsManager.Tools)
			{
                // SharedProps is used, so every instance of the tool is disabled, in the context
                // menu and on any toolbar alike.
                if (!LimitedVersionTools.Contains(toolBase.Key))
                {
                    toolBase.SharedProps.Enabled = (false);
                }
			}
		}

		public void SetStatusText(string status)
		{
			// Does nothing when the control is not hosted in a CamForm.
			CamForm camForm = ParentForm as CamForm;
			if (camForm != null)
			{
				camForm.SetStatusText(status);
			}
		}

		protected override void OnPrint(PaintEventArgs e)
		{
			// This is to handle the case of printing out the the entire ViewForm, 
			// so render upon an internal bitmap which can then be passed along.
			using (Bitmap offScreenBmp = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
			{
				using (Graphics g = Graphics.FromImage(offScreenBmp))
				{
					IntPtr dc = g.GetHdc();
                    // The control's window is rendered into the bitmap through the device context,
                    // so the whole view, toolbars included, is captured as pixels.
                    FileOpener.PrintWindow(Handle, dc, 0);
					// The device context is released before the bitmap is drawn, because GDI+
					// calls on the Graphics fail while its HDC is held.
					g.ReleaseHdc(dc);
					g.Flush();

					e.Graphics.DrawImageUnscaled(offScreenBmp, Point.Empty);
				}
			}
		}

		private void CamControl_DragEnter(object sender, DragEventArgs e)
		{
			// Only file drops are accepted. Anything else gets no drop effect.
			if (e.Data.GetDataPresent(DataFormats.FileDrop, false) == true)
			{
				e.Effect = DragDropEffects.All;
			}
		}

		private void CamControl_DragDrop(object sender, DragEventArgs e)
		{
			// A file drop gives an array of paths, and the null and length checks cover an empty
			// drop.
			string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
			if (files != null && files.Length > 0)
			{
				// Only the first dropped file is loaded.
				LoadCamFile(files[0]);
			}
		}

		private void CamControl_DragOver(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.Move;
		}

		private void ToolbarsManager_ToolClick(object sender, ToolClickEventArgs e)
		{
			// Keys with no case, such as EditCope or CreateHole, are ignored by this handler.
			switch (e.Tool.Key)
			{
				case "DeleteHole":
					DeleteSelectedHoles();
					break;
				case "CopyRelativeTo":
					DuplicateHoles();
					break;
				case "ArrayCopyHole":
					ArrayCopyHoles();
					break;
				case "DeleteCutPoint":
					DeleteSelectedCutPoint();
					break;
				case "AddCutPoint":
					AddCutPoint(mContextMenuClickPoint);
					break;
				case "DeleteMeasurement":
					DeleteMeasurement(mContextMenuClickPoint);
					break;
				case "ConvertSlottoTwoEndHoles":
					ConvertSlotToTwoEndHoles();
					break;
				case "ConvertSlottoCentralHole":
					ConvertSlotToCentralHole();
					break;
				case "MirrorVertically":
					MirrorSelected(MirrorDirection.Vertically);
					break;
				case "MirrorHorizontally":
					MirrorSelected(MirrorDirection.Horizontally);
					break;
				case "Rotate180":
					MirrorSelected(MirrorDirection.Rotate180);
					break;
       
				case "MoveRelative":
					SelectUserTool(new MoveRelativeTool());
					break;
                case "DeleteScribe":
                    DeleteSelectedScribes();
                    break;
                case "DeleteScribePart":
                    DeleteSelectedScribeParts();
                    break;
                case "ScribeTextProperties":
                    ScribeTextProperties();
                    break;
                case "ScribeGroupProperties":
                    ScribeGroupProperties();
                    break;
				case "Print":
					Print();
					break;
				case "QuickPrint":
					QuickPrint();
					break;
				case "PrintPreview":
					PrintPreview();
					break;
				case "Pan":
					SelectUserTool(new PanTool());
					break;
				case "Zoom":
					SelectUserTool(new ZoomTool());
					break;
				case "FitView":
					FitView();
					break;
				case "WindowZoom":
					SelectUserTool(new WindowInTool());
					break;
				case "Select":
					SelectUserTool(new SelectionTool());
					break;
				case "Measure":
					SelectUserTool(new MeasureTool());
					break;
				case "HolesGrid":
				    // Both grid toggles raise the same event. The new states can then be read from
				    // HolesGridChecked and CutsGridChecked.
				    OnGridPanelChanged();
				    break;
				case "CutsGrid":
                    OnGridPanelChanged();
				    break;
                case "StartNewScribe":
                    // Only ScribeLineTool has a scribe to restart. With any other tool active, the
                    // click does nothing.
                    if (mActiveUserTool is ScribeLineTool) 
                    {  
                        ScribeLineTool scribeLineTool = (ScribeLineTool)mActiveUserTool; 
                        scribeLineTool.StartNewScribe();
                    }
                    break;
				case "FromLastPoint":
					// The three relative-input commands pass the mode to whichever tool is active,
					// whatever its type.
					if (mActiveUserTool != null)
					{
						mActiveUserTool.SetCoordInputMode(CoordInputMode.RelativeLast);
					}
					break;
				case "FromSnapPoint":
					if (mActiveUserTool != null)
					{
						mActiveUserTool.SetCoordInputMode(CoordInputMode.RelativeSnap);
					}
					break;
				case "FromLineIntersectionPoint":
					if (mActiveUserTool != null)
					{
						mActiveUserTool.SetCoordInputMode(CoordInputMode.RelativeLint);
					}
					break;
				case "HoleProperties":
					EditHoleProperties();
					break;
				case "DeselectRelatedGroupHoles":
					DeselectRelatedGroupHoles();
					break;
                case "DimensionAll":
                    DimensionAll();
                    break;
                case "UndimensionAll":
                    UndimensionAll();
                    break;
				case "MeasureAligned":
					// These buttons are shown only while MeasureTool is active, so the cast
					// assumes that tool. Unchecking a button leaves the type unchanged.
					if (((StateButtonTool)e.Tool).Checked)
					{
						((MeasureTool)mActiveUserTool).MeasurementType = MeasurementType.Aligned;
					}
					break;
				case "MeasureHorizontal":
					if (((StateButtonTool)e.Tool).Checked)
					{
						((MeasureTool)mActiveUserTool).MeasurementType = MeasurementType.Horizontal;
					}
					break;
				case "MeasureVertical":
					if (((StateButtonTool)e.Tool).Checked)
					{
						((MeasureTool)mActiveUserTool).MeasurementType = MeasurementType.Vertical;
					}
					break;
			}
		}

        /// <summary>
        /// Dimensioning here means selecting every front hole. Undimensioning also clears rear
        /// selections.
        /// </summary>
        private void DimensionAll()
        {
            // Rear selections are left as they are when dimensioning.
            foreach (var holeView in mPieceView.Holes)
            {
                holeView.Selected = true;
            }
            OnSelectionChanged();
        }

        private void UndimensionAll()
        {
            foreach (var holeView in mPieceView.Holes)
            {
                holeView.Selected = false;
                holeView.RearSelected = false;
            }
            OnSelectionChanged();
        }

		/// <summary>
		/// Runs every time the menu opens. Every item is hidden, then re-shown for the current
		/// mode, tool and selection. A menu that would be empty is cancelled below.
		/// </summary>
		private void ContextMenu_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
		{
			// With no piece loaded, the menu never opens, even in view-only mode.
			if (mPieceView == null)
			{
				e.Cancel = true;
				return;
			}

			// The cursor position is captured when the menu opens. Point-based commands such as
			// DeleteMeasurement then act where the user right-clicked, not where the menu item was
			// clicked.
			mContextMenuClickPoint = PointToClient(Cursor.Position);

			// The sender is the ContextMenu popup, whose handler the constructor attached.
			PopupMenuTool contextMenu = (PopupMenuTool)sender;
			foreach (ToolBase tool in contextMenu.Tools)
			{
				// Hiding goes through InstanceProps, so only this menu's copies are hidden.
				// Toolbar buttons with the same key keep their own visibility.
				tool.InstanceProps.Visible = DefaultableBoolean.False;
			}

			//Toolbars when view only mode is enabled.
			if (mViewOnlyMode)
			{
				contextMenu.Tools["Pan"].InstanceProps.Visible = DefaultableBoolean.True;
				contextMenu.Tools["Zoom"].InstanceProps.Visible = DefaultableBoolean.True;
				contextMenu.Tools["FitView"].InstanceProps.Visible = DefaultableBoolean.True;
				contextMenu.Tools["WindowZoom"].InstanceProps.Visible = DefaultableBoolean.True;
				contextMenu.Tools["Select"].InstanceProps.Visible = DefaultableBoolean.True; 
				contextMenu.Tools["Measure"].InstanceProps.Visible = DefaultableBoolean.True;
				contextMenu.Tools["HolesGrid"].InstanceProps.Visible = DefaultableBoolean.True;
				contextMenu.Tools["Print"].InstanceProps.Visible = DefaultableBoolean.True;
				contextMenu.Tools["QuickPrint"].InstanceProps.Visible = DefaultableBoolean.True;
				contextMenu.Tools["PrintPreview"].InstanceProps.Visible = DefaultableBoolean.True;

                contextMenu.Tools["DimensionAll"].InstanceProps.Visible = DefaultableBoolean.True;
                contextMenu.Tools["UndimensionAll"].InstanceProps.Visible = DefaultableBoolean.True;
			}

			if (mActiveUserTool is SelectionTool && !mViewOnlyMode)
			{
					// All counts below come from this one list, so the menu reflects a single
					// snapshot of the selection.
					List<ISelectable> selectableFeatures = mPieceView.GetSelectedFeatures().ToList();

					int numSelections = selectableFeatures.Count;
                    int numScribePartSelections = selectableFeatures.OfType<ScribePart>().Count();
                    int numScribeWithText = selectableFeatures.OfType<ScribePart>().Where(x => x.Text != null).Count();
                    int numScribeLayoutWeldSelections = selectableFeatures.OfType<ScribePart>().Where(x => x.ParentScribe.GroupData != null).Count();
					int numHoleSelections = selectableFeatures.OfType<HoleView>().Count();
					int numHoleGroupSelections = selectableFeatures.OfType<HoleView>().Where(x => x.WasSelectedDueToGrouping).Count();
                    int numSlotHoleSelections = selectableFeatures.OfType<HoleView>().Where(x => x.HoleType == HoleType.Slot || x.HoleType == HoleType.SquareSlot).Count();

					MouseOverType mouseOverType = GetMouseOverType(mContextMenuClickPoint);

                    // Group properties need exactly one selected part whose scribe has group data.
                    // Two selected parts of the same grouped scribe count as two and hide the
                    // item.
                    if (numScribeLayoutWeldSelections == 1)
                        contextMenu.Tools["ScribeGroupProperties"].InstanceProps.Visible = DefaultableBoolean.True;

					// Text properties likewise need exactly one selected part with text, even
					// though ScribeTextProperties would edit only the first.
					if (numScribeWithText == 1)
					{
						contextMenu.Tools["ScribeTextProperties"].InstanceProps.Visible = DefaultableBoolean.True;
					}

                    if ((numScribePartSelections > 0) || (numScribeWithText > 0))
                    {
                        contextMenu.Tools["DeleteScribe"].InstanceProps.Visible = DefaultableBoolean.True;
                        if (numScribePartSelections > 0)
                        {
                            contextMenu.Tools["DeleteScribePart"].InstanceProps.Visible = DefaultableBoolean.True;
                        }
                    }

					// Counts include only front selections, because rear selections are not part
					// of GetSelectedFeatures here.
					if (numHoleSelections > 0) //if hole(s) are included, delete, copy, and array copy complete enabled.
					{
						contextMenu.Tools["DeleteHole"].InstanceProps.Visible = DefaultableBoolean.True;
						contextMenu.Tools["CopyRelativeTo"].InstanceProps.Visible = DefaultableBoolean.True;
						contextMenu.Tools["ArrayCopyHole"].InstanceProps.Visible = DefaultableBoolean.True;

						// In the old hole editor, properties are offered only for a single hole.
						// In the new one, they are offered whenever the selected holes form a
						// detectable array group.
						if (!CamForm.UseNewHoleEditTool)
						{
							// Properties just for actual holes.
							if (numHoleSelections == 1)
							{
								contextMenu.Tools["HoleProperties"].InstanceProps.Visible = DefaultableBoolean.True;
							}
						}
						else
						{
							// A HoleEditTool is made only to run the detection. It is never
							// selected as the active tool.
							var holeTool = new HoleEditTool { ParentControl = this };
							var gatheredHoles = new List<HoleView>();

							foreach (var tempItem in selectableFeatures)
							{
								if (tempItem is HoleView)
								{
									gatheredHoles.Add(tempItem as HoleView);
								}
							}

							HoleViewGroup grpx;
							FaceType typex;
							Vector2 orix;
							// Properties for any array of holes.
							if (holeTool.DetectHoleArrayGroupsFromHoleList(gatheredHoles, mPieceView, out grpx, out typex, out orix))
							{
								contextMenu.Tools["HoleProperties"].InstanceProps.Visible = DefaultableBoolean.True;
							}
							if (numHoleGroupSelections > 0)
							{
								contextMenu.Tools["DeselectRelatedGroupHoles"].InstanceProps.Visible = DefaultableBoolean.True;
							}
						}
					}

					// A slot anywhere in the selection offers both conversions. Each conversion
					// acts only on the selected slots and ignores the other selected features.
					if (numSlotHoleSelections > 0)
					{
						contextMenu.Tools["ConvertSlottoTwoEndHoles"].InstanceProps.Visible = DefaultableBoolean.True;
						contextMenu.Tools["ConvertSlottoCentralHole"].InstanceProps.Visible = DefaultableBoolean.True;
					}
                    
					// Deleting a measurement is offered only when nothing is selected and the
					// click was near a measurement. This keeps it from competing with selection
					// commands.
					if (numSelections == 0 && mouseOverType == MouseOverType.Measurement)
					{
						// Example: right-clicking next to a measurement with nothing selected
						// shows DeleteMeasurement. With one hole selected, it stays hidden.
						contextMenu.Tools["DeleteMeasurement"].InstanceProps.Visible = DefaultableBoolean.True;
					}
			}
			else if (mActiveUserTool is MeasureTool)
			{
				// The selection branch above is skipped in view-only mode, so with MeasureTool
				// active this branch still adds its items to the view-only list.
				contextMenu.Tools["MeasureAligned"].InstanceProps.Visible = DefaultableBoolean.True;
				contextMenu.Tools["MeasureHorizontal"].InstanceProps.Visible = DefaultableBoolean.True;
				contextMenu.Tools["MeasureVertical"].InstanceProps.Visible = DefaultableBoolean.True;

				// The three measurement modes are kept mutually exclusive, so the checks mirror
				// the tool's current type.
				switch (((MeasureTool)mActiveUserTool).MeasurementType)
				{
					case MeasurementType.Aligned:
						((StateButtonTool)contextMenu.Tools["MeasureAligned"]).Checked = true;
						((StateButtonTool)contextMenu.Tools["MeasureHorizontal"]).Checked = false;
						((StateButtonTool)contextMenu.Tools["MeasureVertical"]).Checked = false;
						break;
					case MeasurementType.Horizontal:
						((StateButtonTool)contextMenu.Tools["MeasureAligned"]).Checked = false;
						((StateButtonTool)contextMenu.Tools["MeasureHorizontal"]).Checked = true;
						((StateButtonTool)contextMenu.Tools["MeasureVertical"]).Checked = false;
						break;
					case MeasurementType.Vertical:
						((StateButtonTool)contextMenu.Tools["MeasureAligned"]).Checked = false;
						((StateButtonTool)contextMenu.Tools["MeasureHorizontal"]).Checked = false;
						((StateButtonTool)contextMenu.Tools["MeasureVertical"]).Checked = true;
						break;
				}

				// In measure mode, DeleteMeasurement is offered whenever the click is near a
				// measurement, whatever is selected.
				MouseOverType mouseOverType = GetMouseOverType(mContextMenuClickPoint);
				if (mouseOverType == MouseOverType.Measurement)
				{
					contextMenu.Tools["DeleteMeasurement"].InstanceProps.Visible = DefaultableBoolean.True;
				}
			}
            else if (mActiveUserTool is ScribeLineTool)
            {
                // Relative coordinate entry is offered for the drawing tools. FromLastPoint
                // appears only once the tool has a point to measure from.
                contextMenu.Tools["StartNewScribe"].InstanceProps.Visible = DefaultableBoolean.True;
                ((PopupMenuTool) contextMenu.Tools["EnterRelativeCoordinates"]).InstanceProps.Visible = DefaultableBoolean.True;
                PopupMenuTool enterRelativePopup = (PopupMenuTool) contextMenu.Tools["EnterRelativeCoordinates"];
                if (mActiveUserTool.HaveLastPoint())
                {
                    enterRelativePopup.Tools["FromLastPoint"].InstanceProps.Visible = DefaultableBoolean.True;
                }
                else
                {
                    // Set explicitly both ways, because the hiding loop covered only top-level
                    // items and not the children of this popup.
                    enterRelativePopup.Tools["FromLastPoint"].InstanceProps.Visible = DefaultableBoolean.False;
                }
            }
            else if ((mActiveUserTool is ScribeShapeTool) || (mActiveUserTool is AddHoleTool) || (mActiveUserTool is HoleEditTool))
            {
                ((PopupMenuTool)contextMenu.Tools["EnterRelativeCoordinates"]).InstanceProps.Visible = DefaultableBoolean.True;
                PopupMenuTool enterRelativePopup = (PopupMenuTool)contextMenu.Tools["EnterRelativeCoordinates"];
                // The same last-point check applies to the shape, add-hole and hole-edit tools.
                if (mActiveUserTool.HaveLastPoint())
                {
                    enterRelativePopup.Tools["FromLastPoint"].InstanceProps.Visible = DefaultableBoolean.True;
                }
                else
                {
                    enterRelativePopup.Tools["FromLastPoint"].InstanceProps.Visible = DefaultableBoolean.False;
                }
            }

			// If none of the items are visible, then don't show context menu.
			if (contextMenu.Tools.Cast<ToolBase>().Where(x => x.VisibleResolved).Count() == 0)
			{
				// VisibleResolved combines shared and instance visibility, so an item hidden at
				// either level counts as hidden.
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Ctrl+Z undoes; Ctrl+Shift+Z and Ctrl+Y redo.
		/// </summary>
		private void CamControl_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Control)
			{
				if (e.KeyCode == Keys.Z)
				{
					if (e.Shift)
					{
						Redo();
					}
					else
					{
						Undo();
					}
				}
				else if (e.KeyCode == Keys.Y)
				{
					Redo();
				}
			}
			else if (e.KeyCode == Keys.Escape)
			{
				// Escape is layered: first return from a window tool, then fall back to selection,
				// and only when already selecting clear the selection.
				if (RestorePreviousTool())
					return;

				// The test is for exact type, so a SelectionTool subclass is replaced by a plain
				// SelectionTool rather than having its selection cleared.
				if (mActiveUserTool.GetType() != typeof(SelectionTool))
				{
					SelectUserTool(new SelectionTool());
				}
				else if (DeselectEverything())
				{
					// SelectionChanged is raised only when DeselectEverything reports that a front
					// or rear selection was actually cleared.
					OnSelectionChanged();
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Disposing the container also disposes the toolbars manager, which was created inside
			// it.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.OptionSet optionSet1 = new Infragistics.Win.UltraWinToolbars.OptionSet("Tools");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ContextMenu");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool10 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Pan", "Tools");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool11 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Zoom", "Tools");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool39 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FitView");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool12 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("WindowZoom", "Tools");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool9 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Select", "Tools");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool15 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Measure", "Tools");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool43 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditCope");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool14 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("HolesGrid", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool13 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("CutsGrid", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool44 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DimensionAll");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool47 = new Infragistics.Win.UltraWinToolbars.ButtonTool("UndimensionAll");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool35 = new Infragistics.Win.UltraWinToolbars.ButtonTool("QuickPrint");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PrintPreview");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteScribe");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool38 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteScribePart");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CreateHole");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CopyRelativeTo");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ArrayCopyHole");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteHole");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("AddCut");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool48 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteCuts");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddCutPoint");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteCutPoint");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteMeasurement");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ConvertSlottoCentralHole");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ConvertSlottoTwoEndHoles");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveRelative");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MirrorHorizontally");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MirrorVertically");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rotate180");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool50 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HoleProperties");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool52 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeselectRelatedGroupHoles");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool55 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ScribeTextProperties");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool56 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ScribeGroupProperties");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool58 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CutProperties");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool62 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteAllCuts");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool63 = new Infragistics.Win.UltraWinToolbars.ButtonTool("StartNewScribe");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EnterRelativeCoordinates");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool18 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MeasureAligned", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool19 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MeasureHorizontal", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool20 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MeasureVertical", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteHole");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CreateHole");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddCutPoint");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteCutPoint");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteMeasurement");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ConvertSlottoTwoEndHoles");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ConvertSlottoCentralHole");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ConvertSlottoFourCornerHoles");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MirrorVertically");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MirrorHorizontally");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Rotate180");
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CopyRelativeTo");
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ArrayCopyHole");
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoveRelative");
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteScribe");
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("QuickPrint");
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PrintPreview");
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool37 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FitView");
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Measure", "Tools");
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Zoom", "Tools");
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Pan", "Tools");
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool4 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("WindowZoom", "Tools");
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool5 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Select", "Tools");
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool6 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("HolesGrid", "");
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool7 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("CutsGrid", "");
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool40 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteScribePart");
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("AddCut");
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool68 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Mitre");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool70 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Notch");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Mitre");
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Notch");
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool42 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Custom");
            Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool45 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CutProperties");
            Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool46 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteCuts");
            Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance61 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool49 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteAllCuts");
            Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance63 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool51 = new Infragistics.Win.UltraWinToolbars.ButtonTool("StartNewScribe");
            Infragistics.Win.Appearance appearance64 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance65 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool57 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HoleProperties");
            Infragistics.Win.Appearance appearance66 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance67 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EnterRelativeCoordinates");
            Infragistics.Win.Appearance appearance68 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance69 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool74 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FromLastPoint");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool75 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FromSnapPoint");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool76 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FromLineIntersectionPoint");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool59 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FromLastPoint");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool60 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FromSnapPoint");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool61 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FromLineIntersectionPoint");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool53 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DimensionAll");
            Infragistics.Win.Appearance appearance70 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool54 = new Infragistics.Win.UltraWinToolbars.ButtonTool("UndimensionAll");
            Infragistics.Win.Appearance appearance71 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool8 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MeasureAligned", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool16 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MeasureHorizontal", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool17 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MeasureVertical", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool21 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Rotate", "Tools");
            Infragistics.Win.Appearance appearance72 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance73 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool66 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditCope");
            Infragistics.Win.Appearance appearance74 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool67 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ScribeTextProperties");
            Infragistics.Win.Appearance appearance75 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance76 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool69 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ScribeGroupProperties");
            Infragistics.Win.Appearance appearance77 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance78 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool71 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeselectRelatedGroupHoles");
            Infragistics.Win.Appearance appearance79 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance80 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CamControl));
            this.mToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._View2DControl_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._View2DControl_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._View2DControl_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._View2DControl_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.mToolbarsManager)).BeginInit();
            this.SuspendLayout();
            // 
            // mToolbarsManager
            // 
            this.mToolbarsManager.DesignerFlags = 1;
            this.mToolbarsManager.DockWithinContainer = this;
            optionSet1.AllowAllUp = false;
            this.mToolbarsManager.OptionSets.Add(optionSet1);
            this.mToolbarsManager.ShowFullMenusDelay = 500;
            this.mToolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007;
            resources.ApplyResources(popupMenuTool1.SharedPropsInternal, "popupMenuTool1.SharedPropsInternal");
            resources.ApplyResources(stateButtonTool10.SharedProps, "stateButtonTool10.SharedProps");
            stateButtonTool10.ForceApplyResources = "SharedProps";
            resources.ApplyResources(stateButtonTool11.SharedProps, "stateButtonTool11.SharedProps");
            stateButtonTool11.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool39.SharedProps, "buttonTool39.SharedProps");
            buttonTool39.ForceApplyResources = "SharedProps";
            resources.ApplyResources(stateButtonTool12.SharedProps, "stateButtonTool12.SharedProps");
            stateButtonTool12.ForceApplyResources = "SharedProps";
            resources.ApplyResources(stateButtonTool9.SharedProps, "stateButtonTool9.SharedProps");
            stateButtonTool9.ForceApplyResources = "SharedProps";
            resources.ApplyResources(stateButtonTool15.SharedProps, "stateButtonTool15.SharedProps");
            stateButtonTool15.ForceApplyResources = "SharedProps";
            buttonTool43.InstanceProps.IsFirstInGroup = true;
            stateButtonTool14.InstanceProps.IsFirstInGroup = true;
            resources.ApplyResources(stateButtonTool14.SharedProps, "stateButtonTool14.SharedProps");
            stateButtonTool14.ForceApplyResources = "SharedProps";
            resources.ApplyResources(stateButtonTool13.SharedProps, "stateButtonTool13.SharedProps");
            stateButtonTool13.ForceApplyResources = "SharedProps";
            buttonTool34.InstanceProps.IsFirstInGroup = true;
            resources.ApplyResources(buttonTool34.SharedProps, "buttonTool34.SharedProps");
            buttonTool34.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool35.SharedProps, "buttonTool35.SharedProps");
            buttonTool35.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool36.SharedProps, "buttonTool36.SharedProps");
            buttonTool36.ForceApplyResources = "SharedProps";
            buttonTool30.InstanceProps.IsFirstInGroup = true;
            resources.ApplyResources(buttonTool30.SharedProps, "buttonTool30.SharedProps");
            buttonTool30.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool38.SharedProps, "buttonTool38.SharedProps");
            buttonTool38.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool5.SharedProps, "buttonTool5.SharedProps");
            buttonTool5.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool25.SharedProps, "buttonTool25.SharedProps");
            buttonTool25.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool26.SharedProps, "buttonTool26.SharedProps");
            buttonTool26.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool2.SharedProps, "buttonTool2.SharedProps");
            buttonTool2.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool6.SharedProps, "buttonTool6.SharedProps");
            buttonTool6.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool8.SharedProps, "buttonTool8.SharedProps");
            buttonTool8.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool10.SharedProps, "buttonTool10.SharedProps");
            buttonTool10.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool14.SharedProps, "buttonTool14.SharedProps");
            buttonTool14.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool16.SharedProps, "buttonTool16.SharedProps");
            buttonTool16.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool29.SharedProps, "buttonTool29.SharedProps");
            buttonTool29.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool19.SharedProps, "buttonTool19.SharedProps");
            buttonTool19.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool20.SharedProps, "buttonTool20.SharedProps");
            buttonTool20.ForceApplyResources = "SharedProps";
            resources.ApplyResources(buttonTool22.SharedProps, "buttonTool22.SharedProps");
            buttonTool22.ForceApplyResources = "SharedProps";
            popupMenuTool1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool10,
            stateButtonTool11,
            buttonTool39,
            stateButtonTool12,
            stateButtonTool9,
            stateButtonTool15,
            buttonTool43,
            stateButtonTool14,
            stateButtonTool13,
            buttonTool44,
            buttonTool47,
            buttonTool34,
            buttonTool35,
            buttonTool36,
            buttonTool30,
            buttonTool38,
            buttonTool5,
            buttonTool25,
            buttonTool26,
            buttonTool2,
            popupMenuTool3,
            buttonTool48,
            buttonTool6,
            buttonTool8,
            buttonTool10,
            buttonTool14,
            buttonTool16,
            buttonTool29,
            buttonTool19,
            buttonTool20,
            buttonTool22,
            buttonTool50,
            buttonTool52,
            buttonTool55,
            buttonTool56,
            buttonTool58,
            buttonTool62,
            buttonTool63,
            popupMenuTool5,
            stateButtonTool18,
            stateButtonTool19,
            stateButtonTool20});
            resources.ApplyResources(popupMenuTool1.SharedProps, "popupMenuTool1.SharedProps");
            popupMenuTool1.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance1.Image = global::TALLENEX.Applications.Cam.Properties.Resources.DeleteHole24;
            buttonTool1.SharedPropsInternal.AppearancesLarge.Appearance = appearance1;
            appearance2.Image = global::TALLENEX.Applications.Cam.Properties.Resources.DeleteHole16;
            buttonTool1.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
            resources.ApplyResources(buttonTool1.SharedPropsInternal, "buttonTool1.SharedPropsInternal");
            resources.ApplyResources(buttonTool1.SharedProps, "buttonTool1.SharedProps");
            buttonTool1.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance3.Image = global::TALLENEX.Applications.Cam.Properties.Resources.HOLE_ORIGIN24;
            buttonTool3.SharedPropsInternal.AppearancesLarge.Appearance = appearance3;
            appearance4.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Hole_origin16;
            buttonTool3.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
            resources.ApplyResources(buttonTool3.SharedPropsInternal, "buttonTool3.SharedPropsInternal");
            resources.ApplyResources(buttonTool3.SharedProps, "buttonTool3.SharedProps");
            buttonTool3.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance5.Image = global::TALLENEX.Applications.Cam.Properties.Resources.ADD24;
            buttonTool4.SharedPropsInternal.AppearancesLarge.Appearance = appearance5;
            appearance6.Image = global::TALLENEX.Applications.Cam.Properties.Resources.add16;
            buttonTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
            resources.ApplyResources(buttonTool4.SharedPropsInternal, "buttonTool4.SharedPropsInternal");
            resources.ApplyResources(buttonTool4.SharedProps, "buttonTool4.SharedProps");
            buttonTool4.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance7.Image = global::TALLENEX.Applications.Cam.Properties.Resources.DeleteCutPoint24;
            buttonTool7.SharedPropsInternal.AppearancesLarge.Appearance = appearance7;
            appearance8.Image = global::TALLENEX.Applications.Cam.Properties.Resources.DeleteCutPoint16;
            buttonTool7.SharedPropsInternal.AppearancesSmall.Appearance = appearance8;
            resources.ApplyResources(buttonTool7.SharedPropsInternal, "buttonTool7.SharedPropsInternal");
            resources.ApplyResources(buttonTool7.SharedProps, "buttonTool7.SharedProps");
            buttonTool7.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance9.Image = global::TALLENEX.Applications.Cam.Properties.Resources.DeleteMeasurement24;
            buttonTool9.SharedPropsInternal.AppearancesLarge.Appearance = appearance9;
            appearance10.Image = global::TALLENEX.Applications.Cam.Properties.Resources.DeleteMeasurement16;
            buttonTool9.SharedPropsInternal.AppearancesSmall.Appearance = appearance10;
            resources.ApplyResources(buttonTool9.SharedPropsInternal, "buttonTool9.SharedPropsInternal");
            resources.ApplyResources(buttonTool9.SharedProps, "buttonTool9.SharedProps");
            buttonTool9.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance11.Image = global::TALLENEX.Applications.Cam.Properties.Resources.ConvertTwoEndHole24;
            buttonTool11.SharedPropsInternal.AppearancesLarge.Appearance = appearance11;
            appearance12.Image = global::TALLENEX.Applications.Cam.Properties.Resources.ConvertTwoEndHole16;
            buttonTool11.SharedPropsInternal.AppearancesSmall.Appearance = appearance12;
            resources.ApplyResources(buttonTool11.SharedPropsInternal, "buttonTool11.SharedPropsInternal");
            resources.ApplyResources(buttonTool11.SharedProps, "buttonTool11.SharedProps");
            buttonTool11.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance13.Image = global::TALLENEX.Applications.Cam.Properties.Resources.ConvertCentralHole24;
            buttonTool12.SharedPropsInternal.AppearancesLarge.Appearance = appearance13;
            appearance14.Image = global::TALLENEX.Applications.Cam.Properties.Resources.ConvertCentralHole16;
            buttonTool12.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
            resources.ApplyResources(buttonTool12.SharedPropsInternal, "buttonTool12.SharedPropsInternal");
            resources.ApplyResources(buttonTool12.SharedProps, "buttonTool12.SharedProps");
            buttonTool12.ForceApplyResources = "SharedProps|SharedPropsInternal";
            resources.ApplyResources(buttonTool13.SharedPropsInternal, "buttonTool13.SharedPropsInternal");
            resources.ApplyResources(buttonTool13.SharedProps, "buttonTool13.SharedProps");
            buttonTool13.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance15.Image = global::TALLENEX.Applications.Cam.Properties.Resources.UpDown24;
            buttonTool17.SharedPropsInternal.AppearancesLarge.Appearance = appearance15;
            appearance16.Image = global::TALLENEX.Applications.Cam.Properties.Resources.UpDown16;
            buttonTool17.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
            resources.ApplyResources(buttonTool17.SharedPropsInternal, "buttonTool17.SharedPropsInternal");
            resources.ApplyResources(buttonTool17.SharedProps, "buttonTool17.SharedProps");
            buttonTool17.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance17.Image = global::TALLENEX.Applications.Cam.Properties.Resources.LeftRight24;
            buttonTool18.SharedPropsInternal.AppearancesLarge.Appearance = appearance17;
            appearance18.Image = global::TALLENEX.Applications.Cam.Properties.Resources.LeftRight16;
            buttonTool18.SharedPropsInternal.AppearancesSmall.Appearance = appearance18;
            resources.ApplyResources(buttonTool18.SharedPropsInternal, "buttonTool18.SharedPropsInternal");
            resources.ApplyResources(buttonTool18.SharedProps, "buttonTool18.SharedProps");
            buttonTool18.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance19.Image = global::TALLENEX.Applications.Cam.Properties.Resources.REFRESH24;
            buttonTool21.SharedPropsInternal.AppearancesLarge.Appearance = appearance19;
            appearance20.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Refresh16;
            buttonTool21.SharedPropsInternal.AppearancesSmall.Appearance = appearance20;
            resources.ApplyResources(buttonTool21.SharedPropsInternal, "buttonTool21.SharedPropsInternal");
            resources.ApplyResources(buttonTool21.SharedProps, "buttonTool21.SharedProps");
            buttonTool21.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance21.Image = global::TALLENEX.Applications.Cam.Properties.Resources.DataCopy24;
            buttonTool23.SharedPropsInternal.AppearancesLarge.Appearance = appearance21;
            appearance22.Image = global::TALLENEX.Applications.Cam.Properties.Resources.DataCopy16;
            buttonTool23.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
            resources.ApplyResources(buttonTool23.SharedPropsInternal, "buttonTool23.SharedPropsInternal");
            resources.ApplyResources(buttonTool23.SharedProps, "buttonTool23.SharedProps");
            buttonTool23.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance23.Image = global::TALLENEX.Applications.Cam.Properties.Resources.DataCopy24;
            buttonTool24.SharedPropsInternal.AppearancesLarge.Appearance = appearance23;
            appearance24.Image = global::TALLENEX.Applications.Cam.Properties.Resources.DataCopy16;
            buttonTool24.SharedPropsInternal.AppearancesSmall.Appearance = appearance24;
            resources.ApplyResources(buttonTool24.SharedPropsInternal, "buttonTool24.SharedPropsInternal");
            resources.ApplyResources(buttonTool24.SharedProps, "buttonTool24.SharedProps");
            buttonTool24.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance25.Image = global::TALLENEX.Applications.Cam.Properties.Resources.RELATIVE24;
            buttonTool27.SharedPropsInternal.AppearancesLarge.Appearance = appearance25;
            appearance26.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Relative16;
            buttonTool27.SharedPropsInternal.AppearancesSmall.Appearance = appearance26;
            resources.ApplyResources(buttonTool27.SharedPropsInternal, "buttonTool27.SharedPropsInternal");
            resources.ApplyResources(buttonTool27.SharedProps, "buttonTool27.SharedProps");
            buttonTool27.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance27.Image = global::TALLENEX.Applications.Cam.Properties.Resources.DeleteScribe24;
            buttonTool28.SharedPropsInternal.AppearancesLarge.Appearance = appearance27;
            appearance28.Image = global::TALLENEX.Applications.Cam.Properties.Resources.DeleteScribe16;
            buttonTool28.SharedPropsInternal.AppearancesSmall.Appearance = appearance28;
            resources.ApplyResources(buttonTool28.SharedPropsInternal, "buttonTool28.SharedPropsInternal");
            resources.ApplyResources(buttonTool28.SharedProps, "buttonTool28.SharedProps");
            buttonTool28.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance29.Image = global::TALLENEX.Applications.Cam.Properties.Resources.print24;
            buttonTool31.SharedPropsInternal.AppearancesLarge.Appearance = appearance29;
            appearance30.Image = global::TALLENEX.Applications.Cam.Properties.Resources.print16;
            buttonTool31.SharedPropsInternal.AppearancesSmall.Appearance = appearance30;
            resources.ApplyResources(buttonTool31.SharedPropsInternal, "buttonTool31.SharedPropsInternal");
            resources.ApplyResources(buttonTool31.SharedProps, "buttonTool31.SharedProps");
            buttonTool31.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance31.Image = global::TALLENEX.Applications.Cam.Properties.Resources.printerOk24;
            buttonTool32.SharedPropsInternal.AppearancesLarge.Appearance = appearance31;
            appearance32.Image = global::TALLENEX.Applications.Cam.Properties.Resources.printerOk16;
            buttonTool32.SharedPropsInternal.AppearancesSmall.Appearance = appearance32;
            resources.ApplyResources(buttonTool32.SharedPropsInternal, "buttonTool32.SharedPropsInternal");
            resources.ApplyResources(buttonTool32.SharedProps, "buttonTool32.SharedProps");
            buttonTool32.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance33.Image = global::TALLENEX.Applications.Cam.Properties.Resources.printerView24;
            buttonTool33.SharedPropsInternal.AppearancesLarge.Appearance = appearance33;
            appearance34.Image = global::TALLENEX.Applications.Cam.Properties.Resources.printerView16;
            buttonTool33.SharedPropsInternal.AppearancesSmall.Appearance = appearance34;
            resources.ApplyResources(buttonTool33.SharedPropsInternal, "buttonTool33.SharedPropsInternal");
            resources.ApplyResources(buttonTool33.SharedProps, "buttonTool33.SharedProps");
            buttonTool33.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance35.Image = global::TALLENEX.Applications.Cam.Properties.Resources.fit24;
            buttonTool37.SharedPropsInternal.AppearancesLarge.Appearance = appearance35;
            appearance36.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Fit16;
            buttonTool37.SharedPropsInternal.AppearancesSmall.Appearance = appearance36;
            resources.ApplyResources(buttonTool37.SharedPropsInternal, "buttonTool37.SharedPropsInternal");
            resources.ApplyResources(buttonTool37.SharedProps, "buttonTool37.SharedProps");
            buttonTool37.ForceApplyResources = "SharedProps|SharedPropsInternal";
            stateButtonTool1.OptionSetKey = "Tools";
            appearance37.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Distance24;
            stateButtonTool1.SharedPropsInternal.AppearancesLarge.Appearance = appearance37;
            appearance38.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Distance16;
            stateButtonTool1.SharedPropsInternal.AppearancesSmall.Appearance = appearance38;
            resources.ApplyResources(stateButtonTool1.SharedPropsInternal, "stateButtonTool1.SharedPropsInternal");
            resources.ApplyResources(stateButtonTool1.SharedProps, "stateButtonTool1.SharedProps");
            stateButtonTool1.ForceApplyResources = "SharedProps|SharedPropsInternal";
            stateButtonTool2.OptionSetKey = "Tools";
            appearance39.Image = global::TALLENEX.Applications.Cam.Properties.Resources.zi24;
            stateButtonTool2.SharedPropsInternal.AppearancesLarge.Appearance = appearance39;
            appearance40.Image = global::TALLENEX.Applications.Cam.Properties.Resources.zi16;
            stateButtonTool2.SharedPropsInternal.AppearancesSmall.Appearance = appearance40;
            resources.ApplyResources(stateButtonTool2.SharedPropsInternal, "stateButtonTool2.SharedPropsInternal");
            resources.ApplyResources(stateButtonTool2.SharedProps, "stateButtonTool2.SharedProps");
            stateButtonTool2.ForceApplyResources = "SharedProps|SharedPropsInternal";
            stateButtonTool3.OptionSetKey = "Tools";
            appearance41.Image = global::TALLENEX.Applications.Cam.Properties.Resources.pan24;
            stateButtonTool3.SharedPropsInternal.AppearancesLarge.Appearance = appearance41;
            appearance42.Image = global::TALLENEX.Applications.Cam.Properties.Resources.pan16;
            stateButtonTool3.SharedPropsInternal.AppearancesSmall.Appearance = appearance42;
            resources.ApplyResources(stateButtonTool3.SharedPropsInternal, "stateButtonTool3.SharedPropsInternal");
            resources.ApplyResources(stateButtonTool3.SharedProps, "stateButtonTool3.SharedProps");
            stateButtonTool3.ForceApplyResources = "SharedProps|SharedPropsInternal";
            stateButtonTool4.OptionSetKey = "Tools";
            appearance43.Image = global::TALLENEX.Applications.Cam.Properties.Resources.windowIn24;
            stateButtonTool4.SharedPropsInternal.AppearancesLarge.Appearance = appearance43;
            appearance44.Image = global::TALLENEX.Applications.Cam.Properties.Resources.windowInSmall;
            stateButtonTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance44;
            resources.ApplyResources(stateButtonTool4.SharedPropsInternal, "stateButtonTool4.SharedPropsInternal");
            resources.ApplyResources(stateButtonTool4.SharedProps, "stateButtonTool4.SharedProps");
            stateButtonTool4.ForceApplyResources = "SharedProps|SharedPropsInternal";
            stateButtonTool5.OptionSetKey = "Tools";
            appearance45.Image = global::TALLENEX.Applications.Cam.Properties.Resources.singleselection24;
            stateButtonTool5.SharedPropsInternal.AppearancesLarge.Appearance = appearance45;
            appearance46.Image = global::TALLENEX.Applications.Cam.Properties.Resources.singleselection;
            stateButtonTool5.SharedPropsInternal.AppearancesSmall.Appearance = appearance46;
            resources.ApplyResources(stateButtonTool5.SharedPropsInternal, "stateButtonTool5.SharedPropsInternal");
            resources.ApplyResources(stateButtonTool5.SharedProps, "stateButtonTool5.SharedProps");
            stateButtonTool5.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance47.Image = global::TALLENEX.Applications.Cam.Properties.Resources.HOLE_ORIGIN24;
            stateButtonTool6.SharedPropsInternal.AppearancesLarge.Appearance = appearance47;
            appearance48.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Hole_origin16;
            stateButtonTool6.SharedPropsInternal.AppearancesSmall.Appearance = appearance48;
            resources.ApplyResources(stateButtonTool6.SharedPropsInternal, "stateButtonTool6.SharedPropsInternal");
            resources.ApplyResources(stateButtonTool6.SharedProps, "stateButtonTool6.SharedProps");
            stateButtonTool6.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance49.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Cut24;
            stateButtonTool7.SharedPropsInternal.AppearancesLarge.Appearance = appearance49;
            appearance50.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Cut16;
            stateButtonTool7.SharedPropsInternal.AppearancesSmall.Appearance = appearance50;
            resources.ApplyResources(stateButtonTool7.SharedPropsInternal, "stateButtonTool7.SharedPropsInternal");
            resources.ApplyResources(stateButtonTool7.SharedProps, "stateButtonTool7.SharedProps");
            stateButtonTool7.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance51.Image = global::TALLENEX.Applications.Cam.Properties.Resources.DeleteScribePart24;
            buttonTool40.SharedPropsInternal.AppearancesLarge.Appearance = appearance51;
            appearance52.Image = global::TALLENEX.Applications.Cam.Properties.Resources.DeleteScribePart16;
            buttonTool40.SharedPropsInternal.AppearancesSmall.Appearance = appearance52;
            resources.ApplyResources(buttonTool40.SharedPropsInternal, "buttonTool40.SharedPropsInternal");
            resources.ApplyResources(buttonTool40.SharedProps, "buttonTool40.SharedProps");
            buttonTool40.ForceApplyResources = "SharedProps|SharedPropsInternal";
            appearance53.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Cut24;
            popupMenuTool2.SharedPropsInternal.AppearancesLarge.Appearance = appearance53;
            appearance54.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Cut16;
            popupMenuTool2.SharedPropsInternal.AppearancesSmall.Appearance = appearance54;
            resources.ApplyResources(popupMenuTool2.SharedPropsInternal, "popupMenuTool2.SharedPropsInternal");
            popupMenuTool2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool68,
            buttonTool70});
            popupMenuTool2.ForceApplyResources = "SharedPropsInternal";
            appearance55.Image = ((object)(resources.GetObject("appearance55.Image")));
            buttonTool15.SharedPropsInternal.AppearancesSmall.Appearance = appearance55;
            resources.ApplyResources(buttonTool15.SharedPropsInternal, "buttonTool15.SharedPropsInternal");
            buttonTool15.ForceApplyResources = "SharedPropsInternal";
            appearance56.Image = ((object)(resources.GetObject("appearance56.Image")));
            buttonTool41.SharedPropsInternal.AppearancesSmall.Appearance = appearance56;
            resources.ApplyResources(buttonTool41.SharedPropsInternal, "buttonTool41.SharedPropsInternal");
            buttonTool41.ForceApplyResources = "SharedPropsInternal";
            appearance57.Image = ((object)(resources.GetObject("appearance57.Image")));
            buttonTool42.SharedPropsInternal.AppearancesSmall.Appearance = appearance57;
            resources.ApplyResources(buttonTool42.SharedPropsInternal, "buttonTool42.SharedPropsInternal");
            buttonTool42.ForceApplyResources = "SharedPropsInternal";
            appearance58.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Cut24;
            buttonTool45.SharedPropsInternal.AppearancesLarge.Appearance = appearance58;
            appearance59.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Cut16;
            buttonTool45.SharedPropsInternal.AppearancesSmall.Appearance = appearance59;
            resources.ApplyResources(buttonTool45.SharedPropsInternal, "buttonTool45.SharedPropsInternal");
            buttonTool45.ForceApplyResources = "SharedPropsInternal";
            appearance60.Image = global::TALLENEX.Applications.Cam.Properties.Resources.DeleteCutPoint24;
            buttonTool46.SharedPropsInternal.AppearancesLarge.Appearance = appearance60;
            appearance61.Image = global::TALLENEX.Applications.Cam.Properties.Resources.DeleteCutPoint16;
            buttonTool46.SharedPropsInternal.AppearancesSmall.Appearance = appearance61;
            resources.ApplyResources(buttonTool46.SharedPropsInternal, "buttonTool46.SharedPropsInternal");
            buttonTool46.ForceApplyResources = "SharedPropsInternal";
            appearance62.Image = global::TALLENEX.Applications.Cam.Properties.Resources.DeleteCutPoint24;
            buttonTool49.SharedPropsInternal.AppearancesLarge.Appearance = appearance62;
            appearance63.Image = global::TALLENEX.Applications.Cam.Properties.Resources.DeleteCutPoint16;
            buttonTool49.SharedPropsInternal.AppearancesSmall.Appearance = appearance63;
            resources.ApplyResources(buttonTool49.SharedPropsInternal, "buttonTool49.SharedPropsInternal");
            buttonTool49.ForceApplyResources = "SharedPropsInternal";
            appearance64.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Line24;
            buttonTool51.SharedPropsInternal.AppearancesLarge.Appearance = appearance64;
            appearance65.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Line16;
            buttonTool51.SharedPropsInternal.AppearancesSmall.Appearance = appearance65;
            resources.ApplyResources(buttonTool51.SharedPropsInternal, "buttonTool51.SharedPropsInternal");
            buttonTool51.ForceApplyResources = "SharedPropsInternal";
            appearance66.Image = global::TALLENEX.Applications.Cam.Properties.Resources.HOLE_ORIGIN24;
            buttonTool57.SharedPropsInternal.AppearancesLarge.Appearance = appearance66;
            appearance67.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Hole_origin16;
            buttonTool57.SharedPropsInternal.AppearancesSmall.Appearance = appearance67;
            resources.ApplyResources(buttonTool57.SharedPropsInternal, "buttonTool57.SharedPropsInternal");
            buttonTool57.ForceApplyResources = "SharedPropsInternal";
            appearance68.Image = global::TALLENEX.Applications.Cam.Properties.Resources.RELATIVE24;
            popupMenuTool4.SharedPropsInternal.AppearancesLarge.Appearance = appearance68;
            appearance69.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Relative16;
            popupMenuTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance69;
            resources.ApplyResources(popupMenuTool4.SharedPropsInternal, "popupMenuTool4.SharedPropsInternal");
            popupMenuTool4.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool74,
            buttonTool75,
            buttonTool76});
            popupMenuTool4.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool59.SharedPropsInternal, "buttonTool59.SharedPropsInternal");
            buttonTool59.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool60.SharedPropsInternal, "buttonTool60.SharedPropsInternal");
            buttonTool60.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(buttonTool61.SharedPropsInternal, "buttonTool61.SharedPropsInternal");
            buttonTool61.ForceApplyResources = "SharedPropsInternal";
            appearance70.Image = ((object)(resources.GetObject("appearance70.Image")));
            buttonTool53.SharedPropsInternal.AppearancesSmall.Appearance = appearance70;
            resources.ApplyResources(buttonTool53.SharedPropsInternal, "buttonTool53.SharedPropsInternal");
            buttonTool53.ForceApplyResources = "SharedPropsInternal";
            appearance71.Image = ((object)(resources.GetObject("appearance71.Image")));
            buttonTool54.SharedPropsInternal.AppearancesSmall.Appearance = appearance71;
            resources.ApplyResources(buttonTool54.SharedPropsInternal, "buttonTool54.SharedPropsInternal");
            buttonTool54.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(stateButtonTool8.SharedPropsInternal, "stateButtonTool8.SharedPropsInternal");
            stateButtonTool8.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(stateButtonTool16.SharedPropsInternal, "stateButtonTool16.SharedPropsInternal");
            stateButtonTool16.ForceApplyResources = "SharedPropsInternal";
            resources.ApplyResources(stateButtonTool17.SharedPropsInternal, "stateButtonTool17.SharedPropsInternal");
            stateButtonTool17.ForceApplyResources = "SharedPropsInternal";
            stateButtonTool21.OptionSetKey = "Tools";
            appearance72.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Rotateview24;
            stateButtonTool21.SharedPropsInternal.AppearancesLarge.Appearance = appearance72;
            appearance73.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Rotateview16;
            stateButtonTool21.SharedPropsInternal.AppearancesSmall.Appearance = appearance73;
            resources.ApplyResources(stateButtonTool21.SharedPropsInternal, "stateButtonTool21.SharedPropsInternal");
            stateButtonTool21.ForceApplyResources = "SharedPropsInternal";
            appearance74.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Cut24;
            buttonTool66.SharedPropsInternal.AppearancesSmall.Appearance = appearance74;
            resources.ApplyResources(buttonTool66.SharedPropsInternal, "buttonTool66.SharedPropsInternal");
            buttonTool66.ForceApplyResources = "SharedPropsInternal";
            appearance75.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Distance24;
            buttonTool67.SharedPropsInternal.AppearancesLarge.Appearance = appearance75;
            appearance76.Image = global::TALLENEX.Applications.Cam.Properties.Resources.Distance16;
            buttonTool67.SharedPropsInternal.AppearancesSmall.Appearance = appearance76;
            resources.ApplyResources(buttonTool67.SharedPropsInternal, "buttonTool67.SharedPropsInternal");
            buttonTool67.ForceApplyResources = "SharedPropsInternal";
            appearance77.Image = global::TALLENEX.Applications.Cam.Properties.Resources.windowInSmall;
            buttonTool69.SharedPropsInternal.AppearancesLarge.Appearance = appearance77;
            appearance78.Image = global::TALLENEX.Applications.Cam.Properties.Resources.windowInSmall;
            buttonTool69.SharedPropsInternal.AppearancesSmall.Appearance = appearance78;
            resources.ApplyResources(buttonTool69.SharedPropsInternal, "buttonTool69.SharedPropsInternal");
            buttonTool69.ForceApplyResources = "SharedPropsInternal";
            appearance79.Image = global::TALLENEX.Applications.Cam.Properties.Resources.REMOVE24;
            buttonTool71.SharedPropsInternal.AppearancesLarge.Appearance = appearance79;
            appearance80.Image = global::TALLENEX.Applications.Cam.Properties.Resources.remove16;
            buttonTool71.SharedPropsInternal.AppearancesSmall.Appearance = appearance80;
            resources.ApplyResources(buttonTool71.SharedPropsInternal, "buttonTool71.SharedPropsInternal");
            buttonTool71.ForceApplyResources = "SharedPropsInternal";
            this.mToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool1,
            buttonTool1,
            buttonTool3,
            buttonTool4,
            buttonTool7,
            buttonTool9,
            buttonTool11,
            buttonTool12,
            buttonTool13,
            buttonTool17,
            buttonTool18,
            buttonTool21,
            buttonTool23,
            buttonTool24,
            buttonTool27,
            buttonTool28,
            buttonTool31,
            buttonTool32,
            buttonTool33,
            buttonTool37,
            stateButtonTool1,
            stateButtonTool2,
            stateButtonTool3,
            stateButtonTool4,
            stateButtonTool5,
            stateButtonTool6,
            stateButtonTool7,
            buttonTool40,
            popupMenuTool2,
            buttonTool15,
            buttonTool41,
            buttonTool42,
            buttonTool45,
            buttonTool46,
            buttonTool49,
            buttonTool51,
            buttonTool57,
            popupMenuTool4,
            buttonTool59,
            buttonTool60,
            buttonTool61,
            buttonTool53,
            buttonTool54,
            stateButtonTool8,
            stateButtonTool16,
            stateButtonTool17,
            stateButtonTool21,
            buttonTool66,
            buttonTool67,
            buttonTool69,
            buttonTool71});
            this.mToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ToolbarsManager_ToolClick);
            // 
            // _View2DControl_Toolbars_Dock_Area_Left
            // 
            this._View2DControl_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._View2DControl_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._View2DControl_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._View2DControl_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._View2DControl_Toolbars_Dock_Area_Left, "_View2DControl_Toolbars_Dock_Area_Left");
            this._View2DControl_Toolbars_Dock_Area_Left.Name = "_View2DControl_Toolbars_Dock_Area_Left";
            this._View2DControl_Toolbars_Dock_Area_Left.ToolbarsManager = this.mToolbarsManager;
            // 
            // _View2DControl_Toolbars_Dock_Area_Right
            // 
            this._View2DControl_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._View2DControl_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._View2DControl_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._View2DControl_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._View2DControl_Toolbars_Dock_Area_Right, "_View2DControl_Toolbars_Dock_Area_Right");
            this._View2DControl_Toolbars_Dock_Area_Right.Name = "_View2DControl_Toolbars_Dock_Area_Right";
            this._View2DControl_Toolbars_Dock_Area_Right.ToolbarsManager = this.mToolbarsManager;
            // 
            // _View2DControl_Toolbars_Dock_Area_Top
            // 
            this._View2DControl_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._View2DControl_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._View2DControl_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._View2DControl_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._View2DControl_Toolbars_Dock_Area_Top, "_View2DControl_Toolbars_Dock_Area_Top");
            this._View2DControl_Toolbars_Dock_Area_Top.Name = "_View2DControl_Toolbars_Dock_Area_Top";
            this._View2DControl_Toolbars_Dock_Area_Top.ToolbarsManager = this.mToolbarsManager;
            // 
            // _View2DControl_Toolbars_Dock_Area_Bottom
            // 
            this._View2DControl_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._View2DControl_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._View2DControl_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._View2DControl_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._View2DControl_Toolbars_Dock_Area_Bottom, "_View2DControl_Toolbars_Dock_Area_Bottom");
            this._View2DControl_Toolbars_Dock_Area_Bottom.Name = "_View2DControl_Toolbars_Dock_Area_Bottom";
            this._View2DControl_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.mToolbarsManager;
            // 
            // CamControl
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.mToolbarsManager.SetContextMenuUltra(this, "ContextMenu");
            this.Controls.Add(this._View2DControl_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._View2DControl_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._View2DControl_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._View2DControl_Toolbars_Dock_Area_Top);
            this.Name = "CamControl";
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.CamControl_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.CamControl_DragEnter);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.CamControl_DragOver);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CamControl_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.mToolbarsManager)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
