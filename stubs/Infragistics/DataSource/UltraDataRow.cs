// Stand-in for the control suite's data source rows (outside code not available here): values per column, child row lists per child band.

namespace Infragistics.Win.UltraWinDataSource
{
    public class UltraDataRow
    {
        private readonly Dictionary<UltraDataColumn, object> _values = new Dictionary<UltraDataColumn, object>();
        private readonly Dictionary<UltraDataBand, UltraDataRowsCollection> _children = new Dictionary<UltraDataBand, UltraDataRowsCollection>();

        internal UltraDataRow(UltraDataRowsCollection owner)
        {
            Owner = owner;
        }

        internal UltraDataRowsCollection Owner { get; }
        public UltraDataBand Band => Owner.Band;
        public UltraDataRow ParentRow => Owner.ParentRow;
        public int Index => Owner.IndexOf(this);
        public object Tag { get; set; }

        public object this[int column] { get => GetCellValue(Band.Columns[column]); set => SetCellValue(Band.Columns[column], value, false); }
        public object this[string column] { get => GetCellValue(Band.Columns[column]); set => SetCellValue(Band.Columns[column], value, false); }
        public object this[UltraDataColumn column] { get => GetCellValue(column); set => SetCellValue(column, value, false); }

        public object GetCellValue(string column) => GetCellValue(Band.Columns[column]);

        public object GetCellValue(UltraDataColumn column) => _values.TryGetValue(column, out object value) ? value : column.DefaultValue ?? DBNull.Value;

        public void SetCellValue(string column, object value) => SetCellValue(Band.Columns[column], value, true);

        public void SetCellValue(int column, object value, bool raiseEvents) => SetCellValue(Band.Columns[column], value, raiseEvents);

        public void SetCellValue(UltraDataColumn column, object value, bool raiseEvents)
        {
            UltraDataSource source = Band.Source;
            if (raiseEvents && source != null && !source.RaiseCellDataUpdating(this, column, value))
            {
                return;
            }
            _values[column] = value;
            if (raiseEvents && source != null)
            {
                source.RaiseCellDataUpdated(this, column, value);
            }
            source?.OnDataChanged();
        }

        /// <summary>Sets values in column order without events (rows being created).</summary>
        internal void Load(object[] values)
        {
            for (int i = 0; values != null && i < values.Length && i < Band.Columns.Count; i++)
            {
                _values[Band.Columns[i]] = values[i];
            }
        }

        public UltraDataRowsCollection GetChildRows(string band) => GetChildRows(Band.ChildBands[band]);

        public UltraDataRowsCollection GetChildRows(int band) => GetChildRows(Band.ChildBands[band]);

        public UltraDataRowsCollection GetChildRows(UltraDataBand band)
        {
            if (!_children.TryGetValue(band, out UltraDataRowsCollection rows))
            {
                rows = new UltraDataRowsCollection(Band.Source, band, this);
                _children[band] = rows;
            }
            return rows;
        }

        internal void EndEdit() => Band.Source?.RaiseRowEndEdit(this);
    }

    public class UltraDataRowsCollection : IList, ITypedList
    {
        private readonly List<UltraDataRow> _rows = new List<UltraDataRow>();
        private readonly UltraDataSource _source;

        internal UltraDataRowsCollection(UltraDataSource source, UltraDataBand band, UltraDataRow parentRow)
        {
            _source = source;
            Band = band;
            ParentRow = parentRow;
        }

        internal UltraDataBand Band { get; }
        internal UltraDataRow ParentRow { get; }
        public int Count => _rows.Count;

        public UltraDataRow Add() => Add(null);

        /// <summary>Rows added from code raise no events; a row added through a bound grid does.</summary>
        public UltraDataRow Add(object[] values) => Add(values, false);

        internal UltraDataRow Add(object[] values, bool raiseEvents)
        {
            if (raiseEvents && _source != null && !_source.RaiseRowAdding())
            {
                return null;
            }
            var row = new UltraDataRow(this);
            row.Load(values);
            _rows.Add(row);
            if (raiseEvents)
            {
                _source?.RaiseRowAdded(row);
            }
            else
            {
                _source?.OnDataChanged();
            }
            return row;
        }

        public void Remove(UltraDataRow row)
        {
            if (_rows.Remove(row))
            {
                _source?.RaiseRowDeleted(row);
            }
        }

        public void Clear()
        {
            _rows.Clear();
            _source?.OnDataChanged();
        }

        public int IndexOf(UltraDataRow row) => _rows.IndexOf(row);

        public IEnumerator GetEnumerator() => _rows.GetEnumerator();

        PropertyDescriptorCollection ITypedList.GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            UltraDataBand band = Band;
            foreach (PropertyDescriptor accessor in listAccessors ?? new PropertyDescriptor[0])
            {
                band = (accessor as UltraDataPropertyDescriptor)?.ChildBand ?? band;
            }
            return band.GetItemProperties();
        }

        string ITypedList.GetListName(PropertyDescriptor[] listAccessors) => Band.Key;

        object IList.this[int index] { get => _rows[index]; set => throw new NotSupportedException(); }
        bool IList.IsReadOnly => false;
        bool IList.IsFixedSize => false;
        int IList.Add(object value)
        {
            Add();
            return _rows.Count - 1;
        }
        bool IList.Contains(object value) => _rows.Contains(value as UltraDataRow);
        int IList.IndexOf(object value) => _rows.IndexOf(value as UltraDataRow);
        void IList.Insert(int index, object value) => throw new NotSupportedException();
        void IList.Remove(object value) => Remove(value as UltraDataRow);
        void IList.RemoveAt(int index) => Remove(_rows[index]);
        bool ICollection.IsSynchronized => false;
        object ICollection.SyncRoot => this;
        void ICollection.CopyTo(Array array, int index) => ((ICollection)_rows).CopyTo(array, index);
    }

    /// <summary>Exposes a column value, or a child band's rows, of an UltraDataRow to a bound grid.</summary>
    internal class UltraDataPropertyDescriptor : PropertyDescriptor
    {
        private readonly UltraDataColumn _column;
        private readonly UltraDataBand _childBand;

        public UltraDataPropertyDescriptor(UltraDataColumn column, UltraDataBand childBand)
            : base(column?.Key ?? childBand.Key, null)
        {
            _column = column;
            _childBand = childBand;
        }

        public UltraDataBand ChildBand => _childBand;
        public override Type ComponentType => typeof(UltraDataRow);
        public override bool IsReadOnly => _column == null || _column.ReadOnly == DefaultableBoolean.True;
        public override Type PropertyType => _column?.DataType ?? typeof(UltraDataRowsCollection);
        public override bool CanResetValue(object component) => false;
        public override void ResetValue(object component)
        {
        }
        public override bool ShouldSerializeValue(object component) => false;

        public override object GetValue(object component)
        {
            var row = (UltraDataRow)component;
            return _column != null ? row.GetCellValue(_column) : row.GetChildRows(_childBand);
        }

        public override void SetValue(object component, object value)
        {
            var row = (UltraDataRow)component;
            row.SetCellValue(_column, value, true);
        }
    }
}
