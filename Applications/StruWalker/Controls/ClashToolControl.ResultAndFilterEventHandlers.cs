using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using TALLENEX.Applications.StruWalker.Controls.Clash;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using UltraGrid = Infragistics.Win.UltraWinGrid.UltraGrid;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
using TALLENEX.Shared.StruCad;
using Infragistics.Win.UltraWinEditors;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.DatabaseAccess;

namespace TALLENEX.Applications.StruWalker.Controls
{
	/// <summary>
	/// The clash tool control of the Tools panel.
	/// </summary>
	public partial class ClashToolControl : BaseToolControl
	{
		#region Event Handlers

		/// <summary>
		/// Handles <see cref="UltraGrid.AfterSelectChange"/> event of <see cref="mJobGrid"/>.
		/// </summary>
		/// <param name="sender"><see cref="mJobGrid"/>'s UltraGrid object.</param>
		/// <param name="e">An <see cref="AfterSelectChangeEventArgs"/> object that contains the event data.</param>
		private void JobGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
		{
			// Every tagged job is collected, not just selected ones. Active mirrors the row's
			// selection, so deselected jobs become inactive.
			List<ClashJob> activeJobs = new List<ClashJob>();
			ClashJob clashJob;

			// Passing null bands enumerates data rows in all bands.
			foreach (UltraGridRow row in mJobGrid.Rows.GetRowEnumerator(GridRowType.DataRow, null, null))
			{
				clashJob = row.Tag as ClashJob;
				if (clashJob != null)
				{
					clashJob.Active = row.Selected;
					activeJobs.Add(clashJob);
				}
			}

			UpdateJobToolEnable(activeJobs);
			StruWalkerControl.View3DControl.Invalidate();
		}

		/// <summary>
		/// Handles <see cref="UltraGrid.ClickCell"/> event of <see cref="mJobGrid"/>.
		/// </summary>
		/// <param name="sender"><see cref="mJobGrid"/>'s UltraGrid object.</param>
		/// <param name="e">An <see cref="ClickCellEventArgs"/> object that contains the event data.</param>
		private void JobGrid_ClickCell(object sender, ClickCellEventArgs e)
		{
			ClashJob clashJob = e.Cell.Row.Tag as ClashJob;
			if (null != clashJob)
			{
				// Jobs whose name starts with the system clashes caption, and locked jobs, are
				// selected again on click. A click cannot toggle them off.
				if (clashJob.Name.StartsWith(StruCadSystemStrings.StruCadClashesCaption) || clashJob.Locked)
				{
					e.Cell.Row.Selected = true;
				}
			}
		}

		/// <summary>
		/// Handles <see cref="UltraGrid.AfterSelectChange"/> event of <see cref="mClashResultsGrid"/>.
		/// </summary>
		/// <param name="sender"><see cref="mClashResultsGrid"/>'s UltraGrid object.</param>
		/// <param name="e">An <see cref="AfterSelectChangeEventArgs"/> object that contains the event data.</param>
		private void ClashResultsGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
		{
			foreach (UltraGridRow row in mClashResultsGrid.Rows.GetRowEnumerator(GridRowType.DataRow, null, null))
			{
				ClashResult clashResult = row.ListObject as ClashResult;
				if (null != clashResult)
				{
					// Each result's Selected flag is synchronised with the grid so the 3D view can
					// draw the selection.
					clashResult.Selected = mClashResultsGrid.Selected.Rows.Contains(row);
				}
			}

			// A viewpoint is only restored for a single selection. Selecting several results keeps
			// the current view.
			if (mClashResultsGrid.Selected.Rows.Count == 1)
			{
				ClashResult clashResult = mClashResultsGrid.Selected.Rows[0].ListObject as ClashResult;
				// Results without a viewpoint identifier are skipped.
				if (null != clashResult && !string.IsNullOrEmpty(clashResult.ViewpointIdentifier))
				{
					FindRestoreClashViewpoint(clashResult);
				}
			}

			StruWalkerControl.View3DControl.Invalidate();
		}

