/*
 * Event handlers for the clash tool's tabs, toolbars, job grid, option editors and results grid.
 * Every handler either checks conditions before the UI moves on, sends a command to a helper
 * method, or keeps grid rows and editors in step with the ClashJob and ClashResult objects. Tab
 * changes and option edits share the nullable pairs mOptionsChanged and mFiltersChanged, which
 * pair a job with a dirty flag. Changed options and filters are stored only when the user leaves
 * the tab. Toolbar and context menu commands run from one switch, and the last right-click point,
 * mMousePosition, is cleared after each of them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinGrid;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;

using TALLENEX.Applications.StruWalker.Controls.Clash;

using TALLENEX.Shared.Controls;
using TALLENEX.Shared.DatabaseAccess;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Imports;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Utility;

namespace TALLENEX.Applications.StruWalker.Controls
{
    public partial class ClashToolControl : BaseToolControl
    {
        /// <summary>
        /// Stops the user opening a tab whose content needs a clash job, or the filters tab while
        /// the job has no selection groups. If leaving the current tab would lose options or
        /// filters that fail to store, the change is also blocked.
        /// </summary>
        private void ClashToolTabControl_ActiveTabChanging( object sender, ActiveTabChangingEventArgs e )
        {
            // The tag of the first selected row that holds a ClashJob wins, and the rest are
            // skipped. If nothing is selected, or no selected row carries a job, job stays null.
            ClashJob job = null;

            // If a clash job is selected in the grid, grab it
            foreach ( UltraGridRow row in mJobGrid.Selected.Rows )
            {
                job = row.Tag as ClashJob;
                if ( job != null ) break;
            }

            // Check if the specified tab requires a clash job:
            // - Selections
            // - Filters
            // - Options
            // - Results
            if ( e.Tab.Key == "ClashSelections" ||
                 e.Tab.Key == "ClashOptions" ||
                 e.Tab.Key == "ClashResults" ||
                 e.Tab.Key == "ClashFilters" )
            {
                // If no job, prevent the tab change
                if ( job == null )
                {
                    // Setting e.Cancel keeps the current tab active, so the user stays where they
                    // were.
                    MessageBox.Show( StruCadSystemStrings.ClashNoClashJobSelectedCaption,
                                     StruCadSystemStrings.ClashCaption,
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Information );

                    e.Cancel = true;
                }
            }
            // job.SelectionGroups cannot be reached with a null job here: the ClashFilters key
            // already demanded a job, so getting past that check with e.Cancel still false means a
            // job was found.
            if ( !e.Cancel )
            {
                // Check for selections before allowing movement to the filters tab
                if ( e.Tab.Key == "ClashFilters" &&
                     job.SelectionGroups.Count == 0 )
                {
                    MessageBox.Show( StruCadSystemStrings.ClashNoClashSelectionsCaption,
                                     StruCadSystemStrings.ClashCaption,
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Information );

                    e.Cancel = true;
                }
            }
            if ( !e.Cancel )
            {
                // If the options have changed for the previous job, assume that they are now invalid
                if ( mOptionsChanged.HasValue )
                {
                    // First is the job whose options were edited and Second is its dirty flag.
                    // Options are stored only when the flag is set.
                    if ( mOptionsChanged.Value.Second )
                    {
                        // The assignment inside the condition sets e.Cancel to true exactly when
                        // StoreClashJobOptions returns false. The tab change is then blocked and
                        // the message is shown.
                        if ( ( e.Cancel = !StoreClashJobOptions( mOptionsChanged.Value.First ) ) )
                        {
                            // If the values do not validate, display an entry error
                            MessageBox.Show( StruCadSystemStrings.ClashOptionsInvalidCaption,
                                             StruCadSystemStrings.ClashCaption,
                                             MessageBoxButtons.OK,
                                             MessageBoxIcon.Information );
                        }
                    }
                }
            }
            // If the filters have changed for the previous job, assume that they are now invalid
            if ( !e.Cancel && mFiltersChanged.HasValue )
            {
                // The same rule as for options: only dirty filters are stored, and a failed store
                // cancels the tab change. It is skipped if an earlier check already cancelled.
                if ( mFiltersChanged.Value.Second )
                {
                    // e.Cancel takes the negated result of StoreClashFilters, so invalid filters
                    // keep the user on the current tab.
                    if ( ( e.Cancel = !StoreClashFilters( mFiltersChanged.Value.First ) ) )
                    {
                        // If the values do not validate, display an entry error
                        MessageBox.Show( StruCadSystemStrings.ClashFiltersInvalidCaption,
                                         StruCadSystemStrings.ClashCaption,
                                         MessageBoxButtons.OK,
                                         MessageBoxIcon.Information );
                    }
                }
            }
        }

        /// <summary>
        /// Cancels every toolbar list dropdown, so the toolbars manager never shows its list of
        /// toolbars.
        /// </summary>
        private void ClashToolbarsManager_BeforeToolbarListDropdown( object sender, BeforeToolbarListDropdownEventArgs e )
        {
            e.Cancel = true;
        }

        /// <summary>
        /// Subscribes to model and selection changes only at run time, because the designer has no
        /// live StruWalkerControl. The job list is populated in both modes.
        /// </summary>
        private void ClashToolControl_Load( object sender, EventArgs e )
        {
            // Make sure we are not in design mode before adding the event handlers
            if ( !DesignMode )
            {
                StruWalkerControl.ModelChanged += new EventHandler( StruWalkerControl_ModelChanged );
                StruWalkerControl.SelectionChangedEvent += new EventHandler( StruWalkerControl_SelectionChangedEvent );
            }

            // Initialize the clash jobs
            PopulateClashJobs();
        }

        /// <summary>
        /// Dispatches each toolbar and context menu command by its tool key. Context-menu commands
        /// use the clash result picked under the mouse, and fall back to a null argument when the
        /// command came from elsewhere or nothing was picked.
        /// </summary>
        private void ClashToolbarsManager_ToolClick( object sender, ToolClickEventArgs e )
        {
            switch ( e.Tool.Key )
            {
                    #region CLASH JOBS

                case ("AddClashJob"):
                    // A new row is added only if the active row's job name passes the length
                    // check, so an invalid name is never left behind.
                    if ( !ValidateClashJobNameLength( mJobGrid.ActiveRow ) )
                        break;

                    // Adds a row to the top band and opens it for editing. The row gets its
                    // ClashJob only when editing ends, in JobGrid_BeforeExitEditMode.
                    mJobGrid.DisplayLayout.Bands[0].AddNew();
                    mJobGrid.PerformAction( UltraGridAction.EnterEditMode );
                    break;

                case ("RemoveClashJob"):
                    RemoveClashJobs();
                    break;

                case ("StartClashJob"):
                    StartClashJobs();
                    break;

                case ("StopClashJob"):
                    StopClashJobs();
                    break;

                    #endregion

                    #region CLASH GROUP AND SET

                case ("AddClashGroup"):
                    if ( !ValidateSelectionGroupModelNameLength( mSelectionGroupsGrid.ActiveRow ) )
                        break;

                    mSelectionGroupsGrid.DisplayLayout.Bands[0].AddNew();
                    mSelectionGroupsGrid.PerformAction( UltraGridAction.EnterEditMode );
                    break;

                case ("RemoveClashGroup"):
                    RemoveClashGroups();
                    break;

                case ("AddSelectionSet"):
                    CreateNewSelectionSet( null );
                    break;

                case ("RemoveSelectionSet"):
                    RemoveSelectionSet();
                    break;

                case ("AddFromView"):
                    AddToCurrentSelectionSetFromView();
                    break;

                case ("RemoveFromSelectionSet"):
                    RemoveFromSelectionSet();
                    break;

                case ("ViewSelected"):
                    ViewClashSelectionSet();
                    break;

                    #endregion

                    #region CLASH RESULTS

                case ("ResetView"):
                    // && binds tighter than ||, so the flag is true for any toolbar tool, or for a
                    // menu tool owned by ClashResultPopupMenu.
                    ResetClashView( e.Tool.OwnerIsToolbar || e.Tool.OwnerIsMenu && e.Tool.OwningMenu.Key == "ClashResultPopupMenu" );
                    break;

                case ("IsolateClash"):
                    // NOTE: This is a context menu command.
                    if ( e.Tool.OwnerIsMenu && e.Tool.OwningMenu.Key == "ClashResultPopupMenu" )
                    {
                        // The break inside this block leaves the switch, so the fallback call to
                        // FitIsolate with null runs only when there is no popup-menu pick.
                        IEnumerable<ClashResult> results = GetPickedClashResult();
                        if ( results != null )
                        {
                            // The picked results are fitted and isolated, and the first one is
                            // then highlighted in the results grid.
                            FitIsolate( results, true, true );

                            SelectClashResultInGrid( results.FirstOrDefault() );
                            break;
                        }
                    }
                    FitIsolate( null, true, true );
                    break;

                case ("FlyToClash"):
                    // NOTE: This is a context menu command.
                    if ( e.Tool.OwnerIsMenu && e.Tool.OwningMenu.Key == "ClashResultPopupMenu" )
                    {
                        IEnumerable<ClashResult> results = GetPickedClashResult();
                        if ( results != null )
                        {
                            // The same flow as IsolateClash but with both flags false, again
                            // followed by selecting the first picked result in the grid.
                            FitIsolate( results, false, false );

                            SelectClashResultInGrid( results.FirstOrDefault() );
                            break;
                        }
                    }
                    FitIsolate( null, false, false );
                    break;

                // Show always acts on a null argument; only Hide has a context-menu form that acts
                // on the picked result.
                case ("ShowClashSymbol"):
                    ToggleClashResultVisibility( null, true );
                    break;

                case ("HideClashSymbol"):
                    // NOTE: This is a context menu command.
                    if ( e.Tool.OwnerIsMenu && e.Tool.OwningMenu.Key == "ClashResultPopupMenu" )
                        ToggleClashResultVisibility( GetPickedClashResult(), false );
                    else
                        ToggleClashResultVisibility( null, false );
                    break;

                case ("FitItem"):
                    // All switch sections share one scope, so entities declared here is reused by
                    // plain assignment in the IsolateItem case.
                    List<Entity> entities = FindSelectedSelectionSetEntities();
                    if ( entities.Count > 0 )
                    {
                        // Nothing is done when no selection set entities are found. After fitting,
                        // the 3D view is invalidated so it repaints.
                        FitIsolate( entities, false );
                        StruWalkerControl.View3DControl.Invalidate();
                    }
                    break;

                case ("IsolateItem"):
                    entities = FindSelectedSelectionSetEntities();
                    if ( entities.Count > 0 )
                    {
                        FitIsolate( entities, true );
                        StruWalkerControl.View3DControl.Invalidate();
                    }
                    break;

                case ("ShowAllClashSymbols"):
                    ShowAllClashResults();
                    break;

                case ("SaveClashViewpoint"):
                    // NOTE: This is a context menu command.
                    if ( e.Tool.OwnerIsMenu && e.Tool.OwningMenu.Key == "ClashResultPopupMenu" )
                    {
                        IEnumerable<ClashResult> results = GetPickedClashResult();
                        if ( results != null )
                        {
                            // Only the first picked result's viewpoint is saved; without a
                            // popup-menu pick, SaveClashViewpoint receives null.
                            SaveClashViewpoint( results.FirstOrDefault() );
                            break;
                        }
                    }
                    SaveClashViewpoint( null );
                    break;

                case ("RestoreViewpoint"):
                    RestoreClashResultViewpoint( null );
                    break;

                case ("SelectInGrid"):
                    { // to scope the clash variable
                        // Switches to the results tab first, so the grid selection that follows is
                        // on the visible tab.
                        SwitchToResultsTab();

                        ClashResult clash = GetPickedClashResult().FirstOrDefault();
                        SelectClashResultInGrid( clash );
                        break;
                    }

                case ("FitClashes"):
                    // NOTE: This is a context menu command.
                    if ( e.Tool.OwnerIsMenu && e.Tool.OwningMenu.Key == "ClashResultPopupMenu" )
                    {
                        IEnumerable<ClashResult> results = GetPickedClashResult();
                        if ( results != null )
                        {
                            // Fits the picked results with the isolate flag false and the last
                            // flag true, and does no grid selection.
                            FitIsolate( results, false, true );
                            break;
                        }
                    }
                    FitIsolate( null, false, true );
                    break;

                case ("BatchUpdateClashResults"):
                    // The using block disposes the batch form after the modal dialog closes. The
                    // main StruWalker form is its owner.
                    using ( var resultBatchUpdateForm = new ClashResultBatchUpdateForm( mClashResultsGrid ) )
                        resultBatchUpdateForm.ShowDialog( StruWalkerForm.Form );

                    // Commits pending grid edits, such as those made while the batch dialog was
                    // open, to the bound data.
                    mClashResultsGrid.UpdateData();
                    break;

                #endregion

                // The same guard as AddClashJob: the active filter row must pass the attribute
                // length check before a new row is started.
                case ("AddClashFilter"):
                    if ( !ValidateFilterAttributeLength( mFiltersGrid.ActiveRow ) )
                        break;

                    mFiltersGrid.DisplayLayout.Bands[0].AddNew();
                    mFiltersGrid.PerformAction( UltraGridAction.EnterEditMode );
                    break;

                case ("RemoveClashFilter"):
                    RemoveClashFilters();
                    break;

                case ("LoadClashFilters"):
                    // Filter load and save need a current job. Without one, the command does
                    // nothing.
                    if ( mCurrentClashJob != null )
                        LoadClashFilterFile( mCurrentClashJob );
                    break;

                case ("SaveClashFilters"):
                    if ( mCurrentClashJob != null )
                        SaveClashFiltersFile( mCurrentClashJob, mCurrentClashJob.Filters, CurrentFilterFileVersion );
                    break;
                default :
                    // Status tools have keys built from StatusToolKey plus a numeric code, and sit
                    // in a submenu of ClashResultPopupMenu, so the owning menu's own owner is
                    // checked.
                    if (e.Tool.Key.StartsWith(StatusToolKey))
                    {
                        // Tools that do not sit in a menu have a null OwningMenu, and the menu !=
                        // null test skips them.
                        PopupMenuTool menu = e.Tool.OwningMenu;
                        if (menu!=null && menu.OwnerIsMenu && menu.OwningMenu.Key=="ClashResultPopupMenu" )                        
                        {
                            IEnumerable<ClashResult> results = GetPickedClashResult();
                            if ( results != null )
                            {
                                int statusCode = 0;
                                // Replace removes StatusToolKey wherever it appears in the key,
                                // and the remainder must parse as an integer. For example,
                                // StatusToolKey followed by 2 gives status code 2. A non-numeric
                                // remainder changes nothing.
                                if (Int32.TryParse(e.Tool.Key.Replace(StatusToolKey, ""), out statusCode))
                                {
                                    ClashResult result = results.FirstOrDefault();
                                    if (result != null)
                                    {
                                        // The code is cast straight to ResultStatus. The picked
                                        // result is then reselected in the grid and the view
                                        // repainted.
                                        result.Status = (ClashResult.ResultStatus)statusCode;
                                        SelectClashResultInGrid(result);
                                        StruWalkerControl.View3DControl.Invalidate();
                                    }
                                }
                            }                            
                        }                        
                    }
                    break;
            }

            // Reset the standard StruWalker viewing mouse point after a right-click command.
            mMousePosition = null;
        }

        /// <summary>
        /// Runs when the job-name cell leaves edit mode. A row without a ClashJob tag is new: with
        /// a blank name it is deleted, and with a unique name a job is created for it. Every job
        /// row then gets its name checked for length and uniqueness before the name is stored.
        /// </summary>
        private void JobGrid_BeforeExitEditMode( object sender, BeforeExitEditModeEventArgs e )
        {
            if ( mJobGrid.ActiveCell != null && mJobGrid.ActiveCell.Column.Key == ClashJobNameColumnKey )
            {
                // Rows added with AddNew have no Tag yet, so job is null for them.
                ClashJob job = mJobGrid.ActiveCell.Row.Tag as ClashJob;

                if ( job == null && mJobGrid.ActiveCell.Row != null && mClashJobs != null )
                {
                    // Check if this is a new row being entered
                    if ( mJobGrid.ActiveCell.Row.Cells[ClashJobNameColumnKey].Text.Trim().Length > 0 )
                    {
                        // Check for unique clash job name
                        if ( ValidateClashJobNameUnique( mJobGrid.ActiveCell.Row, mClashJobs ) )
                        {
                            // Create a new clash job and assign to row tag
                            ClashJob newClashJob = new ClashJob( StruWalkerControl.Units, StruWalkerControl.StruWalkerDocument );

                            mJobGrid.ActiveCell.Row.Tag = newClashJob;
                            mJobGrid.ActiveCell.Row.Cells[ClashJobIdentifierColumnKey].Value = newClashJob.Identifier;
                            // The status text is found from the new job with an empty extra
                            // string. The total starts at zero because the job has not been run.
                            mJobGrid.ActiveCell.Row.Cells[ClashJobStatusColumnKey].Value = FindClashStatusText( newClashJob, String.Empty );
                            mJobGrid.ActiveCell.Row.Cells[ClashJobTotalColumnKey].Value = 0;

                            // The job's progress and completion events are wired to this control's
                            // handlers before the job is added to mClashJobs.
                            newClashJob.ProgressEvent += new ProgressEventHandler( ClashJobProgressEvent );
                            newClashJob.CompleteEvent += new CompleteEventHandler( ClashJobCompleteEvent );

                            // Set the default exclusion file path to the model catalog folder if it exists.
                            if ( !String.IsNullOrEmpty( StruWalkerControl.StruWalkerDocument.DocumentPath ) )
                            {
                                // Only set when the document has a saved path. The job's folder
                                // comes from ClashBusinessLogic.CheckForModelCatalogFolder, given
                                // the document's directory.
                                newClashJob.ExclusionFilesFolderPath = ClashBusinessLogic.CheckForModelCatalogFolder( System.IO.Path.GetDirectoryName( StruWalkerControl.StruWalkerDocument.DocumentPath ) );
                            }    
                            
                            mClashJobs.Add( newClashJob );

                            // Remember the clash job for the following validation
                            job = newClashJob;

                            // Creating a job marks the document as changed, and flags the job
                            // itself as new.
                            StruWalkerControl.ChangesMade = true;
                            job.New = true;
                        }
                        else
                        {
                            // A duplicate name keeps the cell in edit mode so the user can correct
                            // it.
                            e.Cancel = true;
                        }
                    }
                    else
                    {
                        // Delete this new row
                        mJobGrid.ActiveCell.Row.Delete( false );

                        // Attempt to (re-)activate a cell. If it was empty originally, the row will now
                        //  be missing, causing the data grid's active cell to be set to null. This fixes
                        //  that problem.
                        UIElement element = mJobGrid.DisplayLayout.UIElement.ElementFromPoint( mJobGrid.PointToClient( MousePosition ) );
                        // After the deletion, the cell under the mouse is activated only when the
                        // element there is a grid text display element.
                        if ( element != null && element is EditorWithTextDisplayTextUIElement )
                        {
                            UltraGridCell cell = (UltraGridCell)element.GetContext( typeof( UltraGridCell ) );
                            cell.Activate();
                        }
                    }
                }

                if ( job != null )
                {
                    // Runs for new and existing jobs alike. A length failure cancels the exit from
                    // edit mode, and uniqueness is then checked as well.
                    e.Cancel = !ValidateClashJobNameLength( mJobGrid.ActiveCell.Row );

                    // Check for unique clash job name
                    if ( !e.Cancel && ValidateClashJobNameUnique( mJobGrid.ActiveCell.Row, mClashJobs ) )
                    {
                        // The document is marked changed only when the edited text differs from
                        // the stored name.
                        if ( job.Name != mJobGrid.ActiveCell.Text )
                            StruWalkerControl.ChangesMade = true;

                        // Store the new job name
                        job.Name = mJobGrid.ActiveCell.Text;
                    }
                    else
                        e.Cancel = true;
                }
            }
        }

        private void JobGrid_BeforeRowInsert( object sender, BeforeRowInsertEventArgs e )
        {
            // The insert is blocked when the parent row's job name fails the length check.
            e.Cancel = !ValidateClashJobNameLength( e.ParentRow );
        }
        
        private void JobGrid_BeforeRowsDeleted( object sender, BeforeRowsDeletedEventArgs e )
        {
            // Deletions always go through RemoveClashJobs. The grid's own delete is always
            // cancelled, so the grid never removes job rows on its own.
            RemoveClashJobs();
            e.Cancel = true;
        }

        /// <summary>
        /// When the units change, the text is still in the previous units, taken to be the other of
        /// the two systems. Switching to Metric parses it as Imperial, then writes it back in
        /// Metric at the control's imperial precision. Text that fails to parse is replaced by the
        /// current job's stored overlap tolerance.
        /// </summary>
        private void OverlapTolUnitsComboEditor_ValueChanged( object sender, EventArgs e )
        {
            // Edits count as changes only while mOptionsChanged holds a value. The pair is then
            // rebound to the current job and flagged dirty.
            if ( mOptionsChanged.HasValue )
            {
                mOptionsChanged = new Pair<ClashJob, bool>( mCurrentClashJob, true );
            }

            Length length;
            if ( Length.TryParse( mOverlapTolTextBox.Text, (UnitsOfMeasurement)mOverlapTolUnitsComboEditor.Value == UnitsOfMeasurement.Metric ? UnitsOfMeasurement.Imperial : UnitsOfMeasurement.Metric, out length ) )
            {
                mOverlapTolTextBox.Text = length.ToString( (UnitsOfMeasurement)mOverlapTolUnitsComboEditor.Value, StruWalkerControl.ImperialPrecision );
            }
            else
            {
                // This fallback reads mCurrentClashJob, so it needs a current job whenever the
                // text cannot be parsed.
                mOverlapTolTextBox.Text = ( (Length)mCurrentClashJob.OverlapTolerance ).ToString( (UnitsOfMeasurement)mOverlapTolUnitsComboEditor.Value, StruWalkerControl.ImperialPrecision );
            }
        }

        /// <summary>
        /// The same conversion as the overlap tolerance units handler, applied to the minimum
        /// distance text. It falls back to the job's MinimumDistance when the text cannot be
        /// parsed.
        /// </summary>
        private void MinDistanceUnitsComboEditor_ValueChanged( object sender, EventArgs e )
        {
            if ( mOptionsChanged.HasValue )
            {
                mOptionsChanged = new Pair<ClashJob, bool>( mCurrentClashJob, true );
            }

            Length length;
            if ( Length.TryParse( mMinDistanceTextBox.Text, (UnitsOfMeasurement)mMinDistanceUnitsComboEditor.Value == UnitsOfMeasurement.Metric ? UnitsOfMeasurement.Imperial : UnitsOfMeasurement.Metric, out length ) )
            {
                mMinDistanceTextBox.Text = length.ToString( (UnitsOfMeasurement)mMinDistanceUnitsComboEditor.Value, StruWalkerControl.ImperialPrecision );
            }
            else
            {
                mMinDistanceTextBox.Text = ( (Length)mCurrentClashJob.MinimumDistance ).ToString( (UnitsOfMeasurement)mMinDistanceUnitsComboEditor.Value, StruWalkerControl.ImperialPrecision );
            }
        }

        /// <summary>
        /// Typing in the tolerance box only flags the options as dirty. Validation and storing wait
        /// for the tab change.
        /// </summary>
        private void OverlapTolTextBox_ValueChanged( object sender, EventArgs e )
        {
            if ( mOptionsChanged.HasValue )
            {
                mOptionsChanged = new Pair<ClashJob, bool>( mCurrentClashJob, true );
            }
        }

        /// <summary>
        /// Flags the options as dirty, as the overlap tolerance text handler does.
        /// </summary>
        private void MinDistanceTextBox_ValueChanged( object sender, EventArgs e )
        {
            if ( mOptionsChanged.HasValue )
            {
                mOptionsChanged = new Pair<ClashJob, bool>( mCurrentClashJob, true );
            }
        }

        /// <summary>
        /// Besides flagging the options as dirty, the check box enables or disables the tolerance
        /// value and its units together.
        /// </summary>
        private void OverlapTolCheckBox_CheckedChanged( object sender, EventArgs e )
        {
            if ( mOptionsChanged.HasValue )
            {
                mOptionsChanged = new Pair<ClashJob, bool>( mCurrentClashJob, true );
            }

            mOverlapTolTextBox.Enabled = mOverlapTolCheckBox.Checked;
            mOverlapTolUnitsComboEditor.Enabled = mOverlapTolCheckBox.Checked;
        }

        /// <summary>
        /// The minimum distance value and units editors follow this check box's state in the same
        /// way.
        /// </summary>
        private void MinimumDistanceCheckBox_CheckedChanged( object sender, EventArgs e )
        {
            if ( mOptionsChanged.HasValue )
            {
                mOptionsChanged = new Pair<ClashJob, bool>( mCurrentClashJob, true );
            }

            mMinDistanceTextBox.Enabled = mMinimumDistanceCheckBox.Checked;
            mMinDistanceUnitsComboEditor.Enabled = mMinimumDistanceCheckBox.Checked;
        }

        /// <summary>
        /// Formats each row bound to a ClashResult as the grid creates it. Rows whose list object
        /// is not a ClashResult are left untouched.
        /// </summary>
        private void ClashResultsGrid_InitializeRow( object sender, InitializeRowEventArgs e )
        {
            if ( DesignMode )
                return;

            ClashResult clashResult = e.Row.ListObject as ClashResult;

            if ( clashResult != null )
            {
                // Status column
                UltraGridCell cell = e.Row.Cells[ClashResultStatusTextColumnKey];
                // Full editor display lets the drop-down editor show in the cell without first
                // entering edit mode.
                cell.CellDisplayStyle = CellDisplayStyle.FullEditorDisplay;

                // Each row gets its own list holding every ResultStatus value. The display text
                // and the data value are both the status text from
                // ClashBusinessLogic.FindResultStatusText.
                ValueList statusValueList = new ValueList();

                foreach ( ClashResult.ResultStatus status in Enum.GetValues( typeof( ClashResult.ResultStatus ) ) )
                {
                    string resultText = ClashBusinessLogic.FindResultStatusText( status );
                    statusValueList.ValueListItems.Add( resultText, resultText );
                }

                cell.ValueList = statusValueList;
                cell.Style = ColumnStyle.DropDownList;

                // Visible column
                cell = e.Row.Cells[ClashResultVisibleTextColumnKey];
                cell.CellDisplayStyle = CellDisplayStyle.FullEditorDisplay;

                // The visibility drop-down offers only the yes and no captions, each used as both
                // value and display text.
                ValueList visibilityValueList = new ValueList();
                visibilityValueList.ValueListItems.Add( StruCadSystemStrings.YesCaption, StruCadSystemStrings.YesCaption );
                visibilityValueList.ValueListItems.Add( StruCadSystemStrings.NoCaption, StruCadSystemStrings.NoCaption );

                cell.ValueList = visibilityValueList;
                cell.Style = ColumnStyle.DropDownList;

                // Change the row backdrop for virtual constraints
                if ( clashResult.Type == ClashResult.ResultType.LineCentreLine || clashResult.Type == ClashResult.ResultType.PointPoint )
                    e.Row.Appearance.BackColor = Color.LightPink;

                // Viewpoint id column
                cell = e.Row.Cells[ClashResultViewpointTextColumnKey];

                // With no saved viewpoint, the cell loses its special style and shows an empty
                // value.
                if ( String.IsNullOrEmpty( clashResult.ViewpointIdentifier ) )
                {
                    cell.Style = ColumnStyle.Default;
                    cell.Value = String.Empty;
                }
            }
        }
    }
}
