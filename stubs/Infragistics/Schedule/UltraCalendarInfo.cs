// Stand-in for the control suite's calendar info (outside code not available here): holds the projects, the task tree
// and the week's working days; when bound to a Projects and a Tasks table it loads them from the rows and writes task
// changes, added tasks and removed tasks back to the Tasks table; raises CalendarInfoChanged for task changes.
using System.Data;
using System.Globalization;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinSchedule
{
    public enum TaskWorkingHourMode { Default, Business }
    public enum ViewStyle { Office2007, Office2010 }

    public delegate void CalendarInfoChangedEventHandler(object sender, CalendarInfoChangedEventArgs e);

    /// <summary>Names the object and the property that changed.</summary>
    public class PropChangeInfo
    {
        public PropChangeInfo(object source, object propId)
        {
            Source = source;
            PropId = propId;
        }

        public object Source { get; }
        public object PropId { get; }

        /// <summary>The change made to <paramref name="source"/> (any source when null).</summary>
        public PropChangeInfo FindTrigger(object source) => source == null || Equals(source, Source) ? this : null;
    }

    public class CalendarInfoChangedEventArgs : EventArgs
    {
        public CalendarInfoChangedEventArgs(PropChangeInfo propChangeInfo)
        {
            PropChangeInfo = propChangeInfo;
        }

        public PropChangeInfo PropChangeInfo { get; }
    }

    public class DayOfWeek
    {
        public DayOfWeek(System.DayOfWeek dayOfTheWeek)
        {
            DayOfTheWeek = dayOfTheWeek;
            IsWorkDay = dayOfTheWeek != System.DayOfWeek.Saturday && dayOfTheWeek != System.DayOfWeek.Sunday;
            LongDescription = CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(dayOfTheWeek);
            WorkDayStartTime = DateTime.Today.AddHours(8);
            WorkDayEndTime = DateTime.Today.AddHours(17);
        }

        public System.DayOfWeek DayOfTheWeek { get; }
        public bool IsWorkDay { get; set; }
        public bool Visible { get; set; } = true;
        public string LongDescription { get; set; }
        public DateTime WorkDayStartTime { get; set; }
        public DateTime WorkDayEndTime { get; set; }
    }

    /// <summary>Where a calendar info takes rows from: a table of a data source.</summary>
    public class CalendarDataBinding
    {
        private readonly Action _changed;
        private object _dataSource;
        private string _dataMember;

        internal CalendarDataBinding(Action changed)
        {
            _changed = changed;
        }

        public Control BindingContextControl { get; set; }

        /// <summary>
        /// Only a DataTable, or a DataSet with a table named by the data member, yields rows here;
        /// any other data source loads nothing, and BindingContextControl is never read.
        /// Infragistics binds through the binding context.
        /// </summary>
        internal DataTable Table => _dataSource is DataSet set && _dataMember != null && set.Tables.Contains(_dataMember) ? set.Tables[_dataMember] : _dataSource as DataTable;

        public void SetDataBinding(object dataSource, string dataMember)
        {
            _dataSource = dataSource;
            _dataMember = dataMember;
            Changed();
        }

        /// <summary>Sets a member name and has the calendar info load again.</summary>
        protected string Changed(string value = null)
        {
            _changed();
            return value;
        }
    }

    public class ProjectsDataBinding : CalendarDataBinding
    {
        private string _id, _key, _name, _startDate;

        internal ProjectsDataBinding(Action changed)
            : base(changed)
        {
        }

        public string IdMember { get => _id; set => _id = Changed(value); }
        public string KeyMember { get => _key; set => _key = Changed(value); }
        public string NameMember { get => _name; set => _name = Changed(value); }
        public string StartDateMember { get => _startDate; set => _startDate = Changed(value); }
    }

    public class TasksDataBinding : CalendarDataBinding
    {
        private string _id, _projectKey, _name, _start, _duration, _parentId, _percent;

        internal TasksDataBinding(Action changed)
            : base(changed)
        {
        }

        public string IdMember { get => _id; set => _id = Changed(value); }
        public string ProjectKeyMember { get => _projectKey; set => _projectKey = Changed(value); }
        public string NameMember { get => _name; set => _name = Changed(value); }
        public string StartDateTimeMember { get => _start; set => _start = Changed(value); }
        public string DurationMember { get => _duration; set => _duration = Changed(value); }
        public string ParentTaskIdMember { get => _parentId; set => _parentId = Changed(value); }
        public string PercentCompleteMember { get => _percent; set => _percent = Changed(value); }

        // Columns the stand-in keeps in the rows as they are.
        public string NotesMember { get; set; }
        public string ConstraintMember { get; set; }
        public string ConstraintDateTimeMember { get; set; }
        public string DeadlineMember { get; set; }
        public string MilestoneMember { get; set; }
        public string AllPropertiesMember { get; set; }
        public object Tag { get; set; }
    }

    public class UltraCalendarInfo : Component
    {
        private readonly ProjectsCollection _projects = new ProjectsCollection();
        private readonly TasksCollection _tasks;
        private bool _loaded = true;

        public UltraCalendarInfo()
        {
            _tasks = new TasksCollection(this, null);
            Reset();
        }

        public UltraCalendarInfo(IContainer container)
            : this()
        {
            container?.Add(this);
        }

        public event CalendarInfoChangedEventHandler CalendarInfoChanged;

        /// <summary>Raised for the views when a task is added or removed.</summary>
        internal event Action TasksChanged;

        public TaskWorkingHourMode TaskWorkingHourMode { get; set; }
        public ReadOnlyCollection<DayOfWeek> DaysOfWeek { get; private set; }
        public ProjectsDataBinding DataBindingsForProjects { get; private set; }
        public TasksDataBinding DataBindingsForTasks { get; private set; }
        /// <summary>
        /// The appointment and owner bindings are only kept. They load no appointments or owners,
        /// unlike Infragistics, which loads both from its bound data.
        /// </summary>
        public CalendarDataBinding DataBindingsForAppointments { get; private set; }
        public CalendarDataBinding DataBindingsForOwners { get; private set; }

        public ProjectsCollection Projects
        {
            get
            {
                EnsureLoaded();
                return _projects;
            }
        }

        public TasksCollection Tasks
        {
            get
            {
                EnsureLoaded();
                return _tasks;
            }
        }

        internal bool Loading { get; private set; }

        /// <summary>Drops the projects, tasks and bindings and restores the default week.</summary>
        public void Reset()
        {
            Loading = true;
            _projects.Clear();
            _tasks.Clear();
            Loading = false;
            _loaded = true;
            DataBindingsForProjects = new ProjectsDataBinding(BindingChanged);
            DataBindingsForTasks = new TasksDataBinding(BindingChanged);
            DataBindingsForAppointments = new CalendarDataBinding(BindingChanged);
            DataBindingsForOwners = new CalendarDataBinding(BindingChanged);
            TaskWorkingHourMode = TaskWorkingHourMode.Default;
            DaysOfWeek = Enum.GetValues(typeof(System.DayOfWeek)).Cast<System.DayOfWeek>().Select(d => new DayOfWeek(d)).ToList().AsReadOnly();
            TasksChanged?.Invoke();
        }

        internal void OnCalendarInfoChanged(PropChangeInfo info)
        {
            if (!Loading)
            {
                CalendarInfoChanged?.Invoke(this, new CalendarInfoChangedEventArgs(info));
            }
        }

        internal void OnTaskAdded(Task task)
        {
            TaskAdded?.Invoke(task);
            TasksChanged?.Invoke();
        }

        internal void OnTaskRemoved()
        {
            if (!Loading)
            {
                TasksChanged?.Invoke();
            }
        }

        /// <summary>Raised for the views when a task is added.</summary>
        internal event Action<Task> TaskAdded;

        /// <summary>Adds a row for a new task to the bound Tasks table (before <paramref name="before"/> when given).</summary>
        internal DataRow AddTaskRow(Task task, DataRow before)
        {
            DataTable table = DataBindingsForTasks.Table;
            if (table == null)
            {
                return null;
            }
            TasksDataBinding b = DataBindingsForTasks;
            DataRow row = table.NewRow();
            Put(row, b.IdMember, task.Id);
            Put(row, b.NameMember, task.Name);
            Put(row, b.StartDateTimeMember, task.StartDateTime);
            Put(row, b.DurationMember, task.Duration);
            Put(row, b.PercentCompleteMember, task.PercentComplete);
            Put(row, b.ParentTaskIdMember, task.Parent?.Id);
            Put(row, b.ProjectKeyMember, task.Project?.Key);
            int position = before == null ? -1 : table.Rows.IndexOf(before);
            if (position < 0)
            {
                table.Rows.Add(row);
            }
            else
            {
                table.Rows.InsertAt(row, position);
            }
            return row;
        }

        internal static void Put(DataRow row, string member, object value)
        {
            if (!string.IsNullOrEmpty(member) && row.Table.Columns.Contains(member))
            {
                DataColumn column = row.Table.Columns[member];
                row[column] = value == null ? DBNull.Value : column.DataType == typeof(string) ? Convert.ToString(value, CultureInfo.InvariantCulture) : value;
            }
        }

        private void BindingChanged()
        {
            _loaded = false;
        }

        /// <summary>Builds the projects and the task tree from the bound tables once the binding has changed.</summary>
        private void EnsureLoaded()
        {
            if (_loaded || Loading)
            {
                return;
            }
            _loaded = true;
            Loading = true;
            try
            {
                _projects.Clear();
                _tasks.Clear();
                ProjectsDataBinding pb = DataBindingsForProjects;
                foreach (DataRow row in Rows(pb.Table))
                {
                    string key = Text(row, pb.KeyMember);
                    if (key != null && !_projects.Contains(key))
                    {
                        // The IdMember and NameMember of the projects binding are never read, so a
                        // loaded project holds only its key and start date. Infragistics' projects
                        // also carry their name and ID from the row.
                        _projects.Add(new Project { Key = key, StartDate = Get(row, pb.StartDateMember, DateTime.Today) });
                    }
                }
                TasksDataBinding tb = DataBindingsForTasks;
                Dictionary<string, Task> byId = new Dictionary<string, Task>();
                List<KeyValuePair<Task, string>> parents = new List<KeyValuePair<Task, string>>();
                foreach (DataRow row in Rows(tb.Table))
                {
                    Task task = new Task(this, Text(row, tb.IdMember) ?? Guid.NewGuid().ToString(), Text(row, tb.NameMember),
                        Get(row, tb.StartDateTimeMember, DateTime.Today), Get(row, tb.DurationMember, TimeSpan.FromDays(1))) { Row = row };
                    string key = Text(row, tb.ProjectKeyMember);
                    float.TryParse(Text(row, tb.PercentCompleteMember), NumberStyles.Float, CultureInfo.InvariantCulture, out float percent);
                    task.Load(key != null && _projects.Contains(key) ? _projects[key] : null, percent);
                    byId[task.Id] = task;
                    parents.Add(new KeyValuePair<Task, string>(task, Text(row, tb.ParentTaskIdMember)));
                }
                foreach (KeyValuePair<Task, string> entry in parents)
                {
                    TasksCollection owner = entry.Value != null && byId.TryGetValue(entry.Value, out Task parent) && parent != entry.Key ? parent.Tasks : _tasks;
                    ((Collection<Task>)owner).Add(entry.Key);
                }
            }
            finally
            {
                Loading = false;
            }
            TasksChanged?.Invoke();
        }

        private static IEnumerable<DataRow> Rows(DataTable table) => table == null ? Enumerable.Empty<DataRow>() : table.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted);

        private static string Text(DataRow row, string member)
        {
            object value = string.IsNullOrEmpty(member) || !row.Table.Columns.Contains(member) ? null : row[member];
            return value == null || value is DBNull ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static T Get<T>(DataRow row, string member, T fallback)
        {
            object value = string.IsNullOrEmpty(member) || !row.Table.Columns.Contains(member) ? null : row[member];
            return value is T typed ? typed : fallback;
        }
    }

    public class UltraCalendarLook : Component
    {
        public UltraCalendarLook(IContainer container)
        {
            container?.Add(this);
        }

        public Appearance ActiveDayAppearance { get; set; } = new Appearance();
        public ScrollBarLook ScrollBarLook { get; set; } = new ScrollBarLook();
        public ViewStyle ViewStyle { get; set; }
    }

    /// <summary>A date picker; NullDateLabel is the text it shows for no date.</summary>
    public class UltraCalendarCombo : DateTimePicker
    {
        /// <summary>
        /// NullDateLabel is only kept and never shown, and the DateTimePicker underneath always
        /// holds a date. Infragistics' combo shows this label when its value is null.
        /// </summary>
        public string NullDateLabel { get; set; }
    }
}
