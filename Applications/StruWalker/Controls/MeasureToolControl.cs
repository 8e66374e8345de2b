/*
 * Turns the panel's check boxes, toolbar clicks and save controls into calls on a MeasureTool that
 * set its snap mask, measurement type, centre-of-gravity mode or auto-measure mode, and listens to
 * the tool's MeasureChanged, COGSelectedEvent and AutoMeasure_Complete events to update the panel.
 * MeasureChanged rebuilds the delta list from the measurement's points and Length, formatted in
 * the StruWalkerControl's current units, and keeps the last point-to-point delta in mDeltaVector
 * so a units change can redraw those rows. Three routines set which controls are usable:
 * EnableToolsBar for drawing, DisableToolsBar after a save, and SetAutoMeasureToolsbar while
 * auto-measure runs. SetMeasureToolButtons mirrors the tool's active type into the toolbar's check
 * states behind the cancelclick guard. Both save paths trim the name, call SaveGroup and then
 * ResetTools, and a model change resets the tool.
 */
using System;
using System.Linq;
using System.ComponentModel;
using Infragistics.Win.Misc;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinListView;
using TALLENEX.Shared.Controls;
using Geometry = global::TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Utility;
using TALLENEX.Applications.StruWalker.Controls.Measurements;
using Infragistics.Win.UltraWinToolbars;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Imports;
using TALLENEX.Shared.DatabaseAccess;

namespace TALLENEX.Applications.StruWalker.Controls
{
    
    /// <summary>
    /// Side panel that drives a MeasureTool: the snap and centre-of-gravity check boxes, the
    /// measurement-type toolbar, the delta list for the current measurement, and saving named
    /// groups. Most handlers dereference MeasureTool, so it must be set before the user can
    /// interact.
    /// </summary>
    public class MeasureToolControl : BaseToolControl
    {
        public MeasureToolControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Assigning null only stores the null: the list, the snaps and the subscriptions are all
        /// left as they were.
        /// </summary>
        public MeasureTool MeasureTool
        {
            get { return mMeasureTool; }
            set
            {
                // Handlers are attached each time a non-null tool is assigned, and none are
                // detached from a tool that was set earlier.
                mMeasureTool = value;
                if (mMeasureTool != null)
                {
                    mMeasureTool.MeasureChanged += MeasureTool_MeasureChangedEvent;

                    // Push the current check box state into the new tool so its snaps match what
                    // the panel shows.
                    mMeasureTool.Snaps = GetSnapFlags();

                    // Old rows are cleared, but mDeltaVector is not reset here, so a units change
                    // before the next MeasureChanged can still redraw the previous delta.
                    mDeltaListView.Items.Clear();
                    // COGSelectedEvent clears the centre-of-gravity boxes, and
                    // AutoMeasure_Complete restores the toolbar once auto-measure ends.
                    this.mMeasureTool.COGSelectedEvent +=COGSelected_Event;
                    this.mMeasureTool.AutoMeasure_Complete +=mMeasureTool_AutoMeasure_Complete;

                    
                }
            }
        }

        /// <summary>
        /// Raised only from the panel's Save button, after a successful save. The toolbar
        /// SaveMeasurement path does not raise it.
        /// </summary>
        public delegate void MeasurementStoredChangedDelegate(object o);
        /// <summary>
        /// Subscribers receive this control as the only argument.
        /// </summary>
        public event MeasurementStoredChangedDelegate MeasurementStoreedChanged;
        /// <summary>
        /// Full restart: clears all measurements, empties the save name, selects point-to-point,
        /// re-enables every tool and starts a new measurement.
        /// </summary>
        public void Reset()
        {
            // The control is fetched lazily from StruWalkerForm the first time Reset runs.
            if (this.mStruWalkerControl == null) { this.mStruWalkerControl = StruWalkerForm.StruWalkerControl; }
            this.mStruWalkerControl.CacheAllEntityColors();
            this.MeasureTool.ClearMeasurements();
            this.SaveNameText.Text = string.Empty;
            // EnableToolsBar, called next, checks the LineTool button, which matches the
            // point-to-point type set here.
            this.MeasureTool.MeasureToolActive = Measurement_Base.MeasurementType.PointToPoint;
            this.EnableToolsBar();
            // CreateNew runs only after the type is set to point-to-point and the tools are
            // enabled.
            this.MeasureTool.CreateNew();
        }

        /// <summary>
        /// Used after saving. Drawing tools, snaps and centre-of-gravity boxes are disabled; Edit,
        /// Delete, Auto Measure, Create New and Save stay enabled.
        /// </summary>
        public void ResetTools()
        {
            // DisableToolsBar then checks EditExisting, and the drawing buttons stay disabled
            // until Create New, Reset or AutoMeasure_Complete calls EnableToolsBar.
            this.MeasureTool.MeasureToolActive = Measurement_Base.MeasurementType.PointToPoint;
            this.DisableToolsBar();
            this.SaveNameText.Text = string.Empty;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // StruWalkerControl is not available in the designer, so the subscriptions run only at
            // run time.
            if (!DesignMode)
            {
                // UnitsChanged redraws the delta rows and repaints the view, and ModelChanged
                // resets the tool.
                this.StruWalkerControl.UnitsChanged += StruWalkerControl_UnitsChanged;
                this.StruWalkerControl.ModelChanged += StruWalkerControl_ModelChanged;
            }
        }

        /// <summary>
        /// Builds the snap mask from the eight check boxes. With none ticked the mask is 0, meaning
        /// no snaps. For example, Near and End ticked gives Near | End.
        /// </summary>
        private MeasureTool.SnapsFlag GetSnapFlags()
        {
            // SnapsFlag is combined with |, and the literal 0 converts to any enum type
            // implicitly, so the mask can start with no bits set.
            MeasureTool.SnapsFlag flags = 0;

            if (mNearSnapCheckBox.Checked)
            {
                flags |= MeasureTool.SnapsFlag.Near;
            }
            if (mEndSnapCheckBox.Checked)
            {
                flags |= MeasureTool.SnapsFlag.End;
            }
            if (mMidpointSnapCheckBox.Checked)
            {
                flags |= MeasureTool.SnapsFlag.Midpoint;
            }
            if (mPerpendicularSnapCheckBox.Checked)
            {
                flags |= MeasureTool.SnapsFlag.Perpendicular;
            }
            if (mCentreSnapCheckBox.Checked)
            {
                flags |= MeasureTool.SnapsFlag.Centre;
            }
            if (mTangentSnapCheckBox.Checked)
            {
                flags |= MeasureTool.SnapsFlag.Tangent;
            }
            if (mVertexSnapCheckBox.Checked)
            {
                flags |= MeasureTool.SnapsFlag.Vertex;
            }
            if (mGridIntersectionCheckBox.Checked)
            {
                flags |= MeasureTool.SnapsFlag.GridIntersection;
            }

            return flags;
        }

        public void UpdateCheckboxEnabledStates()
        {
         
        }

