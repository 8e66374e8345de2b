// Stand-in for the control suite's grid rows and cells (outside code not available here): each row wraps one bound list
// object; cells read and write its values through the band's property descriptors.

namespace Infragistics.Win.UltraWinGrid
{
    public class RowsCollection : IEnumerable<UltraGridRow>
    {
        private readonly List<UltraGridRow> _rows = new List<UltraGridRow>();
        private readonly UltraGridBase _grid;

        internal RowsCollection(UltraGridBase grid, UltraGridBand band, UltraGridRow parentRow)
        {
            _grid = grid;
            Band = band;
            ParentRow = parentRow;
        }

        internal UltraGridBand Band { get; set; }
        internal UltraGridRow ParentRow { get; }
        internal IList List { get; private set; }
        public int Count => _rows.Count;
        public UltraGridRow this[int index] => _rows[index];

        public UltraGridRow GetRowWithListIndex(int listIndex) => _rows.FirstOrDefault(r => r.ListIndex == listIndex);

        /// <summary>The rows of the given band (every band when null) below this collection, depth first.</summary>
        public IEnumerable<UltraGridRow> GetRowEnumerator(GridRowType rowType, UltraGridBand band, UltraGridBand lowestBand)
        {
            // A copy, as a value set by the caller on the way may reload the rows.
            foreach (UltraGridRow row in _rows.ToList())
            {
                // In this stub rowType and lowestBand are only passed down the recursion and
                // filter nothing, so rows of every depth are yielded. Infragistics uses rowType to
                // choose data or group-by rows and stops below lowestBand.
                if (band == null || row.Band == band)
                {
                    yield return row;
                }
                foreach (UltraGridChildBand child in row.ChildBands.ToList())
                {
                    foreach (UltraGridRow descendant in child.Rows.GetRowEnumerator(rowType, band, lowestBand))
                    {
                        yield return descendant;
                    }
                }
            }
        }

        public void ExpandAll(bool recursive)
        {
            foreach (UltraGridRow row in _rows)
            {
                row.SetExpanded(true, recursive);
            }
            _grid.RefreshView();
        }

        /// <summary>Matches the rows to the list, keeping the row objects of list objects that are still there.</summary>
        internal void Load(IList list)
        {
            List = list;
            var old = new Dictionary<object, UltraGridRow>();
            foreach (UltraGridRow row in _rows)
            {
                if (row.ListObject != null && !old.ContainsKey(row.ListObject))
                {
                    old[row.ListObject] = row;
                }
            }
            _rows.Clear();
            for (int i = 0; list != null && i < list.Count; i++)
            {
                object item = list[i];
                UltraGridRow row = null;
                bool isNew = item == null || !old.TryGetValue(item, out row);
                if (isNew)
                {
                    row = new UltraGridRow(_grid, Band, ParentRow, item);
                }
                old.Remove(item ?? this);
                row.Band = Band;
                row.ListIndex = i;
                _rows.Add(row);
                row.LoadChildren();
                if (isNew)
                {
                    _grid.OnInitializeRow(row);
                }
            }
            foreach (UltraGridRow gone in old.Values)
            {
                gone.IsDeleted = true;
                _grid.Selected.Rows.Remove(gone);
            }
        }

        internal void Sort()
        {
            if (Band != null && Band.SortedColumns.Count > 0)
            {
                List<UltraGridRow> sorted = _rows.OrderBy(r => r, Comparer<UltraGridRow>.Create(Band.SortedColumns.Compare)).ToList();
                _rows.Clear();
                _rows.AddRange(sorted);
            }
        }

