/*
 * Holds a construction schedule as a DataSet of Projects and Tasks tables, a map from task id to
 * the entities erected in that task, and per-key working-day entries. CreateBasicChart rebuilds
 * the tables and the map from the model's entities, making one task per distinct value of
 * BaseAttribute. GetTaskEntities, AddEntityToTask and SelectTaskEntities all work on that shared
 * map through the task id, which is how the erection animator finds each task's entities. The
 * class is serializable, but the week list is not carried over and reads as empty afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Infragistics.Win.UltraWinSchedule;
using TALLENEX.Shared.Utility;
using DayOfWeek = Infragistics.Win.UltraWinSchedule.DayOfWeek;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>
    /// A construction schedule of a model: projects and tasks (the tables the Gantt view binds
    /// to), the entities erected in each task and the working days. A chart belongs to the
    /// attribute it was made from.
    /// </summary>
    [Serializable]
    public class GanttChartDocument
    {
        /// <summary>
        /// Keyed by task id as an object: CreateBasicChart stores Guid strings, AddEntityToTask
        /// stores Task.Id, and lookups match by the key's own equality.
        /// </summary>
        private readonly Dictionary<object, List<Entity>> mTaskEntities;
        /// <summary>
        /// Set only by the constructors; each string key pairs a flag with a list of dates.
        /// </summary>
        private readonly Dictionary<string, Pair<bool, List<DateTime>>> mWorkingDays;
        /// <summary>
        /// Left null after deserialization; the WeekDays getter then supplies an empty list, the
        /// calendar-default week.
        /// </summary>
        [NonSerialized]
        private List<DayOfWeek> mWeekDays;

        public GanttChartDocument(AttributeDefinition baseAttribute, StruWalkerModel model, string createdBy, string description, string notes, DateTime createdDate)
        {
            BaseAttribute = baseAttribute;
            Model = model;
            CreatedBy = createdBy;
            Description = description;
            Notes = notes;
            CreatedDate = createdDate;
            // Starts with the empty Projects and Tasks tables and no task entities, so a new chart
            // is usable before CreateBasicChart runs.
            GanttSource = CreateBlankDataSource();
            mTaskEntities = new Dictionary<object, List<Entity>>();
            mWorkingDays = new Dictionary<string, Pair<bool, List<DateTime>>>();
        }

        /// <summary>A chart read from a schedule file: its tables, task entities and the calendars' working days.</summary>
        public GanttChartDocument(AttributeDefinition baseAttribute, StruWalkerModel model, DataSet ganttSource, Dictionary<object, List<Entity>> taskEntities, Dictionary<string, Pair<bool, List<DateTime>>> workingDays)
            : this(baseAttribute, model, null, null, null, DateTime.Today)
        {
            // The chained constructor has already built a blank source and empty maps; these
            // replace them. A null map becomes empty, but a null ganttSource stays null, and the
            // creator, description and notes stay null with today's date.
            GanttSource = ganttSource;
            mTaskEntities = taskEntities ?? new Dictionary<object, List<Entity>>();
            mWorkingDays = workingDays ?? new Dictionary<string, Pair<bool, List<DateTime>>>();
        }

        public AttributeDefinition BaseAttribute { get; private set; }
        public StruWalkerModel Model { get; private set; }
        public string CreatedBy { get; set; }
        public string Description { get; set; }
        public string Notes { get; set; }
        public DateTime CreatedDate { get; private set; }
        public DataSet GanttSource { get; set; }

        /// <summary>The chart's week (empty for the calendar's default).</summary>
        public List<DayOfWeek> WeekDays
        {
            get { return mWeekDays ?? (mWeekDays = new List<DayOfWeek>()); }
            set { mWeekDays = value; }
        }

        /// <summary>The entities erected in a task.</summary>
        public List<Entity> GetTaskEntities(object taskId)
        {
            List<Entity> entities;
            // A null id is checked first, since a dictionary rejects null keys. An unknown id gets
            // a fresh list that is not stored, so adding to it leaves the chart unchanged; a known
            // id returns the stored list itself.
            return taskId != null && mTaskEntities.TryGetValue(taskId, out entities) ? entities : new List<Entity>();
        }

        /// <summary>The Projects and Tasks tables the Gantt view binds to, empty.</summary>
        public static DataSet CreateBlankDataSource()
        {
            // Case-sensitive so lookups and constraints tell keys apart by case; binary remoting
            // format for serialization.
            DataSet dataSet = new DataSet("GanttDataSet") { CaseSensitive = true, RemotingFormat = SerializationFormat.Binary };
            DataTable projects = dataSet.Tables.Add("Projects");
            projects.Columns.Add("ProjectID");
            projects.Columns.Add("ProjectKey");
            projects.Columns.Add("ProjectName");
            projects.Columns.Add("ProjectStartTime", typeof(DateTime));
            DataTable tasks = dataSet.Tables.Add("Tasks");
            // Columns added by name only are string columns.
            foreach (string name in new[] { "TaskID", "ProjectKey", "TaskName", "TaskNotes" })
            {
                tasks.Columns.Add(name);
            }
            tasks.Columns.Add("TaskStartTime", typeof(DateTime));
            tasks.Columns.Add("TaskDuration", typeof(TimeSpan));
            foreach (string name in new[] { "ParentTaskID", "TaskPercentComplete", "TaskConstraint" })
            {
                tasks.Columns.Add(name);
            }
            tasks.Columns.Add("TaskConstraintDateTime", typeof(DateTime));
            tasks.Columns.Add("TaskDeadline", typeof(DateTime));
            tasks.Columns.Add("TaskMilestone");
            tasks.Columns.Add("TaskTag");
            tasks.Columns.Add("AllProperties", typeof(byte[]));
            return dataSet;
        }

        /// <summary>
        /// One project named after the attribute and one day-long task per value of the
        /// attribute (in value order, one after the other), holding the entities with that value.
        /// </summary>
        public void CreateBasicChart()
        {
            // Discards the previous tables and every task-entity link; working days are kept.
            GanttSource = CreateBlankDataSource();
            mTaskEntities.Clear();
            string projectKey = BaseAttribute.Name;
            DateTime start = CreatedDate.Date;
            // The project's key and name are both the attribute name; tasks link to it through
            // ProjectKey.
            GanttSource.Tables["Projects"].Rows.Add(Guid.NewGuid().ToString(), projectKey, projectKey, start);
            // Entities without a value get no task. Values are grouped by their text, so 5 and "5"
            // share a task, and grouping is case-sensitive while ordering is not; values "B", "a",
            // "c" give tasks a, B, c on days 0, 1 and 2, and "10" sorts before "9".
            var groups = Model.Entities
                .Select(entity => new { Entity = entity, Value = ValueOf(entity) })
                .Where(item => item.Value != null)
                .GroupBy(item => item.Value.ToString())
                .OrderBy(group => group.Key, StringComparer.CurrentCultureIgnoreCase);
            foreach (var group in groups)
            {
                string taskId = Guid.NewGuid().ToString();
                DataRow row = GanttSource.Tables["Tasks"].NewRow();
                row["TaskID"] = taskId;
                row["ProjectKey"] = projectKey;
                row["TaskName"] = group.Key;
                row["TaskStartTime"] = start;
                // Every task lasts one day and the next starts the following day, back to back,
                // without regard to working days.
                row["TaskDuration"] = TimeSpan.FromDays(1);
                GanttSource.Tables["Tasks"].Rows.Add(row);
                // The same Guid string keys both the Tasks row and the entity list.
                mTaskEntities[taskId] = group.Select(item => item.Entity).ToList();
                start = start.AddDays(1);
            }
        }

        /// <summary>Adds the entity to the task; false when the task already holds it.</summary>
        public bool AddEntityToTask(Task task, Entity entity)
        {
            List<Entity> entities;
            if (!mTaskEntities.TryGetValue(task.Id, out entities))
            {
                entities = new List<Entity>();
                mTaskEntities[task.Id] = entities;
            }
            // A duplicate leaves the list unchanged and returns false.
            if (entities.Contains(entity))
            {
                return false;
            }
            entities.Add(entity);
            return true;
        }

        /// <summary>Makes the task's entities the selection.</summary>
        public void SelectTaskEntities(object taskId)
        {
            // Clears the selection across the whole model first, so an unknown or null id leaves
            // nothing selected.
            foreach (Entity entity in Model.Entities)
            {
                entity.Selected = false;
            }
            foreach (Entity entity in GetTaskEntities(taskId))
            {
                entity.Selected = true;
            }
        }

        private object ValueOf(Entity entity)
        {
            object value;
            return entity.GetAttributeRecursive(BaseAttribute, out value) ? value : null;
        }

        public override string ToString()
        {
            return BaseAttribute == null ? base.ToString() : BaseAttribute.Name;
        }
    }
}
