/*
 * Supports a weld grid with three bands, Assembly above Connection above Weld, where each grid
 * row's UltraDataRow Tag holds the model object behind it: an Assembly, a string array of part ids
 * for a connection, or a Weld. Tool actions (check, fix, weld sizes, part order, batch update) run
 * a worker over the assemblies in the data source and store the resulting ICommand in
 * mCommandManager. They then rebuild the changed assemblies through UpdateAssemblies and raise
 * OnModelChange. Undo and Redo rebuild the assemblies touched by the reversed or replayed command.
 * Filter helpers rewrite conditions before filtering, hide parent rows left without visible welds
 * and count non-OK welds per assembly, while view helpers drive the 3D control.
 */
namespace TALLENEX.Applications.StruWalker.Controls
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Forms;
	using Infragistics.Win;
	using Infragistics.Win.Misc;
	using Infragistics.Win.UltraWinDataSource;
	using Infragistics.Win.UltraWinEditors;
	using Infragistics.Win.UltraWinGrid;
	using Infragistics.Win.UltraWinToolbars;
	using TALLENEX.Applications.StruWalker.Controls;
	using TALLENEX.Applications.StruWalker.Controls.Welding;
	using TALLENEX.Applications.StruWalker.Forms;
	using TALLENEX.Shared.Controls;
	using TALLENEX.Shared.StruCad;
	using TALLENEX.Shared.Utility;
	using TALLENEX.Shared.Utility.Commands;
	using TALLENEX.Shared.Controls.Forms;
	using TALLENEX.Shared.Geometry;

	/// <summary>
	/// Represents a grid displaying the entire model in an assembly oriented outline.
	/// </summary>
	public partial class AssemblyWeldGridControl : ACGridOptionsControl
	{
		#region Methods

		#region Helpers

		/// <summary>
		/// Climbs from the active cell to its Assembly row: one parent up from a Connection row,
		/// two from a Weld row. Returns null when there is no active cell or the band key is none
		/// of the three.
		/// </summary>
		private Assembly GetActiveAssembly()
		{
			if (mGrid.ActiveCell != null)
			{
				UltraGridRow row = null;
				switch (mGrid.ActiveCell.Band.Key)
				{
					case "Assembly":
						row = mGrid.ActiveCell.Row;
						break;
					case "Connection":
						row = mGrid.ActiveCell.Row.ParentRow;
						break;
					case "Weld":
						row = mGrid.ActiveCell.Row.ParentRow.ParentRow;
						break;
				}
				if (row != null)
				{
					UltraDataRow udr = row.ListObject as UltraDataRow;
					return udr.Tag as Assembly;
				}
			}
			return null;
		}

		/// <summary>
		/// Shows edges and faces only for entities whose TopLevelAssembly is in the list and hides
		/// every other entity in all models. When fitToView is false the box is never expanded, so
		/// FitView is reached only through a defined box.
		/// </summary>
		private void IsolateAssemblies(List<Assembly> assemblies, bool fitToView)
		{
            Box focusBox = new Box();
			foreach (StruWalkerModel model in mStruWalkerControl.StruWalkerDocument.Models)
			{
				foreach (Entity entity in model.Entities)
				{
					if (assemblies.Contains(entity.TopLevelAssembly))
					{
						entity.ShowEdges = true;
						entity.ShowFaces = true;
						if(fitToView)
						{
							focusBox.Expand(entity.WorldBoundingBox);
						}
					}
					else
					{
						entity.ShowEdges = false;
						entity.ShowFaces = false;
					}
				}
			}
			if(focusBox.IsDefined)
			{
				mStruWalkerControl.View3DControl.FitView(focusBox);
			}
			// Redraw happens whether or not the view was fitted, so the visibility changes always
			// appear.
			mStruWalkerControl.View3DControl.Invalidate();
		}

		/// <summary>
		/// Uses only the first child band of the row and recurses through group-by rows, so
		/// grouping in that band does not hide its data rows. Rows whose band key differs are
		/// skipped.
		/// </summary>
		private List<UltraGridRow> GetChildGridRows(UltraGridRow row, string bandKey)
		{
			List<UltraGridRow> ugrl = new List<UltraGridRow>();
			foreach (UltraGridRow ugr in row.ChildBands[0].Rows)
			{
				if (ugr.IsGroupByRow)
				{
					UltraGridGroupByRow gr = ugr as UltraGridGroupByRow;
					ugrl.AddRange(GetChildGridRows(gr, bandKey));
				}
				else if (ugr.IsDataRow && ugr.Band.Key == bandKey)
				{
					ugrl.Add(ugr);
				}
			}
			return ugrl;
		}

		private void HideFilteredParentRows()
		{
			// A weld filter counts as active when any Weld band column filter holds at least one
			// condition.
			bool useFilter = false;
			foreach (ColumnFilter columnFilter in mGrid.DisplayLayout.Bands["Weld"].ColumnFilters)
			{
				if (columnFilter.FilterConditions.Count > 0)
				{
					useFilter = true;
				}
			}
			foreach (UltraGridRow aRow in mGrid.DisplayLayout.Bands["Assembly"].GetRowEnumerator(GridRowType.DataRow))
			{
				int numberWeldErrors = 0;
				// Only assemblies with exactly one child band have their visibility recomputed;
				// others keep their Hidden state but still get an error count of zero written
				// below.
				if (aRow.ChildBands.Count == 1)
				{
					bool assemblyHidden = true;
					List<UltraGridRow> connectionRows = GetChildGridRows(aRow, "Connection");
					foreach (UltraGridRow cRow in connectionRows)
					{
						if (!cRow.IsFilteredOut && cRow.ChildBands.Count == 1)
						{
							bool connectionHidden = true;
							// A connection with no weld rows stays visible without an active weld
							// filter and is hidden with one. Otherwise it is shown only if at
							// least one of its weld rows passes the filter.
							if (cRow.ChildBands[0].Rows.Count == 0)
							{
								connectionHidden = useFilter;
							}
							List<UltraGridRow> weldRows = GetChildGridRows(cRow, "Weld");
							foreach (UltraGridRow wRow in weldRows)
							{
								if (!wRow.IsFilteredOut)
								{
									connectionHidden = false;
									UltraDataRow dataRow = wRow.ListObject as UltraDataRow;
									// Only welds that pass the filter are counted, so the count
									// follows the filter; for example three visible welds with one
									// non-OK status give 1.
									Weld.WeldStatusEnum status = (Weld.WeldStatusEnum)dataRow["Status"];
									if (status != Weld.WeldStatusEnum.OK)
									{
										numberWeldErrors += 1;
									}
								}
							}
							if (connectionHidden)
							{
								cRow.Hidden = true;
							}
							else
							{
								assemblyHidden = false;
								cRow.Hidden = false;
							}
						}
					}
					// The assembly is hidden unless one of its connections stayed visible;
					// connections already filtered out are left as they are and never count.
					aRow.Hidden = assemblyHidden;
				}
				// Set the value.
				UltraDataRow assemblyRow = aRow.ListObject as UltraDataRow;
				assemblyRow.SetCellValue("NumberWeldErrors", numberWeldErrors);
			}
		}

		/// <summary>
		/// Show summary row at the end of each part of the hierarchical grid structure?
		/// </summary>
		protected override void RowSummaries(bool show)
		{
			// Summaries are toggled only on band 0, the top band; hiding them also clears any
			// summaries already added there.
			if (mGrid.DisplayLayout.Bands.Count > 0)
			{
				foreach (UltraGridColumn column in mGrid.DisplayLayout.Bands[0].Columns)
				{
					column.AllowRowSummaries = show ? AllowRowSummaries.True : AllowRowSummaries.False;
				}
				if (!show)
				{
					mGrid.DisplayLayout.Bands[0].Summaries.Clear();
				}
			}
		}

		/// <summary>
		/// Shows a form used to change the visibility of columns.
		/// </summary>
		protected override void ShowHideColumns()
		{
			using (GridOptionsForm gof = new GridOptionsForm(mGrid))
			{
				gof.ShowDialog();
			}
		}

		private void OnCommandEvent(object sender, EventArgs e)
		{
			// Keeps the Undo and Redo tools in step with mCommandManager, using the pending
			// command's caption as tooltip text. A disabled tool keeps its previous tooltip.
			ToolBase tool = mGridOptionsToolbarsManager.Tools["Undo"];
			if (mCommandManager.CanUndo)
			{
				tool.SharedProps.Enabled = true;
				tool.SharedProps.ToolTipTitle = "Undo";
				tool.SharedProps.ToolTipText = mCommandManager.UndoCaption;
			}
			else
			{
				tool.SharedProps.Enabled = false;
			}
			tool = mGridOptionsToolbarsManager.Tools["Redo"];
			if (mCommandManager.CanRedo)
			{
				tool.SharedProps.Enabled = true;
				tool.SharedProps.ToolTipTitle = "Redo";
				tool.SharedProps.ToolTipText = mCommandManager.RedoCaption;
			}
			else
			{
				tool.SharedProps.Enabled = false;
			}
		}

        /// <summary>
        /// Grid painting is suspended between BeginUpdate and EndUpdate while the affected
        /// assemblies are rebuilt.
        /// </summary>
        private void UpdateFromRollbackCommand(ICommand command)
        {
            BoundGrid.BeginUpdate();
            List<Assembly> modAssemblies = AssemblyWelding.GetAffectedAssemblies(command);
            // Each pass takes the first assembly, removes all its instances from the list and
            // rebuilds them once through one AssemblyWelding. The loop ends only because
            // AllInstances contains the assembly taken, which shrinks the list each time.
            while (modAssemblies.Count > 0)
            {
                Assembly a = modAssemblies.First<Assembly>();
                AssemblyWelding aw = new AssemblyWelding(a);
                foreach (Assembly a_ in aw.AllInstances)
                {
                    modAssemblies.Remove(a_);
                }
                UpdateAssembly(aw, false);
            }
            // Hiding and error counts are recomputed after every rebuild, and listeners are told
            // of the change before the grid repaints.
            HideFilteredParentRows();
            OnModelChanged();
            BoundGrid.EndUpdate(true);
            // Update the combo box.
            ComboBoxTool comboTool = mGridOptionsToolbarsManager.Tools["Welding Standard"] as ComboBoxTool;
            // Tag is true only while Value is set from the first model's WeldStandard, so a reader
            // of the tag can tell this assignment from a user choice.
            comboTool.Tag = true;
            comboTool.Value = mStruWalkerControl.StruWalkerDocument.Models.First<StruWalkerModel>().WeldStandard;
            comboTool.Tag = null;
        }

		private void Undo()
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				// The command is captured before Undo runs, whereas Redo reads the end of the undo
				// list after redoing. Last throws on an empty list, and the finally block still
				// restores the cursor.
				ICommand lastUndoCommand = mCommandManager.UndoCommandList.Last<ICommand>();
				mCommandManager.Undo();
				mStruWalkerControl.View3DControl.Invalidate();
				// Find all welds that are affected by this command.
				UpdateFromRollbackCommand(lastUndoCommand);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		private void Redo()
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				mCommandManager.Redo();
				ICommand lastUndoCommand = mCommandManager.UndoCommandList.Last<ICommand>();
				mStruWalkerControl.View3DControl.Invalidate();
				// Find all welds that are affected by this command.
				UpdateFromRollbackCommand(lastUndoCommand);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Collects every data source row whose Tag is an Assembly; grid hiding and filtering are
		/// not consulted, so filtered-out assemblies are included.
		/// </summary>
		private List<Assembly> GetAllVisibleAssemblies()
		{
			List<Assembly> assemblies = new List<Assembly>();
			foreach (UltraDataRow ultraDataRow in mUltraDataSource.Rows)
			{
				if (ultraDataRow.Tag is Assembly)
				{
					assemblies.Add(ultraDataRow.Tag as Assembly);
				}
			}
			return assemblies;
		}

		/// <summary>
		/// Runs only when the dialog returns OK. The grid is refreshed from the checker's modified
		/// assemblies before its command is stored, and a null command stores nothing.
		/// </summary>
		private void Check()
		{
			WeldChecker wc = null;
			using (WeldCheckForm wcf = new WeldCheckForm(mStruWalkerControl))
			{
				if (wcf.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					wc = WeldCheckForm.CreateChecker();
					try
					{
						Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
						wc.CheckAssemblies(GetAllVisibleAssemblies());
						UpdateAssemblies(wc.ModifiedAssemblies);
						ICommand command = wc.CreateCommand();
						if (command != null)
						{
							mCommandManager.Store(command);
						}
						OnModelChanged();
					}
					finally
					{
						Cursor.Current = Cursors.Default;
					}
				}
			}
		}

		/// <summary>
		/// Any exception from fixing is reported in a message box and not rethrown, so the grid
		/// update and model-change event are skipped for that run. The command is stored before the
		/// grid is refreshed.
		/// </summary>
		private void Fix()
		{
			using (WeldFixForm wff = new WeldFixForm(mStruWalkerControl))
			{
				if (wff.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					WeldFixer wf = WeldFixForm.CreateFixer();
					try
					{
						try
						{
							Cursor.Current = Cursors.WaitCursor;
							wf.FixAssemblies(GetAllVisibleAssemblies());
							ICommand command = wf.CreateCommand();
							if (command != null)
							{
								mCommandManager.Store(command);
							}
							UpdateAssemblies(wf.ModifiedAssemblies);
							mStruWalkerControl.View3DControl.Invalidate();
							OnModelChanged();
						}
						catch (Exception e)
						{
							ErrorHandler.Instance.ReportErrorMessageBoxNoLog("ErrorCaption", e);
						}
					}
					finally
					{
						Cursor.Current = Cursors.Default;
					}
				}
			}
		}

		/// <summary>
		/// Collects the entities to frame from the active cell. An assembly cell gives all its
		/// entities. A connection cell gives the main part (index 0) when the column key starts
		/// with "Main", else the secondary part (index 1), matched by GetPartId. A weld cell gives
		/// the weld itself, or both of its parts when its own box is undefined.
		/// </summary>
		private void FitToView()
		{
			List<Entity> entities = new List<Entity>();
			if (mGrid.ActiveCell != null)
			{
				UltraGridRow ugr = null;
				switch (mGrid.ActiveCell.Band.Key)
				{
					case "Assembly":
						ugr = mGrid.ActiveCell.Row;
						UltraDataRow udr = ugr.ListObject as UltraDataRow;
						Assembly a = udr.Tag as Assembly;
						entities.AddRange(a.Entities);
						break;
					case "Connection":
						ugr = mGrid.ActiveCell.Row.ParentRow;
						udr = ugr.ListObject as UltraDataRow;
						Assembly aa = udr.Tag as Assembly;
						AssemblyWelding w = new AssemblyWelding(aa);
						udr = mGrid.ActiveCell.Row.ListObject as UltraDataRow;
						string[] ctValue = udr.Tag as string[];
						string partId = null;
						if (mGrid.ActiveCell.Column.Key.StartsWith("Main")) partId = ctValue[0];
						else partId = ctValue[1];
						foreach (Entity e in w.GetAssemblyParts(aa))
						{
							if (partId == w.GetPartId(e)) entities.Add(e);
						}
						break;
					case "Weld":
						udr = mGrid.ActiveCell.Row.ListObject as UltraDataRow;
						Weld wd = udr.Tag as Weld;
						Box db = wd.WorldBoundingBox;
						if (db.IsDefined)
						{
							entities.Add(wd);
						}
						else
						{
							entities.Add(wd.MainPart);
							entities.Add(wd.SecondaryPart);
						}
						break;
				}
			}
			Box b = new Box();
			foreach (Entity e in entities)
			{
				if (e.WorldBoundingBox.IsDefined)
				{
					b.Expand(e.WorldBoundingBox);
				}
				// Hidden entities get the Display flag added so they are visible in the framed
				// view.
				if (e.Hidden)
				{
					e.DisplayFlags = e.DisplayFlags | Entity.DisplayFlag.Display;
				}
			}
			// With no active cell or no defined boxes nothing is framed.
			if (b.IsDefined)
			{
				mStruWalkerControl.View3DControl.Camera.FitBox(b, StruWalkerControl.AnimateViews);
			}
		}

		/// <summary>
		/// Collects welds from the selected rows: a weld row directly, a connection row through all
		/// its child rows, an assembly row through every weld of every connection. A weld can
		/// appear twice when both it and a parent row are selected.
		/// </summary>
		private void BatchUpdate()
		{
			List<Weld> selectedWelds = new List<Weld>();
			foreach (UltraGridRow ugr in mGrid.Selected.Rows)
			{
				switch (ugr.Band.Key)
				{
					case "Weld":
						{
							// Get the welds in each child row.
							UltraDataRow udr = ugr.ListObject as UltraDataRow;
							selectedWelds.Add(udr.Tag as Weld);
							break;
						}
					case "Connection":
						{
							// Get the first child row.
							UltraGridRow cr = ugr.GetChild(ChildRow.First);
							// Loop through the each sibling.
							while (cr != null)
							{
								UltraDataRow udr = cr.ListObject as UltraDataRow;
								selectedWelds.Add(udr.Tag as Weld);
								cr = cr.GetSibling(SiblingRow.Next);
							}
							break;
						}
					case "Assembly":
						{
							// Get the first child row.
							UltraGridRow cr1 = ugr.GetChild(ChildRow.First);
							// Loop through the each sibling.
							while (cr1 != null)
							{
								for (UltraGridRow wr = cr1.GetChild(ChildRow.First); wr != null; wr = wr.GetSibling(SiblingRow.Next))
								{
									UltraDataRow udr = wr.ListObject as UltraDataRow;
									Weld w = udr.Tag as Weld;
									selectedWelds.Add(w);
								}
								cr1 = cr1.GetSibling(SiblingRow.Next);
							}
							break;
						}
				}
			}
			WeldBatchUpdateForm wbuf = new WeldBatchUpdateForm(selectedWelds, mStruWalkerControl, this);
			using (wbuf)
			{
				// The dialog result is not checked; every command the form produced is stored
				// afterwards.
				wbuf.ShowDialog();
				foreach (ICommand cmd in wbuf.CommandList)
				{
					mCommandManager.Store(cmd);
				}
			}
		}

		/// <summary>
		/// Only after OK does the editor resize welds across all models. A warning is shown when
		/// any size was reduced, and only the first command in the editor's list is stored.
		/// </summary>
		private void SetWeldSizes()
		{
			using (WeldSizeForm wsf = new WeldSizeForm(mStruWalkerControl))
			{
				if (wsf.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					try
					{
						Cursor.Current = Cursors.WaitCursor;
						WeldBatchEditor wbe = new WeldBatchEditor(mStruWalkerControl.StruWalkerDocument.Models);
						bool reducedWeldSize = false;
						wbe.ModifyWeldSizes(wsf.DataSource, ref reducedWeldSize);
						if (reducedWeldSize)
						{
							MessageBox.Show(StruCadSystemStrings.WeldSizeReducedCaption,
								StruCadSystemStrings.WarningCaption,
								MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						}
						if (wbe.CommandList.Count > 0)
						{
							mCommandManager.Store(wbe.CommandList.First<ICommand>());
						}
						UpdateAssemblies(wbe.ModifiedAssemblies);
					}
					finally
					{
						Cursor.Current = Cursors.Default;
					}
				}
			}
		}

		/// <summary>
		/// Unlike Check and Fix, the command is stored and executed here. The grid refresh and
		/// model-change event run even when no command was created.
		/// </summary>
		private void CalculatePartOrder()
		{
			PartOrder partOrder = new PartOrder();
			partOrder.CalculatePartOrder(GetAllVisibleAssemblies());
			ICommand command = partOrder.CreateCommand(StruCadSystemStrings.CalculatePartOrderCaption);
			if (command != null)
			{
				mCommandManager.StoreAndExecute(command);
			}
			this.UpdateAssemblies(partOrder.ModifiedAssemblies);
			this.OnModelChanged();
		}

		/// <summary>
		/// Every band gets the same header placement, and child header visibility is recomputed
		/// since it depends on the placement of band 0.
		/// </summary>
		private void HeadersAtTop(bool headersAtTop)
		{
			foreach (UltraGridBand band in mGrid.DisplayLayout.Bands)
			{
				band.Override.HeaderPlacement = headersAtTop ? HeaderPlacement.FixedOnTop : HeaderPlacement.RepeatOnBreak;
			}
			HideChildBandHeaders();
		}

		/// <summary>
		/// Child band headers always show when any column allows row filtering or headers are not
		/// fixed on top. Otherwise Connection headers show only if some assembly row is expanded,
		/// and Weld headers only if some connection row under an expanded assembly is expanded.
		/// </summary>
		private void HideChildBandHeaders()
		{
			bool showAssembly = true;
			bool showWeld = true;
			bool useFilter = false;
			// Check to see if there are any filters. If there are, then don't open assemblies
			// or connections that contain no welds.
			foreach (UltraGridBand band in mGrid.DisplayLayout.Bands)
			{
				foreach (UltraGridColumn column in band.Columns)
				{
					if (column.AllowRowFiltering == DefaultableBoolean.True)
					{
						useFilter = true;
					}
				}
			}
			if (!useFilter && mGrid.DisplayLayout.Bands[0].Override.HeaderPlacement == HeaderPlacement.FixedOnTop)
			{
				showAssembly = false;
				showWeld = false;
				// Check wether an assembly band is expanded. If not, no child headers shoudld be shown.
				foreach (UltraGridRow aRow in mGrid.DisplayLayout.Bands["Assembly"].GetRowEnumerator(GridRowType.DataRow))
				{
					if (aRow.IsExpanded)
					{
						showAssembly = true;
					}
				}
				// Check wether a connection band is expanded. If not, no child headers shoudld be shown.
				if (showAssembly)
				{
					foreach (UltraGridRow cRow in mGrid.DisplayLayout.Bands["Connection"].GetRowEnumerator(GridRowType.DataRow))
					{
						if (cRow.IsExpanded && cRow.ParentRow != null && cRow.ParentRow.IsExpanded)
						{
							showWeld = true;
						}
					}
				}
			}
			mGrid.DisplayLayout.Bands["Connection"].ColHeadersVisible = showAssembly;
			mGrid.DisplayLayout.Bands["Weld"].ColHeadersVisible = showWeld;

		}

		private void BeforeRowFilterChanged(ColumnFilter columnFilter)
		{
			// Status conditions holding a WeldStatusFilterOperand are replaced by a single
			// WeldStatusFilterCondition. With several such operands the last one's status wins,
			// and other conditions stay.
			if (columnFilter.Column.Key == "Status")
			{
				Weld.WeldStatusEnum? weldStatus = null;
				List<FilterCondition> objectsToRemove = new List<FilterCondition>();
				foreach (FilterCondition condition in columnFilter.FilterConditions)
				{
					// See if the condition is custom.
					if (condition.CompareValue is WeldStatusFilterOperand)
					{
						WeldStatusFilterOperand wsf = condition.CompareValue as WeldStatusFilterOperand;
						weldStatus = wsf.WeldStatus;
						objectsToRemove.Add(condition);
					}
				}
				if (weldStatus.HasValue)
				{
					for (int i = 0; i < objectsToRemove.Count; i++)
					{
						columnFilter.FilterConditions.Remove(objectsToRemove[i]);
					}
					columnFilter.FilterConditions.Add(new WeldStatusFilterCondition(weldStatus.Value));
				}
			}
			else if (columnFilter.Column.Key.StartsWith("Above"))
			{
				// Conditions are copied first because the collection is cleared before the
				// rewrapped ones are added. Conditions whose CompareValue is DBNull are dropped.
				List<FilterCondition> fcc = new List<FilterCondition>();
				foreach (FilterCondition filterCondition in columnFilter.FilterConditions)
				{
					fcc.Add(filterCondition);
				}
				columnFilter.ClearFilterConditions();
				// Replace each Length filter operand with a corrected one.
				foreach (FilterCondition filterCondition in fcc)
				{
					if (filterCondition.CompareValue != DBNull.Value)
					{
						columnFilter.FilterConditions.Add(new WeldPathFilterCondition(filterCondition, mStruWalkerControl as IUnitsProvider));
					}
				}
			}
			else if (columnFilter.Column.DataType == typeof(Length))
			{
				// String compare values are parsed into Length using the control's units; strings
				// that fail to parse are left unchanged.
				Length lenght;
				foreach (FilterCondition condition in columnFilter.FilterConditions)
				{
					if (condition.CompareValue is string && Length.TryParse(condition.CompareValue as string, mStruWalkerControl, out lenght))
					{
						condition.CompareValue = lenght;
					}
				}
			}
		}

		/// <summary>
		/// Called when the model changes.
		/// </summary>
		private void OnModelChanged()
		{
			// The event is raised only when there is at least one subscriber.
			if (this.OnModelChange != null)
			{
				this.OnModelChange(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Removes all value list items with a DisplayText starting with a '('.
		/// </summary>
		/// <param name="valueList"></param>
		private static void ClearFilterValues(ValueList valueList)
		{
			// Items whose DisplayText starts with "(" are set aside, the list is emptied and they
			// are re-added in order, so only those items remain.
			List<ValueListItem> rememberThose = new List<ValueListItem>();
			foreach (ValueListItem vli in valueList.ValueListItems)
			{
				if (vli.DisplayText.StartsWith("("))
				{
					rememberThose.Add(vli);
				}
			}
			valueList.ValueListItems.Clear();
			rememberThose.ForEach(vli => { valueList.ValueListItems.Add(vli); });
		}
		#endregion

		#endregion
	}
}
