/*
 * Applies one set of edits to many clash result rows of a grid handed in by the caller. The grid
 * constructor fills the status and visible combo lists, whose values are caption strings written
 * straight into grid cells. On Update, the rows chosen by the checkbox (checked by default,
 * meaning selected rows only) each get every field the user filled in. Blank fields leave cells as
 * they are.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using TALLENEX.Applications.StruWalker.Controls.Clash;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Controls.Forms;
using TALLENEX.Shared.StruCad;

namespace TALLENEX.Applications.StruWalker
{
  public partial class ClashResultBatchUpdateForm : BaseForm
  {
    #region Class Constants

    /// <summary>
    /// These keys must match the grid's column keys, since cells are looked up by key for every
    /// updated row.
    /// </summary>
    private static readonly string ClashResultStatusTextColumnKey = "StatusText";
    private static readonly string ClashResultNotesColumnKey = "Notes";
    private static readonly string ClashResultAssignedToColumnKey = "AssignedTo";
    private static readonly string ClashResultVisibleTextColumnKey = "VisibleText";
    #endregion

    #region Instance Variables

    private ACUltraGrid mClashResultsGrid;
    #endregion

    #region Constructors
    public ClashResultBatchUpdateForm()
    {
      InitializeComponent();
    }

    public ClashResultBatchUpdateForm(ACUltraGrid resultsGrid) : this()
    {
      // Kept so the Update handler can read its selection and rows.
      mClashResultsGrid = resultsGrid;
      PopulateComboEditors();
    }
    #endregion

    #region Instance Methods

    private void PopulateComboEditors()
    {
      ValueList list = new ValueList();

      // Each status caption is both the stored value and the display text, so the chosen Value is
      // the caption string written to the StatusText column.
      foreach(ClashResult.ResultStatus status in Enum.GetValues(typeof(ClashResult.ResultStatus)))
      {
        String resultCaption = ClashBusinessLogic.FindResultStatusText(status);
        list.ValueListItems.Add(resultCaption, resultCaption);
      }
      
      mStatusComboEditor.ValueList = list;

      // Add the visible combo editor list item
      ValueList visibleList = new ValueList();
      // Yes and No captions become the values written to the VisibleText column.
      visibleList.ValueListItems.Add(StruCadSystemStrings.YesCaption, StruCadSystemStrings.YesCaption);
      visibleList.ValueListItems.Add(StruCadSystemStrings.NoCaption, StruCadSystemStrings.NoCaption);
      mVisibleComboEditor.ValueList = visibleList;
    }

    private void UpdateButton_Click(object sender, EventArgs e)
    {
      IEnumerable updateRows = null;

      // If we are updating only selected rows, then criteria is different
      if (mSelectedRowsCheckBox.Checked)
      {
        updateRows = mClashResultsGrid.Selected.Rows;
      }
      else
      {
        // Enumerates data rows only, ignoring which rows are selected.
        updateRows = mClashResultsGrid.Rows.GetRowEnumerator(GridRowType.DataRow, null, null);
      }

      if(updateRows != null)
      {
        foreach (UltraGridRow row in updateRows)
        {
          // A null combo Value means nothing was picked, and likewise an empty text box means no
          // input, so those cells keep their values and this dialog cannot blank them.
          if (mStatusComboEditor.Value != null)
          {
            row.Cells[ClashResultStatusTextColumnKey].Value = mStatusComboEditor.Value;
          }

          // If notes were provided, update notes
          if (!String.IsNullOrEmpty(mNotesTextBox.Text))
          {
            row.Cells[ClashResultNotesColumnKey].Value = mNotesTextBox.Text;
          }

          // If assigned to was provided, update assigned to
          if (!String.IsNullOrEmpty(mAssignedToTextBox.Text))
          {
            row.Cells[ClashResultAssignedToColumnKey].Value = mAssignedToTextBox.Text;
          }

          // If a visible value was selected, update it
          if (mVisibleComboEditor.Value != null)
          {
            row.Cells[ClashResultVisibleTextColumnKey].Value = mVisibleComboEditor.Value;
          }
        }
      }
    }
    #endregion
  }
}
