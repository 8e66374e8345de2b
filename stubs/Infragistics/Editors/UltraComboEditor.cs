// Stand-in for the control suite's combo editor (outside code not available here): a ComboBox inside showing the value
// list items (or the rows of a data source); keeps the selected item and the value, checks items in a checked list,
// and raises the selection and value events.

namespace Infragistics.Win.UltraWinEditors
{
    public class ComboCheckedListSettings
    {
        public CheckStyle CheckBoxStyle { get; set; }
        public EditorWithComboValueSource EditorValueSource { get; set; }
        public ItemCheckArea ItemCheckArea { get; set; }
    }

    public class UltraComboEditor : EditorButtonControlBase
    {
        private ValueList _valueList = new ValueList();
        private ValueListItem _selected;
        private object _dataSource;
        private string _displayMember;
        private string _valueMember;
        private object _lastValue;
        private bool _syncing;

        public UltraComboEditor()
            : base(new ComboBox { DropDownStyle = ComboBoxStyle.DropDown })
        {
            Combo.DropDown += (s, e) =>
            {
                // The CancelEventArgs is dropped and the list opens anyway, while in the library
                // setting Cancel in BeforeDropDown keeps the list closed.
                BeforeDropDown?.Invoke(this, new CancelEventArgs());
                SyncItems();
            };
            Combo.Enter += (s, e) => SyncItems();
            Combo.SelectedIndexChanged += (s, e) =>
            {
                if (!_syncing)
                {
                    SetSelected(Combo.SelectedItem as ValueListItem);
                }
            };
            Combo.SelectionChangeCommitted += (s, e) =>
            {
                if (CheckedListSettings.CheckBoxStyle == CheckStyle.CheckBox && Combo.SelectedItem is ValueListItem item)
                {
                    item.CheckState = item.CheckState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;
                    OnValueChanged(EventArgs.Empty);
                }
                SelectionChangeCommitted?.Invoke(this, e);
            };
            Combo.TextChanged += (s, e) => CheckValue();
            Combo.Leave += (s, e) =>
            {
                if (LimitToList && Items.All(i => i.DisplayText != Combo.Text))
                {
                    Combo.Text = _selected?.DisplayText ?? string.Empty;
                }
            };
        }

        public event CancelEventHandler BeforeDropDown;
        public event EventHandler SelectionChanged;
        public event EventHandler SelectionChangeCommitted;

        private ComboBox Combo => (ComboBox)EditArea;

        public ValueList ValueList
        {
            get => _valueList;
            set
            {
                _valueList = value ?? new ValueList();
                SyncItems();
            }
        }

        public ValueListItemsCollection Items => _valueList.ValueListItems;
        public ComboCheckedListSettings CheckedListSettings { get; } = new ComboCheckedListSettings();
        public IEnumerable<ValueListItem> CheckedItems => Items.Where(i => i.CheckState == CheckState.Checked).ToList();
        public bool LimitToList { get; set; }
        public bool Nullable { get; set; } = true;
        public ValueListSortStyle SortStyle { get; set; }
        /// <summary>
        /// This is only stored: the inner ComboBox's own AutoCompleteMode is never set, so typed
        /// text is not completed here as it is in the library.
        /// </summary>
        public AutoCompleteMode AutoCompleteMode { get; set; }
        public int MaxDropDownItems { get => Combo.MaxDropDownItems; set => Combo.MaxDropDownItems = value; }

        public DropDownStyle DropDownStyle
        {
            get => Combo.DropDownStyle == ComboBoxStyle.DropDownList ? DropDownStyle.DropDownList : DropDownStyle.DropDown;
            set => Combo.DropDownStyle = value == DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
        }

        public object DataSource { get => _dataSource; set { _dataSource = value; FillFromDataSource(); } }
        public string DisplayMember { get => _displayMember; set { _displayMember = value; FillFromDataSource(); } }
        public string ValueMember { get => _valueMember; set { _valueMember = value; FillFromDataSource(); } }

        public ValueListItem SelectedItem
        {
            get => _selected != null && Items.Contains(_selected) ? _selected : null;
            set => SetSelected(value);
        }

        public int SelectedIndex
        {
            get => SelectedItem == null ? -1 : Items.IndexOf(_selected);
            set => SetSelected(value >= 0 && value < Items.Count ? Items[value] : null);
        }

        /// <summary>The data value of the selected item; typed text that names no item is the value itself.</summary>
        public object Value
        {
            get
            {
                if (SelectedItem != null && Combo.Text == _selected.DisplayText)
                {
                    return _selected.DataValue;
                }
                return string.IsNullOrEmpty(Combo.Text) ? null : Combo.Text;
            }
            set
            {
                ValueListItem item = Items.FirstOrDefault(i => Equals(i.DataValue, value));
                if (item != null || value == null || value is DBNull)
                {
                    SetSelected(item);
                }
                else
                {
                    _selected = null;
                    Combo.Text = value.ToString();
                }
            }
        }

        private void SetSelected(ValueListItem item)
        {
            bool changed = item != _selected;
            _selected = item;
            SyncItems();
            _syncing = true;
            Combo.SelectedItem = item;
            if (item == null && Combo.DropDownStyle != ComboBoxStyle.DropDownList)
            {
                Combo.Text = string.Empty;
            }
            _syncing = false;
            if (changed)
            {
                SelectionChanged?.Invoke(this, EventArgs.Empty);
            }
            CheckValue();
        }

        private void CheckValue()
        {
            object value = Value;
            if (!_syncing && !Equals(value, _lastValue))
            {
                _lastValue = value;
                OnValueChanged(EventArgs.Empty);
            }
        }

        /// <summary>Puts the items (sorted when asked) into the inner ComboBox when they differ from what it shows.</summary>
        private void SyncItems()
        {
            IEnumerable<ValueListItem> items = Items;
            if (SortStyle != ValueListSortStyle.None)
            {
                items = SortStyle == ValueListSortStyle.Ascending ? items.OrderBy(i => i.DisplayText) : items.OrderByDescending(i => i.DisplayText);
            }
            object[] wanted = items.Cast<object>().ToArray();
            if (!wanted.SequenceEqual(Combo.Items.Cast<object>()))
            {
                _syncing = true;
                string text = Combo.Text;
                Combo.Items.Clear();
                Combo.Items.AddRange(wanted);
                Combo.SelectedItem = SelectedItem;
                if (SelectedItem == null && Combo.DropDownStyle != ComboBoxStyle.DropDownList)
                {
                    Combo.Text = text;
                }
                _syncing = false;
            }
        }

        private void FillFromDataSource()
        {
            if (_dataSource == null)
            {
                return;
            }
            Items.Clear();
            foreach (object row in ListBindingHelper.GetList(_dataSource, string.Empty) as IEnumerable ?? new object[0])
            {
                PropertyDescriptorCollection props = TypeDescriptor.GetProperties(row);
                object value = string.IsNullOrEmpty(_valueMember) ? row : props[_valueMember]?.GetValue(row);
                object display = string.IsNullOrEmpty(_displayMember) ? value : props[_displayMember]?.GetValue(row);
                Items.Add(value, display?.ToString());
            }
            SyncItems();
        }
    }
}