        /// <summary>
        /// Last point-to-point delta, kept so the rows can be rebuilt in new units without the
        /// measurement. Null means no delta rows to redraw.
        /// </summary>
        Geometry.Vector3? mDeltaVector = null;
        /// <summary>
        /// Updates the delta list view, containing the info for the currently selected current measurement.
        /// </summary>
        public void MeasureTool_MeasureChangedEvent(object sender, MeasureChangedEventArgs eventArgs)
        {
            this.UpdateCheckboxEnabledStates();

            // A null measurement leaves the list exactly as it was, because the return happens
            // before the clear.
            if (eventArgs.Measurement == null)
            {
                return;
            }

            // Every non-null measurement clears the rows first, so a type that adds no rows of its
            // own leaves the list empty.
            this.mDeltaListView.Items.Clear();

            switch (eventArgs.Measurement.MeasureType)
            {
                // With fewer than two points nothing is added, and mDeltaVector keeps whatever it
                // held before, because this branch assigns it only inside the if.
                case Measurement_Base.MeasurementType.PointToPoint:
                    // Only the first two points are used. For example, (1000,0,0) to
                    // (1000,2500,300) gives dX 0, dY 2500, dZ 300.
                    if (eventArgs.Measurement.Points.Count() > 1)
                    {
                        mDeltaVector = new Geometry.Vector3(eventArgs.Measurement.Points[1] - eventArgs.Measurement.Points[0]);
                        // Each axis is cast to Length and formatted with the current Units and
                        // ImperialPrecision. StruWalkerControl_UnitsChanged repeats this same
                        // formatting under the same X, Y and Z keys.
                        this.mDeltaListView.Items.Add("X", StruCadSystemStrings.DXCaption + " : " + ((TALLENEX.Shared.Utility.Length)mDeltaVector.Value.X).ToString(this.StruWalkerControl.Units, this.StruWalkerControl.ImperialPrecision));
                        this.mDeltaListView.Items.Add("Y", StruCadSystemStrings.DYCaption + " : " + ((TALLENEX.Shared.Utility.Length)mDeltaVector.Value.Y).ToString(this.StruWalkerControl.Units, this.StruWalkerControl.ImperialPrecision));
                        this.mDeltaListView.Items.Add("Z", StruCadSystemStrings.DZCaption + " : " + ((TALLENEX.Shared.Utility.Length)mDeltaVector.Value.Z).ToString(this.StruWalkerControl.Units, this.StruWalkerControl.ImperialPrecision));
                    }
                    break;
                case Measurement_Base.MeasurementType.Accumulative:
                    this.mDeltaListView.Items.Add("Type", "Type: Accumulative Measure");
                    // This counts clicked points, not segments, so four points show as Points: 4.
                    this.mDeltaListView.Items.Add("Points", "Points: " + eventArgs.Measurement.Points.Count().ToString());
                    this.mDeltaListView.Items.Add("Length", "Total Length: " + ((TALLENEX.Shared.Utility.Length)eventArgs.Measurement.Length).ToString(this.StruWalkerControl.Units, this.StruWalkerControl.ImperialPrecision));
                    // Cleared so that a later units change does not replace these totals with rows
                    // from an older point-to-point delta.
                    mDeltaVector = null;
                    break;
                case Measurement_Base.MeasurementType.MultipleLine:
                    this.mDeltaListView.Items.Add("Type", "Type: Multiple Lines");
                    // Each line uses two points, so an unpaired trailing point is not counted. For
                    // example, 5 points gives (5-1)/2 = 2 measurements.
                    if ((eventArgs.Measurement.Points.Count % 2) != 0)
                    {
                        this.mDeltaListView.Items.Add("Points", "Measurements: " + ((eventArgs.Measurement.Points.Count - 1) / 2).ToString());
                    }
                    else
                    {
                        // An even count divides exactly: 6 points gives 3 measurements, and 0
                        // points gives Measurements: 0.
                        this.mDeltaListView.Items.Add("Points", "Measurements: " + (eventArgs.Measurement.Points.Count / 2).ToString());
                    }
                    this.mDeltaListView.Items.Add("Length", "Total Length: " + ((TALLENEX.Shared.Utility.Length)eventArgs.Measurement.Length).ToString(this.StruWalkerControl.Units, this.StruWalkerControl.ImperialPrecision));
                    mDeltaVector = null;
                    break;
                case Measurement_Base.MeasurementType.Angle:
                    this.mDeltaListView.Items.Add("Type", "Type: Angle");
                    // For angle measurements, Length holds the angle. It is shown only once more
                    // than two points exist, formatted "00.00", so 7.5 displays as 07.50.
                    if (eventArgs.Measurement.Points.Count > 2)
                    {
                        this.mDeltaListView.Items.Add("Angle", "Angle: " + eventArgs.Measurement.Length.ToString("00.00") + (char)186);
                    }
                    break;
                // Select, MultiPoint and any other type fall here. They add no rows and drop the
                // stored delta.
                default:
                    mDeltaVector = null;
                    break;
            }
        }

        /// <summary>
        /// The COG was the entity/assembly selected so ensure checkboxes are set correctly
        /// </summary>
       public void COGSelected_Event(object sender, EventArgs args)
        {
            // Unchecking mcogEntity here raises mcog_CheckedChanged, which also returns the tool
            // to point-to-point. If the box is already clear, no event fires.
            ChangePointToPointStates(true);
            // DisableCOGCheckboxes clears both boxes. Clearing mcogAssembly runs its handler,
            // which acts only when that box becomes ticked, so the mode set by the entity handler
            // stands.
            DisableCOGCheckboxes();
        }

        /// <summary>
        /// Shared by all eight snap boxes. The whole mask is recomputed rather than toggling one
        /// flag.
        /// </summary>
        private void SnapCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The cast relies on every sender being an ACUltraCheckBox, which holds for all eight
            // boxes wired to this handler in InitializeComponent.
            ACUltraCheckBox checkBox = (ACUltraCheckBox)sender;
            this.mMeasureTool.Snaps = this.GetSnapFlags();
            this.UpdateCheckboxEnabledStates();
            // Ticking a snap leaves centre-of-gravity mode. Unticking one does not.
            if (checkBox.Checked)
            {
                this.SetPointToPoint();
            }
        }

        /// <summary>
        /// Clears both centre-of-gravity boxes and puts the tool into point-to-point, whichever box
        /// was ticked, if any.
        /// </summary>
        private void SetPointToPoint()
        {
            // Unchecking mcogEntity can raise mcog_CheckedChanged, which calls the tool's
            // SetPointToPoint before the call below, so it may run twice.
            mcogAssembly.Checked=false;
            mcogEntity.Checked=false;
            // The direct call makes sure the tool leaves centre-of-gravity mode even when neither
            // box was ticked and so no CheckedChanged handler ran.
            MeasureTool.SetPointToPoint();
        }
        private void StruWalkerControl_UnitsChanged(object sender, System.EventArgs e)
        {
            // Until a tool is assigned the handler does nothing, not even the repaint.
            if (this.mMeasureTool != null)
            {
                // Only the point-to-point delta rows are rebuilt. Accumulative and multi-line
                // totals keep the units they were shown in until the next MeasureChanged.
                if (mDeltaVector != null)
                {
                    this.mDeltaListView.Items.Clear();
                    this.mDeltaListView.Items.Add("X", StruCadSystemStrings.DXCaption+" : "+((TALLENEX.Shared.Utility.Length)mDeltaVector.Value.X).ToString(this.StruWalkerControl.Units, this.StruWalkerControl.ImperialPrecision));
                    this.mDeltaListView.Items.Add("Y", StruCadSystemStrings.DYCaption + " : " + ((TALLENEX.Shared.Utility.Length)mDeltaVector.Value.Y).ToString(this.StruWalkerControl.Units, this.StruWalkerControl.ImperialPrecision));
                    this.mDeltaListView.Items.Add("Z", StruCadSystemStrings.DZCaption + " : " + ((TALLENEX.Shared.Utility.Length)mDeltaVector.Value.Z).ToString(this.StruWalkerControl.Units, this.StruWalkerControl.ImperialPrecision));
                }

                // The view is repainted after every units change, whether or not delta rows were
                // rebuilt.
                this.StruWalkerControl.View3DControl.Invalidate();
            }
        }

