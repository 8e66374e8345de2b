/*
 * Shows a SectioningTool in a property grid, with a toolbar holding Invert and Reset buttons.
 * Assigning the SectioningTool property subscribes to the tool's bounding-box resize, copies units
 * from the host StruWalkerControl and shows the tool in the grid. OnLoad subscribes to the host's
 * model and units events. Units flow one way, from the StruWalkerControl into the tool, and each
 * change is followed by a grid refresh. Toolbar clicks write sectioning state into the
 * StruWalkerDocument and then invalidate the 3D view so it redraws.
 */
namespace TALLENEX.Applications.StruWalker.Controls
{
   using System;
   using System.Windows.Forms;
   using TALLENEX.Shared.Controls;
   using TALLENEX.Shared.StruCad;
   using TALLENEX.Shared.Graphics3D;
   using Infragistics.Win.UltraWinToolbars;


   /// <summary>
   /// Sectioning tool control
   /// </summary>
   public class SectioningToolControl : BaseToolControl
   {
      /// <summary>
      /// Tool shown in the property grid; it is set only through the SectioningTool property and
      /// may be null.
      /// </summary>
      private SectioningTool mSectioningTool;
      /// <summary>
      /// Grid item remembered so that Reselect can focus it again after the scale error message
      /// box.
      /// </summary>
      private GridItem mCurrentItem;
      private System.ComponentModel.IContainer components;
      private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager mToolbarsManager;
      private System.Windows.Forms.Panel BaseToolControl_Fill_Panel;
      private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Left;
      private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Right;
      private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Bottom;
      private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BaseToolControl_Toolbars_Dock_Area_Top;
      private TALLENEX.Shared.Controls.ACPropertyGrid mPropertyGrid;


      /// <summary>
      /// Initializes a new instance of the <see cref="SectioningToolControl"/> class.
      /// </summary>
      public SectioningToolControl()
      {
         // This call is required by the Windows Form Designer.
         InitializeComponent();
      }


      /// <summary>
      /// Gets or sets the sectioning tool.
      /// </summary>
      /// <value>The sectioning tool.</value>
      public SectioningTool SectioningTool
      {
         get { return mSectioningTool; }
         set
         {
            mSectioningTool = value;

            // A null value is stored but leaves the grid's current SelectedObject untouched;
            // UpdatePropertyGridObject is what clears it.
            if (mSectioningTool != null)
            {
               // Keeps the grid's displayed box values current when the tool changes its box
               // itself rather than through the grid.
               mSectioningTool.BoundingBoxResized += new EventHandler(SectioningTool_BoundingBoxResized);
               // This does nothing while StruWalkerControl is still null, which is why OnLoad
               // calls UpdateUnits again.
               UpdateUnits();
               this.mPropertyGrid.SelectedObject = mSectioningTool;
            }
         }
      }


      /// <summary>
      /// Raises the <see cref="Control.Load"/> event.
      /// </summary>
      /// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
      protected override void OnLoad(EventArgs e)
      {
         base.OnLoad(e);

         // Subscriptions and unit syncing are skipped at design time.
         if (!base.DesignMode)
         {
            this.StruWalkerControl.ModelChanged += new EventHandler(StruWalkerControl_ModelChanged);
            this.StruWalkerControl.UnitsChanged += new EventHandler(StruWalkerControl_UnitsChanged);

            // Covers a tool that was assigned before load, when the StruWalkerControl may not yet
            // have been available.
            UpdateUnits();
         }
      }


      /// <summary>
      /// Updates the property grid object.
      /// </summary>
      public void UpdatePropertyGridObject()
      {
         // Reassigning SelectedObject makes the grid rebuild its rows from the tool, and null
         // empties the grid.
         if (mSectioningTool != null)
            this.mPropertyGrid.SelectedObject = mSectioningTool;
         else
            this.mPropertyGrid.SelectedObject = null;
      }


