// Stand-in for the control suite's Gantt view (outside code not available here): shows the tasks of the calendar info's
// project as rows of a DataGridView (sub-tasks indented under their parent), keeps the active task, edits a task in a
// plain task dialog, deletes the active task on Delete, and raises the task events the callers handle. No timeline is
// drawn: the rows area stands in for the timeline area in the element events.
using Infragistics.Win.UltraWinGanttView.UIElements;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinSchedule;

namespace Infragistics.Win.UltraWinGanttView
{
    public enum AutoDisplayDefaultContextMenu { GridAndChart }
    public enum AutoDisplayTaskDialog { Default, Never }
    public enum GanttViewHorizontalResizeMode { MaintainGridAreaWidth }

    public delegate void ActiveTaskChangingHandler(object sender, ActiveTaskChangingEventArgs e);
    public delegate void ActiveTaskChangedHandler(object sender, ActiveTaskChangedEventArgs e);
    public delegate void TaskAddedHandler(object sender, TaskAddedEventArgs e);
    public delegate void TaskDeletingHandler(object sender, TaskDeletingEventArgs e);
    public delegate void TaskDialogDisplayingHandler(object sender, TaskDialogDisplayingEventArgs e);

    public class ActiveTaskChangingEventArgs : EventArgs
    {
    }

    public class ActiveTaskChangedEventArgs : EventArgs
    {
        public ActiveTaskChangedEventArgs(Task activeTask)
        {
            ActiveTask = activeTask;
        }

        public Task ActiveTask { get; }
    }

    public class TaskAddedEventArgs : EventArgs
    {
    }

    public class TaskDeletingEventArgs : CancelEventArgs
    {
    }

    public class TaskDialogDisplayingEventArgs : EventArgs
    {
        public TaskDialogDisplayingEventArgs(Form dialog)
        {
            Dialog = dialog;
        }

        public Form Dialog { get; }
    }

    public class GanttGridColumnSettings
    {
        public int VisiblePosition { get; set; }
    }

    public class GanttGridColumnSettingsCollection
    {
        private readonly Dictionary<string, GanttGridColumnSettings> _items = new Dictionary<string, GanttGridColumnSettings>();

        /// <summary>The settings of the column with this key (made on first use).</summary>
        public GanttGridColumnSettings GetValue(string key)
        {
            if (!_items.TryGetValue(key, out GanttGridColumnSettings settings))
            {
                _items[key] = settings = new GanttGridColumnSettings { VisiblePosition = _items.Count };
            }
            return settings;
        }

        internal bool Contains(string key) => _items.ContainsKey(key);
    }

    public class GanttGridSettings
    {
        public GanttGridColumnSettingsCollection ColumnSettings { get; } = new GanttGridColumnSettingsCollection();
        public Appearance CellAppearance { get; private set; } = new Appearance();
        public Appearance ColumnHeaderAppearance { get; private set; } = new Appearance();
        public Appearance RowSelectorAppearance { get; private set; } = new Appearance();
        public Appearance RowSelectorHeaderAppearance { get; private set; } = new Appearance();

        public void ResetCellAppearance() => CellAppearance = new Appearance();
        public void ResetColumnHeaderAppearance() => ColumnHeaderAppearance = new Appearance();
        public void ResetRowSelectorAppearance() => RowSelectorAppearance = new Appearance();
        public void ResetRowSelectorHeaderAppearance() => RowSelectorHeaderAppearance = new Appearance();
    }

    public class GanttToolTipSettings
    {
        public Appearance Appearance { get; } = new Appearance();
    }

    /// <summary>Looks of the timeline (kept; the stand-in draws no timeline).</summary>
    public class GanttTimelineSettings
    {
        public Appearance ColumnHeaderAppearance { get; private set; } = new Appearance();
        public Appearance NonWorkingHourAppearance { get; private set; } = new Appearance();
        public GanttToolTipSettings ToolTipSettings { get; } = new GanttToolTipSettings();
        public GanttToolTipSettings ToolTipSettingsDeadline { get; } = new GanttToolTipSettings();
        public GanttToolTipSettings ToolTipSettingsMilestone { get; } = new GanttToolTipSettings();
        public GanttToolTipSettings ToolTipSettingsPercentComplete { get; } = new GanttToolTipSettings();
        public GanttToolTipSettings ToolTipSettingsSummary { get; } = new GanttToolTipSettings();
        public GanttToolTipSettings ToolTipSettingsTaskDependency { get; } = new GanttToolTipSettings();

