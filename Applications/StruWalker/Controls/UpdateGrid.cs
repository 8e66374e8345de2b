using System;
using Infragistics.Win.UltraWinGrid;
using TALLENEX.Shared.Controls;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>Carries an edited attribute value down the model data grid.</summary>
    public static class UpdateGrid
    {
        /// <summary>
        /// After the row's value in the column changed from oldValue to newValue, the rows below it
        /// (in every child band) that still show the old value get the new one.
        /// </summary>
        public static void Update(UltraGridColumn column, UltraGridRow row, UltraGrid grid, StruWalkerDocument document, object oldValue, object newValue)
        {
            if (row == null || column == null || row.ChildBands == null)
            {
                return;
            }
            foreach (UltraGridChildBand childBand in row.ChildBands)
            {
                foreach (UltraGridRow child in childBand.Rows)
                {
                    if (child.Band.Columns.Exists(column.Key))
                    {
                        object value = child.Cells[column.Key].Value;
                        if (Equals(value, oldValue) || (oldValue == null && (value == null || value is DBNull)))
                        {
                            child.Cells[column.Key].Value = newValue;
                        }
                    }
                    Update(column, child, grid, document, oldValue, newValue);
                }
            }
        }
    }

    /// <summary>Sorts mark columns in natural order ("B2" before "B10").</summary>
    public class MarkSorter : GridColumnSorter
    {
    }
}
