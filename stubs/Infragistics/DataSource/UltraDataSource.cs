// Stand-in for the control suite's in-memory data source (outside code not available here): bands of typed columns,
// rows holding values and child rows, change events; a grid binds to it through IListSource/ITypedList.

namespace Infragistics.Win.UltraWinDataSource
{
    public class UltraDataSource : Component, ISupportInitialize, IListSource
    {
        public UltraDataSource()
        {
            Band = new UltraDataBand("Band 0") { Source = this };
            Rows = new UltraDataRowsCollection(this, Band, null);
        }

        public UltraDataSource(IContainer container)
            : this()
        {
            container?.Add(this);
        }

        public UltraDataBand Band { get; }
        public UltraDataRowsCollection Rows { get; }
        public bool AllowAdd { set => Band.AllowAdd = value ? DefaultableBoolean.True : DefaultableBoolean.False; }
        public bool AllowDelete { set => Band.AllowDelete = value ? DefaultableBoolean.True : DefaultableBoolean.False; }
        public bool ReadOnly { set => Band.ReadOnly = value ? DefaultableBoolean.True : DefaultableBoolean.False; }

        public event CellDataUpdatingEventHandler CellDataUpdating;
        public event CellDataUpdatedEventHandler CellDataUpdated;
        public event RowAddingEventHandler RowAdding;
        public event RowAddedEventHandler RowAdded;
        public event RowDeletedEventHandler RowDeleted;
        public event RowEndEditEventHandler RowEndEdit;

        /// <summary>Raised after any change of rows or values; bound grids reload from it.</summary>
        internal event EventHandler DataChanged;

        public void Reset()
        {
            Rows.Clear();
            Band.Columns.Clear();
            Band.ChildBands.Clear();
            OnDataChanged();
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        bool IListSource.ContainsListCollection => false;

        IList IListSource.GetList() => Rows;

        internal void OnDataChanged() => DataChanged?.Invoke(this, EventArgs.Empty);

        internal bool RaiseRowAdding()
        {
            var e = new RowAddingEventArgs();
            RowAdding?.Invoke(this, e);
            return !e.Cancel;
        }

        internal void RaiseRowAdded(UltraDataRow row)
        {
            RowAdded?.Invoke(this, new RowAddedEventArgs(row));
            OnDataChanged();
        }

        internal void RaiseRowDeleted(UltraDataRow row)
        {
            RowDeleted?.Invoke(this, new RowDeletedEventArgs(row));
            OnDataChanged();
        }

        internal bool RaiseCellDataUpdating(UltraDataRow row, UltraDataColumn column, object value)
        {
            var e = new CellDataUpdatingEventArgs(row, column, value);
            CellDataUpdating?.Invoke(this, e);
            return !e.Cancel;
        }

        internal void RaiseCellDataUpdated(UltraDataRow row, UltraDataColumn column, object value)
        {
            CellDataUpdated?.Invoke(this, new CellDataUpdatedEventArgs(row, column, value));
        }

        internal void RaiseRowEndEdit(UltraDataRow row) => RowEndEdit?.Invoke(this, new RowEndEditEventArgs(row));
    }

    public class UltraDataBand
    {
        public UltraDataBand(string key)
        {
            Key = key;
            Columns = new UltraDataColumnsCollection(this);
            ChildBands = new UltraDataBandsCollection(this);
        }

        public string Key { get; set; }
        public object Tag { get; set; }
        public DefaultableBoolean AllowAdd { get; set; }
        public DefaultableBoolean AllowDelete { get; set; }
        public DefaultableBoolean ReadOnly { get; set; }
        public UltraDataColumnsCollection Columns { get; }
        public UltraDataBandsCollection ChildBands { get; }
        public UltraDataBand ParentBand { get; internal set; }
        public int Index => ParentBand == null ? 0 : ParentBand.ChildBands.IndexOf(this);
        internal UltraDataSource Source { get => _source ?? ParentBand?.Source; set => _source = value; }

        private UltraDataSource _source;

        /// <summary>The descriptors a bound grid sees: one per column, then one per child band.</summary>
        internal PropertyDescriptorCollection GetItemProperties()
        {
            var list = new List<PropertyDescriptor>();
            foreach (UltraDataColumn column in Columns)
            {
                list.Add(new UltraDataPropertyDescriptor(column, null));
            }
            foreach (UltraDataBand child in ChildBands)
            {
                list.Add(new UltraDataPropertyDescriptor(null, child));
            }
            return new PropertyDescriptorCollection(list.ToArray());
        }
    }

    public class UltraDataColumn
    {
        public UltraDataColumn(string key)
        {
            Key = key;
        }

        public string Key { get; }
        public Type DataType { get; set; } = typeof(string);
        public object DefaultValue { get; set; }
        public DefaultableBoolean AllowDBNull { get; set; }
        public DefaultableBoolean ReadOnly { get; set; }
        public object Tag { get; set; }
        public UltraDataBand Band { get; internal set; }
        public int Index => Band.Columns.IndexOf(this);
    }

    public class UltraDataColumnsCollection : IEnumerable
    {
        private readonly List<UltraDataColumn> _items = new List<UltraDataColumn>();
        private readonly UltraDataBand _band;

        internal UltraDataColumnsCollection(UltraDataBand band)
        {
            _band = band;
        }

        public int Count => _items.Count;
        public UltraDataColumn this[int index] => _items[index];
        public UltraDataColumn this[string key] => _items.Find(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase)) ?? throw new ArgumentException("No column " + key);

        public UltraDataColumn Add(string key, Type dataType)
        {
            var column = new UltraDataColumn(key) { DataType = dataType };
            Insert(column);
            return column;
        }

        public UltraDataColumn Add(string key) => Add(key, typeof(string));

        public void AddRange(object[] columns)
        {
            foreach (UltraDataColumn column in columns)
            {
                Insert(column);
            }
        }

        public bool Exists(string key) => _items.Exists(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase));

        public int IndexOf(UltraDataColumn column) => _items.IndexOf(column);

        internal void Clear() => _items.Clear();

        private void Insert(UltraDataColumn column)
        {
            column.Band = _band;
            _items.Add(column);
        }

        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }

    public class UltraDataBandsCollection : IEnumerable
    {
        private readonly List<UltraDataBand> _items = new List<UltraDataBand>();
        private readonly UltraDataBand _parent;

        internal UltraDataBandsCollection(UltraDataBand parent)
        {
            _parent = parent;
        }

        public int Count => _items.Count;
        public UltraDataBand this[int index] => _items[index];
        public UltraDataBand this[string key] => _items.Find(b => b.Key == key) ?? throw new ArgumentException("No band " + key);
        public UltraDataBand[] All => _items.ToArray();

        public UltraDataBand Add(string key)
        {
            var band = new UltraDataBand(key);
            AddRange(new object[] { band });
            return band;
        }

        public void AddRange(object[] bands)
        {
            foreach (UltraDataBand band in bands)
            {
                band.ParentBand = _parent;
                _items.Add(band);
            }
        }

        public int IndexOf(UltraDataBand band) => _items.IndexOf(band);

        internal void Clear() => _items.Clear();

        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }
}