      /// <summary>
      /// Updates the units of measurement
      /// </summary>
      private void UpdateUnits()
      {
         // Update the tool's and property grid's units
         if (mSectioningTool != null && this.StruWalkerControl != null)
         {
            // Update
            mSectioningTool.Units = this.StruWalkerControl.Units;
            mSectioningTool.UnitsOfMass = this.StruWalkerControl.UnitsOfMass;
            mSectioningTool.ImperialPrecision = this.StruWalkerControl.ImperialPrecision;
            // The tool's unit settings changed underneath the grid, so the grid is redrawn to show
            // its values with the new units.
            this.mPropertyGrid.Refresh();
         }
      }


      /// <summary>
      /// Utility for reselecting the current cell in the property grid
      /// </summary>
      private void Reselect()
      {
         // mCurrentItem stays null until a rejected scale value sets it.
         if (mCurrentItem != null)
            mCurrentItem.Select();
      }


      /// <summary>
      /// Selected model changed
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
      private void MoveTool_SelectedModelChanged(object sender, EventArgs e)
      {
         this.UpdatePropertyGridObject();
      }


      /// <summary>
      /// Sectioning tool bounding box resized.  Refresh the property grid.
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
      private void SectioningTool_BoundingBoxResized(object sender, EventArgs e)
      {
         this.mPropertyGrid.Refresh();
      }


      /// <summary>
      /// Struwalker control model changed.  Update the property grid object (sectioning tool).
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
      private void StruWalkerControl_ModelChanged(object sender, EventArgs e)
      {
         this.UpdatePropertyGridObject();
      }


      /// <summary>
      /// Struwalker control units changed.  Update the units of the sectioning tool.
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
      private void StruWalkerControl_UnitsChanged(object sender, EventArgs e)
      {
         this.UpdateUnits();
      }


      /// <summary>
      /// Property value changed in the property grid
      /// </summary>
      /// <param name="s">The sender</param>
      /// <param name="e">The event arguments</param>
      private void PropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
      {
         // when scale is less than zero, break the binding to allow the user
         // to re-enter the scale (otherwise, the control (from a DLL) will
         // reevaluate it's Scale property, which in turn, will reset the scale property)

         if (e.ChangedItem.PropertyDescriptor.Name == "Scale")
         {
            // The cast assumes the Scale property is a double.
            double scale = (double)e.ChangedItem.Value;

            // Zero and negative values are rejected; for example, entering -2 over 1.5 writes 1.5
            // back.
            if (scale <= 0.0)
            {
               // reset the scale
               MoveTool moveTool = this.mPropertyGrid.SelectedObject as MoveTool;
               moveTool.Scale = (double)e.OldValue;

               // set the current item to the Scale for reselecting after the
               // message box
               mCurrentItem = e.ChangedItem;
               // BeginInvoke queues Reselect on the message loop. It therefore runs after the
               // blocking message box below closes and the grid has finished its edit, which
               // returns focus to the Scale row.
               this.BeginInvoke(new MethodInvoker(Reselect));

               ErrorHandler.Instance.ReportErrorMessageBoxNoLog(StruCadErrorStrings.ScaleValueError,
                  null, ErrorHandler.ErrorLevel.high);
            }
         }

         // This runs for every edit, including a rejected scale, so the host is flagged as having
         // changes.
         this.StruWalkerControl.ChangesMade = true;
      }


