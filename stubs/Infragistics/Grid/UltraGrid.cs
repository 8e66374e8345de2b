// Stand-in for the control suite's grid control (outside code not available here): binds to a DataTable, a list or an
// UltraDataSource, keeps rows, selection and the active row/cell, raises the events the callers handle, and shows the
// rows (band 0 and expanded child rows, each child band under a row of its captions) in a plain DataGridView inside.
using Infragistics.Win.UltraWinDataSource;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Unlike the real grid, which draws its own rows, this stub shows them in an inner
    /// DataGridView. Band 0's captions become that view's column headers, and every other shown
    /// band gets a read-only caption row of its own. View row indexes therefore do not line up with
    /// grid rows, so RowAt and CellAt map each view row back through its Tag.
    /// </summary>
    public class UltraGridBase : Control, ISupportInitialize
    {
        private readonly DataGridView _view;
        private object _dataSource;
        private string _dataMember = string.Empty;
        private UltraGridRow _activeRow;
        private UltraGridCell _activeCell;
        private UltraGridRow _editedRow;
        private int _updateDepth;
        private bool _syncing;
        private bool _loading;
        private bool _refreshPosted;
        private IBindingList _watchedList;
        private UltraDataSource _watchedSource;
        private UIElement _hoverElement;

        public UltraGridBase()
        {
            DisplayLayout = new UltraGridLayout(this);
            Selected = new Selected(this);
            _view = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToResizeRows = false,
                AutoGenerateColumns = false,
                RowHeadersWidth = 24,
                BackgroundColor = SystemColors.Window,
            };
            Controls.Add(_view);
            _view.CellValueChanged += View_CellValueChanged;
            _view.CurrentCellDirtyStateChanged += View_CurrentCellDirtyStateChanged;
            _view.CellBeginEdit += View_CellBeginEdit;
            _view.CellValidating += View_CellValidating;
            _view.CellEndEdit += (s, e) => AfterExitEditMode?.Invoke(this, EventArgs.Empty);
            _view.CurrentCellChanged += View_CurrentCellChanged;
            _view.SelectionChanged += View_SelectionChanged;
            _view.CellClick += View_CellClick;
            _view.CellContentClick += View_CellContentClick;
            _view.UserDeletingRow += View_UserDeletingRow;
            _view.RowHeaderMouseDoubleClick += View_RowHeaderMouseDoubleClick;
            _view.CellMouseEnter += View_CellMouseEnter;
            _view.CellMouseLeave += (s, e) => SetHoverElement(null);
            _view.DataError += (s, e) => e.ThrowException = false;
            _view.KeyDown += (s, e) => OnKeyDown(e);
            _view.MouseDown += (s, e) => OnMouseDown(e);
            _view.MouseUp += (s, e) => OnMouseUp(e);
            _view.DoubleClick += (s, e) => OnDoubleClick(e);
            _view.LostFocus += (s, e) => OnLostFocus(e);
            _view.ColumnHeaderMouseClick += View_ColumnHeaderMouseClick;
        }

        public UltraGridLayout DisplayLayout { get; }
        public Selected Selected { get; }
        public RowsCollection Rows => DisplayLayout.Rows;
        /// <summary>
        /// This value is stored but never read here. In the real grid the update mode decides when
        /// edits are committed. In this stub the edited row is committed on a row change, on
        /// OnLeave, or on UpdateData, whatever the mode is.
        /// </summary>
        public UpdateMode UpdateMode { get; set; }
        /// <summary>
        /// The list starts empty here, unlike the real grid, which comes with its default key
        /// mappings. ProcessCmdKey therefore acts only on mappings that callers add; every other
        /// key goes to the base control and the inner DataGridView.
        /// </summary>
        public GridKeyActionMappings KeyActionMappings { get; } = new GridKeyActionMappings();
        public RowScrollRegion ActiveRowScrollRegion => new RowScrollRegion(this);

        public object DataSource
        {
            get => _dataSource;
            set => SetDataBinding(value, _dataMember);
        }

        public string DataMember
        {
            get => _dataMember;
            set => SetDataBinding(_dataSource, value);
        }

        public UltraGridRow ActiveRow
        {
            get => _activeRow;
            set => SetActiveRow(value);
        }

        public UltraGridCell ActiveCell
        {
            get => _activeCell;
            set => SetActiveCell(value);
        }

        internal UltraGridCell EditingCell => _view.IsCurrentCellInEditMode ? _activeCell : null;

        internal string EditingText => _view.IsCurrentCellInEditMode ? _view.EditingControl?.Text : null;

        public event InitializeLayoutEventHandler InitializeLayout;
        public event InitializeRowEventHandler InitializeRow;
        public event EventHandler AfterRowActivate;
        public event EventHandler AfterCellActivate;
        public event BeforeCellActivateEventHandler BeforeCellActivate;
        public event AfterSelectChangeEventHandler AfterSelectChange;
        public event CancelEventHandler BeforeEnterEditMode;
        public event EventHandler AfterEnterEditMode;
        public event BeforeExitEditModeEventHandler BeforeExitEditMode;
        public event EventHandler AfterExitEditMode;
        public event CellEventHandler CellChange;
        public event CellEventHandler AfterCellUpdate;
        public event CellEventHandler ClickCellButton;
        public event ClickCellEventHandler ClickCell;
        public event RowEventHandler AfterRowUpdate;
        public event RowEventHandler AfterRowInsert;
        public event RowEventHandler AfterRowExpanded;
        public event RowEventHandler AfterRowCollapsed;
        public event BeforeRowInsertEventHandler BeforeRowInsert;
        public event BeforeRowsDeletedEventHandler BeforeRowsDeleted;
        public event BeforeRowFilterChangedEventHandler BeforeRowFilterChanged;
        public event AfterRowFilterChangedEventHandler AfterRowFilterChanged;
        public event BeforeRowFilterDropDownEventHandler BeforeRowFilterDropDown;
        public event UIElementEventHandler MouseEnterElement;
        public event UIElementEventHandler MouseLeaveElement;

        void ISupportInitialize.BeginInit() => BeginUpdate();

        void ISupportInitialize.EndInit()
        {
            if (_dataSource != null && Rows.Band != null && !DisplayLayout.Bands.Contains(Rows.Band))
            {
                Rebind();
            }
            EndUpdate();
        }

        public void SetDataBinding(object dataSource, string dataMember)
        {
            _dataSource = dataSource;
            _dataMember = dataMember ?? string.Empty;
            Rebind();
        }

        public void BeginUpdate() => _updateDepth++;

        public void EndUpdate() => EndUpdate(true);

        /// <summary>
        /// The invalidate argument is ignored in this stub, and the view is rebuilt whether it is
        /// true or false. The real grid skips invalidating when it is false.
        /// </summary>
        public void EndUpdate(bool invalidate)
        {
            _updateDepth = Math.Max(0, _updateDepth - 1);
            RefreshView();
        }

        /// <summary>Commits the cell being edited and the edited row.</summary>
        public void UpdateData()
        {
            _view.EndEdit();
            CommitRow();
        }

        /// <summary>
        /// In this stub the rows are rebuilt later through BeginInvoke. Right after Refresh
        /// returns, the view can still show the old rows. Nothing is rebuilt before the handle
        /// exists or while BeginUpdate is in effect.
        /// </summary>
        public override void Refresh()
        {
            RefreshView();
            base.Refresh();
        }

        public bool PerformAction(UltraGridAction action) => PerformAction(action, false, false);

        public bool PerformAction(UltraGridAction action, bool shiftKeyDown, bool ctlKeyDown)
        {
            switch (action)
            {
                case UltraGridAction.EnterEditMode:
                // Here ToggleDropdown only starts editing the current cell, just like
                // EnterEditMode. It does not open or close a drop-down as the real grid does.
                case UltraGridAction.ToggleDropdown:
                    BuildViewNow();
                    return _view.CurrentCell != null && _view.BeginEdit(true);
                case UltraGridAction.ExitEditMode:
                    return _view.EndEdit();
                // Apart from the edit-mode actions, this stub handles only NextCell and PrevCell
                // as such. Every other action moves one shown row down, unlike the real grid,
                // where actions such as moving up or to the first row each have their own effect.
                default:
                    return MoveActiveCell(action);
            }
        }

        /// <summary>Lays out bands and columns from the data and loads the rows.</summary>
        internal void Rebind()
        {
            if (_watchedList != null)
            {
                _watchedList.ListChanged -= Watched_ListChanged;
                _watchedList = null;
            }
            if (_watchedSource != null)
            {
                _watchedSource.DataChanged -= Watched_DataChanged;
                _watchedSource = null;
            }
            _activeRow = null;
            _activeCell = null;
            Selected.Rows.Set(new UltraGridRow[0]);
            Selected.Cells.Set(new UltraGridCell[0]);
            if (_dataSource == null)
            {
                Rows.Load(null);
                RefreshView();
                return;
            }
            IList list = BuildBands();
            _syncing = true; // the view shows the old rows until the new ones are loaded
            try
            {
                InitializeLayout?.Invoke(this, new InitializeLayoutEventArgs());
            }
            finally
            {
                _syncing = false;
            }
            LoadRows(list);
            _watchedSource = _dataSource as UltraDataSource;
            if (_watchedSource != null)
            {
                _watchedSource.DataChanged += Watched_DataChanged;
            }
            else
            {
                _watchedList = list as IBindingList;
                if (_watchedList != null)
                {
                    _watchedList.ListChanged += Watched_ListChanged;
                }
            }
        }

        /// <summary>Reloads the rows from the bound data, keeping the rows of unchanged list objects.</summary>
        internal void Reload()
        {
            if (_dataSource != null && !_loading)
            {
                LoadRows(BuildBands());
            }
        }

        private IList BuildBands()
        {
            object list = ListBindingHelper.GetList(_dataSource, _dataMember);
            IList items = list as IList ?? (list is IEnumerable e ? e.Cast<object>().ToList() : null);
            UltraGridBand band0 = DisplayLayout.Bands.FirstOrDefault(b => b.ParentBand == null && b.ParentIndex < 0);
            if (band0 == null)
            {
                band0 = new UltraGridBand(items is ITypedList typed ? typed.GetListName(null) : "Band 0", -1);
                DisplayLayout.Bands.Add(band0);
            }
            Rows.Band = band0;
            BuildBand(band0, items, new PropertyDescriptor[0]);
            return items;
        }

        private void BuildBand(UltraGridBand band, IList root, PropertyDescriptor[] accessors)
        {
            PropertyDescriptorCollection properties = ListBindingHelper.GetListItemProperties(root, accessors);
            foreach (UltraGridColumn column in band.Columns)
            {
                column.Descriptor = null;
            }
            foreach (PropertyDescriptor property in properties)
            {
                if (IsChildList(property.PropertyType) && accessors.Length < 8)
                {
                    UltraGridBand child = DisplayLayout.Bands.FirstOrDefault(b => string.Equals(b.Key, property.Name, StringComparison.OrdinalIgnoreCase) && b.ParentIndex >= 0);
                    if (child == null)
                    {
                        child = new UltraGridBand(property.Name, band.Index);
                        DisplayLayout.Bands.Add(child);
                    }
                    child.ParentBand = band;
                    child.ListProperty = property;
                    BuildBand(child, root, accessors.Concat(new[] { property }).ToArray());
                }
                else
                {
                    UltraGridColumn column = band.Columns.Find(property.Name) ?? band.Columns.Add(property.Name);
                    column.Descriptor = property;
                }
            }
        }

        private static bool IsChildList(Type type) => !type.IsArray && type != typeof(string) && (typeof(IList).IsAssignableFrom(type) || typeof(IListSource).IsAssignableFrom(type));

        private void LoadRows(IList list)
        {
            _loading = true;
            try
            {
                Rows.Load(list);
            }
            finally
            {
                _loading = false;
            }
            if (_activeRow != null && _activeRow.IsDeleted)
            {
                _activeRow = null;
                _activeCell = null;
            }
            RefreshView();
        }

        private void Watched_DataChanged(object sender, EventArgs e) => Reload();

        private void Watched_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                RefreshView();
            }
            else
            {
                Reload();
            }
        }

        internal void OnInitializeRow(UltraGridRow row) => InitializeRow?.Invoke(this, new InitializeRowEventArgs(row));

        /// <summary>A changed row stays in edit while it is the active row; a data source row ends its edit when it is committed.</summary>
        internal void OnCellUpdated(UltraGridCell cell)
        {
            if (cell.Row != _editedRow)
            {
                CommitRow();
                _editedRow = cell.Row;
            }
            if (cell.Row != _activeRow)
            {
                CommitRow();
            }
            AfterCellUpdate?.Invoke(this, new CellEventArgs(cell));
            RefreshView();
        }

        internal void OnRowUpdated(UltraGridRow row) => AfterRowUpdate?.Invoke(this, new RowEventArgs(row));

        private void CommitRow()
        {
            UltraGridRow row = _editedRow;
            _editedRow = null;
            if (row != null && !row.IsDeleted)
            {
                (row.ListObject as UltraDataRow)?.EndEdit();
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            CommitRow();
            base.OnLeave(e);
        }

        internal void OnRowExpandedChanged(UltraGridRow row)
        {
            (row.IsExpanded ? AfterRowExpanded : AfterRowCollapsed)?.Invoke(this, new RowEventArgs(row));
            RefreshView();
        }

        internal void SetActiveRow(UltraGridRow row)
        {
            if (row == _activeRow)
            {
                return;
            }
            CommitRow();
            _activeRow = row;
            if (_activeCell != null && _activeCell.Row != row)
            {
                _activeCell = null;
            }
            if (row != null)
            {
                AfterRowActivate?.Invoke(this, EventArgs.Empty);
            }
            SyncCurrentCell();
        }

        internal bool SetActiveCell(UltraGridCell cell)
        {
            if (cell == _activeCell)
            {
                return true;
            }
            if (cell != null)
            {
                var e = new CancelableCellEventArgs(cell);
                BeforeCellActivate?.Invoke(this, e);
                if (e.Cancel)
                {
                    SyncCurrentCell();
                    return false;
                }
            }
            _activeCell = cell;
            if (cell != null && cell.Row != _activeRow)
            {
                CommitRow();
                _activeRow = cell.Row;
                AfterRowActivate?.Invoke(this, EventArgs.Empty);
            }
            AfterCellActivate?.Invoke(this, EventArgs.Empty);
            SyncCurrentCell();
            return true;
        }

        /// <summary>Removes the rows' list objects from their lists after BeforeRowsDeleted allows it.</summary>
        internal bool DeleteRows(UltraGridRow[] rows, bool displayPrompt)
        {
            var e = new BeforeRowsDeletedEventArgs();
            BeforeRowsDeleted?.Invoke(this, e);
            if (e.Cancel || (displayPrompt && MessageBox.Show(this, "Delete " + rows.Length + " row(s)?", Text, MessageBoxButtons.YesNo) != DialogResult.Yes))
            {
                return false;
            }
            _loading = true;
            try
            {
                foreach (UltraGridRow row in rows)
                {
                    IList list = row.ParentRow == null ? Rows.List : row.ParentRow.ChildBands.First(c => c.Band == row.Band).Rows.List;
                    if (row.ListObject is System.Data.DataRowView drv)
                    {
                        drv.Delete();
                    }
                    else
                    {
                        list?.Remove(row.ListObject);
                    }
                }
            }
            finally
            {
                _loading = false;
            }
            Reload();
            return true;
        }

        /// <summary>Adds a new object to a band's list: the active row's child list for a child band.</summary>
        internal UltraGridRow AddNew(UltraGridBand band)
        {
            UltraGridRow parentRow = _activeRow;
            while (band.ParentBand != null && parentRow != null && parentRow.Band != band.ParentBand)
            {
                parentRow = parentRow.ParentRow;
            }
            RowsCollection rows = band.ParentBand == null ? Rows : parentRow?.ChildBands.FirstOrDefault(c => c.Band == band)?.Rows;
            var e = new BeforeRowInsertEventArgs(band.ParentBand == null ? null : parentRow);
            BeforeRowInsert?.Invoke(this, e);
            if (e.Cancel || rows?.List == null)
            {
                return null;
            }
            object item;
            _loading = true;
            try
            {
                if (rows.List is UltraDataRowsCollection dataRows)
                {
                    item = dataRows.Add(null, true);
                }
                else if (rows.List is IBindingList bindingList)
                {
                    item = bindingList.AddNew();
                    (item as IEditableObject)?.EndEdit();
                }
                else
                {
                    item = Activator.CreateInstance(ListBindingHelper.GetListItemType(rows.List));
                    rows.List.Add(item);
                }
            }
            finally
            {
                _loading = false;
            }
            Reload();
            UltraGridRow row = rows.FirstOrDefault(r => r.ListObject == item || (r.ListObject as System.Data.DataRowView)?.Row == (item as System.Data.DataRowView)?.Row && item is System.Data.DataRowView);
            if (row != null)
            {
                AfterRowInsert?.Invoke(this, new RowEventArgs(row));
                List<UltraGridColumn> columns = band.VisibleColumns;
                if (columns.Count > 0)
                {
                    SetActiveCell(row.Cells[columns[0]]);
                }
                else
                {
                    SetActiveRow(row);
                }
            }
            return row;
        }

        private bool MoveActiveCell(UltraGridAction action)
        {
            List<UltraGridRow> rows = DisplayedRows().ToList();
            UltraGridRow row = _activeCell?.Row ?? _activeRow ?? rows.FirstOrDefault();
            if (row == null)
            {
                return false;
            }
            List<UltraGridColumn> columns = row.Band.VisibleColumns;
            int c = _activeCell == null ? 0 : Math.Max(0, columns.IndexOf(_activeCell.Column));
            int r = rows.IndexOf(row);
            if (action == UltraGridAction.NextCell)
            {
                c++;
            }
            else if (action == UltraGridAction.PrevCell)
            {
                c--;
            }
            else
            {
                r++;
            }
            if (c >= columns.Count)
            {
                c = 0;
                r++;
            }
            else if (c < 0)
            {
                r--;
                c = r >= 0 && r < rows.Count ? rows[r].Band.VisibleColumns.Count - 1 : 0;
            }
            if (r < 0 || r >= rows.Count || c < 0)
            {
                return false;
            }
            List<UltraGridColumn> target = rows[r].Band.VisibleColumns;
            return target.Count > 0 && SetActiveCell(rows[r].Cells[target[Math.Min(c, target.Count - 1)]]);
        }

        private IEnumerable<UltraGridRow> DisplayedRows() => Displayed(Rows);

        private IEnumerable<UltraGridRow> Displayed(RowsCollection rows)
        {
            rows.Sort();
            foreach (UltraGridRow row in rows)
            {
                if (row.Hidden || row.IsFilteredOut || row.Band.Hidden)
                {
                    continue;
                }
                yield return row;
                if (row.IsExpanded)
                {
                    foreach (UltraGridChildBand child in row.ChildBands)
                    {
                        foreach (UltraGridRow descendant in Displayed(child.Rows))
                        {
                            yield return descendant;
                        }
                    }
                }
            }
        }

        // ---- the DataGridView that shows the rows ----

        /// <summary>Rebuilds the shown rows soon (once per burst of changes).</summary>
        internal void RefreshView()
        {
            if (_updateDepth > 0 || _refreshPosted || !IsHandleCreated)
            {
                return;
            }
            _refreshPosted = true;
            BeginInvoke((Action)BuildViewNow);
        }

        internal void RefreshSelection() => RefreshView();

        /// <summary>Shows the text cells' current text (their data filter may show other units now).</summary>
        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            base.OnInvalidated(e);
            if (_syncing || _refreshPosted)
            {
                return;
            }
            _syncing = true;
            try
            {
                foreach (DataGridViewRow viewRow in _view.Rows)
                {
                    foreach (DataGridViewTextBoxCell viewCell in viewRow.Cells.OfType<DataGridViewTextBoxCell>().Where(c => !c.IsInEditMode))
                    {
                        viewCell.Value = CellAt(viewRow.Index, viewCell.ColumnIndex)?.Text ?? viewCell.Value;
                    }
                }
            }
            finally
            {
                _syncing = false;
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            RefreshView();
        }

        private void BuildViewNow()
        {
            _refreshPosted = false;
            if (_syncing)
            {
                return;
            }
            _syncing = true;
            try
            {
                List<UltraGridRow> rows = DisplayedRows().ToList();
                List<UltraGridColumn> headers = Rows.Band?.VisibleColumns ?? new List<UltraGridColumn>();
                int count = Math.Max(headers.Count, rows.Count == 0 ? 0 : rows.Max(r => r.Band.VisibleColumns.Count));
                // The shown bands' columns share the view's columns; fitted into the grid, each keeps the width of its widest header and the view scrolls.
                List<List<UltraGridColumn>> bandColumns = rows.Select(r => r.Band).Distinct().Select(b => b.VisibleColumns).Concat(new[] { headers }).ToList();
                UltraGridOverride o = DisplayLayout.Override;
                _view.Rows.Clear();
                _view.Columns.Clear();
                for (int i = 0; i < count; i++)
                {
                    _view.Columns.Add(new DataGridViewTextBoxColumn
                    {
                        HeaderText = i < headers.Count ? headers[i].Header.Caption : string.Empty,
                        Width = i < headers.Count ? Math.Max(headers[i].Width, 20) : 100,
                        MinimumWidth = DisplayLayout.AutoFitStyle == AutoFitStyle.ResizeAllColumns ? bandColumns.Where(c => i < c.Count).Max(c => TextRenderer.MeasureText(c[i].Header.Caption, _view.ColumnHeadersDefaultCellStyle.Font).Width + 8) : 5,
                        SortMode = DataGridViewColumnSortMode.NotSortable,
                    });
                }
                _view.ReadOnly = o.AllowUpdate == DefaultableBoolean.False;
                _view.AllowUserToDeleteRows = o.AllowDelete != DefaultableBoolean.False;
                _view.MultiSelect = o.SelectTypeRow != SelectType.Single;
                _view.SelectionMode = o.CellClickAction == CellClickAction.RowSelect ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.RowHeaderSelect;
                _view.AutoSizeColumnsMode = DisplayLayout.AutoFitStyle == AutoFitStyle.ResizeAllColumns ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
                UltraGridBand band = Rows.Band;
                foreach (UltraGridRow row in rows)
                {
                    if (row.Band != band && row.Band.ColHeadersVisible)
                    {
                        _view.Rows.Add(MakeHeaderRow(row, count));
                    }
                    band = row.Band;
                    _view.Rows.Add(MakeViewRow(row, count));
                }
                if (o.AllowAddNew != AllowAddNew.Default && o.AllowAddNew != AllowAddNew.No && Rows.Band != null && Rows.List != null)
                {
                    _view.Rows.Insert(o.AllowAddNew == AllowAddNew.TemplateOnBottom ? _view.Rows.Count : 0, MakeTemplateRow(headers, count));
                }
                foreach (DataGridViewRow viewRow in _view.Rows)
                {
                    viewRow.Selected = RowAt(viewRow.Index) is UltraGridRow shown && Selected.Rows.Contains(shown);
                }
            }
            finally
            {
                _syncing = false;
            }
            SyncCurrentCell();
        }

        private DataGridViewRow MakeViewRow(UltraGridRow row, int count)
        {
            var viewRow = new DataGridViewRow { Tag = row };
            List<UltraGridColumn> columns = row.Band.VisibleColumns;
            for (int i = 0; i < count; i++)
            {
                if (i >= columns.Count)
                {
                    viewRow.Cells.Add(new DataGridViewTextBoxCell { Value = string.Empty });
                    continue;
                }
                UltraGridCell cell = row.Cells[columns[i]];
                DataGridViewCell viewCell;
                List<KeyValuePair<object, string>> items = ValueListItems(cell.ValueList ?? cell.Column.ValueList);
                if (items != null)
                {
                    var combo = new DataGridViewComboBoxCell { FlatStyle = FlatStyle.Flat };
                    combo.Items.AddRange(items.Select(p => (object)p.Value).Distinct().ToArray());
                    if (!combo.Items.Contains(cell.Text))
                    {
                        combo.Items.Add(cell.Text);
                    }
                    combo.Value = cell.Text;
                    viewCell = combo;
                }
                else if (cell.Style == ColumnStyle.Button || cell.Column.Style == ColumnStyle.Button || EditorButtonOf(cell) != null)
                {
                    viewCell = new DataGridViewButtonCell { Value = cell.Text };
                }
                else if (cell.Column.DataType == typeof(bool) || cell.Style == ColumnStyle.CheckBox || cell.Column.Style == ColumnStyle.CheckBox)
                {
                    viewCell = new DataGridViewCheckBoxCell { Value = cell.Value is bool b && b };
                }
                else
                {
                    viewCell = new DataGridViewTextBoxCell { Value = cell.Text };
                }
                viewRow.Cells.Add(viewCell);
                if (cell.Appearance.BackColor != Color.Empty)
                {
                    viewCell.Style.BackColor = cell.Appearance.BackColor;
                }
                if (i == 0 && row.ParentRow != null)
                {
                    viewCell.Style.Padding = new Padding(16 * Depth(row), 0, 0, 0);
                }
                viewCell.ReadOnly = !IsEditable(cell);
            }
            if (row.Appearance.BackColor != Color.Empty)
            {
                viewRow.DefaultCellStyle.BackColor = row.Appearance.BackColor;
            }
            if (row.Appearance.ForeColor != Color.Empty)
            {
                viewRow.DefaultCellStyle.ForeColor = row.Appearance.ForeColor;
            }
            return viewRow;
        }

        /// <summary>A read-only row styled as a header, with the captions of the row's band, above the band's rows where the shown band changes.</summary>
        private DataGridViewRow MakeHeaderRow(UltraGridRow row, int count)
        {
            var viewRow = new DataGridViewRow { Tag = row.Band, ReadOnly = true, DefaultCellStyle = _view.ColumnHeadersDefaultCellStyle.Clone() };
            viewRow.DefaultCellStyle.SelectionBackColor = viewRow.DefaultCellStyle.BackColor;
            viewRow.DefaultCellStyle.SelectionForeColor = viewRow.DefaultCellStyle.ForeColor;
            List<UltraGridColumn> columns = row.Band.VisibleColumns;
            for (int i = 0; i < count; i++)
            {
                var viewCell = new DataGridViewTextBoxCell { Value = i < columns.Count ? columns[i].Header.Caption : string.Empty };
                if (i == 0)
                {
                    viewCell.Style.Padding = new Padding(16 * Depth(row), 0, 0, 0);
                }
                viewRow.Cells.Add(viewCell);
            }
            return viewRow;
        }

        private static int Depth(UltraGridRow row) => row.ParentRow == null ? 0 : 1 + Depth(row.ParentRow);

        private bool IsEditable(UltraGridCell cell)
        {
            Activation activation = cell.Activation > cell.Column.CellActivation ? cell.Activation : cell.Column.CellActivation;
            return activation == Activation.AllowEdit && !cell.Column.IsReadOnly && DisplayLayout.Override.AllowUpdate != DefaultableBoolean.False && cell.Band.Override.AllowUpdate != DefaultableBoolean.False;
        }

        /// <summary>The (value, text) pairs of a value list, or null when there is none.</summary>
        internal static List<KeyValuePair<object, string>> ValueListItems(IValueList list)
        {
            if (list is ValueList valueList)
            {
                return valueList.ValueListItems.Select(i => new KeyValuePair<object, string>(i.DataValue, i.DisplayText)).ToList();
            }
            if (list is UltraDropDown dropDown)
            {
                return dropDown.Rows.Select(r => new KeyValuePair<object, string>(dropDown.ValueOf(r), Convert.ToString(dropDown.ValueOf(r)))).ToList();
            }
            return null;
        }

        /// <summary>The add-row template: empty cells that add a row to band 0 when edited or their button is clicked.</summary>
        private DataGridViewRow MakeTemplateRow(List<UltraGridColumn> columns, int count)
        {
            var viewRow = new DataGridViewRow { Tag = Rows };
            for (int i = 0; i < count; i++)
            {
                UltraGridColumn column = i < columns.Count ? columns[i] : null;
                List<KeyValuePair<object, string>> items = column == null ? null : ValueListItems(column.ValueList);
                DataGridViewCell viewCell = new DataGridViewTextBoxCell();
                if (items != null)
                {
                    var combo = new DataGridViewComboBoxCell { FlatStyle = FlatStyle.Flat };
                    combo.Items.AddRange(items.Select(p => (object)p.Value).Distinct().ToArray());
                    viewCell = combo;
                }
                else if (column != null && (column.Style == ColumnStyle.Button || EditorButtonOf(column) != null))
                {
                    viewCell = new DataGridViewButtonCell();
                }
                viewRow.Cells.Add(viewCell);
            }
            viewRow.DefaultCellStyle.BackColor = DisplayLayout.Override.TemplateAddRowAppearance.BackColor;
            return viewRow;
        }

        /// <summary>The cell of a shown row; on the add-row template, the cell of a row added for it.</summary>
        private UltraGridCell CellOrAddedAt(int rowIndex, int columnIndex)
        {
            if (rowIndex < 0 || rowIndex >= _view.Rows.Count || _view.Rows[rowIndex].Tag != Rows)
            {
                return CellAt(rowIndex, columnIndex);
            }
            UltraGridRow row = AddNew(Rows.Band);
            List<UltraGridColumn> columns = Rows.Band.VisibleColumns;
            return row == null || columnIndex >= columns.Count ? null : row.Cells[columns[columnIndex]];
        }

        private UltraGridCell CellAt(int rowIndex, int columnIndex)
        {
            UltraGridRow row = RowAt(rowIndex);
            if (row == null || columnIndex < 0)
            {
                return null;
            }
            List<UltraGridColumn> columns = row.Band.VisibleColumns;
            return columnIndex < columns.Count ? row.Cells[columns[columnIndex]] : null;
        }

        /// <summary>The grid row a view row shows (its tag): none for the band header rows and the add-row template.</summary>
        private UltraGridRow RowAt(int rowIndex) => rowIndex < 0 || rowIndex >= _view.Rows.Count ? null : _view.Rows[rowIndex].Tag as UltraGridRow;

        private void SyncCurrentCell()
        {
            if (_syncing || _refreshPosted)
            {
                return;
            }
            UltraGridRow row = _activeCell?.Row ?? _activeRow;
            DataGridViewRow viewRow = _view.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => r.Tag == row);
            if (viewRow == null || _view.Columns.Count == 0)
            {
                return;
            }
            int column = _activeCell == null ? 0 : Math.Max(0, row.Band.VisibleColumns.IndexOf(_activeCell.Column));
            _syncing = true;
            try
            {
                _view.CurrentCell = viewRow.Cells[Math.Min(column, viewRow.Cells.Count - 1)];
            }
            catch (Exception ex) when (ex is InvalidOperationException || ex is ArgumentOutOfRangeException)
            {
            }
            finally
            {
                _syncing = false;
            }
        }

        private void View_CurrentCellChanged(object sender, EventArgs e)
        {
            if (_syncing || _view.CurrentCell == null)
            {
                return;
            }
            UltraGridCell cell = CellAt(_view.CurrentCell.RowIndex, _view.CurrentCell.ColumnIndex);
            if (cell != null)
            {
                SetActiveCell(cell);
            }
            else if (RowAt(_view.CurrentCell.RowIndex) is UltraGridRow row)
            {
                SetActiveRow(row);
            }
        }

        private void View_SelectionChanged(object sender, EventArgs e)
        {
            if (_syncing)
            {
                return;
            }
            Selected.Rows.Set(_view.SelectedRows.Cast<DataGridViewRow>().Select(r => RowAt(r.Index)).Where(r => r != null));
            Selected.Cells.Set(_view.SelectedCells.Cast<DataGridViewCell>().Where(c => !c.OwningRow.Selected).Select(c => CellAt(c.RowIndex, c.ColumnIndex)).Where(c => c != null));
            AfterSelectChange?.Invoke(this, new AfterSelectChangeEventArgs());
        }

        private void View_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            var args = new CancelEventArgs();
            BeforeEnterEditMode?.Invoke(this, args);
            e.Cancel = args.Cancel;
            if (!e.Cancel)
            {
                AfterEnterEditMode?.Invoke(this, EventArgs.Empty);
            }
        }

        private void View_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (_syncing || !_view.IsCurrentCellInEditMode)
            {
                return;
            }
            var args = new BeforeExitEditModeEventArgs();
            BeforeExitEditMode?.Invoke(this, args);
            e.Cancel = args.Cancel;
        }

        private void View_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (_syncing || !_view.IsCurrentCellDirty)
            {
                return;
            }
            UltraGridCell cell = CellAt(_view.CurrentCell.RowIndex, _view.CurrentCell.ColumnIndex);
            if (_view.CurrentCell is DataGridViewComboBoxCell || _view.CurrentCell is DataGridViewCheckBoxCell)
            {
                _view.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
            if (cell != null)
            {
                CellChange?.Invoke(this, new CellEventArgs(cell));
            }
        }

        /// <summary>Writes an edit made in the view back to the bound value.</summary>
        private void View_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            UltraGridCell cell = _syncing ? null : CellOrAddedAt(e.RowIndex, e.ColumnIndex);
            if (cell == null)
            {
                return;
            }
            object shown = _view.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            List<KeyValuePair<object, string>> items = ValueListItems(cell.ValueList ?? cell.Column.ValueList);
            object value = items?.FirstOrDefault(p => p.Value == shown as string).Key ?? shown;
            IEditorDataFilter filter = items == null ? cell.Column.Editor.DataFilter : null;
            if (filter != null && value is string)
            {
                var args = new EditorDataFilterConvertArgs(value, ConversionDirection.EditorToOwner);
                object converted = filter.Convert(args);
                if (args.Handled && !args.IsValid)
                {
                    RefreshView();
                    return;
                }
                value = args.Handled ? converted : value;
            }
            try
            {
                if ((cell.Style == ColumnStyle.Double || cell.Column.Style == ColumnStyle.Double) && value is string text)
                {
                    value = double.Parse(text);
                }
                cell.SetValue(value, false);
                OnRowUpdated(cell.Row);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is ArgumentException || ex is NotSupportedException)
            {
                RefreshView();
            }
        }

        private void View_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            UltraGridCell cell = CellAt(e.RowIndex, e.ColumnIndex);
            if (cell != null)
            {
                ClickCell?.Invoke(this, new ClickCellEventArgs(cell));
            }
        }

        private void View_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            UltraGridCell cell = e.RowIndex >= 0 && e.ColumnIndex >= 0 && _view.Rows[e.RowIndex].Cells[e.ColumnIndex] is DataGridViewButtonCell ? CellOrAddedAt(e.RowIndex, e.ColumnIndex) : CellAt(e.RowIndex, e.ColumnIndex);
            if (cell != null && (cell.Column.ButtonDisplayStyle == ButtonDisplayStyle.Always || _view.Rows[e.RowIndex].Cells[e.ColumnIndex] is DataGridViewButtonCell))
            {
                EditorButtonOf(cell)?.PerformClick(cell);
                ClickCellButton?.Invoke(this, new CellEventArgs(cell));
            }
        }

        /// <summary>The first button of the cell's editor, or of its editor component (shown as the cell's button).</summary>
        private static UltraWinEditors.EditorButtonBase EditorButtonOf(UltraGridCell cell) => EditorButtonOf(cell.Column);

        private static UltraWinEditors.EditorButtonBase EditorButtonOf(UltraGridColumn column)
        {
            if (column.EditorComponent is UltraWinEditors.EditorButtonControlBase component)
            {
                return component.ButtonsLeft.Concat(component.ButtonsRight).FirstOrDefault();
            }
            var editor = column.Editor as UltraWinEditors.EmbeddableEditorButtonBase;
            return editor == null ? null : editor.ButtonsLeft.Concat(editor.ButtonsRight).FirstOrDefault();
        }

        private void View_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // The view's own row removal is always cancelled, and the selected grid rows are
            // deleted through DeleteRows with no prompt. The real grid asks for confirmation by
            // default before the user deletes rows.
            e.Cancel = true;
            if (!_syncing)
            {
                DeleteRows(_view.SelectedRows.Cast<DataGridViewRow>().Select(r => RowAt(r.Index)).Where(r => r != null).Distinct().ToArray(), false);
            }
        }

        private void View_RowHeaderMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            UltraGridRow row = RowAt(e.RowIndex);
            if (row != null && row.ChildBands.Any(c => c.Rows.Count > 0))
            {
                row.Expanded = !row.Expanded;
            }
        }

        /// <summary>A right click on a header opens the filter menu of the provider, then applies the filter.</summary>
        private void View_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            var provider = DisplayLayout.Override.FilterUIProvider;
            List<UltraGridColumn> columns = Rows.Band?.VisibleColumns;
            if (e.Button != MouseButtons.Right || provider == null || columns == null || e.ColumnIndex >= columns.Count)
            {
                return;
            }
            UltraGridColumn column = columns[e.ColumnIndex];
            var values = new ValueList();
            foreach (string text in column.Band.GetRowEnumerator(GridRowType.DataRow).Select(r => r.Cells[column].Text).Distinct().OrderBy(t => t))
            {
                values.ValueListItems.Add(text, text);
            }
            var dropDown = new BeforeRowFilterDropDownEventArgs(column, values);
            BeforeRowFilterDropDown?.Invoke(this, dropDown);
            if (dropDown.Cancel)
            {
                return;
            }
            ColumnFilter filter = column.Band.ColumnFilters[column];
            provider.ShowMenu(filter, values, _view, _view.PointToClient(Cursor.Position), () => BeginInvoke((Action)(() =>
            {
                BeforeRowFilterChanged?.Invoke(this, new BeforeRowFilterChangedEventArgs(filter));
                AfterRowFilterChanged?.Invoke(this, new AfterRowFilterChangedEventArgs());
                RefreshView();
            })));
        }

        private void View_CellMouseEnter(object sender, DataGridViewCellEventArgs e) => SetHoverElement(ElementAt(e.RowIndex, e.ColumnIndex));

        private void SetHoverElement(UIElement element)
        {
            if (_hoverElement != null)
            {
                MouseLeaveElement?.Invoke(this, new UIElementEventArgs(_hoverElement));
            }
            _hoverElement = element;
            if (element != null)
            {
                MouseEnterElement?.Invoke(this, new UIElementEventArgs(element));
            }
        }

        /// <summary>The text element of the cell (inside the cell's and the row's elements) at a view position, or the grid's element.</summary>
        internal UIElement ElementAt(int rowIndex, int columnIndex)
        {
            UltraGridRow row = RowAt(rowIndex);
            if (row == null)
            {
                return DisplayLayout.UIElement;
            }
            var rowElement = new RowUIElement(DisplayLayout.UIElement, row) { Rect = _view.GetRowDisplayRectangle(rowIndex, false) };
            UltraGridCell cell = CellAt(rowIndex, columnIndex);
            if (cell == null)
            {
                return rowElement;
            }
            Rectangle rect = _view.GetCellDisplayRectangle(columnIndex, rowIndex, false);
            return new EditorWithTextDisplayTextUIElement(new CellUIElement(rowElement, cell) { Rect = rect }) { Rect = rect };
        }

        internal UIElement ElementFromPoint(Point point)
        {
            DataGridView.HitTestInfo hit = _view.HitTest(point.X, point.Y);
            return ElementAt(hit.RowIndex, hit.ColumnIndex);
        }

        internal void ScrollRowIntoView(UltraGridRow row)
        {
            DataGridViewRow viewRow = _view.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => r.Tag == row);
            if (viewRow != null && viewRow.Displayed == false)
            {
                _view.FirstDisplayedScrollingRowIndex = viewRow.Index;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            Keys key = keyData & Keys.KeyCode;
            SpecialKeys special = ((keyData & Keys.Alt) != 0 ? SpecialKeys.Alt : 0) | ((keyData & Keys.Control) != 0 ? SpecialKeys.Ctrl : 0) | ((keyData & Keys.Shift) != 0 ? SpecialKeys.Shift : 0);
            UltraGridState state = _view.IsCurrentCellInEditMode ? UltraGridState.InEdit : 0;
            foreach (GridKeyActionMapping mapping in KeyActionMappings)
            {
                if (mapping.KeyCode == key && (state & mapping.StateDisallowed) == 0 && (state & mapping.StateRequired) == mapping.StateRequired
                    && (special & mapping.SpecialKeysDisallowed) == 0 && (special & mapping.SpecialKeysRequired) == mapping.SpecialKeysRequired)
                {
                    PerformAction(mapping.ActionCode);
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }

    public class UltraGrid : UltraGridBase
    {
    }

    /// <summary>A grid used as a cell's value list: its rows' objects are the values.</summary>
    public class UltraDropDown : UltraGridBase, IValueList
    {
        public string ValueMember { get; set; }

        public int SelectedItemIndex { get; set; } = -1;

        public int ItemCount => Rows.Count;

        public object GetValue(int index) => ValueOf(Rows[index]);

        public string GetText(int index) => Convert.ToString(GetValue(index));

        internal object ValueOf(UltraGridRow row) => string.IsNullOrEmpty(ValueMember) ? row.ListObject : row.Cells[ValueMember].Value;
    }

    public class RowScrollRegion
    {
        private readonly UltraGridBase _grid;

        internal RowScrollRegion(UltraGridBase grid)
        {
            _grid = grid;
        }

        public void ScrollRowIntoView(UltraGridRow row) => _grid.ScrollRowIntoView(row);
    }

    public class GridKeyActionMapping
    {
        public GridKeyActionMapping(Keys keyCode, UltraGridAction actionCode, UltraGridState stateDisallowed, UltraGridState stateRequired, SpecialKeys specialKeysDisallowed, SpecialKeys specialKeysRequired)
        {
            KeyCode = keyCode;
            ActionCode = actionCode;
            StateDisallowed = stateDisallowed;
            StateRequired = stateRequired;
            SpecialKeysDisallowed = specialKeysDisallowed;
            SpecialKeysRequired = specialKeysRequired;
        }

        public Keys KeyCode { get; }
        public UltraGridAction ActionCode { get; }
        public UltraGridState StateDisallowed { get; }
        public UltraGridState StateRequired { get; }
        public SpecialKeys SpecialKeysDisallowed { get; }
        public SpecialKeys SpecialKeysRequired { get; }
    }

    public class GridKeyActionMappings : IEnumerable<GridKeyActionMapping>
    {
        private readonly List<GridKeyActionMapping> _items = new List<GridKeyActionMapping>();

        public void Add(GridKeyActionMapping mapping) => _items.Insert(0, mapping);

        public IEnumerator<GridKeyActionMapping> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class UltraGridUIElement : UIElement
    {
        private readonly UltraGridBase _grid;

        internal UltraGridUIElement(UltraGridBase grid)
            : base(null, grid)
        {
            _grid = grid;
        }

        public UIElement ElementFromPoint(Point point) => _grid.ElementFromPoint(point);
    }

    public class RowUIElement : UIElement
    {
        internal RowUIElement(UIElement parent, UltraGridRow row)
            : base(parent, row)
        {
        }
    }

    public class CellUIElement : UIElement
    {
        internal CellUIElement(UIElement parent, UltraGridCell cell)
            : base(parent, cell)
        {
        }
    }
}
