/*
 * Hosts a Gantt chart view on a ribbon form and lets the user pick a chart file to open. The
 * parameterless LoadGanttChart shows an open-file dialog. Only a chosen .gsw path is forwarded to
 * LoadGanttChart(string); a .bswx choice or a cancelled dialog ends the call. InitializeComponent
 * links the Gantt view to the calendar info and calendar look components, and those two are owned
 * by the components container that Dispose releases.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.StruCad;

namespace TALLENEX.Applications.StruWalker
{
    public class GanttChartForm : TALLENEX.Shared.Controls.Forms.BaseRibbonForm, IStruWalkerGanttChartInterface
    {
        #region Constructors (1) 

    public GanttChartForm()
    {            
        InitializeComponent();         
    }

        #endregion Constructors 

        #region Methods (5) 

        // Public Methods (3) 

    public void LoadGanttChart()
    {
      OpenFileDialog openGanttChartDialog = new OpenFileDialog();
      // There are three filter entries: one covering both extensions, then each extension alone.
      // The combined entry comes first, so it is the one selected when the dialog opens.
      openGanttChartDialog.Filter =
          StruCadSystemStrings.AllFilesCaption + " (*.bswx;*.gsw)|*.bswx;*.gsw|"
          + StruCadSystemStrings.StruWalkerFileCaption + " (*.bswx)|*.bswx|"
          + StruCadSystemStrings.StruWalkerGanttChartFileCaption + " (*.gsw)|*.gsw";

      openGanttChartDialog.Multiselect = false;

      if (openGanttChartDialog.ShowDialog(this) == DialogResult.OK)
      {
        String fileExtension = System.IO.Path.GetExtension(openGanttChartDialog.FileName);

        // Path.GetExtension keeps the leading dot, and these comparisons are case-sensitive. A
        // name ending in .GSW therefore matches neither branch, and the call does nothing.
        if (fileExtension == ".bswx")
          return;
        else if (fileExtension == ".gsw")
          LoadGanttChart(openGanttChartDialog.FileName);
      }
    }

    public void LoadGanttChart(String filename)
    {
    }

    public void LoadGanttChart(StruWalkerDocument struwalkerDocument, AttributeDefinition primaryAttribute, AttributeDefinition secondaryAttribute)
        {
        }

        // Protected Methods (1) 

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

        // Private Methods (1) 

    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(GanttChartForm));
            this.mGanttView = new Infragistics.Win.UltraWinGanttView.UltraGanttView();
            this.mGanttChartCalendarInfo = new Infragistics.Win.UltraWinSchedule.UltraCalendarInfo(this.components);
            this.mGanttChartCalendarLook = new Infragistics.Win.UltraWinSchedule.UltraCalendarLook(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.mToolbarsManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mStatusBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mGanttView)).BeginInit();
            this.SuspendLayout();
            // 
            // mToolbarsManager
            // 
            this.mToolbarsManager.MenuSettings.ForceSerialization = true;
            this.mToolbarsManager.Ribbon.ApplicationMenuButtonImage = ((System.Drawing.Image)(resources.GetObject("mToolbarsManager.Ribbon.ApplicationMenuButtonImage")));
            this.mToolbarsManager.Ribbon.FileMenuStyle = Infragistics.Win.UltraWinToolbars.FileMenuStyle.ApplicationMenu2010;
            this.mToolbarsManager.Ribbon.Visible = true;
            this.mToolbarsManager.ToolbarSettings.ForceSerialization = true;
            // 
            // _BaseForm_Toolbars_Dock_Area_Left
            // 
            this._BaseForm_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._BaseForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 53);
            this._BaseForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(8, 560);
            // 
            // _BaseForm_Toolbars_Dock_Area_Right
            // 
            this._BaseForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(808, 53);
            this._BaseForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(8, 560);
            // 
            // _BaseForm_Toolbars_Dock_Area_Top
            // 
            this._BaseForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(816, 53);
            // 
            // _BaseForm_Toolbars_Dock_Area_Bottom
            // 
            this._BaseForm_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 0;
            this._BaseForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 613);
            this._BaseForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(816, 0);
            // 
            // mStatusBar
            // 
            this.mStatusBar.Location = new System.Drawing.Point(0, 613);
            this.mStatusBar.Size = new System.Drawing.Size(816, 23);
            // 
            // mGanttView
            // 
            this.mGanttView.CalendarInfo = this.mGanttChartCalendarInfo;
            this.mGanttView.CalendarLook = this.mGanttChartCalendarLook;
            this.mGanttView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGanttView.GridSettings.ColumnSettings.GetValue("Constraint").VisiblePosition = 6;
            this.mGanttView.GridSettings.ColumnSettings.GetValue("ConstraintDateTime").VisiblePosition = 7;
            this.mGanttView.GridSettings.ColumnSettings.GetValue("Dependencies").VisiblePosition = 4;
            this.mGanttView.GridSettings.ColumnSettings.GetValue("Deadline").VisiblePosition = 8;
            this.mGanttView.GridSettings.ColumnSettings.GetValue("Duration").VisiblePosition = 1;
            this.mGanttView.GridSettings.ColumnSettings.GetValue("EndDateTime").VisiblePosition = 3;
            this.mGanttView.GridSettings.ColumnSettings.GetValue("Milestone").VisiblePosition = 9;
            this.mGanttView.GridSettings.ColumnSettings.GetValue("Name").VisiblePosition = 0;
            this.mGanttView.GridSettings.ColumnSettings.GetValue("Notes").VisiblePosition = 10;
            this.mGanttView.GridSettings.ColumnSettings.GetValue("PercentComplete").VisiblePosition = 11;
            this.mGanttView.GridSettings.ColumnSettings.GetValue("Resources").VisiblePosition = 5;
            this.mGanttView.GridSettings.ColumnSettings.GetValue("StartDateTime").VisiblePosition = 2;
            this.mGanttView.GridSettings.ColumnSettings.GetValue("RowNumber").VisiblePosition = 12;
            this.mGanttView.Location = new System.Drawing.Point(8, 53);
            this.mGanttView.Name = "mGanttView";
            this.mGanttView.Size = new System.Drawing.Size(800, 560);
            this.mGanttView.TabIndex = 15;
            this.mGanttView.VerticalSplitterMinimumResizeWidth = 10;
            // 
            // mGanttChartCalendarInfo
            // 
            this.mGanttChartCalendarInfo.DataBindingsForAppointments.BindingContextControl = this;
            this.mGanttChartCalendarInfo.DataBindingsForOwners.BindingContextControl = this;
            // 
            // mGanttChartCalendarLook
            // 
            this.mGanttChartCalendarLook.ViewStyle = Infragistics.Win.UltraWinSchedule.ViewStyle.Office2010;
            // 
            // GanttChartForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(816, 636);
            this.Controls.Add(this.mGanttView);
            this.Name = "GanttChartForm";
            this.Text = "StruWalker Gantt Chart";
            this.Controls.SetChildIndex(this._BaseForm_Toolbars_Dock_Area_Top, 0);
            this.Controls.SetChildIndex(this.mStatusBar, 0);
            this.Controls.SetChildIndex(this._BaseForm_Toolbars_Dock_Area_Bottom, 0);
            this.Controls.SetChildIndex(this._BaseForm_Toolbars_Dock_Area_Right, 0);
            this.Controls.SetChildIndex(this._BaseForm_Toolbars_Dock_Area_Left, 0);
            this.Controls.SetChildIndex(this.mGanttView, 0);
            ((System.ComponentModel.ISupportInitialize)(this.mToolbarsManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mStatusBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mGanttView)).EndInit();
            this.ResumeLayout(false);
    }

    #endregion Methods 

        #region Fields (4) 

    /// <summary>
    /// The calendar info and calendar look are created with this container, so disposing it
    /// releases them.
    /// </summary>
    private IContainer components;
    private Infragistics.Win.UltraWinGanttView.UltraGanttView mGanttView;
    private Infragistics.Win.UltraWinSchedule.UltraCalendarLook mGanttChartCalendarLook;
    private Infragistics.Win.UltraWinSchedule.UltraCalendarInfo mGanttChartCalendarInfo;

    #endregion Fields 
    }
}