		/// <summary>
		/// Handles <see cref="UltraGrid.AfterCellUpdate"/> event of <see cref="mClashResultsGrid"/>.
		/// </summary>
		/// <param name="sender"><see cref="mClashResultsGrid"/>'s UltraGrid object.</param>
		/// <param name="e">An <see cref="CellEventArgs"/> object that contains the event data.</param>
		private void ClashResultsGrid_AfterCellUpdate(object sender, CellEventArgs e)
		{
			StruWalkerControl.View3DControl.Invalidate();
		}

		/// <summary>
		/// Handles <see cref="UltraGrid.MouseEnterElement"/> event of <see cref="mClashResultsGrid"/>.
		/// </summary>
		/// <param name="sender"><see cref="mClashResultsGrid"/>'s UltraGrid object.</param>
		/// <param name="e">An <see cref="UIElementEventArgs"/> object that contains the event data.</param>
		private void ClashResultsGrid_MouseEnterElement(object sender, UIElementEventArgs e)
		{
			// unhighlight ALL entities
			this.StruWalkerControl.StruWalkerDocument.Models.SelectMany(model => model.Entities)
				.ToList()
				.ForEach(entity => entity.Highlighted = false);

			UIElement uiElement = e.Element as RowUIElement;
			if (null == uiElement)
			{
				// The event can come from a cell or another child element, so walk up to the row
				// element.
				uiElement = e.Element.GetAncestor(typeof (RowUIElement));
			}

			if (null != uiElement)
			{
				UltraGridRow row = uiElement.GetContext(typeof (UltraGridRow)) as UltraGridRow;
				EnterExitClashResult(row, true);
			}
		}

		/// <summary>
		/// Handles <see cref="UltraGrid.MouseLeaveElement"/> event of <see cref="mClashResultsGrid"/>.
		/// </summary>
		/// <param name="sender"><see cref="mClashResultsGrid"/>'s UltraGrid object.</param>
		/// <param name="e">An <see cref="UIElementEventArgs"/> object that contains the event data.</param>
		private void ClashResultsGrid_MouseLeaveElement(object sender, UIElementEventArgs e)
		{
			UIElement uiElement = e.Element as RowUIElement;
			if (null == uiElement)
			{
				uiElement = e.Element.GetAncestor(typeof(RowUIElement));
			}

			if (null != uiElement)
			{
				UltraGridRow row = uiElement.GetContext(typeof(UltraGridRow)) as UltraGridRow;
				EnterExitClashResult(row, false);
			}
		}

		/// <summary>
		/// Handles the selection change event of <see cref="mColourClashStatusComboEditor"/>.
		/// </summary>
		/// <param name="sender"><see cref="mColourClashStatusComboEditor"/> object.</param>
		/// <param name="e">An <see cref="EventArgs"/> object that contains the event data.</param>
		private void ColourClashStatusComboEditor_SelectionChanged(object sender, EventArgs e)
		{
			if ((mColourClashStatusComboEditor.Value != null) && (mColourClashStatusComboEditor.Value is Clash.ClashResult.ResultStatus) &&
						mCurrentClashJob != null)
			{
				Clash.ClashResult.ResultStatus resultStatus = (Clash.ClashResult.ResultStatus)mColourClashStatusComboEditor.Value;
				// Update drop-down image.
				AssignColourPickerDropDownImage(resultStatus);
			}
		}

		/// <summary>
		/// Handles the dropping down event of the colour picker drop-down button.
		/// </summary>
		/// <param name="sender">The drop-down button object.</param>
		/// <param name="e">A cancel event args object that contains the event data.</param>
		private void ColourPickerDropDownButton_DroppingDown(object sender, System.ComponentModel.CancelEventArgs e)
		{
			PopupColorPickerTool popupColourPicker = mClashToolbarsManager.Tools["ClashStatusColourPicker"] as PopupColorPickerTool;
			// Reset the selected colour without raising the value changed handler.
			popupColourPicker.ToolValueChanged -= new ToolEventHandler(ClashStatusColourPicker_ToolValueChanged);
			popupColourPicker.ResetSelectedColor();
			// Reattach so a colour the user picks is stored again.
			popupColourPicker.ToolValueChanged += new ToolEventHandler(ClashStatusColourPicker_ToolValueChanged);
		}