      /// <summary>
      /// Toolbars manager tool click
      /// </summary>
      /// <param name="sender">The sender</param>
      /// <param name="e">The event arguments</param>
      private void ToolbarsManager_ToolClick(object sender, ToolClickEventArgs e)
      {
         // Keys match the tool keys created in InitializeComponent.
         switch (e.Tool.Key)
         {
            case "Invert":
            {
               // The state button has already toggled when ToolClick fires, so its Checked value
               // is the new inversion setting.
               this.mStruWalkerControl.StruWalkerDocument.SectioningInverted =
                  ((StateButtonTool)this.mToolbarsManager.Tools["Invert"]).Checked;
            } break;

            case "Reset":
            {
               // copy over the boundingbox
               this.mStruWalkerControl.StruWalkerDocument.SectioningBox = this.mStruWalkerControl.StruWalkerDocument.BoundingBox;
               this.SectioningTool.SectionBox = this.mStruWalkerControl.StruWalkerDocument.BoundingBox;

               // uncheck the inverted state
               ((StateButtonTool)this.mToolbarsManager.Tools["Invert"]).Checked = false;
            } break;

            default:
               break;
         }

         // This runs after every tool click, including unmatched keys, so the 3D view redraws with
         // the current sectioning state.
         this.mStruWalkerControl.View3DControl.Invalidate();
      }


      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         // components owns the toolbars manager and the property grid, which were created with it
         // as their container.
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }


      #region Windows Form Designer generated code

