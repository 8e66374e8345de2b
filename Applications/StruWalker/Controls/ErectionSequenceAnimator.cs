using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinSchedule;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>Raised when the erection sequence moves on to a task of the Gantt chart.</summary>
    public class TaskEventArgs : EventArgs
    {
        public TaskEventArgs(Task task)
        {
            Task = task;
        }

        public Task Task { get; private set; }
    }

    /// <summary>
    /// Plays an erection sequence: the entities of every step are hidden, then shown step by
    /// step on a timer; stopping shows every entity again. Steps come from the tasks of a Gantt
    /// chart (in start order) or from the values of an attribute (in value order).
    /// </summary>
    public class ErectionSequenceAnimator
    {
        private readonly List<KeyValuePair<Task, List<Entity>>> mSteps;
        private readonly Timer mTimer = new Timer();
        private int mNext;

        public ErectionSequenceAnimator(GanttChartDocument chart, UltraCalendarInfo calendarInfo)
        {
            mSteps = AllTasks(calendarInfo.Tasks).OrderBy(task => task.StartDateTime)
                .Select(task => new KeyValuePair<Task, List<Entity>>(task, chart.GetTaskEntities(task.Id)))
                .Where(step => step.Value.Count > 0).ToList();
            mTimer.Tick += (sender, e) => Step();
            Speed = 5;
        }

        public ErectionSequenceAnimator(IEnumerable<Entity> entities, AttributeDefinition attribute)
        {
            mSteps = entities
                .Select(entity => { object value; return new { Entity = entity, Value = entity.GetAttributeRecursive(attribute, out value) ? value : null }; })
                .Where(item => item.Value != null)
                .GroupBy(item => item.Value.ToString())
                .OrderBy(group => group.Key, StringComparer.CurrentCultureIgnoreCase)
                .Select(group => new KeyValuePair<Task, List<Entity>>(null, group.Select(item => item.Entity).ToList())).ToList();
            mTimer.Tick += (sender, e) => Step();
            Speed = 5;
        }

        /// <summary>Raised after each step; the view is repainted by the handler.</summary>
        public event EventHandler<TaskEventArgs> TaskUpdated;

        /// <summary>Raised when the last step has been shown.</summary>
        public event EventHandler Finished;

        /// <summary>True while the sequence is playing or paused.</summary>
        public bool Enabled { get; private set; }

        /// <summary>Steps per ten seconds (1 to 100).</summary>
        public int Speed
        {
            get { return 10000 / mTimer.Interval; }
            set { mTimer.Interval = 10000 / Math.Max(1, Math.Min(100, value)); }
        }

        public void Start()
        {
            if (!Enabled)
            {
                mSteps.SelectMany(step => step.Value).ToList().ForEach(entity => entity.ShowFaces = entity.ShowEdges = false);
                mNext = 0;
                Enabled = true;
            }
            mTimer.Start();
        }

        public void Pause()
        {
            mTimer.Stop();
        }

        public void Stop()
        {
            mTimer.Stop();
            if (Enabled)
            {
                mSteps.SelectMany(step => step.Value).ToList().ForEach(entity => entity.ShowFaces = entity.ShowEdges = true);
                Enabled = false;
                OnTaskUpdated(null);
            }
        }

        /// <summary>Shows the next step's entities.</summary>
        public void Step()
        {
            if (mNext >= mSteps.Count)
            {
                mTimer.Stop();
                EventHandler finished = Finished;
                if (finished != null)
                {
                    finished(this, EventArgs.Empty);
                }
                return;
            }
            KeyValuePair<Task, List<Entity>> step = mSteps[mNext++];
            step.Value.ForEach(entity => entity.ShowFaces = entity.ShowEdges = true);
            OnTaskUpdated(step.Key);
        }

        private void OnTaskUpdated(Task task)
        {
            EventHandler<TaskEventArgs> handler = TaskUpdated;
            if (handler != null)
            {
                handler(this, new TaskEventArgs(task));
            }
        }

        private static IEnumerable<Task> AllTasks(IEnumerable<Task> tasks)
        {
            return tasks.SelectMany(task => new[] { task }.Concat(AllTasks(task.Tasks)));
        }
    }
}