		/// <summary>
		/// Handles <see cref="PopupColorPickerTool.ToolValueChanged"/> event of <see cref="ClashStatusColourPicker"/>.
		/// </summary>
		/// <param name="sender"><see cref="ClashStatusColourPicker"/>'s PopupColorPickerTool object.</param>
		/// <param name="e">An <see cref="ToolEventArgs"/> object that contains the event data.</param>
		private void ClashStatusColourPicker_ToolValueChanged(object sender, ToolEventArgs e)
		{
			if ((mColourClashStatusComboEditor.Value != null) && (mColourClashStatusComboEditor.Value is Clash.ClashResult.ResultStatus) &&
						mCurrentClashJob != null)
			{
				Clash.ClashResult.ResultStatus resultStatus = (Clash.ClashResult.ResultStatus)mColourClashStatusComboEditor.Value;
				PopupColorPickerTool popupColourPicker = e.Tool as PopupColorPickerTool;
				mCurrentClashJob.ClashStatusColours[resultStatus] = popupColourPicker.SelectedColor;
				// Update drop-down image.
				AssignColourPickerDropDownImage(resultStatus);
			}
		}

		#region Clash Result DataSource events

		/// <summary>
		/// Handles <see cref="UltraGrid.CellChange"/> event of <see cref="mClashResultsGrid"/>.
		/// </summary>
		/// <param name="sender"><see cref="mClashResultsGrid"/>'s UltraGrid object.</param>
		/// <param name="e">An <see cref="CellEventArgs"/> object that contains the event data.</param>
		private void ClashResultsGrid_CellChange(object sender, CellEventArgs e)
		{
			// Only the status, visible and notes columns are pushed to the result as the user
			// types. Other columns are left to the grid's normal binding.
			if ((e.Cell.Column.Key == ClashResultStatusTextColumnKey)
				|| (e.Cell.Column.Key == ClashResultVisibleTextColumnKey)
				|| (e.Cell.Column.Key == ClashResultNotesColumnKey))
			{
				ClashResult clashResult = e.Cell.Row.ListObject as ClashResult;
				if (null != clashResult)
				{
					if (e.Cell.Column.Key == ClashResultStatusTextColumnKey)
					{
						clashResult.StatusText = e.Cell.Text;
					}
					else if (e.Cell.Column.Key == ClashResultVisibleTextColumnKey)
					{
						clashResult.VisibleText = e.Cell.Text;
					}
					else if (e.Cell.Column.Key == ClashResultNotesColumnKey)
					{
						clashResult.Notes = e.Cell.Text;
					}

					StruWalkerControl.View3DControl.Invalidate();

					// Commit the row so the bound list sees the change straight away.
					e.Cell.Row.Update();
				}
			}
		}

		/// <summary>
		/// Handles <see cref="UltraGrid.ClickCellButton"/> event of <see cref="mClashResultsGrid"/>.
		/// </summary>
		/// <param name="sender"><see cref="mClashResultsGrid"/>'s UltraGrid object.</param>
		/// <param name="e">An <see cref="CellEventArgs"/> object that contains the event data.</param>
		private void ClashResultsGrid_ClickCellButton(object sender, CellEventArgs e)
		{
			if (e.Cell.Column.Key == ClashResultViewpointTextColumnKey)
			{
				ClashResult clashResult = e.Cell.Row.ListObject as ClashResult;
				if (null != clashResult)
				{
					FindRestoreClashViewpoint(clashResult);
				}
			}
		}

		#endregion

		#region Tool Panel Event Handlers

		/// <summary>
		/// Handles <see cref="StruWalkerControl.ModelChanged"/> event of a <see cref="StruWalkerControl"/>.
		/// </summary>
		/// <param name="sender"><see cref="StruWalkerControl"/> object.</param>
		/// <param name="e">An <see cref="EventArgs"/> object that contains the event data.</param>
		private void StruWalkerControl_ModelChanged(object sender, EventArgs e)
		{
			// Take the new document's jobs before repopulating, so the grids bind to the current
			// model.
			mClashJobs = this.StruWalkerControl.StruWalkerDocument.ClashJobs;

			PopulateClashJobs();

			mClashToolTabControl.SelectedTab = mClashToolTabControl.Tabs["ClashJobs"];

		}

