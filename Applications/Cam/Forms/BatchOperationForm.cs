/*
 * Builds a batch operation on features from a dialog with a feature combo, a filter grid, an
 * action combo with its own grid, and an AND/OR combo. Choosing a feature resets both grids and
 * refills the parameter and action lists. Choosing an action clears the action rows and refills
 * their lists. Editing a row's parameter cell retypes that row's value cell and reloads its
 * operation list. Nearly every change rebuilds a read-only summary by calling
 * CreateBatchOperation, except while mLoading is set. PopulateFromBatchOperation loads an existing
 * operation back into the controls, relying on the same handlers to reset the lists.
 */
namespace TALLENEX.Applications.Cam.Forms {
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using TALLENEX.Applications.Cam.BatchProcessing;
    using TALLENEX.Shared.Controls;
    using TALLENEX.Shared.Controls.Forms;
    using TALLENEX.Shared.StruCad;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinDataSource;
    using Infragistics.Win.UltraWinGrid;

    /// <summary>
    /// Dialog that assembles a BatchOperation from a feature choice, a filter grid and an action
    /// grid. Both grids use three columns by position: 0 parameter, 1 operation, 2 value.
    /// </summary>
    public class BatchOperationForm : BaseForm {
        #region Component fields
        private TALLENEX.Shared.Controls.ACUltraComboEditor mSelectComboEditor;
        private TALLENEX.Shared.Controls.ACUltraLabel mSelectLabel;
        /// <summary>
        /// Bound to mFilterDataSource in InitializeComponent, so a grid row and a data row share a
        /// list index, which FilterDataSource_CellDataUpdated uses to find one from the other.
        /// </summary>
        private TALLENEX.Shared.Controls.ACUltraGrid mFilterGrid;
        /// <summary>
        /// Its three columns are typed object, so cells keep the boxed enum, double, bool or string
        /// put in them. Empty cells read as DBNull, which is how CreateBatchOperation detects
        /// incomplete rows.
        /// </summary>
        private Infragistics.Win.UltraWinDataSource.UltraDataSource mFilterDataSource;
        private TALLENEX.Shared.Controls.ACUltraLabel mActionLabel;
        private TALLENEX.Shared.Controls.ACUltraComboEditor mActionComboEditor;
        /// <summary>
        /// Enabled only while an action other than Delete is chosen. It is bound to
        /// mActionDataSource the same way the filter grid is bound to its source.
        /// </summary>
        private TALLENEX.Shared.Controls.ACUltraGrid mActionGrid;
        private Infragistics.Win.UltraWinDataSource.UltraDataSource mActionDataSource;
        private TALLENEX.Shared.Controls.ACUltraLabel mLogicalOperationLabel;
        /// <summary>
        /// Enabled only when the filter source has more than one row. Its value becomes
        /// BatchOperation.LogicalOperation.
        /// </summary>
        private TALLENEX.Shared.Controls.ACUltraComboEditor mLogicalOperationComboEditor;
        private TALLENEX.Shared.Controls.ACUltraButton mOkButton;
        private TALLENEX.Shared.Controls.ACUltraButton mCancelButton;
        /// <summary>
        /// Read-only. Its text is always the ToString of a freshly built BatchOperation, never
        /// edited directly.
        /// </summary>
        private TALLENEX.Shared.Controls.ACUltraTextBox mSummaryTextBox;
        /// <summary>
        /// Owns the two data sources, which InitializeComponent creates with this container, so
        /// Dispose releases them with it.
        /// </summary>
        private IContainer components;
        #endregion
        /// <summary>
        /// While true, UpdateSummaryTextBox does nothing, so the handlers fired during Initialize
        /// don't build a summary from half-filled lists.
        /// </summary>
        private bool mLoading;
        /// <summary>
        /// Maps a parameter to the type of its value cell. Keys from different enum types can share
        /// one dictionary because boxed enums are equal only when both type and value match.
        /// Parameters missing from the map are treated as double.
        /// </summary>
        private static Dictionary<Enum, Type> mParameterTypes;

        #region Construction
        /// <summary>
        /// InitializeComponent must run first: it creates the controls and wires the ValueChanged
        /// handlers that Initialize relies on when it sets the default values.
        /// </summary>
        public BatchOperationForm() {
            InitializeComponent();
            Initialize();
        }

        /// <summary>
        /// Only non-numeric parameters need an entry here. Each entry decides the value cell's
        /// editor and which filter operations are offered.
        /// </summary>
        static BatchOperationForm() {
            mParameterTypes = new Dictionary<Enum, Type>();
            // Both types are enums, so these parameters get a drop-down value cell and only the
            // EqualTo and NotEqualTo filter operations.
            mParameterTypes[HoleParameters.HoleType] = typeof(HoleType);
            mParameterTypes[HoleParameters.Face] = typeof(FaceType);
            // A string type falls through to the default cell style with no value list, so the
            // value is typed freely.
            mParameterTypes[ScribeParameters.TextContentBatch] = typeof(string);
            // Its unknown entry is removed by display text rather than by position in
            // FilterValueColumnEnums.
            mParameterTypes[CutsFilters.CutType] = typeof(CutTypeFlags);
            mParameterTypes[CutsFilters.PrimaryCutFace] = typeof(FaceType);
            mParameterTypes[CutsFilters.PrimaryCutFaceSide] = typeof(CopeSide);
            mParameterTypes[CutsFilters.PrimaryCutFaceSpan] = typeof(CopeSpan);
            // Bool parameters get a check box value cell.
            mParameterTypes[CutsToScribesParameters.DrillHolesAtNotchRoundingRadius] = typeof(bool);
            mParameterTypes[CutsToScribesParameters.UseDashedScribeLines] = typeof(bool);
        }

        private void Initialize() {
            // Set before any combo value is assigned. The handlers fired below still refresh lists
            // and grids; only the summary is held back.
            mLoading = true;

            // Every value of each enum is listed, each shown with its localised text.
            PopulateValueListWithEnum(mSelectComboEditor.Items, typeof(FeatureType));
            PopulateValueListWithEnum(mLogicalOperationComboEditor.Items, typeof(LogicalOperation));
            mFilterDataSource.Rows.Clear();
            mActionDataSource.Rows.Clear();
            // The select combo is filled but not yet set here, so these calls return early while
            // its value is null.
            UpdateActionComboEditor();
            UpdateParameterValueLists();

            // Setting this raises SelectComboEditor_ValueChanged, which clears both grids and
            // fills the parameter and action lists for holes.
            mSelectComboEditor.Value = FeatureType.Hole;
            // This raises LogicalOperationComboEditor_ValueChanged, which is also held back by
            // mLoading.
            mLogicalOperationComboEditor.Value = LogicalOperation.And;

            mLoading = false;
            // Built once here, after mLoading is cleared, so the first summary reflects the
            // defaults.
            UpdateSummaryTextBox();
        }
        #endregion

