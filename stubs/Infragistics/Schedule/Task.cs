// Stand-in for the control suite's schedule tasks and projects (outside code not available here): tasks hold their
// dates, progress, project and sub-tasks; a bound task writes its changes to its data row and reports them to its
// calendar info.
using System.Data;

namespace Infragistics.Win.UltraWinSchedule
{
    /// <summary>Identifies the task property a change was made to.</summary>
    public enum TaskPropertyIds { Name, StartDateTime, Duration, PercentComplete, Project }

    public class Project
    {
        public string Key { get; internal set; }
        public DateTime StartDate { get; set; }
    }

    public class ProjectsCollection : KeyedCollection<string, Project>
    {
        protected override string GetKeyForItem(Project item) => item.Key;
    }

    public class TaskBarSettings
    {
        public Appearance BarAppearance { get; } = new Appearance();
    }

    public class TaskTimelineSettings
    {
        public TaskBarSettings BarSettings { get; } = new TaskBarSettings();
    }

    public class Task
    {
        private string _name;
        private DateTime _start;
        private TimeSpan _duration;
        private float _percentComplete;
        private Project _project;

        internal Task(UltraCalendarInfo calendarInfo, string id, string name, DateTime start, TimeSpan duration)
        {
            CalendarInfo = calendarInfo;
            Id = id;
            _name = name;
            _start = start;
            _duration = duration;
            Tasks = new TasksCollection(calendarInfo, this);
        }

        public string Id { get; }
        public Task Parent { get; internal set; }
        public TasksCollection Tasks { get; }
        public TaskTimelineSettings TimelineSettings { get; } = new TaskTimelineSettings();
        /// <summary>
        /// EndDateTime is plain calendar time, start plus duration, and TaskWorkingHourMode and the
        /// working days of DaysOfWeek are not taken into account. In Infragistics they shape how a
        /// task's duration runs over time.
        /// </summary>
        public DateTime EndDateTime => _start + _duration;

        internal UltraCalendarInfo CalendarInfo { get; }

        /// <summary>The data row the task is bound to (null when the calendar is not bound).</summary>
        internal DataRow Row { get; set; }

        public string Name
        {
            get => _name;
            set => Change(ref _name, value, TaskPropertyIds.Name, CalendarInfo.DataBindingsForTasks.NameMember);
        }

        public DateTime StartDateTime
        {
            get => _start;
            set => Change(ref _start, value, TaskPropertyIds.StartDateTime, CalendarInfo.DataBindingsForTasks.StartDateTimeMember);
        }

        public TimeSpan Duration
        {
            get => _duration;
            set => Change(ref _duration, value, TaskPropertyIds.Duration, CalendarInfo.DataBindingsForTasks.DurationMember);
        }

        public float PercentComplete
        {
            get => _percentComplete;
            set => Change(ref _percentComplete, Math.Max(0f, Math.Min(100f, value)), TaskPropertyIds.PercentComplete, CalendarInfo.DataBindingsForTasks.PercentCompleteMember);
        }

        public Project Project
        {
            get => _project ?? Parent?.Project;
            set => Change(ref _project, value, TaskPropertyIds.Project, CalendarInfo.DataBindingsForTasks.ProjectKeyMember, value?.Key);
        }

        internal void Load(Project project, float percentComplete)
        {
            _project = project;
            _percentComplete = percentComplete;
        }

        private void Change<T>(ref T field, T value, TaskPropertyIds id, string member, object rowValue = null)
        {
            field = value;
            WriteRow(member, rowValue ?? value);
            CalendarInfo.OnCalendarInfoChanged(new PropChangeInfo(this, id));
        }

        /// <summary>Writes a value into the bound row's column.</summary>
        private void WriteRow(string member, object value)
        {
            if (Row != null && Row.RowState != DataRowState.Deleted && Row.RowState != DataRowState.Detached)
            {
                UltraCalendarInfo.Put(Row, member, value);
            }
        }
    }

    /// <summary>The root tasks of a calendar info, or the sub-tasks of a task; added and removed tasks are added to and deleted from the bound table.</summary>
    public class TasksCollection : Collection<Task>
    {
        private readonly UltraCalendarInfo _calendarInfo;
        private readonly Task _parent;

        internal TasksCollection(UltraCalendarInfo calendarInfo, Task parent)
        {
            _calendarInfo = calendarInfo;
            _parent = parent;
        }

        public Task Add(TimeSpan duration, string name)
        {
            return Insert(Count, _parent?.StartDateTime ?? DateTime.Today, duration, name);
        }

        public Task Insert(int index, DateTime startDateTime, TimeSpan duration, string name)
        {
            Task task = new Task(_calendarInfo, Guid.NewGuid().ToString(), name, startDateTime, duration);
            Insert(index, task);
            return task;
        }

        protected override void InsertItem(int index, Task item)
        {
            item.Parent = _parent;
            if (!_calendarInfo.Loading)
            {
                item.Row = _calendarInfo.AddTaskRow(item, index < Count ? this[index].Row : null);
            }
            base.InsertItem(index, item);
            if (!_calendarInfo.Loading)
            {
                _calendarInfo.OnTaskAdded(item);
            }
        }

        protected override void RemoveItem(int index)
        {
            DeleteRows(this[index]);
            base.RemoveItem(index);
            _calendarInfo.OnTaskRemoved();
        }

        protected override void ClearItems()
        {
            foreach (Task task in this.ToList())
            {
                DeleteRows(task);
            }
            base.ClearItems();
            _calendarInfo.OnTaskRemoved();
        }

        private void DeleteRows(Task task)
        {
            foreach (Task child in task.Tasks)
            {
                DeleteRows(child);
            }
            if (!_calendarInfo.Loading && task.Row != null && task.Row.RowState != DataRowState.Deleted && task.Row.RowState != DataRowState.Detached)
            {
                task.Row.Delete();
            }
            task.Row = null;
        }
    }
}