		#endregion

		#region Clash Selection Event Handlers

		/// <summary>
		/// Handles <see cref="SelectionGroupsGrid"/>'s <see cref="UltraGrid.AfterSelectChange"/> event handler.
		/// </summary>
		/// <param name="sender"><see cref="SelectionGroupsGrid"/>'s UltraGrid object.</param>
		/// <param name="e">An <see cref="AfterSelectChangeEventArgs"/> object that contains the event data.</param>
		private void SelectionGroupsGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
		{
			UpdateGroupAddRemoveToolEnable();
		}

		/// <summary>
		/// Handles <see cref="StruWalkerControl"/>'s <see cref="StruWalkerControl.SelectionChangedEvent"/> event handler.
		/// </summary>
		/// <param name="sender"><see cref="StruWalkerControl"/> object.</param>
		/// <param name="e">An <see cref="EventArgs"/> object that contains the event data.</param>
		private void StruWalkerControl_SelectionChangedEvent(object sender, EventArgs e)
		{
			UpdateSetToolEnable(FindActiveSelectionSet());
		}

		/// <summary>
		/// Handles <see cref="SelectionSetTree"/>'s <see cref="UltraTree.AfterSelect"/> event handler.
		/// </summary>
		/// <param name="sender"><see cref="SelectionSetTree"/>'s UltraTree object.</param>
		/// <param name="e">An <see cref="SelectEventArgs"/> object that contains the event data.</param>
		private void SelectionSetTree_AfterSelect(object sender, SelectEventArgs e)
		{
			UpdateSetToolEnable(FindActiveSelectionSet());
		}
		
		#endregion

		/// <summary>
		/// Handles the folder picker editor button's click event.
		/// </summary>
		/// <param name="sender">The folder picker editor button's owner object.</param>
		/// <param name="e">An <see cref="EditorButtonEventArgs"/> object that contains the event data.</param>
		private void FolderPickerButton_Click(object sender, EditorButtonEventArgs e)
		{
			using (FolderBrowserDialog folderBrowser = new FolderBrowserDialog())
			{
				if (!string.IsNullOrEmpty(mExclusionFolderTextBox.Text))
				{
					folderBrowser.SelectedPath = mExclusionFolderTextBox.Text;
				}
				if (folderBrowser.ShowDialog(this) == DialogResult.OK)
				{
					mExclusionFolderTextBox.Text = folderBrowser.SelectedPath;
				}
			}
		}

		/// <summary>
		/// Handles the text changed event of <see cref="mExclusionFolderTextBox"/>.
		/// </summary>
		/// <param name="sender">The mExclusionFolderTextBox object.</param>
		/// <param name="e">An <see cref="EventArgs"/> object that contains the event data.</param>
		private void ExclusionFolderTextBox_TextChanged(object sender, EventArgs e)
		{
			// if file exists, re-enable use exclude files check box
			if (!string.IsNullOrEmpty(mExclusionFolderTextBox.Text) && (SelectedClashJobs.Count == 1))
			{
				// The checkbox is disabled first and re-enabled only if exclude files are found in
				// the typed folder. A folder without them leaves it disabled.
				mUseExcludeFilesCheckBox.Enabled = false;
				if (ClashBusinessLogic.FindClashExcludeFiles(mExclusionFolderTextBox.Text))
				{
					mUseExcludeFilesCheckBox.Enabled = true;
				}

				// Job settings change only while mFiltersChanged is set. Setting it to a pair of
				// the current job and true marks that job's filters as changed.
				if (mFiltersChanged != null)
				{
					mFiltersChanged = new Pair<ClashJob, bool>(mCurrentClashJob, true);
					mCurrentClashJob.ExclusionFilesFolderPath = mExclusionFolderTextBox.Text;
				}
			}
		}