        public IEnumerator<UltraGridRow> GetEnumerator() => _rows.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class UltraGridRow
    {
        private readonly Dictionary<UltraGridColumn, object> _unbound = new Dictionary<UltraGridColumn, object>();
        private bool _expanded;

        internal UltraGridRow(UltraGridBase grid, UltraGridBand band, UltraGridRow parentRow, object listObject)
        {
            Grid = grid;
            Band = band;
            ParentRow = parentRow;
            ListObject = listObject;
            Cells = new CellsCollection(this);
            ChildBands = new ChildBandsCollection();
        }

        internal UltraGridBase Grid { get; }
        public UltraGridBand Band { get; internal set; }
        public UltraGridRow ParentRow { get; }
        public object ListObject { get; }
        public int ListIndex { get; internal set; }
        public CellsCollection Cells { get; }
        public ChildBandsCollection ChildBands { get; }
        public Appearance Appearance { get; set; } = new Appearance();
        public object Tag { get; set; }
        public int Height { get; set; } = 20;
        public ShowExpansionIndicator ExpansionIndicator { get; set; }
        /// <summary>
        /// This is fixed at false in this stub because no add row exists. In Infragistics the
        /// template add row reports true.
        /// </summary>
        public bool IsAddRow => false;
        public bool IsDataRow => true;
        /// <summary>
        /// This is fixed at false because the stub never creates group-by rows. In Infragistics a
        /// group-by row reports true here and false for IsDataRow.
        /// </summary>
        public bool IsGroupByRow => false;

        /// <summary>False: this grid has no data-scroll enumeration of rows.</summary>
        public bool IsEnumeratedForDataScroll => false;
        public bool IsDeleted { get; internal set; }
        public bool IsExpanded => _expanded;

        public bool Hidden
        {
            get => _hidden;
            set
            {
                _hidden = value;
                Grid.RefreshView();
            }
        }

        private bool _hidden;

        public bool Expanded
        {
            get => _expanded;
            set => SetExpanded(value, false);
        }

        public bool Selected
        {
            get => Grid.Selected.Rows.Contains(this);
            set
            {
                if (value)
                {
                    Grid.Selected.Rows.Add(this);
                }
                else
                {
                    Grid.Selected.Rows.Remove(this);
                }
            }
        }

        /// <summary>True when a column filter of the row's band rejects the row.</summary>
        public bool IsFilteredOut => Band.ColumnFilters.Any(f => !f.Accepts(this));

        public object GetCellValue(UltraGridColumn column)
        {
            if (column.Descriptor != null)
            {
                return column.Descriptor.GetValue(ListObject);
            }
            return _unbound.TryGetValue(column, out object value) ? value : null;
        }

        internal void SetCellValue(UltraGridColumn column, object value)
        {
            if (column.Descriptor == null)
            {
                _unbound[column] = value;
                return;
            }
            column.Descriptor.SetValue(ListObject, Convert(value, column.DataType));
        }

        private static object Convert(object value, Type type)
        {
            if (value == null || value is DBNull || type.IsInstanceOfType(value))
            {
                return value;
            }
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (value is string text && text.Length == 0 && (target.IsValueType || target != typeof(string)))
            {
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? value : null;
            }
            TypeConverter converter = TypeDescriptor.GetConverter(target);
            if (converter.CanConvertFrom(value.GetType()))
            {
                return converter.ConvertFrom(null, System.Globalization.CultureInfo.CurrentCulture, value);
            }
            return value is IConvertible ? System.Convert.ChangeType(value, target) : value;
        }

        internal void SetExpanded(bool expanded, bool recursive)
        {
            if (_expanded != expanded)
            {
                _expanded = expanded;
                Grid.OnRowExpandedChanged(this);
            }
            if (recursive)
            {
                foreach (UltraGridChildBand child in ChildBands)
                {
                    foreach (UltraGridRow row in child.Rows)
                    {
                        row.SetExpanded(expanded, true);
                    }
                }
            }
        }

        public void ExpandAll() => SetExpanded(true, true);

        public void Activate() => Grid.SetActiveRow(this);

        /// <summary>Removes the row's list object from its list.</summary>
        public bool Delete(bool displayPrompt) => Grid.DeleteRows(new[] { this }, displayPrompt);

        /// <summary>Commits pending edits of the row (values are written as they are set).</summary>
        public bool Update()
        {
            // This always returns true without writing anything back beyond raising the update
            // event. In Infragistics Update commits the row's pending changes to the data source
            // and returns false when that fails.
            Grid.OnRowUpdated(this);
            return true;
        }

        public void Refresh(RefreshRow action)
        {
            if (action == RefreshRow.FireInitializeRow)
            {
                Grid.OnInitializeRow(this);
            }
            Grid.RefreshView();
        }

        public UltraGridRow GetChild(ChildRow which)
        {
            List<UltraGridRow> rows = ChildBands.SelectMany(b => b.Rows).ToList();
            if (rows.Count == 0)
            {
                return null;
            }
            return which == ChildRow.First ? rows[0] : rows[rows.Count - 1];
        }

        public UltraGridRow GetSibling(SiblingRow which) => GetSibling(which, false);

        /// <summary>
        /// spanBands is ignored in this stub, so siblings come only from the rows of this row's own
        /// band. In Infragistics, passing true lets the search go on into rows of other bands.
        /// </summary>
        public UltraGridRow GetSibling(SiblingRow which, bool spanBands)
        {
            RowsCollection rows = ParentRow == null ? Grid.Rows : ParentRow.ChildBands.FirstOrDefault(b => b.Band == Band)?.Rows;
            if (rows == null || rows.Count == 0)
            {
                return null;
            }
            List<UltraGridRow> list = rows.ToList();
            int index = list.IndexOf(this);
            switch (which)
            {
                case SiblingRow.First:
                    return list[0];
                case SiblingRow.Last:
                    return list[list.Count - 1];
                case SiblingRow.Next:
                    return index + 1 < list.Count ? list[index + 1] : null;
                default:
                    return index > 0 ? list[index - 1] : null;
            }
        }

        internal void LoadChildren()
        {
            if (Grid.DisplayLayout.SingleBandView)
            {
                return;
            }
            foreach (UltraGridBand band in Band.ChildBands.ToList())
            {
                UltraGridChildBand child = ChildBands.FirstOrDefault(c => c.Band == band);
                if (child == null)
                {
                    child = new UltraGridChildBand(band, new RowsCollection(Grid, band, this));
                    ChildBands.Add(child);
                }
                object list = band.ListProperty.GetValue(ListObject);
                child.Rows.Load(list is IListSource source ? source.GetList() : list as IList);
            }
        }
    }