        /// <summary>
        /// Each item's data value is the boxed enum itself and its display text is localised, so a
        /// combo or cell Value reads back as the enum that CreateBatchOperation casts.
        /// </summary>
        private void PopulateValueListWithEnum(ValueListItemsCollection valueListItems, Type enumType) {
            foreach(object value in Enum.GetValues(enumType)) {
                valueListItems.Add(value, SystemStringHandler.GetLocalisedEnumValue(value));
            }
        }

        /// <summary>
        /// Lists only the given subset, in the given order, for callers that offer fewer than all
        /// values of an enum.
        /// </summary>
        private void PopulateValueListWithEnum(ValueListItemsCollection valueListItems, List<Enum> values) {
            foreach(Enum value in values) {
                valueListItems.Add(value, SystemStringHandler.GetLocalisedEnumValue(value));
            }
        }

        /// <summary>
        /// Only complete rows count: a row with any DBNull cell is skipped without error. With no
        /// complete filter rows, Filters stays empty.
        /// </summary>
        public BatchOperation CreateBatchOperation() {
            BatchOperation batchOperation = new BatchOperation();
            // Both casts need the combos to hold a value. Initialize sets defaults, so both are
            // non-null after construction.
            batchOperation.Feature = (FeatureType)mSelectComboEditor.Value;
            batchOperation.LogicalOperation = (LogicalOperation)mLogicalOperationComboEditor.Value;

            foreach(UltraDataRow filterRow in mFilterDataSource.Rows) {
                bool rowIsComplete = true;
                // Checks every band column, three here. For example, a row with a parameter and an
                // operation but an empty value cell has DBNull in column 2 and is left out.
                for(int i = 0; i < this.mFilterDataSource.Band.Columns.Count; ++i) {
                    if (filterRow[i] == DBNull.Value) {
                        rowIsComplete = false;
                    }
                }

                if (rowIsComplete) {
                    BatchFilter filter = new BatchFilter();
                    // Column 0 holds a boxed value of the current feature's parameter enum, stored
                    // as Enum so filters for any feature fit one property.
                    filter.FilterBy = (Enum)filterRow[0];
                    filter.Operation = (FilterOperation)filterRow[1];
                    filter.Value = filterRow[2];
                    batchOperation.Filters.Add(filter);
                }
            }

            // With no action chosen, the operation has no actions.
            if (mActionComboEditor.Value != null) {
                // Gives one BatchAction per complete row. When no row is complete, no action is
                // added.
                if (BatchAction.ActionsWithRequiredParameters.Contains((ActionType)mActionComboEditor.Value)) {
                    // Every complete row becomes its own action of the chosen type, each carrying
                    // that row's parameter, operation and value.
                    foreach (UltraDataRow actionRow in mActionDataSource.Rows) {
                        bool rowIsComplete = true;
                        for(int i = 0; i < this.mActionDataSource.Band.Columns.Count; ++i) {
                            if (actionRow[i] == DBNull.Value) {
                                rowIsComplete = false;
                            }
                        }

                        if (rowIsComplete) {
                            BatchAction action = new BatchAction();
                            action.ActionType = (ActionType)mActionComboEditor.Value;
                            action.Parameter = (Enum)actionRow[0];
                            action.Operation = (ActionOperation)actionRow[1];
                            action.Value = actionRow[2];
                            batchOperation.Actions.Add(action);
                        }
                    }
                } else {
                    // Ends holding the state of the last row checked. It stays false when the
                    // action type has no optional parameters or the grid has no rows.
                    bool rowIsComplete = false;
                    if (BatchAction.ActionsWithOptionalParameters.Contains((ActionType)mActionComboEditor.Value)) {
                        foreach (UltraDataRow actionRow in mActionDataSource.Rows) {
                            // Reset for each row, so only the result for the last row in the grid
                            // reaches the check below.
                            rowIsComplete = true;
                            for(int i = 0; i < this.mActionDataSource.Band.Columns.Count; ++i) {
                                if (actionRow[i] == DBNull.Value) {
                                    rowIsComplete = false;
                                }
                            }

                            if (rowIsComplete) {
                                BatchAction action = new BatchAction();
                                action.ActionType = (ActionType)mActionComboEditor.Value;
                                action.Parameter = (Enum)actionRow[0];
                                action.Operation = (ActionOperation)actionRow[1];
                                action.Value = actionRow[2];
                                batchOperation.Actions.Add(action);
                            }
                        }
                    }

                    // Adds an action carrying only its type, as used by Delete.
                    if (!rowIsComplete) {
                        // A type-only action: Parameter, Operation and Value are left as the
                        // BatchAction constructor sets them.
                        BatchAction action = new BatchAction();
                        action.ActionType = (ActionType)mActionComboEditor.Value;
                        batchOperation.Actions.Add(action);
                    }
                }
            }

            // Never null. Filters and Actions may both be empty when no complete rows exist and no
            // action is chosen.
            return batchOperation;
        }

        /// <summary>
        /// Order matters: setting the feature raises SelectComboEditor_ValueChanged, which clears
        /// both grids. The feature must therefore be set before any rows are added.
        /// </summary>
        public void PopulateFromBatchOperation(BatchOperation batchOperation) {
            mSelectComboEditor.Value = batchOperation.Feature;
            // The logical operation does not clear anything, so its place in the order is free.
            mLogicalOperationComboEditor.Value = batchOperation.LogicalOperation;
            foreach(BatchFilter filter in batchOperation.Filters) {
                // Each Rows.Add raises RowAdded, which updates the logical operation combo's
                // enable state as rows arrive.
                UltraDataRow row = mFilterDataSource.Rows.Add();
                row.SetCellValue(0, filter.FilterBy, true);
                row.SetCellValue(1, filter.Operation, true);
                row.SetCellValue(2, filter.Value, true);
            }
            // Each action has its own type, so the action combo is set once for each action in
            // turn.
            foreach(BatchAction action in batchOperation.Actions) {
                // ActionComboEditor_ValueChanged clears the action rows, so the type is set before
                // that action's row is added.
                mActionComboEditor.Value = action.ActionType;
                // Required-parameter actions always get a row, filled from the action's stored
                // parameter, operation and value.
                if (BatchAction.ActionsWithRequiredParameters.Contains(action.ActionType)) {
                    UltraDataRow row = mActionDataSource.Rows.Add();
                    row.SetCellValue(0, action.Parameter, true);
                    row.SetCellValue(1, action.Operation, true);
                    row.SetCellValue(2, action.Value, true);
                } else if (BatchAction.ActionsWithOptionalParameters.Contains(action.ActionType) &&
                    action.Parameter != null &&
                    action.Value != null) {
                    // An optional-parameter action without both a parameter and a value gets no
                    // row, so CreateBatchOperation turns it back into a type-only action.
                    UltraDataRow row = mActionDataSource.Rows.Add();
                    row.SetCellValue(0, action.Parameter, true);
                    row.SetCellValue(1, action.Operation, true);
                    row.SetCellValue(2, action.Value, true);
                }
            }
            // The RowAdded handler updates only the enable state, so the summary is rebuilt once
            // here after all rows are in.
            UpdateLogicalOperationEnableState();
            UpdateSummaryTextBox();
        }