        public void ResetColumnHeaderAppearance() => ColumnHeaderAppearance = new Appearance();
        public void ResetNonWorkingHourAppearance() => NonWorkingHourAppearance = new Appearance();
    }

    public class GanttTaskSettings
    {
        public DefaultableBoolean AllowAddNew { get; set; }
    }

    public class UltraGanttView : Control, ISupportInitialize
    {
        // The task fields shown, with their header texts.
        private static readonly string[][] Fields =
        {
            new[] { "Name", "Task Name" }, new[] { "Duration", "Duration" }, new[] { "StartDateTime", "Start" },
            new[] { "EndDateTime", "Finish" }, new[] { "PercentComplete", "% Complete" },
        };

        private readonly DataGridView _grid;
        private UltraCalendarInfo _calendarInfo;
        private Project _project;
        private Task _activeTask;
        private int _updating;
        private bool _syncing;

        public UltraGanttView()
        {
            _grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                MultiSelect = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                RowHeadersWidth = 24,
                BackgroundColor = SystemColors.Window,
            };
            foreach (string[] field in Fields)
            {
                _grid.Columns.Add(field[0], field[1]);
            }
            _grid.SelectionChanged += (s, e) =>
            {
                if (!_syncing)
                {
                    SetActiveTask(_grid.CurrentRow?.Tag as Task);
                }
            };
            _grid.CellDoubleClick += (s, e) =>
            {
                if (e.RowIndex >= 0 && AutoDisplayTaskDialog != AutoDisplayTaskDialog.Never)
                {
                    DisplayTaskDialog(_grid.Rows[e.RowIndex].Tag as Task, FindForm());
                }
            };
            _grid.KeyDown += Grid_KeyDown;
            _grid.MouseClick += (s, e) => OnMouseClick(e);
            _grid.MouseEnter += (s, e) => MouseEnterElement?.Invoke(this, new UIElementEventArgs(new TimelineAreaUIElement(null)));
            _grid.MouseLeave += (s, e) => MouseLeaveElement?.Invoke(this, new UIElementEventArgs(new TimelineAreaUIElement(null)));
            Controls.Add(_grid);
        }

        public event ActiveTaskChangingHandler ActiveTaskChanging;
        public event ActiveTaskChangedHandler ActiveTaskChanged;
        public event TaskAddedHandler TaskAdded;
        public event TaskDeletingHandler TaskDeleting;
        public event TaskDialogDisplayingHandler TaskDialogDisplaying;
        public event UIElementEventHandler MouseEnterElement;
        public event UIElementEventHandler MouseLeaveElement;

        public GanttGridSettings GridSettings { get; } = new GanttGridSettings();
        public GanttTimelineSettings TimelineSettings { get; } = new GanttTimelineSettings();
        public GanttTaskSettings TaskSettings { get; } = new GanttTaskSettings();
        public AutoDisplayDefaultContextMenu AutoDisplayDefaultContextMenu { get; set; }
        public AutoDisplayTaskDialog AutoDisplayTaskDialog { get; set; }
        public GanttViewHorizontalResizeMode HorizontalResizeMode { get; set; }
        public UltraCalendarLook CalendarLook { get; set; }
        public int GridAreaWidth { get; set; }
        public int VerticalSplitterMinimumResizeWidth { get; set; }

        /// <summary>Key of the active field (column); null clears the active cell.</summary>
        public string ActiveField
        {
            get => _grid.CurrentCell == null ? null : _grid.Columns[_grid.CurrentCell.ColumnIndex].Name;
            set
            {
                _syncing = true;
                _grid.CurrentCell = value == null || _grid.CurrentRow == null ? null : _grid.CurrentRow.Cells[value];
                _syncing = false;
            }
        }

        public UltraCalendarInfo CalendarInfo
        {
            get => _calendarInfo;
            set
            {
                if (_calendarInfo != null)
                {
                    _calendarInfo.CalendarInfoChanged -= CalendarInfo_Changed;
                    _calendarInfo.TasksChanged -= ShowTasks;
                    _calendarInfo.TaskAdded -= CalendarInfo_TaskAdded;
                }
                _calendarInfo = value;
                if (_calendarInfo != null)
                {
                    _calendarInfo.CalendarInfoChanged += CalendarInfo_Changed;
                    _calendarInfo.TasksChanged += ShowTasks;
                    _calendarInfo.TaskAdded += CalendarInfo_TaskAdded;
                }
                _activeTask = null;
                ShowTasks();
            }
        }