		/// <summary>
		/// Handles the checked changed event of <see cref="mUseExcludeFilesCheckBox"/>.
		/// </summary>
		/// <param name="sender">The mUseExcludeFilesCheckBox object.</param>
		/// <param name="e">An <see cref="EventArgs"/> object that contains the event data.</param>
		private void UseExcludeFilesCheckBox_CheckedChanged(object sender, EventArgs e)
		{

			if (mFiltersChanged != null)
			{
				mFiltersChanged = new Pair<ClashJob, bool>(mCurrentClashJob, true);
				mCurrentClashJob.UseStruCadExcludeFiles = mUseExcludeFilesCheckBox.Checked;
			}
		}
		#endregion

		void JobGrid_AfterRowInsert(object sender, RowEventArgs e)
		{
			// only allow 1 new job
			IEnumerable<ClashJob> newJobs = mClashJobs.Where(new Func<ClashJob, bool>((ClashJob job) =>
				{
					return job.New;
				})).ToList();
			// The first new row is only auto-selected when exactly one job is flagged New. With
			// zero or several new jobs, nothing is selected and the New flags are left as they
			// are.
			if (newJobs.Count() == 1)
			{
				ClashJob newClashJob;
				foreach (UltraGridRow row in mJobGrid.Rows.GetRowEnumerator(GridRowType.DataRow, null, null))
				{
					newClashJob = row.Tag as ClashJob;
					if (newClashJob != null)
					{
						// The new jobs are taken once before the loop, so clearing New below does
						// not change the match.
						if (newClashJob == newJobs.ElementAt(0))
						{
							row.Selected = true;
							newClashJob.Active = true;
							row.Activate();
						}
						// New is cleared on every tagged job, so the next insert finds only the
						// job just added.
						newClashJob.New = false;
					}
				}
			}
		}

		void FiltersGrid_InitializeRow(object sender, InitializeRowEventArgs e)
		{
			// No filter work is done in the designer or when no job is current.
			if (base.DesignMode == false && mCurrentClashJob != null)
			{
				ClashFilter clashFilter;
				UltraGridCell attributeValueCell;

				// if we've added are adding a new row, it'll have a null Tag value, so associate a ClashFilter object.
				if (e.Row.Tag == null)
				{
					// A row without a Tag is matched to the current job's filter by the text of
					// its identifier cell. If no filter matches, the row gets a new ClashFilter.
					// That filter is not added to the job's Filters here; BeforeExitEditMode adds
					// it once an attribute is picked.
					e.Row.Tag = mCurrentClashJob.Filters.Find(filter => filter.Identifier == e.Row.Cells[FilterIdentifierColumnKey].Text);
					if (e.Row.Tag == null)
					{
						e.Row.Tag = new ClashFilter();
					}
				}

				clashFilter = e.Row.Tag as ClashFilter;
				if (null != clashFilter)
				{
					attributeValueCell = e.Row.Cells[FilterAttributeColumnKey];
					// Plain text by default. The cell only becomes a drop-down when the attribute
					// map has entries.
					attributeValueCell.CellDisplayStyle = CellDisplayStyle.PlainText;

					// If atribute map is not null, create a list of attributes to populate in the cell.
					if (mFilterAttributeMap != null && mFilterAttributeMap.Count > 0)
					{
						Infragistics.Win.ValueList attributes = new Infragistics.Win.ValueList();
						foreach (String key in mFilterAttributeMap.Keys)
						{
							string attrName = null;
							AttributeDefinition attributeDefinition = mFilterAttributeMap[key].Key;
							// The length must be over 3 so that Substring(0, 3) cannot throw. A
							// key of exactly three characters falls through to Name. For example,
							// "EUA1" takes the "EUA" branch, but "EUA" alone does not.
							if (attributeDefinition.Key != null && attributeDefinition.Key.Length > 3)
							{
								if (attributeDefinition.Key.Substring(0, 3) == "EUA")
								{
									attrName = attributeDefinition.Name;
								}
								else if (SystemStringHandler.StringExists(attributeDefinition.Key + "Caption"))
								{
									string caption = SystemStringHandler.GetString(attributeDefinition.Key + "Caption");
									if (ProductData.Initialised)
									{
										caption = StringExtensions.Replace(caption, "bim-review", ProductData.ProductName, StringComparison.InvariantCultureIgnoreCase);
									}
									attrName = caption;
								}
								else
								{
									attrName = attributeDefinition.Name;
								}
							}
							else
							{
								attrName = attributeDefinition.Name;
							}
							// Each item's data value is the map entry itself, a KeyValuePair of
							// definition and model. CellChange and BeforeExitEditMode cast the
							// selected value back to that pair.
							attributes.ValueListItems.Add(mFilterAttributeMap[key], GetAttributeKeyPlusType(clashFilter.Source, attrName));
						}
						attributeValueCell.ValueList = attributes;
						attributeValueCell.Style = ColumnStyle.DropDownList;
					}
					if (!string.IsNullOrEmpty(clashFilter.AttributeKey))
					{
						string fileAlias = null;

						if (clashFilter.AttributeKey != null && clashFilter.AttributeKey.Length > 3)
						{
							if (clashFilter.AttributeKey.Substring(0, 3) == "EUA")
							{
								fileAlias = clashFilter.AttributeKey;
							}
							else if (SystemStringHandler.StringExists(clashFilter.AttributeKey + "Caption"))
							{
								string caption = SystemStringHandler.GetString(clashFilter.AttributeKey + "Caption");
								if (ProductData.Initialised)
								{
									caption = StringExtensions.Replace(caption, "bim-review", ProductData.ProductName, StringComparison.InvariantCultureIgnoreCase);
								}
								fileAlias = caption;
							}
							else
							{
								fileAlias = clashFilter.AttributeKey;
							}
						}
						else
						{
							fileAlias = clashFilter.AttributeKey;
						}

						// The map is keyed by the real attribute key. The cell shows the aliased
						// name, so the key is checked with one string and displayed with the
						// other.
						string attributeKeyPlusType = GetAttributeKeyPlusType(clashFilter.Source, clashFilter.AttributeKey);
						string displayAttributeKeyPlusType = GetAttributeKeyPlusType(clashFilter.Source, fileAlias);
						// If the stored key is no longer in the map, the attribute cell keeps
						// whatever value it already had.
						if (mFilterAttributeMap.ContainsKey(attributeKeyPlusType))
						{
							attributeValueCell.Value = displayAttributeKeyPlusType;
						}
					}

					PopulateFilterConditionCell(e.Row);
					PopulateFilterValueCell(e.Row, mCurrentClashJob);

					// Commit the values set above so the row is not left pending edit.
					e.Row.Update();
				}
			}
		}