        private void StruWalkerControl_ModelChanged(object sender, System.EventArgs e)
        {
            if (this.mMeasureTool != null)
            {
                // This is the tool's own Reset, not this control's. The panel's list, check boxes
                // and toolbar are left as they were.
                this.mMeasureTool.Reset();
            }
        }

        /// <summary>
        /// Entity centre-of-gravity mode disables the snap boxes. Clearing the box re-enables them
        /// and returns the tool to point-to-point.
        /// </summary>
        private void mcog_CheckedChanged(object sender, System.EventArgs e)
        {
            if (mcogEntity.Checked)
            {
                // This raises mcogAssembly_CheckedChanged, which does nothing when the box is
                // cleared, so entity mode is not undone.
                mcogAssembly.Checked = false;
                // Passing false selects entity mode, and mcogAssembly_CheckedChanged passes true
                // for assembly mode.
                this.mMeasureTool.MeasureToCenterOfGravity(false);
                ChangePointToPointStates(false);
            }
            else
            {
                // Runs whenever the box goes from ticked to clear: by the user, from
                // mcogAssembly_CheckedChanged, from SetPointToPoint or from DisableCOGCheckboxes.
                ChangePointToPointStates(true);
                this.mMeasureTool.SetPointToPoint();
               
            }
        }

        /// <summary>
        /// Clears entity first, then assembly. Each clear raises its handler only if that box was
        /// ticked.
        /// </summary>
        private void DisableCOGCheckboxes()
        {
            mcogEntity.Checked = false;
            mcogAssembly.Checked = false;
        }
        /// <summary>
        /// Passing true enables all eight snap boxes and false disables them. Their Checked state
        /// and the tool's snap mask do not change.
        /// </summary>
        private void ChangePointToPointStates(bool state)
        {
            mNearSnapCheckBox.Enabled = state;
            mMidpointSnapCheckBox.Enabled = state;
            mEndSnapCheckBox.Enabled = state;
            mCentreSnapCheckBox.Enabled = state;
            mGridIntersectionCheckBox.Enabled = state;
            mPerpendicularSnapCheckBox.Enabled = state;
            mTangentSnapCheckBox.Enabled = state;
            mVertexSnapCheckBox.Enabled = state;
        }
        private void mcogAssembly_CheckedChanged(object sender, System.EventArgs e)
        {
            // Assembly mode keeps the snaps enabled, unlike entity mode. Clearing this box does
            // not change the tool's mode.
            if (mcogAssembly.Checked)
            {
                // This must come before MeasureToCenterOfGravity(true). Clearing mcogEntity can
                // run its handler, which calls SetPointToPoint; done afterwards, that would cancel
                // assembly mode.
                mcogEntity.Checked = false;
                this.mMeasureTool.MeasureToCenterOfGravity(true);
                ChangePointToPointStates(true);
            }
                
        }

        #region ToolsBar

        /// <summary>
        /// Set while SetMeasureToolButtons changes button Checked states, so that ToolClick raised
        /// during that work is ignored.
        /// </summary>
        private bool cancelclick = false;
        private void MeasureToolControl_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Mode keys set MeasureToolActive and then resync the button check states, while action
        /// keys call the tool directly.
        /// </summary>
        private void ToolsToolbar_ToolClick(object sender, ToolClickEventArgs e)
        {

            // Ignored clicks also skip the view invalidation at the end.
            if (cancelclick == true) { return; }

            switch (e.Tool.Key)
            {
                // Each mode case changes the tool's type before calling SetMeasureToolButtons,
                // which reads that type back to pick the button to check. Done in the other order,
                // it would check the button for the old type.
                case "EditExisting":
                    this.MeasureTool.MeasureToolActive = Measurement_Base.MeasurementType.Select;
                    SetMeasureToolButtons();
                    break;
                case "LineTool":
                    this.MeasureTool.MeasureToolActive = Measurement_Base.MeasurementType.PointToPoint;
                    SetMeasureToolButtons();
                    break;
                case "PolygonLineTool":
                    this.MeasureTool.MeasureToolActive = Measurement_Base.MeasurementType.Accumulative;
                    SetMeasureToolButtons();
                    break;
                case "MultiLineTool":
                    this.MeasureTool.MeasureToolActive = Measurement_Base.MeasurementType.MultipleLine;
                    SetMeasureToolButtons();
                    break;
                case "AngleTool":
                    this.MeasureTool.MeasureToolActive = Measurement_Base.MeasurementType.Angle;
                    SetMeasureToolButtons();
                    break;
                case "MultiPointTool":
                    this.MeasureTool.MeasureToolActive = Measurement_Base.MeasurementType.MultiPoint;
                    SetMeasureToolButtons();
                    break;

                case "CreateNew":
                    // CreateNew starts a measurement. EnableToolsBar then restores the drawing
                    // tools, snaps and centre-of-gravity boxes that a save or auto-measure had
                    // disabled.
                    MeasureTool.CreateNew();
                    EnableToolsBar();
                    break;

                case "DeleteSelected":
                    // Only the tool acts here. The toolbar and the delta list are left unchanged.
                    this.MeasureTool.DeleteSelected();
                    break;

                case "SaveMeasurement":
                    // Whitespace-only names are rejected. The name is trimmed before saving, so "
                    // Bay 1 " is stored as "Bay 1".
                    if (SaveNameText.Text.Trim() == string.Empty)
                    {
                        // On a blank name nothing is saved and the tools are not reset.
                        MessageBox.Show("Please enter a name for this measurement into the 'Save Measurement Options'", "Name required", MessageBoxButtons.OK);
                    }
                    else
                    {
                        this.MeasureTool.SaveGroup(this.SaveNameText.Text.Trim());
                        // ResetTools empties the name box, so the next save needs a new name to be
                        // typed.
                        this.ResetTools();
                    }
                    break;

                case "AutoMeasure":

                    // Start from a fresh measurement before switching the tool into auto-measure
                    // mode.
                    this.MeasureTool.CreateNew();
                    this.MeasureTool.ResetAutoMeasureTool();
                    // The panel stays locked until the tool raises AutoMeasure_Complete, whose
                    // handler calls EnableToolsBar.
                    this.SetAutoMeasureToolsbar();
                    // Solid is tested first, so it takes precedence if both boxes are ticked.
                    if (AutoMeasureSolid.Checked)
                    {
                       this.MeasureTool.SetAutoMeasureSolid();
                    }
                    else
                    {
                        if (AutoMeasureFace.Checked)
                        {
                            this.MeasureTool.SetAutoMeasureFace();
                        }
                        else
                        {
                            // If neither mode is ticked, default to face and tick the box so the
                            // panel matches the tool. Setting Checked does not run
                            // AutoMeasureFace_Click, because that handler is wired to Click.
                            this.AutoMeasureFace.Checked = true;
                            this.MeasureTool.SetAutoMeasureFace();
                        }
                    }
                    break;
            }
            // Runs for every key, including keys not matched above.
            this.StruWalkerControl.View3DControl.Invalidate();
        }
        /// <summary>
        /// When auto-measure finishes, tools are restored and Select mode is chosen so the result
        /// can be picked.
        /// </summary>
        private void mMeasureTool_AutoMeasure_Complete(object sender, EventArgs e)
        {
            this.EnableToolsBar();
            this.MeasureTool.MeasureToolActive = Measurement_Base.MeasurementType.Select;
            this.SetMeasureToolButtons();
        }