        /// <summary>The project whose tasks are shown (all tasks when null).</summary>
        public Project Project
        {
            get => _project;
            set
            {
                _project = value;
                ShowTasks();
            }
        }

        public Task ActiveTask
        {
            get => _activeTask;
            set
            {
                SetActiveTask(value);
                SelectRow();
            }
        }

        /// <summary>The shown tasks in row order, each with its depth under the root tasks.</summary>
        internal List<KeyValuePair<Task, int>> ShownTasks { get; } = new List<KeyValuePair<Task, int>>();

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            ShowTasks();
        }

        public void BeginUpdate()
        {
            _updating++;
        }

        public void EndUpdate()
        {
            _updating = Math.Max(0, _updating - 1);
            ShowTasks();
        }

        public override void Refresh()
        {
            ShowTasks();
            base.Refresh();
        }

        /// <summary>The task whose row is at <paramref name="point"/>; the stand-in has no grid row elements.</summary>
        public void TaskFromPoint(Point point, out TaskUIElement taskElement, out RowUIElement rowElement)
        {
            DataGridView.HitTestInfo hit = _grid.HitTest(point.X, point.Y);
            taskElement = hit.RowIndex >= 0 ? new TaskUIElement(null, _grid.Rows[hit.RowIndex].Tag as Task) : null;
            rowElement = null;
        }

        public void EnsureTaskInView(Task task, bool activate)
        {
            int index = ShownTasks.FindIndex(entry => entry.Key == task);
            if (index >= 0)
            {
                _grid.FirstDisplayedScrollingRowIndex = index;
            }
        }

        /// <summary>Nothing to scroll: the stand-in shows no timeline.</summary>
        public void EnsureDateTimeVisible(DateTime dateTime, bool scrollToLeft)
        {
        }

        /// <summary>Shows a dialog that edits the task's name, start, duration (days) and percent complete.</summary>
        public void DisplayTaskDialog(Task task, IWin32Window owner)
        {
            if (task == null)
            {
                return;
            }
            TextBox name = new TextBox { Text = task.Name, Width = 220 };
            UltraCalendarCombo start = new UltraCalendarCombo { Value = task.StartDateTime, Width = 220 };
            NumericUpDown days = new NumericUpDown { DecimalPlaces = 2, Maximum = 100000, Value = (decimal)task.Duration.TotalDays };
            NumericUpDown percent = new NumericUpDown { Maximum = 100, Value = (decimal)task.PercentComplete };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
            string[] labels = { "Name", "Start", "Duration (days)", "% Complete" };
            Control[] editors = { name, start, days, percent };
            for (int i = 0; i < labels.Length; i++)
            {
                layout.Controls.Add(new Label { Text = labels[i], AutoSize = true, Anchor = AnchorStyles.Left });
                layout.Controls.Add(editors[i]);
            }
            layout.Controls.Add(ok);
            layout.Controls.Add(cancel);
            using (Form dialog = new Form { Text = task.Name, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false, AcceptButton = ok, CancelButton = cancel })
            {
                dialog.Controls.Add(layout);
                TaskDialogDisplaying?.Invoke(this, new TaskDialogDisplayingEventArgs(dialog));
                if (dialog.ShowDialog(owner) == DialogResult.OK)
                {
                    task.Name = name.Text;
                    task.StartDateTime = start.Value;
                    task.Duration = TimeSpan.FromDays((double)days.Value);
                    task.PercentComplete = (float)percent.Value;
                }
            }
        }

        private void SetActiveTask(Task task)
        {
            if (task == _activeTask)
            {
                return;
            }
            ActiveTaskChanging?.Invoke(this, new ActiveTaskChangingEventArgs());
            _activeTask = task;
            ActiveTaskChanged?.Invoke(this, new ActiveTaskChangedEventArgs(task));
        }

        private void SelectRow()
        {
            _syncing = true;
            int index = ShownTasks.FindIndex(entry => entry.Key == _activeTask);
            _grid.ClearSelection();
            _grid.CurrentCell = index < 0 ? null : _grid.Rows[index].Cells[0];
            _syncing = false;
        }

        /// <summary>Rebuilds the rows from the calendar info's tasks of the shown project.</summary>
        private void ShowTasks()
        {
            if (_updating > 0)
            {
                return;
            }
            ShownTasks.Clear();
            foreach (Task task in _calendarInfo?.Tasks ?? Enumerable.Empty<Task>())
            {
                if (_project == null || task.Project == null || task.Project == _project)
                {
                    AddShown(task, 0);
                }
            }
            _syncing = true;
            _grid.Rows.Clear();
            foreach (KeyValuePair<Task, int> entry in ShownTasks)
            {
                DataGridViewRow row = _grid.Rows[_grid.Rows.Add()];
                row.Tag = entry.Key;
                ShowValues(row);
            }
            foreach (string[] field in Fields)
            {
                if (GridSettings.ColumnSettings.Contains(field[0]))
                {
                    _grid.Columns[field[0]].DisplayIndex = Math.Min(_grid.Columns.Count - 1, GridSettings.ColumnSettings.GetValue(field[0]).VisiblePosition);
                }
            }
            ApplyLooks();
            _syncing = false;
            if (_activeTask != null && !ShownTasks.Any(entry => entry.Key == _activeTask))
            {
                SetActiveTask(null);
            }
            SelectRow();
        }

        private void AddShown(Task task, int level)
        {
            ShownTasks.Add(new KeyValuePair<Task, int>(task, level));
            foreach (Task child in task.Tasks)
            {
                AddShown(child, level + 1);
            }
        }

        private void ShowValues(DataGridViewRow row)
        {
            Task task = (Task)row.Tag;
            int level = ShownTasks.First(entry => entry.Key == task).Value;
            row.Cells["Name"].Value = new string(' ', level * 4) + task.Name;
            row.Cells["Duration"].Value = task.Duration.TotalDays.ToString("0.##") + " days";
            row.Cells["StartDateTime"].Value = task.StartDateTime;
            row.Cells["EndDateTime"].Value = task.EndDateTime;
            row.Cells["PercentComplete"].Value = task.PercentComplete.ToString("0") + "%";
        }

        private void ApplyLooks()
        {
            _grid.EnableHeadersVisualStyles = false;
            _grid.ColumnHeadersDefaultCellStyle.BackColor = GridSettings.ColumnHeaderAppearance.BackColor.IsEmpty ? SystemColors.Control : GridSettings.ColumnHeaderAppearance.BackColor;
            _grid.ColumnHeadersDefaultCellStyle.ForeColor = GridSettings.ColumnHeaderAppearance.ForeColor.IsEmpty ? SystemColors.ControlText : GridSettings.ColumnHeaderAppearance.ForeColor;
            _grid.RowHeadersDefaultCellStyle.BackColor = GridSettings.RowSelectorAppearance.BackColor.IsEmpty ? SystemColors.Control : GridSettings.RowSelectorAppearance.BackColor;
        }

        private void CalendarInfo_Changed(object sender, CalendarInfoChangedEventArgs e)
        {
            if (e.PropChangeInfo.Source is Task task)
            {
                int index = ShownTasks.FindIndex(entry => entry.Key == task);
                if (index >= 0 && _updating == 0)
                {
                    ShowValues(_grid.Rows[index]);
                }
            }
        }

        private void CalendarInfo_TaskAdded(Task task)
        {
            TaskAdded?.Invoke(this, new TaskAddedEventArgs());
        }

        private void Grid_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Delete || _activeTask == null)
            {
                return;
            }
            TaskDeletingEventArgs args = new TaskDeletingEventArgs();
            TaskDeleting?.Invoke(this, args);
            if (!args.Cancel)
            {
                Task task = _activeTask;
                ActiveTask = null;
                (task.Parent?.Tasks ?? _calendarInfo.Tasks).Remove(task);
            }
            e.Handled = true;
        }
    }
}

namespace Infragistics.Win.UltraWinGanttView.UIElements
{
    /// <summary>The element of a task (its row in the stand-in).</summary>
    public class TaskUIElement : UIElement
    {
        internal TaskUIElement(UIElement parent, Task task)
            : base(parent, task)
        {
        }
    }

    /// <summary>The timeline area (the rows area in the stand-in).</summary>
    public class TimelineAreaUIElement : UIElement
    {
        internal TimelineAreaUIElement(UIElement parent)
            : base(parent)
        {
        }
    }
}