        /// <summary>
        /// Public so callers can refresh the text after changing the form from outside. Each call
        /// rebuilds the whole operation from the current grid contents.
        /// </summary>
        public void UpdateSummaryTextBox() {
            if (!mLoading) {
                mSummaryTextBox.Text = CreateBatchOperation().ToString();
            }
        }

        #region Event handling
        private void SelectComboEditor_ValueChanged(object sender, EventArgs e) {
            // Resets the action first. The null value makes ActionComboEditor_ValueChanged disable
            // the action grid and return early.
            mActionComboEditor.Value = null;
            // Filter rows hold parameters from the previous feature's enum, which no longer match
            // the new lists, so both grids start empty.
            mFilterDataSource.Rows.Clear();
            mActionDataSource.Rows.Clear();
            // Runs while the action is null, so only the filter parameter list is replaced.
            // UpdateActionComboEditor then refills the action choices for the new feature.
            UpdateParameterValueLists();
            UpdateActionComboEditor();
            UpdateSummaryTextBox();
        }

        private void ActionComboEditor_ValueChanged(object sender, EventArgs e) {
            // No action chosen: the grid is disabled, and its rows and lists are left as they are.
            if (mActionComboEditor.Value == null) {
                mActionGrid.Enabled = false;
                return;
            }
            
            // Delete takes no parameters, so its grid stays disabled.
            if ((ActionType)mActionComboEditor.Value != ActionType.Delete) {
                mActionGrid.Enabled = true;
            } else {
                mActionGrid.Enabled = false;
            }

            // Parameters set for the previous action type may not apply to the new one.
            mActionDataSource.Rows.Clear();
            // Refreshed because the Cuts action parameter list depends on the action type: only
            // CutsToScribes gets parameters.
            UpdateParameterValueLists();
            UpdateActionOperationValueList();
            UpdateSummaryTextBox();        
        }

        private void UpdateActionComboEditor() {
            // Null only before the select combo is first set in Initialize.
            if (mSelectComboEditor.Value == null) {
                return;
            }

            // The order of adds here is the order shown in the action drop-down.
            List<Enum> values = new List<Enum>();
            // A feature not listed here leaves the action combo empty.
            switch((FeatureType)mSelectComboEditor.Value) {
                case FeatureType.Hole:
                case FeatureType.Scribe:
                    values.Add(ActionType.Delete);
                    values.Add(ActionType.ChangeParameter);
                    break;
                case FeatureType.PieceDimensions:
                    values.Add(ActionType.ExtendCentre);
                    values.Add(ActionType.ExtendLeft);
                    values.Add(ActionType.ExtendRight);
                    break;
                case FeatureType.Cuts:
                    values.Add(ActionType.Delete);
                    values.Add(ActionType.CutsToScribes);
                    values.Add(ActionType.VShapeEndToMitreCutAndMitreScribe);
                    break;
            }

            // Cleared before repopulating so actions from the previous feature do not stay
            // selectable.
            mActionComboEditor.Items.Clear();
            PopulateValueListWithEnum(mActionComboEditor.Items, values);
            // Clearing the value disables the action grid through ActionComboEditor_ValueChanged.
            mActionComboEditor.Value = null;
        }

        private void UpdateParameterValueLists() {
            if (mSelectComboEditor.Value == null) {
                return;
            }

            // Fresh lists are built on each call and assigned whole, replacing the previous lists
            // instead of changing them.
            ValueList filterParameterList = new ValueList();
            ValueList actionParameterList = new ValueList();
            switch((FeatureType)mSelectComboEditor.Value) {
                case FeatureType.Hole:
                    PopulateValueListWithEnum(filterParameterList.ValueListItems, typeof(HoleParameters));
                    PopulateValueListWithEnum(actionParameterList.ValueListItems, typeof(HoleParameters));
                    actionParameterList.ValueListItems.Remove(6);
                    break;
                case FeatureType.Scribe:
                    PopulateValueListWithEnum(filterParameterList.ValueListItems, typeof(ScribeParameters));
                    PopulateValueListWithEnum(actionParameterList.ValueListItems, typeof(ScribeParameters));
                    break;
                case FeatureType.PieceDimensions:
                    PopulateValueListWithEnum(filterParameterList.ValueListItems, typeof(ExtendLengthParameters));
                    PopulateValueListWithEnum(actionParameterList.ValueListItems, typeof(ExtendLengthParameters));
                    break;
                // Cuts actions other than CutsToScribes leave actionParameterList empty.
                case FeatureType.Cuts:
                    PopulateValueListWithEnum(filterParameterList.ValueListItems, typeof(CutsFilters));
                    if (mActionComboEditor.Value != null && (ActionType)mActionComboEditor.Value == ActionType.CutsToScribes) {
                        PopulateValueListWithEnum(actionParameterList.ValueListItems, typeof(CutsToScribesParameters));
                    }
                    break;
            }

            // Set on the column, so every filter row shares this parameter list.
            mFilterGrid.DisplayLayout.Bands[0].Columns[0].ValueList = filterParameterList;

            // The action parameter list is attached only once an action other than Delete is
            // chosen.
            if (mActionComboEditor.Value != null && 
                (ActionType)mActionComboEditor.Value != ActionType.Delete) {
                mActionGrid.DisplayLayout.Bands[0].Columns[0].ValueList = actionParameterList;
            }
        }

        /// <summary>
        /// Numeric parameters get every FilterOperation. All others get only EqualTo and
        /// NotEqualTo.
        /// </summary>
        private ValueList UpdateFilterOperationValueList(bool numeric) {
            // A new list per call, so each row's operation cell gets its own list.
            ValueList filterOperationList = new ValueList(); 
            if (numeric) {
                PopulateValueListWithEnum(filterOperationList.ValueListItems, typeof(FilterOperation));
            } else {
                // Only these two, in this order, so EqualTo becomes the preselected first item.
                List<Enum> filterOperationEnums = new List<Enum>(new Enum[] { 
                    FilterOperation.EqualTo,
                    FilterOperation.NotEqualTo 
                });
            
                PopulateValueListWithEnum(filterOperationList.ValueListItems, filterOperationEnums);
            }

            return filterOperationList;
        }