    /// <summary>A row heading a group of rows; this grid does not group rows, so none is made.</summary>
    public class UltraGridGroupByRow : UltraGridRow
    {
        private UltraGridGroupByRow(UltraGridBase grid, UltraGridBand band, UltraGridRow parentRow)
            : base(grid, band, parentRow, null)
        {
        }
    }

    public class ChildBandsCollection : IEnumerable<UltraGridChildBand>
    {
        private readonly List<UltraGridChildBand> _items = new List<UltraGridChildBand>();

        public int Count => _items.Count;
        public UltraGridChildBand this[int index] => _items[index];

        internal void Add(UltraGridChildBand child) => _items.Add(child);

        public IEnumerator<UltraGridChildBand> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class UltraGridChildBand
    {
        internal UltraGridChildBand(UltraGridBand band, RowsCollection rows)
        {
            Band = band;
            Rows = rows;
        }

        public UltraGridBand Band { get; }
        public RowsCollection Rows { get; }
    }

    public class CellsCollection : IEnumerable<UltraGridCell>
    {
        private readonly Dictionary<UltraGridColumn, UltraGridCell> _cells = new Dictionary<UltraGridColumn, UltraGridCell>();
        private readonly UltraGridRow _row;

        internal CellsCollection(UltraGridRow row)
        {
            _row = row;
        }

        public UltraGridCell this[int index] => this[_row.Band.Columns[index]];
        public UltraGridCell this[string key] => this[_row.Band.Columns[key]];

        public UltraGridCell this[UltraGridColumn column]
        {
            get
            {
                if (!_cells.TryGetValue(column, out UltraGridCell cell))
                {
                    cell = new UltraGridCell(_row, column);
                    _cells[column] = cell;
                }
                return cell;
            }
        }