        private void SetAutoMeasureToolsbar()
        {
            // DisableToolsBar leaves several buttons enabled. The lines below also disable those,
            // so only the Solid/Face choice stays usable during auto-measure.
            this.DisableToolsBar();
            AutoMeasureSolid.Enabled = true;
            AutoMeasureFace.Enabled = true;
            ((ButtonTool)(this.ToolsToolbar.Tools["DeleteSelected"])).SharedProps.Enabled = false;
            ((StateButtonTool)(this.ToolsToolbar.Tools["AutoMeasure"])).SharedProps.Enabled = false;
            ((ButtonTool)(this.ToolsToolbar.Tools["CreateNew"])).SharedProps.Enabled = false;
            ((StateButtonTool)(this.ToolsToolbar.Tools["EditExisting"])).SharedProps.Enabled = false;
            ((ButtonTool)(this.ToolsToolbar.Tools["SaveMeasurement"])).SharedProps.Enabled = false;

        }

        /// <summary>
        /// Enables every drawing tool, snap box and centre-of-gravity box, checks LineTool and
        /// disables the Solid/Face boxes. It changes only Enabled states and that one Checked
        /// state, never the tool itself.
        /// </summary>
        private void EnableToolsBar()
        {
            ((StateButtonTool)(this.ToolsToolbar.Tools["PolygonLineTool"])).SharedProps.Enabled = true;
            ((StateButtonTool)(this.ToolsToolbar.Tools["MultiLineTool"])).SharedProps.Enabled = true;
            ((StateButtonTool)(this.ToolsToolbar.Tools["LineTool"])).SharedProps.Enabled = true;
            ((StateButtonTool)(this.ToolsToolbar.Tools["EditExisting"])).SharedProps.Enabled = true;
            ((StateButtonTool)(this.ToolsToolbar.Tools["AngleTool"])).SharedProps.Enabled = true;
            ((StateButtonTool)(this.ToolsToolbar.Tools["MultiPointTool"])).SharedProps.Enabled = true;
            
            // Enabling the snap boxes does not tick them or resend the snap mask to the tool.
            this.mNearSnapCheckBox.Enabled = true;
            this.mEndSnapCheckBox.Enabled = true;
            this.mMidpointSnapCheckBox.Enabled = true;
            this.mPerpendicularSnapCheckBox.Enabled = true;
            this.mCentreSnapCheckBox.Enabled = true;
            this.mTangentSnapCheckBox.Enabled = true;
            this.mVertexSnapCheckBox.Enabled = true;
            this.mGridIntersectionCheckBox.Enabled = true;
            // Both boxes are enabled but not cleared, so any tick they held before being disabled
            // is kept.
            this.mcogAssembly.Enabled = true;
            this.mcogEntity.Enabled = true;
            
            // The Solid/Face boxes are usable only while auto-measure is running.
            AutoMeasureFace.Enabled = false;
            AutoMeasureSolid.Enabled=false;

            ((StateButtonTool)(this.ToolsToolbar.Tools["EditExisting"])).SharedProps.Enabled = true;
            ((StateButtonTool)(ToolsToolbar.Tools["LineTool"])).Checked = true;
            ((ButtonTool)(this.ToolsToolbar.Tools["DeleteSelected"])).SharedProps.Enabled = true;
            ((StateButtonTool)(this.ToolsToolbar.Tools["AutoMeasure"])).SharedProps.Enabled = true;
            ((ButtonTool)(this.ToolsToolbar.Tools["CreateNew"])).SharedProps.Enabled = true;
            ((ButtonTool)(this.ToolsToolbar.Tools["SaveMeasurement"])).SharedProps.Enabled = true;
        }

        /// <summary>
        /// Puts the panel into a review state. The tool's type is not changed here, only Enabled
        /// states and the EditExisting check.
        /// </summary>
        private void DisableToolsBar()
        {
            ((StateButtonTool)(this.ToolsToolbar.Tools["PolygonLineTool"])).SharedProps.Enabled = false;
            ((StateButtonTool)(this.ToolsToolbar.Tools["MultiLineTool"])).SharedProps.Enabled = false;
            ((StateButtonTool)(this.ToolsToolbar.Tools["LineTool"])).SharedProps.Enabled = false;
            ((StateButtonTool)(this.ToolsToolbar.Tools["AngleTool"])).SharedProps.Enabled = false;
            ((StateButtonTool)(this.ToolsToolbar.Tools["MultiPointTool"])).SharedProps.Enabled = false;
            
            this.mNearSnapCheckBox.Enabled = false;
            this.mEndSnapCheckBox.Enabled = false;
            this.mMidpointSnapCheckBox.Enabled = false;
            this.mPerpendicularSnapCheckBox.Enabled = false;
            this.mCentreSnapCheckBox.Enabled = false;
            this.mTangentSnapCheckBox.Enabled = false;
            this.mVertexSnapCheckBox.Enabled = false;
            this.mGridIntersectionCheckBox.Enabled = false;
            this.mcogAssembly.Enabled = false;
            this.mcogEntity.Enabled = false;
            
            ((StateButtonTool)(this.ToolsToolbar.Tools["EditExisting"])).SharedProps.Enabled = true;
            ((StateButtonTool)(ToolsToolbar.Tools["EditExisting"])).Checked = true;
            ((ButtonTool)(this.ToolsToolbar.Tools["DeleteSelected"])).SharedProps.Enabled = true;
            ((StateButtonTool)(this.ToolsToolbar.Tools["AutoMeasure"])).SharedProps.Enabled = true;
            ((ButtonTool)(this.ToolsToolbar.Tools["CreateNew"])).SharedProps.Enabled = true;
            ((ButtonTool)(this.ToolsToolbar.Tools["SaveMeasurement"])).SharedProps.Enabled = true;
        }

        /// <summary>
        /// Public entry that lets other classes put the panel into that review state.
        /// </summary>
        public void DisableToolBar()
        {
            DisableToolsBar();
        }

        /// <summary>
        /// Unchecks every mode button, then checks the one matching the tool's active type.
        /// AutoMeasure is always left unchecked. A type not listed leaves every button unchecked.
        /// </summary>
        private void SetMeasureToolButtons()
        {
            cancelclick = true;
            ((StateButtonTool)(ToolsToolbar.Tools["PolygonLineTool"])).Checked = false;
            ((StateButtonTool)(ToolsToolbar.Tools["MultiLineTool"])).Checked = false;
            ((StateButtonTool)(ToolsToolbar.Tools["LineTool"])).Checked = false;
            ((StateButtonTool)(ToolsToolbar.Tools["EditExisting"])).Checked = false;
            ((StateButtonTool)(ToolsToolbar.Tools["AngleTool"])).Checked = false;
            ((StateButtonTool)(ToolsToolbar.Tools["MultiPointTool"])).Checked = false;
            ((StateButtonTool)(ToolsToolbar.Tools["AutoMeasure"])).Checked = false;

            switch (MeasureTool.MeasureToolActive)
            {
                case Measurement_Base.MeasurementType.PointToPoint:
                    ((StateButtonTool)(ToolsToolbar.Tools["LineTool"])).Checked = true;
                    break;
                case Measurement_Base.MeasurementType.MultipleLine:
                    ((StateButtonTool)(ToolsToolbar.Tools["MultiLineTool"])).Checked = true;
                    break;
                case Measurement_Base.MeasurementType.Accumulative:
                    ((StateButtonTool)(ToolsToolbar.Tools["PolygonLineTool"])).Checked = true;
                    break;
                case Measurement_Base.MeasurementType.Angle:
                    ((StateButtonTool)(ToolsToolbar.Tools["AngleTool"])).Checked = true;
                    break;
                case Measurement_Base.MeasurementType.Select:
                    ((StateButtonTool)(ToolsToolbar.Tools["EditExisting"])).Checked = true;
                    break;
                case Measurement_Base.MeasurementType.MultiPoint:
                    ((StateButtonTool)(ToolsToolbar.Tools["MultiPointTool"])).Checked = true;
                    break;
            }
            cancelclick = false;
        }