        /// <summary>
        /// Extend actions allow only Add. ChangeParameter and CutsToScribes allow only SetEqual.
        /// Any other action type, or none, gives an empty list.
        /// </summary>
        private ValueList UpdateActionOperationValueList() {
            // Returns a new list each call, for the caller to attach to a row's operation cell.
            ValueList actionOperationList = new ValueList();
            List<Enum> actionOperationEnums = new List<Enum>();

            if (mActionComboEditor.Value != null) {
                if ((ActionType)mActionComboEditor.Value == ActionType.ExtendLeft ||
                    (ActionType)mActionComboEditor.Value == ActionType.ExtendRight ||
                    (ActionType)mActionComboEditor.Value == ActionType.ExtendCentre) {
                    actionOperationEnums.Add(ActionOperation.Add);
                } else if ((ActionType)mActionComboEditor.Value == ActionType.ChangeParameter) {
                    actionOperationEnums.Add(ActionOperation.SetEqual);
                } else if ((ActionType)mActionComboEditor.Value == ActionType.CutsToScribes) {
                    actionOperationEnums.Add(ActionOperation.SetEqual);
                }
            }

            PopulateValueListWithEnum(actionOperationList.ValueListItems, actionOperationEnums);
            return actionOperationList;
        }

        /// <summary>
        /// Changing AND/OR alters only the summary, not the grids or lists.
        /// </summary>
        private void LogicalOperationComboEditor_ValueChanged(object sender, EventArgs e) {
            UpdateSummaryTextBox();
        }        

        private void UpdateLogicalOperationEnableState() {
            // AND/OR only matters with two or more filter rows. The count includes incomplete
            // rows.
            this.mLogicalOperationComboEditor.Enabled = this.mFilterDataSource.Rows.Count > 1;
        }

        private void FilterDataSource_RowAdded(object sender, Infragistics.Win.UltraWinDataSource.RowAddedEventArgs e) {
            // A new row starts with empty cells, so it is incomplete and would not change the
            // summary.
            UpdateLogicalOperationEnableState();
        }

        private void FilterDataSource_RowDeleted(object sender, Infragistics.Win.UltraWinDataSource.RowDeletedEventArgs e) {
            // Deleting a row can remove a complete filter, so both the enable state and the
            // summary are refreshed.
            UpdateLogicalOperationEnableState();
            UpdateSummaryTextBox();
        }
        #endregion

        #region Filter pane event handling
        private void FilterDataSource_CellDataUpdated(object sender, Infragistics.Win.UltraWinDataSource.CellDataUpdatedEventArgs e) {
            // Only a change of the parameter column resets the row's operation and value editors.
            if (e.Column.Index == 0) {
                // The data source row index is the grid list index, which maps the changed data
                // row to its grid row for setting per-cell editors.
                Infragistics.Win.UltraWinGrid.UltraGridRow gridRow = this.mFilterGrid.Rows.GetRowWithListIndex(e.Row.Index);
                // For example, choosing HoleType gives typeof(HoleType), and a parameter missing
                // from mParameterTypes gives typeof(double).
                Type parameterType = this.GetRowParameterType(e.Row);
                UpdateRowParameterType(gridRow, parameterType);
                // Only double counts as numeric. Enums, bool and string get the equality
                // operations only.
                bool numericParameter = parameterType == typeof(double);
                    
                // Replaced on every parameter change, so an operation list left from a numeric
                // parameter never stays on a row that now has an enum one.
                gridRow.Cells[1].ValueList = this.UpdateFilterOperationValueList(numericParameter);
                if (gridRow.Cells[1].ValueList != null && gridRow.Cells[1].ValueList.ItemCount > 0) {
                    // Preselects the first operation so the row can become complete without
                    // another pick.
                    gridRow.Cells[1].SetValue(gridRow.Cells[1].ValueList.GetValue(0), false);
                    // Refresh redraws the cell so the preselected operation appears at once.
                    gridRow.Cells[1].Refresh();
                }
                
                // This list was just set by UpdateRowParameterType. Only enum parameters have one,
                // so the first remaining enum value is preselected and other types keep their
                // value.
                if (gridRow.Cells[2].ValueList != null && gridRow.Cells[2].ValueList.ItemCount > 0) {
                    gridRow.Cells[2].SetValue(gridRow.Cells[2].ValueList.GetValue(0), false);
                    gridRow.Cells[2].Refresh();
                }

                this.Refresh();
            }
            // Runs for changes to any column, so editing an operation or value also updates the
            // summary.
            this.UpdateSummaryTextBox();
        }

        private Type GetRowParameterType(UltraDataRow row) {
            // Defaults to double when column 0 holds no enum or the parameter is not in
            // mParameterTypes.
            Type parameterType = typeof(double);
            if (row[0] is Enum) {
                Enum parameter = (Enum)row[0];
                // On a miss TryGetValue sets the out value to null, so double is set again here.
                if (!mParameterTypes.TryGetValue(parameter, out parameterType)) {
                    parameterType = typeof(double);
                }
            }

            return parameterType;
        }

        /// <summary>
        /// Sets style and list on the cell, not the column, so rows with different parameters keep
        /// different editors. For example, a FaceType row gets a drop-down while a double row
        /// beside it gets a numeric editor.
        /// </summary>
        private void UpdateRowParameterType(UltraGridRow row, Type parameterType) {
            UltraGridCell valueCell = row.Cells[2];
            ValueList valueList = null;
            // Enum values appear as a drop-down with the unknown entry filtered out.
            if (parameterType.IsEnum) {
                valueList = new ValueList();
                PopulateValueListWithEnum(valueList.ValueListItems, parameterType);
                FilterValueColumnEnums(valueList, parameterType);
                // DropDownList limits the cell to the listed values.
                valueCell.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            } else if (parameterType == typeof(bool)) {
                // Bool cells get a check box and no list.
                valueCell.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
            } else if (parameterType == typeof(double)) {
                valueCell.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Double;
            } else {
                valueCell.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Default;
            }
            // Non-enum types get a null list, which drops any drop-down left from the previous
            // parameter.
            valueCell.ValueList = valueList;
        }

        /// <summary>
        /// Changes the given list in place and is called only for enum types. Enums not matched
        /// here keep every value.
        /// </summary>
        private void FilterValueColumnEnums(ValueList valueList, Type parameterType) {
            // Do not display "unknown" as an available value in the GUI.
            if (parameterType == typeof(FaceType)) {
                valueList.ValueListItems.Remove(0);
            } else if (parameterType == typeof(HoleType)) {
                valueList.ValueListItems.Remove(0);
            } else if (parameterType == typeof(CopeSide)) {
                valueList.ValueListItems.Remove(0);
            } else if (parameterType == typeof(CopeSpan)) {
                valueList.ValueListItems.Remove(0);
            } else if (parameterType == typeof(CutTypeFlags)) {
                // Matched by localised display text, so every item whose text equals that of
                // CutTypeFlags.Unknown is removed.
                RemoveValueListItemsByDisplayText(valueList, (string)SystemStringHandler.GetLocalisedEnumValue(CutTypeFlags.Unknown));
            }
        }