		void FiltersGrid_CellChange(object sender, CellEventArgs e)
		{
			// ActiveCell is used rather than e.Cell, so this assumes the changed cell is the
			// active one.
			ClashFilter clashFilter = mFiltersGrid.ActiveCell.Row.Tag as ClashFilter;
			if ((clashFilter != null) && (mCurrentClashJob != null))
			{
				if (e.Cell.Column.Key == FilterAttributeColumnKey)
				{
					// The cast relies on the value list built in InitializeRow. Without a list or
					// a selected item there is nothing to take yet.
					if ((mFiltersGrid.ActiveCell.ValueListResolved == null) || (mFiltersGrid.ActiveCell.ValueListResolved.SelectedItemIndex < 0))
					{
						return;
					}
					KeyValuePair<AttributeDefinition, StruWalkerModel> entityAttributeMap = (KeyValuePair<AttributeDefinition, StruWalkerModel>)mFiltersGrid.ActiveCell.ValueListResolved.GetValue(
						mFiltersGrid.ActiveCell.ValueListResolved.SelectedItemIndex);

					AttributeDefinition attributeDefinition = entityAttributeMap.Key;

					clashFilter.AttributeKey = attributeDefinition.Name;

					clashFilter.Source = (entityAttributeMap.Value as StruWalkerModel).Source;

					clashFilter.AttributeType = FindSimpleDataType(attributeDefinition.DataType);
					// When the attribute changes, the operator must still suit the new type.
					// Booleans cannot use GreaterThan or LessThan, dates only allow EqualTo, and
					// other types drop StartsWith, Contains and EndsWith. Any such reset clears the value,
					// because the old value may not fit the new type.
					if (clashFilter.AttributeType == ClashFilter.SimpleType.Boolean)
					{
						if ((clashFilter.Operator == ClashFilter.FilterOperator.GreaterThan) ||
							(clashFilter.Operator == ClashFilter.FilterOperator.LessThan))
						{
							clashFilter.Operator = ClashFilter.FilterOperator.Equal;
							clashFilter.FilterValue = null;
							e.Cell.Row.Cells[FilterValueColumnKey].Value = string.Empty;
						}
					}
					else if (clashFilter.AttributeType == ClashFilter.SimpleType.Date)
					{
						if (clashFilter.Operator != ClashFilter.FilterOperator.Equal)
						{
							clashFilter.Operator = ClashFilter.FilterOperator.Equal;
							clashFilter.FilterValue = null;
							e.Cell.Row.Cells[FilterValueColumnKey].Value = string.Empty;
						}
					}
					else
					{
						if ((clashFilter.Operator == ClashFilter.FilterOperator.StartsWith) ||
							(clashFilter.Operator == ClashFilter.FilterOperator.Contains) ||
							(clashFilter.Operator == ClashFilter.FilterOperator.EndsWith))
						{
							clashFilter.Operator = ClashFilter.FilterOperator.Equal;
							clashFilter.FilterValue = null;
							e.Cell.Row.Cells[FilterValueColumnKey].Value = string.Empty;
						}
					}

					// Special case for file aliasing to set the cell rows their attribute key values.
					PopulateFilterConditionCell(e.Cell.Row);
					PopulateFilterValueCell(e.Cell.Row, mCurrentClashJob);


				}
				else if (e.Cell.Column.Key == FilterConditionColumnKey)
				{
					if ((mFiltersGrid.ActiveCell.ValueListResolved == null) || (mFiltersGrid.ActiveCell.ValueListResolved.SelectedItemIndex < 0))
					{
						return;
					}
					ClashFilter.FilterOperator operatorType =
						(ClashFilter.FilterOperator)mFiltersGrid.ActiveCell.ValueListResolved.GetValue(
						mFiltersGrid.ActiveCell.ValueListResolved.SelectedItemIndex);
					clashFilter.Operator = operatorType;
				}
				else if (e.Cell.Column.Key == FilterValueColumnKey)
				{
					// A value is only parsed once an attribute is set, since FindFilterValue needs
					// the filter's type.
					if (!string.IsNullOrEmpty(e.Cell.Row.Cells[FilterAttributeColumnKey].Text))
					{
						object filterValue = FindFilterValue(
							mFiltersGrid.ActiveCell.Text,
							clashFilter);
						// A null result means the text could not be turned into a value. The
						// filter keeps its previous value and the standard checkboxes are not
						// refreshed.
						if (filterValue != null)
						{
							clashFilter.FilterValue = filterValue;
							UpdateStandardFilterCheckboxes(mCurrentClashJob);
						}
					}
				}

				e.Cell.Row.Update();
			}
		}

