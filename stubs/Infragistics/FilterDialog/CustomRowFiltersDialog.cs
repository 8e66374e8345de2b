// Stand-in for the control suite's custom row filter dialog (outside code not available here): lists a column filter's
// conditions (operator and operand) in a grid, adds and deletes conditions with its add/delete buttons, and on OK puts
// the conditions with an operand back into the column filter.
using System.Data;
using Infragistics.Win.Misc;

namespace Infragistics.Win.UltraWinGrid
{
    public class CustomRowFiltersDialog : Form
    {
        private readonly DataTable _conditions = new DataTable("Conditions");

        public CustomRowFiltersDialog(UltraGridBase grid)
        {
            _conditions.Columns.Add("Operator", typeof(FilterComparisionOperator));
            _conditions.Columns.Add("Operand", typeof(object));
            Text = "Custom Filter";
            Width = 480;
            Height = 300;
            StartPosition = FormStartPosition.CenterParent;
            Grid = new UltraGrid { Dock = DockStyle.Fill };
            UltraButton add = new UltraButton { Name = "addUltraButton", Text = "Add a condition", Width = 110 };
            add.Click += (s, e) => _conditions.Rows.Add(FilterComparisionOperator.Equals, DBNull.Value);
            UltraButton delete = new UltraButton { Name = "deleteUltraButton", Text = "Delete condition", Width = 110 };
            delete.Click += (s, e) =>
            {
                foreach (UltraGridRow row in Grid.Selected.Rows.ToList())
                {
                    row.Delete(false);
                }
            };
            UltraButton ok = new UltraButton { Text = "OK", DialogResult = DialogResult.OK };
            UltraButton cancel = new UltraButton { Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32 };
            buttons.Controls.AddRange(new Control[] { add, delete, ok, cancel });
            Controls.Add(Grid);
            Controls.Add(buttons);
        }

        /// <summary>The grid of conditions (columns Operator and Operand).</summary>
        public UltraGrid Grid { get; }

        /// <summary>Shows the conditions of <paramref name="columnFilter"/>; on OK they replace the filter's conditions.</summary>
        public DialogResult ShowDialog(ColumnFilter columnFilter, RowsCollection rows)
        {
            _conditions.Rows.Clear();
            foreach (FilterCondition condition in columnFilter.FilterConditions)
            {
                _conditions.Rows.Add(condition.ComparisionOperator, condition.CompareValue ?? DBNull.Value);
            }
            if (_conditions.Rows.Count == 0)
            {
                _conditions.Rows.Add(FilterComparisionOperator.Equals, DBNull.Value);
            }
            Grid.DataSource = _conditions;
            DialogResult result = ShowDialog();
            if (result == DialogResult.OK)
            {
                Grid.UpdateData();
                foreach (DataRow row in _conditions.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted))
                {
                    row.EndEdit();
                }
                columnFilter.FilterConditions.Clear();
                foreach (DataRow row in _conditions.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted && !(r["Operand"] is DBNull)))
                {
                    columnFilter.FilterConditions.Add((FilterComparisionOperator)row["Operator"], row["Operand"]);
                }
            }
            return result;
        }
    }
}
