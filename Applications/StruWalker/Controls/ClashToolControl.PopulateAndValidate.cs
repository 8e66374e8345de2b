/*
 * Fills and refreshes the clash panel's grids for jobs, selection groups, filters and results, and
 * its tile panel of selection sets, from the job list and the current job. Each populate method
 * builds a fresh DataTable or list, binds it, then sets row tags or selection from the bound rows.
 * The remove and start methods change the jobs first and then repopulate or refresh the affected
 * cells. The enable methods turn editing on or off, the validators report bad grid input in a
 * message box, and the text helpers build the status and warning cells.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using TALLENEX.Applications.StruWalker.Controls.Clash;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Utility;
using Body = TALLENEX.Applications.StruWalker.Controls.StruWalkerModel.Body;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>The clash panel's grid filling, enabling, validation and job running that the other parts call.</summary>
    public partial class ClashToolControl : BaseToolControl
    {
        /// <summary>
        /// Upper bound on the trimmed length of a job name checked by ValidateClashJobNameLength;
        /// the same value appears in its message, so the two can't disagree.
        /// </summary>
        private const int MaximumNameLength = 64;

        #region Populate

        /// <summary>
        /// Rebuilds the job grid from mClashJobs on every call; the identifier column is the only
        /// link from a grid row back to its ClashJob, since rows are matched by text and not by
        /// position.
        /// </summary>
        private void PopulateClashJobs()
        {
            // A new table each call throws away the old rows, so any edits held only in the grid
            // are lost unless already copied to the jobs.
            mJobDataTable = new DataTable("ClashJobs");
            mJobDataTable.Columns.Add(ClashJobNameColumnKey, typeof(string));
            mJobDataTable.Columns.Add(ClashJobTotalColumnKey, typeof(int));
            mJobDataTable.Columns.Add(ClashJobResultWarningColumnKey, typeof(string));
            mJobDataTable.Columns.Add(ClashJobStatusColumnKey, typeof(string));
            mJobDataTable.Columns.Add(ClashJobIdentifierColumnKey, typeof(string));
            foreach (ClashJob job in mClashJobs)
            {
                // Jobs read from a file come without the panel's handlers.
                job.ProgressEvent -= ClashJobProgressEvent;
                job.ProgressEvent += ClashJobProgressEvent;
                // Removing each handler before adding it leaves exactly one subscription when this
                // runs again for jobs that already have the handlers; without the removal, events
                // would reach the panel once per repopulate.
                job.CompleteEvent -= ClashJobCompleteEvent;
                job.CompleteEvent += ClashJobCompleteEvent;
                // The status cell gets no phase prefix here, so an idle job shows its localised
                // status and a processing job at 40 percent shows "40%".
                mJobDataTable.Rows.Add(job.Name, job.Results.Count, CreateJobWarningsText(job), FindClashStatusText(job, string.Empty), job.Identifier);
            }
            // Grid rows only exist once the table is bound, so the tag and selection loop below
            // must come after this line.
            mJobGrid.DataSource = mJobDataTable;
            foreach (UltraGridRow row in mJobGrid.Rows.GetRowEnumerator(GridRowType.DataRow, null, null))
            {
                // When no job has the row's identifier, the row is tagged null and left
                // unselected; if two jobs shared an identifier, the first one in mClashJobs would
                // be used.
                ClashJob job = mClashJobs.Find(item => item.Identifier == row.Cells[ClashJobIdentifierColumnKey].Text);
                row.Tag = job;
                // The grid selection mirrors each job's Active flag, so a job selected before a
                // repopulate stays selected.
                row.Selected = job != null && job.Active;
            }
            UpdateJobToolEnable(mClashJobs);
        }

        /// <summary>
        /// Copies the job's overlap and minimum distance settings into the option controls; enable
        /// goes to EnableOptions last because that method reads the checkboxes' Checked states set
        /// here.
        /// </summary>
        private void PopulateClashJobOptions(ClashJob clashJob, bool enable)
        {
            foreach (var combo in new[] { mOverlapTolUnitsComboEditor, mMinDistanceUnitsComboEditor })
            {
                // The unit combos are filled only while empty, so repeated calls don't add the
                // Metric and Imperial entries twice.
                if (combo.Items.Count == 0)
                {
                    combo.Items.Add(UnitsOfMeasurement.Metric, SystemStringHandler.GetLocalisedEnumValue(UnitsOfMeasurement.Metric));
                    combo.Items.Add(UnitsOfMeasurement.Imperial, SystemStringHandler.GetLocalisedEnumValue(UnitsOfMeasurement.Imperial));
                }
            }
            mOverlapTolCheckBox.Checked = clashJob.CheckOverlap;
            mMinimumDistanceCheckBox.Checked = clashJob.CheckMinimumDistance;
            mOverlapTolUnitsComboEditor.Value = clashJob.OverlapUnits;
            mMinDistanceUnitsComboEditor.Value = clashJob.MinimumDistanceUnits;
            mOverlapTolTextBox.Text = clashJob.OverlapTolerance.ToString(clashJob.OverlapUnits, StruWalkerControl.ImperialPrecision);
            mMinDistanceTextBox.Text = clashJob.MinimumDistance.ToString(clashJob.MinimumDistanceUnits, StruWalkerControl.ImperialPrecision);
            EnableOptions(enable);
        }

        /// <summary>
        /// With no current job the table keeps its columns but has no rows, so binding it empties
        /// the grid.
        /// </summary>
        private void PopulateSelectionGroups()
        {
            mSelectionGroupTable = new DataTable("SelectionGroups");
            mSelectionGroupTable.Columns.Add(SelectionGroupModelColumnKey, typeof(object));
            mSelectionGroupTable.Columns.Add(SelectionGroupSelectionColumnKey, typeof(object));
            mSelectionGroupTable.Columns.Add(SelectionGroupValueColumnKey, typeof(string));
            mSelectionGroupTable.Columns.Add(SelectionGroupSelfClashColumnKey, typeof(object));
            mSelectionGroupTable.Columns.Add(SelectionGroupIdentifierColumnKey, typeof(string));
            if (mCurrentClashJob != null)
            {
                foreach (ClashGroup group in mCurrentClashJob.SelectionGroups)
                {
                    // Only attribute-value groups with a value show text, as "key = value", so key
                    // "Profile" and value "HEA200" give "Profile = HEA200"; every other group gets
                    // an empty cell.
                    string value = group.GroupType == ClashGroup.SelectionGroupType.AttributeValue && !string.IsNullOrEmpty(group.SelectionValue)
                        ? group.SelectionKey + " = " + group.SelectionValue
                        : string.Empty;
                    mSelectionGroupTable.Rows.Add(group.ModelIdentifier, group.GroupType, value, group.SelfClash, group.Identifier);
                }
            }
            mSelectionGroupsGrid.DataSource = mSelectionGroupTable;
            UpdateGroupAddRemoveToolEnable();
        }

        /// <summary>One tile a selection set; the given set (if any) is shown large.</summary>
        private void PopulateSelectionSets(ClashSelection selectionToShow)
        {
            // Tiles are rebuilt on each call, but mSelectionSetData keeps its entries between
            // calls, so each set's entity tree is built only the first time the set is seen.
            mSelectionSetTilePanel.Tiles.Clear();
            foreach (ClashSelection selectionSet in StruWalkerControl.StruWalkerDocument.ClashSelectionSets)
            {
                var tile = new UltraTile();
                tile.Caption = selectionSet.Name;
                tile.Tag = selectionSet;
                mSelectionSetTilePanel.Tiles.Add(tile);
                if (!mSelectionSetData.ContainsKey(selectionSet))
                {
                    mSelectionSetData.Add(selectionSet, CreateSelectionSetTree());
                    // If the set's model isn't found, the set keeps an empty tree and is not
                    // filled later by this method, because its key is already present.
                    StruWalkerModel model = ModelFromIdentifier(selectionSet.ModelIdentifier);
                    if (model != null)
                    {
                        // Indexes outside the model's entity list are dropped, so indexes 0, 5 and
                        // -1 on a model with three entities keep only entity 0.
                        var entities = selectionSet.EntityIndexes.Where(index => index >= 0 && index < model.Entities.Count).Select(index => model.Entities[index]).ToList();
                        PopulateSelectionSet(tile, selectionSet, entities, false);
                    }
                }
                // Only the set asked for gets its tree and a large tile; every other set shows its
                // thumbnail.
                SetSelectionTileControl(selectionSet, tile, selectionSet == selectionToShow ? TileControlMode.Tree : TileControlMode.Panel);
                if (selectionSet == selectionToShow)
                {
                    tile.State = TileState.Large;
                }
            }
            UpdateSetToolEnable(FindActiveSelectionSet());
        }

        /// <summary>
        /// Joins the results of the given jobs into one list, in job order, so a single grid shows
        /// them all.
        /// </summary>
        private void PopulateClashResults(List<ClashJob> clashJobs)
        {
            var results = clashJobs.SelectMany(job => job.Results).ToList();
            clashResultBindingSource.DataSource = results;
            mClashResultsGrid.DataSource = clashResultBindingSource;
            foreach (UltraGridRow row in mClashResultsGrid.Rows.GetRowEnumerator(GridRowType.DataRow, null, null))
            {
                var result = row.ListObject as ClashResult;
                // Grid selection follows each result's Selected flag, not the previous grid
                // selection.
                row.Selected = result != null && result.Selected;
            }
            // The is test is false for a null or non-status value, so the colour picker image
            // changes only when the combo holds a real status and a job is current.
            if (mCurrentClashJob != null && mColourClashStatusComboEditor.Value is ClashResult.ResultStatus)
            {
                AssignColourPickerDropDownImage((ClashResult.ResultStatus)mColourClashStatusComboEditor.Value);
            }
            // Tool enabling uses the results flagged Selected, which matches the grid selection
            // set just above.
            UpdateResultToolEnable(results.Where(result => result.Selected).ToList());
        }

        /// <summary>
        /// Rows start with null attribute, condition and value cells; only the identifier column
        /// ties a row to its ClashFilter.
        /// </summary>
        private void PopulateClashJobFilters(ClashJob clashJob, bool enable)
        {
            FindAvailableFilterAttributes(mFilterAttributeMap);
            mFiltersTable = new DataTable("ClashFilters");
            mFiltersTable.Columns.Add(FilterAttributeColumnKey, typeof(object));
            mFiltersTable.Columns.Add(FilterConditionColumnKey, typeof(object));
            mFiltersTable.Columns.Add(FilterValueColumnKey, typeof(object));
            mFiltersTable.Columns.Add(FilterIdentifierColumnKey, typeof(string));
            foreach (ClashFilter filter in clashJob.Filters)
            {
                mFiltersTable.Rows.Add(null, null, null, filter.Identifier);
            }
            mFiltersGrid.DataSource = mFiltersTable;

            mExclusionFolderTextBox.Text = clashJob.ExclusionFilesFolderPath ?? string.Empty;
            // Detaching the handler stops the change of Checked made from the job from running
            // UseExcludeFilesCheckBox_CheckedChanged; it is attached again straight after.
            mUseExcludeFilesCheckBox.CheckedChanged -= UseExcludeFilesCheckBox_CheckedChanged;
            mUseExcludeFilesCheckBox.Checked = clashJob.UseStruCadExcludeFiles;
            mUseExcludeFilesCheckBox.CheckedChanged += UseExcludeFilesCheckBox_CheckedChanged;
            UpdateStandardFilterCheckboxes(clashJob);
            EnableFilters(enable);
            // Set after EnableFilters, so the box is usable only when editing is allowed and
            // FindClashExcludeFiles returns true for the folder in the text box.
            mUseExcludeFilesCheckBox.Enabled = enable && ClashBusinessLogic.FindClashExcludeFiles(mExclusionFolderTextBox.Text);
            UpdateFilterAddRemoveToolEnable();
        }

        /// <summary>Ticks the omit boxes for the standard filters the job holds, without adding or removing filters.</summary>
        private void UpdateStandardFilterCheckboxes(ClashJob clashJob)
        {
            // Detaching the three handlers keeps the Checked changes below from running them; each
            // is attached again at the end even when no box changes.
            mOmitDummyCheckBox.CheckedChanged -= OmitDummyCheckBox_CheckedChanged;
            mOmitWeldsCheckBox.CheckedChanged -= OmitWeldsCheckBox_CheckedChanged;
            mOmitBoltsCheckBox.CheckedChanged -= OmitBoltsCheckBox_CheckedChanged;
            mOmitDummyCheckBox.Checked = HasDummyFilter(clashJob).Count > 0;
            mOmitWeldsCheckBox.Checked = HasBodyTypeFilter(clashJob, Body.BodyType.Weld).Count > 0;
            // Bolts count as omitted if any of three filters exists: a Bolt body type filter, or
            // an attribute filter starting with the bolt caption on "Body Type" for INI_Object
            // models or on "Family" for PXX models.
            mOmitBoltsCheckBox.Checked = HasBodyTypeFilter(clashJob, Body.BodyType.Bolt).Count > 0
                || HasAttributeStartsWithFilter(clashJob, StruWalkerModel.ModelSource.INI_Object, "Body Type", StruCadSystemStrings.BoltCaption).Count > 0
                || HasAttributeStartsWithFilter(clashJob, StruWalkerModel.ModelSource.PXX, "Family", StruCadSystemStrings.BoltCaption).Count > 0;
            mOmitDummyCheckBox.CheckedChanged += OmitDummyCheckBox_CheckedChanged;
            mOmitWeldsCheckBox.CheckedChanged += OmitWeldsCheckBox_CheckedChanged;
            mOmitBoltsCheckBox.CheckedChanged += OmitBoltsCheckBox_CheckedChanged;
        }

        /// <summary>Panel shows the set's thumbnail; Tree shows the set's entities.</summary>
        private void SetSelectionTileControl(ClashSelection selectionSet, UltraTile tile, TileControlMode mode)
        {
            // A null set or tile leaves the tile untouched.
            if (selectionSet == null || tile == null)
            {
                return;
            }
            // Tree mode falls back to the thumbnail when no tree has been built for the set.
            if (mode == TileControlMode.Tree && mSelectionSetData.ContainsKey(selectionSet))
            {
                tile.Control = mSelectionSetData[selectionSet];
            }
            else
            {
                // A new PictureBox is made on every call rather than reused.
                var picture = new PictureBox { Image = selectionSet.SelectionImage, SizeMode = PictureBoxSizeMode.Zoom, Dock = DockStyle.Fill };
                tile.Control = picture;
            }
        }

        #endregion

        #region Enable

        /// <summary>
        /// The value and unit editors need both enable and their own checkbox ticked, so with
        /// enable true and overlap unticked the overlap text and units stay disabled.
        /// </summary>
        private void EnableOptions(bool enable)
        {
            mOverlapTolCheckBox.Enabled = enable;
            mMinimumDistanceCheckBox.Enabled = enable;
            mOverlapTolTextBox.Enabled = enable && mOverlapTolCheckBox.Checked;
            mOverlapTolUnitsComboEditor.Enabled = enable && mOverlapTolCheckBox.Checked;
            mMinDistanceTextBox.Enabled = enable && mMinimumDistanceCheckBox.Checked;
            mMinDistanceUnitsComboEditor.Enabled = enable && mMinimumDistanceCheckBox.Checked;
        }

        private void EnableSelections(bool enable)
        {
            // Only the grid's AllowUpdate changes; rows stay visible and selectable.
            mSelectionGroupsGrid.DisplayLayout.Override.AllowUpdate = enable ? DefaultableBoolean.True : DefaultableBoolean.False;
        }

        private void EnableFilters(bool enable)
        {
            mFiltersGrid.DisplayLayout.Override.AllowUpdate = enable ? DefaultableBoolean.True : DefaultableBoolean.False;
            // Besides grid editing, the omit boxes and the exclusion folder path follow enable.
            mOmitGroupBox.Enabled = enable;
            mExclusionFolderTextBox.Enabled = enable;
        }

        #endregion

        #region Jobs, groups and filters

        /// <summary>
        /// Locked jobs are left out; when nothing unlocked is selected, the method returns without
        /// marking changes or repopulating.
        /// </summary>
        private void RemoveClashJobs()
        {
            List<ClashJob> jobs = SelectedClashJobs.Where(job => !job.Locked).ToList();
            if (jobs.Count == 0)
            {
                return;
            }
            foreach (ClashJob job in jobs)
            {
                // Each job is stopped and its panel handlers detached before it leaves mClashJobs,
                // so a removed job no longer sends progress or completion into the panel.
                job.Stop();
                job.ProgressEvent -= ClashJobProgressEvent;
                job.CompleteEvent -= ClashJobCompleteEvent;
                mClashJobs.Remove(job);
            }
            StruWalkerControl.ChangesMade = true;
            // The grid is rebuilt before the form is told of the change and the 3D view is
            // redrawn.
            PopulateClashJobs();
            if (StruWalkerForm != null)
            {
                StruWalkerForm.ClashJobsChanged();
            }
            StruWalkerControl.View3DControl.Invalidate();
        }

        private void StartClashJobs()
        {
            // Jobs already processing, and jobs with no selection groups, are skipped.
            foreach (ClashJob job in SelectedClashJobs.Where(job => job.Status != ClashJob.ClashStatus.Processing && job.SelectionGroups.Count > 0))
            {
                if (job.UseStruCadExcludeFiles)
                {
                    // Exclude files are read into the job before it starts, so a run uses them.
                    ClashBusinessLogic.ReadClashExcludeFiles(job);
                }
                job.CompleteEvent -= ClashJobStatusComplete;
                // Remove then add keeps one ClashJobStatusComplete subscription however many times
                // a job is started.
                job.CompleteEvent += ClashJobStatusComplete;
                job.Start();
                // Refreshes the status cell straight after Start, so the grid shows the new status
                // at once.
                SetJobStatusCell(job);
            }
            UpdateJobToolEnable(SelectedClashJobs);
        }

        /// <summary>
        /// Only jobs that are processing are stopped; the others are left as they are.
        /// </summary>
        private void StopClashJobs()
        {
            foreach (ClashJob job in SelectedClashJobs.Where(job => job.Status == ClashJob.ClashStatus.Processing))
            {
                job.Stop();
            }
        }

        private void ClashJobStatusComplete(object sender, EventArgs e)
        {
            // Attached by StartClashJobs; on completion it rewrites the status cell of the job
            // that raised the event.
            SetJobStatusCell(sender as ClashJob);
        }

        private void SetJobStatusCell(ClashJob job)
        {
            foreach (UltraGridRow row in mJobGrid.Rows.GetRowEnumerator(GridRowType.DataRow, null, null))
            {
                // Rows are matched by reference through the Tag set in PopulateClashJobs.
                if (row.Tag as ClashJob == job)
                {
                    row.Cells[ClashJobStatusColumnKey].Value = FindClashStatusText(job, string.Empty);
                }
            }
        }

        /// <summary>
        /// Nothing happens without a current unlocked job; ChangesMade is set only when a group is
        /// actually removed, but the grid is repopulated in either case.
        /// </summary>
        private void RemoveClashGroups()
        {
            if (mCurrentClashJob == null || mCurrentClashJob.Locked)
            {
                return;
            }
            foreach (UltraGridRow row in mSelectionGroupsGrid.Selected.Rows)
            {
                var group = row.Tag as ClashGroup;
                if (group != null && mCurrentClashJob.SelectionGroups.Remove(group))
                {
                    StruWalkerControl.ChangesMade = true;
                }
            }
            PopulateSelectionGroups();
            // Tools are updated for the current job only, since its group count is what changed.
            UpdateJobToolEnable(new List<ClashJob> { mCurrentClashJob });
        }

        /// <summary>
        /// Same pattern as RemoveClashGroups; the filters grid is rebuilt with editing on, since
        /// only an unlocked job gets this far.
        /// </summary>
        private void RemoveClashFilters()
        {
            if (mCurrentClashJob == null || mCurrentClashJob.Locked)
            {
                return;
            }
            foreach (UltraGridRow row in mFiltersGrid.Selected.Rows)
            {
                var filter = row.Tag as ClashFilter;
                if (filter != null && mCurrentClashJob.Filters.Remove(filter))
                {
                    StruWalkerControl.ChangesMade = true;
                }
            }
            PopulateClashJobFilters(mCurrentClashJob, true);
        }

        #endregion

        #region Validation and text

        /// <summary>False (with a message) when the row's job name is empty or too long; no row passes.</summary>
        private bool ValidateClashJobNameLength(UltraGridRow row)
        {
            // A null row passes without a message.
            if (row == null)
            {
                return true;
            }
            // Surrounding spaces don't count: "  abc  " has length 3 and passes, while a name of
            // 65 characters fails.
            int length = row.Cells[ClashJobNameColumnKey].Text.Trim().Length;
            if (length == 0 || length > MaximumNameLength)
            {
                MessageBox.Show(string.Format("A clash job name must have 1 to {0} characters.", MaximumNameLength), StruCadSystemStrings.ClashCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The row's trimmed name is compared, ignoring case in the current culture, with each
        /// other job's name; the row's own job is skipped through its Tag. An existing "level 1"
        /// rejects "Level 1".
        /// </summary>
        private bool ValidateClashJobNameUnique(UltraGridRow row, List<ClashJob> clashJobs)
        {
            string name = row.Cells[ClashJobNameColumnKey].Text.Trim();
            if (clashJobs.Any(job => job != row.Tag && string.Equals(job.Name, name, StringComparison.CurrentCultureIgnoreCase)))
            {
                MessageBox.Show(string.Format("There is already a clash job called {0}.", name), StruCadSystemStrings.ClashCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }

        /// <summary>
        /// A null row or a model cell with any text after trimming passes; only a blank cell shows
        /// the message.
        /// </summary>
        private bool ValidateSelectionGroupModelNameLength(UltraGridRow row)
        {
            if (row == null || row.Cells[SelectionGroupModelColumnKey].Text.Trim().Length > 0)
            {
                return true;
            }
            MessageBox.Show(StruCadErrorStrings.SelectionModelLengthError, StruCadSystemStrings.ClashCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }

        /// <summary>
        /// Same rule as the model check, applied to the filter attribute cell.
        /// </summary>
        private bool ValidateFilterAttributeLength(UltraGridRow row)
        {
            if (row == null || row.Cells[FilterAttributeColumnKey].Text.Trim().Length > 0)
            {
                return true;
            }
            MessageBox.Show(StruCadErrorStrings.FilterAttributeLengthError, StruCadSystemStrings.ClashCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }

        /// <summary>The job's status for the grid, after the phase text; a running job shows its progress.</summary>
        private string FindClashStatusText(ClashJob clashJob, string phaseText)
        {
            // The localised status is worked out first but used only when the job isn't
            // processing.
            string status = SystemStringHandler.GetLocalisedEnumValue(clashJob.Status);
            if (clashJob.Status == ClashJob.ClashStatus.Processing)
            {
                // While processing, the progress number replaces the status word: phase "" and
                // progress 40 give "40%".
                return phaseText + clashJob.Progress + "%";
            }
            return phaseText + status;
        }

        /// <summary>
        /// Builds the warnings cell: the error text (only for a job in error with non-empty text),
        /// then the skipped count, joined by "; "; with neither, the result is an empty string.
        /// </summary>
        private string CreateJobWarningsText(ClashJob clashJob)
        {
            var warnings = new List<string>();
            if (clashJob.Status == ClashJob.ClashStatus.Error && !string.IsNullOrEmpty(clashJob.ErrorText))
            {
                warnings.Add(clashJob.ErrorText);
            }
            if (clashJob.SkippedEntityCount > 0)
            {
                warnings.Add(string.Format("{0} objects without a solid were not checked", clashJob.SkippedEntityCount));
            }
            return string.Join("; ", warnings);
        }

        /// <summary>The attribute name followed by the kind of model it comes from, which keys the filter attribute map.</summary>
        public static string GetAttributeKeyPlusType(StruWalkerModel.ModelSource source, string attributeName)
        {
            // For attribute "Family" and a PXX source, the key is "Family" followed by the
            // localised PXX name in brackets.
            return attributeName + " (" + SystemStringHandler.GetLocalisedEnumValue(source) + ")";
        }

        #endregion
    }
}
