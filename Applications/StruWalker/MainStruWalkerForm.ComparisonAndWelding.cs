/*
 * Switches the main form between its normal layout and two exclusive modes, model comparison and
 * assembly welding. Opening either mode closes the docked panes that conflict with it, records in
 * mShowModelGrid and mShowAssemblyWeldGrid whether the model grid and assembly weld grid were
 * visible, shows that mode's ribbon tab and subscribes the ribbon tab-selection handler. Each
 * close method unsubscribes that handler and uses the recorded flags to restore the layout.
 * Welding state lives in mAssemblyWelding: it is non-null only while weld mode is open, and the
 * weld commands below act on it, so OpenWeldingEnvironment must succeed before they run. Weld
 * changes made during the session are gathered into commands and stored in mCommandManager when
 * weld mode closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TALLENEX.Applications.DrawingViewer;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Applications.StruWalker.Controls.Welding;
using TALLENEX.Applications.StruWalker.Forms;
using TALLENEX.Shared.Controls.Forms;
using TALLENEX.Shared.DatabaseAccess;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Imports;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Utility;
using TALLENEX.Shared.Utility.Commands;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinGanttView;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinExplorerBar;

namespace TALLENEX.Applications.StruWalker {
    public partial class MainStruWalkerForm : BaseRibbonForm, IStruWalkerFormInterface {

        #region Comparison

        /// <summary>
        /// Hands out the backing list itself, not a copy, so callers that change the returned list
        /// change the form's list, and the setter replaces the reference.
        /// </summary>
        public List<StruWalkerDocument> ComparisonDocumentList {
            get { return mComparisonDocumentList; }
            set { mComparisonDocumentList = value; }
        }

        /// <summary>
        /// Returns at once if mCompareModeOpen is already set. Otherwise it closes the conflicting
        /// panes, switches to single selection, shows the Compare ribbon tab and the comparison
        /// grid, and caches entity colours before the comparison control recolours the view.
        /// </summary>
        public void OpenComparisonEnvironment() {
            if (mCompareModeOpen) {
                return;
            }

            // The visibility is read before Close hides the pane. CloseComparisonEnvironment reads
            // mShowModelGrid to decide whether to show the model grid again.
            if (mModelDataControl != null) {
                DockableControlPane pane = this.mDockManager.PaneFromControl(mModelDataControl);
                if (pane != null) {
                    mShowModelGrid = pane.IsVisible;
                    pane.Close();
                }
            }

            if (mClashTool != null) {
                DockableControlPane pane = this.mDockManager.PaneFromControl(mClashTool);
                if (pane != null) {
                    pane.Close();
                }
            }

            // The viewpoint and Gantt panes are closed without recording their visibility, so
            // closing comparison mode does not show them again.
            if (mViewPointTool != null) {
                this.mDockManager.PaneFromControl(mViewPointTool).Close();
            }

            if (mGanttChartControl != null) {
                this.mDockManager.PaneFromControl(this.mGanttChartControl).Close();
            }

            if (mAssemblyWeldGridControl != null) {
                DockableControlPane pane = this.mDockManager.PaneFromControl(mAssemblyWeldGridControl);
                if (pane != null) {
                    // This flag is shared with weld mode: CloseWeldingEnvironment reads it to
                    // decide whether to re-check the ShowWeldPanel button.
                    mShowAssemblyWeldGrid = pane.IsVisible;
                    pane.Close();
                }
            }

            // A selection tool becomes the default tool so that clicks pick entities while
            // comparing. CloseComparisonEnvironment sets DefaultUserTool back to null.
            this.mStruWalkerControl.DefaultUserTool = new TALLENEX.Shared.Graphics3D.SelectionTool(this.mStruWalkerControl.View3DControl); //set to selection tool
            this.mStruWalkerControl.View3DControl.SelectSingleSelectTool();

            //show compare ribbon
            if (this.mToolbarsManager.Ribbon.Tabs.Exists("Compare")) {
                //show the compare tab
                RibbonTab compareTab = this.mToolbarsManager.Ribbon.Tabs["Compare"];
                compareTab.Visible = true;
                // The child ribbon merges into the MDI parent, so the parent's attached tab is the
                // one that has to be selected for the Compare tab to come to the front.
                this.mToolbarsManager.MdiParentManager.Ribbon.SelectedTab = compareTab.AttachedParentTab;
                // Paired with the unsubscription in CloseComparisonEnvironment. The
                // mCompareModeOpen guard at the top keeps a second call from adding the handler
                // twice.
                this.mToolbarsManager.MdiParentManager.BeforeRibbonTabSelected += MdiParentManager_BeforeRibbonTabSelected;
                this.mToolbarsManager.Tools["CloseComparisonMode"].SharedProps.Enabled = true;
                this.mToolbarsManager.Tools["LoadModel"].SharedProps.Enabled = true;
                // Compare is disabled so the mode cannot be entered again from the ribbon while it
                // is open. CloseComparisonMode and LoadModel become available.
                this.mToolbarsManager.Tools["Compare"].SharedProps.Enabled = false;
            }

            //open the comparison control
            if (this.mComparisonModeControl == null) {
                // The comparison control is created and docked at the top only on first use. Later
                // openings reuse the same instance by showing its pane again, because closing only
                // closes the pane.
                this.mComparisonModeControl = new ComparisonModeControl(this.mStruWalkerControl);
                this.DockToolPanel(this.mComparisonModeControl, DockedLocation.DockedTop, "Comparison Grid", StruCadSystemStrings.CompareCaption);
            }
            else {
                this.mDockManager.PaneFromControl(mComparisonModeControl).Show();
            }

            this.mStruWalkerControl.FitViewToTransformedClippedBox();

            // cache entity colors
            this.mStruWalkerControl.CacheAllEntityColors();

            // The colours must be cached before this recolouring. CloseComparisonEnvironment
            // restores the cached colours when the mode ends.
            this.mComparisonModeControl.Update3DViewColours();

            // An empty change list starts the grid with no rows until a comparison is run.
            this.mComparisonModeControl.PopulateGrid(new List<Change>());

            this.mComparisonModeControl.UltraTabControl1.SelectedTab = this.mComparisonModeControl.UltraTabControl1.Tabs[0];

        }

        /// <summary>
        /// Closes the comparison environment.
        /// </summary>
        private void CloseComparisonEnvironment() {

            // Calls the control's clear-button handler directly, with this form as sender, to
            // reuse its clearing logic. It requires that OpenComparisonEnvironment has already
            // created mComparisonModeControl.
            this.mComparisonModeControl.buttonClear_Click(this, new EventArgs());

            //clear the data
            this.mComparisonModeControl.ClearTabs();

            // Removes the tab-selection handler added when the comparison or welding environment
            // was opened.
            this.mToolbarsManager.MdiParentManager.BeforeRibbonTabSelected -= MdiParentManager_BeforeRibbonTabSelected;

            //close comparison ribbon
            if (this.mToolbarsManager.Ribbon.Tabs.Exists("Compare")) {
                RibbonTab compareTab = this.mToolbarsManager.Ribbon.Tabs["Compare"];
                compareTab.Visible = false;

                // The model grid is refreshed even while it is hidden, so it shows current data if
                // it is shown again below.
                if (this.mModelDataControl != null) {
                    this.mModelDataControl.RefreshGrid();
                }

                //refresh the 3d view
                this.mStruWalkerControl.View3DControl.Invalidate();

                //remove the comparison visualisation from the view tool
                this.mStruWalkerControl.DefaultUserTool = null;

                // With DefaultUserTool cleared, the rotate tool becomes the active tool after
                // comparison mode.
                this.mStruWalkerControl.View3DControl.SelectUserTool(new RotateTool(this.mStruWalkerControl.View3DControl));

                //close the comparison grid
                if (this.mComparisonModeControl != null) {
                    // The pane is closed, not disposed, so the next OpenComparisonEnvironment
                    // reuses this control.
                    this.mDockManager.PaneFromControl(this.mComparisonModeControl).Close();
                }

                // The model grid is shown again only if it was visible when comparison mode
                // opened. Its toolbar button is checked to match.
                if (this.mModelDataControl != null && mShowModelGrid) {
                    ((StateButtonTool)this.mToolbarsManager.Tools["ShowGridPanel"]).Checked = true;
                    this.mDockManager.PaneFromControl(this.mModelDataControl).Show();
                }
            }

            // ReEstablish Entity Colours
            this.mStruWalkerControl.RestoreAllCachedEntityColors();
        }
        #endregion

        #region Weld Mode

        /// <summary>
        /// Weld mode is open whenever mAssemblyWelding is non-null, and a second call then does
        /// nothing. The target assembly is either the one passed in or the distinct top-level
        /// assemblies of the current selection, and the mode opens only when exactly one assembly
        /// results. For example, two beams of the same assembly give one entry, while beams from
        /// two assemblies give two, and the method ends without entering weld mode. The conflicting
        /// panes are closed before that count is checked, so they stay closed even when the mode
        /// does not open.
        /// </summary>
        public void OpenWeldingEnvironment(TALLENEX.Applications.StruWalker.Controls.Assembly selectedAssembly = null) {
            if (mAssemblyWelding != null) { return; }

            // If a viable assembly was selected on the AssemblyWeldGrid
            List<TALLENEX.Applications.StruWalker.Controls.Assembly> assemblies = new List<Controls.Assembly>();
            if (selectedAssembly == null) {
                // Identify all assemblies for selected entities
                foreach (Entity entity in this.mStruWalkerControl.GetSelectedEntities()) {
                    TALLENEX.Applications.StruWalker.Controls.Assembly topAssembly = entity.TopLevelAssembly;
                    // Entities with no top-level assembly are skipped, and Contains keeps each
                    // assembly in the list only once.
                    if (topAssembly != null && !assemblies.Contains(topAssembly)) {
                        assemblies.Add(topAssembly);
                    }
                }
            }
            else {
                // Otherwise take the provided assembly
                assemblies.Add(selectedAssembly);
            }

            //close conflicting controls
            if (this.mModelDataControl != null) {
                DockableControlPane pane = this.mDockManager.PaneFromControl(mModelDataControl);
                if (pane != null) {
                    mShowModelGrid = pane.IsVisible;
                    pane.Close();
                }
            }

            if (this.mClashTool != null) {
                DockableControlPane pane = this.mDockManager.PaneFromControl(mClashTool);
                if (pane != null) {
                    pane.Close();
                }
            }

            if (mViewPointTool != null) {
                this.mDockManager.PaneFromControl(mViewPointTool).Close();
            }

            if (this.mGanttChartControl != null) {
                this.mDockManager.PaneFromControl(this.mGanttChartControl).Close();
            }

            if ( this.mAssemblyWeldGridControl != null ) {
                DockableControlPane pane = this.mDockManager.PaneFromControl(mAssemblyWeldGridControl);
                if (pane != null) {
                    this.mShowAssemblyWeldGrid = pane.IsVisible;
                    pane.Close();
                }
            }

            // We need to have only 1 assembly selected to be able to enter welding mode
            if (assemblies.Count == 1) {
                // The welding session gets the chosen assembly together with every entity in the
                // model.
                this.mAssemblyWelding = new TALLENEX.Applications.StruWalker.Controls.Welding.AssemblyWelding(assemblies[0], this.mStruWalkerControl.GetAllEntities());

                // Handles the consistency result. With eStructure, OK continues and Cancel aborts.
                // With eWelding, Yes synchronises the welding, No continues without synchronising,
                // and Cancel aborts. Any other result continues with no prompt.
                AssemblyInstance.ConsistencyEnum consistent = this.mAssemblyWelding.CheckAssemblyConsistency();
                if (consistent == AssemblyInstance.ConsistencyEnum.eStructure) {
                    DialogResult result = System.Windows.Forms.MessageBox.Show(StruCadSystemStrings.InconsistentPartsCaption, StruCadSystemStrings.ErrorCaption, System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Error);
                    if (result == DialogResult.Cancel) {
                        // Aborting closes the session and nulls the field so that a later call
                        // passes the guard at the top again. The panes already closed above are
                        // not shown again.
                        this.mAssemblyWelding.Close();
                        this.mAssemblyWelding = null;
                        return;
                    }
                }
                else if (consistent == AssemblyInstance.ConsistencyEnum.eWelding) {
                    DialogResult result = System.Windows.Forms.MessageBox.Show(StruCadSystemStrings.InconsistentWeldingCaption, StruCadSystemStrings.WarningCaption, System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Error);
                    switch (result) {
                        case DialogResult.Yes:
                            // The synchronisation command is stored in the form's command manager,
                            // and ApplyChanges records the user's answer on the session.
                            ICommand syncCommand = this.mAssemblyWelding.SynchronizeWelding();
                            this.mCommandManager.Store(syncCommand);
                            this.mAssemblyWelding.ApplyChanges = AssemblyWelding.ApplyChangesEnum.eYes;
                            break;
                        case DialogResult.No:
                            this.mAssemblyWelding.ApplyChanges = AssemblyWelding.ApplyChangesEnum.eNo;
                            break;
                        case DialogResult.Cancel:
                            this.mAssemblyWelding.Close();
                            this.mAssemblyWelding = null;
                            return;
                    }
                }

                //set to selection tool
                this.mStruWalkerControl.DefaultUserTool = new TALLENEX.Shared.Graphics3D.SelectionTool(this.mStruWalkerControl.View3DControl);
                this.mStruWalkerControl.View3DControl.SelectSingleSelectTool();

                //show welding ribbon
                if (this.mToolbarsManager.Ribbon.Tabs.Exists("Welding")) {
                    //show the welding tab
                    RibbonTab weldTab = this.mToolbarsManager.Ribbon.Tabs["Welding"];
                    weldTab.Visible = true;
                    // Brings the Welding tab to the front through the MDI parent ribbon and
                    // subscribes the same tab-selection handler as comparison mode.
                    // CloseWeldingEnvironment removes the handler.
                    this.mToolbarsManager.MdiParentManager.Ribbon.SelectedTab = weldTab.AttachedParentTab;
                    this.mToolbarsManager.MdiParentManager.BeforeRibbonTabSelected += MdiParentManager_BeforeRibbonTabSelected;
                    this.mToolbarsManager.Tools["Undo Welding"].SharedProps.Enabled = false;
                    // Undo and Redo start disabled because the welding session has no commands
                    // yet.
                    this.mToolbarsManager.Tools["Redo Welding"].SharedProps.Enabled = false;

                    var partOrder = new PartOrder();
                    string status = partOrder.GetPartOrderStatus(this.mAssemblyWelding);
                    // Part Order is enabled only when the status string equals the OK caption or
                    // the NeedsReview caption. Any other status leaves it disabled.
                    this.mToolbarsManager.Tools["Part Order"].SharedProps.Enabled = (status == StruCadSystemStrings.OKCaption || status == StruCadSystemStrings.NeedsReviewCaption);
                }

                // Open Welding Environment
                // Setup Weld Grid
                if (mWeldGridControl == null) {
                    // The weld grid is created, docked on the left and given its context menu only
                    // once, and later sessions reuse it.
                    mWeldGridControl = new WeldGridControl();
                    this.DockToolPanel(mWeldGridControl, DockedLocation.DockedLeft, "WeldGrid", StruCadSystemStrings.WeldsCaption);
                    mWeldGridControl.SetContextMenu(this.mToolbarsManager);
                }

                // The reused grid is pointed at the new session each time, then filled from that
                // session's current assembly.
                mWeldGridControl.AssemblyWelding = mAssemblyWelding;
                mWeldGridControl.PopulateDataSource(mAssemblyWelding.CurrentAssembly);

                // Setup Weld Control
                if (mWeldControl == null) {
                    mWeldControl = new WeldControl();
                    this.DockToolPanel(mWeldControl, DockedLocation.DockedBottom, "Weld", StruCadSystemStrings.WeldCaption);
                }

                // Paired with SetActive(false) in CloseWeldingEnvironment.
                mAssemblyWelding.SetActive(true);
                mWeldControl.AssemblyWelding = mAssemblyWelding;

                // Link Together
                this.mAssemblyWelding.WeldEvent += new EventHandler(this.mWeldGridControl.OnWeldEvent);
                this.mAssemblyWelding.WeldEvent += new EventHandler(this.mWeldControl.OnWeldEvent);
                this.mAssemblyWelding.WeldEvent += new EventHandler(this.OnWeldEvent);
                this.mAssemblyWelding.CommandManager.CommandEvent += new EventHandler(OnCommandEvent);
                // Redraws the 3D view on request by running one idle pass of the view control
                // before invalidating it.
                this.mAssemblyWelding.InvalidateViewEvent += (x, y) => {
                    this.mStruWalkerControl.View3DControl.Idle(this, EventArgs.Empty);
                    this.mStruWalkerControl.View3DControl.Invalidate();
                };

                DockableControlPane weldPanel = this.mDockManager.PaneFromControl(mWeldGridControl);
                weldPanel.Show();
                string assemblyName = mAssemblyWelding.AssemblyMark;
                // The pane title shows the assembly mark and count only when a mark exists.
                // Otherwise the pane keeps the title it already had.
                if (assemblyName != null) {
                    weldPanel.Text = String.Format(StruCadSystemStrings.WeldsGridTitle, mAssemblyWelding.AssemblyMark, mAssemblyWelding.AssemblyCount);
                }

                this.mDockManager.PaneFromControl(mWeldControl).Show();

                // Builds the union of the world bounding boxes of the assembly's entities. For
                // example, boxes spanning x 0 to 1 and x 2 to 3 give a box spanning x 0 to 3. An
                // assembly with no entities leaves the box undefined, so the view is only
                // invalidated and the camera is not moved.
                Box box = new Box();
                foreach (Entity entity in mAssemblyWelding.CurrentAssembly.Entities) {
                    box.Expand(entity.WorldBoundingBox);
                }
                if (box.IsDefined) {
                    this.mStruWalkerControl.View3DControl.Camera.FitBox(box, StruWalkerControl.AnimateViews);
                }
                else {
                    this.mStruWalkerControl.View3DControl.Invalidate();
                }

                // Removed again in CloseWeldingEnvironment, so the key handler is active only
                // during weld mode.
                this.mStruWalkerControl.View3DControl.KeyDown += View3DOpenGLControl_KeyDown;

                // Approach vectors are shown only for the weld session and are hidden in
                // CloseWeldingEnvironment.
                this.DisplayWeldApproachVectors(true);
            }
        }

        /// <summary>
        /// Reacts only to weld add and update events, and only while Part Order is enabled. It
        /// unchecks and disables that button, clears the part-order attributes on the session, runs
        /// the resulting command and hands the command to the part-order panel. Because the button
        /// is then disabled, later add or update events do nothing until the next
        /// OpenWeldingEnvironment sets the button's state again.
        /// </summary>
        private void OnWeldEvent(object sender, EventArgs e) {
            if (e is WeldEventArgs) {
                WeldEventArgs weldArgs = e as WeldEventArgs;
                if (weldArgs.Action == WeldEventArgs.ActionEnum.eAdd
                    || weldArgs.Action == WeldEventArgs.ActionEnum.eUpdate) {

                    //Clear procurement log (can only do a weld before having parts ordered for the moment)
                    StateButtonTool tool = this.mToolbarsManager.Tools["Part Order"] as StateButtonTool;
                    if (tool.SharedProps.Enabled) {
                        tool.Checked = false;
                        tool.SharedProps.Enabled = false;
                        var partOrder = new PartOrder();
                        partOrder.ClearAllAttributes(this.mAssemblyWelding);
                        // The command is executed here instead of being stored in mCommandManager.
                        // The part-order panel keeps it, and CloseWeldingEnvironment retrieves it
                        // through GetCommand.
                        ICommand command = partOrder.CreateCommand("System clear the part order");
                        command.Execute();

                        // The part-order panel is created and docked on first need and reused
                        // afterwards.
                        if (this.mPartOrderControl == null) {
                            this.mPartOrderControl = new TALLENEX.Applications.StruWalker.Controls.PartOrderControl();
                            this.DockToolPanel(this.mPartOrderControl, DockedLocation.DockedBottom, "PartOrderControl", StruCadSystemStrings.PartOrderCaption);
                        }
                        this.mPartOrderControl.AddCommand(command);
                    }
                }
            }
        }

        /// <summary>
        /// Follows the Create Weld toggle. When it is checked, a weld tool becomes active, and the
        /// tool and the weld control receive input data that starts from the session's new-weld
        /// input. When it is unchecked, single selection returns and the weld control is cleared.
        /// </summary>
        private void OnCreateWeldTool() {
            if (((StateButtonTool)this.mToolbarsManager.Tools["Create Weld"]).Checked) {
                WeldTool weldTool = new WeldTool(this.mStruWalkerControl, this.mAssemblyWelding);
                this.mStruWalkerControl.View3DControl.SelectUserTool(weldTool);
                // The input data is assigned after the tool is selected, and the weld control then
                // receives whatever the tool's InputData holds.
                weldTool.InputData = AssemblyWelding._NewWeldInputData;
                this.mWeldControl.WeldInputData = weldTool.InputData;
            }
            else {
                this.mStruWalkerControl.View3DControl.SelectSingleSelectTool();
                this.mWeldControl.WeldInputData = null;
            }
        }

        /// <summary>
        /// Closes the welding environment.
        /// </summary>
        private void CloseWeldingEnvironment() {

            // Runs first, while mAssemblyWelding is still set. It needs mWeldGridControl, which
            // exists only after OpenWeldingEnvironment has run.
            mWeldGridControl.EnsureEditExit();

            // Removes the tab-selection handler added when the welding environment was opened.
            this.mToolbarsManager.MdiParentManager.BeforeRibbonTabSelected -= MdiParentManager_BeforeRibbonTabSelected;

            //close welding ribbon
            if (this.mToolbarsManager.Ribbon.Tabs.Exists("Welding")) {
                ((StateButtonTool)this.mToolbarsManager.Tools["Part Order"]).Checked = false;
                RibbonTab weldTab = this.mToolbarsManager.Ribbon.Tabs["Welding"];
                weldTab.Visible = false;

                if (this.mAssemblyWelding != null) {
                    // Refreshing starts from the session's RefreshNeeded flag and is forced on
                    // below when part-order work exists.
                    bool refreshGrids = this.mAssemblyWelding.RefreshNeeded;
                    // Any weld changes from the session are stored as one compound command.
                    CompoundCommand command = this.mAssemblyWelding.GetChangeCommand();
                    if (command != null) {
                        this.mCommandManager.Store(command);
                    }
                    // The session is deactivated and closed before the part-order command is
                    // requested, so GetCommand receives the already closed session.
                    this.mAssemblyWelding.SetActive(false);
                    this.mAssemblyWelding.Close();
                    if (this.mPartOrderControl != null) {
                        var partOrderCommand = this.mPartOrderControl.GetCommand(this.mAssemblyWelding);
                        if (partOrderCommand != null) {
                            refreshGrids = true;
                            // When a weld change command exists, the part-order command is
                            // appended to that already-stored compound command's list. Otherwise
                            // the part-order command is stored on its own.
                            if (command == null) {
                                this.mCommandManager.Store(partOrderCommand);
                            }
                            else {
                                command.CommandList.Add(partOrderCommand);
                            }
                        }
                    }

                    if (refreshGrids) {
                        if (this.mAssemblyWeldGridControl != null) {
                            // The assembly weld grid, ChangesMade flag and model grid are updated
                            // only when something changed, such as weld edits flagged by the
                            // session or a part-order command.
                            this.mAssemblyWeldGridControl.UpdateAssembly(this.mAssemblyWelding, true);
                        }
                        this.mStruWalkerControl.ChangesMade = true;
                        if (mModelDataControl != null) {
                            mModelDataControl.RefreshGrid();
                        }
                    }

                    // Clearing the field ends weld mode and lets OpenWeldingEnvironment start a
                    // new session.
                    mAssemblyWelding = null;
                }

                //refresh the 3d view
                this.mStruWalkerControl.View3DControl.Invalidate();

                // set back to multi select tool
                this.mStruWalkerControl.DefaultUserTool = null;
                // Unlike comparison mode, which ends on the rotate tool, weld mode ends on the
                // multi-purpose selection tool.
                this.mStruWalkerControl.View3DControl.SelectUserTool(new SelectionMultiPurpose(this.mStruWalkerControl.View3DControl));
                this.mStruWalkerControl.View3DControl.KeyDown -= View3DOpenGLControl_KeyDown;

                //close the docking panels
                if (this.mWeldControl != null) {
                    // The weld control's input is cleared before its pane closes, so it holds no
                    // weld data between sessions.
                    this.mWeldControl.WeldInputData = null;
                    this.mDockManager.PaneFromControl(mWeldControl).Close();
                }
                if (this.mWeldGridControl != null) {
                    this.mDockManager.PaneFromControl(mWeldGridControl).Close();
                }

                //restore the part data
                if (this.mModelDataControl != null && mShowModelGrid) {
                    ((StateButtonTool)this.mToolbarsManager.Tools["ShowGridPanel"]).Checked = true;
                    // The model grid returns only if it was visible when weld mode opened.
                    this.mDockManager.PaneFromControl(this.mModelDataControl).Show();
                }
                // For the assembly weld grid, only the ShowWeldPanel button is checked here, based
                // on the flag recorded when weld mode opened. No Show call is made on its pane in
                // this method.
                if ( this.mAssemblyWeldGridControl != null && mShowAssemblyWeldGrid ) {
                    ((StateButtonTool)this.mToolbarsManager.Tools["ShowWeldPanel"]).Checked = true;
                }

                this.DisplayWeldApproachVectors(false);
            }
        }

        /// <summary>
        /// The event-handler signature lets this method be attached to events directly. It does
        /// nothing when there is no model grid.
        /// </summary>
        private void RefreshModelGrid(object sender, EventArgs e) {
            if (mModelDataControl != null) {
                mModelDataControl.RefreshGrid();
            }
        }

        /// <summary>
        /// Does nothing while the weld tool is active. Otherwise it moves focus to the 3D control,
        /// deletes every weld in the session's assembly and clears the weld control so it does not
        /// keep showing a deleted weld.
        /// </summary>
        private void DeleteAllWeldsInAssembly() {
            if (this.mStruWalkerControl.View3DControl.CurrentUserTool is WeldTool) {
                return;
            }
            if (this.mAssemblyWelding != null) {
                this.mStruWalkerControl.Focus();
                this.mAssemblyWelding.DeleteAllWelds();
                this.mWeldControl.WeldInputData = null;
            }
        }

        /// <summary>
        /// Does nothing while the weld tool is active. Selected welds that belong to the current
        /// assembly are collected, and welds of other assemblies are deselected. Any selected
        /// non-weld entity makes allWelds false. For example, two welds of this assembly plus one
        /// beam give two welds and a Yes/No prompt, and Yes deletes only the two welds. Welds from
        /// other assemblies do not trigger the prompt.
        /// </summary>
        private void DeleteSelectedWelds() {
            if (this.mStruWalkerControl.View3DControl.CurrentUserTool is WeldTool) {
                return;
            }

            bool allWelds = true;
            List<Controls.Welding.Weld> selectedWelds = new List<Controls.Welding.Weld>();
            foreach (Entity entity in this.mStruWalkerControl.GetSelectedEntities()) {
                if (entity.Type == Entity.ElementType.eWeld) {
                    // Dereferences mAssemblyWelding, so this method is meant for use while weld
                    // mode is open.
                    if (entity.ParentAssembly == this.mAssemblyWelding.CurrentAssembly) {
                        selectedWelds.Add(entity as Controls.Welding.Weld);
                    }
                    else { // De-select entity
                        // The view is invalidated once for each deselected entity so the highlight
                        // disappears.
                        entity.Selected = false; ;
                        this.mStruWalkerControl.View3DControl.Invalidate();
                    }
                }
                else {
                    allWelds = false;
                }
            }

            // Defaults to Yes so that a selection containing only welds of this assembly is
            // deleted without a prompt. An empty weld list shows a warning and forces No.
            DialogResult result = System.Windows.Forms.DialogResult.Yes;
            if (selectedWelds.Count == 0) {
                System.Windows.Forms.MessageBox.Show(StruCadErrorStrings.DeleteNoWeldsError, StruCadSystemStrings.WarningCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                result = System.Windows.Forms.DialogResult.No;
            }
            else if (!allWelds) {
                result = System.Windows.Forms.MessageBox.Show(StruCadErrorStrings.DeleteNonWeldsError, StruCadSystemStrings.WarningCaption, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning);
            }

            if (result == System.Windows.Forms.DialogResult.Yes) {
                this.mStruWalkerControl.Focus();
                this.mAssemblyWelding.DeleteWelds(selectedWelds);
                this.mWeldControl.WeldInputData = null;
            }
        }

        /// <summary>
        /// The weld control shows a weld only when exactly one weld is selected. The weld grid and
        /// part-order panel follow the selection only when exactly one entity of any type is
        /// selected. For example, one weld plus one plate fills the weld control, but the total
        /// count of two clears the grid selection.
        /// </summary>
        private void SetSelectedWelds() {
            List<Controls.Welding.Weld> selectedWelds = new List<Controls.Welding.Weld>();
            foreach (Entity entity in this.mStruWalkerControl.GetSelectedEntities()) {
                if (entity.Type == Entity.ElementType.eWeld) {
                    selectedWelds.Add(entity as Controls.Welding.Weld);
                }
            }
            if (selectedWelds.Count == 1) {
                Controls.Welding.Weld weld = selectedWelds.First();
                this.mWeldControl.WeldInputData = new WeldInputData(weld);
            }
            else {
                this.mWeldControl.WeldInputData = null;
            }

            // This count covers all selected entity types, not only welds.
            if (this.mStruWalkerControl.GetSelectedEntities().Count() == 1) {
                Entity entity = this.mStruWalkerControl.GetSelectedEntities().First();
                this.mWeldGridControl.SelectEntity(entity);
                if (mPartOrderControl != null) {
                    this.mPartOrderControl.SelectPart(entity);
                }
            }
            else {
                this.mWeldGridControl.SelectEntity(null);
            }
        }

        /// <summary>
        /// The checker is built by WeldCheckForm's static CreateChecker only after the dialog
        /// returns OK, and is then run over the session's welds. The using block disposes the form
        /// afterwards.
        /// </summary>
        private void CheckWelding() {
            using (WeldCheckForm form = new WeldCheckForm(this.mStruWalkerControl)) {
                if (form.ShowDialog() == DialogResult.OK) {
                    Controls.Welding.WeldChecker checker = WeldCheckForm.CreateChecker();
                    this.mAssemblyWelding.CheckWelds(checker);
                    this.mWeldControl.WeldInputData = null;
                }
            }
        }

        private void FixWelding() {
            using (var form = new WeldFixForm(this.mStruWalkerControl)) { 
                if (form.ShowDialog() == DialogResult.OK) {
                    // OnClickedOk is called explicitly after the dialog closes and before the
                    // static CreateFixer builds the fixer.
                    form.OnClickedOk();
                    WeldFixer fixer = TALLENEX.Applications.StruWalker.Forms.WeldFixForm.CreateFixer();
                    try {
                        // An exception from FixWelds is reported in a message box instead of
                        // propagating. In that case the weld control keeps its current input,
                        // because the clearing line is skipped.
                        this.mAssemblyWelding.FixWelds(fixer);
                        this.mWeldControl.WeldInputData = null;
                    }
                    catch (Exception ex) {
                        ErrorHandler.Instance.ReportErrorMessageBoxNoLog("ErrorCaption", ex, ErrorHandler.ErrorLevel.eHigh);
                    }
                }
            }
        }

        /// <summary>
        /// Attaches or detaches DrawAssemblyPlacements on the draw event, then invalidates the view
        /// so the change shows at once. Event subscription in C# adds another handler on each true
        /// call, so true and false calls must be paired.
        /// </summary>
        private void DisplayEntityPlacement(bool display) {
            if (display) {
                this.mStruWalkerControl.View3DControl.DrawEvent += DrawAssemblyPlacements;
            }
            else {
                this.mStruWalkerControl.View3DControl.DrawEvent -= DrawAssemblyPlacements;
            }
            this.mStruWalkerControl.View3DControl.Invalidate();
        }
        #endregion
        

    }
}