        public IEnumerator<UltraGridCell> GetEnumerator() => _row.Band.Columns.Select(c => this[c]).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class UltraGridCell
    {
        internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
        {
            Row = row;
            Column = column;
        }

        public UltraGridRow Row { get; }
        public UltraGridColumn Column { get; }
        public UltraGridBand Band => Row.Band;
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance ActiveAppearance { get; set; } = new Appearance();
        public Appearance SelectedAppearance { get; set; } = new Appearance();
        public Activation Activation { get; set; }
        public CellDisplayStyle CellDisplayStyle { get; set; }
        public ColumnStyle Style { get; set; }
        public DefaultableBoolean TabStop { get; set; }
        public IValueList ValueList { get; set; }
        public bool IsInEditMode => Row.Grid.EditingCell == this;
        public EmbeddableEditorBase EditorResolved => Column.Editor ?? new EditorWithText();

        public bool Selected
        {
            get => Row.Grid.Selected.Cells.Contains(this);
            set
            {
                if (value)
                {
                    Row.Grid.Selected.Cells.Add(this);
                }
                else
                {
                    Row.Grid.Selected.Cells.Remove(this);
                }
            }
        }

        public object Value
        {
            get => Row.GetCellValue(Column);
            set => SetValue(value, false);
        }

        /// <summary>The display text: the editor's text while in edit, the value list's text for the value, else the editor's data filter text, else the value's text.</summary>
        public string Text
        {
            get
            {
                if (IsInEditMode && Row.Grid.EditingText != null)
                {
                    return Row.Grid.EditingText;
                }
                object value = Value;
                if (value == null || value is DBNull)
                {
                    return string.Empty;
                }
                if ((ValueList ?? Column.ValueList) is ValueList list)
                {
                    ValueListItem item = list.ValueListItems.FirstOrDefault(i => SameValue(i.DataValue, value));
                    if (item != null)
                    {
                        return item.DisplayText;
                    }
                }
                IEditorDataFilter filter = Column.Editor.DataFilter;
                if (filter != null)
                {
                    var args = new EditorDataFilterConvertArgs(value, ConversionDirection.OwnerToEditor);
                    object shown = filter.Convert(args);
                    if (args.Handled)
                    {
                        return System.Convert.ToString(shown);
                    }
                }
                return !string.IsNullOrEmpty(Column.Format) && value is IFormattable formattable ? formattable.ToString(Column.Format, null) : value.ToString();
            }
        }

        /// <summary>The cell's value list (or its column's) with its selected item on the cell's value, or on the editor's text while in edit.</summary>
        public IValueList ValueListResolved
        {
            get
            {
                IValueList list = ValueList ?? Column.ValueList;
                if (list is ValueList valueList)
                {
                    object value = IsInEditMode ? Row.Grid.EditingText ?? Value : Value;
                    valueList.SelectedItem = valueList.ValueListItems.FirstOrDefault(i => SameValue(i.DataValue, value) || Equals(i.DisplayText, value as string));
                }
                return list;
            }
        }

        /// <summary>Equal values; an enum item also matches its number (a data table may hold an enum column's values as numbers).</summary>
        internal static bool SameValue(object itemValue, object value)
        {
            if (Equals(itemValue, value))
            {
                return true;
            }
            return itemValue is Enum && value != null && value.GetType().IsPrimitive && System.Convert.ToInt64(itemValue) == System.Convert.ToInt64(value);
        }

        /// <summary>
        /// storeInUndo is ignored in this stub, so no undo entry is recorded. In Infragistics,
        /// passing true adds the change to the grid's undo history.
        /// </summary>
        public void SetValue(object value, bool storeInUndo)
        {
            Row.SetCellValue(Column, value);
            Row.Grid.OnCellUpdated(this);
        }

        public bool Activate() => Row.Grid.SetActiveCell(this);

        public void Refresh() => Row.Grid.RefreshView();
    }

    /// <summary>The rows and cells selected in a grid.</summary>
    public class Selected
    {
        internal Selected(UltraGridBase grid)
        {
            Rows = new SelectedItems<UltraGridRow>(grid);
            Cells = new SelectedItems<UltraGridCell>(grid);
        }

        public SelectedItems<UltraGridRow> Rows { get; }
        public SelectedItems<UltraGridCell> Cells { get; }
    }

    public class SelectedItems<T> : IEnumerable<T>
    {
        private readonly List<T> _items = new List<T>();
        private readonly UltraGridBase _grid;

        internal SelectedItems(UltraGridBase grid)
        {
            _grid = grid;
        }

        public int Count => _items.Count;
        public T this[int index] => _items[index];

        public bool Contains(T item) => _items.Contains(item);

        public void Add(T item)
        {
            if (!_items.Contains(item))
            {
                _items.Add(item);
                _grid.RefreshSelection();
            }
        }

        public void AddRange(T[] items)
        {
            _items.AddRange(items.Where(i => !_items.Contains(i)).Distinct());
            _grid.RefreshSelection();
        }

        public void Remove(T item)
        {
            if (_items.Remove(item))
            {
                _grid.RefreshSelection();
            }
        }

        public void Clear()
        {
            _items.Clear();
            _grid.RefreshSelection();
        }

        internal void Set(IEnumerable<T> items)
        {
            _items.Clear();
            _items.AddRange(items);
        }

        public IEnumerator<T> GetEnumerator() => _items.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
