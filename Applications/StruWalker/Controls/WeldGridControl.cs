/*
 * Shows the welds of one assembly as a two-level grid and keeps the grid and the model in step in
 * both directions. Each top-level "Connection" row stands for an ordered pair of parts and has a
 * Tag holding their two part ids. Each child row in the "Weld" band has a Tag holding the Weld
 * itself. PopulateDataSource builds the whole grid, and OnWeldEvent applies later adds, deletes
 * and edits one weld at a time; both end by tidying the connection rows in UpdateUnweldedParts.
 * Cell edits go back to the model through Grid_AfterCellUpdate, and selection is mirrored each way
 * by SelectEntity and Grid_AfterSelectChange. The AssemblyWelding property must be set before any
 * of this runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Utility;
using TALLENEX.Shared.StruCad;
using TALLENEX.Applications.StruWalker.Controls.Welding;
using Infragistics.Win.UltraWinDataSource;


namespace TALLENEX.Applications.StruWalker.Controls
{
    public partial class WeldGridControl : BaseToolControl
    {
        #region Member Fields
        /// <summary>
        /// Assigned only through the write-only AssemblyWelding property. It supplies part ids,
        /// part marks, the template parts and property changes, so every method that uses it throws
        /// NullReferenceException if it is still unset.
        /// </summary>
        private AssemblyWelding mAssemblyWelding;
        /// <summary>
        /// Re-entrancy flag. It stays true while this control is itself pushing a selection, in
        /// either direction. SelectEntity and Grid_AfterSelectChange both return at once while it
        /// is set, so the selection echo from the other side does not loop back.
        /// </summary>
        private bool mUpdatingSelection;
        #endregion

        #region "Constructor"
        /// <summary>
        /// Runs InitializeComponent first, because the column lookups below need the data source
        /// bands that it creates.
        /// </summary>
        public WeldGridControl()
        {
            InitializeComponent();

            // Outside design mode, replaces the placeholder data types from the designer with the
            // real model types.
            if (!DesignMode)
            {
                // Prepare datasource for use with weld grid.
                UltraDataBand weldBand = mUltraDataSource.Band.ChildBands["Weld"];
                // UpdateUnits later picks editors by matching column DataType (Length,
                // WeldStatusEnum), so changing a type here changes which columns get the length
                // editor or the status combo.
                weldBand.Columns["Status"].DataType = typeof(Weld.WeldStatusEnum);
                weldBand.Columns["History"].DataType = typeof(Weld.WeldHistoryEnum);
                weldBand.Columns["ReferenceText"].DataType = typeof(string);
                weldBand.Columns["Standard"].DataType = typeof(string);
                weldBand.Columns["ShopWeld"].DataType = typeof(bool);
                weldBand.Columns["ElectrodeClassification"].DataType = typeof(Weld.WeldElectrodeClassificationEnum);
                weldBand.Columns["Finish"].DataType = typeof(Weld.WeldFinishEnum);
                weldBand.Columns["NDTInspection"].DataType = typeof(Weld.WeldNDTInspectionEnum);
                weldBand.Columns["RootFace"].DataType = typeof(Length);
                weldBand.Columns["RootOpening"].DataType = typeof(Length);
                weldBand.Columns["AboveWeldType"].DataType = typeof(Weld.WeldTypeEnum);
                weldBand.Columns["AboveSizeDefinition"].DataType = typeof(Weld.WeldSizeDefinitionEnum);
                weldBand.Columns["AboveSize"].DataType = typeof(Length);
                weldBand.Columns["AboveGrooveAngle"].DataType = typeof(double);
                weldBand.Columns["AboveContour"].DataType = typeof(Weld.WeldContourEnum);
                weldBand.Columns["AboveEffectiveThroat"].DataType = typeof(Length);
                weldBand.Columns["AboveWeldProcess"].DataType = typeof(Weld.WeldProcessEnum);
                weldBand.Columns["AboveStitchLength"].DataType = typeof(Length);
                weldBand.Columns["AboveStitchPitch"].DataType = typeof(Length);
                weldBand.Columns["AboveStitchOffset"].DataType = typeof(Length);
                weldBand.Columns["AboveLength"].DataType = typeof(Length);
                weldBand.Columns["BelowWeldType"].DataType = typeof(Weld.WeldTypeEnum);
                weldBand.Columns["BelowSizeDefinition"].DataType = typeof(Weld.WeldSizeDefinitionEnum);
                weldBand.Columns["BelowSize"].DataType = typeof(Length);
                weldBand.Columns["BelowGrooveAngle"].DataType = typeof(double);
                weldBand.Columns["BelowContour"].DataType = typeof(Weld.WeldContourEnum);
                weldBand.Columns["BelowEffectiveThroat"].DataType = typeof(Length);
                weldBand.Columns["BelowWeldProcess"].DataType = typeof(Weld.WeldProcessEnum);
                weldBand.Columns["BelowStitchLength"].DataType = typeof(Length);
                weldBand.Columns["BelowStitchPitch"].DataType = typeof(Length);
                weldBand.Columns["BelowStitchOffset"].DataType = typeof(Length);
                weldBand.Columns["BelowLength"].DataType = typeof(Length);
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the AssemblyWelding object.
        /// </summary>
        /// <value>The assembly welding.</value>
        public AssemblyWelding AssemblyWelding
        {
            // Write-only property with no getter. Set it before calling InsertWeld, SelectEntity,
            // PopulateDataSource or OnWeldEvent.
            set { mAssemblyWelding = value; }
        }
        #endregion

        #region Public Methods

        public void SetContextMenu(UltraToolbarsManager toolbarsManager)
        {
            // The popup is looked up by the key "Weld Popup Menu", so that key must name a tool
            // defined in the given toolbars manager.
            toolbarsManager.SetContextMenuUltra(mGrid, "Weld Popup Menu");
        }

        /// <summary>
        /// Model-side handler for weld changes. It ignores event args of any other type and events
        /// that carry an empty weld list.
        /// </summary>
        public void OnWeldEvent(object sender, EventArgs e)
        {
            if (e is WeldEventArgs)
            {
                WeldEventArgs weldEventArgs = (e as WeldEventArgs);
                if (weldEventArgs.Welds.Count > 0)
                {
                    // We need to update weld table in appropriate way
                    switch (weldEventArgs.Action)
                    {
                        // Adding or deleting welds can change which part pairs have welds, so
                        // those two cases rebuild the connection rows afterwards; Modify only
                        // rewrites values in rows that already exist.
                        case WeldEventArgs.ActionEnum.Add:
                            foreach (Weld weld in weldEventArgs.Welds)
                            {
                                InsertWeld(weld);
                            }
                            UpdateUnweldedParts(mAssemblyWelding.CurrentAssembly);
                            break;
                        case WeldEventArgs.ActionEnum.Delete:
                            foreach (Weld weld in weldEventArgs.Welds)
                            {
                                DeleteWeld(weld);
                            }
                            UpdateUnweldedParts(mAssemblyWelding.CurrentAssembly);
                            break;
                        case WeldEventArgs.ActionEnum.Modify:
                            foreach (Weld weld in weldEventArgs.Welds)
                            {
                                UpdateWeld(weld);
                            }
                            break;
                    }

                    // Expand children
                    foreach (UltraGridRow row in mGrid.DisplayLayout.Rows)
                    {
                        // Calls ExpandAll only on top-level connection rows whose first child band
                        // currently reports zero rows.
                        if (row.Band.Key == "Connection" && row.ChildBands.Count > 0 && row.ChildBands[0].Rows.Count == 0)
                        {
                            row.ExpandAll();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Puts one weld under its connection row, creating that row if needed. The match is on the
        /// ordered pair of ids, so a weld with main part B and secondary part A gets its own row
        /// {"B","A"} even when a row {"A","B"} already exists. Rows are matched by id, not by the
        /// mark shown, so two parts that share a mark still get separate rows.
        /// </summary>
        public void InsertWeld(Weld weld)
        {
            string mainPartId = mAssemblyWelding.GetPartId(weld.MainPart);
            string secondaryPartId = mAssemblyWelding.GetPartId(weld.SecondaryPart);

            // Find matching welded parts row
            UltraDataRow weldedPartsRow = null;
            foreach (UltraDataRow row in mUltraDataSource.Rows)
            {
                // Every top-level row must carry a two-element string[] Tag. A row without one
                // makes partIds null, and indexing it throws.
                string[] partIds = row.Tag as string[];
                if (partIds[0] == mainPartId && partIds[1] == secondaryPartId)
                {
                    weldedPartsRow = row;
                    break;
                }
            }
            // We did not find matching welded parts row, so create new one
            if (weldedPartsRow == null)
            {
                // The values go to MainPart and then SecondaryPart, which is the order of the root
                // band's two data columns.
                object[] rowValues = new object[] { mAssemblyWelding.GetPartMark(weld.MainPart), mAssemblyWelding.GetPartMark(weld.SecondaryPart) };
                weldedPartsRow = mUltraDataSource.Rows.Add(rowValues);
                weldedPartsRow.Tag = new string[] { mainPartId, secondaryPartId};
            }

            // Add weld
            UltraDataRow newRow = weldedPartsRow.GetChildRows("Weld").Add(AssemblyWelding.GetWeldValues(weld));
            newRow.Tag = weld;
        }

        /// <summary>
        /// Mirrors a model selection into the grid. A null entity only clears the current cells.
        /// </summary>
        public void SelectEntity(Entity entity)
        {
            if (!mUpdatingSelection)
            {
                mGrid.Selected.Cells.Clear(); // Deselect additional cells that might be selected and thus users can see what is deselected and what isnt

                mUpdatingSelection = true;

                UltraGridRow ultraGridRowToScrollTo = null;

                if (entity != null)
                {
                    // This enumeration visits data rows in every band, so both connection rows and
                    // weld rows are checked.
                    foreach (var row in mGrid.Rows.GetRowEnumerator(GridRowType.DataRow, null, null))
                    {
                        UltraDataRow ultraDataRow = row.ListObject as UltraDataRow;
                        // A weld row matches only the same Weld instance, and the match selects
                        // its first cell. Rows tagged with part ids go to the part-id comparison
                        // below.
                        if (entity is Weld && ultraDataRow.Tag == entity)
                        {
                            row.Cells[0].Selected = true;
                            ultraGridRowToScrollTo = row;
                        }
                        else if (ultraDataRow.Tag is string[])
                        {
                            string partId = mAssemblyWelding.GetPartId(entity);
                            string[] rowPartIds = ultraDataRow.Tag as string[];
                            // A row whose main id matches never also checks its secondary id, so
                            // at most one cell is selected per row.
                            if (partId == rowPartIds[0])
                            {
                                UltraGridCell mainPartCell = row.Cells["MainPart"];
                                mainPartCell.Selected = true;

                                // Only the first matching connection row met in the enumeration
                                // becomes the scroll target.
                                if (ultraGridRowToScrollTo == null)
                                {
                                    ultraGridRowToScrollTo = row;
                                }
                            }
                            else if (partId == rowPartIds[1])
                            {
                                UltraGridCell secondaryPartCell = row.Cells["SecondaryPart"];
                                secondaryPartCell.Selected = true;

                                if (ultraGridRowToScrollTo == null)
                                {
                                    ultraGridRowToScrollTo = row;
                                }
                            }
                        }
                    }

                    if (ultraGridRowToScrollTo != null)
                    {
                        // Ensure parent visible
                        if (ultraGridRowToScrollTo.ParentRow != null)
                        {
                            // The parent row is scrolled into view before the weld row itself.
                            mGrid.ActiveRowScrollRegion.ScrollRowIntoView(ultraGridRowToScrollTo.ParentRow);
                        }

                        mGrid.ActiveRowScrollRegion.ScrollRowIntoView(ultraGridRowToScrollTo); // Note - path to weld might have been colapsed
                    }
                }

                // Reset on every path that entered the guarded block.
                mUpdatingSelection = false;
            }
        }

        /// <summary>
        /// Searches every weld row under every connection row, then rewrites the cells of the first
        /// one whose Tag is this Weld. If no row matches, nothing changes.
        /// </summary>
        private void UpdateWeld(Weld weld)
        {
            foreach (UltraDataRow weldedPartRow in mUltraDataSource.Rows)
            {
                UltraDataRowsCollection weldRows = weldedPartRow.GetChildRows("Weld");
                foreach (UltraDataRow weldRow in weldRows)
                {
                    if (weldRow.Tag == weld)
                    {
                        // Set row values
                        int columnIndex = 0;
                        // Cells are written by position, starting at 0. The list from
                        // GetWeldValues must therefore match the Weld band's column order one for
                        // one (Status, History, ... BelowLength); a list that is shorter or in
                        // another order fills the wrong cells.
                        foreach (object value in AssemblyWelding.GetWeldValues(weld))
                        {
                            weldRow.SetCellValue(columnIndex++, value, false); // We do not need to fire update event as we are just updating from the model
                        }
                        return; // break 2 foreach loops
                    }
                }
            }
        }

        /// <summary>
        /// Removes only the weld's child row. A connection row left empty stays in place until
        /// UpdateUnweldedParts runs.
        /// </summary>
        public void DeleteWeld(Weld weld)
        {
            foreach (UltraDataRow weldedPartRow in mUltraDataSource.Rows)
            {
                UltraDataRowsCollection weldRows = weldedPartRow.GetChildRows("Weld");
                foreach (UltraDataRow weldRow in weldRows)
                {
                    if (weldRow.Tag == weld)
                    {
                        weldRows.Remove(weldRow);
                        return; // break 2 foreach loops
                    }
                }
            }
        }

        /// <summary>
        /// Makes the connection rows agree with the assembly. It drops every row with no weld
        /// children, then adds a main-part row for each template part that no weld uses.
        /// </summary>
        private void UpdateUnweldedParts(Assembly assembly)
        {
            // Remove empty rows
            List<UltraDataRow> removeRows = new List<UltraDataRow>();
            // Rows are first gathered and then removed in a second loop, because removing them
            // here would change the collection being enumerated.
            foreach (UltraDataRow row in mUltraDataSource.Rows)
            {
                if (row.GetChildRows("Weld").Count == 0)
                {
                    removeRows.Add(row);
                }
            }
            foreach (UltraDataRow row in removeRows)
            {
                mUltraDataSource.Rows.Remove(row);
            }

            // Add new rows ensuring all parts have at least one row
            {
                // Example: template parts {M, P1, P2, P3} and welds M-P1 and P1-P2. After the weld
                // loop {P3} remains, removing M changes nothing more, and one empty row (mark of
                // M, mark of P3) is added.
                List<Entity> parts = mAssemblyWelding.GetTemplateAssemblyParts();
                foreach (Entity entity in assembly.Entities)
                {
                    if (entity.Type == Entity.ElementType.Weld)
                    {
                        Weld weld = entity as Weld;
                        parts.Remove(weld.MainPart);
                        parts.Remove(weld.SecondaryPart);
                    }
                }
                // The rows added for unwelded parts always pair them with the assembly's main
                // part. Because they have no weld children, the first pass of the next call
                // removes them and they are recreated if the part is still unwelded.
                Entity mainPart = mAssemblyWelding.GetMainPart(assembly);
                parts.Remove(mainPart);
                foreach (Entity part in parts)
                {
                    object[] rowValues = new object[] { mAssemblyWelding.GetPartMark(mainPart), mAssemblyWelding.GetPartMark(part) };
                    UltraDataRow weldedPartsRow = mUltraDataSource.Rows.Add(rowValues);
                    // The Tag holds the ids in the same order InsertWeld compares, so a later weld
                    // from the main part to this part fills this row instead of creating a new
                    // one.
                    weldedPartsRow.Tag = new string[] { mAssemblyWelding.GetPartId(mainPart), mAssemblyWelding.GetPartId(part) };
                }
            }
        }

        /// <summary>
        /// Full rebuild: clears the data source, inserts every weld entity (which creates the
        /// connection rows they need), adds rows for unwelded parts, then expands the rows.
        /// </summary>
        public void PopulateDataSource(Assembly assembly)
        {
            mUltraDataSource.Rows.Clear();
            foreach (Entity entity in assembly.Entities)
            {
                if (entity.Type == Entity.ElementType.Weld)
                {
                    InsertWeld(entity as Weld);
                }
            }
            UpdateUnweldedParts(assembly);
            // The argument false keeps this call on the top-level rows collection; child weld rows
            // are expanded per row in Grid_InitializeRow.
            mGrid.DisplayLayout.Rows.ExpandAll(false);
        }

        /// <summary>
        /// Outside design mode, applies the current units once and then again on every UnitsChanged
        /// from mStruWalkerControl, which the base class provides.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!DesignMode)
            {
                UpdateUnits();
                mStruWalkerControl.UnitsChanged += (x, y) => UpdateUnits();
            }
        }

        /// <summary>
        /// Does nothing until mStruWalkerControl is set. Each call assigns new editor instances,
        /// replacing the ones from the previous call.
        /// </summary>
        private void UpdateUnits()
        {
            if (mStruWalkerControl != null)
            {
                mGrid.Units = mStruWalkerControl.Units;
                mGrid.ImperialPrecision = mStruWalkerControl.ImperialPrecision;
                foreach (UltraGridColumn column in mGrid.DisplayLayout.Bands["Weld"].Columns)
                {
                    if (column.DataType == typeof(TALLENEX.Shared.Utility.Length))
                    {
                        column.Editor = new EditorWithText();
                        // Length cells are edited as text through LengthEditorDataFilter, which
                        // receives the grid (carrying the units and imperial precision set above),
                        // the current culture's number format and the pattern "#0.00".
                        column.Editor.DataFilter = new LengthEditorDataFilter(mGrid, System.Globalization.NumberFormatInfo.CurrentInfo, "#0.00");
                    }
                    else if (column.DataType == typeof(Weld.WeldStatusEnum))
                    {
                        // Status cells show a combo whose text conversion is done by
                        // WeldStatusDataFilter.
                        column.Editor = new EditorWithCombo();
                        column.Editor.DataFilter = new WeldStatusDataFilter();
                        column.ValueList = null; // Otherwise it throws exception when inserting welds - as it expects just string representation
                    }
                }
            }
        }

        /// <summary>
        /// Ends an in-place edit if one is running. It does nothing when no cell is active or the
        /// active cell is not being edited.
        /// </summary>
        public void EnsureEditExit()
        {
            // Exit edit mode
            if (mGrid.ActiveCell != null)
            {
                if (mGrid.ActiveCell.IsInEditMode)
                {
                    mGrid.PerformAction(UltraGridAction.ExitEditMode, false, false);
                }
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Handles the BeforeColumnHeaderLocalisation event of the mGrid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="TALLENEX.Shared.Controls.BeforeColumnLocalisationEventArgs"/> instance containing the event data.</param>
        private void Grid_BeforeColumnHeaderLocalisation(object sender, BeforeColumnLocalisationEventArgs e)
        {
            // Turns off the grid's header localisation for every column, leaving the headers
            // applied from resources in InitializeComponent.
            e.SkipLocalisation = true;
        }

        /// <summary>
        /// Handles the InitializeRow event of the mGrid control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Infragistics.Win.UltraWinGrid.InitializeRowEventArgs"/> instance containing the event data.</param>
        private void Grid_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // A DBNull value marks a field that does not apply to this row. Such a cell is made
            // read-only and gray, and any other cell is made editable with the default background
            // again, so a refreshed row loses stale locking.
            foreach (UltraGridCell cell in e.Row.Cells)
            {
                if (cell.Value == DBNull.Value)
                {
                    cell.Activation = Activation.NoEdit;
                    cell.Appearance.BackColor = Color.LightGray;
                }
                else
                {
                    cell.Activation = Activation.AllowEdit;
                    cell.Appearance.BackColor = Color.Empty;
                }
            }

            // Expands the parent of each weld row as it is created, so a newly inserted weld is
            // visible.
            if (e.Row.ParentRow != null)
            {
                e.Row.ParentRow.ExpandAll();
            }
        }

        /// <summary>
        /// Grid-to-model selection. It clears the model selection and then selects one entity per
        /// selected cell. Nothing happens when no cells are selected or when SelectEntity is the
        /// code changing them.
        /// </summary>
        private void Grid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            if (!mUpdatingSelection) 
            {
                if (mGrid.Selected.Cells.Count > 0)
                {
                    mUpdatingSelection = true;

                    mStruWalkerControl.StruWalkerDocument.DeselectAllEntities();
                    foreach (UltraGridCell selectedCell in mGrid.Selected.Cells)
                    {
                        UltraDataRow row = selectedCell.Row.ListObject as UltraDataRow;
                        if (row != null)
                        {
                            // A weld row selects its Weld. A connection row selects the template
                            // parts whose id matches the clicked MainPart or SecondaryPart cell;
                            // desiredPartId stays null for any other column.
                            if (row.Tag is Entity)
                            {
                                Entity entity = row.Tag as Entity;
                                entity.Selected = true;
                            }
                            else if (row.Tag is string[])
                            {
                                string[] rowPartIds = row.Tag as string[];
                                string desiredPartId = null;
                                if (selectedCell.Column.Key == "MainPart")
                                {
                                    desiredPartId = rowPartIds[0];
                                }
                                else if (selectedCell.Column.Key == "SecondaryPart")
                                {
                                    desiredPartId = rowPartIds[1];
                                }
                                foreach (Entity entityCondidate in mAssemblyWelding.GetTemplateAssemblyParts())
                                {
                                    if (mAssemblyWelding.GetPartId(entityCondidate) == desiredPartId)
                                    {
                                        entityCondidate.Selected = true;
                                    }
                                }
                            }
                        }
                    }
                    // The view is invalidated first and then told of the change. The guard is
                    // still set, so a SelectEntity call made during OnSelectionChanged returns
                    // early.
                    mStruWalkerControl.Invalidate();
                    mStruWalkerControl.OnSelectionChanged();

                    mUpdatingSelection = false;
                }
            }
        }

        private void Grid_AfterCellActivate(object sender, EventArgs e)
        {
            // Activating a cell also selects it, so keyboard navigation changes the model
            // selection through AfterSelectChange.
            mGrid.ActiveCell.Selected = true;
        }

        private void Grid_KeyDown(object sender, KeyEventArgs e)
        {
            // Redefine keys to move between above and below part welding
            if (e.KeyCode == Keys.Left)
            {
                mGrid.PerformAction(UltraGridAction.PrevCell, false, false);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Right)
            {
                mGrid.PerformAction(UltraGridAction.NextCell, false, false);
                e.Handled = true;
            }

            // Each weld row shows its Above fields on one line and its Below fields on the line
            // beneath. Return and Down move from an Above cell to the Below cell of the same row;
            // from any other cell they move to the next row and switch a Below key back to Above.
            // Up does the mirror move.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
            {
                if (mGrid.ActiveCell != null)
                {
                    string columnKey = mGrid.ActiveCell.Column.Key;
                    UltraGridRow row = mGrid.ActiveCell.Row;
                    if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down)
                    {
                        if (columnKey.StartsWith("Above"))
                        {
                            columnKey = columnKey.Replace("Above", "Below");
                        }
                        else
                        {
                            // At the last weld under a connection, the move goes to the first weld
                            // of the next connection. From the last connection it wraps to the
                            // first. Example: BelowSize in the very last weld goes to AboveSize in
                            // the first weld of the first connection. A row with no parent wraps
                            // to its first sibling instead.
                            row = mGrid.ActiveCell.Row.GetSibling(SiblingRow.Next);
                            if (row == null)
                            {
                                UltraGridRow parentRow = mGrid.ActiveCell.Row.ParentRow;
                                if (parentRow == null)
                                {
                                    row = mGrid.ActiveCell.Row.GetSibling(SiblingRow.First);
                                }
                                else
                                {
                                    UltraGridRow siblingRowRow = parentRow.GetSibling(SiblingRow.Next);
                                    if (siblingRowRow == null)
                                    {
                                        siblingRowRow = parentRow.GetSibling(SiblingRow.First);
                                    }
                                    // If the target connection has no weld rows, row becomes null,
                                    // nothing is activated below, and the key is left unhandled.
                                    row = siblingRowRow.GetChild(ChildRow.First);
                                }
                            }
                            if (columnKey.StartsWith("Below"))
                            {
                                columnKey = columnKey.Replace("Below", "Above");
                            }
                        }
                    }
                    else if (e.KeyCode == Keys.Up)
                    {
                        if (columnKey.StartsWith("Below"))
                        {
                            columnKey = columnKey.Replace("Below", "Above");
                        }
                        else
                        {
                            // Mirrors the Down logic: previous sibling, else the last weld of the
                            // previous connection, wrapping to the last connection.
                            row = mGrid.ActiveCell.Row.GetSibling(SiblingRow.Previous);
                            if (row == null)
                            {
                                UltraGridRow parentRow = mGrid.ActiveCell.Row.ParentRow;
                                if (parentRow == null)
                                {
                                    row = mGrid.ActiveCell.Row.GetSibling(SiblingRow.Last);
                                }
                                else
                                {
                                    UltraGridRow siblingRowRow = parentRow.GetSibling(SiblingRow.Previous);
                                    if (siblingRowRow == null)
                                    {
                                        siblingRowRow = parentRow.GetSibling(SiblingRow.Last);
                                    }
                                    row = siblingRowRow.GetChild(ChildRow.Last);
                                }
                            }

                            if (columnKey.StartsWith("Above"))
                            {
                                columnKey = columnKey.Replace("Above", "Below");
                            }
                        }
                    }

                    if (row != null)
                    {
                        // The new cell keeps the same column key, with its Above/Below prefix
                        // switched as above. A key without a prefix, such as Standard, stays as it
                        // is.
                        mGrid.ActiveCell = row.Cells[columnKey];

                        // Drop-down columns open their list, and all other columns go straight
                        // into edit mode, so the user can keep typing down the grid.
                        if (mGrid.ActiveCell.Style == Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList)
                        {
                            mGrid.PerformAction(UltraGridAction.ToggleDropdown, false, false);
                        }
                        else
                        {
                            mGrid.PerformAction(UltraGridAction.EnterEditMode , false, false);
                        }
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Pushes an edited weld cell into the model. The edit is sent as a property name and an
        /// optional side. Example: "AboveStitchPitch" becomes ("StitchPitch", Above), while
        /// "ShopWeld" is passed as ("ShopWeld", null). Edits in connection rows are ignored.
        /// </summary>
        private void Grid_AfterCellUpdate(object sender, CellEventArgs e)
        {
            if (e.Cell.Band.Key == "Weld")
            {
                // Get weld and value
                UltraDataRow row = e.Cell.Row.ListObject as UltraDataRow;
                Weld weld = row.Tag as Weld;
                Weld.WeldLinePositionEnum? weldLinePosition = null;
                string propertyName = e.Cell.Column.Key;
                // The value is read from the data row by key, so it is the stored value after the
                // update, typed as the constructor set it.
                object value = row[propertyName];

                if (propertyName.StartsWith("Above"))
                {
                    propertyName = propertyName.Replace("Above", string.Empty);
                    weldLinePosition = Weld.WeldLinePositionEnum.Above;
                }
                else if (propertyName.StartsWith("Below"))
                {
                    propertyName = propertyName.Replace("Below", string.Empty);
                    weldLinePosition = Weld.WeldLinePositionEnum.Below;
                }

                mAssemblyWelding.ModifyWeldProperty(weld, weldLinePosition, propertyName, value);
            }
        }

        /// <summary>
        /// A right click first clears the active cell, then hit-tests the current cursor position
        /// to find the cell under it. That cell becomes active and selected, so the context menu
        /// and the model selection refer to the clicked cell. A right click outside any cell leaves
        /// no cell active.
        /// </summary>
        private void Grid_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                mGrid.ActiveCell = null;
                UIElement element = mGrid.DisplayLayout.UIElement.ElementFromPoint(mGrid.PointToClient(Control.MousePosition));
                if (element != null)
                {
                    CellUIElement cellUI = (CellUIElement)element.GetAncestor(typeof(CellUIElement));
                    if (cellUI != null)
                    {
                        UltraGridCell cell = (UltraGridCell)cellUI.GetContext(typeof(UltraGridCell));
                        if (cell != null)
                        {
                            mGrid.ActiveCell = cell;
                            cell.Selected = true;
                        }
                    }
                }
            }
        }
        #endregion

    }
}