      /// <summary>
      /// This method is for the UI designer and specifies how the control
      /// is to initialize itself.
      /// Do not alter the contents of this method
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         Infragistics.Win.UltraWinToolbars.UltraToolbar _PropertiesToolbarsManager_Toolbar0 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Default");
         Infragistics.Win.UltraWinToolbars.StateButtonTool _PropertiesToolbarsManager_Toolbar0_Tool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Invert", "");
         Infragistics.Win.UltraWinToolbars.ButtonTool _PropertiesToolbarsManager_Toolbar0_Tool0 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Reset");
         Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Invert", "");
         Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Reset");
         this.mToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
         this.BaseToolControl_Fill_Panel = new System.Windows.Forms.Panel();
         this.mPropertyGrid = new TALLENEX.Shared.Controls.ACPropertyGrid(this.components);
         this._BaseToolControl_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
         this._BaseToolControl_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
         this._BaseToolControl_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
         this._BaseToolControl_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
         ((System.ComponentModel.ISupportInitialize)(this.mToolbarsManager)).BeginInit();
         this.BaseToolControl_Fill_Panel.SuspendLayout();
         this.SuspendLayout();
         // 
         // mToolbarsManager
         // 
         this.mToolbarsManager.DesignerFlags = 1;
         this.mToolbarsManager.DockWithinContainer = this;
         _PropertiesToolbarsManager_Toolbar0.DockedColumn = 0;
         _PropertiesToolbarsManager_Toolbar0.DockedRow = 0;
         _PropertiesToolbarsManager_Toolbar0.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            _PropertiesToolbarsManager_Toolbar0_Tool1,
            _PropertiesToolbarsManager_Toolbar0_Tool0});
         _PropertiesToolbarsManager_Toolbar0.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
         _PropertiesToolbarsManager_Toolbar0.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
         _PropertiesToolbarsManager_Toolbar0.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
         _PropertiesToolbarsManager_Toolbar0.Text = "Default";
         this.mToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            _PropertiesToolbarsManager_Toolbar0});
         this.mToolbarsManager.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
         StateButtonTool1.SharedPropsInternal.Caption = "Invert";
         StateButtonTool1.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
         ButtonTool1.SharedPropsInternal.Caption = "Reset";
         ButtonTool1.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
         this.mToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            StateButtonTool1,
            ButtonTool1});
         this.mToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ToolbarsManager_ToolClick);
         // 
         // BaseToolControl_Fill_Panel
         // 
         this.BaseToolControl_Fill_Panel.Controls.Add(this.mPropertyGrid);
         this.BaseToolControl_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
         this.BaseToolControl_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
         this.BaseToolControl_Fill_Panel.Location = new System.Drawing.Point(0, 25);
         this.BaseToolControl_Fill_Panel.Name = "BaseToolControl_Fill_Panel";
         this.BaseToolControl_Fill_Panel.Size = new System.Drawing.Size(344, 583);
         this.BaseToolControl_Fill_Panel.TabIndex = 0;
         // 
         // mPropertyGrid
         // 
         this.mPropertyGrid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
         this.mPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
         this.mPropertyGrid.EnableTabStops = false;
         this.mPropertyGrid.HelpBackColor = System.Drawing.SystemColors.Window;
         this.mPropertyGrid.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(231)))), ((int)(((byte)(238)))));
         this.mPropertyGrid.Location = new System.Drawing.Point(0, 0);
         this.mPropertyGrid.Name = "mPropertyGrid";
         this.mPropertyGrid.ProcessCommandKeyEventHook = null;
         this.mPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
         this.mPropertyGrid.Size = new System.Drawing.Size(344, 583);
         this.mPropertyGrid.TabIndex = 0;
         this.mPropertyGrid.ToolbarVisible = false;
         // 
         // _BaseToolControl_Toolbars_Dock_Area_Left
         // 
         this._BaseToolControl_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
         this._BaseToolControl_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
         this._BaseToolControl_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
         this._BaseToolControl_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
         this._BaseToolControl_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 25);
         this._BaseToolControl_Toolbars_Dock_Area_Left.Name = "_BaseToolControl_Toolbars_Dock_Area_Left";
         this._BaseToolControl_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 583);
         this._BaseToolControl_Toolbars_Dock_Area_Left.ToolbarsManager = this.mToolbarsManager;
         // 
         // _BaseToolControl_Toolbars_Dock_Area_Right
         // 
         this._BaseToolControl_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
         this._BaseToolControl_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
         this._BaseToolControl_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
         this._BaseToolControl_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
         this._BaseToolControl_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(344, 25);
         this._BaseToolControl_Toolbars_Dock_Area_Right.Name = "_BaseToolControl_Toolbars_Dock_Area_Right";
         this._BaseToolControl_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 583);
         this._BaseToolControl_Toolbars_Dock_Area_Right.ToolbarsManager = this.mToolbarsManager;
         // 
         // _BaseToolControl_Toolbars_Dock_Area_Top
         // 
         this._BaseToolControl_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
         this._BaseToolControl_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
         this._BaseToolControl_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
         this._BaseToolControl_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
         this._BaseToolControl_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
         this._BaseToolControl_Toolbars_Dock_Area_Top.Name = "_BaseToolControl_Toolbars_Dock_Area_Top";
         this._BaseToolControl_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(344, 25);
         this._BaseToolControl_Toolbars_Dock_Area_Top.ToolbarsManager = this.mToolbarsManager;
         // 
         // _BaseToolControl_Toolbars_Dock_Area_Bottom
         // 
         this._BaseToolControl_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
         this._BaseToolControl_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
         this._BaseToolControl_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
         this._BaseToolControl_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
         this._BaseToolControl_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 608);
         this._BaseToolControl_Toolbars_Dock_Area_Bottom.Name = "_BaseToolControl_Toolbars_Dock_Area_Bottom";
         this._BaseToolControl_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(344, 0);
         this._BaseToolControl_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.mToolbarsManager;
         // 
         // SectioningToolControl
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.BackgroundImage = null;
         this.Controls.Add(this.BaseToolControl_Fill_Panel);
         this.Controls.Add(this._BaseToolControl_Toolbars_Dock_Area_Left);
         this.Controls.Add(this._BaseToolControl_Toolbars_Dock_Area_Right);
         this.Controls.Add(this._BaseToolControl_Toolbars_Dock_Area_Bottom);
         this.Controls.Add(this._BaseToolControl_Toolbars_Dock_Area_Top);
         this.Name = "SectioningToolControl";
         this.Size = new System.Drawing.Size(344, 608);
         ((System.ComponentModel.ISupportInitialize)(this.mToolbarsManager)).EndInit();
         this.BaseToolControl_Fill_Panel.ResumeLayout(false);
         this.ResumeLayout(false);

      }
      #endregion
   }
}
