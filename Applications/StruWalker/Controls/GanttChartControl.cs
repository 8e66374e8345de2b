/*
 * Lets the user create, import, edit and delete Gantt charts for the selected model, and animates
 * a build sequence from the active chart in the host 3D view. Each chart document keeps its tasks
 * in a DataSet. On load, a copy of that DataSet is bound to mCalendarInfo, which feeds mGanttView.
 * Task add, delete and property-change events copy the DataSet back into the document, and so does
 * UnloadChart. The AvailableCharts combo switches charts by unloading the current one and then
 * populating from the chosen document. Imported project XML goes through ReadGanttChart, ReadTasks
 * and GetWorkingDays into a new document before it takes the same load path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;

using Infragistics.Win;
using Infragistics.Win.Printing;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGanttView;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinDock;

using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.Utility;


namespace TALLENEX.Applications.StruWalker.Controls
{
    public partial class GanttChartControl : BaseToolControl
    {

        /// <summary>
        /// Set to true while a chart is being unloaded, loaded or imported, and reset to false once
        /// that work finishes.
        /// </summary>
        private bool mUpdating;
        /// <summary>
        /// True while the mouse is over the timeline area, as tracked by MouseEnterElement and
        /// MouseLeaveElement; GanttView_MouseClick reads it to decide whether a click on empty
        /// space clears the active task.
        /// </summary>
        private bool mOverTimeline;
        /// <summary>
        /// The chart document now bound to the view, or null when none is loaded; UnloadChart and
        /// the change handlers copy the live DataSet into its GanttSource.
        /// </summary>
        private GanttChartDocument mCurrentChart;
        /// <summary>
        /// The model whose GanttCharts dictionary fills the AvailableCharts combo; it becomes null
        /// when SelectedModelChanged receives null.
        /// </summary>
        private StruWalkerModel mSelectedModel;
        /// <summary>
        /// True while one of this control's modal dialogs or message boxes is open; it is exposed
        /// through ChildFormOpen.
        /// </summary>
        private bool mChildFormOpen;
        private bool mFullScreen;
        /// <summary>
        /// Created by SetFullScreen(true) to host this control, then closed, disposed and set to
        /// null by SetFullScreen(false).
        /// </summary>
        private Form mFullScreenForm;
        /// <summary>
        /// The parent the control had before going full screen, saved so FullScreenFormClosing can
        /// move the control back into it.
        /// </summary>
        private Control mPreviousParent;
        /// <summary>
        /// Keys of toolbar tools that only make sense when a task is active; each must match a key
        /// registered with mToolbarsManager, or the indexer lookup in ActiveTaskToolVisibility
        /// fails.
        /// </summary>
        private static readonly List<string> ActiveTaskTools = new List<string> {"InsertTaskBeforeActiveRow", "InsertTaskAfterActiveRow", "MoveTask", "PercentComplete", "DisplayTaskInformation"};        
        /// <summary>
        /// Written in the "{namespace}" form, so this string plus a local element name converts
        /// implicitly to a namespace-qualified XName in the Element and Descendants calls.
        /// </summary>
        private static readonly string ProjectXMLNamespace = "{http://schemas.microsoft.com/project}";
        /// <summary>
        /// Divisor for turning imported hour totals into calendar days, e.g. a 16-hour duration
        /// becomes TimeSpan.FromDays(16 / 8.0) = 2 days.
        /// </summary>
        private static readonly double HoursInWorkingDay = 8.0;
        /// <summary>
        /// DurationFormat values read from imported tasks; the default and null formats take the
        /// hours-to-days conversion, and the week format is rounded up to whole weeks.
        /// </summary>
        private static readonly int DefaultDurationFormat = 7;
        private static readonly int WeekDurationFormat = 9;
        private static readonly int NullDurationFormat = 21;
        /// <summary>
        /// ConstraintType used when an imported task has none, or has one that cannot be parsed;
        /// through the map it becomes 6.
        /// </summary>
        private static readonly int DefaultProjectConstraintType = 4;
        /// <summary>
        /// The mapped constraint value that ReadTasks replaces with
        /// DefaultInfragisticsConstraintType, so imported tasks never keep this value.
        /// </summary>
        private static readonly int InfragisticsAsapConstraintType = 1;        
        private static readonly int DefaultInfragisticsConstraintType = 6;
        /// <summary>
        /// Pairs each imported constraint type (First) with the Gantt view's constraint value
        /// (Second); Single() in ReadTasks throws when the imported value lies outside 0..7.
        /// </summary>
        private static readonly List<Pair<int,int>> ProjectInfragisticsConstraintTypeMap = new List<Pair<int,int>> () {
            new Pair<int,int> (0,1),
            new Pair<int,int> (1,0),
            new Pair<int,int> (2,5),
            new Pair<int,int> (3,4),
            new Pair<int,int> (4,6),
            new Pair<int,int> (5,7),
            new Pair<int,int> (6,2),
            new Pair<int,int> (7,3),            
        };
        /// <summary>
        /// Indexed by an imported DayType, where 1 is Sunday and 7 is Saturday; index 0 marks
        /// exception days, which GetWorkingDays skips.
        /// </summary>
        private static readonly List<string> ProjectInfragisticsDayMap = new List<string> {"Exception","Sunday","Monday","Tuesday","Wednesday","Thursday","Friday","Saturday"};


        public GanttChartControl ()
        {
            // Must run first, because every later statement looks up tools and controls that this
            // call creates.
            InitializeComponent ();

            // Applies the colour scheme in force at construction; OnCreateControl and the
            // ColorSchemeChanged handler apply it again later.
            this.UpdateAppearance ();

            // Until a chart is selected, only NewChart, ImportChart and AvailableCharts stay
            // usable, and the Gantt view is disabled.
            EnableTools (false);

            // This handler is attached in code rather than in the designer; the NewChart and
            // import paths detach it while they rebuild the combo, then attach it again.
            var availableChartsCombo = (ComboBoxTool)this.mToolbarsManager.Tools["AvailableCharts"];
            availableChartsCombo.ToolValueChanged += new ToolEventHandler (AvailableChartsCombo_ToolValueChanged);

            var percentTrackBarTool = (PopupControlContainerTool)this.mToolbarsManager.Tools["PercentComplete"];
            // Before the percent-complete popup opens, the trackbar is primed with the active
            // task's value.
            percentTrackBarTool.BeforeToolDropdown += new BeforeToolDropdownEventHandler (TrackbarPopup_BeforeToolDropdown);            

            Office2007ColorTable.ColorSchemeChanged += new EventHandler (Office2007ColorTable_ColorSchemeChanged);

            // No task is active yet, so the task-specific tools start hidden.
            ActiveTaskToolVisibility (false);
        }



        #region Properties

        public bool ChildFormOpen
        {
            get { return this.mChildFormOpen; }
        }

        public bool FullScreen
        {
            set { this.mFullScreen = value; }
            get { return this.mFullScreen; }
        }

        #endregion

        
        #region Document methods


        /// <summary>
        /// Rebuilds the view and the chart list after a model change or a deletion. When the model
        /// has charts, PopulateChartFromDocument runs, but it only acts if mCurrentChart is already
        /// set. Both callers unload first, which clears mCurrentChart, so the view stays empty and
        /// the combo has no selection until the user picks a chart.
        /// </summary>
        private void ResetChart ()
        {
            mUpdating = true;
            if (this.mSelectedModel.GanttCharts.Count > 0)
                PopulateChartFromDocument ();
            else
            {
                // With no charts left, a fresh business-hours calendar info replaces the old one,
                // and the change handler is attached again so later edits are still caught.
                this.mCurrentChart = null;
                this.mCalendarInfo = new UltraCalendarInfo ();
                this.mCalendarInfo.TaskWorkingHourMode = TaskWorkingHourMode.Business;
                this.mCalendarInfo.CalendarInfoChanged += new CalendarInfoChangedEventHandler (CalendarInfo_CalendarInfoChanged);
            }

            PopulateAvailableChartsCombo ();
            mUpdating = false;
        }

        /// <summary>
        /// Rebuilds the AvailableCharts list from the model. Each item's value is the chart
        /// document and its display text is the name of the chart's attribute. The item whose text
        /// matches the current chart's attribute name is selected, and the tools are enabled only
        /// when some item ended up selected.
        /// </summary>
        private void PopulateAvailableChartsCombo ()
        {
            ComboBoxTool availableChartsCombo = (ComboBoxTool)this.mToolbarsManager.Tools["AvailableCharts"];
            availableChartsCombo.ValueList.ValueListItems.Clear ();
            foreach (var entry in this.mSelectedModel.GanttCharts)
            {
                var item = availableChartsCombo.ValueList.ValueListItems.Add (entry.Value, entry.Key.Name);
                if (mCurrentChart != null && item.DisplayText == this.mCurrentChart.BaseAttribute.Name)
                    availableChartsCombo.SelectedItem = item;
            }
            EnableTools (availableChartsCombo.SelectedIndex > -1);
        }

        /// <summary>
        /// Always unloads first, so the outgoing chart's edits are copied into its document before
        /// the model reference changes.
        /// </summary>
        public void SelectedModelChanged (StruWalkerModel model)
        {
            this.UnloadChart ();
            if (model == null)
            {
                this.mSelectedModel = null;
                return;
            }

            this.mSelectedModel = model;
            this.ResetChart ();
        }

        /// <summary>
        /// Saves the loaded chart and then gives the control an empty calendar. A snapshot of the
        /// DataSet goes into the document's GanttSource, and the host is flagged as changed. After
        /// that the projects and tasks are cleared and mCalendarInfo is replaced with a new
        /// business-hours instance that has its change handler. This method does not attach the new
        /// instance to mGanttView; PopulateChartFromDocument does that when the next chart loads.
        /// </summary>
        private void UnloadChart ()
        {
            this.mUpdating = true;
            if (mCurrentChart != null)
            {
                // The view edits a copy of the document's DataSet, so edits reach the document
                // only through copies like this one.
                mCurrentChart.GanttSource = mGanttDataSet.Copy ();
                StruWalkerControl.ChangesMade = true;
                mCurrentChart = null;
            }

            mCalendarInfo.Projects.Clear ();
            mCalendarInfo.Tasks.Clear ();
            mCalendarInfo = new UltraCalendarInfo ();
            mCalendarInfo.TaskWorkingHourMode = TaskWorkingHourMode.Business;
            mCalendarInfo.CalendarInfoChanged += new CalendarInfoChangedEventHandler (CalendarInfo_CalendarInfoChanged);
            mCurrentChart = null;
            mUpdating = false;
        }


        /// <summary>
        /// Binds mCurrentChart to the view and does nothing while it is null. The calendar is
        /// cleared and reset, SetupDataSet builds an empty schema, and mGanttDataSet is then
        /// replaced by a copy of the document's GanttSource. Project and task bindings map calendar
        /// members to column names that must match the copied tables. Working days are applied
        /// before the view gets the calendar, and the displayed project is looked up by the chart's
        /// attribute name.
        /// </summary>
        private void PopulateChartFromDocument ()
        {
            if (this.mCurrentChart != null)
            {
                this.mCalendarInfo.Tasks.Clear ();
                this.mCalendarInfo.Projects.Clear ();
                this.mCalendarInfo.Reset ();

                this.SetupDataSet ();
                // Replaces the DataSet that SetupDataSet just built, so the bound schema is
                // whatever the copied GanttSource holds; the view works on this copy rather than
                // on the document's own data.
                this.mGanttDataSet = mCurrentChart.GanttSource.Copy ();

                // The binding managers come from this control's BindingContext.
                this.mCalendarInfo.DataBindingsForProjects.BindingContextControl = this;
                this.mCalendarInfo.DataBindingsForTasks.BindingContextControl = this;

                this.mCalendarInfo.DataBindingsForProjects.SetDataBinding (this.mGanttDataSet, "Projects");
                this.mCalendarInfo.DataBindingsForProjects.IdMember = "ProjectID";
                this.mCalendarInfo.DataBindingsForProjects.KeyMember = "ProjectKey";
                this.mCalendarInfo.DataBindingsForProjects.NameMember = "ProjectName";
                this.mCalendarInfo.DataBindingsForProjects.StartDateMember = "ProjectStartTime";

                this.mCalendarInfo.DataBindingsForTasks.SetDataBinding (this.mGanttDataSet, "Tasks");
                this.mCalendarInfo.DataBindingsForTasks.IdMember = "TaskID";
                this.mCalendarInfo.DataBindingsForTasks.ProjectKeyMember = "ProjectKey";
                this.mCalendarInfo.DataBindingsForTasks.NameMember = "TaskName";
                this.mCalendarInfo.DataBindingsForTasks.NotesMember = "TaskNotes";
                this.mCalendarInfo.DataBindingsForTasks.StartDateTimeMember = "TaskStartTime";
                this.mCalendarInfo.DataBindingsForTasks.DurationMember = "TaskDuration";
                this.mCalendarInfo.DataBindingsForTasks.ParentTaskIdMember = "ParentTaskID";
                this.mCalendarInfo.DataBindingsForTasks.PercentCompleteMember = "TaskPercentComplete";                
                this.mCalendarInfo.DataBindingsForTasks.ConstraintMember = "TaskConstraint";
                this.mCalendarInfo.DataBindingsForTasks.ConstraintDateTimeMember = "TaskConstraintDateTime";
                this.mCalendarInfo.DataBindingsForTasks.DeadlineMember = "TaskDeadline";
                this.mCalendarInfo.DataBindingsForTasks.MilestoneMember = "TaskMilestone";
                // Tag is given the literal column name here, not a member mapping like the other
                // bindings.
                this.mCalendarInfo.DataBindingsForTasks.Tag = "TaskTag";                
                this.mCalendarInfo.DataBindingsForTasks.AllPropertiesMember = "AllProperties";

                // Set again because Reset above may have restored the default working-hour mode.
                this.mCalendarInfo.TaskWorkingHourMode = TaskWorkingHourMode.Business;

                this.UpdateWorkingDays ();

                this.mGanttView.CalendarInfo = this.mCalendarInfo;
                // The Projects indexer is keyed by ProjectKey; imported charts store their name in
                // that column, so the lookup finds the project whose key equals the attribute
                // name.
                this.mGanttView.Project = this.mCalendarInfo.Projects[this.mCurrentChart.BaseAttribute.Name];
            }
        }

        /// <summary>
        /// Builds a fresh, empty DataSet with Projects and Tasks tables, clearing the previous one
        /// first. Columns added without a type default to string; date, duration and AllProperties
        /// columns are given explicit types.
        /// </summary>
        private void SetupDataSet ()
        {
            mGanttDataSet.Clear ();            
            mGanttDataSet = new DataSet ("GanttDataSet");
            mGanttDataSet.CaseSensitive = true;
            mGanttDataSet.RemotingFormat = SerializationFormat.Binary;

            DataTable projectsTable = mGanttDataSet.Tables.Add ("Projects");
            projectsTable.Columns.Add ("ProjectID");
            projectsTable.Columns.Add ("ProjectKey");
            projectsTable.Columns.Add ("ProjectName");
            projectsTable.Columns.Add ("ProjectStartTime", typeof (System.DateTime));

            DataTable tasksTable = mGanttDataSet.Tables.Add ("Tasks");
            tasksTable.Columns.Add ("TaskID");
            tasksTable.Columns.Add ("ProjectKey");
            tasksTable.Columns.Add ("TaskName");
            tasksTable.Columns.Add ("TaskNotes");
            tasksTable.Columns.Add ("TaskStartTime",typeof (System.DateTime));
            tasksTable.Columns.Add ("TaskDuration",typeof (System.TimeSpan));
            tasksTable.Columns.Add ("ParentTaskID");
            tasksTable.Columns.Add ("TaskPercentComplete");
            tasksTable.Columns.Add ("TaskConstraint");
            tasksTable.Columns.Add ("TaskConstraintDateTime",typeof (System.DateTime));
            tasksTable.Columns.Add ("TaskDeadline",typeof (System.DateTime));
            tasksTable.Columns.Add ("TaskMilestone");
            tasksTable.Columns.Add ("TaskTag");
            tasksTable.Columns.Add ("AllProperties", typeof (byte[]));
        }
        
        /// <summary>
        /// Walks the task tree depth first and restores the default bar colours on every task and
        /// subtask, undoing the orange highlight that GanttView_ActiveTaskChanged applies.
        /// </summary>
        private void ResetTimelineBarAppearance (TasksCollection tasks)
        {
            foreach (Task task in tasks)
            {
                task.TimelineSettings.BarSettings.BarAppearance.ResetBackColor ();
                task.TimelineSettings.BarSettings.BarAppearance.ResetBackColor2 ();
                ResetTimelineBarAppearance (task.Tasks);
            }
        }

        /// <summary>
        /// Copies the chart's stored weekday settings onto the calendar's days. Nothing happens
        /// when the chart has no stored weekdays. Otherwise each calendar day is matched by
        /// DayOfTheWeek, so the stored list needs an entry for every day the calendar holds.
        /// </summary>
        private void UpdateWorkingDays ()
        {            
            foreach (Infragistics.Win.UltraWinSchedule.DayOfWeek calendarWeekday in this.mCalendarInfo.DaysOfWeek)
            {
                if (this.mCurrentChart.WeekDays.Count > 0)
                {
                    var weekday = this.mCurrentChart.WeekDays.Find (delegate (Infragistics.Win.UltraWinSchedule.DayOfWeek x)
                                                               {
                                                                   return x.DayOfTheWeek == calendarWeekday.DayOfTheWeek;
                                                               });
                    calendarWeekday.IsWorkDay = weekday.IsWorkDay;                    
                    calendarWeekday.Visible = weekday.Visible;
                    calendarWeekday.LongDescription = weekday.LongDescription;
                    calendarWeekday.WorkDayStartTime = weekday.WorkDayStartTime;
                    calendarWeekday.WorkDayEndTime = weekday.WorkDayEndTime;
                }
            }   
        }


        #endregion


        #region Gantt Calendar Animation...


        /// <summary>
        /// The handler is attached only when a host control exists, so task updates from the
        /// animation can scroll the view.
        /// </summary>
        protected override void OnLoad (EventArgs e)
        {
            base.OnLoad (e);
            if (this.StruWalkerControl != null)
                this.StruWalkerControl.TaskUpdated += new EventHandler<TaskEventArgs> (StruWalkerControl_TaskUpdated);
        }

        /// <summary>
        /// Unchecking PlaySequence puts the toolbar back into its stopped state.
        /// </summary>
        public void StopGanttSequenceAnimation ()
        {
            var playSequenceTool = (StateButtonTool)this.mToolbarsManager.Tools["PlaySequence"];
            playSequenceTool.Checked = false;
        }

        /// <summary>
        /// Maps the trackbar position to an exponential speed factor, with 50 as the neutral point.
        /// At the designer default of 40: x = (40 - 50) / 25 = -0.4, so speed = e^-0.4 ≈ 0.67. At
        /// 50 the speed is 1.0; at the maximum of 80 it is e^1.2 ≈ 3.32; at 0 it is e^-2 ≈ 0.14.
        /// </summary>
        private void SetAnimationSpeed (UltraTrackBar trackbar)
        {
            double x = ((double)trackbar.Value - (double)50) / 25.0; ;
            double speed = Math.Exp (x);
            this.StruWalkerControl.SetErectionSequenceSpeed (speed);
        }
        
        #endregion
        

        #region Private ToolbarManager Methods


        /// <summary>
        /// Enables or disables every tool except NewChart, ImportChart and AvailableCharts, and the
        /// Gantt view with them. PauseSequence is skipped when enabling, because it should only
        /// become usable once PlaySequence starts an animation.
        /// </summary>
        private void EnableTools (bool enable)
        {
            foreach (var tool in this.mToolbarsManager.Tools)
            {
                if (tool.Key != "NewChart" && tool.Key != "ImportChart" && tool.Key != "AvailableCharts")
                {
                    if (enable && tool.Key == "PauseSequence")
                        continue;

                    tool.SharedProps.Enabled = enable;
                }
            }

            this.mGanttView.Enabled = enable;
        }
        
        /// <summary>
        /// Restyles the grid and timeline to match the current Office 2007 colour scheme.
        /// Appearances are reset first, so nothing from the previous scheme is kept. Default and
        /// Blue get a light blue header with black text, Black gets grey with white text, and every
        /// other scheme gets a pale grey with black text. The font name and size are then copied
        /// onto the cells, the headers and each tooltip. BeginUpdate and EndUpdate wrap the whole
        /// change so the view repaints once.
        /// </summary>
        private void UpdateAppearance ()
        {
            this.mGanttView.BeginUpdate ();
            this.mGanttView.GridSettings.ResetCellAppearance ();
            this.mGanttView.GridSettings.ResetColumnHeaderAppearance ();
            this.mGanttView.GridSettings.ResetRowSelectorAppearance ();
            this.mGanttView.GridSettings.ResetRowSelectorHeaderAppearance ();
            this.mGanttView.TimelineSettings.ResetColumnHeaderAppearance ();
            this.mGanttView.TimelineSettings.ResetNonWorkingHourAppearance ();
                        
            // This Font is only a source for its name and size in points; it is never assigned to
            // the view directly.
            var font = new Font ("Segoe UI",8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            Color backColor;
            if (Office2007ColorTable.ColorScheme == Office2007ColorScheme.Default ||            
                Office2007ColorTable.ColorScheme == Office2007ColorScheme.Blue)
            {
                backColor = Color.FromArgb (157, 196, 242);
                this.mGanttView.GridSettings.ColumnHeaderAppearance.ForeColor = Color.Black;
                this.mGanttView.GridSettings.ColumnHeaderAppearance.ThemedElementAlpha = Alpha.UseAlphaLevel;
                this.mGanttView.GridSettings.RowSelectorAppearance.ForeColor = Color.Black;
                this.mGanttView.GridSettings.RowSelectorHeaderAppearance.ForeColor = Color.Black;
                this.mGanttView.TimelineSettings.ColumnHeaderAppearance.ForeColor = Color.Black;
            }
            else if (Office2007ColorTable.ColorScheme == Office2007ColorScheme.Black)
            {
                backColor = Color.FromArgb (106, 106, 106);
                this.mGanttView.GridSettings.ColumnHeaderAppearance.ForeColor = Color.White;
                this.mGanttView.GridSettings.ColumnHeaderAppearance.ThemedElementAlpha = Alpha.UseAlphaLevel;
                this.mGanttView.GridSettings.RowSelectorAppearance.ForeColor = Color.White;
                this.mGanttView.GridSettings.RowSelectorHeaderAppearance.ForeColor = Color.White;
                this.mGanttView.TimelineSettings.ColumnHeaderAppearance.ForeColor = Color.White;                
            }
            else
            {
                backColor = Color.FromArgb (208, 212, 221);
                this.mGanttView.GridSettings.ColumnHeaderAppearance.ForeColor = Color.Black;
                this.mGanttView.GridSettings.ColumnHeaderAppearance.ThemedElementAlpha = Alpha.UseAlphaLevel;
                this.mGanttView.GridSettings.RowSelectorAppearance.ForeColor = Color.Black;
                this.mGanttView.GridSettings.RowSelectorHeaderAppearance.ForeColor = Color.Black;
                this.mGanttView.TimelineSettings.ColumnHeaderAppearance.ForeColor = Color.Black;
            }

            this.mGanttView.GridSettings.ColumnHeaderAppearance.BackColor = backColor;            
            this.mGanttView.GridSettings.RowSelectorAppearance.BackColor = backColor;
            this.mGanttView.GridSettings.RowSelectorHeaderAppearance.BackColor = backColor;
            this.mGanttView.TimelineSettings.ColumnHeaderAppearance.BackColor = backColor;


            this.mGanttView.GridSettings.CellAppearance.FontData.Name = font.Name;
            this.mGanttView.GridSettings.CellAppearance.FontData.SizeInPoints = font.SizeInPoints;
            this.mGanttView.GridSettings.ColumnHeaderAppearance.FontData.Name = font.Name;
            this.mGanttView.GridSettings.ColumnHeaderAppearance.FontData.SizeInPoints = font.SizeInPoints;
            this.mGanttView.GridSettings.RowSelectorAppearance.FontData.Name = font.Name;
            this.mGanttView.GridSettings.RowSelectorAppearance.FontData.SizeInPoints = font.SizeInPoints;
                                
            this.mGanttView.TimelineSettings.ToolTipSettings.Appearance.FontData.Name = font.Name;
            this.mGanttView.TimelineSettings.ToolTipSettings.Appearance.FontData.SizeInPoints = font.SizeInPoints;
            this.mGanttView.TimelineSettings.ToolTipSettingsDeadline.Appearance.FontData.Name = font.Name;
            this.mGanttView.TimelineSettings.ToolTipSettingsDeadline.Appearance.FontData.SizeInPoints = font.SizeInPoints;
            this.mGanttView.TimelineSettings.ToolTipSettingsMilestone.Appearance.FontData.Name = font.Name;
            this.mGanttView.TimelineSettings.ToolTipSettingsMilestone.Appearance.FontData.SizeInPoints = font.SizeInPoints;
            this.mGanttView.TimelineSettings.ToolTipSettingsPercentComplete.Appearance.FontData.Name = font.Name;
            this.mGanttView.TimelineSettings.ToolTipSettingsPercentComplete.Appearance.FontData.SizeInPoints = font.SizeInPoints;
            this.mGanttView.TimelineSettings.ToolTipSettingsSummary.Appearance.FontData.Name = font.Name;
            this.mGanttView.TimelineSettings.ToolTipSettingsSummary.Appearance.FontData.SizeInPoints = font.SizeInPoints;
            this.mGanttView.TimelineSettings.ToolTipSettingsTaskDependency.Appearance.FontData.Name = font.Name;
            this.mGanttView.TimelineSettings.ToolTipSettingsTaskDependency.Appearance.FontData.SizeInPoints = font.SizeInPoints;

            // Non-working hours keep the same light grey under every scheme.
            this.mGanttView.TimelineSettings.NonWorkingHourAppearance.BackColor = Color.FromArgb (224,224,224);
            this.mGanttView.EndUpdate ();
        }

        /// <summary>
        /// The appearance is applied again once the control exists, so it reflects the colour
        /// scheme at that moment.
        /// </summary>
        protected override void OnCreateControl ()
        {
            base.OnCreateControl ();
            this.UpdateAppearance ();
        }
        
        /// <summary>
        /// Appends a blank 7-day root task that starts on the project's start date. Root tasks need
        /// their Project set to appear under the displayed project, so this assumes
        /// mGanttView.Project is not null.
        /// </summary>
        private void InsertTaskAtEnd ()
        {
            var task = this.mCalendarInfo.Tasks.Add (TimeSpan.FromDays (7), "");
            task.Project = this.mGanttView.Project;
            task.StartDateTime = this.mGanttView.Project.StartDate; ;
        }

        /// <summary>
        /// Shows or hides each tool in ActiveTaskTools together.
        /// </summary>
        private void ActiveTaskToolVisibility (bool visible)
        {
            foreach (var tool in GanttChartControl.ActiveTaskTools)
                this.mToolbarsManager.Tools[tool].SharedProps.Visible = visible;
        }

        /// <summary>
        /// Recursively searches a control tree and sets NullDateLabel on every calendar combo it
        /// finds, however deeply nested.
        /// </summary>
        private void ChangeNullDateLabel (Control.ControlCollection controls, string value)
        {

            foreach (Control control in controls)
            {                
                var calendarCombo = control as Infragistics.Win.UltraWinSchedule.UltraCalendarCombo;
                if (calendarCombo != null)
                    calendarCombo.NullDateLabel = value;

                if (control.HasChildren)
                    ChangeNullDateLabel (control.Controls, value);
            }            
        }

        /// <summary>
        /// Lets the user pick an XML file, reads it into a new chart document and loads it. Nothing
        /// happens when the dialog is cancelled or when ReadGanttChart returns null. The current
        /// chart is unloaded, and so saved, before the imported one becomes current.
        /// </summary>
        private void ImportGanttChart ()
        {
            using (var openFileDialog = new OpenFileDialog ())
            {
                openFileDialog.Filter = TALLENEX.Shared.StruCad.StruCadSystemStrings.AllFilesCaption + " (*.xml)|*.xml|Microsoft Project XML files (*.xml)|*.xml";
                if (openFileDialog.ShowDialog (this.StruWalkerControl.ParentForm) == DialogResult.OK)
                {
                    GanttChartDocument importedChart = this.ReadGanttChart (openFileDialog.FileName);

                    if (importedChart != null)
                    {
                        // The chart is registered with the model (replacing any chart stored for
                        // the same attribute) before the current chart is unloaded, so the combo
                        // rebuilt below lists it.
                        this.mSelectedModel.GanttCharts[importedChart.BaseAttribute] = importedChart;
                        if (mCurrentChart != null)
                            UnloadChart ();

                        mUpdating = true;
                        this.mCurrentChart = importedChart;
                        this.PopulateChartFromDocument ();
                        this.mGanttView.Refresh ();
                        var availableChartsCombo = ((ComboBoxTool)this.mToolbarsManager.Tools["AvailableCharts"]);
                        // The combo's handler is detached while the list is rebuilt and the new
                        // chart reselected, so the rebuild cannot start a second unload and reload
                        // of the chart just populated.
                        availableChartsCombo.ToolValueChanged -= new ToolEventHandler (this.AvailableChartsCombo_ToolValueChanged);
                        this.PopulateAvailableChartsCombo ();
                        availableChartsCombo.ToolValueChanged += new ToolEventHandler (this.AvailableChartsCombo_ToolValueChanged);
                        mUpdating = false;
                    }
                }
            }
        }

        /// <summary>
        /// Turns a project XML file into a GanttChartDocument, or returns null when the file is
        /// missing or has no Task elements. One Projects row is written using the file's Name
        /// without its extension (e.g. "Plan.mpp" becomes "Plan") as both key and name. The start
        /// date falls back to today. Tasks and the standard calendar's weekdays are then read, and
        /// an attribute definition with the same name is added to the model.
        /// </summary>
        private GanttChartDocument ReadGanttChart (string filePath)
        {
            if (File.Exists (filePath))
            {
                DataSet importedChartData = GanttChartDocument.CreateBlankDataSource ();

                XElement gantt_xml = XElement.Load (filePath);

                string nameElementName = GanttChartControl.ProjectXMLNamespace + "Name";
                string name = gantt_xml.Element (nameElementName) != null ? gantt_xml.Element (nameElementName).Value : null;
                if (!String.IsNullOrEmpty (name))
                    name = Path.GetFileNameWithoutExtension (name);

                DateTime projectStartDate = DateTime.Today;
                string startElementName = GanttChartControl.ProjectXMLNamespace + "StartDate";
                string startDate = gantt_xml.Element (startElementName) != null ? gantt_xml.Element (startElementName).Value : null;                    
                // DateTime.Parse throws a FormatException on a StartDate it cannot read; there is
                // no fallback here, unlike the missing-element case.
                if (!String.IsNullOrEmpty (startDate))
                    projectStartDate = DateTime.Parse (startDate);

                Guid projectId = new Guid ();
                // ProjectKey and ProjectName both hold the name; ReadTasks writes the same name
                // into each task's ProjectKey, which is what ties the tasks to this project.
                importedChartData.Tables["Projects"].Rows.Add (projectId.ToString (), name, name, projectStartDate);

                string tasksElementName = GanttChartControl.ProjectXMLNamespace + "Tasks";
                XElement tasks_element = gantt_xml.Element (tasksElementName);
                string taskElementName = GanttChartControl.ProjectXMLNamespace + "Task";
                // A file without any Task descendants produces no chart at all.
                if (tasks_element != null && tasks_element.Descendants (taskElementName).Count () > 0)
                {
                    ReadTasks (tasks_element, importedChartData, name);
                    string calendarsElementName = GanttChartControl.ProjectXMLNamespace + "Calendars";                    

                    Dictionary<string, Pair<bool,List<DateTime>>> workingDays = null;
                    workingDays = GetWorkingDays (gantt_xml.Element (calendarsElementName));
                    // A string attribute named after the project becomes the new chart's base
                    // attribute, so the chart's name matches the Projects key written above.
                    AttributeDefinition projectAttributeDefinition = this.mSelectedModel.AddAttributeDefinition (name, typeof (string));
                    return new GanttChartDocument (projectAttributeDefinition, this.mSelectedModel, importedChartData, new Dictionary<object, List<Entity>> (), workingDays);
                }                
            }

            return null;
        }
        
        /// <summary>
        /// Adds one Tasks row per usable Task element, using a new GUID as the TaskID. Tasks with
        /// ID 0, a missing ID (Convert.ToInt32 of null is 0), no name or an unparsable Start are
        /// skipped. Parents come from OutlineNumber through a map of outline numbers to GUIDs, so
        /// each parent must appear before its children. A duplicate outline number makes
        /// Dictionary.Add throw.
        /// </summary>
        private void ReadTasks (XElement tasksElement, DataSet importedChartData, string projectName)
        {
            Dictionary<string, string> guidTaskRelationship = new Dictionary<string, string> ();
            string taskElementName = GanttChartControl.ProjectXMLNamespace + "Task";
            foreach (XElement task_element in tasksElement.Descendants (taskElementName))
            {
                string taskId, taskName, taskNotes, taskStart,taskDurationFormat, taskOutlineNumber, taskPercentComplete, taskConstraintType, taskConstraint,  taskDeadline, milestone; 
                DateTime taskStartTime; 

                string taskIdElementName = GanttChartControl.ProjectXMLNamespace + "ID";
                taskId = task_element.Element (taskIdElementName) != null ? task_element.Element (taskIdElementName).Value : null;                
                if (Convert.ToInt32 (taskId) != 0)
                {
                    string taskNameElementName = GanttChartControl.ProjectXMLNamespace + "Name";
                    taskName = task_element.Element (taskNameElementName) != null ? task_element.Element (taskNameElementName).Value : null;

                    if (!String.IsNullOrEmpty (taskName))
                    {
                        string taskGuid = Guid.NewGuid ().ToString ();
                        string notesElementName = GanttChartControl.ProjectXMLNamespace + "Notes";
                        taskNotes = task_element.Element (notesElementName) != null ? task_element.Element (notesElementName).Value : null;
                                                    
                        string startElementName = GanttChartControl.ProjectXMLNamespace + "Start";
                        taskStart = task_element.Element (startElementName) != null ? task_element.Element (startElementName).Value : null;

                        // The Start value is both the task start and, below, its constraint date.
                        if (DateTime.TryParse(taskStart,out taskStartTime))
                        {
                            string taskDurationElementName = GanttChartControl.ProjectXMLNamespace + "Duration";
                            string taskDuration = task_element.Element (taskDurationElementName) != null ? task_element.Element (taskDurationElementName).Value : null;
                            // Duration is read as an ISO 8601 span such as PT16H0M0S; XmlConvert
                            // throws on text it cannot parse.
                            TimeSpan taskDurationTimeSpan = XmlConvert.ToTimeSpan (taskDuration);

                            string taskDurationFormatElementName = GanttChartControl.ProjectXMLNamespace + "DurationFormat";
                            taskDurationFormat = task_element.Element (taskDurationFormatElementName) != null ? task_element.Element (taskDurationFormatElementName).Value : null;

                            int result = 0;
                            // An unparsable, default or null format means the span counts working
                            // hours, which are converted to calendar days at 8 hours a day; e.g.
                            // PT40H gives 40 / 8 = 5 days.
                            if (!int.TryParse (taskDurationFormat, out result) || result == GanttChartControl.DefaultDurationFormat || result == GanttChartControl.NullDurationFormat)
                                taskDurationTimeSpan = TimeSpan.FromDays (taskDurationTimeSpan.TotalHours / GanttChartControl.HoursInWorkingDay);
                            else if (result == WeekDurationFormat)
                            {
                                // Week format rounds the raw span up to whole weeks. For 10 days:
                                // numDays 7 < 10, so numDays becomes 14 and numWeeks 2; 14 < 10
                                // fails, giving 14 days. For 3 days the loop never runs, and the
                                // result is 7 days.
                                int numWeeks = 1;
                                double numDays = 7;
                                for (numWeeks = 1; numDays < taskDurationTimeSpan.TotalDays; numWeeks++)
                                    numDays += 7;                                

                                taskDurationTimeSpan = TimeSpan.FromDays (numWeeks * 7);
                            }

                            string taskOutlineNumberElementName = GanttChartControl.ProjectXMLNamespace + "OutlineNumber";
                            taskOutlineNumber = task_element.Element (taskOutlineNumberElementName) != null ? task_element.Element (taskOutlineNumberElementName).Value : null;

                            string parentTaskId = null;
                            // Only dotted outline numbers have a parent; top-level tasks keep a
                            // null ParentTaskID.
                            if (taskOutlineNumber.Contains ('.'))
                            {
                                string parentOutlineNumber = null;
                                // The last segment is dropped and the rest rejoined, e.g. "2.3.1"
                                // splits into [2, 3, 1] and the loop builds "2.3", the parent's
                                // outline number.
                                string[] parentOutlineDepth = taskOutlineNumber.Split (new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                                for (int j = 0; j < parentOutlineDepth.Length - 1; j++)
                                {
                                    if (j == 0)
                                        parentOutlineNumber = parentOutlineDepth[j];
                                    else
                                        parentOutlineNumber += "." + parentOutlineDepth[j];
                                }

                                // The dictionary indexer throws KeyNotFoundException if the
                                // parent's outline number was never recorded.
                                parentTaskId = guidTaskRelationship[parentOutlineNumber];
                            }

                            // Recorded before any later checks, so children can find this task's
                            // GUID by its outline number.
                            guidTaskRelationship.Add (taskOutlineNumber, taskGuid);
                            string taskPercentCompleteElementName = GanttChartControl.ProjectXMLNamespace + "PercentComplete";
                            taskPercentComplete = task_element.Element (taskPercentCompleteElementName) != null ? task_element.Element (taskPercentCompleteElementName).Value : null;
                            int taskPercentCompleteNumeric = 0;
                            // A missing or non-integer PercentComplete becomes 0.
                            if (!int.TryParse (taskPercentComplete, out taskPercentCompleteNumeric))
                                taskPercentCompleteNumeric = 0;
                            
                            string constraintTypeElementName = GanttChartControl.ProjectXMLNamespace + "ConstraintType";
                            string constraintType = task_element.Element (constraintTypeElementName) != null ? task_element.Element (constraintTypeElementName).Value : null;
                            result = 0;
                            if (!int.TryParse (constraintType, out result))
                                result = GanttChartControl.DefaultProjectConstraintType;

                            // The imported type is translated through the map, e.g. imported 3
                            // becomes 4 and the default 4 becomes 6.
                            result = GanttChartControl.ProjectInfragisticsConstraintTypeMap.Where (constraint => constraint.First == result).Select (constraint => constraint.Second).Single ();
                            if (result == InfragisticsAsapConstraintType)
                                result = GanttChartControl.DefaultInfragisticsConstraintType;

                            Nullable<DateTime> constraintTime = null;
                            DateTime parsedTime = default (DateTime);
                            // After the remap the value is never 1, so every task gets a
                            // constraint date here except those that mapped to 0; the date comes
                            // from the task's Start element.
                            if (result != 0 && result != 1)
                            {
                                string constraintDateElementName = GanttChartControl.ProjectXMLNamespace + "Start";                                    
                                taskConstraint = task_element.Element (constraintDateElementName) != null ? task_element.Element (constraintDateElementName).Value : null;
                                if (!DateTime.TryParse (taskConstraint, out parsedTime))
                                    continue;
                                constraintTime = parsedTime;
                            }

                            Nullable<DateTime> deadlineTime = null;
                            string deadlineElementName = GanttChartControl.ProjectXMLNamespace + "Deadline";
                            taskDeadline = task_element.Element (deadlineElementName) != null ? task_element.Element (deadlineElementName).Value : null;
                            if (DateTime.TryParse (taskDeadline, out parsedTime))
                                deadlineTime = parsedTime;

                            string milestoneElementName = GanttChartControl.ProjectXMLNamespace + "Milestone";
                            milestone = task_element.Element (milestoneElementName) != null ? task_element.Element (milestoneElementName).Value : null;
                            bool milestoneAsBoolean = XmlConvert.ToBoolean (milestone);
                            
                            // Values follow the Tasks column order, and the project name fills the
                            // ProjectKey column. Percent complete is stored as a float, the
                            // constraint date falls back to the start time, and the deadline is
                            // null when absent. TaskTag and AllProperties are left empty.
                            importedChartData.Tables["Tasks"].Rows.Add (new object[] {taskGuid, projectName, taskName, taskNotes, taskStartTime, taskDurationTimeSpan, parentTaskId, (float)taskPercentCompleteNumeric, result, constraintTime != null ? constraintTime.Value : taskStartTime, deadlineTime != null ? deadlineTime.Value : (Nullable<DateTime>) null, milestoneAsBoolean});
                        }
                    }                
                }            
            }
        }
        
        /// <summary>
        /// Reads the weekdays of the calendar named "Standard" into a map from day name to (is
        /// working, time list). Each working time contributes a From and a To entry, so the list
        /// length is even; two shifts such as 08:00 to 12:00 and 13:00 to 17:00 give four entries.
        /// An empty map is returned when there are no calendars or no standard calendar.
        /// </summary>
        private Dictionary<string, Pair<bool,List<DateTime>>> GetWorkingDays (XElement calendarsElement)
        {
            string calendarNameElementName = GanttChartControl.ProjectXMLNamespace + "Name";
            string calendarElementName = GanttChartControl.ProjectXMLNamespace + "Calendar";
            Dictionary<string, Pair<bool,List<DateTime>>> workingDays = new Dictionary<string, Pair<bool,List<DateTime>>> ();
            if (calendarsElement != null && calendarsElement.Descendants (calendarElementName).Count () > 0)
            {                
                //To start I'll only import the standard calendar
                XElement standardCalendar = calendarsElement.Descendants (calendarElementName).Where ((calendar) => calendar.Element (calendarNameElementName).Value == "Standard").SingleOrDefault ();
                if (standardCalendar != null)
                {
                    string weekDaysElementName = GanttChartControl.ProjectXMLNamespace + "WeekDays";
                    string weekDayElementName = GanttChartControl.ProjectXMLNamespace + "WeekDay";
                    XElement weekDaysElement = standardCalendar.Element (weekDaysElementName);
                    if (weekDaysElement != null && weekDaysElement.Descendants (weekDayElementName).Count () > 0)
                    {
                        foreach (XElement weekDayElement in weekDaysElement.Descendants (weekDayElementName))
                        {
                            string dayTypeElementName = GanttChartControl.ProjectXMLNamespace + "DayType";
                            string dayType = weekDayElement.Element (dayTypeElementName) != null ? weekDayElement.Element (dayTypeElementName).Value : null;
                            // DayType 0 marks exception days and is skipped; 1 to 7 index into
                            // ProjectInfragisticsDayMap, and a repeated DayType makes
                            // Dictionary.Add throw.
                            int dayTypeAsInt = Convert.ToInt32 (dayType);
                            if (dayTypeAsInt != 0)
                            {
                                string dayWorkingElementName = GanttChartControl.ProjectXMLNamespace + "DayWorking";
                                string dayWorking = weekDayElement.Element (dayWorkingElementName) != null ? weekDayElement.Element (dayWorkingElementName).Value : null;
                                bool isDayWorking = XmlConvert.ToBoolean (dayWorking);
                                
                                List<DateTime> workingTimesList = new List<DateTime>();
                                if (isDayWorking)
                                {
                                    string workingTimesElementName = GanttChartControl.ProjectXMLNamespace + "WorkingTimes";
                                    string workingTimeElementName = GanttChartControl.ProjectXMLNamespace + "WorkingTime";
                                    string fromTimeElementName = GanttChartControl.ProjectXMLNamespace + "FromTime";
                                    string toTimeElementName = GanttChartControl.ProjectXMLNamespace + "ToTime";

                                    XElement workingTimesElement = weekDayElement.Element (workingTimesElementName);
                                    if (workingTimesElement != null && workingTimesElement.Descendants (workingTimeElementName).Count () > 0)
                                    {                                        
                                        foreach (XElement workingTimeElement in workingTimesElement.Descendants (workingTimeElementName))
                                        {
                                            string fromTimeString = workingTimeElement.Element (fromTimeElementName) != null ? workingTimeElement.Element (fromTimeElementName).Value : null;
                                            DateTime fromTime = default (DateTime);
                                            // A time-only string such as "08:00:00" parses to
                                            // today's date at that time, so only the time part
                                            // carries meaning.
                                            if (DateTime.TryParse (fromTimeString, out fromTime))
                                            {
                                                string toTimeString = workingTimeElement.Element (toTimeElementName) != null ? workingTimeElement.Element (toTimeElementName).Value : null;
                                                DateTime toTime = default (DateTime);
                                                // A pair is kept only when both ends parse, which
                                                // keeps the list in From, To order.
                                                if (DateTime.TryParse (toTimeString, out toTime))
                                                {
                                                    workingTimesList.Add (fromTime);
                                                    workingTimesList.Add (toTime);
                                                }
                                            }                                                
                                        }                                        
                                    }
                                }

                                workingDays.Add (GanttChartControl.ProjectInfragisticsDayMap[dayTypeAsInt],new Pair<bool,List<DateTime>> (isDayWorking,workingTimesList));
                            }                            
                        }
                    }
                }
            }

            return workingDays;
        }

        

        
        #endregion



        #region ToolbarManager Events


        /// <summary>
        /// Handles every toolbar click by tool key. Each dialog sets mChildFormOpen around itself.
        /// Chart-level actions go through UnloadChart and PopulateChartFromDocument so the document
        /// stays in step, while task actions edit the active task directly. Whichever key was
        /// clicked, the host is flagged as changed at the end.
        /// </summary>
        private void ToolbarsManager_ToolClick (object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "NewChart":
                    {
                        if (!(this.mSelectedModel == null))
                        {
                            using (GanttChartSummaryForm NewGanttChartDialog = new GanttChartSummaryForm (this.mSelectedModel))
                            {
                                this.mChildFormOpen = true;
                                // Any result other than Cancel is treated as confirmation.
                                if (NewGanttChartDialog.ShowDialog (this) != DialogResult.Cancel)
                                {
                                    // The old chart is saved and cleared before the new document
                                    // takes its place.
                                    UnloadChart ();
                                    this.mCurrentChart = new GanttChartDocument (NewGanttChartDialog.SelectedAttribute, this.mSelectedModel, NewGanttChartDialog.CreatedBy, NewGanttChartDialog.Description, NewGanttChartDialog.Notes, DateTime.Today);
                                    // At most one chart is kept per attribute, so an existing
                                    // chart for the chosen attribute is replaced.
                                    if (this.mSelectedModel.GanttCharts.ContainsKey (NewGanttChartDialog.SelectedAttribute))
                                        this.mSelectedModel.GanttCharts.Remove (NewGanttChartDialog.SelectedAttribute);
                                    this.mSelectedModel.GanttCharts.Add (NewGanttChartDialog.SelectedAttribute,this.mCurrentChart);
                                    // The document's basic chart content is created first, so
                                    // PopulateChartFromDocument has a GanttSource to copy and
                                    // bind.
                                    this.mCurrentChart.CreateBasicChart ();
                                    this.PopulateChartFromDocument ();
                                    this.mGanttView.Refresh ();
                                    ((ComboBoxTool)this.mToolbarsManager.Tools["AvailableCharts"]).ToolValueChanged -= new ToolEventHandler (this.AvailableChartsCombo_ToolValueChanged);
                                    this.PopulateAvailableChartsCombo ();
                                    ((ComboBoxTool)this.mToolbarsManager.Tools["AvailableCharts"]).ToolValueChanged += new ToolEventHandler (this.AvailableChartsCombo_ToolValueChanged);
                                }
                                this.mChildFormOpen = false;
                            }
                        }

                        break;
                    }

                case "ImportChart":
                    {
                        if (!(this.mSelectedModel == null))
                            this.ImportGanttChart ();                        
                        break;
                    }

                case "ChartSummary":
                    {
                        if (!(this.mCurrentChart == null))
                        {
                            this.mChildFormOpen = true;
                            using (GanttChartSummaryForm ganttChartDialog = new GanttChartSummaryForm (this.mCurrentChart))
                            {
                                ganttChartDialog.ShowDialog (this);
                            }
                            this.mChildFormOpen = false;
                        }

                        break;
                    }

                case "DeleteChart":
                    {
                        if (!(this.mSelectedModel == null || this.mCurrentChart == null))
                        {
                            this.mChildFormOpen = true;
                            var result = MessageBox.Show (TALLENEX.Shared.StruCad.StruCadSystemStrings.DeleteGanttChartPromptCaption, TALLENEX.Shared.StruCad.StruCadSystemStrings.DeleteGanttChartCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            this.mChildFormOpen = false;
                            if (result == DialogResult.Yes)
                            {
                                // Captured before UnloadChart, because UnloadChart sets
                                // mCurrentChart to null.
                                var attribute = this.mCurrentChart.BaseAttribute;
                                this.UnloadChart ();
                                this.mSelectedModel.GanttCharts.Remove (attribute);
                                // The current chart is now null, so this leaves the view empty,
                                // rebuilds the combo and disables the chart tools.
                                this.ResetChart ();
                            }
                        }

                        break;
                    }

                case "DisplayTaskInformation":
                    {
                        this.mChildFormOpen = true;
                        // The designer sets AutoDisplayTaskDialog to Never, so this button is how
                        // the task dialog is opened.
                        if (this.mCurrentChart != null)                        
                            this.mGanttView.DisplayTaskDialog (this.mGanttView.ActiveTask, this.ParentForm);
                        this.mChildFormOpen = false;
                        break;
                    }

                // Inserts a 7-day task at the active task's own index, so the active task moves
                // down one place; e.g. an active task at index 2 ends up at 3. Subtasks go into
                // their parent's collection, and root tasks go into the calendar and need their
                // Project set. With no active task, a task is appended instead.
                case "InsertTaskBeforeActiveRow":
                    {
                        if (this.mGanttView.ActiveTask != null)
                        {
                            int index = -1;
                            if (this.mGanttView.ActiveTask.Parent != null)
                            {
                                index = this.mGanttView.ActiveTask.Parent.Tasks.IndexOf (this.mGanttView.ActiveTask);
                                this.mGanttView.ActiveTask.Parent.Tasks.Insert (index, this.mGanttView.ActiveTask.StartDateTime, TimeSpan.FromDays (7), "");
                            }
                            else
                            {
                                index = this.mCalendarInfo.Tasks.IndexOf (this.mGanttView.ActiveTask);
                                var task = this.mCalendarInfo.Tasks.Insert (index, this.mGanttView.ActiveTask.StartDateTime, TimeSpan.FromDays (7), "");
                                task.Project = this.mGanttView.Project;
                            }
                        }
                        else
                            this.InsertTaskAtEnd ();
                        break;
                    }

                case "InsertTaskAfterActiveRow":
                    {
                        if (this.mGanttView.ActiveTask != null)
                        {
                            int index = -1;
                            if (this.mGanttView.ActiveTask.Parent != null)
                            {
                                // Adding one places the new task just after the active one; e.g.
                                // an active task at index 2 gets the new task at 3.
                                index = this.mGanttView.ActiveTask.Parent.Tasks.IndexOf (this.mGanttView.ActiveTask) + 1;
                                this.mGanttView.ActiveTask.Parent.Tasks.Insert (index, this.mGanttView.ActiveTask.StartDateTime, TimeSpan.FromDays (7), "");
                            }
                            else
                            {
                                index = this.mCalendarInfo.Tasks.IndexOf (this.mGanttView.ActiveTask) + 1;
                                var task = this.mCalendarInfo.Tasks.Insert (index, this.mGanttView.ActiveTask.StartDateTime, TimeSpan.FromDays (7), "");
                                task.Project = this.mGanttView.Project;
                            }
                        }
                        else
                            this.InsertTaskAtEnd ();
                        break;
                    }

                case "InsertTaskAtEnd":
                    {
                        this.InsertTaskAtEnd ();
                        break;
                    }

                case "DayForwards":
                    {
                        if (this.mGanttView.ActiveTask != null)
                            this.mGanttView.ActiveTask.StartDateTime = this.mGanttView.ActiveTask.StartDateTime.AddDays (1);

                        break;
                    }

                case "WeekForwards":
                    {
                        if (this.mGanttView.ActiveTask != null)
                            this.mGanttView.ActiveTask.StartDateTime = this.mGanttView.ActiveTask.StartDateTime.AddDays (7);

                        break;
                    }

                // Shifts the task by a fixed 28 days, not by a calendar month, so the move is
                // always exactly four weeks.
                case "MonthForwards":
                    {
                        if (this.mGanttView.ActiveTask != null)
                            this.mGanttView.ActiveTask.StartDateTime = this.mGanttView.ActiveTask.StartDateTime.AddDays (28);

                        break;
                    }

                case "DayBackwards":
                    {
                        if (this.mGanttView.ActiveTask != null)
                            this.mGanttView.ActiveTask.StartDateTime = this.mGanttView.ActiveTask.StartDateTime.Subtract (TimeSpan.FromDays (1));
                        break;
                    }

                case "WeekBackwards":
                    {
                        if (this.mGanttView.ActiveTask != null)
                            this.mGanttView.ActiveTask.StartDateTime = this.mGanttView.ActiveTask.StartDateTime.Subtract (TimeSpan.FromDays (7));
                        break;
                    }

                case "MonthBackwards":
                    {
                        if (this.mGanttView.ActiveTask != null)
                            this.mGanttView.ActiveTask.StartDateTime = this.mGanttView.ActiveTask.StartDateTime.Subtract (TimeSpan.FromDays (28));
                        break;
                    }

                case "DisplayWorkingDays":
                    {
                        if (this.mCurrentChart != null)
                        {
                            this.mChildFormOpen = true;
                            using (WorkingDaysForm dayDialog = new WorkingDaysForm (this.mCurrentChart.WeekDays))
                            {
                                // The chart's weekdays are replaced only on OK, and then pushed
                                // into the calendar.
                                if (dayDialog.ShowDialog (this) == DialogResult.OK)
                                {
                                    this.mCurrentChart.WeekDays = dayDialog.DaysOfTheWeek;
                                    this.UpdateWorkingDays();
                                }
                            }
                            this.mChildFormOpen = false;
                        }
                        break;
                    }

                // Checking Play builds an erection sequence from the chart and calendar, applies
                // the trackbar speed and starts the animation, then enables Pause. Unchecking it
                // clears and disables Pause and stops the animation.
                case "PlaySequence":
                    {
                        if (this.mCurrentChart != null)
                        {
                            var playButton = (StateButtonTool)e.Tool;

                            if (playButton.Checked)
                            {
                                // When the host's animator is an ErectionSequenceAnimator, the
                                // parent form is told to stop its attribute sequence animation
                                // before this one starts.
                                if (this.StruWalkerControl.SequenceAnimator is ErectionSequenceAnimator)
                                {
                                    var parentForm = this.ParentForm as IStruWalkerFormInterface;
                                    if (parentForm != null)
                                        parentForm.StopAttributeSequenceAnimation ();
                                }

                                // The active task is cleared before the sequence is generated from
                                // the whole chart.
                                this.mGanttView.ActiveTask = null;
                                this.StruWalkerControl.GenerateErectionSequenceFromGanttChart (this.mCurrentChart, this.mCalendarInfo);
                                this.SetAnimationSpeed (this.mSpeedTrackbar);
                                this.StruWalkerControl.StartErectionSequenceAnimation ();
                                ((StateButtonTool)this.mToolbarsManager.Tools["PauseSequence"]).SharedProps.Enabled = true;
                            }
                            else
                            {
                                ((StateButtonTool)this.mToolbarsManager.Tools["PauseSequence"]).Checked = false;
                                ((StateButtonTool)this.mToolbarsManager.Tools["PauseSequence"]).SharedProps.Enabled = false;
                                this.StruWalkerControl.StopErectionSequenceAnimation ();                                
                            }
                        }
                        break;
                    }
                    
                case "PauseSequence":
                    {
                        var pauseButton = (StateButtonTool)e.Tool;
                        // Pressing Pause while playing pauses the animation; releasing it while
                        // Play is still checked starts it again.
                        if (pauseButton.Checked && ((StateButtonTool)this.mToolbarsManager.Tools["PlaySequence"]).Checked)
                            this.StruWalkerControl.PauseErectionSequenceAnimation ();
                        else if (((StateButtonTool)this.mToolbarsManager.Tools["PlaySequence"]).Checked)
                            this.StruWalkerControl.StartErectionSequenceAnimation ();
                        break;
                    }

                case "Print_Preview" :
                    {
                        // The print document is created on demand if it is null, then pointed at
                        // the view with the grid sized to fit one page.
                        if (this.mGridPrintDocument == null)
                            this.mGridPrintDocument = new Infragistics.Win.UltraWinGanttView.UltraGanttViewPrintDocument (this.components);
                        this.mGridPrintDocument.GanttView = this.mGanttView;

                        this.mGridPrintDocument.AutoSizeGrid = AutoSizeGrid.OnePage; ;

                        this.mGridPrintDocument.PrintColorStyle = ColorRenderMode.EnsureForegroundContrast;
                        this.mGridPrintDocument.Header.TextCenter = "BIMReview";
                        this.mGridPrintDocument.Header.TextLeft = this.GetSelectedModel ().Name;
                        // The right-hand header shows the print date in the short date format of
                        // the current culture.
                        this.mGridPrintDocument.Header.TextRight = DateTime.Now.ToShortDateString ();
                        this.mGridPrintDocument.LegendSettings.DetailsAreaSettings.TextLeft = "Page [Page #] Of [Total Pages]";

                        // Preview only happens when the parent form is a ribbon form whose shell
                        // provides a print preview interface; otherwise nothing is shown.
                        var parentFormShell = this.ParentForm as TALLENEX.Shared.Controls.Forms.BaseRibbonForm;
                        if (parentFormShell != null)
                        {
                            var shell = parentFormShell.ShellForm as TALLENEX.Shared.Controls.IShellInterface;
                            if (shell != null)
                            {
                                // Any failure while getting or showing the preview pane ends in
                                // the same printer message.
                                try
                                {
                                    var previewPane = shell.GetApplicationInterface<TALLENEX.Shared.Controls.IPrintPreviewInterface> ();
                                    previewPane.ShowPrintPreview (this.mGridPrintDocument);
                                }
                                catch
                                {
                                    MessageBox.Show ("Print Preview Failed, Please Check A Printer Is Installed On This Machine", "Print Preview!", MessageBoxButtons.OK);
                                    shell = null;
                                    parentFormShell = null;
                                }
                            }
                        }
                        break;
                    }

                // Attaches the host's selected entities to the active task and counts only those
                // for which AddEntityToTask returns true, then reports that count, or a failure
                // message when it is zero.
                case "addselecteditems":
                    {
                        int count = 0;
                        if (mGanttView.ActiveTask != null)
                        {
                            foreach (Entity entity in this.StruWalkerControl.GetSelectedEntities())
                                if (this.mCurrentChart.AddEntityToTask (mGanttView.ActiveTask, entity))
                                    count++;

                            if (count == 0)
                                MessageBox.Show ("Please select some new items to add to the task", "Failed", MessageBoxButtons.OK);                            
                            else
                                MessageBox.Show (count.ToString () + " items added to the task selection");
                        }
                        else
                            MessageBox.Show ("Please select a task before trying to add items", "Failed", MessageBoxButtons.OK);                            
                        
                        break;
                    }

                case "FullScreen" :
                    {
                        // The panel is undocked from the main form before it moves into its own
                        // window.
                        if (!this.FullScreen)
                        {
                            var mainForm = (MainStruWalkerForm)this.StruWalkerControl.ParentForm;
                            mainForm.UndockToolPanel (DockedLocation.DockedBottom, "GanttChart");
                            this.SetFullScreen (true);
                        }
                        else                        
                            this.SetFullScreen (false);                        
                        break;
                    }
            }

            this.StruWalkerControl.ChangesMade = true;
        }

        /// <summary>
        /// Moves the control between its docked panel and a separate 640×480 window placed at the
        /// top-level form's location. Docking is set to None before the control is reparented and
        /// to Fill afterwards, all inside SuspendLayout and ResumeLayout. Leaving full screen
        /// restores the control, then closes, disposes and drops the window.
        /// </summary>
        private void SetFullScreen (bool fullScreen)
        {
            if (fullScreen)
            {
                this.mFullScreenForm = new Form ();
                // Closing the window with its own close button also runs the restore steps, so the
                // control is never lost with the window.
                this.mFullScreenForm.FormClosing += new FormClosingEventHandler (FullScreenForm_FormClosing);
                this.mFullScreenForm.ShowInTaskbar = true;
                this.mFullScreenForm.Text = "Gantt Chart";
                this.mFullScreenForm.Icon = TALLENEX.Shared.StruCad.StruCadImages.BIMREVIEW;



                Point location = this.TopLevelControl.Location;
                Size size = new Size (640, 480);
                this.mFullScreenForm.FormBorderStyle = FormBorderStyle.Sizable;

                this.mPreviousParent = this.Parent;
                SuspendLayout ();
                this.Dock = System.Windows.Forms.DockStyle.None;
                this.Parent = this.mFullScreenForm;
                this.Dock = System.Windows.Forms.DockStyle.Fill;
                this.mFullScreenForm.Show ();
                this.mFullScreenForm.Location = location;
                this.mFullScreenForm.Size = size;
                ResumeLayout ();

                this.FullScreen = true;
            }
            else
            {
                // The control is moved back out before the window is disposed; disposing a form
                // also disposes the controls it still contains.
                this.FullScreenFormClosing ();
                this.mFullScreenForm.Close ();
                this.mFullScreenForm.Dispose ();
                this.mFullScreenForm = null;
                this.Focus ();

            }
        }

        private void FullScreenForm_FormClosing (object sender, FormClosingEventArgs e)
        {
            this.FullScreenFormClosing ();
        }

        /// <summary>
        /// Restores the docked state: unchecks the FullScreen tool, reparents the control to its
        /// saved parent, docks it to the bottom and registers it again as the main form's
        /// GanttChart panel.
        /// </summary>
        private void FullScreenFormClosing ()
        {
            ((StateButtonTool)this.mToolbarsManager.Tools["FullScreen"]).Checked = false;
            this.Parent = this.mPreviousParent;
            this.Dock = System.Windows.Forms.DockStyle.Bottom;
            var mainForm = (MainStruWalkerForm)this.StruWalkerControl.ParentForm;
            mainForm.DockToolPanel (this, DockedLocation.DockedBottom, "GanttChart", TALLENEX.Shared.StruCad.StruCadSystemStrings.GanttChartCaption);
            this.FullScreen = false;
        }

        /// <summary>
        /// Loads the chart picked in the combo. A running erection animation is stopped and Pause
        /// is disabled, and the previous chart is unloaded, which saves it. The chosen document is
        /// then populated, and the tools follow whether any item is selected.
        /// </summary>
        private void AvailableChartsCombo_ToolValueChanged (object sender, ToolEventArgs e)
        {
            ComboBoxTool availableChartsCombo = (ComboBoxTool)this.mToolbarsManager.Tools["AvailableCharts"];
            if (availableChartsCombo.Value != null)
            {
                if (this.StruWalkerControl.SequenceAnimator.Enabled && ((StateButtonTool)this.mToolbarsManager.Tools["PlaySequence"]).Checked)
                {
                    ((StateButtonTool)this.mToolbarsManager.Tools["PlaySequence"]).Checked = false;
                    this.StruWalkerControl.StopErectionSequenceAnimation ();
                }

                ((StateButtonTool)this.mToolbarsManager.Tools["PauseSequence"]).SharedProps.Enabled = false;

                this.UnloadChart ();
                mUpdating = true;
                // Each combo item's value is the chart document itself, as
                // PopulateAvailableChartsCombo sets it.
                this.mCurrentChart = (GanttChartDocument)availableChartsCombo.Value;
                this.PopulateChartFromDocument ();
                this.mGanttView.Refresh ();
                mUpdating = false;
            }
            EnableTools (availableChartsCombo.SelectedIndex > -1);
        }

        /// <summary>
        /// A new task is written back to the document at once by replacing its GanttSource with a
        /// fresh copy of the DataSet.
        /// </summary>
        private void GanttView_TaskAdded (object sender, TaskAddedEventArgs e)
        {
            if (this.mCurrentChart != null)
            {
                this.mCurrentChart.GanttSource = this.mGanttDataSet.Copy ();
                this.StruWalkerControl.ChangesMade = true;
            }
        }

        /// <summary>
        /// Before the active task changes, the 3D selection is cleared and the highlight is removed
        /// from every bar in the tree.
        /// </summary>
        private void GanttView_ActiveTaskChanging (object sender, ActiveTaskChangingEventArgs e)
        {
            this.mSelectedModel.ParentDocument.DeselectAllEntities ();
            this.ResetTimelineBarAppearance (this.mCalendarInfo.Tasks);
        }

        /// <summary>
        /// Highlights the new active task's bar, selects its entities in the model by task Id and
        /// fits the camera to them when their bounding box is defined. It also shows the task
        /// tools; with no active task they are hidden.
        /// </summary>
        private void GanttView_ActiveTaskChanged (object sender, ActiveTaskChangedEventArgs e)
        {
            if (e.ActiveTask != null)
            {
                e.ActiveTask.TimelineSettings.BarSettings.BarAppearance.BackColor = Color.Orange;
                e.ActiveTask.TimelineSettings.BarSettings.BarAppearance.BackColor2 = Color.OrangeRed;                
                this.mCurrentChart.SelectTaskEntities (e.ActiveTask.Id);                
                var boundingBox = this.StruWalkerControl.GetSelectedBoundingBox ();
                if (boundingBox.IsDefined)
                    this.StruWalkerControl.View3DControl.Camera.FitBox (boundingBox, StruWalkerControl.AnimateViews);
                this.StruWalkerControl.Invalidate (true);
                ActiveTaskToolVisibility (true);
            }
            else
                ActiveTaskToolVisibility (false);
        }

        /// <summary>
        /// This snapshot is taken while the deletion is still pending.
        /// </summary>
        private void GanttView_TaskDeleting (object sender, TaskDeletingEventArgs e)
        {
            if (this.mCurrentChart != null)
            {                                
                this.mCurrentChart.GanttSource = this.mGanttDataSet.Copy ();
                this.StruWalkerControl.ChangesMade = true;
            }
        }

        private void GanttView_Leave (object sender, EventArgs e)
        {            
        }

        /// <summary>
        /// The trackbar runs from 0 to 100, so its value is the percent complete, e.g. 35 sets
        /// 35.0.
        /// </summary>
        private void PercentTrackBar_ValueChanged (object sender, EventArgs e)
        {
            if (this.mGanttView.ActiveTask != null)
            {
                var trackbar = sender as UltraTrackBar;
                this.mGanttView.ActiveTask.PercentComplete = Convert.ToSingle (trackbar.Value);
            }
        }

        /// <summary>
        /// Primes the trackbar with the active task's percent before the popup opens; setting Value
        /// raises ValueChanged, which writes the same number back to the task.
        /// </summary>
        private void TrackbarPopup_BeforeToolDropdown (object sender, BeforeToolDropdownEventArgs e)
        {
            if (this.mGanttView.ActiveTask != null)
            {
                PopupControlContainerTool tool = (PopupControlContainerTool)e.Tool;
                if (tool != null)
                {
                    var trackbar = tool.Control as UltraTrackBar;
                    if (trackbar != null)
                        trackbar.Value = Convert.ToInt32 (this.mGanttView.ActiveTask.PercentComplete);
                }
            }
        }

        private void GanttView_MouseEnterElement (object sender, UIElementEventArgs e)
        {
            if (e.Element is Infragistics.Win.UltraWinGanttView.UIElements.TimelineAreaUIElement)
                this.mOverTimeline = true;
        }

        /// <summary>
        /// A timeline click that hits neither a task bar nor a grid row deselects. The highlight is
        /// removed, the active field and task are cleared, the task tools are hidden, the model's
        /// entities are deselected and the 3D view is repainted.
        /// </summary>
        private void GanttView_MouseClick (object sender, MouseEventArgs e)
        {
            if (this.mOverTimeline)
            {
                Infragistics.Win.UltraWinGanttView.UIElements.TaskUIElement taskElement = null;
                Infragistics.Win.UltraWinGrid.RowUIElement rowElement = null;                
                this.mGanttView.TaskFromPoint (e.Location, out taskElement, out rowElement);
                if (taskElement == null && rowElement == null && this.mGanttView.ActiveTask != null)
                {
                    this.mGanttView.ActiveTask.TimelineSettings.BarSettings.BarAppearance.ResetBackColor ();
                    this.mGanttView.ActiveTask.TimelineSettings.BarSettings.BarAppearance.ResetBackColor2 ();
                    this.mGanttView.ActiveField = null;
                    this.mGanttView.ActiveTask = null;
                    this.ActiveTaskToolVisibility (false);
                    this.mSelectedModel.ParentDocument.DeselectAllEntities ();
                    this.StruWalkerControl.View3DControl.Invalidate ();
                }
            }
        }

        private void GanttView_MouseLeaveElement (object sender, UIElementEventArgs e)
        {
            if (e.Element is Infragistics.Win.UltraWinGanttView.UIElements.TimelineAreaUIElement)
                this.mOverTimeline = false;
        }

        /// <summary>
        /// As the animation reports each task, the view scrolls so that the task's row and its end
        /// date are visible.
        /// </summary>
        private void StruWalkerControl_TaskUpdated (object sender, TaskEventArgs e)
        {
            if (e.Task != null)
            {
                this.mGanttView.EnsureTaskInView (e.Task,false);
                this.mGanttView.EnsureDateTimeVisible (e.Task.EndDateTime,false);
            }
        }

        private void SpeedTrackbar_ValueChanged (object sender, EventArgs e)
        {
            var trackbar = (UltraTrackBar)sender;            
            SetAnimationSpeed (trackbar);
        }

        /// <summary>
        /// Only changes triggered by a task property are saved; other calendar changes, such as
        /// project or day settings, do not copy the DataSet.
        /// </summary>
        private void CalendarInfo_CalendarInfoChanged (object sender, CalendarInfoChangedEventArgs e)
        {                        
            var info = e.PropChangeInfo.FindTrigger (null);            
            if (info != null && info.PropId is TaskPropertyIds && this.mCurrentChart != null)
            {
                this.mCurrentChart.GanttSource = this.mGanttDataSet.Copy ();
                this.StruWalkerControl.ChangesMade = true;
            }
        }       
        
        /// <summary>
        /// Styles the built-in task dialog and replaces the empty-date text on every calendar combo
        /// inside it.
        /// </summary>
        private void GanttView_TaskDialogDisplaying (object sender, TaskDialogDisplayingEventArgs e)
        {
            e.Dialog.ShowIcon = true;
            e.Dialog.ShowInTaskbar = true;
            e.Dialog.Icon = TALLENEX.Shared.StruCad.StruCadImages.GANTTCHART;
            e.Dialog.BackColor = this.BackColor;
            e.Dialog.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.ChangeNullDateLabel (e.Dialog.Controls, TALLENEX.Shared.StruCad.StruCadSystemStrings.NullLabelCaption);
        }

        /// <summary>
        /// Subscribed to a static event in the constructor, so every scheme change restyles this
        /// control.
        /// </summary>
        private void Office2007ColorTable_ColorSchemeChanged (object sender, EventArgs e)
        {
            this.UpdateAppearance ();
        }


        #endregion
                
        
    }
}
