/*
 * Event handlers that connect the clash tool's selection-group grid, selection-set tiles and tree,
 * and running clash jobs to the underlying ClashGroup, ClashSelection and ClashJob objects. Each
 * selection-group grid row carries its ClashGroup in Row.Tag. InitializeRow attaches or creates
 * that group and builds the row's dropdowns from the document's models and clash selection sets.
 * CellChange and BeforeExitEditMode then copy the user's choices back into the group, adding it to
 * the current job's SelectionGroups once a model is chosen. Hover handlers pass enter and leave
 * state to helper methods and repaint the 3D view, while job progress and completion handlers find
 * the job's row by Tag and refresh its status, totals, tabs and tool enablement.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using TALLENEX.Applications.StruWalker.Controls.Clash;
using TALLENEX.Applications.StruWalker.Forms;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.Utility;
using Infragistics.Win.UltraWinToolTip;

namespace TALLENEX.Applications.StruWalker.Controls
{
    public partial class ClashToolControl : BaseToolControl
    {
        #region events

        #region ugSelectionGroups event handling

        /// <summary>
        /// Rows are matched to groups by the text of the identifier cell. When no group in the
        /// current job matches, the row gets a new ClashGroup with a fresh GUID identifier. That
        /// new group is not added to mCurrentClashJob.SelectionGroups here; CellChange or
        /// BeforeExitEditMode add it once a model has been chosen. The handler does nothing while
        /// no job is current.
        /// </summary>
        private void SelectionGroupsGrid_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // At design time the handler returns before touching StruWalkerControl and the
            // document.
            if (DesignMode) return;

            if (mCurrentClashJob != null)
            {
                // Tag is empty only the first time a row is initialised, so later refreshes keep
                // the same group object. This includes the Refresh(FireInitializeRow) call in
                // CellChange after a new selection set is created.
                if (e.Row.Tag == null)
                {
                    e.Row.Tag = mCurrentClashJob.SelectionGroups.Find(searchClashGroup => searchClashGroup.Identifier == e.Row.Cells[SelectionGroupIdentifierColumnKey].Text);
                    if (e.Row.Tag == null)
                    {
                        ClashGroup clashGroup = new ClashGroup();
                        clashGroup.Identifier = Guid.NewGuid().ToString();
                        e.Row.Tag = clashGroup;
                    }
                }
                ClashGroup rowCellClashGroup = e.Row.Tag as ClashGroup;
                if (rowCellClashGroup != null)
                {
                    UltraGridCell modelCell = e.Row.Cells[SelectionGroupModelColumnKey];
                    modelCell.CellDisplayStyle = CellDisplayStyle.PlainText;
                    // The model list is rebuilt on every initialisation so it follows the
                    // document's current models. Each item's data value is the model Identifier
                    // and its display text is the model Name, so the cell's Value holds an
                    // identifier rather than a name.
                    ValueList modelValues = new ValueList();
                    foreach (StruWalkerModel model in StruWalkerControl.StruWalkerDocument.Models)
                    {
                        modelValues.ValueListItems.Add(model.Identifier, model.Name);
                    }
                    modelCell.ValueList = modelValues;
                    modelCell.Style = ColumnStyle.DropDownList;
                    // A group with no model leaves the model cell's value untouched.
                    if (!String.IsNullOrEmpty(rowCellClashGroup.ModelIdentifier))
                    {
                        modelCell.Value = rowCellClashGroup.ModelIdentifier;
                    }
                    // The selection list depends on the group's model, so it is built only after
                    // the model cell has been set up.
                    PopulateSelectionGroupTypeCell(e.Row, rowCellClashGroup);

                    UltraGridCell selectionValueCell = e.Row.Cells[SelectionGroupValueColumnKey];
                    // The value column becomes a button only for AttributeValue groups; clicking
                    // it runs SelectionGroupsGrid_ClickCellButton. For every other type the column
                    // is a plain cell and its text is cleared.
                    if (rowCellClashGroup.GroupType == ClashGroup.SelectionGroupType.AttributeValue)
                    {
                        selectionValueCell.Style = ColumnStyle.Button;
                    }
                    else
                    {
                        selectionValueCell.Style = ColumnStyle.Default;
                        selectionValueCell.Value = String.Empty;
                    }

                    UltraGridCell selfClashCell = e.Row.Cells[SelectionGroupSelfClashColumnKey];
                    selfClashCell.CellDisplayStyle = CellDisplayStyle.PlainText;
                    // The self-clash dropdown maps true and false to localised yes and no
                    // captions. Assigning the group's bool to Value selects the matching item, and
                    // BeforeExitEditMode and CellChange cast the selected item's value back to
                    // bool.
                    ValueList selfValue = new ValueList();
                    selfValue.ValueListItems.Add(true, StruCadSystemStrings.YesCaption);
                    selfValue.ValueListItems.Add(false, StruCadSystemStrings.NoCaption);
                    selfClashCell.ValueList = selfValue;
                    selfClashCell.Style = ColumnStyle.DropDownList;
                    selfClashCell.Value = rowCellClashGroup.SelfClash;

                    // Only rows whose group already belongs to the job have the values just
                    // written committed. A group created above for an add row stays uncommitted
                    // until a model is picked.
                    if (mCurrentClashJob.SelectionGroups.Contains(rowCellClashGroup))
                    {
                        e.Row.Update();
                    }
                }
            }
        }

        /// <summary>
        /// The selection dropdown holds the three fixed group types, with their enum values as
        /// data. After them comes one entry per clash selection set on the group's model, and last
        /// a new-set entry whose data value is null. Set entries use the string
        /// "SelectionSetCaption + space + set name" as both value and text, so the edit handlers
        /// tell them apart from enum entries with a StartsWith check on that caption.
        /// </summary>
        private void PopulateSelectionGroupTypeCell(UltraGridRow row, ClashGroup clashGroup)
        {
            if (row != null && clashGroup != null)
            {
                UltraGridCell selectionCell = row.Cells[SelectionGroupSelectionColumnKey];
                selectionCell.CellDisplayStyle = CellDisplayStyle.PlainText;
                ValueList selectionValues = new ValueList();
                selectionValues.ValueListItems.Add(ClashGroup.SelectionGroupType.All, StruCadSystemStrings.AllCaption);
                selectionValues.ValueListItems.Add(ClashGroup.SelectionGroupType.Visible, StruCadSystemStrings.VisibleCaption);
                selectionValues.ValueListItems.Add(ClashGroup.SelectionGroupType.AttributeValue, StruCadSystemStrings.AttributeValueCaption);
                foreach (ClashSelection selectionSet in StruWalkerControl.StruWalkerDocument.ClashSelectionSets)
                {
                    // Sets are filtered by the group's model, so CellChange calls this method
                    // again after the model changes. A group with no model matches only sets whose
                    // ModelIdentifier equals its own.
                    if (selectionSet.ModelIdentifier == clashGroup.ModelIdentifier)
                    {
                        selectionValues.ValueListItems.Add(StruCadSystemStrings.SelectionSetCaption + " " + selectionSet.Name, StruCadSystemStrings.SelectionSetCaption + " " + selectionSet.Name);
                    }
                }
                // Because the new-set entry's value is null, CellChange finds it by its display
                // text, and the null check in BeforeExitEditMode skips it.
                selectionValues.ValueListItems.Add(null, StruCadSystemStrings.NewSelectionSetCaption);
                selectionCell.ValueList = selectionValues;
                selectionCell.Style = ColumnStyle.DropDownList;
                // SelectionKey stores only the bare set name, so the caption prefix is added back
                // to match the list entry. For example, key "Beams" becomes "<SelectionSetCaption>
                // Beams".
                if (clashGroup.GroupType == ClashGroup.SelectionGroupType.SelectionSet)
                {
                    selectionCell.Value = StruCadSystemStrings.SelectionSetCaption + " " + clashGroup.SelectionKey;
                }
                else
                {
                    selectionCell.Value = clashGroup.GroupType;
                }
            }
        }

        /// <summary>
        /// The attribute picker opens only for AttributeValue groups that have a model present in
        /// the document. The previous key and value are loaded into the form only when a
        /// SelectionValue already exists. The group is changed only when the dialog returns OK.
        /// </summary>
        private void SelectionGroupsGrid_ClickCellButton(object sender, CellEventArgs e)
        {
            ClashGroup clashGroup = e.Cell.Row.Tag as ClashGroup;
            if (clashGroup != null && clashGroup.GroupType == ClashGroup.SelectionGroupType.AttributeValue && !String.IsNullOrEmpty(clashGroup.ModelIdentifier))
            {
                StruWalkerModel foundModel = StruWalkerControl.StruWalkerDocument.Models.FirstOrDefault(model => model.Identifier == clashGroup.ModelIdentifier);
                if (foundModel != null)
                {
                    using (AttributeValueForm attributeValueForm = new AttributeValueForm(foundModel, StruWalkerControl))
                    {
                        if (!String.IsNullOrEmpty(clashGroup.SelectionValue))
                        {
                            attributeValueForm.AttributeName = clashGroup.SelectionKey;
                            attributeValueForm.AttributeValue = clashGroup.SelectionValue;
                        }
                        if (DialogResult.OK == attributeValueForm.ShowDialog())
                        {
                            clashGroup.SelectionKey = attributeValueForm.AttributeName;
                            clashGroup.SelectionValue = attributeValueForm.AttributeValue;
                            string displayKey = null;
                            // Works out the label shown before the value. Keys of three characters
                            // or fewer, and keys starting with "EUA", are shown unchanged. Other
                            // keys use the localised string "<key>Caption" when it exists, with
                            // "bim-review" replaced case-insensitively by the product name once
                            // ProductData is initialised. Any remaining key is shown as it is.
                            if (clashGroup.SelectionKey != null && clashGroup.SelectionKey.Length > 3)
                            {
                                if (clashGroup.SelectionKey.Substring(0, 3) == "EUA")
                                {
                                    displayKey = clashGroup.SelectionKey;
                                }
                                else if (SystemStringHandler.StringExists(clashGroup.SelectionKey + "Caption"))
                                {
                                    string key = SystemStringHandler.GetString(clashGroup.SelectionKey + "Caption");
                                    if (ProductData.Initialised)
                                    {
                                        key = key.Replace("bim-review", ProductData.ProductName, StringComparison.InvariantCultureIgnoreCase);
                                    }
                                    displayKey = key;
                                }
                                else
                                {
                                    displayKey = clashGroup.SelectionKey;
                                }
                            }
                            else
                            {
                                displayKey = clashGroup.SelectionKey;
                            }
                            // The cell shows "label = value". For example, label "Profile" and
                            // value "UB" display as "Profile = UB". Only the group's SelectionKey
                            // and SelectionValue hold the raw data; this text is for display.
                            e.Cell.Row.Cells[SelectionGroupValueColumnKey].Value = displayKey + " = " + clashGroup.SelectionValue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs as the active cell leaves edit mode and dispatches on its column key. It largely
        /// repeats what CellChange does for the same three columns, so the two handlers need to
        /// stay consistent when either is changed.
        /// </summary>
        private void SelectionGroupsGrid_BeforeExitEditMode(object sender, BeforeExitEditModeEventArgs e)
        {
            if (mSelectionGroupsGrid.ActiveCell != null)
            {
                if (mSelectionGroupsGrid.ActiveCell.Column.Key == SelectionGroupModelColumnKey)
                {
                    ClashGroup clashGroup = mSelectionGroupsGrid.ActiveCell.Row.Tag as ClashGroup;
                    if (clashGroup != null && mCurrentClashJob != null)
                    {
                        // When the model text is non-empty, the group joins the job; the Contains
                        // check stops it from being added twice. The group then takes the
                        // identifier of the selected list item, not the displayed name. An empty
                        // model on a row other than the add row shows a message and sets e.Cancel,
                        // which keeps the cell in edit mode.
                        if (mSelectionGroupsGrid.ActiveCell.Row.Cells[SelectionGroupModelColumnKey].Text.Trim().Length > 0)
                        {
                            if (!mCurrentClashJob.SelectionGroups.Contains(clashGroup))
                            {
                                mCurrentClashJob.SelectionGroups.Add(clashGroup);
                            }
                            String clashModelIdentifier = mSelectionGroupsGrid.ActiveCell.ValueListResolved.GetValue(mSelectionGroupsGrid.ActiveCell.ValueListResolved.SelectedItemIndex).ToString();
                            if (!string.IsNullOrEmpty(clashModelIdentifier))
                            {
                                clashGroup.ModelIdentifier = clashModelIdentifier;
                            }
                            StruWalkerControl.ChangesMade = true;
                        }
                        else if (!mSelectionGroupsGrid.ActiveCell.Row.IsAddRow)
                        {
                            MessageBox.Show(StruCadErrorStrings.SelectionModelLengthError, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            e.Cancel = true;
                        }
                    }
                }
                else if (mSelectionGroupsGrid.ActiveCell.Column.Key == SelectionGroupSelectionColumnKey)
                {
                    ClashGroup clashGroup = mSelectionGroupsGrid.ActiveCell.Row.Tag as ClashGroup;
                    // Changes nothing when the cell is empty, when no item is selected, or when
                    // the selected item has a null value such as the new-set entry.
                    if (clashGroup != null && mCurrentClashJob != null && mSelectionGroupsGrid.ActiveCell.Value != null && mSelectionGroupsGrid.ActiveCell.ValueListResolved.SelectedItemIndex >= 0 && mSelectionGroupsGrid.ActiveCell.ValueListResolved.GetValue(mSelectionGroupsGrid.ActiveCell.ValueListResolved.SelectedItemIndex) != null)
                    {
                        // SelectionSet is the default because set entries carry string values with
                        // the caption prefix. Any other value is one of the enum values added by
                        // PopulateSelectionGroupTypeCell and is cast back to the enum.
                        ClashGroup.SelectionGroupType selectionGroupType = ClashGroup.SelectionGroupType.SelectionSet;
                        string selectionItemString = mSelectionGroupsGrid.ActiveCell.ValueListResolved.GetValue(mSelectionGroupsGrid.ActiveCell.ValueListResolved.SelectedItemIndex).ToString();
                        if (!selectionItemString.StartsWith(StruCadSystemStrings.SelectionSetCaption))
                        {
                            selectionGroupType = (ClashGroup.SelectionGroupType)mSelectionGroupsGrid.ActiveCell.ValueListResolved.GetValue(mSelectionGroupsGrid.ActiveCell.ValueListResolved.SelectedItemIndex);
                        }
                        clashGroup.GroupType = selectionGroupType;
                        if (selectionGroupType == ClashGroup.SelectionGroupType.SelectionSet)
                        {
                            // Removes the "caption + space" prefix from the shown text to recover
                            // the set name, so "<SelectionSetCaption> Beams" becomes "Beams". An
                            // empty result keeps the previous SelectionKey.
                            string selectionKey = mSelectionGroupsGrid.ActiveCell.Text.Replace(StruCadSystemStrings.SelectionSetCaption + " ", "");
                            if (!string.IsNullOrEmpty(selectionKey))
                            {
                                clashGroup.SelectionKey = selectionKey;
                            }
                        }
                    }
                }
                else if (mSelectionGroupsGrid.ActiveCell.Column.Key == SelectionGroupSelfClashColumnKey)
                {
                    ClashGroup clashGroup = mSelectionGroupsGrid.ActiveCell.Row.Tag as ClashGroup;
                    if (clashGroup != null && mCurrentClashJob != null && mSelectionGroupsGrid.ActiveCell.Value != null)
                    {
                        clashGroup.SelfClash = (bool)mSelectionGroupsGrid.ActiveCell.ValueListResolved.GetValue(mSelectionGroupsGrid.ActiveCell.ValueListResolved.SelectedItemIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on each edit while the cell is still being edited, before BeforeExitEditMode. The
        /// group comes from the active cell's row, and nothing happens while no job is current.
        /// </summary>
        private void SelectionGroupsGrid_CellChange(object sender, CellEventArgs e)
        {
            ClashGroup clashGroup = mSelectionGroupsGrid.ActiveCell.Row.Tag as ClashGroup;
            if (clashGroup != null && mCurrentClashJob != null)
            {
                if (e.Cell.Column.Key == SelectionGroupModelColumnKey)
                {
                    // The model identifier is stored first. Then, if the model text is non-empty,
                    // a group new to the job is added and job tool enablement is refreshed. The
                    // selection list is always rebuilt at the end because selection sets are
                    // filtered by model.
                    String clashModelIdentifier = mSelectionGroupsGrid.ActiveCell.ValueListResolved.GetValue(mSelectionGroupsGrid.ActiveCell.ValueListResolved.SelectedItemIndex).ToString();
                    if (!string.IsNullOrEmpty(clashModelIdentifier))
                    {
                        clashGroup.ModelIdentifier = clashModelIdentifier;
                    }
                    if (mSelectionGroupsGrid.ActiveCell.Row.Cells[SelectionGroupModelColumnKey].Text.Trim().Length > 0)
                    {
                        if (!mCurrentClashJob.SelectionGroups.Contains(clashGroup))
                        {
                            mCurrentClashJob.SelectionGroups.Add(clashGroup);
                            UpdateJobToolEnable(new List<ClashJob> { mCurrentClashJob });
                        }
                        StruWalkerControl.ChangesMade = true;
                    }
                    PopulateSelectionGroupTypeCell(mSelectionGroupsGrid.ActiveCell.Row, clashGroup);
                }
                else if (e.Cell.Column.Key == SelectionGroupSelectionColumnKey)
                {
                    UltraGridCell valueCell = e.Cell.Row.Cells[SelectionGroupValueColumnKey];
                    // Uses the same type decoding as BeforeExitEditMode. AttributeValue makes the
                    // value cell a button and restores "key = value" when a value already exists.
                    // Other types turn it back into a plain, empty cell, and SelectionSet also
                    // stores the stripped set name as SelectionKey.
                    if (e.Cell.ValueListResolved.SelectedItemIndex != -1 && e.Cell.ValueListResolved.GetValue(e.Cell.ValueListResolved.SelectedItemIndex) != null)
                    {
                        ClashGroup.SelectionGroupType selectionGroupType = ClashGroup.SelectionGroupType.SelectionSet;
                        string selectionItemString = e.Cell.ValueListResolved.GetValue(e.Cell.ValueListResolved.SelectedItemIndex).ToString();
                        if (!selectionItemString.StartsWith(StruCadSystemStrings.SelectionSetCaption))
                        {
                            selectionGroupType = (ClashGroup.SelectionGroupType)e.Cell.ValueListResolved.GetValue(e.Cell.ValueListResolved.SelectedItemIndex);
                        }
                        if (selectionGroupType == ClashGroup.SelectionGroupType.AttributeValue)
                        {
                            valueCell.Style = ColumnStyle.Button;
                            if (!String.IsNullOrEmpty(clashGroup.SelectionValue))
                            {
                                e.Cell.Row.Cells[SelectionGroupValueColumnKey].Value = clashGroup.SelectionKey + " = " + clashGroup.SelectionValue;
                            }
                        }
                        else
                        {
                            valueCell.Style = ColumnStyle.Default;
                            valueCell.Value = String.Empty;
                            if (selectionGroupType == ClashGroup.SelectionGroupType.SelectionSet)
                            {
                                string selectionKey = e.Cell.Text.Replace(StruCadSystemStrings.SelectionSetCaption + " ", "");
                                if (!string.IsNullOrEmpty(selectionKey))
                                {
                                    clashGroup.SelectionKey = selectionKey;
                                }
                            }
                        }
                        clashGroup.GroupType = selectionGroupType;
                    }
                    // The new-set entry is found by its text because its value is null. After
                    // CreateNewSelectionSet, refreshing with FireInitializeRow runs InitializeRow
                    // again with the same Tag, which rebuilds the selection list from the
                    // document's current sets.
                    if (e.Cell.ValueListResolved.SelectedItemIndex != -1 && e.Cell.ValueListResolved.GetText(e.Cell.ValueListResolved.SelectedItemIndex) == StruCadSystemStrings.NewSelectionSetCaption)
                    {
                        CreateNewSelectionSet(clashGroup);
                        e.Cell.Row.Refresh(RefreshRow.FireInitializeRow);
                    }
                }
                else if (e.Cell.Column.Key == SelectionGroupSelfClashColumnKey)
                {
                    if (e.Cell.Value != null)
                    {
                        clashGroup.SelfClash = (bool)mSelectionGroupsGrid.ActiveCell.ValueListResolved.GetValue(mSelectionGroupsGrid.ActiveCell.ValueListResolved.SelectedItemIndex);
                    }
                }

                // Marks the document changed for any edit on a row that has a group, whatever the
                // column.
                StruWalkerControl.ChangesMade = true;
            }
        }
        /// <summary>
        /// The grid's own deletion is always cancelled, so rows are removed only through
        /// RemoveClashGroups.
        /// </summary>
        private void SelectionGroupsGrid_BeforeRowsDeleted(object sender, BeforeRowsDeletedEventArgs e)
        {
            RemoveClashGroups();
            e.Cancel = true;
        }
        #endregion

        #region selectionSetTilePanel event handling
        /// <summary>
        /// A tile whose old state was Normal switches to tree mode, and any other transition
        /// switches it to panel mode. Set tool enablement is then recalculated from the active
        /// selection set.
        /// </summary>
        private void SelectionSetTilePanel_TileStateChanged(object sender, TileStateChangedEventArgs e)
        {
            SetSelectionTileControl(e.Tile.Tag as ClashSelection, e.Tile, e.OldState == TileState.Normal ? TileControlMode.Tree : TileControlMode.Panel);
            UpdateSetToolEnable(FindActiveSelectionSet());
        }

        /// <summary>
        /// Tile headers follow the Office 2007 scheme: Blue and Black share one header colour and
        /// every other scheme uses the second colour.
        /// </summary>
        private void Office2007ColorTable_ColorSchemeChanged(object sender, EventArgs e)
        {
            Office2007ColorScheme colorScheme = Office2007ColorTable.ColorScheme;
            foreach (UltraTile ultraTile in mSelectionSetTilePanel.Tiles)
            {
                if (colorScheme == Office2007ColorScheme.Blue || colorScheme == Office2007ColorScheme.Black)
                {
                    ultraTile.Settings.HeaderAppearance.BackColor = Constants.UserInterface.Office2007BlueBackColour;
                }
                else
                {
                    ultraTile.Settings.HeaderAppearance.BackColor = Constants.UserInterface.Office2007SilverBlackBackColour;
                }
            }
        }
        #endregion

        #region mouse in and mouse out
        /// <summary>
        /// The element under the mouse may be a cell or text inside a row, so the code walks up to
        /// the enclosing RowUIElement to reach the grid row. Elements outside any row are ignored.
        /// The leave handler below does the same with false.
        /// </summary>
        private void SelectionGroupsGrid_MouseEnterElement(object sender, UIElementEventArgs e)
        {
            RowUIElement elementContainingMouse = e.Element as RowUIElement;
            if (elementContainingMouse == null) elementContainingMouse = e.Element.GetAncestor(typeof(RowUIElement)) as RowUIElement;

            if (elementContainingMouse != null)
            {
                UltraGridRow gridRow = elementContainingMouse.GetContext(typeof(UltraGridRow)) as UltraGridRow;
                EnterExitSelectionGroup(gridRow, true);
            }
        }

        private void SelectionGroupsGrid_MouseLeaveElement(object sender, UIElementEventArgs e)
        {
            RowUIElement elementContainingMouse = e.Element as RowUIElement;
            if (elementContainingMouse == null) elementContainingMouse = e.Element.GetAncestor(typeof(RowUIElement)) as RowUIElement;

            if (elementContainingMouse != null)
            {
                UltraGridRow gridRow = elementContainingMouse.GetContext(typeof(UltraGridRow)) as UltraGridRow;
                EnterExitSelectionGroup(gridRow, false);
            }
        }

        /// <summary>
        /// Only node text elements react. The node is found by hit-testing the top-left corner of
        /// the text element's rectangle, and nodes without a Tag are ignored. The 3D view is
        /// repainted only when EnterExitSelectionSetItem returns true.
        /// </summary>
        private void SelectionSetTree_MouseEnterElement(object sender, UIElementEventArgs e)
        {
            UltraTree tree = sender as UltraTree;
            if (tree != null)
            {
                NodeTextUIElement elementContainingMouse = e.Element as NodeTextUIElement;
                if (elementContainingMouse != null)
                {
                    Point pointInTree = new Point(elementContainingMouse.Rect.X, elementContainingMouse.Rect.Y);
                    UltraTreeNode nodeContainingMouse = tree.GetNodeFromPoint(pointInTree);
                    if (nodeContainingMouse != null && nodeContainingMouse.Tag != null)
                    {
                        if (EnterExitSelectionSetItem(nodeContainingMouse, true))
                        {
                            StruWalkerControl.View3DControl.Invalidate();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the enter handler with false, so a node's hover state is cleared when the mouse
        /// leaves its text.
        /// </summary>
        private void SelectionSetTree_MouseLeaveElement(object sender, UIElementEventArgs e)
        {
            UltraTree tree = sender as UltraTree;
            if (tree != null)
            {
                NodeTextUIElement elementContainingMouse = e.Element as NodeTextUIElement;
                if (elementContainingMouse != null)
                {
                    Point pointInTree = new Point(elementContainingMouse.Rect.X, elementContainingMouse.Rect.Y);
                    UltraTreeNode nodeContainingMouse = tree.GetNodeFromPoint(pointInTree);
                    if (nodeContainingMouse != null && nodeContainingMouse.Tag != null)
                    {
                        if (EnterExitSelectionSetItem(nodeContainingMouse, false))
                        {
                            StruWalkerControl.View3DControl.Invalidate();
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Handles right clicks only, on tagged nodes. With one node already selected, that
        /// selection is replaced by the clicked node. With none or several selected, the clicked
        /// node is added, which keeps a multi-selection intact for the popup menu. The menu opens
        /// at the screen cursor position, and only if the toolbar defines it.
        /// </summary>
        private void SelectionSetTree_Click(object sender, EventArgs e)
        {
            MouseEventArgs mouseEvent = e as MouseEventArgs;
            if (mouseEvent != null && sender is ACUltraTree && mouseEvent.Button == MouseButtons.Right)
            {
                ACUltraTree tree = sender as ACUltraTree;
                UltraTreeNode node = tree.GetNodeFromPoint(mouseEvent.X, mouseEvent.Y);
                if (node != null && node.Tag != null)
                {
                    if (tree.SelectedNodes.Count == 1)
                    {
                        tree.SelectedNodes.Clear();
                    }
                    node.Selected = true;
                    PopupMenuTool popupMenu = mClashToolbarsManager.Tools["SetItemPopupMenu"] as PopupMenuTool;
                    if (popupMenu != null)
                    {
                        mClashToolbarsManager.ShowPopup("SetItemPopupMenu", Cursor.Position);
                    }
                }
            }
        }
        #region ClashJob helpers

        /// <summary>
        /// Progress from a running job updates the grid row whose Tag is that job; a job with no
        /// row is ignored. Progress is a truncated percentage, so 25 of 200 gives 12.5, stored as
        /// 12.
        /// </summary>
        public void ClashJobProgressEvent(object sender, ProgressEventArgs e)
        {
            ClashJob clashJob = sender as ClashJob;
            UltraGridRow clashRow = null;
            if (clashJob != null)
            {
                foreach (UltraGridRow row in mJobGrid.Rows.GetRowEnumerator(GridRowType.DataRow, null, null))
                {
                    if (row.Tag as ClashJob == clashJob)
                    {
                        clashRow = row;
                        break;
                    }
                }
                if (clashRow != null)
                {
                    clashJob.Progress = (int)(((double)e.CurrentValue / (double)e.CurrentTotalValue) * 100);
                    // Phase numbers select the status caption: 0 is initialising, 1 is calculating
                    // objects, 2 is minimum distance and 3 is clash. Any other phase passes an
                    // empty prefix to FindClashStatusText.
                    if (e.Phase == 0)
                    {
                        clashRow.Cells[ClashJobStatusColumnKey].Value = FindClashStatusText(clashJob, StruCadSystemStrings.InitialisingCaption + " ");
                    }
                    else if (e.Phase == 1)
                    {
                        clashRow.Cells[ClashJobStatusColumnKey].Value = FindClashStatusText(clashJob, StruCadSystemStrings.CalculatingObjectsCaption + " ");
                    }
                    else if (e.Phase == 3)
                    {
                        clashRow.Cells[ClashJobStatusColumnKey].Value = FindClashStatusText(clashJob, StruCadSystemStrings.ClashCaption + " ");
                    }
                    else if (e.Phase == 2)
                    {
                        clashRow.Cells[ClashJobStatusColumnKey].Value = FindClashStatusText(clashJob, StruCadSystemStrings.MinimumDistanceCalculatingCaption + " ");
                    }
                    else
                    {
                        clashRow.Cells[ClashJobStatusColumnKey].Value = FindClashStatusText(clashJob, string.Empty);
                    }
                    // Commits the status cell value written above to the row.
                    clashRow.Update();
                }
            }
        }

        /// <summary>
        /// The loop does not break, so rowCount ends as the total number of data rows while
        /// clashRow records the job's row. For an active job, the results tab is shown and
        /// repopulated if it is already selected or if this is the only job row.
        /// </summary>
        public void ClashJobCompleteEvent(object sender, EventArgs e)
        {
            ClashJob clashJob = sender as ClashJob;
            UltraGridRow clashRow = null;
            if (clashJob != null)
            {
                int rowCount = 0;
                foreach (UltraGridRow row in mJobGrid.Rows.GetRowEnumerator(GridRowType.DataRow, null, null))
                {
                    if (row.Tag as ClashJob == clashJob)
                    {
                        clashRow = row;
                    }
                    rowCount++;
                }
                if (clashRow != null)
                {
                    clashRow.Cells[ClashJobTotalColumnKey].Value = clashJob.Results.Count;
                    clashRow.Cells[ClashJobResultWarningColumnKey].Value = CreateJobWarningsText(clashJob);
                    if (clashJob.Active)
                    {
                        if (mClashToolTabControl.SelectedTab.Key == "ClashResults" || rowCount == 1)
                        {
                            SwitchToResultsTab();
                            PopulateClashResults(SelectedClashJobs);
                        }
                    }
                }
                // These refreshes and the ChangesMade flag run for any completed ClashJob, even
                // when no grid row matched it.
                StruWalkerForm.ClashJobsChanged();
                StruWalkerForm.ShowClashes();
                StruWalkerControl.View3DControl.Invalidate();
                UpdateJobToolEnable(SelectedClashJobs);
                StruWalkerControl.ChangesMade = true;
            }
        }

        #endregion

        #endregion
    }
}