        /// <summary>
        /// String.CompareTo uses a culture-sensitive comparison, so a match follows the current
        /// culture's rules for these localised texts.
        /// </summary>
        private void RemoveValueListItemsByDisplayText(ValueList valueList, string displayText) {
            // Runs backwards so RemoveAt doesn't shift items not yet visited.
            for(int i = valueList.ValueListItems.Count - 1; i > -1; --i) {
                if (valueList.ValueListItems[i].DisplayText.CompareTo(displayText) == 0) {
                    valueList.ValueListItems.RemoveAt(i);
                }
            }
        }
        #endregion

        #region Action pane event handling
        /// <summary>
        /// Unlike the filter handler, this rebuilds the summary only when column 0 changes, and it
        /// preselects neither an operation nor a value.
        /// </summary>
        private void ActionDataSource_CellDataUpdated(object sender, Infragistics.Win.UltraWinDataSource.CellDataUpdatedEventArgs e) {
            if (e.Column.Index == 0) {
                this.UpdateSummaryTextBox();
                Infragistics.Win.UltraWinGrid.UltraGridRow gridRow = this.mActionGrid.Rows.GetRowWithListIndex(e.Row.Index);
                Type parameterType = this.GetRowParameterType(e.Row);
                // Shares GetRowParameterType and UpdateRowParameterType with the filter grid, so
                // action value cells use the same mParameterTypes rules.
                UpdateRowParameterType(gridRow, parameterType);
                // The operation list depends on the current action type, not on the parameter.
                gridRow.Cells[1].ValueList = this.UpdateActionOperationValueList();
            }
        }

        /// <summary>
        /// Deleting an action row may remove a complete action, so the summary is rebuilt.
        /// </summary>
        private void ActionDataSource_RowDeleted(object sender, Infragistics.Win.UltraWinDataSource.RowDeletedEventArgs e) {
            UpdateSummaryTextBox();
        }
        #endregion

        /// <summary>
        /// Attached to both grids, so neither grid uses its own header translation.
        /// </summary>
        private void Grid_BeforeColumnHeaderLocalisation(object sender, BeforeColumnLocalisationEventArgs e) {
            // Skips the grid's own header translation. Captions come from the handler below
            // instead.
            e.SkipLocalisation = true;
        }

        private void Grid_AfterColumnHeaderLocalisation(object sender, AfterColumnLocalisationEventArgs e) {
            // Looks up the column key with "Caption" appended. For example, column "FilterBy"
            // reads "FilterByCaption".
            e.Column.Header.Caption = CamStringHandler.GetString(e.Column.Key + "Caption");
        }