		void FiltersGrid_BeforeExitEditMode(object sender, BeforeExitEditModeEventArgs e)
		{
			// IsAddRow test is for the An 'Append' Row.
			if (mFiltersGrid.ActiveCell != null)
			{
				ClashFilter clashFilter = mFiltersGrid.ActiveCell.Row.Tag as ClashFilter;
				if ((clashFilter != null) && (mCurrentClashJob != null))
				{
					if (mFiltersGrid.ActiveCell.Column.Key == FilterAttributeColumnKey)
					{
						if (mFiltersGrid.ActiveCell.Row.Cells[FilterAttributeColumnKey].Text.Trim().Length > 0 || mFiltersGrid.ActiveCell.Row.Cells[FilterAttributeColumnKey].Value != null)
						{
							// Nothing is stored until an item from the list is actually selected.
							// Free text alone does not create the filter.
							if (mFiltersGrid.ActiveCell.ValueListResolved.SelectedItemIndex >= 0)
							{
								if (mCurrentClashJob.Filters.Contains(clashFilter) == false)
								{
									// This is where a filter created for a new row joins the job.
									// The Contains check stops the same filter being added on
									// every edit of the attribute cell.
									mCurrentClashJob.Filters.Add(clashFilter);
								}

								KeyValuePair<AttributeDefinition, StruWalkerModel> entityAttributeMap = (KeyValuePair<AttributeDefinition, StruWalkerModel>)mFiltersGrid.ActiveCell.ValueListResolved.GetValue(
									mFiltersGrid.ActiveCell.ValueListResolved.SelectedItemIndex);

								AttributeDefinition attributeDefinition = entityAttributeMap.Key;

								clashFilter.AttributeKey = attributeDefinition.Name;

								clashFilter.Source = (entityAttributeMap.Value as StruWalkerModel).Source;
								
								clashFilter.AttributeType = FindSimpleDataType(attributeDefinition.DataType);

								// Marks the document as modified.
								this.StruWalkerControl.ChangesMade = true;
							}
						}
						else if ((mFiltersGrid.ActiveCell.Row.IsAddRow == false))
						{
							// An existing row may not be left with an empty attribute. The append
							// row is let through so the user can back out of a new row.
							System.Windows.Forms.MessageBox.Show(StruCadErrorStrings.FilterAttributeLengthError, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
							// Cancelling keeps the cell in edit mode until a valid attribute is
							// chosen.
							e.Cancel = true;
						}
					}
					else if (mFiltersGrid.ActiveCell.Column.Key == FilterConditionColumnKey)
					{
						// Guard against a missing list or no selection before casting to an
						// operator.
						if ((mFiltersGrid.ActiveCell.ValueListResolved != null) && (mFiltersGrid.ActiveCell.ValueListResolved.SelectedItemIndex >= 0))
						{
							if (mFiltersGrid.ActiveCell.ValueListResolved.GetValue(
								mFiltersGrid.ActiveCell.ValueListResolved.SelectedItemIndex) != null)
							{
								ClashFilter.FilterOperator operatorType =
									(ClashFilter.FilterOperator)mFiltersGrid.ActiveCell.ValueListResolved.GetValue(
									mFiltersGrid.ActiveCell.ValueListResolved.SelectedItemIndex);
								clashFilter.Operator = operatorType;
							}
						}
					}
					else if (mFiltersGrid.ActiveCell.Column.Key == FilterValueColumnKey)
					{
						// As in CellChange, the value is only parsed once an attribute is chosen.
						if (!string.IsNullOrEmpty(mFiltersGrid.ActiveCell.Row.Cells[FilterAttributeColumnKey].Text))
						{
							object filterValue = FindFilterValue(
								mFiltersGrid.ActiveCell.Text,
								clashFilter);
							if (filterValue != null)
							{
								clashFilter.FilterValue = filterValue;
							}
						}
					}
				}
			}
		}

		void FiltersGrid_BeforeRowsDeleted(object sender, BeforeRowsDeletedEventArgs e)
		{
			RemoveClashFilters();
			// Cancel the grid's own delete so the rows are not removed twice. RemoveClashFilters
			// has already done the removal its own way.
			e.Cancel = true;
		}

		void OmitDummyCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (mCurrentClashJob != null)
			{
				// OmitDummy sets a pair value used to trigger the changes in the clash
				// result control refresh.
				if (mFiltersChanged != null)
				{
					mFiltersChanged = new Pair<ClashJob, bool>(mCurrentClashJob, true);
				}
				// Determine is a dummy filter exists.
				List<string> filterIdentities = HasDummyFilter(mCurrentClashJob);
				bool filtersUpdated = false;
				// If the dummy filter exists and the check box is not checked, then remove the fliter.
				if (filterIdentities.Count > 0)
				{
					if (!mOmitDummyCheckBox.Checked)
					{
						mCurrentClashJob.Filters.RemoveAll(filter => filterIdentities.Contains(filter.Identifier));
						filtersUpdated = true;
					}
				}
				// Otherwise, if it does not exist and the check box is checked mark it.
				else
				{
					if (mOmitDummyCheckBox.Checked)
					{
						filtersUpdated = ClashBusinessLogic.CreateDummyFilter(this.StruWalkerControl.StruWalkerDocument.Models, mCurrentClashJob);
					}
				}

				if (filtersUpdated)
				{
					// The grid is rebuilt from the job so rows match the updated filter list.
					PopulateClashJobFilters(mCurrentClashJob, true);
				}
			}
		}
	}
}
