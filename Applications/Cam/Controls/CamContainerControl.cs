/*
 * Hosts the CAM editing panels around a 2D/3D tab control and drives the 3D tab's view. Each frame
 * it draws the piece's plates, scribes and a dimensioned outline, and it provides a point-to-point
 * measuring tool with optional snapping. Every docked panel is handed the same CamControl, which
 * owns the piece view, solids and undo state; the panels start disabled and are enabled when
 * CamControl raises CamFileChanged. 3D setup is deferred: the draw handler runs Initialise3D on
 * the first frame that has a piece view, and a new file clears the flag so the next frame
 * initialises again. Measuring state is the start, end and drag positions plus mMeasuringActive.
 * Mouse handlers update it with a plain depth pick, or, when snaps are enabled, with a custom pick
 * whose name hierarchy Custom_PickDrawEvent writes and the two pick-result handlers read back;
 * DrawArrow renders the result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TALLENEX.Applications.Cam.Forms;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Graphics3D;
using static TALLENEX.Shared.StruCad.Constants;
using TALLENEX.Shared.Utility;
using TALLENEX.StruCam;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Render = TALLENEX.Shared.Graphics3D.Render;

using TALLENEX.Applications.Cam.Properties;

namespace TALLENEX.Applications.Cam.Controls
{
    /// <summary>
    /// User control that lays out the CamControl (2D tab), an optional View3DControl (3D tab) and
    /// five dockable panels, and forwards settings such as units, precision and view-only mode to
    /// them. The 3D field can stay null if the render device could not be created, and the
    /// constructor then skips wiring any 3D mouse, key or pick handlers.
    /// </summary>
    public class CamContainerControl : UserControl
    {
        // Data members.
        private Background mBackground; // The 3D view ackground to use.
        /// <summary>
        /// Measurement start in the unrotated piece frame; Vector3.Zero marks "no measurement", and
        /// the reset paths in MeasureToolEnabled, EnableZoomToWindow and FitToView write that
        /// value.
        /// </summary>
        private Vector3 mMeasureStartPos; //starting point for measurement
        /// <summary>
        /// Measurement end, set by the second click (or snap) while mMeasuringActive is true;
        /// DrawArrow draws start to end in red once measuring has stopped.
        /// </summary>
        private Vector3 mMeasureEndPos; //end point of measurement
        /// <summary>
        /// Live end point while a measurement is in progress, updated on mouse move by a depth pick
        /// or a snap; DrawArrow draws start to drag in black while mMeasuringActive is true.
        /// </summary>
        private Vector3 mMeasureDragPos;
        /// <summary>
        /// True between the first and second measuring click. Each click or snap result toggles it,
        /// and it also gates the face (perpendicular) snap group in Custom_PickDrawEvent.
        /// </summary>
        private bool mMeasuringActive;
        /// <summary>
        /// Set only through the MeasureToolEnabled property; mouse-down and mouse-move measuring
        /// logic and DrawArrow do nothing while it is false.
        /// </summary>
        private bool mMeasureToolEnabled;
        /// <summary>
        /// Read in CAM3DView_MouseMove to rotate the camera on a left-button drag.
        /// </summary>
        private bool mRotateToolEnabled;
        /// <summary>
        /// Read in CAM3DView_MouseMove to pan the camera on a left-button drag.
        /// </summary>
        private bool mMoveToolEnabled;
        /// <summary>
        /// Read in CAM3DView_MouseMove to zoom the camera from the mouse Y on a left-button drag.
        /// </summary>
        private bool mZoomToolEnabled;
        /// <summary>
        /// Taken from the piece view in Initialise3D and queried by the mouse handlers and
        /// Custom_PickDrawEvent for which snap kinds are on; it is null until the first successful
        /// 3D initialisation.
        /// </summary>
        private SnapsManager mSnapsManager;
        /// <summary>
        /// Directional lights rebuilt by InitLightingRig and passed to ApplyLightingRig on every
        /// draw.
        /// </summary>
        private List<Light> mLightingRig = new List<Light>();
        /// <summary>
        /// False until Initialise3D has run for the current file; CamControl_CamFileChanged sets it
        /// back to false so the next draw re-fits the camera and fetches the new snaps manager.
        /// </summary>
        private bool m3DInitialised = false;
        /// <summary>
        /// Set true during a left-button drag in mouse move and cleared on mouse up.
        /// </summary>
        private bool mShowFaceLabels;

        // Designer controls.
        private View3DControl CAM3DView;
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinDock.UltraDockManager mDockManager;
        private HolesViewControl mHolesViewControl;
        private CamControl mCamControl;
        private Infragistics.Win.UltraWinDock.AutoHideControl _CamContainerControlAutoHideControl;
        private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea1;
        private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow1;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _CamContainerControlUnpinnedTabAreaTop;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _CamContainerControlUnpinnedTabAreaBottom;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _CamContainerControlUnpinnedTabAreaLeft;
        private Infragistics.Win.UltraWinDock.UnpinnedTabArea _CamContainerControlUnpinnedTabAreaRight;
        private CamPropertiesControl mCamPropertiesControl;
        private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea3;
        private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow3;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl DisplaysTab;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private CopeEditControl mCopeEditControl;
        private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea2;
        private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow2;
        private ChopExtendControl mChopExtendControl;
        private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea4;
        private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow4;
        private HoleEditControl mHoleEditControl;
        private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea5;
        private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow5;

        /// <summary>
        /// Builds the designer layout, then tries to create the 3D view, links every panel to the
        /// shared CamControl and subscribes to CamControl, colour-scheme and 3D view events.
        /// </summary>
        public CamContainerControl()
        {
            // This call is required by the Windows.Forms Designer.
            this.InitializeComponent();

            // Create the the 3D control
            CreateView3DControl();

            // Set up the data grid control for viewing holes.
            this.mHolesViewControl.CamControl = this.mCamControl;
            // The panels stay disabled until CamControl raises CamFileChanged, because before that
            // there is no piece for them to show or edit.
            this.mHolesViewControl.Enabled = false;

            // Do to the same for the properties control.
            this.mCamPropertiesControl.CamControl = this.mCamControl;
            this.mCamPropertiesControl.Enabled = false;

            // Do to the same for the properties control.
            this.mCopeEditControl.CamControl = this.mCamControl;
            this.mCopeEditControl.Enabled = false;

            // Do to the same for the properties control.
            this.mChopExtendControl.CamControl = this.mCamControl;
            this.mChopExtendControl.Enabled = false;

            // Do to the same for the properties control.
            this.mHoleEditControl.CamControl = this.mCamControl;
            this.mHoleEditControl.Enabled = false;

            //close all windows to be opened by user on demand
            this.DockManager.PaneFromControl(this.mCopeEditControl).Close();
            this.DockManager.PaneFromControl(this.mChopExtendControl).Close();
            this.DockManager.PaneFromControl(this.mHoleEditControl).Close();

            // GridPanelChanged shows or closes the holes pane; CamFileChanged enables the panels
            // and drops the previous file's 3D state.
            this.mCamControl.GridPanelChanged += CamControl_GridPanelChanged;
            this.mCamControl.CamFileChanged += CamControl_CamFileChanged;

            // This is a static event, so the handler keeps the unpinned tab area colour in step
            // with the application-wide Office 2007 colour scheme.
            Office2007ColorTable.ColorSchemeChanged += this.Office2007ColorTable_ColorSchemeChanged;

            // Without a 3D view there is nothing to attach tools or mouse, key and pick handlers
            // to, so construction stops here.
            if (this.CAM3DView == null)
                return;

            // initialize to rotation tool
            CAM3DView.SelectUserTool(new TALLENEX.Shared.Graphics3D.RotateTool(CAM3DView));

            // These mouse handlers implement measuring and drag-driven camera moves on top of the
            // view's own tool handling.
            this.CAM3DView.MouseMove += CAM3DView_MouseMove;
            this.CAM3DView.MouseUp += CAM3DView_MouseUp;
            this.CAM3DView.MouseDown += CAM3DView_MouseDown;

            // Add event handlers.
            this.CAM3DView.PickDrawEvent += CAM3DView_PickDrawEvent;
            this.CAM3DView.PickResultEvent += CAM3DView_PickResultEvent;
            this.CAM3DView.KeyDown += CAM3DView_KeyDown;
        }

        /// <summary>
        /// Creates the 3D view on first call and returns false if construction threw; a second call
        /// when the view already exists returns true without doing anything.
        /// </summary>
        bool CreateView3DControl()
        {
            bool success = true;

            if (this.CAM3DView == null)
            {
                try
                {
                    // The render API comes from the application settings, so a device that cannot
                    // support it throws here and lands in the catch below.
                    this.CAM3DView = new View3DControl(Settings.Default.RenderAPI, false);
                }
                catch (Exception ex)
                {
                    // Get the detailed error for debugging.
                    string detailedErrorInfo = "";

                    // Shows the exception message to the user and continues without a 3D view
                    // instead of letting construction fail.
                    MessageBox.Show(ex.Message + detailedErrorInfo,
                        "Failed to create 3D view.", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    this.CAM3DView = null;
                    success = false;
                }

                if (this.CAM3DView != null)
                {
                    // ultraTabPageControl2 is the page of the tab whose key is "3D", which
                    // IsTab3DView tests for.
                    this.ultraTabPageControl2.Controls.Add(this.CAM3DView);

                    // Selects the virtual render mode globally; Initialise3D sets it again on the
                    // first draw.
                    Render.CurrentDrawMode = Render.DrawMode.RenderVirtual;
                    this.CAM3DView.Name = "CAM3DView";

                    // Hook up event handlers.
                    this.CAM3DView.DrawEvent += CAM3DView_DrawEvent;
                    // Draw and idle callbacks are hooked here, not in the constructor, so they
                    // exist whenever a view exists.
                    this.CAM3DView.IdleEvent += CAM3DView_IdleEvent;

                    this.CAM3DView.BackColor = Color.DarkBlue;
                    // With DrawFullDetailAfterDelay set, a full-detail frame is drawn after
                    // interaction pauses; hover tracking is switched off, so the 400 ms hover time
                    // does not take effect while it stays disabled.
                    this.CAM3DView.DrawFullDetailAfterDelay = true;
                    this.CAM3DView.DrawLogo = false;
                    this.CAM3DView.MouseHoverEnabled = false;
                    this.CAM3DView.MouseHoverTime = 400;
                    this.CAM3DView.Dock = DockStyle.Fill;
                }
            }

            return success;
        }

        /// <summary>
        /// Turning measuring off clears all three positions and the active flag, so DrawArrow stops
        /// drawing. Turning it on selects the selection tool so that left clicks reach the
        /// measuring mouse handlers instead of rotating the view.
        /// </summary>
        public bool MeasureToolEnabled
        {
            get { return mMeasureToolEnabled; }
            set
            {
                if (value == false)
                {
                    // Vector3.Zero is the "nothing measured" marker that DrawArrow checks before
                    // drawing a completed measurement.
                    mMeasureStartPos = Vector3.Zero;
                    mMeasureEndPos = Vector3.Zero;
                    mMeasureDragPos = Vector3.Zero;
                    mMeasuringActive = false;
                }
                else CAM3DView.SelectUserTool(new TALLENEX.Shared.Graphics3D.SelectionTool(CAM3DView));

                // The flag is stored after the tool change, so MouseDown sees the new value on the
                // next click.
                this.mMeasureToolEnabled = value;
               
            }
        }

        /// <summary>
        /// Write-only switch: true selects the pan tool and turns measuring off; false does nothing
        /// and leaves the current tool in place.
        /// </summary>
        public bool MoveToolEnabled
        {
            set
            {
                if (value)
                {
                    CAM3DView.SelectUserTool(new TALLENEX.Shared.Graphics3D.PanTool(CAM3DView));
                    MeasureToolEnabled = false;
                }
            }
        }

        /// <summary>
        /// Write-only switch: true selects the zoom tool and turns measuring off; false is ignored.
        /// </summary>
        public bool ZoomToolEnabled
        {
            set
            {
                if (value)
                {
                    CAM3DView.SelectUserTool(new TALLENEX.Shared.Graphics3D.ZoomTool(CAM3DView));
                    MeasureToolEnabled = false;
                }
            }
        }

        /// <summary>
        /// Write-only switch: true selects the rotate tool and turns measuring off; false is
        /// ignored.
        /// </summary>
        public bool RotateToolEnabled
        {
            set
            {
                if (value)
                {
                    CAM3DView.SelectUserTool(new TALLENEX.Shared.Graphics3D.RotateTool(CAM3DView));
                    MeasureToolEnabled = false;
                }
            }
        }

        public CamControl CamControl
        {
            get { return this.mCamControl; }
        }

        public CamPropertiesControl CamPropertiesControl
        {
            get { return this.mCamPropertiesControl; }
        }

        public HolesViewControl HolesViewControl
        {
            get { return this.mHolesViewControl; }
        }

        public CopeEditControl CopeEditControl
        {
            get { return this.mCopeEditControl; }
        }

        public ChopExtendControl ChopExtendControl
        {
            get { return this.mChopExtendControl; }
        }

        public HoleEditControl HoleEditControl
        {
            get { return this.mHoleEditControl; }
        }

        /// <summary>
        /// Pushes a unit system to the 2D control, the holes grid (and rebuilds its editors) and,
        /// if a hole group is being edited, to that group and each of its components, then
        /// refreshes the hole edit panel so the displayed values are re-formatted.
        /// </summary>
        public UnitsOfMeasurement Units
        {
            set
            {
                this.mCamControl.Units = value;
                this.mHolesViewControl.Grid.Units = value;
                this.mHolesViewControl.SetEditorControls();
                // HoleGroupProperties is null until a hole group is loaded into the edit panel;
                // then only the 2D control and holes grid change.
                if (mHoleEditControl.HoleGroupProperties != null)
                {
                    foreach (HoleArrayComponent comp in mHoleEditControl.HoleGroupProperties.ComponentsCollection)
                    {
                        comp.Units = value;
                    }
                    mHoleEditControl.HoleGroupProperties.Units = value;
                    mHoleEditControl.Refresh();
                    mHoleEditControl.RefreshPropertyGrid();
                    mHoleEditControl.Update();
                }
            }
        }

        /// <summary>
        /// Write-only pass-through of the display mode to the 2D CamControl.
        /// </summary>
        public DisplayMode Mode
        {
            set
            {
                this.mCamControl.Mode = value;
               
            }
        }

        /// <summary>
        /// Sets the imperial fraction precision on both the 2D control and the holes grid so they
        /// format lengths the same way.
        /// </summary>
        public int ImperialPrecision
        {
            set
            {
                this.mCamControl.ImperialPrecision = value;
                this.mHolesViewControl.Grid.ImperialPrecision = value;
            }
        }


        public UltraDockManager DockManager
        {
            get { return this.mDockManager; }
        }



        /// <summary>
        /// Read-only mode makes the 2D control and holes grid non-editable and hides every docked
        /// pane. Setting it back to false does not show the panes again.
        /// </summary>
        public bool ViewOnlyMode
        {
            get { return this.mCamControl.ViewOnlyMode; }
            set
            {
                this.mCamControl.ViewOnlyMode = value;

                // If the control is read-only, then prevent modifications
                // to the machining data grid.
                this.mHolesViewControl.ReadOnly = value;   
               
                // If the control is read-only, then hide the whole
                // docking manager window.
                if (value)
                    this.mDockManager.HideAll();
            }
        }

        /// <summary>
        /// True when the selected display tab has the key "3D".
        /// </summary>
        internal bool Is3DViewActive
        {
            get
            {
                return IsTab3DView(this.DisplaysTab.ActiveTab);
            }
        }

        /// <summary>
        /// Mirrors CamControl's holes-grid toggle: shows the holes pane when checked and closes it
        /// otherwise.
        /// </summary>
        private void CamControl_GridPanelChanged(object sender, EventArgs e)
        {
            if (mCamControl.HolesGridChecked)

            {
                mDockManager.PaneFromControl(this.mHolesViewControl).Show();
            }
               
            else
                mDockManager.PaneFromControl(this.mHolesViewControl).Close();

        }


        /// <summary>
        /// Forwards the limited-version restrictions to the properties panel, holes panel and 2D
        /// control, in that order.
        /// </summary>
        public void ApplyLimitedVersionChanges()
        {
            this.mCamPropertiesControl.ApplyLimitedVersionChanges();
            this.mHolesViewControl.ApplyLimitedVersionChanges();
            this.mCamControl.ApplyLimitedVersionChanges();
        }

        /// <summary>
        /// Undoes the last CamControl edit and, on success, refreshes every view that shows piece
        /// data. Returns false without undoing while the chop/extend tool is active, after warning
        /// the user.
        /// </summary>
        public bool Undo()
        {
            bool re = false;

            if (mCamControl.ActiveUserTool is ChopExtendTool)
            {
                MessageBox.Show(CamViewerStrings.UndoFailedCloseChopExtendTool, CamViewerStrings.WarningCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return re;
            }

            re= this.mCamControl.Undo();
            if (re)
            {
                // After a successful undo the holes grid, properties and cope panel are re-read
                // from the restored piece, the 2D view is invalidated and solids are flagged for
                // rebuild, and both 3D views are redrawn.
                this.mHolesViewControl.PopulateGrid();
                this.mCamPropertiesControl.UpdateSelectedObject();
                this.mCopeEditControl.UpdateSelectedObject(false);
                this.mCamControl.Invalidate2DAndFlagSolidsForRegeneration();
                this.Invalidate3DView();
            }

            return re;
        }

        /// <summary>
        /// Same refresh sequence as Undo, but with no check on the active tool.
        /// </summary>
        public bool Redo()
        {
            bool re = false;

            re= this.mCamControl.Redo();
            if (re)
            {
                this.mHolesViewControl.PopulateGrid();
                this.mCamPropertiesControl.UpdateSelectedObject();
                this.mCopeEditControl.UpdateSelectedObject(false);
                this.mCamControl.Invalidate2DAndFlagSolidsForRegeneration();
                this.Invalidate3DView();
            }

            return re;
        }

        /// <summary>
        /// Deferred 3D set-up, run from the draw handler once CamControl has a piece view. It sets
        /// the background, render mode and ambient light, takes the piece view's snaps manager,
        /// fits the camera to the piece's uncut bounds, builds the lights, then marks
        /// initialisation done.
        /// </summary>
        private void Initialise3D(View3DControl view3DControl)
        {
            // Set the background colour based upon the current
            // workings of StruCad / SigmaNest.
            this.mBackground = new SolidBackground(Color.CornflowerBlue);

            // Force detailed virtual rendering to get high-quality plate images.
            // I.e. don't bother with flat shading.
            Render.CurrentDrawMode = Render.DrawMode.RenderVirtual;

            // Bring the control to the front.
            this.CAM3DView.BringToFront();
            this.CAM3DView.Visible = true;

            // Low grey ambient light so faces turned away from every directional light are still
            // visible.
            Render.Impl.SetAmbientLight(Color.FromArgb(64, 64, 64));

            // Zoom the camera so that it is a tight fit around the model.
            PieceView pv = this.mCamControl.PieceView;
            if (pv != null)
            {
                // mSnapsManager is set here, so snapping measurements need a piece view and one
                // completed draw first.
                mSnapsManager = pv.SnapsManager;
                CamSolids camSolids = this.mCamControl.SolidUpdater;
                if (camSolids != null)
                {
                    // The uncut bounds are rotated by StandardPieceRotation, the same rotation the
                    // solids are drawn with, so the camera frames the piece as shown.
                    CAM3DView.InitializeCamera(pv.SolidModel.UnCutBounds.GetTransformedBox(PieceTransformations.StandardPieceRotation));
                }
            }

            // The lights are rebuilt and the flag is set last, so a draw during set-up still sees
            // the view as uninitialised.
            this.InitLightingRig();
            this.m3DInitialised = true;
        }

        /// <summary>
        /// Renders the control for printing by capturing the window with PrintWindow into a 24-bit
        /// bitmap the size of the control, then drawing that bitmap at the top-left of the print
        /// surface.
        /// </summary>
        protected override void OnPrint(PaintEventArgs e)
        {
            using (Bitmap bitmap = new Bitmap(this.Width, this.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    // While the HDC is held the Graphics object cannot be drawn on, so it is
                    // released before Flush and before the bitmap is used.
                    IntPtr hdc = g.GetHdc();
                    FileOpener.PrintWindow(this.Handle, hdc, 0);
                    g.ReleaseHdc(hdc);
                    g.Flush();
                    e.Graphics.DrawImageUnscaled(bitmap, Point.Empty);
                }
            }
        }
  
        /// <summary>
        /// Runs when CamControl loads a different file. It enables all five panels, frees the
        /// native buffers of the previous solids and clears m3DInitialised so the next 3D draw
        /// re-initialises against the new piece.
        /// </summary>
        private void CamControl_CamFileChanged(object sender, EventArgs e)
        {
            this.mHolesViewControl.Enabled = true;
            this.mCamPropertiesControl.Enabled = true;
            this.mCopeEditControl.Enabled = true;
            this.mChopExtendControl.Enabled = true;
            this.mHoleEditControl.Enabled = true;

            CamSolids camSolids = this.mCamControl.SolidUpdater;
            if (camSolids != null)
            {
                camSolids.DisposeNativeMemory();
            }

            this.m3DInitialised = false;
        }

        /// <summary>
        /// Picks the unpinned tab area background for the current Office 2007 scheme; Blue and Aqua
        /// share a colour, and any other scheme leaves the colour unchanged.
        /// </summary>
        private void Office2007ColorTable_ColorSchemeChanged(object sender, EventArgs e)
        {
            switch (Infragistics.Win.Office2007ColorTable.ColorScheme)
            {
                case Office2007ColorScheme.Blue:
                case Office2007ColorScheme.Aqua:
                    mDockManager.UnpinnedTabAreaAppearance.BackColor = UserInterface.DefaultBlueFooterColour;
                    
                    break;
                case Office2007ColorScheme.Black:
                    mDockManager.UnpinnedTabAreaAppearance.BackColor = UserInterface.DefaultBlackFooterColour;              
                    break;
                case Office2007ColorScheme.Silver:
                    mDockManager.UnpinnedTabAreaAppearance.BackColor = UserInterface.DefaultSilverFooterColour;
                   
                    break;
            }
        }

        /// <summary>
        /// Draws the measurement overlay in the piece's display orientation. While measuring it
        /// draws a black double arrow from the start to the mouse position; afterwards it draws a
        /// red arrow from start to end if a start is set. Each arrow is labelled with its length to
        /// three decimals at its midpoint. Example: start (0,0,0) and end (30,40,0) give a label of
        /// 50.000 placed at (15,20,0) before rotation.
        /// </summary>
        public void DrawArrow(View3DControl view3DControl)
        {

            if (!mMeasureToolEnabled) return;
            Matrix4 transform = PieceTransformations.StandardPieceRotation;

            if (mMeasuringActive == true)
            {
                // Depth testing is turned off so the arrow stays visible where it passes behind or
                // through the solids.
                Render.Impl.DisableDepthStencilState(RenderConst.DepthStencilState.Depth);

                Vector3 tempStart = transform * mMeasureStartPos;
                Vector3 tempEnd = transform * mMeasureDragPos;
                Render.Impl.DrawLineWithArrowHead(tempStart, tempEnd, Render.ArrowHeadStyle.Triangle, Render.ArrowHeadStyle.Triangle, Color.Black);
                Vector3 distance = mMeasureDragPos - mMeasureStartPos;
                Vector3 textPos = mMeasureStartPos + distance / 2;
                textPos = transform * textPos;
                Render.Impl.DrawTextWithBox(textPos, distance.Length().ToString("N3"), FontManager.HorizontalAlignment.Centre, FontManager.VerticalAlignment.Middle,
                          Color.Black, Color.White, Color.Black, false);

                Render.Impl.EnableDepthStencilState(RenderConst.DepthStencilState.Depth);
            }
            else
            {
                // A zero start means no measurement has been taken since the last reset, so
                // nothing is drawn.
                if (mMeasureStartPos != Vector3.Zero)
                {

                    Render.Impl.DisableDepthStencilState(RenderConst.DepthStencilState.Depth);

                    Vector3 tempStart = transform * mMeasureStartPos;
                    Vector3 tempEnd = transform * mMeasureEndPos;
                    Render.Impl.DrawLineWithArrowHead(tempStart, tempEnd, Render.ArrowHeadStyle.Triangle, Render.ArrowHeadStyle.Triangle, Color.Red, 1);
                    Vector3 distance = mMeasureEndPos - mMeasureStartPos;
                    Vector3 textPos = mMeasureStartPos + distance / 2;
                    textPos = transform * textPos;

                    // In this branch depth testing is restored before the label is drawn, so the
                    // label of a finished measurement is depth tested, unlike the in-progress one.
                    Render.Impl.EnableDepthStencilState(RenderConst.DepthStencilState.Depth);
                    Render.Impl.DrawTextWithBox(textPos, distance.Length().ToString("N3"), FontManager.HorizontalAlignment.Centre, FontManager.VerticalAlignment.Middle,
                           Color.Black, Color.White, Color.Black, false);
                }
            }

        }

        /// <summary>
        /// Clears any measurement and switches to the zoom-to-window tool.
        /// </summary>
        public void EnableZoomToWindow()
        {
            mMeasureStartPos = Vector3.Zero;
            mMeasureEndPos = Vector3.Zero;
            mMeasureDragPos = Vector3.Zero;    
            mMeasuringActive = false;
            CAM3DView.SelectUserTool(new TALLENEX.Shared.Graphics3D.WindowInTool(CAM3DView));
        }

        /// <summary>
        /// Clears any measurement and refits the camera to the rotated uncut bounds of the piece;
        /// it does nothing until CamControl has solids.
        /// </summary>
        public void FitToView()
        {
            CamSolids camSolids = this.mCamControl.SolidUpdater;
            if (camSolids != null)
            {
                mMeasureStartPos = Vector3.Zero;
                mMeasureEndPos = Vector3.Zero;
                mMeasureDragPos = Vector3.Zero;
                mMeasuringActive = false;
                PieceView pv = this.mCamControl.PieceView;
                if (pv != null)
                {
                    this.CAM3DView.Camera.FitBox(pv.SolidModel.UnCutBounds.GetTransformedBox(PieceTransformations.StandardPieceRotation), true);
                }
            }
        }


        /// <summary>
        /// Redraws this control's 3D view and the cope edit panel's own 3D view, so both reflect a
        /// change made in either place.
        /// </summary>
        internal void Invalidate3DView()
        {
            this.CAM3DView.Invalidate();
            this.mCopeEditControl.Invalidate3DView();
          
        }

        /// <summary>
        /// Per-frame draw callback. It stops any running effects and runs deferred initialisation,
        /// reporting an unsuccessful draw while there is no piece. Otherwise it draws the
        /// background, the lit plate solids and measurement arrow under the CamSolid shader
        /// program, then the scribes and the dimensioned outline, and finally resets render state
        /// and draws the axis tripod. Any exception during drawing is reported as an unsuccessful
        /// frame instead of propagating.
        /// </summary>
        private View3DControl.DrawResult CAM3DView_DrawEvent(View3DControl view3DControl)
        {
            Render.EffectsManager.Stop();

            if (this.m3DInitialised == false)
            {
              
                // No piece view means nothing to fit or draw; initialisation is retried on the
                // next frame.
                if (this.mCamControl.PieceView == null)
                    return View3DControl.DrawResult.Notsuccessful;

                // Do deferred initialisation.
                this.Initialise3D(view3DControl);
            }

            try
            {
                // Draw the background whatever has been chosen.
                if (this.mBackground != null)
                {
                    this.mBackground.Draw(view3DControl);
                }

                // PushActiveProgram can return null, and the program is popped below only if a
                // push actually happened, keeping the effects stack balanced.
                bool usedPlateProgramme = (Render.EffectsManager.PushActiveProgram(
                    EffectsManager.ProgramId.CamSolid) != null);
                Render.Impl.SetLightingEnabled(true);
                // Default plate material: warm dark grey with a specular power of 96, applied
                // before the lighting rig.
                Render.Impl.ApplyMaterial(null, 1.0, null, Color.FromArgb(255, 80, 80, 60), 96);
                Render.Impl.ApplyLightingRig(this.mLightingRig,
                         Color.FromArgb(32, 32, 32));

                // Every part of the frame uses StandardPieceRotation, so solids, scribes, outline
                // and measurement share one orientation.
                Matrix4 pieceTransform = PieceTransformations.StandardPieceRotation;

                CamSolids camSolids = this.mCamControl.SolidUpdater;
                if (camSolids != null)
                {
                    this.DrawFaceSolids(pieceTransform);
                    this.DrawArrow(view3DControl);
                   
                }

                // The program is popped before the scribes and outline are drawn, so those are
                // drawn without the plate shader.
                if (usedPlateProgramme)
                    Render.EffectsManager.PopActiveProgram();

                this.DrawScribes(pieceTransform);
                this.DrawGrid(pieceTransform);

                // Render states are reset so the axis tripod is not affected by blend, line width
                // or offsets left by the passes above.
                Render.Impl.ResetRenderStates();
                // Draw axis tripod in bottom left corner.
                Render.Impl.DrawAxis(Render.AxisPosition.BottomLeft, 1.0);

                // Put the view cube in the top right corner
                view3DControl.ViewCubePosition = Render.AxisPosition.TopRight;

                return View3DControl.DrawResult.Successful;
            }
            catch (Exception)
            {
                return View3DControl.DrawResult.Notsuccessful;
            }
        }

        /// <summary>
        /// Draws the dimensioned outline of the piece's web face. It draws a rectangle at the back
        /// of the plates, dashed centre lines, fading extension lines, and an "overall length"
        /// label with arrows to both ends. Sizes scale with length plus section size; for example
        /// length 6000 and size 300 give an indent of 630 and an offset of 315.
        /// </summary>
        private void DrawGrid(Matrix4 pieceTransform )
        {
            PieceView pv = this.mCamControl.PieceView;
            if (pv != null)
            {
                CamSolids camSolids = this.mCamControl.SolidUpdater;
                
                // bounds1 becomes the union of all plate bounding boxes in the rotated frame; its
                // minimum Z sets the depth of the outline.
                Box bounds1 = new Box();
                List<CamSolids.RenderablePlate> plates = camSolids.RendrablePlates;
                if (plates != null)
                {
                    foreach (CamSolids.RenderablePlate plate in plates)
                    {
                        Box bounds2 = plate.RenderableSolid.GetBoundingBox(pieceTransform);
                        bounds1.Expand(bounds2);
                    }
                }

                Color colour = Color.DarkBlue;
                
                double pieceLength = pv.PieceLength;
                // Tee sections use the section width as the face height; every other shape uses
                // the section depth.
                double pieceSize = pv.ShapeType == ShapeType.TeeSection ?
                    pv.OriginalPiece.Section.Width : pv.OriginalPiece.Section.Depth;
                // Both arms give WebFront, so the Z-flattening branch below is the one taken.
                FaceType faceType = pv.ShapeType == ShapeType.TeeSection ?
                    FaceType.WebFront : FaceType.WebFront;

                // indent sizes the corner extension lines and the label offset; offset sizes the
                // centre-line extensions and the label height.
                double indent = (pieceLength + pieceSize) * 0.1;	// in pieceview coords
                double offset = (pieceLength + pieceSize) * 0.05;
                // Corners are given in the face's 2D profile coordinates, with X along the length
                // and Y across the section, and mapped to 3D world space.
                Vector3 topLeft = pv.SolidModel.TransformPosProfile2DToWorld3D(faceType, new Vector2(0, 0));
                Vector3 bottomLeft = pv.SolidModel.TransformPosProfile2DToWorld3D(faceType, new Vector2(0, pieceSize));
                Vector3 topRight = pv.SolidModel.TransformPosProfile2DToWorld3D(faceType, new Vector2(pieceLength, 0));
                Vector3 bottomRight = pv.SolidModel.TransformPosProfile2DToWorld3D(faceType, new Vector2(pieceLength, pieceSize));
                // right points across the section (negative profile Y) and up points along the
                // length (profile X); both are rotated below with the same piece transform as the
                // corners.
                Vector3 right = pv.SolidModel.TransformVectorProfile2DToWorld3D(faceType,
                    new Vector2(0, -1));
                Vector3 up = pv.SolidModel.TransformVectorProfile2DToWorld3D(faceType,
                    new Vector2(1, 0));
                right      = pieceTransform * right;
                up         = pieceTransform * up;
                topLeft    = pieceTransform * topLeft   ;
                topRight   = pieceTransform * topRight  ;
                bottomLeft = pieceTransform * bottomLeft;
                bottomRight= pieceTransform * bottomRight;

                if(faceType == FaceType.WebFront)
                {
                    // All four corners are moved onto the plane at the plates' minimum Z, so the
                    // outline lies behind the solid.
                    double alonvalue = bounds1.MinPoint.Z;

                    topLeft.Z    = alonvalue;
                    bottomLeft.Z = alonvalue;
                    topRight.Z   = alonvalue;
                    bottomRight.Z= alonvalue;
                }
                else
                {
                    double alonvalue = bounds1.MinPoint.X;

                    topLeft.X = alonvalue;
                    bottomLeft.X = alonvalue;
                    topRight.X = alonvalue;
                    bottomRight.X = alonvalue;
                }

                Vector3 xindent = right * indent;
                Vector3 mindent = up * indent;
                Vector3 xoffset = right * offset;
                Vector3 moffset = up * offset;
                
                Render.Impl.SetLightingEnabled(false);
                Render.Impl.SetColor(colour);

                // Orientate the text parallel to the plate.
                Vector3 baselineDir = up;
                // The vertical text direction flips when the camera looks along +Z, so the label
                // is not drawn upside down from either side.
                Vector3 verticalDir = (this.CAM3DView.Camera.Forward.Z < 0.0) ?
                    right : -right;

                // Camera heading in degrees from its forward X and Y. It is negated for channels
                // and angles, and its sign decides below whether both text directions are reversed
                // so the label keeps reading left to right.
                double mirror = Math.Atan2(this.CAM3DView.Camera.Forward.X,
                    this.CAM3DView.Camera.Forward.Y) * (180.0 / Math.PI);
                if (pv.OriginalPiece.IsAChannel() || pv.OriginalPiece.IsAAngle())
                {
                    mirror = -mirror;
                }
                else if (pv.OriginalPiece.IsATee())
                {
                    // For tees the vertical direction is chosen from the camera's forward X
                    // instead of Z.
                    verticalDir = (this.CAM3DView.Camera.Forward.X < 0.0) ? right : -right;
                }

                if (mirror >=  0.0)
                {
                    baselineDir = -baselineDir;
                    verticalDir = -verticalDir;
                }

                string overallLengthString = String.Format(CamViewerStrings.OverallLength, pv.OriginalPiece.Section.StockSize, 
                    pv.GetLengthString(pieceLength));
                // The label is centred on the bottom edge, pushed out by half an indent, in a box
                // half the piece long and offset high.
                Vector3 textPos = ((bottomLeft + bottomRight)  * 0.5) - (xindent * 0.5);
                double textWidth = pieceLength * 0.5;
                double textHeight = offset;
                
                Render.Impl.DrawVectorTextWithinBounds(overallLengthString, colour,
                    textPos, new Vector2(textWidth, textHeight),
                    baselineDir, verticalDir);

                // The two arrows start 0.6 of the label width either side of the label centre and
                // end at the bottom corners, pushed out by half an indent. For a 6000-long piece
                // the label box is 3000 wide and the arrows start 1800 from its centre.
                Render.Impl.DrawLineWithArrowHead(textPos - up * textWidth * 0.6, bottomLeft - xindent * 0.5
                    ,Render.ArrowHeadStyle.None, Render.ArrowHeadStyle.Normal, colour);
                Render.Impl.DrawLineWithArrowHead(textPos + up * textWidth * 0.6, bottomRight - xindent * 0.5
                    , Render.ArrowHeadStyle.None, Render.ArrowHeadStyle.Normal, colour);

                    // Outline of the piece.
                    Render.Impl.DrawLine3d(topLeft, bottomLeft);
                    Render.Impl.DrawLine3d(bottomLeft, bottomRight);
                    Render.Impl.DrawLine3d(bottomRight, topRight);
                    Render.Impl.DrawLine3d(topRight, topLeft);

                    // Setting up the dashed line params
                    Render.Impl.SetLineStipplePattern(1, 0x9999);
                    Render.Impl.EnableLineDrawState(RenderConst.LineDrawState.Stipple);

                    Render.Impl.DrawLine3d((topLeft + bottomLeft) / 2.0, (topRight + bottomRight) / 2.0);
                 
                    Render.Impl.DrawLine3d((bottomLeft + bottomRight) / 2.0, (topLeft + topRight) / 2.0);

                    Render.Impl.SetBlendMode(RenderConst.BlendMode.Alpha);
                    // Same colour with zero alpha; with alpha blending, lines interpolated from
                    // colour to this fade out toward their far end.
                    Color transparentColour = Color.FromArgb(0, colour.R, colour.G, colour.B);

                    // Centre lines fading out beyond the piece.
                    Render.Impl.BeginPrimitive(RenderConst.PrimitiveType.Lines);
                    Render.Impl.SetColor(colour);
                    Render.Impl.Vertex3((topLeft + bottomLeft) / 2.0);
                    // Transpartent attribute
                    Render.Impl.SetColor(transparentColour);
                    Render.Impl.Vertex3((topLeft + bottomLeft) / 2.0 - moffset);

                    Render.Impl.SetColor(colour);
                    Render.Impl.Vertex3((topRight + bottomRight) / 2.0);
                    // Transpartent attribute
                    Render.Impl.SetColor(transparentColour);
                    Render.Impl.Vertex3((topRight + bottomRight) / 2.0 + moffset);

                    Render.Impl.SetColor(colour);
                    Render.Impl.Vertex3((topLeft + topRight) / 2.0);
                    // Transpartent attribute
                    Render.Impl.SetColor(transparentColour);
                    Render.Impl.Vertex3((topLeft + topRight) / 2.0 + xoffset);

                    Render.Impl.SetColor(colour);
                    Render.Impl.Vertex3((bottomLeft + bottomRight) / 2.0);
                    // Transpartent attribute
                    Render.Impl.SetColor(transparentColour);
                    Render.Impl.Vertex3((bottomLeft + bottomRight) / 2.0 - xoffset);

                    Render.Impl.EndPrimitive();
                    Render.Impl.DisableLineDrawState(RenderConst.LineDrawState.Stipple);

                    // Corner extension lines fading out beyond the piece.
                    Render.Impl.BeginPrimitive(RenderConst.PrimitiveType.Lines);
                    Render.Impl.SetColor(colour);
                    Render.Impl.Vertex3(topLeft);
                    Render.Impl.SetColor(transparentColour);
                    Render.Impl.Vertex3(topLeft + xindent);
                    Render.Impl.SetColor(colour);
                    Render.Impl.Vertex3(topLeft);
                    Render.Impl.SetColor(transparentColour);
                    Render.Impl.Vertex3(topLeft - mindent);

                    Render.Impl.SetColor(colour);
                    Render.Impl.Vertex3(bottomLeft);
                    Render.Impl.SetColor(transparentColour);
                    Render.Impl.Vertex3(bottomLeft - xindent);
                    Render.Impl.SetColor(colour);
                    Render.Impl.Vertex3(bottomLeft);
                    Render.Impl.SetColor(transparentColour);
                    Render.Impl.Vertex3(bottomLeft - mindent);

                    Render.Impl.SetColor(colour);
                    Render.Impl.Vertex3(topRight);
                    Render.Impl.SetColor(transparentColour);
                    Render.Impl.Vertex3(topRight + xindent);
                    Render.Impl.SetColor(colour);
                    Render.Impl.Vertex3(topRight);
                    Render.Impl.SetColor(transparentColour);
                    Render.Impl.Vertex3(topRight + mindent);

                    Render.Impl.SetColor(colour);
                    Render.Impl.Vertex3(bottomRight);
                    Render.Impl.SetColor(transparentColour);
                    Render.Impl.Vertex3(bottomRight - xindent);
                    Render.Impl.SetColor(colour);
                    Render.Impl.Vertex3(bottomRight);
                    Render.Impl.SetColor(transparentColour);
                    Render.Impl.Vertex3(bottomRight + mindent);
                    Render.Impl.EndPrimitive();

                    // Setting up the default colour values
                    Render.Impl.SetBlendMode(RenderConst.BlendMode.None);
                    Render.Impl.SetColor(Color.Black);
                    Render.Impl.SetLightingEnabled(true);
              
            }
        }

        /// <summary>
        /// Draws the visible plates in two passes: all fills with Z offset One, then all outlines
        /// in black at width 2 with Z offset Two. This ordering puts edges in front of their faces.
        /// The line width stays at 2 after this call.
        /// </summary>
        private void DrawFaceSolids(Matrix4 transform)
        {
            CamSolids camSolids = this.mCamControl.SolidUpdater;
            if (camSolids != null)
            {
                List<CamSolids.RenderablePlate> plates = camSolids.RendrablePlates;
                if (plates != null)
                {
                    Color fillColor = Color.FromArgb(255, Color.AntiqueWhite);
                    for (int i = 0; i < plates.Count; i++)
                    {
                        if (plates[i].Visible == true)
                        {

                            RenderableSolid rndrSolid = plates[i].RenderableSolid;
                            // The Z offset is applied per solid around its own bounding-box
                            // centre.
                            Render.Impl.SetZOffset(RenderConst.ZOffset.One, rndrSolid.GetBoundingBox(transform).Centre);
                            rndrSolid.Draw(transform, fillColor, Color.Empty);
                        }
                    }
                    Color lineColor = Color.FromArgb(255, Color.Black);
                    Render.Impl.SetLineWidth(2f);

                    for (int i = 0; i < plates.Count; i++)
                    {
                        if (plates[i].Visible == true)
                        {
                            RenderableSolid rndrSolid = plates[i].RenderableSolid;
                            Render.Impl.SetZOffset(RenderConst.ZOffset.Two, rndrSolid.GetBoundingBox(transform).Centre);
                            rndrSolid.Draw(transform, Color.Empty, lineColor);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Draws the scribe markings of every visible plate in the scribe palette colour, with
        /// width-3 lines and alpha blending, restoring width 1 and no blending afterwards.
        /// </summary>
        private void DrawScribes(Matrix4 transform)
        {
            CamSolids camSolids = this.mCamControl.SolidUpdater;
            if (camSolids != null)
            {
                List<TALLENEX.Applications.Cam.Controls.CamSolids.RenderablePlate> plates = camSolids.RendrablePlates;
                if (plates != null)
                {
                    Render.Impl.SetLineWidth(3f);
                    Render.Impl.SetBlendMode(RenderConst.BlendMode.Alpha);

                    for (int i = 0; i < plates.Count; i++)
                    {
                        if (plates[i].Visible == true)
                        {
                            RenderableSolid rndrSolid = plates[i].RenderableSolid;
                            // Z offset Two, the same level as the plate outlines, keeps scribes in
                            // front of the plate fills.
                            Render.Impl.SetZOffset(RenderConst.ZOffset.Two, rndrSolid.GetBoundingBox(transform).Centre);
                            foreach (Scribe scribe in plates[i].Scribes)
                            {
                                this.DrawScribe(plates[i].PieceView, scribe, transform, Palette.Scribe);
                            }
                        }
                    }

                    Render.Impl.SetBlendMode(RenderConst.BlendMode.None);
                    Render.Impl.SetLineWidth(1f);
                }
            }
        }


        /// <summary>
        /// Draws one scribe: each part's label as vector text, rotated by the text angle and placed
        /// on the part's face, then each part's contour as a line strip on the scribe's face. Every
        /// 2D point is mapped to 3D with a -0.02 offset from the face, then rotated by transform.
        /// </summary>
        private void DrawScribe(PieceView pieceView, Scribe scribe, Matrix4 transform, Color color)
        {
            // Work out the magnating of the offset to ensure the scribe is drawn
            // on top of its component.
            double offsetMagnitude = -0.02;

            foreach (ScribePart part in scribe.Parts)
            {

                Render.Impl.SetColor(color);

                if (part.Text != null)
                {
                    if (!String.IsNullOrEmpty(part.Text.Name))
                    {
                        // Text whose name starts with "$" is not drawn.
                        if (part.Text.Name.StartsWith("$") == false)
                        {
                            // m rotates 2D vectors by the text angle; x and -y give the baseline
                            // and vertical directions of the text on the face.
                            double angleRadians = part.Text.Angle * (Math.PI / 180.0);
                            double sin = Math.Sin(angleRadians);
                            double cos = Math.Cos(angleRadians);
                            Matrix2 m = Matrix2.Identity;
                            m.M11 = cos;
                            m.M21 = -sin;
                            m.M12 = sin;
                            m.M22 = cos;
                            Vector2 x = m * Vector2.XAxis;
                            Vector2 y = m * -Vector2.YAxis;
                            double halfHeight = part.Text.Height * 0.5;
                            // The text box is half the text height tall and half the height wide
                            // per character. Example: height 10 and a three-character name give a
                            // box of (15, 5).
                            Vector2 bounds = new Vector2(halfHeight * part.Text.Name.Length, halfHeight);

                            // The anchor is moved by half the box width and the full box height,
                            // rotated with the text, so Position acts as the text's corner. At
                            // angle 0 with the box above it moves by (7.5, 5).
                            Vector2 offset = m * new Vector2(bounds.X * 0.5, bounds.Y * 1.0);
                            Vector3 pos = transform * pieceView.SolidModel.TransformPosProfile2DToWorld3D(
                                part.Face, part.Text.Position + offset, (double)offsetMagnitude);
                            Vector3 xx = transform *
                                pieceView.SolidModel.TransformVectorProfile2DToWorld3D(part.Face, x);
                            Vector3 yy = transform *
                                pieceView.SolidModel.TransformVectorProfile2DToWorld3D(part.Face, y);
                            Render.Impl.DrawVectorTextWithinBounds(part.Text.Name,
                                color, pos, bounds, xx, yy);
                        }
                    }

                }
                // Contours with no edges are skipped; otherwise the tessellated points are drawn
                // as one connected strip.
                if (part.Contour.Edges.Count > 0)
                {

                    List<Vector2> tessellatedEdgePoints = part.Contour.GetTessellatedPoints();
                    // Points are cast to float and back, which rounds them to single precision
                    // before they are mapped to 3D.
                    Vector2[] points = tessellatedEdgePoints.Select(x => new Vector2((float)x.X, (float)x.Y)).ToArray();
                    List<Vector3> vertices = new List<Vector3>();
                    for (int i = 0; i < points.Length; i++)
                    {
                        vertices.Add(transform * pieceView.SolidModel.TransformPosProfile2DToWorld3D(scribe.Face, points[i], offsetMagnitude));
                    }

                    Render.Impl.BeginPrimitive(RenderConst.PrimitiveType.LineStrip);
                    for (int i = 0; i < vertices.Count; i++)
                    {
                        Render.Impl.Vertex3(vertices[i]);
                    }
                    Render.Impl.EndPrimitive();
                }
            }
        }
        /// <summary>
        /// Draws the solids of clashing holes with an opaque red fill and half-transparent black
        /// edges, under alpha blending.
        /// </summary>
        private void DrawHoleSolids(Matrix4 transform)
        {
            CamSolids camSolids = this.mCamControl.SolidUpdater;
            if (camSolids != null)
            {
                Render.Impl.SetBlendMode(RenderConst.BlendMode.Alpha);
                Color solidFillColor = Color.FromArgb(255, Color.Red);
                Color solidLineColor = Color.FromArgb(128, Color.Black);

                List<RenderableSolid> holes = camSolids.RenderableSolidsClashingHoles;
                if (holes != null)
                {
                    for (int i = 0; i < holes.Count; i++)
                    {
                        holes[i].Draw(transform, solidFillColor, solidLineColor);
                    }
                }
                Render.Impl.SetBlendMode(RenderConst.BlendMode.None);
            }
        }

        /// <summary>
        /// Rebuilds the rig from scratch with up to four directional lights: a warm key light that
        /// casts shadows, a dimmer warm fill, and two faint bluish lights from below. A light the
        /// factory does not return is left out.
        /// </summary>
        private void InitLightingRig()
        {
            this.mLightingRig.Clear();

            DirectionalLight dirLight1 = Render.Factory.CreateDirectionalLight();
            if (dirLight1 != null)
            {
                dirLight1.Pitch = 25.0;
                dirLight1.Yaw = -120.0;
                dirLight1.DiffuseColor = Color.AntiqueWhite;
                dirLight1.SpecularColor = Color.AntiqueWhite;
                dirLight1.CastShadows = true;
                dirLight1.LensFlare = false;

                this.mLightingRig.Add(dirLight1);
            }

            DirectionalLight dirLight2 = Render.Factory.CreateDirectionalLight();
            if (dirLight2 != null)
            {
                dirLight2.Pitch = 0.0;
                dirLight2.Yaw = -30.0;
                dirLight2.DiffuseColor = Color.FromArgb(140, 140, 120);
                dirLight2.SpecularColor = Color.FromArgb(180, 180, 140);

                this.mLightingRig.Add(dirLight2);
            }

            DirectionalLight dirLight3 = Render.Factory.CreateDirectionalLight();
            if (dirLight3 != null)
            {
                dirLight3.Pitch = -25.0;
                dirLight3.Yaw = 60.0;
                dirLight3.DiffuseColor = Color.FromArgb(60, 60, 80);
                dirLight3.SpecularColor = Color.Black;

                this.mLightingRig.Add(dirLight3);
            }

            DirectionalLight dirLight4 = Render.Factory.CreateDirectionalLight();
            if (dirLight4 != null)
            {
                dirLight4.Pitch = -25.0;
                dirLight4.Yaw = 120.0;
                dirLight4.DiffuseColor = Color.FromArgb(60, 60, 80);
                dirLight4.SpecularColor = Color.Black;

                this.mLightingRig.Add(dirLight4);
            }
        }

        /// <summary>
        /// The idle callback has no work; it only reports success.
        /// </summary>
        private View3DControl.IdleResult CAM3DView_IdleEvent(View3DControl view3DControl)
        {
            // Nothing to do in idle events at present.
            return View3DControl.IdleResult.Successful;
        }

        /// <summary>
        /// Escape first cancels the tool's current action; if there is none, it restores the
        /// previous tool; if that also fails, it switches to the rotate tool, or just redraws when
        /// rotate is already active. End is marked handled so the view does no default handling for
        /// it.
        /// </summary>
        private void CAM3DView_KeyDown(object sender, KeyEventArgs e)
        {
            View3DControl view3DControl = sender as View3DControl;

            if (e.KeyCode == Keys.Escape)
            {
                // The || short-circuits, so RestorePreviousTool runs only when CancelToolAction
                // returns false.
                if (!(view3DControl.CancelToolAction() || view3DControl.RestorePreviousTool()))
                {
                    if (view3DControl.CurrentUserTool.GetType() != typeof(TALLENEX.Shared.Graphics3D.RotateTool))
                        view3DControl.SelectUserTool(new TALLENEX.Shared.Graphics3D.RotateTool(view3DControl));
                    else
                        view3DControl.Invalidate();
                }
                
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.End)
                e.Handled = true;
        }

        /// <summary>
        /// Draws the pick geometry for snapping measurements under a name hierarchy: 0, then the
        /// plate index, then the snap group number, then the element index (and, for edges, a
        /// distance step). The pick-result handlers walk the same levels, so each group number
        /// pushed here must equal its SnapGroupType value. Raw solid vertices are drawn under
        /// StandardPieceRotation, so snapped positions come back in the unrotated piece frame.
        /// </summary>
        private void Custom_PickDrawEvent()
        {
            Render.Impl.PushMatrix();
            Render.Impl.SetLineWidth(1f);
            Render.Impl.MultMatrix(PieceTransformations.StandardPieceRotation);
            CamSolids camSolids = this.mCamControl.SolidUpdater;
            if (camSolids != null)
            {
                Render.Impl.PushName(0);
                for (int i = 0; i < camSolids.RendrablePlates.Count; i++)
                {
                    Render.Impl.PushName((uint)i);

                    RenderableSolid rSolid = camSolids.RendrablePlates[i].RenderableSolid;
                    if (mSnapsManager.IsSnapEnabled(SnapFlags.Edge))
                    {
                        Render.Impl.PushName(1 );
                        // Edge snap (group 1). Each edge is the vertex pair (2j, 2j+1) and is
                        // named by its first vertex index. It is split into 10-unit segments named
                        // by their start distance k; for a 35-long edge k is 0, 10, 20 and 30, and
                        // picking the third segment snaps 20 units from the start.
                        for (int j = 0; j < rSolid.NumEdgeVertices / 2; j++)
                        {
                            Vector3 edgeVertex = rSolid.GetEdgeVertex(j * 2 + 1) - rSolid.GetEdgeVertex(j * 2);
                             
                            double edgeLength = edgeVertex.Length();
                            Vector3 directionVector = rSolid.GetEdgeVertex(j * 2 + 1) - rSolid.GetEdgeVertex(j * 2);
                            directionVector.Normalize();
                            Render.Impl.PushName((uint)(j * 2));
                            for (int k = 0; k < edgeLength; k += 10)
                            {
                                Render.Impl.PushName((uint)k);
                                Render.Impl.DrawLine3d(rSolid.GetEdgeVertex(j * 2) + (k) * directionVector, rSolid.GetEdgeVertex(j * 2) + (k + 10) * directionVector);
                                Render.Impl.PopName();
                            }
                            Render.Impl.PopName();
                        }
                        Render.Impl.PopName();
                    }

                    if (mSnapsManager.IsSnapEnabled(SnapFlags.Vertex))
                    {
                        Render.Impl.PushName(2 );
                        // Vertex snap (group 2): each vertex is drawn as a point named by its
                        // index.
                        for (uint j = 0; j < rSolid.NumVertices; j++)
                        {
                            Render.Impl.PushName(j);
                            Render.Impl.DrawPoint(rSolid.GetVertexPos(j));
                            Render.Impl.PopName();
                        }

                        Render.Impl.PopName();
                    }

                    if (mSnapsManager.IsSnapEnabled(SnapFlags.Hole))
                    {
                        Render.Impl.PushName(4);
                        // Hole snap (group 4): each hole solid is drawn under its index in
                        // RenderableSolidsHoles. This block sits inside the plate loop, so the
                        // holes are drawn under each plate's name.
                        List<RenderableSolid> renderSolids = camSolids.RenderableSolidsHoles;
                        for (int j = 0; j < renderSolids.Count; j++)
                        {
                            Render.Impl.PushName((uint)j);
                            renderSolids[j].Draw(Matrix4.Identity, Color.Black, Color.Empty);
                            Render.Impl.PopName();
                        }
                        Render.Impl.PopName();
                    }

                    if (mSnapsManager.IsSnapEnabled(SnapFlags.MidPoint))
                    {
                        Render.Impl.PushName(3);
                        // Midpoint snap (group 3) draws the middle half of each edge, from 1/4 to
                        // 3/4 of its length, named by edge number j. The result handler multiplies
                        // j by 2 to get the edge's vertices. Example: for an edge from (0,0,0) to
                        // (8,0,0), hitting the line from 2 to 6 snaps to (4,0,0).
                        for (int j = 0; j < rSolid.NumEdgeVertices / 2; j++)
                        {
                            Render.Impl.PushName((uint)j);
                            Vector3 edgeVertex = rSolid.GetEdgeVertex(j * 2 + 1) - rSolid.GetEdgeVertex(j * 2);
                            double edgeLength = edgeVertex.Length();
                            Vector3 directionVector = rSolid.GetEdgeVertex(j * 2 + 1) - rSolid.GetEdgeVertex(j * 2);
                            directionVector.Normalize();

                            Render.Impl.DrawLine3d(rSolid.GetEdgeVertex(j * 2) + directionVector * (edgeLength / 4), rSolid.GetEdgeVertex(j * 2) + directionVector * (3 * edgeLength / 4));
                            Render.Impl.PopName();
                        }
                        Render.Impl.PopName();
                    }

                    if (mSnapsManager.IsSnapEnabled(SnapFlags.End))
                    {

                        // End snap (group 5) draws the first quarter of each edge named 2j and the
                        // last quarter named 2j+1. The handler uses that name directly as an
                        // edge-vertex index, so hitting a quarter snaps to the nearer endpoint.
                        // Example: on an 8-long edge, 0–2 picks the start and 6–8 picks the end.
                        Render.Impl.PushName(5);
                        for (int j = 0; j < rSolid.NumEdgeVertices / 2; j++)
                        {
                            Render.Impl.PushName((uint)(j * 2));
                            double edgeLength = (rSolid.GetEdgeVertex(j * 2 + 1) - rSolid.GetEdgeVertex(j * 2)).Length();
                            Vector3 directionVector = rSolid.GetEdgeVertex(j * 2 + 1) - rSolid.GetEdgeVertex(j * 2);
                            directionVector.Normalize();
                            Render.Impl.DrawLine3d(rSolid.GetEdgeVertex(j * 2), rSolid.GetEdgeVertex(j * 2) + directionVector * (edgeLength / 4));
                            Render.Impl.PopName();
                            Render.Impl.PushName((uint)(j * 2 + 1));
                            Render.Impl.DrawLine3d(rSolid.GetEdgeVertex(j * 2) + directionVector * (3 * edgeLength / 4), rSolid.GetEdgeVertex(j * 2 + 1));
                            Render.Impl.PopName();
                        }
                        Render.Impl.PopName();
                    }

                    // Face snap (group 6) only exists while a measurement is in progress. Each
                    // triangle is named by the position of its first index in the index list (0,
                    // 3, 6, ...), which GetPerpendicular3DCoord expects.
                    if (mMeasuringActive && mSnapsManager.IsSnapEnabled(SnapFlags.EdgePerpendicular))
                    {
                        Render.Impl.PushName(6);

                        List<uint> fullIndicesList = rSolid.GetSafeIndicesList();
                        for (int j = 0; j < fullIndicesList.Count(); j += 3)
                        {
                            Render.Impl.PushName((uint)j);
                            Render.Impl.BeginPrimitive(RenderConst.PrimitiveType.Tris);
                            Vector3 tmp = rSolid.GetVertexPos(fullIndicesList[j]);
                            Render.Impl.Vertex3(tmp.X, tmp.Y, tmp.Z);
                            tmp = rSolid.GetVertexPos(fullIndicesList[j + 1]);
                            Render.Impl.Vertex3(tmp.X, tmp.Y, tmp.Z);
                            tmp = rSolid.GetVertexPos(fullIndicesList[j + 2]);
                            Render.Impl.Vertex3(tmp.X, tmp.Y, tmp.Z);
                            Render.Impl.EndPrimitive();
                            Render.Impl.PopName();
                        }

                        Render.Impl.PopName();
                    }

                    Render.Impl.PopName();


                }
                Render.Impl.PopName();



            }
            Render.Impl.PopMatrix();
        }
        /// <summary>
        /// Snapping handler for mouse move during a measurement. It walks the name hierarchy from
        /// Custom_PickDrawEvent, choosing the nearest hit at each level, and moves only
        /// mMeasureDragPos. The start point and mMeasuringActive are left unchanged. Model hits and
        /// unmatched groups change nothing.
        /// </summary>
        private void Custom_PickResultMoveEvent(PickResultEventArgs eventArgs)
        {

            PickResult results = eventArgs.PickResult;

            CamSolids camSolids = this.mCamControl.SolidUpdater;
            if (results.Children.Count > 0 && camSolids != null)
            {
                results = results.Children[0];
                int solidIndex;
                solidIndex = results.GetMinDepthChild();//Compute the minimum depth among all the objects hit

                // A plate index outside the current plate list, or -1 for no hit, is ignored.
                if (solidIndex != -1 && solidIndex < camSolids.RendrablePlates.Count)
                {
                    RenderableSolid solidLeaf = camSolids.RendrablePlates[solidIndex].RenderableSolid;
                    if (solidLeaf != null)
                    {
                        results = results.Children[solidIndex];
                        int snapTypeIndex;

                        snapTypeIndex = results.GetMinDepthChild();
                        SnapGroupType type = (SnapGroupType)(snapTypeIndex);

                        switch (type)
                        {
                            case SnapGroupType.Model:

                                break;
                            case SnapGroupType.Edge:
                                {
                                    int edgeIndex;

                                    // edgeIndex is the edge's first vertex index, and edgeOffset
                                    // is the segment start distance k; the snap is k units from
                                    // that vertex toward the other end.
                                    edgeIndex = results.GetMinDepthChild();
                                    results = results.Children[results.GetMinDepthChild()];
                                    int edgeOffset;
                                    edgeOffset = results.GetMinDepthChild();

                                    Vector3 directionVector = solidLeaf.GetEdgeVertex(edgeIndex + 1) - solidLeaf.GetEdgeVertex(edgeIndex);
                                    directionVector.Normalize();

                                    mMeasureDragPos = solidLeaf.GetEdgeVertex(edgeIndex) + directionVector * edgeOffset;
                                    CAM3DView.Invalidate();

                                }
                                break;
                            case SnapGroupType.Vertex:
                                {
                                    {
                                        uint vertexIndex;
                                        vertexIndex = (uint)results.GetMinDepthChild();
                                        mMeasureDragPos = solidLeaf.GetVertexPos(vertexIndex);
                                        CAM3DView.Invalidate();

                                    }
                                }
                                break;
                            case SnapGroupType.MidPoint:
                                {
                                    uint edgeIndex;
                                    edgeIndex = (uint)results.GetMinDepthChild();
                                    double edgeLength = (solidLeaf.GetEdgeVertex((int)edgeIndex * 2 + 1) - solidLeaf.GetEdgeVertex((int)edgeIndex * 2)).Length();
                                    Vector3 directionVector = solidLeaf.GetEdgeVertex((int)edgeIndex * 2 + 1) - solidLeaf.GetEdgeVertex((int)edgeIndex * 2);
                                    directionVector.Normalize();

                                    mMeasureDragPos = solidLeaf.GetEdgeVertex((int)edgeIndex * 2) + directionVector * (edgeLength / 2);
                                    CAM3DView.Invalidate();

                                }
                                break;
                            case SnapGroupType.Hole:
                                {

                                    {
                                        uint edgeIndex;
                                        edgeIndex = (uint)results.GetMinDepthChild();

                                        List<RenderableSolid> renderSolids = camSolids.RenderableSolidsHoles;
                                        Box bounds = renderSolids[(int)edgeIndex].GetBoundingBox(Matrix4.Identity);
                                        mMeasureDragPos = bounds.Centre;
                                        CAM3DView.Invalidate();

                                    }
                                }
                                break;
                            case SnapGroupType.End:
                                {
                                    {
                                        uint vertexIndex;
                                        vertexIndex = (uint)results.GetMinDepthChild();
                                        mMeasureDragPos = solidLeaf.GetEdgeVertex((int)(vertexIndex));
                                        CAM3DView.Invalidate();
                                    }
                                }
                                break;
                            case SnapGroupType.Face:
                                {
                                    uint vertexIndex;
                                    vertexIndex = (uint)results.GetMinDepthChild();
                                    // Face snap gives the foot of the perpendicular from the
                                    // measurement start onto the hit triangle's plane; without an
                                    // intersection the drag point keeps its last value.
                                    Vector3? position = GetPerpendicular3DCoord(solidLeaf, vertexIndex, mMeasureStartPos);
                                    if (position.HasValue)
                                    {
                                        mMeasureDragPos = position.Value;
                                    }
                                    CAM3DView.Invalidate();
                                }
                                break;
                        }

                    }
                }
            }

        }

        /// <summary>
        /// Snap group numbers; each value must match the number Custom_PickDrawEvent pushes for
        /// that group. Model (0) is the outermost name and is not handled as a snap.
        /// </summary>
        enum SnapGroupType
        {
            Model = 0,
            Edge,
            Vertex,
            MidPoint,
            Hole,
            End,
            Face
        };
        /// <summary>
        /// Unit normal of the triangle t1, t2, t3 from the cross product of its two edges out of
        /// t1; its sign follows the vertex winding.
        /// </summary>
        Vector3 GetTriangleNormal(Vector3 t1, Vector3 t2, Vector3 t3)
        {

            // Get cross product of vectors        
            Vector3 u = t2 - t1;
            Vector3 v = t3 - t1;
            Vector3 normal = CrossProduct(u, v);
            normal.Normalize();
            return normal;
        }
        /// <summary>
        /// Standard 3D cross product; for example (1,0,0) × (0,1,0) gives (0,0,1).
        /// </summary>
        private Vector3 CrossProduct(Vector3 one, Vector3 two)
        {
            double x = one.Y * two.Z - two.Y * one.Z;
            double y = one.Z * two.X - two.Z * one.X;
            double z = one.X * two.Y - two.X * one.Y;
            return new Vector3(x, y, z);
        }
        /// <summary>
        /// Returns the foot of the perpendicular from startpoint onto the plane of the triangle
        /// of the given plate solid whose first index is at startingindices. Returns null when
        /// there is no intersection.
        /// </summary>
        Vector3? GetPerpendicular3DCoord(RenderableSolid rSolid, uint startingindices, Vector3 startpoint)
        {
            // startingindices indexes the triangle list itself, so the triangle's vertices are
            // entries startingindices to startingindices+2 of that list.
            List<uint> fullIndicesList = rSolid.GetSafeIndicesList();

            Vector3 t1 = rSolid.GetVertexPos(fullIndicesList[(int)startingindices]);
            Vector3 t2 = rSolid.GetVertexPos(fullIndicesList[(int)startingindices + 1]);
            Vector3 t3 = rSolid.GetVertexPos(fullIndicesList[(int)startingindices + 2]);
            Vector3 normal = GetTriangleNormal(t1, t2, t3);
            Plane plane = new Plane(t1, t2, t3);

            // The ray runs from startpoint along the plane normal, so the intersection parameter
            // places the returned point where startpoint projects onto the plane; the intersection
            // point from GetIntersection is not used.
            Ray ray = new Ray(startpoint, normal);
            double rayParameter;
            Vector3 result;
            if (plane.GetIntersection(ray, out result, out rayParameter))
            {
                return startpoint + rayParameter * normal;
            }
            return null;

        }
        /// <summary>
        /// Left-clicks with the measuring tool set the measurement start and then its end. With
        /// snaps enabled the click runs a custom pick that Custom_PickResultEvent resolves;
        /// otherwise it takes a plain depth pick under the cursor. Clicks that hit nothing leave
        /// the state unchanged.
        /// </summary>
        private void CAM3DView_MouseDown(object sender, MouseEventArgs e)
        {
            Point loc;
            loc = new Point(e.X, e.Y);

            // Pick coordinates have their origin at the bottom of the view, so Y is flipped.
            // Example: in a 600-high view a click at y=100 picks at y=500.
            loc.Y = CAM3DView.ClientRectangle.Height - loc.Y;

            if (mMeasureToolEnabled && e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (mSnapsManager.EnabledSnaps != SnapFlags.None)
                {
                    // Snap candidates within 15 pixels of the cursor in each direction are hit.
                    Vector2 maxTolerance = new Vector2(15, 15);
                    CAM3DView.CustomPick(new Vector2(loc.X, loc.Y), maxTolerance, Custom_PickDrawEvent, Custom_PickResultEvent);

                    return;
                }
                else
                {
                    Vector3? location = CAM3DView.Pick(new Vector2(loc.X, loc.Y),
                        View3DControl.PickType.Travelling);
                    if (location != null)
                    {
                        // Adjusting for the rotation of the Piece
                        Matrix4 transform = Matrix4.Identity;
                        // The world pick is rotated -90° about X before storing. DrawArrow later
                        // multiplies stored positions by StandardPieceRotation, and snap results
                        // are already in the unrotated frame used by Custom_PickDrawEvent.
                        Matrix3 xyRotation = Matrix3.EulerAnglesXYZ(-Math.PI / 2.0, 0.0, 0.0);
                        transform.Matrix3 = transform.Matrix3 * xyRotation;
                        if (mMeasuringActive == false)
                        {
                            // The first click sets the start and also the end, so a stale end from
                            // an earlier measurement is overwritten; the second click sets the end
                            // and stops measuring.
                            mMeasureStartPos = transform * (Vector3)location;
                            mMeasuringActive = true;
                            mMeasureEndPos = transform * (Vector3)location;
                        }
                        else
                        {
                            mMeasureEndPos = transform * (Vector3)location;
                            mMeasuringActive = false;
                        }

                        CAM3DView.Invalidate();

                    }
                }
            }
        }

        private void CAM3DView_MouseUp(object sender, MouseEventArgs e)
        {
            this.mShowFaceLabels = false;
        }

        /// <summary>
        /// While a measurement is in progress the drag point follows the cursor, through a plain
        /// pick or through a snapping custom pick. A left-button drag also sets mShowFaceLabels and
        /// applies whichever of pan, zoom or rotate is enabled by its flag.
        /// </summary>
        private void CAM3DView_MouseMove(object sender, MouseEventArgs e)
        {
            if (mMeasureToolEnabled && mMeasuringActive)
            { 
                if (mSnapsManager.EnabledSnaps == SnapFlags.None)
                {
                    Point mousePos2D = new Point(e.X, e.Y);
                    Rectangle clientRectangle = this.CAM3DView.ClientRectangle;
                    mousePos2D.Y = clientRectangle.Height - mousePos2D.Y;

                    Vector3? location = CAM3DView.Pick(new Vector2(mousePos2D.X, mousePos2D.Y),
                            View3DControl.PickType.Travelling);
                    if (location != null)
                    {
                        
                        // Adjusting for the rotation of the Piece
                        Matrix4 transform = Matrix4.Identity;
                        Matrix3 xyRotation = Matrix3.EulerAnglesXYZ(-Math.PI / 2.0, 0.0, 0.0);
                        transform.Matrix3 = transform.Matrix3 * xyRotation;
                        mMeasureDragPos = transform * (Vector3)location;
                        CAM3DView.Invalidate();

                    }
                }
                else
                {
                    // Compute snap
                    System.Drawing.Point loc;
                    loc = new System.Drawing.Point(e.X, e.Y);
                    Rectangle clientRectangle = this.CAM3DView.ClientRectangle;
                    loc.Y = clientRectangle.Height - loc.Y;
                    // Runs a custom pick whose result goes to Custom_PickResultMoveEvent, which
                    // moves only the drag point.
                    PickPosition(loc);

                }

            }

            // Handle Zoom, Pan and Rotate in mouse move only when enabled through options
            if (e.Button == MouseButtons.Left)
            {
                this.mShowFaceLabels = true;
                if (mMoveToolEnabled)
                {
                    CAM3DView.Camera.Pan(new Point(e.X, e.Y), this.CAM3DView.ClientRectangle);
                }
                if (mZoomToolEnabled)
                {
                    CAM3DView.Camera.Zoom(e.Y, this.CAM3DView.ClientRectangle.Height);
                }
                if (mRotateToolEnabled)
                {
                    CAM3DView.Camera.Rotate(new Point(e.X, e.Y), this.CAM3DView.ClientRectangle);
                }
            }
        }

        /// <summary>
        /// Snapping handler for mouse-down. It walks the same hierarchy as
        /// Custom_PickResultMoveEvent, but each snap toggles measuring: the first hit sets
        /// mMeasureStartPos and starts measuring, and the next hit sets mMeasureEndPos and stops
        /// it.
        /// </summary>
        private void Custom_PickResultEvent(PickResultEventArgs eventArgs)
        {
            PickResult results = eventArgs.PickResult;
            CamSolids camSolids = this.mCamControl.SolidUpdater;
            if (results.Children.Count > 0 && camSolids != null)
            {
                results = results.Children[0];
                int solidIndex;
                solidIndex = results.GetMinDepthChild();//Compute the minimum depth among all the objects hit

                if (solidIndex != -1 && solidIndex < camSolids.RendrablePlates.Count)
                {
                    RenderableSolid solidLeaf = camSolids.RendrablePlates[solidIndex].RenderableSolid;
                    if (solidLeaf != null)
                    {
                        results = results.Children[solidIndex];
                        int snapTypeIndex;

                        snapTypeIndex = results.GetMinDepthChild();
                        SnapGroupType type = (SnapGroupType)(snapTypeIndex);

                        switch (type)
                        {
                            case SnapGroupType.Model:

                                break;
                            case SnapGroupType.Edge:
                                {
                                    int edgeIndex;

                                    edgeIndex = results.GetMinDepthChild();
                                    results = results.Children[results.GetMinDepthChild()];
                                    int edgeOffset;
                                    edgeOffset = results.GetMinDepthChild();
                                    Vector3 directionVector = solidLeaf.GetEdgeVertex(edgeIndex + 1) - solidLeaf.GetEdgeVertex(edgeIndex);
                                    directionVector.Normalize();

                                    if (mMeasuringActive == false)
                                    {
                                        mMeasureStartPos = solidLeaf.GetEdgeVertex(edgeIndex) + directionVector * (edgeOffset);

                                        mMeasuringActive = true;
                                    }
                                    else
                                    {
                                        mMeasureEndPos = solidLeaf.GetEdgeVertex(edgeIndex) + directionVector * (edgeOffset);

                                        mMeasuringActive = false;
                                    }
                                    CAM3DView.Invalidate();

                                }
                                break;
                            case SnapGroupType.Vertex:
                                {
                                    {
                                        uint vertexIndex;
                                        vertexIndex = (uint)results.GetMinDepthChild();
                                        if (mMeasuringActive == false)
                                        {

                                            mMeasureStartPos = solidLeaf.GetVertexPos(vertexIndex);
                                            mMeasuringActive = true;
                                        }
                                        else
                                        {
                                            mMeasureEndPos = solidLeaf.GetVertexPos(vertexIndex);
                                            mMeasuringActive = false;
                                        }
                                        CAM3DView.Invalidate();

                                    }
                                }
                                break;
                            case SnapGroupType.MidPoint:
                                {
                                    uint edgeIndex;
                                    edgeIndex = (uint)results.GetMinDepthChild();
                                    double edgeLength = (solidLeaf.GetEdgeVertex((int)edgeIndex * 2 + 1) - solidLeaf.GetEdgeVertex((int)edgeIndex * 2)).Length();
                                    Vector3 directionVector = solidLeaf.GetEdgeVertex((int)edgeIndex * 2 + 1) - solidLeaf.GetEdgeVertex((int)edgeIndex * 2);
                                    directionVector.Normalize();

                                    if (mMeasuringActive == false)
                                    {
                                        mMeasureStartPos = solidLeaf.GetEdgeVertex((int)edgeIndex * 2) + directionVector * (edgeLength / 2);
                                        mMeasuringActive = true;
                                    }
                                    else
                                    {
                                        mMeasureEndPos = solidLeaf.GetEdgeVertex((int)edgeIndex * 2) + directionVector * (edgeLength / 2);
                                        mMeasuringActive = false;

                                    }
                                    CAM3DView.Invalidate();


                                }
                                break;
                            case SnapGroupType.Hole:
                                {

                                    {
                                        uint edgeIndex;
                                        edgeIndex = (uint)results.GetMinDepthChild();

                                        List<RenderableSolid> renderSolids = camSolids.RenderableSolidsHoles;
                                        Box bounds = renderSolids[(int)edgeIndex].GetBoundingBox(Matrix4.Identity);

                                        if (mMeasuringActive == false)
                                        {
                                            mMeasureStartPos = bounds.Centre;
                                            mMeasuringActive = true;
                                        }
                                        else
                                        {
                                            mMeasureEndPos = bounds.Centre;

                                            mMeasuringActive = false;

                                        }
                                        CAM3DView.Invalidate();

                                    }
                                }
                                break;
                            case SnapGroupType.End:
                                {
                                    {
                                        uint vertexIndex;
                                        vertexIndex = (uint)results.GetMinDepthChild();
                                        if (mMeasuringActive == false)
                                        {

                                            mMeasureStartPos = solidLeaf.GetEdgeVertex((int)(vertexIndex));
                                            mMeasuringActive = true;
                                        }
                                        else
                                        {
                                            mMeasureEndPos = (solidLeaf.GetEdgeVertex((int)(vertexIndex)));
                                            mMeasuringActive = false;
                                        }
                                        CAM3DView.Invalidate();
                                    }
                                }
                                break;
                            case SnapGroupType.Face:
                                {
                                    uint vertexIndex;
                                    vertexIndex = (uint)results.GetMinDepthChild();
                                    // A face snap only finishes a measurement, using the start
                                    // point; when not measuring, or when the projection fails,
                                    // state is unchanged but the view is still redrawn.
                                    Vector3? position = GetPerpendicular3DCoord(solidLeaf, vertexIndex, mMeasureStartPos);
                                    if (mMeasuringActive && position.HasValue)
                                    {
                                        mMeasureEndPos = position.Value;
                                        mMeasuringActive = false;
                                    }
                                    CAM3DView.Invalidate();
                                }
                                break;
                        }

                    }
                }
            }
        }




        /// <summary>
        /// Custom pick with a 15-pixel tolerance at a point already in bottom-origin pick
        /// coordinates, resolved by the move handler.
        /// </summary>
        private void PickPosition(System.Drawing.Point pickPoint)
        {
            Vector2 maxTolerance = new Vector2(15, 15);
            CAM3DView.CustomPick(new Vector2(pickPoint.X, pickPoint.Y), maxTolerance, Custom_PickDrawEvent, Custom_PickResultMoveEvent);
        }

        /// <summary>
        /// Supplies the world location for Travelling picks, the type requested by the non-snapping
        /// measuring paths, from the nearest hit depth; other pick types are left alone.
        /// </summary>
        private void CAM3DView_PickResultEvent(PickResultEventArgs eventArgs)
        {
            View3DControl.PickType pickType = eventArgs.PickType;
            switch (pickType)
            {

                case View3DControl.PickType.Travelling:
                    eventArgs.PickLocation = this.CAM3DView.Camera.GetWorldPickPosition(eventArgs.PickResult.MinDepth);
                    break;
            }


        }

        /// <summary>
        /// Draws every plate under the single name 1 with the piece rotation, as pick geometry for
        /// ordinary depth picks.
        /// </summary>
        private void CAM3DView_PickDrawEvent()
        {
            CamSolids camSolids = this.mCamControl.SolidUpdater;
            if (camSolids != null)
            {
                for (int i = 0; i < camSolids.RendrablePlates.Count; i++)
                {
                    RenderableSolid rSolid = camSolids.RendrablePlates[i].RenderableSolid;
                    if (rSolid != null)
                    {
                        Render.Impl.PushName((uint)(1));
                        rSolid.Draw(PieceTransformations.StandardPieceRotation, Color.Black, Color.Empty);
                        Render.Impl.PopName();

                    }
                }

            }
        }

        /// <summary>
        /// Keeps the holes grid editable only on the 2D tab when a piece is loaded. When a piece
        /// exists, switching to 3D makes sure the solids' B-reps are current, and the parent
        /// CamForm's tool buttons are enabled only on the 2D tab.
        /// </summary>
        private void DisplaysTab_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {

            // 3D doesn't allow modification

            bool is3DTab = IsTab3DView(e.Tab);
            bool noPieceView = (this.mCamControl.PieceView == null);

            this.mHolesViewControl.SetGridEditability(is3DTab ? false : !noPieceView);

            if (!noPieceView)
            {
                if (is3DTab)
                {
                    CamSolids camSolids = this.mCamControl.SolidUpdater;
                    if (camSolids != null)
                    {
                        camSolids.EnsureBRepsAreCurrent();
                    }
                }

                CamForm camForm = this.ParentForm as CamForm;
                if (camForm != null)
                {
                    camForm.UpdateToolButtonsEnability(is3DTab ? false : !noPieceView);
                }
            }
        }

        /// <summary>
        /// The 3D tab is recognised by its key "3D"; a null tab counts as not 3D.
        /// </summary>
        private static bool IsTab3DView(UltraTab tab)
        {
            if (tab != null)
            {
                string key = tab.Key;

                return key == "3D";
            }
            return false;
        }

        /// <summary>
        /// Subscribed in InitializeComponent but empty, so every dock change goes ahead unaltered.
        /// </summary>
        private void mDockManager_BeforeDockChange(object sender, BeforeDockChangeEventArgs e)
        {
        }

        /// <summary>
        /// Disposes the designer component container, which owns the dock manager, then the base
        /// control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CamContainerControl));
            Infragistics.Win.UltraWinDock.DockAreaPane dockAreaPane4 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedBottom, new System.Guid("6a084c44-4d96-4e67-83c1-98d91eded7a3"));
            Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPane1 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("cdc526ed-d71d-4cdf-8b42-56e5c6ef95f0"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("6a084c44-4d96-4e67-83c1-98d91eded7a3"), -1);
            Infragistics.Win.UltraWinDock.DockAreaPane dockAreaPane1 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedLeft, new System.Guid("a2db6a6a-1e9d-4aaa-83e0-59e44024db5c"));
            Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPane2 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("9adc02bb-7e60-46a7-9623-62343ebcb71e"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("a2db6a6a-1e9d-4aaa-83e0-59e44024db5c"), -1);
            Infragistics.Win.UltraWinDock.DockAreaPane dockAreaPane3 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedRight, new System.Guid("40fe3e25-805b-4ed3-b772-7b1201710dae"));
            Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPane3 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("18c8ba62-9447-4535-a0af-dc8c269b7c4c"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("40fe3e25-805b-4ed3-b772-7b1201710dae"), -1);
            Infragistics.Win.UltraWinDock.DockAreaPane dockAreaPane5 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedRight, new System.Guid("ef5b7e4c-2786-426f-af91-967e7e860b17"));
            Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPane4 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("0ed067db-75f7-48f2-9cea-e4df2469bf86"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("ef5b7e4c-2786-426f-af91-967e7e860b17"), -1);
            Infragistics.Win.UltraWinDock.DockAreaPane dockAreaPane6 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedRight, new System.Guid("8012b2a8-d3e0-4517-ade7-d884b102435b"));
            Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPane5 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("65ec160d-2823-4f21-8db2-9d4a599c341c"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("8012b2a8-d3e0-4517-ade7-d884b102435b"), -1);
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.mHolesViewControl = new TALLENEX.Applications.Cam.Controls.HolesViewControl();
            this.mCamPropertiesControl = new TALLENEX.Applications.Cam.Controls.CamPropertiesControl();
            this.mCopeEditControl = new TALLENEX.Applications.Cam.Controls.CopeEditControl();
            this.mChopExtendControl = new TALLENEX.Applications.Cam.Controls.ChopExtendControl();
            this.mHoleEditControl = new TALLENEX.Applications.Cam.Controls.HoleEditControl();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.mCamControl = new TALLENEX.Applications.Cam.Controls.CamControl();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.mDockManager = new Infragistics.Win.UltraWinDock.UltraDockManager(this.components);
            this._CamContainerControlUnpinnedTabAreaLeft = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._CamContainerControlUnpinnedTabAreaRight = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._CamContainerControlUnpinnedTabAreaTop = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._CamContainerControlUnpinnedTabAreaBottom = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._CamContainerControlAutoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
            this.windowDockingArea1 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
            this.dockableWindow4 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.dockableWindow1 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.windowDockingArea3 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
            this.dockableWindow2 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.dockableWindow3 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.DisplaysTab = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.windowDockingArea2 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
            this.windowDockingArea4 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
            this.windowDockingArea5 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
            this.dockableWindow5 = new Infragistics.Win.UltraWinDock.DockableWindow();
            this.ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mDockManager)).BeginInit();
            this.windowDockingArea1.SuspendLayout();
            this.dockableWindow4.SuspendLayout();
            this.dockableWindow1.SuspendLayout();
            this.windowDockingArea3.SuspendLayout();
            this.dockableWindow2.SuspendLayout();
            this.dockableWindow3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DisplaysTab)).BeginInit();
            this.DisplaysTab.SuspendLayout();
            this.windowDockingArea2.SuspendLayout();
            this.windowDockingArea4.SuspendLayout();
            this.windowDockingArea5.SuspendLayout();
            this.dockableWindow5.SuspendLayout();
            this.SuspendLayout();
            // 
            // mHolesViewControl
            // 
            this.mHolesViewControl.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.mHolesViewControl, "mHolesViewControl");
            this.mHolesViewControl.CamControl = null;
            this.mHolesViewControl.ContextHelpID = 0;
            this.mHolesViewControl.FormBackgroundStyle = TALLENEX.Shared.Controls.BaseControls.BaseControl.BackgroundStyle.Painted;
            this.mHolesViewControl.Name = "mHolesViewControl";
            this.mHolesViewControl.ResetGridLayoutsVisible = false;
            this.mHolesViewControl.TransparentBackground = false;
            // 
            // mCamPropertiesControl
            // 
            this.mCamPropertiesControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            resources.ApplyResources(this.mCamPropertiesControl, "mCamPropertiesControl");
            this.mCamPropertiesControl.CamControl = null;
            this.mCamPropertiesControl.ContextHelpID = 0;
            this.mCamPropertiesControl.FormBackgroundStyle = TALLENEX.Shared.Controls.BaseControls.BaseControl.BackgroundStyle.Basic;
            this.mCamPropertiesControl.Name = "mCamPropertiesControl";
            this.mCamPropertiesControl.PropertiesChanged = false;
            this.mCamPropertiesControl.TransparentBackground = false;
            // 
            // mCopeEditControl
            // 
            this.mCopeEditControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            resources.ApplyResources(this.mCopeEditControl, "mCopeEditControl");
            this.mCopeEditControl.CamControl = null;
            this.mCopeEditControl.ContextHelpID = 0;
            this.mCopeEditControl.FormBackgroundStyle = TALLENEX.Shared.Controls.BaseControls.BaseControl.BackgroundStyle.Basic;
            this.mCopeEditControl.Name = "mCopeEditControl";
            this.mCopeEditControl.TransparentBackground = false;
            // 
            // mChopExtendControl
            // 
            this.mChopExtendControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            resources.ApplyResources(this.mChopExtendControl, "mChopExtendControl");
            this.mChopExtendControl.CamControl = null;
            this.mChopExtendControl.ContextHelpID = 0;
            this.mChopExtendControl.FormBackgroundStyle = TALLENEX.Shared.Controls.BaseControls.BaseControl.BackgroundStyle.Basic;
            this.mChopExtendControl.Name = "mChopExtendControl";
            this.mChopExtendControl.TransparentBackground = false;
            // 
            // mHoleEditControl
            // 
            this.mHoleEditControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            resources.ApplyResources(this.mHoleEditControl, "mHoleEditControl");
            this.mHoleEditControl.CamControl = null;
            this.mHoleEditControl.ContextHelpID = 0;
            this.mHoleEditControl.FormBackgroundStyle = TALLENEX.Shared.Controls.BaseControls.BaseControl.BackgroundStyle.Basic;
            this.mHoleEditControl.HoleGroupProperties = null;
            this.mHoleEditControl.Name = "mHoleEditControl";
            this.mHoleEditControl.TransparentBackground = false;
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.mCamControl);
            resources.ApplyResources(this.ultraTabPageControl1, "ultraTabPageControl1");
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            // 
            // mCamControl
            // 
            this.mCamControl.AllowDrop = true;
            this.mCamControl.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.mCamControl, "mCamControl");
            this.mCamControl.ImperialPrecision = 16;
            this.mCamControl.Mode = TALLENEX.Applications.Cam.Controls.DisplayMode.StruCad;
            this.mCamControl.Name = "mCamControl";
            this.mCamControl.PieceView = null;
            this.mCamControl.UndoManager = null;
            this.mCamControl.Units = TALLENEX.Shared.Utility.UnitsOfMeasurement.Imperial;
            this.mCamControl.ViewOffset = ((System.Drawing.PointF)(resources.GetObject("mCamControl.ViewOffset")));
            this.mCamControl.ViewOnlyMode = false;
            this.mCamControl.ViewScale = 0.1279632F;
            // 
            // ultraTabPageControl2
            // 
            resources.ApplyResources(this.ultraTabPageControl2, "ultraTabPageControl2");
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            // 
            // mDockManager
            // 
            this.mDockManager.AnimationEnabled = false;
            this.mDockManager.BorderStyleUnpinnedTabArea = Infragistics.Win.UIElementBorderStyle.Solid;
            this.mDockManager.CaptionButtonStyle = Infragistics.Win.UIElementButtonStyle.ButtonSoftFill;
            this.mDockManager.CaptionStyle = Infragistics.Win.UltraWinDock.CaptionStyle.Office2007;
            this.mDockManager.CompressUnpinnedTabs = false;
            dockAreaPane4.ChildPaneStyle = Infragistics.Win.UltraWinDock.ChildPaneStyle.HorizontalSplit;
            dockAreaPane4.DockedBefore = new System.Guid("a2db6a6a-1e9d-4aaa-83e0-59e44024db5c");
            dockableControlPane1.Control = this.mHolesViewControl;
            dockableControlPane1.OriginalControlBounds = new System.Drawing.Rectangle(337, 159, 439, 326);
            dockableControlPane1.Size = new System.Drawing.Size(100, 100);
            resources.ApplyResources(dockableControlPane1, "dockableControlPane1");
            dockAreaPane4.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            dockableControlPane1});
            dockAreaPane4.Size = new System.Drawing.Size(850, 113);
            dockAreaPane1.ChildPaneStyle = Infragistics.Win.UltraWinDock.ChildPaneStyle.HorizontalSplit;
            dockAreaPane1.DockedBefore = new System.Guid("40fe3e25-805b-4ed3-b772-7b1201710dae");
            dockableControlPane2.Control = this.mCamPropertiesControl;
            dockableControlPane2.OriginalControlBounds = new System.Drawing.Rectangle(88, 45, 276, 347);
            dockableControlPane2.Size = new System.Drawing.Size(100, 100);
            resources.ApplyResources(dockableControlPane2, "dockableControlPane2");
            dockAreaPane1.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            dockableControlPane2});
            dockAreaPane1.Size = new System.Drawing.Size(250, 367);
            dockAreaPane3.Closed = true;
            dockAreaPane3.DockedBefore = new System.Guid("ef5b7e4c-2786-426f-af91-967e7e860b17");
            dockableControlPane3.Control = this.mCopeEditControl;
            dockableControlPane3.OriginalControlBounds = new System.Drawing.Rectangle(163, 179, 286, 455);
            dockableControlPane3.Size = new System.Drawing.Size(100, 100);
            resources.ApplyResources(dockableControlPane3, "dockableControlPane3");
            dockAreaPane3.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            dockableControlPane3});
            dockAreaPane3.Size = new System.Drawing.Size(260, 367);
            dockAreaPane5.DockedBefore = new System.Guid("8012b2a8-d3e0-4517-ade7-d884b102435b");
            dockableControlPane4.Control = this.mChopExtendControl;
            dockableControlPane4.OriginalControlBounds = new System.Drawing.Rectangle(486, 3, 276, 355);
            dockableControlPane4.Size = new System.Drawing.Size(100, 100);
            resources.ApplyResources(dockableControlPane4, "dockableControlPane4");
            dockAreaPane5.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            dockableControlPane4});
            dockAreaPane5.Size = new System.Drawing.Size(95, 367);
            dockAreaPane6.ChildPaneStyle = Infragistics.Win.UltraWinDock.ChildPaneStyle.HorizontalSplit;
            dockableControlPane5.Control = this.mHoleEditControl;
            dockableControlPane5.OriginalControlBounds = new System.Drawing.Rectangle(207, 201, 286, 580);
            dockableControlPane5.Size = new System.Drawing.Size(100, 100);
            resources.ApplyResources(dockableControlPane5, "dockableControlPane5");
            dockAreaPane6.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            dockableControlPane5});
            dockAreaPane6.Size = new System.Drawing.Size(95, 367);
            this.mDockManager.DockAreas.AddRange(new Infragistics.Win.UltraWinDock.DockAreaPane[] {
            dockAreaPane4,
            dockAreaPane1,
            dockAreaPane3,
            dockAreaPane5,
            dockAreaPane6});
            this.mDockManager.DragIndicatorStyle = Infragistics.Win.UltraWinDock.DragIndicatorStyle.RoundedArrows;
            this.mDockManager.DragWindowStyle = Infragistics.Win.UltraWinDock.DragWindowStyle.SolidDrag;
            this.mDockManager.HostControl = this;
            this.mDockManager.ShowCloseButton = false;
            this.mDockManager.ShowMenuButton = Infragistics.Win.DefaultableBoolean.False;
            this.mDockManager.UnpinnedTabStyle = Infragistics.Win.UltraWinTabs.TabStyle.Office2007Ribbon;
            this.mDockManager.WindowStyle = Infragistics.Win.UltraWinDock.WindowStyle.Office2007;
            this.mDockManager.BeforeDockChange += new Infragistics.Win.UltraWinDock.BeforeDockChangeEventHandler(this.mDockManager_BeforeDockChange);
            // 
            // _CamContainerControlUnpinnedTabAreaLeft
            // 
            resources.ApplyResources(this._CamContainerControlUnpinnedTabAreaLeft, "_CamContainerControlUnpinnedTabAreaLeft");
            this._CamContainerControlUnpinnedTabAreaLeft.Name = "_CamContainerControlUnpinnedTabAreaLeft";
            this._CamContainerControlUnpinnedTabAreaLeft.Owner = this.mDockManager;
            // 
            // _CamContainerControlUnpinnedTabAreaRight
            // 
            resources.ApplyResources(this._CamContainerControlUnpinnedTabAreaRight, "_CamContainerControlUnpinnedTabAreaRight");
            this._CamContainerControlUnpinnedTabAreaRight.Name = "_CamContainerControlUnpinnedTabAreaRight";
            this._CamContainerControlUnpinnedTabAreaRight.Owner = this.mDockManager;
            // 
            // _CamContainerControlUnpinnedTabAreaTop
            // 
            resources.ApplyResources(this._CamContainerControlUnpinnedTabAreaTop, "_CamContainerControlUnpinnedTabAreaTop");
            this._CamContainerControlUnpinnedTabAreaTop.Name = "_CamContainerControlUnpinnedTabAreaTop";
            this._CamContainerControlUnpinnedTabAreaTop.Owner = this.mDockManager;
            // 
            // _CamContainerControlUnpinnedTabAreaBottom
            // 
            resources.ApplyResources(this._CamContainerControlUnpinnedTabAreaBottom, "_CamContainerControlUnpinnedTabAreaBottom");
            this._CamContainerControlUnpinnedTabAreaBottom.Name = "_CamContainerControlUnpinnedTabAreaBottom";
            this._CamContainerControlUnpinnedTabAreaBottom.Owner = this.mDockManager;
            // 
            // _CamContainerControlAutoHideControl
            // 
            resources.ApplyResources(this._CamContainerControlAutoHideControl, "_CamContainerControlAutoHideControl");
            this._CamContainerControlAutoHideControl.Name = "_CamContainerControlAutoHideControl";
            this._CamContainerControlAutoHideControl.Owner = this.mDockManager;
            // 
            // windowDockingArea1
            // 
            this.windowDockingArea1.Controls.Add(this.dockableWindow4);
            resources.ApplyResources(this.windowDockingArea1, "windowDockingArea1");
            this.windowDockingArea1.Name = "windowDockingArea1";
            this.windowDockingArea1.Owner = this.mDockManager;
            // 
            // dockableWindow4
            // 
            this.dockableWindow4.Controls.Add(this.mHolesViewControl);
            resources.ApplyResources(this.dockableWindow4, "dockableWindow4");
            this.dockableWindow4.Name = "dockableWindow4";
            this.dockableWindow4.Owner = this.mDockManager;
            // 
            // dockableWindow1
            // 
            this.dockableWindow1.Controls.Add(this.mCamPropertiesControl);
            resources.ApplyResources(this.dockableWindow1, "dockableWindow1");
            this.dockableWindow1.Name = "dockableWindow1";
            this.dockableWindow1.Owner = this.mDockManager;
            // 
            // windowDockingArea3
            // 
            this.windowDockingArea3.Controls.Add(this.dockableWindow1);
            resources.ApplyResources(this.windowDockingArea3, "windowDockingArea3");
            this.windowDockingArea3.Name = "windowDockingArea3";
            this.windowDockingArea3.Owner = this.mDockManager;
            // 
            // dockableWindow2
            // 
            this.dockableWindow2.Controls.Add(this.mCopeEditControl);
            resources.ApplyResources(this.dockableWindow2, "dockableWindow2");
            this.dockableWindow2.Name = "dockableWindow2";
            this.dockableWindow2.Owner = this.mDockManager;
            // 
            // dockableWindow3
            // 
            this.dockableWindow3.Controls.Add(this.mChopExtendControl);
            resources.ApplyResources(this.dockableWindow3, "dockableWindow3");
            this.dockableWindow3.Name = "dockableWindow3";
            this.dockableWindow3.Owner = this.mDockManager;
            // 
            // DisplaysTab
            // 
            this.DisplaysTab.Controls.Add(this.ultraTabSharedControlsPage1);
            this.DisplaysTab.Controls.Add(this.ultraTabPageControl1);
            this.DisplaysTab.Controls.Add(this.ultraTabPageControl2);
            resources.ApplyResources(this.DisplaysTab, "DisplaysTab");
            this.DisplaysTab.Name = "DisplaysTab";
            this.DisplaysTab.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.DisplaysTab.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Office2007Ribbon;
            ultraTab1.Key = "2D";
            ultraTab1.TabPage = this.ultraTabPageControl1;
            resources.ApplyResources(ultraTab1, "ultraTab1");
            ultraTab1.ForceApplyResources = "";
            ultraTab2.Key = "3D";
            ultraTab2.TabPage = this.ultraTabPageControl2;
            resources.ApplyResources(ultraTab2, "ultraTab2");
            ultraTab2.ForceApplyResources = "";
            this.DisplaysTab.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
            this.DisplaysTab.TabsPerRow = 2;
            this.DisplaysTab.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.DisplaysTab_SelectedTabChanged);
            // 
            // ultraTabSharedControlsPage1
            // 
            resources.ApplyResources(this.ultraTabSharedControlsPage1, "ultraTabSharedControlsPage1");
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            // 
            // windowDockingArea2
            // 
            this.windowDockingArea2.Controls.Add(this.dockableWindow2);
            resources.ApplyResources(this.windowDockingArea2, "windowDockingArea2");
            this.windowDockingArea2.Name = "windowDockingArea2";
            this.windowDockingArea2.Owner = this.mDockManager;
            // 
            // windowDockingArea4
            // 
            this.windowDockingArea4.Controls.Add(this.dockableWindow3);
            resources.ApplyResources(this.windowDockingArea4, "windowDockingArea4");
            this.windowDockingArea4.Name = "windowDockingArea4";
            this.windowDockingArea4.Owner = this.mDockManager;
            // 
            // windowDockingArea5
            // 
            this.windowDockingArea5.Controls.Add(this.dockableWindow5);
            resources.ApplyResources(this.windowDockingArea5, "windowDockingArea5");
            this.windowDockingArea5.Name = "windowDockingArea5";
            this.windowDockingArea5.Owner = this.mDockManager;
            // 
            // dockableWindow5
            // 
            this.dockableWindow5.Controls.Add(this.mHoleEditControl);
            resources.ApplyResources(this.dockableWindow5, "dockableWindow5");
            this.dockableWindow5.Name = "dockableWindow5";
            this.dockableWindow5.Owner = this.mDockManager;
            // 
            // CamContainerControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._CamContainerControlAutoHideControl);
            this.Controls.Add(this.DisplaysTab);
            this.Controls.Add(this.windowDockingArea2);
            this.Controls.Add(this.windowDockingArea5);
            this.Controls.Add(this.windowDockingArea4);
            this.Controls.Add(this.windowDockingArea3);
            this.Controls.Add(this.windowDockingArea1);
            this.Controls.Add(this._CamContainerControlUnpinnedTabAreaTop);
            this.Controls.Add(this._CamContainerControlUnpinnedTabAreaBottom);
            this.Controls.Add(this._CamContainerControlUnpinnedTabAreaLeft);
            this.Controls.Add(this._CamContainerControlUnpinnedTabAreaRight);
            this.Name = "CamContainerControl";
            this.ultraTabPageControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mDockManager)).EndInit();
            this.windowDockingArea1.ResumeLayout(false);
            this.dockableWindow4.ResumeLayout(false);
            this.dockableWindow1.ResumeLayout(false);
            this.windowDockingArea3.ResumeLayout(false);
            this.dockableWindow2.ResumeLayout(false);
            this.dockableWindow3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DisplaysTab)).EndInit();
            this.DisplaysTab.ResumeLayout(false);
            this.windowDockingArea2.ResumeLayout(false);
            this.windowDockingArea4.ResumeLayout(false);
            this.windowDockingArea5.ResumeLayout(false);
            this.dockableWindow5.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

	
    }
}