        #endregion

        /// <summary>
        /// The return on a blank name also skips MeasurementStoreedChanged.
        /// </summary>
        private void SaveButton_Click(object sender, EventArgs e)
        {
            // Trim makes a whitespace-only name count as empty, and the trimmed text is what gets
            // saved.
            if (SaveNameText.Text.Trim() == string.Empty)
            {
                MessageBox.Show("Please enter a name before saving this group of measurements", "Error", MessageBoxButtons.OK);
                return;
            }
            else
            {
                MeasureTool.SaveGroup(SaveNameText.Text.Trim());
                // ResetTools clears the name and disables the drawing tools, the same step the
                // toolbar SaveMeasurement path takes.
                ResetTools();                
            }

            // The null test skips raising the event when nothing has subscribed.
            if (this.MeasurementStoreedChanged != null)
            {
                this.MeasurementStoreedChanged(this);
            }
        }

        private void ClearScreen_Click(object sender, EventArgs e)
        {
            // Any answer other than Yes leaves every measurement in place.
            DialogResult result = MessageBox.Show("Are you sure you wish to clear all unsaved measurements from the screen?", "Clear Measurements?",MessageBoxButtons.YesNo);
            if (result==System.Windows.Forms.DialogResult.Yes)
            {
                // Only the tool's measurements are cleared. The delta list, the toolbar and the
                // save name are left untouched.
                this.MeasureTool.ClearMeasurements();
            }
           
        }

        /// <summary>
        /// Solid and Face are plain check boxes, so their mutual exclusion is kept by hand here and
        /// below.
        /// </summary>
        private void AutoMeasureSolid_Click(object sender, EventArgs e)
        {
            // WinForms toggles Checked before raising Click, so clicking an already ticked box
            // would clear it. Forcing true here keeps it ticked.
            this.AutoMeasureSolid.Checked = true;
            this.AutoMeasureFace.Checked = false;
            this.MeasureTool.SetAutoMeasureSolid();
        }
        private void AutoMeasureFace_Click(object sender, EventArgs e)
        {
            this.AutoMeasureSolid.Checked = false;
            this.AutoMeasureFace.Checked = true;
            this.MeasureTool.SetAutoMeasureFace();
        }

