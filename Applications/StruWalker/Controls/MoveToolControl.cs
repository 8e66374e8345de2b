/*
 * A WinForms panel for editing a move tool: a property grid shows the tool, and two toolbar state
 * buttons pick its move mode. The host control's units are copied into the tool on load, whenever
 * they change, and whenever a new tool is assigned. The grid shows the tool only while it has a
 * selected model. Tool events and grid edits mark the host as changed, and a non-positive Scale
 * entry is rolled back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace TALLENEX.Applications.StruWalker.Controls
{
    public class MoveToolControl : BaseToolControl
    {
        private MoveTool mMoveTool;
        /// <summary>
        /// Grid row to focus again after a rejected Scale edit. Reselect reads it later.
        /// </summary>
        private GridItem mCurrentItem;

        private System.ComponentModel.IContainer components;
        private TALLENEX.Shared.Controls.ACPropertyGrid mPropertyGrid;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager mToolbarsManager;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Top;

        public MoveToolControl()
        {
            InitializeComponent();
        }

        public MoveTool MoveTool
        {
            get
            {
                return mMoveTool;
            }
            // Subscribes to the new tool's events and copies the current units into it. Assigning
            // null only clears the reference.
            set
            {
                mMoveTool = value;

                if (mMoveTool != null)
                {
                    mMoveTool.SelectedModelChanged += MoveTool_SelectedModelChanged;
                    mMoveTool.ModelMoved += MoveTool_ModelMoved;

                    UpdateUnits();
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Host events are hooked only at run time, not in the designer. UpdateUnits covers a
            // tool that was assigned before the host was available.
            if (!DesignMode)
            {
                StruWalkerControl.ModelChanged += StruWalkerControl_ModelChanged;
                StruWalkerControl.UnitsChanged += StruWalkerControl_UnitsChanged;

                UpdateUnits();
            }
        }

        /// <summary>
        /// The grid edits the tool itself, not the model, and it goes blank when no model is
        /// selected.
        /// </summary>
        public void UpdatePropertyGridObject()
        {
            if (mMoveTool == null || mMoveTool.SelectedModel == null)
                mPropertyGrid.SelectedObject = null;
            else
                mPropertyGrid.SelectedObject = mMoveTool;
        }

        private void UpdateUnits()
        {
            // Runs only once both the tool and the host exist, so assigning the tool and loading
            // the control can happen in either order.
            if (mMoveTool != null && StruWalkerControl != null)
            {
                mMoveTool.Units = StruWalkerControl.Units;
                mMoveTool.UnitsOfMass = StruWalkerControl.UnitsOfMass;
                mMoveTool.ImperialPrecision = StruWalkerControl.ImperialPrecision;
                mPropertyGrid.Refresh();
            }
        }

        private void Reselect()
        {
            if (mCurrentItem != null)
            {
                mCurrentItem.Select();
            }
        }

        /// <summary>
        /// DefaultMove is checked on every visibility change. Both buttons share the "ToolModeSet"
        /// option set with AllowAllUp off, so this leaves MoveByTwoPoints unchecked.
        /// </summary>
        protected override void OnVisibleChanged(System.EventArgs e)
        {
            base.OnVisibleChanged(e);
            ((Infragistics.Win.UltraWinToolbars.StateButtonTool)(this.mToolbarsManager.Tools["DefaultMove"])).Checked = true;
        }

        private void MoveTool_SelectedModelChanged(object sender, EventArgs e)
        {
            UpdatePropertyGridObject();

            // The mode buttons start disabled in InitializeComponent and are enabled only while a
            // model is selected.
            bool enabled = mMoveTool != null && mMoveTool.SelectedModel != null;

            this.mToolbarsManager.Tools["DefaultMove"].SharedProps.Enabled = enabled;
            this.mToolbarsManager.Tools["MoveByTwoPoints"].SharedProps.Enabled = enabled;
        }

        private void MoveTool_ModelMoved(object sender, EventArgs e)
        {
            mPropertyGrid.Refresh();
            StruWalkerControl.ChangesMade = true;
        }

        private void StruWalkerControl_ModelChanged(object sender, EventArgs e)
        {
            UpdatePropertyGridObject();
        }

        private void StruWalkerControl_UnitsChanged(object sender, EventArgs e)
        {
            UpdateUnits();
        }

        private void PropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {

            // Only Scale is validated. For example, entering 0 or -2 restores the previous value.
            if (e.ChangedItem.PropertyDescriptor.Name == "Scale")
            {
                double value = (double)e.ChangedItem.Value;

                if (value <= 0)
                {
                    MoveTool tool = mPropertyGrid.SelectedObject as MoveTool;
                    tool.Scale = (double)e.OldValue;

                    mCurrentItem = e.ChangedItem;
                    // Reselection is posted so that it runs after this handler returns, not inside
                    // the grid's change notification.
                    BeginInvoke(new MethodInvoker(Reselect));
                    TALLENEX.Shared.StruCad.ErrorHandler.Instance.ReportErrorMessageBoxNoLog(TALLENEX.Shared.StruCad.StruCadErrorStrings.ScaleValueError);
                }
            }
            // Set even when a Scale entry was rejected.
            StruWalkerControl.ChangesMade = true;
        }

        private void ToolbarsManager_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            // These keys must match the tool keys created in InitializeComponent. Any other key is
            // ignored.
            switch (e.Tool.Key)
            {
                case "DefaultMove":
                    mMoveTool.SetToolMoveMode(MoveTool.MoveToolMode.DefaultMode);
                    break;
                case "MoveByTwoPoints":
                    mMoveTool.SetToolMoveMode(MoveTool.MoveToolMode.MoveByTwoPointsMode);
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // The grid and the toolbars manager were built with this container, so they are
                // disposed here.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MoveToolControl));
            Infragistics.Win.UltraWinToolbars.OptionSet optionSet1 = new Infragistics.Win.UltraWinToolbars.OptionSet("ToolModeSet");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("MainToolbar");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("DefaultMove", "ToolModeSet");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MoveByTwoPoints", "ToolModeSet");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("DefaultMove", "ToolModeSet");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool4 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("MoveByTwoPoints", "ToolModeSet");
            this.mPropertyGrid = new TALLENEX.Shared.Controls.ACPropertyGrid(this.components);
            this.mToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._BaseToolControl_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BaseToolControl_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BaseToolControl_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BaseToolControl_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.mToolbarsManager)).BeginInit();
            this.SuspendLayout();
            // 
            // mPropertyGrid
            // 
            this.mPropertyGrid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            resources.ApplyResources(this.mPropertyGrid, "mPropertyGrid");
            this.mPropertyGrid.EnableTabStops = false;
            this.mPropertyGrid.HelpBackColor = System.Drawing.SystemColors.Window;
            this.mPropertyGrid.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(231)))), ((int)(((byte)(238)))));
            this.mPropertyGrid.Name = "mPropertyGrid";
            this.mPropertyGrid.ProcessCommandKeyEventHook = null;
            this.mPropertyGrid.ToolbarVisible = false;
            this.mPropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.PropertyGrid_PropertyValueChanged);
            // 
            // mToolbarsManager
            // 
            this.mToolbarsManager.DesignerFlags = 1;
            this.mToolbarsManager.DockWithinContainer = this;
            optionSet1.AllowAllUp = false;
            this.mToolbarsManager.OptionSets.Add(optionSet1);
            this.mToolbarsManager.ShowFullMenusDelay = 500;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            stateButtonTool1.Checked = true;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool1,
            stateButtonTool3});
            ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbar1.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
            resources.ApplyResources(ultraToolbar1, "ultraToolbar1");
            this.mToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
            stateButtonTool2.Checked = true;
            stateButtonTool2.OptionSetKey = "ToolModeSet";
            resources.ApplyResources(stateButtonTool2.SharedPropsInternal, "stateButtonTool2.SharedPropsInternal");
            stateButtonTool2.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            stateButtonTool2.SharedPropsInternal.Enabled = false;
            stateButtonTool2.ForceApplyResources = "SharedPropsInternal";
            stateButtonTool4.OptionSetKey = "ToolModeSet";
            resources.ApplyResources(stateButtonTool4.SharedPropsInternal, "stateButtonTool4.SharedPropsInternal");
            stateButtonTool4.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            stateButtonTool4.SharedPropsInternal.Enabled = false;
            stateButtonTool4.ForceApplyResources = "SharedPropsInternal";
            this.mToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            stateButtonTool2,
            stateButtonTool4});
            this.mToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ToolbarsManager_ToolClick);
            // 
            // _BaseToolControl_Toolbars_Dock_Area_Left
            // 
            this._BaseToolControl_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseToolControl_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseToolControl_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._BaseToolControl_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseToolControl_Toolbars_Dock_Area_Left, "_BaseToolControl_Toolbars_Dock_Area_Left");
            this._BaseToolControl_Toolbars_Dock_Area_Left.Name = "_BaseToolControl_Toolbars_Dock_Area_Left";
            this._BaseToolControl_Toolbars_Dock_Area_Left.ToolbarsManager = this.mToolbarsManager;
            // 
            // _BaseToolControl_Toolbars_Dock_Area_Right
            // 
            this._BaseToolControl_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseToolControl_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseToolControl_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._BaseToolControl_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseToolControl_Toolbars_Dock_Area_Right, "_BaseToolControl_Toolbars_Dock_Area_Right");
            this._BaseToolControl_Toolbars_Dock_Area_Right.Name = "_BaseToolControl_Toolbars_Dock_Area_Right";
            this._BaseToolControl_Toolbars_Dock_Area_Right.ToolbarsManager = this.mToolbarsManager;
            // 
            // _BaseToolControl_Toolbars_Dock_Area_Top
            // 
            this._BaseToolControl_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseToolControl_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseToolControl_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._BaseToolControl_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseToolControl_Toolbars_Dock_Area_Top, "_BaseToolControl_Toolbars_Dock_Area_Top");
            this._BaseToolControl_Toolbars_Dock_Area_Top.Name = "_BaseToolControl_Toolbars_Dock_Area_Top";
            this._BaseToolControl_Toolbars_Dock_Area_Top.ToolbarsManager = this.mToolbarsManager;
            // 
            // _BaseToolControl_Toolbars_Dock_Area_Bottom
            // 
            this._BaseToolControl_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BaseToolControl_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._BaseToolControl_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._BaseToolControl_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._BaseToolControl_Toolbars_Dock_Area_Bottom, "_BaseToolControl_Toolbars_Dock_Area_Bottom");
            this._BaseToolControl_Toolbars_Dock_Area_Bottom.Name = "_BaseToolControl_Toolbars_Dock_Area_Bottom";
            this._BaseToolControl_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.mToolbarsManager;
            // 
            // MoveToolControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mPropertyGrid);
            this.Controls.Add(this._BaseToolControl_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._BaseToolControl_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._BaseToolControl_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._BaseToolControl_Toolbars_Dock_Area_Top);
            this.Name = "MoveToolControl";
            ((System.ComponentModel.ISupportInitialize)(this.mToolbarsManager)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