        #region Component Designer generated code
        /// <summary>
        /// Releases the components container, which holds the two data sources, before the base
        /// form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if( disposing && (components != null) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Creates the two data sources with three object-typed columns each and binds one to each
        /// grid. It also wires the data source and combo events, sets the grids to add rows from a
        /// template at the top, and gives OK and Cancel their dialog results.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn1 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("FilterBy");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn2 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Operation");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn3 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Value");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn4 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Parameter");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn5 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Operation");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn6 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Value");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatchOperationForm));
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand _BatchOperationForm_Band_0 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn _BatchOperationForm_0_Column_0 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Parameter");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn _BatchOperationForm_0_Column_1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Operation");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn _BatchOperationForm_0_Column_2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value");
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook3 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand _BatchOperationForm_Band_1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Band 0", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn _BatchOperationForm_1_Column_0 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FilterBy");
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn _BatchOperationForm_1_Column_1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Operation");
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn _BatchOperationForm_1_Column_2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value");
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            this.mFilterDataSource = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
            this.mActionDataSource = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
            this.mActionGrid = new TALLENEX.Shared.Controls.ACUltraGrid();
            this.mFilterGrid = new TALLENEX.Shared.Controls.ACUltraGrid();
            this.mActionComboEditor = new TALLENEX.Shared.Controls.ACUltraComboEditor();
            this.mActionLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
            this.mSelectLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
            this.mSelectComboEditor = new TALLENEX.Shared.Controls.ACUltraComboEditor();
            this.mLogicalOperationLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
            this.mLogicalOperationComboEditor = new TALLENEX.Shared.Controls.ACUltraComboEditor();
            this.mOkButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.mCancelButton = new TALLENEX.Shared.Controls.ACUltraButton();
            this.mSummaryTextBox = new TALLENEX.Shared.Controls.ACUltraTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.mFilterDataSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mActionDataSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mActionGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mFilterGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mActionComboEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mSelectComboEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mLogicalOperationComboEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mSummaryTextBox)).BeginInit();
            this.SuspendLayout();
            // 
            // mFilterDataSource
            // 
            ultraDataColumn1.DataType = typeof(object);
            ultraDataColumn2.DataType = typeof(object);
            ultraDataColumn3.DataType = typeof(object);
            this.mFilterDataSource.Band.Columns.AddRange(new object[] {
            ultraDataColumn1,
            ultraDataColumn2,
            ultraDataColumn3});
            this.mFilterDataSource.RowDeleted += new Infragistics.Win.UltraWinDataSource.RowDeletedEventHandler(this.FilterDataSource_RowDeleted);
            this.mFilterDataSource.RowAdded += new Infragistics.Win.UltraWinDataSource.RowAddedEventHandler(this.FilterDataSource_RowAdded);
            this.mFilterDataSource.CellDataUpdated += new Infragistics.Win.UltraWinDataSource.CellDataUpdatedEventHandler(this.FilterDataSource_CellDataUpdated);
            // 
            // mActionDataSource
            // 
            ultraDataColumn4.DataType = typeof(object);
            ultraDataColumn5.DataType = typeof(object);
            ultraDataColumn6.DataType = typeof(object);
            this.mActionDataSource.Band.Columns.AddRange(new object[] {
            ultraDataColumn4,
            ultraDataColumn5,
            ultraDataColumn6});
            this.mActionDataSource.RowDeleted += new Infragistics.Win.UltraWinDataSource.RowDeletedEventHandler(this.ActionDataSource_RowDeleted);
            this.mActionDataSource.CellDataUpdated += new Infragistics.Win.UltraWinDataSource.CellDataUpdatedEventHandler(this.ActionDataSource_CellDataUpdated);
            // 
            // mActionGrid
            // 
            this.mActionGrid.AllowRightClickRowSelection = true;
            resources.ApplyResources(this.mActionGrid, "mActionGrid");
            this.mActionGrid.BindingColumnName = null;
            this.mActionGrid.DataMember = null;
            this.mActionGrid.DataSource = this.mActionDataSource;
            appearance35.BackColor = System.Drawing.SystemColors.Window;
            appearance35.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            resources.ApplyResources(appearance35.FontData, "appearance35.FontData");
            resources.ApplyResources(appearance35, "appearance35");
            appearance35.ForceApplyResources = "FontData|";
            this.mActionGrid.DisplayLayout.Appearance = appearance35;
            this.mActionGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            _BatchOperationForm_0_Column_0.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            resources.ApplyResources(appearance16, "appearance16");
            appearance16.ForceApplyResources = "";
            _BatchOperationForm_0_Column_0.CellAppearance = appearance16;
            resources.ApplyResources(appearance17, "appearance17");
            appearance17.ForceApplyResources = "";
            _BatchOperationForm_0_Column_0.Header.Appearance = appearance17;
            _BatchOperationForm_0_Column_0.Header.Tag = "Parameter";
            _BatchOperationForm_0_Column_0.Header.VisiblePosition = 0;
            _BatchOperationForm_0_Column_0.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            _BatchOperationForm_0_Column_0.Width = 110;
            _BatchOperationForm_0_Column_1.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            resources.ApplyResources(appearance18, "appearance18");
            appearance18.ForceApplyResources = "";
            _BatchOperationForm_0_Column_1.CellAppearance = appearance18;
            resources.ApplyResources(appearance19, "appearance19");
            appearance19.ForceApplyResources = "";
            _BatchOperationForm_0_Column_1.Header.Appearance = appearance19;
            _BatchOperationForm_0_Column_1.Header.Tag = "Operation";
            _BatchOperationForm_0_Column_1.Header.VisiblePosition = 1;
            _BatchOperationForm_0_Column_1.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            _BatchOperationForm_0_Column_1.Width = 168;
            _BatchOperationForm_0_Column_2.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            resources.ApplyResources(appearance20, "appearance20");
            appearance20.ForceApplyResources = "";
            _BatchOperationForm_0_Column_2.Header.Appearance = appearance20;
            _BatchOperationForm_0_Column_2.Header.Tag = "Value";
            _BatchOperationForm_0_Column_2.Header.VisiblePosition = 2;
            _BatchOperationForm_Band_0.Columns.AddRange(new object[] {
            _BatchOperationForm_0_Column_0,
            _BatchOperationForm_0_Column_1,
            _BatchOperationForm_0_Column_2});
            this.mActionGrid.DisplayLayout.BandsSerializer.Add(_BatchOperationForm_Band_0);
            this.mActionGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.mActionGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance36.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance36.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance36.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance36.BorderColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(appearance36.FontData, "appearance36.FontData");
            resources.ApplyResources(appearance36, "appearance36");
            appearance36.ForceApplyResources = "FontData|";
            this.mActionGrid.DisplayLayout.GroupByBox.Appearance = appearance36;
            appearance37.ForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(appearance37.FontData, "appearance37.FontData");
            resources.ApplyResources(appearance37, "appearance37");
            appearance37.ForceApplyResources = "FontData|";
            this.mActionGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance37;
            this.mActionGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance38.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance38.BackColor2 = System.Drawing.SystemColors.Control;
            appearance38.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance38.ForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(appearance38.FontData, "appearance38.FontData");
            resources.ApplyResources(appearance38, "appearance38");
            appearance38.ForceApplyResources = "FontData|";
            this.mActionGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance38;
            this.mActionGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.mActionGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance27.BackColor = System.Drawing.SystemColors.Window;
            appearance27.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(appearance27.FontData, "appearance27.FontData");
            resources.ApplyResources(appearance27, "appearance27");
            appearance27.ForceApplyResources = "FontData|";
            this.mActionGrid.DisplayLayout.Override.ActiveCellAppearance = appearance27;
            appearance28.BackColor = System.Drawing.SystemColors.Highlight;
            appearance28.ForeColor = System.Drawing.SystemColors.HighlightText;
            resources.ApplyResources(appearance28.FontData, "appearance28.FontData");
            resources.ApplyResources(appearance28, "appearance28");
            appearance28.ForceApplyResources = "FontData|";
            this.mActionGrid.DisplayLayout.Override.ActiveRowAppearance = appearance28;
            this.mActionGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.TemplateOnTop;
            this.mActionGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.True;
            this.mActionGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.mActionGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.mActionGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance29.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(appearance29.FontData, "appearance29.FontData");
            resources.ApplyResources(appearance29, "appearance29");
            appearance29.ForceApplyResources = "FontData|";
            this.mActionGrid.DisplayLayout.Override.CardAreaAppearance = appearance29;
            appearance30.BorderColor = System.Drawing.Color.Silver;
            appearance30.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            resources.ApplyResources(appearance30.FontData, "appearance30.FontData");
            resources.ApplyResources(appearance30, "appearance30");
            appearance30.ForceApplyResources = "FontData|";
            this.mActionGrid.DisplayLayout.Override.CellAppearance = appearance30;
            this.mActionGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.mActionGrid.DisplayLayout.Override.CellPadding = 0;
            appearance31.BackColor = System.Drawing.SystemColors.Control;
            appearance31.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance31.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance31.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance31.BorderColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(appearance31.FontData, "appearance31.FontData");
            resources.ApplyResources(appearance31, "appearance31");
            appearance31.ForceApplyResources = "FontData|";
            this.mActionGrid.DisplayLayout.Override.GroupByRowAppearance = appearance31;
            resources.ApplyResources(appearance32, "appearance32");
            resources.ApplyResources(appearance32.FontData, "appearance32.FontData");
            appearance32.ForceApplyResources = "FontData|";
            this.mActionGrid.DisplayLayout.Override.HeaderAppearance = appearance32;
            this.mActionGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.mActionGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance33.BackColor = System.Drawing.SystemColors.Window;
            appearance33.BorderColor = System.Drawing.Color.Silver;
            resources.ApplyResources(appearance33.FontData, "appearance33.FontData");
            resources.ApplyResources(appearance33, "appearance33");
            appearance33.ForceApplyResources = "FontData|";
            this.mActionGrid.DisplayLayout.Override.RowAppearance = appearance33;
            this.mActionGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            appearance34.BackColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(appearance34.FontData, "appearance34.FontData");
            resources.ApplyResources(appearance34, "appearance34");
            appearance34.ForceApplyResources = "FontData|";
            this.mActionGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance34;
            scrollBarLook3.ViewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.Office2007;
            this.mActionGrid.DisplayLayout.ScrollBarLook = scrollBarLook3;
            this.mActionGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.mActionGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.mActionGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControlOnLastCell;
            this.mActionGrid.EnableEventHandlers = true;
            this.mActionGrid.ExcludeColumns = null;
            this.mActionGrid.GridTranslate = true;
            this.mActionGrid.Name = "mActionGrid";
            this.mActionGrid.AfterColumnHeaderLocalisation += new TALLENEX.Shared.Controls.AfterColumnHeaderLocalisationEventHandler(this.Grid_AfterColumnHeaderLocalisation);
            this.mActionGrid.BeforeColumnHeaderLocalisation += new TALLENEX.Shared.Controls.BeforeColumnHeaderLocalisationEventHandler(this.Grid_BeforeColumnHeaderLocalisation);
            // 
            // mFilterGrid
            // 
            this.mFilterGrid.AllowRightClickRowSelection = true;
            resources.ApplyResources(this.mFilterGrid, "mFilterGrid");
            this.mFilterGrid.BindingColumnName = null;
            this.mFilterGrid.DataMember = null;
            this.mFilterGrid.DataSource = this.mFilterDataSource;
            appearance3.BackColor = System.Drawing.SystemColors.Window;
            appearance3.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            resources.ApplyResources(appearance3.FontData, "appearance3.FontData");
            resources.ApplyResources(appearance3, "appearance3");
            appearance3.ForceApplyResources = "FontData|";
            this.mFilterGrid.DisplayLayout.Appearance = appearance3;
            this.mFilterGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            _BatchOperationForm_1_Column_0.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            resources.ApplyResources(appearance21, "appearance21");
            appearance21.ForceApplyResources = "";
            _BatchOperationForm_1_Column_0.CellAppearance = appearance21;
            resources.ApplyResources(appearance22, "appearance22");
            appearance22.ForceApplyResources = "";
            _BatchOperationForm_1_Column_0.Header.Appearance = appearance22;
            _BatchOperationForm_1_Column_0.Header.Tag = "Filter By";
            _BatchOperationForm_1_Column_0.Header.VisiblePosition = 0;
            _BatchOperationForm_1_Column_0.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            _BatchOperationForm_1_Column_0.Width = 111;
            _BatchOperationForm_1_Column_1.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            resources.ApplyResources(appearance23, "appearance23");
            appearance23.ForceApplyResources = "";
            _BatchOperationForm_1_Column_1.CellAppearance = appearance23;
            resources.ApplyResources(appearance24, "appearance24");
            appearance24.ForceApplyResources = "";
            _BatchOperationForm_1_Column_1.Header.Appearance = appearance24;
            _BatchOperationForm_1_Column_1.Header.Tag = "Operation";
            _BatchOperationForm_1_Column_1.Header.VisiblePosition = 1;
            _BatchOperationForm_1_Column_1.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            _BatchOperationForm_1_Column_1.Width = 167;
            _BatchOperationForm_1_Column_2.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            resources.ApplyResources(appearance25, "appearance25");
            appearance25.ForceApplyResources = "";
            _BatchOperationForm_1_Column_2.Header.Appearance = appearance25;
            _BatchOperationForm_1_Column_2.Header.Tag = "Value";
            _BatchOperationForm_1_Column_2.Header.VisiblePosition = 2;
            _BatchOperationForm_1_Column_2.Width = 137;
            _BatchOperationForm_Band_1.Columns.AddRange(new object[] {
            _BatchOperationForm_1_Column_0,
            _BatchOperationForm_1_Column_1,
            _BatchOperationForm_1_Column_2});
            this.mFilterGrid.DisplayLayout.BandsSerializer.Add(_BatchOperationForm_Band_1);
            this.mFilterGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.mFilterGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance4.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance4.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance4.BorderColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(appearance4.FontData, "appearance4.FontData");
            resources.ApplyResources(appearance4, "appearance4");
            appearance4.ForceApplyResources = "FontData|";
            this.mFilterGrid.DisplayLayout.GroupByBox.Appearance = appearance4;
            appearance5.ForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(appearance5.FontData, "appearance5.FontData");
            resources.ApplyResources(appearance5, "appearance5");
            appearance5.ForceApplyResources = "FontData|";
            this.mFilterGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance5;
            this.mFilterGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance6.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance6.BackColor2 = System.Drawing.SystemColors.Control;
            appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance6.ForeColor = System.Drawing.SystemColors.GrayText;
            resources.ApplyResources(appearance6.FontData, "appearance6.FontData");
            resources.ApplyResources(appearance6, "appearance6");
            appearance6.ForceApplyResources = "FontData|";
            this.mFilterGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance6;
            this.mFilterGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.mFilterGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            appearance7.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(appearance7.FontData, "appearance7.FontData");
            resources.ApplyResources(appearance7, "appearance7");
            appearance7.ForceApplyResources = "FontData|";
            this.mFilterGrid.DisplayLayout.Override.ActiveCellAppearance = appearance7;
            appearance8.BackColor = System.Drawing.SystemColors.Highlight;
            appearance8.ForeColor = System.Drawing.SystemColors.HighlightText;
            resources.ApplyResources(appearance8.FontData, "appearance8.FontData");
            resources.ApplyResources(appearance8, "appearance8");
            appearance8.ForceApplyResources = "FontData|";
            this.mFilterGrid.DisplayLayout.Override.ActiveRowAppearance = appearance8;
            this.mFilterGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.TemplateOnTop;
            this.mFilterGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.True;
            this.mFilterGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.mFilterGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.mFilterGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance9.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(appearance9.FontData, "appearance9.FontData");
            resources.ApplyResources(appearance9, "appearance9");
            appearance9.ForceApplyResources = "FontData|";
            this.mFilterGrid.DisplayLayout.Override.CardAreaAppearance = appearance9;
            appearance10.BorderColor = System.Drawing.Color.Silver;
            appearance10.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            resources.ApplyResources(appearance10.FontData, "appearance10.FontData");
            resources.ApplyResources(appearance10, "appearance10");
            appearance10.ForceApplyResources = "FontData|";
            this.mFilterGrid.DisplayLayout.Override.CellAppearance = appearance10;
            this.mFilterGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.mFilterGrid.DisplayLayout.Override.CellPadding = 0;
            appearance11.BackColor = System.Drawing.SystemColors.Control;
            appearance11.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance11.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance11.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance11.BorderColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(appearance11.FontData, "appearance11.FontData");
            resources.ApplyResources(appearance11, "appearance11");
            appearance11.ForceApplyResources = "FontData|";
            this.mFilterGrid.DisplayLayout.Override.GroupByRowAppearance = appearance11;
            resources.ApplyResources(appearance12, "appearance12");
            resources.ApplyResources(appearance12.FontData, "appearance12.FontData");
            appearance12.ForceApplyResources = "FontData|";
            this.mFilterGrid.DisplayLayout.Override.HeaderAppearance = appearance12;
            this.mFilterGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.mFilterGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance13.BackColor = System.Drawing.SystemColors.Window;
            appearance13.BorderColor = System.Drawing.Color.Silver;
            resources.ApplyResources(appearance13.FontData, "appearance13.FontData");
            resources.ApplyResources(appearance13, "appearance13");
            appearance13.ForceApplyResources = "FontData|";
            this.mFilterGrid.DisplayLayout.Override.RowAppearance = appearance13;
            this.mFilterGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            appearance14.BackColor = System.Drawing.SystemColors.ControlLight;
            resources.ApplyResources(appearance14.FontData, "appearance14.FontData");
            resources.ApplyResources(appearance14, "appearance14");
            appearance14.ForceApplyResources = "FontData|";
            this.mFilterGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance14;
            scrollBarLook1.ViewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.Office2007;
            this.mFilterGrid.DisplayLayout.ScrollBarLook = scrollBarLook1;
            this.mFilterGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.mFilterGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.mFilterGrid.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControlOnLastCell;
            this.mFilterGrid.EnableEventHandlers = true;
            this.mFilterGrid.ExcludeColumns = null;
            this.mFilterGrid.GridTranslate = true;
            this.mFilterGrid.Name = "mFilterGrid";
            this.mFilterGrid.AfterColumnHeaderLocalisation += new TALLENEX.Shared.Controls.AfterColumnHeaderLocalisationEventHandler(this.Grid_AfterColumnHeaderLocalisation);
            this.mFilterGrid.BeforeColumnHeaderLocalisation += new TALLENEX.Shared.Controls.BeforeColumnHeaderLocalisationEventHandler(this.Grid_BeforeColumnHeaderLocalisation);
            // 
            // mActionComboEditor
            // 
            this.mActionComboEditor.BindingColumnName = null;
            this.mActionComboEditor.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.mActionComboEditor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.mActionComboEditor.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            resources.ApplyResources(this.mActionComboEditor, "mActionComboEditor");
            this.mActionComboEditor.Name = "mActionComboEditor";
            this.mActionComboEditor.ValueChanged += new System.EventHandler(this.ActionComboEditor_ValueChanged);
            // 
            // mActionLabel
            // 
            appearance2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(appearance2.FontData, "appearance2.FontData");
            resources.ApplyResources(appearance2, "appearance2");
            appearance2.ForceApplyResources = "FontData|";
            this.mActionLabel.Appearance = appearance2;
            resources.ApplyResources(this.mActionLabel, "mActionLabel");
            this.mActionLabel.Name = "mActionLabel";
            // 
            // mSelectLabel
            // 
            appearance1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(appearance1.FontData, "appearance1.FontData");
            resources.ApplyResources(appearance1, "appearance1");
            appearance1.ForceApplyResources = "FontData|";
            this.mSelectLabel.Appearance = appearance1;
            resources.ApplyResources(this.mSelectLabel, "mSelectLabel");
            this.mSelectLabel.Name = "mSelectLabel";
            // 
            // mSelectComboEditor
            // 
            this.mSelectComboEditor.BindingColumnName = null;
            this.mSelectComboEditor.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.mSelectComboEditor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.mSelectComboEditor.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            resources.ApplyResources(this.mSelectComboEditor, "mSelectComboEditor");
            this.mSelectComboEditor.Name = "mSelectComboEditor";
            this.mSelectComboEditor.ValueChanged += new System.EventHandler(this.SelectComboEditor_ValueChanged);
            // 
            // mLogicalOperationLabel
            // 
            resources.ApplyResources(this.mLogicalOperationLabel, "mLogicalOperationLabel");
            appearance15.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(appearance15.FontData, "appearance15.FontData");
            resources.ApplyResources(appearance15, "appearance15");
            appearance15.ForceApplyResources = "FontData|";
            this.mLogicalOperationLabel.Appearance = appearance15;
            this.mLogicalOperationLabel.Name = "mLogicalOperationLabel";
            // 
            // mLogicalOperationComboEditor
            // 
            resources.ApplyResources(this.mLogicalOperationComboEditor, "mLogicalOperationComboEditor");
            this.mLogicalOperationComboEditor.BindingColumnName = null;
            this.mLogicalOperationComboEditor.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.mLogicalOperationComboEditor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.mLogicalOperationComboEditor.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.mLogicalOperationComboEditor.Name = "mLogicalOperationComboEditor";
            this.mLogicalOperationComboEditor.ValueChanged += new System.EventHandler(this.LogicalOperationComboEditor_ValueChanged);
            // 
            // mOkButton
            // 
            resources.ApplyResources(this.mOkButton, "mOkButton");
            this.mOkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mOkButton.Name = "mOkButton";
            this.mOkButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            // 
            // mCancelButton
            // 
            resources.ApplyResources(this.mCancelButton, "mCancelButton");
            this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mCancelButton.Name = "mCancelButton";
            this.mCancelButton.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            // 
            // mSummaryTextBox
            // 
            resources.ApplyResources(this.mSummaryTextBox, "mSummaryTextBox");
            this.mSummaryTextBox.BindingColumnName = "";
            this.mSummaryTextBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.mSummaryTextBox.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.mSummaryTextBox.IsEmailAddress = false;
            this.mSummaryTextBox.Name = "mSummaryTextBox";
            this.mSummaryTextBox.ReadOnly = true;
            this.mSummaryTextBox.Watermark = "";
            this.mSummaryTextBox.WatermarkColor = System.Drawing.Color.Silver;
            this.mSummaryTextBox.WatermarkItalic = false;
            // 
            // BatchOperationForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mSummaryTextBox);
            this.Controls.Add(this.mCancelButton);
            this.Controls.Add(this.mOkButton);
            this.Controls.Add(this.mLogicalOperationComboEditor);
            this.Controls.Add(this.mLogicalOperationLabel);
            this.Controls.Add(this.mActionGrid);
            this.Controls.Add(this.mFilterGrid);
            this.Controls.Add(this.mActionComboEditor);
            this.Controls.Add(this.mActionLabel);
            this.Controls.Add(this.mSelectLabel);
            this.Controls.Add(this.mSelectComboEditor);
            this.Name = "BatchOperationForm";
            ((System.ComponentModel.ISupportInitialize)(this.mFilterDataSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mActionDataSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mActionGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mFilterGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mActionComboEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mSelectComboEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mLogicalOperationComboEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mSummaryTextBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