        /// <summary>
        /// ToolsToolbar was created with components as its container, so disposing components
        /// releases it too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout. The tool keys created here ("LineTool", "AutoMeasure" and the rest) are
        /// the strings the handlers look up and cast, so a renamed key or changed tool type breaks
        /// those lookups.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MeasureToolControl));
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Tools");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool4 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("AutoMeasure", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CreateNew");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveMeasurement");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteSelected");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool8 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("EditExisting", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("LineTool", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool5 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("PolygonLineTool", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool6 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MultiLineTool", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool10 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("AngleTool", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool12 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MultiPointTool", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool4New = new Infragistics.Win.UltraWinToolbars.StateButtonTool("LineTool", "");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool5New = new Infragistics.Win.UltraWinToolbars.StateButtonTool("PolygonLineTool", "");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool6New = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MultiLineTool", "");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool8New = new Infragistics.Win.UltraWinToolbars.StateButtonTool("EditExisting", "");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3New = new Infragistics.Win.UltraWinToolbars.ButtonTool("CreateNew");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4New = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteSelected");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6New = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveMeasurement");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool10New = new Infragistics.Win.UltraWinToolbars.StateButtonTool("AngleTool", "");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool12New = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MultiPointTool", "");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool14New = new Infragistics.Win.UltraWinToolbars.StateButtonTool("AutoMeasure", "");
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            this.BaseToolControl_Fill_Panel = new Infragistics.Win.Misc.UltraPanel();
            this.AutoMeasureFace = new System.Windows.Forms.CheckBox();
            this.AutoMeasureSolid = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SaveNameText = new System.Windows.Forms.TextBox();
            this.cmdSave = new System.Windows.Forms.Button();
            this.NameLabel = new System.Windows.Forms.Label();
            this.mcogAssembly = new TALLENEX.Shared.Controls.ACUltraCheckBox();
            this.mcogEntity = new TALLENEX.Shared.Controls.ACUltraCheckBox();
            this.coglabel = new System.Windows.Forms.Label();
            this.mDeltaListView = new TALLENEX.Shared.Controls.ACUltraListView();
            this.mSnapsGroupBox = new Infragistics.Win.Misc.UltraGroupBox();
            this.mGridIntersectionCheckBox = new TALLENEX.Shared.Controls.ACUltraCheckBox();
            this.mNearSnapCheckBox = new TALLENEX.Shared.Controls.ACUltraCheckBox();
            this.mVertexSnapCheckBox = new TALLENEX.Shared.Controls.ACUltraCheckBox();
            this.mEndSnapCheckBox = new TALLENEX.Shared.Controls.ACUltraCheckBox();
            this.mTangentSnapCheckBox = new TALLENEX.Shared.Controls.ACUltraCheckBox();
            this.mMidpointSnapCheckBox = new TALLENEX.Shared.Controls.ACUltraCheckBox();
            this.mCentreSnapCheckBox = new TALLENEX.Shared.Controls.ACUltraCheckBox();
            this.mPerpendicularSnapCheckBox = new TALLENEX.Shared.Controls.ACUltraCheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SaveLabel = new System.Windows.Forms.Label();
            this._BaseToolControl_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ToolsToolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._BaseToolControl_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BaseToolControl_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BaseToolControl_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.BaseToolControl_Fill_Panel.ClientArea.SuspendLayout();
            this.BaseToolControl_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mcogAssembly)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mcogEntity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mDeltaListView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mSnapsGroupBox)).BeginInit();
            this.mSnapsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mGridIntersectionCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mNearSnapCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mVertexSnapCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mEndSnapCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mTangentSnapCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mMidpointSnapCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mCentreSnapCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mPerpendicularSnapCheckBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolsToolbar)).BeginInit();
            this.SuspendLayout();
            // 
            // BaseToolControl_Fill_Panel
            // 
            this.BaseToolControl_Fill_Panel.AutoScroll = true;
            this.BaseToolControl_Fill_Panel.ClientArea.Controls.Add(this.AutoMeasureFace);
            this.BaseToolControl_Fill_Panel.ClientArea.Controls.Add(this.AutoMeasureSolid);
            this.BaseToolControl_Fill_Panel.ClientArea.Controls.Add(this.label2);
            this.BaseToolControl_Fill_Panel.ClientArea.Controls.Add(this.SaveNameText);
            this.BaseToolControl_Fill_Panel.ClientArea.Controls.Add(this.cmdSave);
            this.BaseToolControl_Fill_Panel.ClientArea.Controls.Add(this.NameLabel);
            this.BaseToolControl_Fill_Panel.ClientArea.Controls.Add(this.mcogAssembly);
            this.BaseToolControl_Fill_Panel.ClientArea.Controls.Add(this.mcogEntity);
            this.BaseToolControl_Fill_Panel.ClientArea.Controls.Add(this.coglabel);
            this.BaseToolControl_Fill_Panel.ClientArea.Controls.Add(this.mDeltaListView);
            this.BaseToolControl_Fill_Panel.ClientArea.Controls.Add(this.mSnapsGroupBox);
            this.BaseToolControl_Fill_Panel.ClientArea.Controls.Add(this.label1);
            this.BaseToolControl_Fill_Panel.ClientArea.Controls.Add(this.SaveLabel);
            this.BaseToolControl_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.BaseToolControl_Fill_Panel, "BaseToolControl_Fill_Panel");
            this.BaseToolControl_Fill_Panel.Name = "BaseToolControl_Fill_Panel";
            // 
            // AutoMeasureFace
            // 
            resources.ApplyResources(this.AutoMeasureFace, "AutoMeasureFace");
            this.AutoMeasureFace.Name = "AutoMeasureFace";
            this.AutoMeasureFace.UseVisualStyleBackColor = true;
            this.AutoMeasureFace.Click += new System.EventHandler(this.AutoMeasureFace_Click);
            // 
            // AutoMeasureSolid
            // 
            resources.ApplyResources(this.AutoMeasureSolid, "AutoMeasureSolid");
            this.AutoMeasureSolid.Name = "AutoMeasureSolid";
            this.AutoMeasureSolid.UseVisualStyleBackColor = true;
            this.AutoMeasureSolid.Click += new System.EventHandler(this.AutoMeasureSolid_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label2.Name = "label2";
            // 
            // SaveNameText
            // 
            resources.ApplyResources(this.SaveNameText, "SaveNameText");
            this.SaveNameText.Name = "SaveNameText";
            // 
            // cmdSave
            // 
            resources.ApplyResources(this.cmdSave, "cmdSave");
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.UseVisualStyleBackColor = true;
            this.cmdSave.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // NameLabel
            // 
            resources.ApplyResources(this.NameLabel, "NameLabel");
            this.NameLabel.Name = "NameLabel";
            // 
            // mcogAssembly
            // 
            resources.ApplyResources(this.mcogAssembly, "mcogAssembly");
            this.mcogAssembly.BackColor = System.Drawing.Color.Transparent;
            this.mcogAssembly.BackColorInternal = System.Drawing.Color.Transparent;
            this.mcogAssembly.BindingColumnName = "";
            this.mcogAssembly.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.mcogAssembly.Name = "mcogAssembly";
            this.mcogAssembly.CheckedChanged += new System.EventHandler(this.mcogAssembly_CheckedChanged);
            // 
            // mcogEntity
            // 
            resources.ApplyResources(this.mcogEntity, "mcogEntity");
            this.mcogEntity.BackColor = System.Drawing.Color.Transparent;
            this.mcogEntity.BackColorInternal = System.Drawing.Color.Transparent;
            this.mcogEntity.BindingColumnName = "";
            this.mcogEntity.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.mcogEntity.Name = "mcogEntity";
            this.mcogEntity.CheckedChanged += new System.EventHandler(this.mcog_CheckedChanged);
            // 
            // coglabel
            // 
            resources.ApplyResources(this.coglabel, "coglabel");
            this.coglabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.coglabel.Name = "coglabel";
            // 
            // mDeltaListView
            // 
            resources.ApplyResources(this.mDeltaListView, "mDeltaListView");
            this.mDeltaListView.AutoKeyboardSearch = false;
            this.mDeltaListView.BorderStyle = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.mDeltaListView.ItemSettings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;
            this.mDeltaListView.ItemSettings.HideSelection = false;
            this.mDeltaListView.MainColumn.AllowMoving = Infragistics.Win.DefaultableBoolean.False;
            this.mDeltaListView.MainColumn.AllowSizing = Infragistics.Win.DefaultableBoolean.False;
            this.mDeltaListView.MainColumn.AllowSorting = Infragistics.Win.DefaultableBoolean.False;
            this.mDeltaListView.Name = "mDeltaListView";
            this.mDeltaListView.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            this.mDeltaListView.ViewSettingsDetails.AllowColumnMoving = false;
            this.mDeltaListView.ViewSettingsDetails.AllowColumnSizing = false;
            this.mDeltaListView.ViewSettingsDetails.AllowColumnSorting = false;
            this.mDeltaListView.ViewSettingsDetails.AutoFitColumns = Infragistics.Win.UltraWinListView.AutoFitColumns.ResizeAllColumns;
            this.mDeltaListView.ViewSettingsDetails.FullRowSelect = true;
            this.mDeltaListView.ViewSettingsDetails.ImageSize = new System.Drawing.Size(0, 0);
            // 
            // mSnapsGroupBox
            // 
            resources.ApplyResources(this.mSnapsGroupBox, "mSnapsGroupBox");
            appearance2.BackColor = System.Drawing.Color.White;
            appearance2.BackColor2 = System.Drawing.Color.Transparent;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
            this.mSnapsGroupBox.Appearance = appearance2;
            this.mSnapsGroupBox.Controls.Add(this.mGridIntersectionCheckBox);
            this.mSnapsGroupBox.Controls.Add(this.mNearSnapCheckBox);
            this.mSnapsGroupBox.Controls.Add(this.mVertexSnapCheckBox);
            this.mSnapsGroupBox.Controls.Add(this.mEndSnapCheckBox);
            this.mSnapsGroupBox.Controls.Add(this.mTangentSnapCheckBox);
            this.mSnapsGroupBox.Controls.Add(this.mMidpointSnapCheckBox);
            this.mSnapsGroupBox.Controls.Add(this.mCentreSnapCheckBox);
            this.mSnapsGroupBox.Controls.Add(this.mPerpendicularSnapCheckBox);
            this.mSnapsGroupBox.Name = "mSnapsGroupBox";
            // 
            // mGridIntersectionCheckBox
            // 
            resources.ApplyResources(this.mGridIntersectionCheckBox, "mGridIntersectionCheckBox");
            this.mGridIntersectionCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.mGridIntersectionCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
            this.mGridIntersectionCheckBox.BindingColumnName = "";
            this.mGridIntersectionCheckBox.Name = "mGridIntersectionCheckBox";
            this.mGridIntersectionCheckBox.CheckedChanged += new System.EventHandler(this.SnapCheckBox_CheckedChanged);
            // 
            // mNearSnapCheckBox
            // 
            resources.ApplyResources(this.mNearSnapCheckBox, "mNearSnapCheckBox");
            this.mNearSnapCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.mNearSnapCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
            this.mNearSnapCheckBox.BindingColumnName = "";
            this.mNearSnapCheckBox.Name = "mNearSnapCheckBox";
            this.mNearSnapCheckBox.CheckedChanged += new System.EventHandler(this.SnapCheckBox_CheckedChanged);
            // 
            // mVertexSnapCheckBox
            // 
            resources.ApplyResources(this.mVertexSnapCheckBox, "mVertexSnapCheckBox");
            this.mVertexSnapCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.mVertexSnapCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
            this.mVertexSnapCheckBox.BindingColumnName = "";
            this.mVertexSnapCheckBox.Name = "mVertexSnapCheckBox";
            this.mVertexSnapCheckBox.CheckedChanged += new System.EventHandler(this.SnapCheckBox_CheckedChanged);
            // 
            // mEndSnapCheckBox
            // 
            resources.ApplyResources(this.mEndSnapCheckBox, "mEndSnapCheckBox");
            this.mEndSnapCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.mEndSnapCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
            this.mEndSnapCheckBox.BindingColumnName = "";
            this.mEndSnapCheckBox.Name = "mEndSnapCheckBox";
            this.mEndSnapCheckBox.CheckedChanged += new System.EventHandler(this.SnapCheckBox_CheckedChanged);
            // 
            // mTangentSnapCheckBox
            // 
            resources.ApplyResources(this.mTangentSnapCheckBox, "mTangentSnapCheckBox");
            this.mTangentSnapCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.mTangentSnapCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
            this.mTangentSnapCheckBox.BindingColumnName = "";
            this.mTangentSnapCheckBox.Name = "mTangentSnapCheckBox";
            this.mTangentSnapCheckBox.CheckedChanged += new System.EventHandler(this.SnapCheckBox_CheckedChanged);
            // 
            // mMidpointSnapCheckBox
            // 
            resources.ApplyResources(this.mMidpointSnapCheckBox, "mMidpointSnapCheckBox");
            this.mMidpointSnapCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.mMidpointSnapCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
            this.mMidpointSnapCheckBox.BindingColumnName = "";
            this.mMidpointSnapCheckBox.Name = "mMidpointSnapCheckBox";
            this.mMidpointSnapCheckBox.CheckedChanged += new System.EventHandler(this.SnapCheckBox_CheckedChanged);
            // 
            // mCentreSnapCheckBox
            // 
            resources.ApplyResources(this.mCentreSnapCheckBox, "mCentreSnapCheckBox");
            this.mCentreSnapCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.mCentreSnapCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
            this.mCentreSnapCheckBox.BindingColumnName = "";
            this.mCentreSnapCheckBox.Name = "mCentreSnapCheckBox";
            this.mCentreSnapCheckBox.CheckedChanged += new System.EventHandler(this.SnapCheckBox_CheckedChanged);
            // 
            // mPerpendicularSnapCheckBox
            // 
            resources.ApplyResources(this.mPerpendicularSnapCheckBox, "mPerpendicularSnapCheckBox");
            this.mPerpendicularSnapCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.mPerpendicularSnapCheckBox.BackColorInternal = System.Drawing.Color.Transparent;
            this.mPerpendicularSnapCheckBox.BindingColumnName = "";
            this.mPerpendicularSnapCheckBox.Name = "mPerpendicularSnapCheckBox";
            this.mPerpendicularSnapCheckBox.CheckedChanged += new System.EventHandler(this.SnapCheckBox_CheckedChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label1.Name = "label1";
            // 
            // SaveLabel
            // 
            resources.ApplyResources(this.SaveLabel, "SaveLabel");
            this.SaveLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SaveLabel.Name = "SaveLabel";
            // 
            // _BaseToolControl_Toolbars_Dock_Area_Left
            // 
            this._BaseToolControl_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseToolControl_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseToolControl_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._BaseToolControl_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseToolControl_Toolbars_Dock_Area_Left, "_BaseToolControl_Toolbars_Dock_Area_Left");
            this._BaseToolControl_Toolbars_Dock_Area_Left.Name = "_BaseToolControl_Toolbars_Dock_Area_Left";
            this._BaseToolControl_Toolbars_Dock_Area_Left.ToolbarsManager = this.ToolsToolbar;
            // 
            // ToolsToolbar
            // 
            this.ToolsToolbar.DesignerFlags = 1;
            this.ToolsToolbar.DockWithinContainer = this;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            buttonTool6.InstanceProps.IsFirstInGroup = true;
            stateButtonTool8.InstanceProps.IsFirstInGroup = true;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool4,
            buttonTool3,
            buttonTool6,
            buttonTool4,
            stateButtonTool8,
            stateButtonTool3,
            stateButtonTool5,
            stateButtonTool6,
            stateButtonTool10,
            stateButtonTool12});
            ultraToolbar1.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            resources.ApplyResources(ultraToolbar1, "ultraToolbar1");
            this.ToolsToolbar.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
            appearance3.Image = ((object)(resources.GetObject("appearance2.Image")));
            stateButtonTool4New.SharedPropsInternal.AppearancesLarge.Appearance = appearance3;
            appearance4.Image = ((object)(resources.GetObject("appearance3.Image")));
            stateButtonTool4New.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
            resources.ApplyResources(stateButtonTool4New.SharedPropsInternal, "stateButtonTool4.SharedPropsInternal");
            stateButtonTool4New.ForceApplyResources = "SharedPropsInternal";
            appearance5.Image = ((object)(resources.GetObject("appearance4.Image")));
            stateButtonTool5New.SharedPropsInternal.AppearancesLarge.Appearance = appearance5;
            appearance6.Image = ((object)(resources.GetObject("appearance5.Image")));
            stateButtonTool5New.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
            resources.ApplyResources(stateButtonTool5New.SharedPropsInternal, "stateButtonTool5.SharedPropsInternal");
            stateButtonTool5New.ForceApplyResources = "SharedPropsInternal";
            appearance7.Image = ((object)(resources.GetObject("appearance6.Image")));
            stateButtonTool6New.SharedPropsInternal.AppearancesLarge.Appearance = appearance7;
            appearance8.Image = ((object)(resources.GetObject("appearance7.Image")));
            stateButtonTool6New.SharedPropsInternal.AppearancesSmall.Appearance = appearance8;
            resources.ApplyResources(stateButtonTool6New.SharedPropsInternal, "stateButtonTool6.SharedPropsInternal");
            stateButtonTool6New.ForceApplyResources = "SharedPropsInternal";
            appearance9.Image = ((object)(resources.GetObject("appearance8.Image")));
            stateButtonTool8New.SharedPropsInternal.AppearancesLarge.Appearance = appearance9;
            appearance10.Image = ((object)(resources.GetObject("appearance9.Image")));
            stateButtonTool8New.SharedPropsInternal.AppearancesSmall.Appearance = appearance10;
            resources.ApplyResources(stateButtonTool8New.SharedPropsInternal, "stateButtonTool8.SharedPropsInternal");
            stateButtonTool8New.ForceApplyResources = "SharedPropsInternal";
            appearance11.Image = ((object)(resources.GetObject("appearance10.Image")));
            buttonTool3New.SharedPropsInternal.AppearancesLarge.Appearance = appearance11;
            appearance12.Image = ((object)(resources.GetObject("appearance11.Image")));
            buttonTool3New.SharedPropsInternal.AppearancesSmall.Appearance = appearance12;
            resources.ApplyResources(buttonTool3New.SharedPropsInternal, "buttonTool3.SharedPropsInternal");
            buttonTool3New.ForceApplyResources = "SharedPropsInternal";
            appearance13.Image = global::TALLENEX.Applications.StruWalker.Properties.Resources.delete16;
            buttonTool4New.SharedPropsInternal.AppearancesLarge.Appearance = appearance13;
            appearance14.Image = global::TALLENEX.Applications.StruWalker.Properties.Resources.delete16;
            buttonTool4New.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
            resources.ApplyResources(buttonTool4New.SharedPropsInternal, "buttonTool4.SharedPropsInternal");
            buttonTool4New.ForceApplyResources = "SharedPropsInternal";
            appearance15.Image = ((object)(resources.GetObject("appearance14.Image")));
            buttonTool6New.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
            resources.ApplyResources(buttonTool6New.SharedPropsInternal, "buttonTool6.SharedPropsInternal");
            buttonTool6New.ForceApplyResources = "SharedPropsInternal";
            appearance16.Image = ((object)(resources.GetObject("appearance15.Image")));
            stateButtonTool10New.SharedPropsInternal.AppearancesLarge.Appearance = appearance16;
            appearance17.Image = ((object)(resources.GetObject("appearance16.Image")));
            stateButtonTool10New.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
            resources.ApplyResources(stateButtonTool10New.SharedPropsInternal, "stateButtonTool10.SharedPropsInternal");
            stateButtonTool10New.ForceApplyResources = "SharedPropsInternal";
            appearance18.Image = ((object)(resources.GetObject("appearance17.Image")));
            stateButtonTool12New.SharedPropsInternal.AppearancesLarge.Appearance = appearance18;
            appearance19.Image = ((object)(resources.GetObject("appearance18.Image")));
            stateButtonTool12New.SharedPropsInternal.AppearancesSmall.Appearance = appearance19;
            resources.ApplyResources(stateButtonTool12New.SharedPropsInternal, "stateButtonTool12.SharedPropsInternal");
            stateButtonTool12New.ForceApplyResources = "SharedPropsInternal";
            appearance20.Image = ((object)(resources.GetObject("appearance19.Image")));
            stateButtonTool14New.SharedPropsInternal.AppearancesLarge.Appearance = appearance20;
            appearance21.Image = ((object)(resources.GetObject("appearance20.Image")));
            stateButtonTool14New.SharedPropsInternal.AppearancesSmall.Appearance = appearance21;
            resources.ApplyResources(stateButtonTool14New.SharedPropsInternal, "stateButtonTool14.SharedPropsInternal");
            stateButtonTool14New.ForceApplyResources = "SharedPropsInternal";
            this.ToolsToolbar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool4New,
            stateButtonTool5New,
            stateButtonTool6New,
            stateButtonTool8New,
            buttonTool3New,
            buttonTool4New,
            buttonTool6New,
            stateButtonTool10New,
            stateButtonTool12New,
            stateButtonTool14New});
            this.ToolsToolbar.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ToolsToolbar_ToolClick);
            // 
            // _BaseToolControl_Toolbars_Dock_Area_Right
            // 
            this._BaseToolControl_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseToolControl_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseToolControl_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._BaseToolControl_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseToolControl_Toolbars_Dock_Area_Right, "_BaseToolControl_Toolbars_Dock_Area_Right");
            this._BaseToolControl_Toolbars_Dock_Area_Right.Name = "_BaseToolControl_Toolbars_Dock_Area_Right";
            this._BaseToolControl_Toolbars_Dock_Area_Right.ToolbarsManager = this.ToolsToolbar;
            // 
            // _BaseToolControl_Toolbars_Dock_Area_Top
            // 
            this._BaseToolControl_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseToolControl_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseToolControl_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._BaseToolControl_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseToolControl_Toolbars_Dock_Area_Top, "_BaseToolControl_Toolbars_Dock_Area_Top");
            this._BaseToolControl_Toolbars_Dock_Area_Top.Name = "_BaseToolControl_Toolbars_Dock_Area_Top";
            this._BaseToolControl_Toolbars_Dock_Area_Top.ToolbarsManager = this.ToolsToolbar;
            // 
            // _BaseToolControl_Toolbars_Dock_Area_Bottom
            // 
            this._BaseToolControl_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseToolControl_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseToolControl_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._BaseToolControl_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseToolControl_Toolbars_Dock_Area_Bottom, "_BaseToolControl_Toolbars_Dock_Area_Bottom");
            this._BaseToolControl_Toolbars_Dock_Area_Bottom.Name = "_BaseToolControl_Toolbars_Dock_Area_Bottom";
            this._BaseToolControl_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ToolsToolbar;
            // 
            // MeasureToolControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.BaseToolControl_Fill_Panel);
            this.Controls.Add(this._BaseToolControl_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._BaseToolControl_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._BaseToolControl_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._BaseToolControl_Toolbars_Dock_Area_Top);
            this.Name = "MeasureToolControl";
            this.Load += new System.EventHandler(this.MeasureToolControl_Load);
            this.BaseToolControl_Fill_Panel.ClientArea.ResumeLayout(false);
            this.BaseToolControl_Fill_Panel.ClientArea.PerformLayout();
            this.BaseToolControl_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mcogAssembly)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mcogEntity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mDeltaListView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mSnapsGroupBox)).EndInit();
            this.mSnapsGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mGridIntersectionCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mNearSnapCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mVertexSnapCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mEndSnapCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mTangentSnapCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mMidpointSnapCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mCentreSnapCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mPerpendicularSnapCheckBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolsToolbar)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Backing field for MeasureTool. Some handlers read it directly and others go through the
        /// property.
        /// </summary>
        private MeasureTool mMeasureTool;
        /// <summary>
        /// Owns components such as ToolsToolbar and is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private TALLENEX.Shared.Controls.ACUltraCheckBox mVertexSnapCheckBox;
        private TALLENEX.Shared.Controls.ACUltraCheckBox mGridIntersectionCheckBox;
        private UltraGroupBox mSnapsGroupBox;
        /// <summary>
        /// Its rows are rebuilt from scratch by MeasureChanged and by the units handler.
        /// </summary>
        private ACUltraListView mDeltaListView;
        private Label coglabel;
        /// <summary>
        /// Entity centre-of-gravity box, wired to mcog_CheckedChanged.
        /// </summary>
        private TALLENEX.Shared.Controls.ACUltraCheckBox mcogEntity;
        private Label label1;
        private TALLENEX.Shared.Controls.ACUltraCheckBox mNearSnapCheckBox;
        private TALLENEX.Shared.Controls.ACUltraCheckBox mEndSnapCheckBox;
        private TALLENEX.Shared.Controls.ACUltraCheckBox mTangentSnapCheckBox;
        private TALLENEX.Shared.Controls.ACUltraCheckBox mMidpointSnapCheckBox;
        private TALLENEX.Shared.Controls.ACUltraCheckBox mCentreSnapCheckBox;
        private TALLENEX.Shared.Controls.ACUltraCheckBox mPerpendicularSnapCheckBox;
        /// <summary>
        /// Assembly centre-of-gravity box, wired to mcogAssembly_CheckedChanged.
        /// </summary>
        private TALLENEX.Shared.Controls.ACUltraCheckBox mcogAssembly;
        private Label SaveLabel;
        /// <summary>
        /// Supplies the name for both save paths, read after trimming.
        /// </summary>
        private TextBox SaveNameText;
        private Label NameLabel;
        /// <summary>
        /// Its tools are looked up by key string and cast to ButtonTool or StateButtonTool
        /// throughout the handlers.
        /// </summary>
        private UltraToolbarsManager ToolsToolbar;
        private UltraPanel BaseToolControl_Fill_Panel;
        private UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Bottom;
        private UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Top;
        private Button cmdSave;
        /// <summary>
        /// Plain WinForms check boxes driven through Click, used only to choose the auto-measure
        /// mode.
        /// </summary>
        private CheckBox AutoMeasureFace;
        private CheckBox AutoMeasureSolid;
        private Label label2;
    }
}
