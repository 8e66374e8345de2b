/*
 * Shows a dialog with one checkbox per weekday, Monday to Sunday, over private copies of the given
 * DayOfWeek entries. Each copy takes its settings from the given entry with the same
 * System.DayOfWeek, or keeps the constructor defaults when there is none, so the caller's list is
 * never changed. OK writes the checked states into the copies, and DaysOfTheWeek returns those
 * copies whether or not OK was pressed.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DayOfWeek = Infragistics.Win.UltraWinSchedule.DayOfWeek;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>Picks the working days of a Gantt chart's week.</summary>
    public class WorkingDaysForm : Form
    {
        private readonly List<DayOfWeek> mDays;
        private readonly CheckedListBox mList;

        /// <param name="days">The chart's week; empty for the default (Monday to Friday).</param>
        public WorkingDaysForm(List<DayOfWeek> days)
        {
            mDays = new List<DayOfWeek>();
            foreach (System.DayOfWeek day in new[] { System.DayOfWeek.Monday, System.DayOfWeek.Tuesday, System.DayOfWeek.Wednesday, System.DayOfWeek.Thursday, System.DayOfWeek.Friday, System.DayOfWeek.Saturday, System.DayOfWeek.Sunday })
            {
                // A null list is treated like an empty one; if a day appears more than once, the
                // first entry wins.
                DayOfWeek existing = days == null ? null : days.FirstOrDefault(item => item.DayOfTheWeek == day);
                DayOfWeek copy = new DayOfWeek(day);
                if (existing != null)
                {
                    copy.IsWorkDay = existing.IsWorkDay;
                    copy.Visible = existing.Visible;
                    copy.LongDescription = existing.LongDescription;
                    copy.WorkDayStartTime = existing.WorkDayStartTime;
                    copy.WorkDayEndTime = existing.WorkDayEndTime;
                }
                mDays.Add(copy);
            }
            Text = "Working Days";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(240, 210);
            mList = new CheckedListBox { Location = new Point(12, 12), Size = new Size(216, 150), CheckOnClick = true };
            foreach (DayOfWeek day in mDays)
            {
                // Items are added in mDays order, so each item's index is the index of its copy,
                // which the OK handler relies on.
                mList.Items.Add(day.LongDescription, day.IsWorkDay);
            }
            Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(72, 175) };
            Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(153, 175) };
            okButton.Click += (sender, e) =>
            {
                for (int index = 0; index < mDays.Count; index++)
                {
                    // Only IsWorkDay is written back; Cancel leaves the copies exactly as they
                    // were made.
                    mDays[index].IsWorkDay = mList.GetItemChecked(index);
                }
            };
            Controls.AddRange(new Control[] { mList, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary>All seven days, Monday first, with the chosen working days.</summary>
        public List<DayOfWeek> DaysOfTheWeek
        {
            get { return mDays; }
        }
    }
}
