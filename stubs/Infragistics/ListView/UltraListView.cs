// Stand-in for the control suite's list view (outside code not available here): items by key with value, sub-items per
// column, check state and selection, shown in a plain ListView inside; raises selection, check and double-click events.
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinListView
{
    /// <summary>
    /// Keeps a model of keyed items with values, sub-item values per column, check state and a
    /// selection, and shows it by rebuilding an inner WinForms ListView from scratch. Adding,
    /// inserting, removing or clearing items, setting the active item, changing the view style, and
    /// each EndUpdate or EndInit call RefreshView, which returns at once while more BeginUpdate
    /// calls than EndUpdate calls have been made. While a rebuild runs, the _syncing flag makes the
    /// inner list's selection and check events be ignored, so only changes made outside a rebuild
    /// are copied back into SelectedItems and CheckState and raised again as this control's events.
    /// PerformAction changes the selection in the model, rebuilds the list and raises
    /// ItemSelectionChanged itself. Setting a DrawFilter turns on owner drawing, and in every view
    /// but Details each item's icon area is offered to the filter before the item's label is drawn
    /// by hand.
    /// </summary>
    public enum AutoFitColumns { ResizeAllColumns }
    public enum LassoSelectMode { Advanced }
    public enum SelectionType { Default, Single }
    public enum UltraListViewAction { SelectFirst, AppendSelectLast }
    public enum UltraListViewStyle { Details, List, Icons, Tiles, Thumbnails }

    public delegate void ItemSelectionChangedEventHandler(object sender, ItemSelectionChangedEventArgs e);
    public delegate void ItemCheckStateChangedEventHandler(object sender, ItemCheckStateChangedEventArgs e);
    public delegate void ItemDoubleClickEventHandler(object sender, ItemDoubleClickEventArgs e);

    /// <summary>The selected items; All gives them as an array, First the first of them.</summary>
    public class SelectedItemsCollection : List<UltraListViewItem>
    {
        public IEnumerable<object> All => ToArray();
        public UltraListViewItem First => Count > 0 ? this[0] : null;
    }

    public class ItemSelectionChangedEventArgs : EventArgs
    {
        internal ItemSelectionChangedEventArgs(List<UltraListViewItem> items)
        {
            SelectedItems = items;
        }

        public List<UltraListViewItem> SelectedItems { get; }
    }

    public class ItemCheckStateChangedEventArgs : EventArgs
    {
        internal ItemCheckStateChangedEventArgs(UltraListViewItem item)
        {
            Item = item;
        }

        public UltraListViewItem Item { get; }
    }

    public class ItemDoubleClickEventArgs : ItemCheckStateChangedEventArgs
    {
        internal ItemDoubleClickEventArgs(UltraListViewItem item)
            : base(item)
        {
        }
    }

    public class ListSettings
    {
        public bool MultiColumn { get; set; }
        public Size ImageSize { get; set; }
        public ImageList ImageList { get; set; }
        public CheckBoxStyle CheckBoxStyle { get; set; }
    }

    public class DetailsSettings
    {
        public AutoFitColumns AutoFitColumns { get; set; }
        public bool FullRowSelect { get; set; }
        public bool AllowColumnSizing { get; set; }
        public bool AllowColumnMoving { get; set; }
        public bool AllowColumnSorting { get; set; }
        public bool SubItemColumnsVisibleByDefault { get; set; } = true;
        public Size ImageSize { get; set; }
        public Size ColumnHeaderImageSize { get; set; }
    }

    public class ItemSettings
    {
        public DefaultableBoolean AllowEdit { get; set; }
        public bool HideSelection { get; set; }
        public Appearance ActiveAppearance { get; set; } = new Appearance();
        public SelectionType SelectionType { get; set; }
        public LassoSelectMode LassoSelectMode { get; set; }
    }

    public class UltraListViewMainColumn
    {
        public string Text { get; set; }
        public Type DataType { get; set; }
        public int Width { get; set; } = 200;
        public int VisiblePositionInDetailsView { get; set; }
        public DefaultableBoolean AllowMoving { get; set; }
        public DefaultableBoolean AllowSizing { get; set; }
        public DefaultableBoolean AllowSorting { get; set; }
    }

    /// <summary>The element of an item, handed to draw filters as the ancestor of the item's image area.</summary>
    public class UltraListViewItemUIElement : UIElement
    {
        internal UltraListViewItemUIElement(UltraListViewItem item)
            : base(null, item)
        {
        }

        public UltraListViewItem Item => (UltraListViewItem)Context;
    }

    public class UltraListViewIconicImageAreaUIElement : UIElement
    {
        internal UltraListViewIconicImageAreaUIElement(UIElement parent)
            : base(parent)
        {
        }
    }

    public class UltraListViewSubItemColumn
    {
        public UltraListViewSubItemColumn(string key)
        {
            Key = key;
        }

        public string Key { get; set; }
        public string Text { get; set; }
        public Type DataType { get; set; }
        public Appearance SubItemAppearance { get; set; }
        public int VisiblePositionInDetailsView { get; set; }
    }

    public class UltraListViewSubItem
    {
        public object Value { get; set; }
    }

    public class UltraListViewItem
    {
        private readonly Dictionary<string, UltraListViewSubItem> _subItems = new Dictionary<string, UltraListViewSubItem>();

        public UltraListViewItem(object value, UltraListViewSubItem[] subItems)
        {
            Value = value;
            for (int i = 0; subItems != null && i < subItems.Length; i++)
            {
                _subItems[i.ToString()] = subItems[i];
            }
        }

        internal UltraListView Owner { get; set; }
        public string Key { get; set; }
        public object Value { get; set; }
        public string Text => Value?.ToString() ?? string.Empty;
        public object Tag { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public int Index => Owner?.Items.IndexOf(this) ?? -1;
        public bool IsSelected => Owner?.SelectedItems.Contains(this) == true;
        public CheckState CheckState { get; set; }
        public UltraListViewItem SubItems => this;

        /// <summary>The sub-item of a column, by key or by column index.</summary>
        public UltraListViewSubItem this[string columnKey]
        {
            get
            {
                if (!_subItems.TryGetValue(columnKey, out UltraListViewSubItem subItem))
                {
                    subItem = new UltraListViewSubItem();
                    _subItems[columnKey] = subItem;
                }
                return subItem;
            }
        }

        public UltraListViewSubItem this[int index] => this[Owner?.SubItemColumns.ElementAtOrDefault(index)?.Key ?? index.ToString()];
    }

    public class UltraListViewItemsCollection : IEnumerable<UltraListViewItem>
    {
        private readonly List<UltraListViewItem> _items = new List<UltraListViewItem>();
        private readonly UltraListView _owner;

        internal UltraListViewItemsCollection(UltraListView owner)
        {
            _owner = owner;
        }

        public int Count => _items.Count;
        public UltraListViewItem this[int index] => _items[index];
        public UltraListViewItem this[string key] => _items.FirstOrDefault(i => i.Key == key);

        public bool Exists(string key) => this[key] != null;

        public UltraListViewItem Add(string key, object value) => Add(new UltraListViewItem(value, null) { Key = key });

        public UltraListViewItem Add(UltraListViewItem item)
        {
            Insert(_items.Count, item);
            return item;
        }

        public void Insert(int index, UltraListViewItem item)
        {
            item.Owner = _owner;
            _items.Insert(index, item);
            _owner.RefreshView();
        }

        public void Remove(UltraListViewItem item)
        {
            _items.Remove(item);
            _owner.SelectedItems.Remove(item);
            _owner.RefreshView();
        }

        public void Clear()
        {
            _items.Clear();
            _owner.SelectedItems.Clear();
            _owner.RefreshView();
        }

        public int IndexOf(UltraListViewItem item) => _items.IndexOf(item);

        public IEnumerator<UltraListViewItem> GetEnumerator() => _items.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class UltraListView : Control, ISupportInitialize
    {
        private readonly ListView _view;
        private readonly ImageList _smallImages = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
        private readonly ImageList _largeImages = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(48, 48) };
        private UltraListViewStyle _style;
        private int _updateDepth;
        private bool _syncing;

        public UltraListView()
        {
            Items = new UltraListViewItemsCollection(this);
            _view = new ListView { Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true, HideSelection = false, SmallImageList = _smallImages, LargeImageList = _largeImages };
            _view.DrawItem += View_DrawItem;
            _view.DrawSubItem += (s, e) => e.DrawDefault = true;
            _view.DrawColumnHeader += (s, e) => e.DrawDefault = true;
            Controls.Add(_view);
            _view.SelectedIndexChanged += (s, e) =>
            {
                if (_syncing)
                {
                    return;
                }
                SelectedItems.Clear();
                SelectedItems.AddRange(_view.SelectedItems.Cast<ListViewItem>().Select(i => (UltraListViewItem)i.Tag));
                _activeItem = (_view.FocusedItem ?? _view.SelectedItems.Cast<ListViewItem>().FirstOrDefault())?.Tag as UltraListViewItem ?? _activeItem;
                ItemSelectionChanged?.Invoke(this, new ItemSelectionChangedEventArgs(SelectedItems.ToList()));
            };
            _view.ItemChecked += (s, e) =>
            {
                if (!_syncing)
                {
                    var item = (UltraListViewItem)e.Item.Tag;
                    item.CheckState = e.Item.Checked ? CheckState.Checked : CheckState.Unchecked;
                    ItemCheckStateChanged?.Invoke(this, new ItemCheckStateChangedEventArgs(item));
                }
            };
            _view.DoubleClick += (s, e) =>
            {
                if (_view.FocusedItem?.Tag is UltraListViewItem item)
                {
                    ItemDoubleClick?.Invoke(this, new ItemDoubleClickEventArgs(item));
                }
            };
            _view.MouseDown += (s, e) => OnMouseDown(e);
        }

        public UltraListViewItemsCollection Items { get; }
        public SelectedItemsCollection SelectedItems { get; } = new SelectedItemsCollection();
        public List<UltraListViewSubItemColumn> SubItemColumns { get; } = new List<UltraListViewSubItemColumn>();
        public UltraListViewMainColumn MainColumn { get; } = new UltraListViewMainColumn();
        public ListSettings ViewSettingsList { get; } = new ListSettings();
        public DetailsSettings ViewSettingsDetails { get; } = new DetailsSettings();
        public ItemSettings ItemSettings { get; } = new ItemSettings();
        public bool ShowGroups { get; set; }
        public DefaultableBoolean GroupHeadersVisible { get; set; }
        public bool AutoKeyboardSearch { get; set; } = true;
        public UIElementBorderStyle BorderStyle { get; set; }
        public ScrollBarLook ScrollBarLook { get; } = new ScrollBarLook();

        /// <summary>The item with the focus; setting it shows it focused and in view.</summary>
        public UltraListViewItem ActiveItem
        {
            get => _activeItem != null && Items.IndexOf(_activeItem) >= 0 ? _activeItem : null;
            set
            {
                _activeItem = value;
                RefreshView();
            }
        }

        private UltraListViewItem _activeItem;

        /// <summary>Draws the image area of the items in the iconic views through the filter.</summary>
        public IUIElementDrawFilter DrawFilter
        {
            get => _drawFilter;
            set
            {
                _drawFilter = value;
                _view.OwnerDraw = value != null;
                _view.Invalidate();
            }
        }

        private IUIElementDrawFilter _drawFilter;

        public UltraListViewStyle View
        {
            get => _style;
            set
            {
                if (_style != value)
                {
                    _style = value;
                    RefreshView();
                    ViewChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public event ItemSelectionChangedEventHandler ItemSelectionChanged;
        public event ItemCheckStateChangedEventHandler ItemCheckStateChanged;
        public event ItemDoubleClickEventHandler ItemDoubleClick;
        public event EventHandler ViewChanged;

        public void BeginUpdate() => _updateDepth++;

        public void EndUpdate()
        {
            _updateDepth = Math.Max(0, _updateDepth - 1);
            RefreshView();
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit() => RefreshView();

        public bool PerformAction(UltraListViewAction action)
        {
            if (Items.Count == 0)
            {
                return false;
            }
            UltraListViewItem item = action == UltraListViewAction.SelectFirst ? Items[0] : Items[Items.Count - 1];
            if (action == UltraListViewAction.SelectFirst)
            {
                SelectedItems.Clear();
            }
            SelectedItems.Add(item);
            _activeItem = item;
            RefreshView();
            ItemSelectionChanged?.Invoke(this, new ItemSelectionChangedEventArgs(SelectedItems.ToList()));
            return true;
        }

        public override void Refresh()
        {
            RefreshView();
            base.Refresh();
        }

        /// <summary>Shows the items in the view style: the main column, then one column per sub-item column.</summary>
        internal void RefreshView()
        {
            if (_updateDepth > 0)
            {
                return;
            }
            _syncing = true;
            _view.BeginUpdate();
            _view.Columns.Clear();
            _view.Items.Clear();
            _smallImages.Images.Clear();
            _largeImages.Images.Clear();
            _view.View = _style == UltraListViewStyle.Details ? System.Windows.Forms.View.Details
                : _style == UltraListViewStyle.List ? System.Windows.Forms.View.List
                : _style == UltraListViewStyle.Icons ? System.Windows.Forms.View.SmallIcon
                : _style == UltraListViewStyle.Tiles ? System.Windows.Forms.View.Tile : System.Windows.Forms.View.LargeIcon;
            _view.CheckBoxes = ViewSettingsList.CheckBoxStyle == CheckBoxStyle.CheckBox;
            _view.HideSelection = ItemSettings.HideSelection;
            _view.MultiSelect = ItemSettings.SelectionType != SelectionType.Single;
            List<UltraListViewSubItemColumn> columns = SubItemColumns.OrderBy(c => c.VisiblePositionInDetailsView).ToList();
            _view.Columns.Add(MainColumn.Text ?? string.Empty, MainColumn.Width);
            foreach (UltraListViewSubItemColumn column in columns)
            {
                _view.Columns.Add(column.Text ?? column.Key, 100);
            }
            foreach (UltraListViewItem item in Items)
            {
                var viewItem = new ListViewItem(item.Text) { Tag = item, Checked = item.CheckState == CheckState.Checked, Selected = SelectedItems.Contains(item), Focused = item == _activeItem };
                if (item.Appearance.Image is Image image)
                {
                    _smallImages.Images.Add(image);
                    _largeImages.Images.Add(image);
                    viewItem.ImageIndex = _smallImages.Images.Count - 1;
                }
                foreach (UltraListViewSubItemColumn column in columns)
                {
                    viewItem.SubItems.Add(Convert.ToString(item.SubItems[column.Key].Value));
                }
                _view.Items.Add(viewItem);
            }
            _view.EndUpdate();
            _view.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Tag == _activeItem)?.EnsureVisible();
            _syncing = false;
        }

        /// <summary>In the iconic views the draw filter may draw an item's image area; the item's text is drawn below it.</summary>
        private void View_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            if (_drawFilter == null || _view.View == System.Windows.Forms.View.Details || !(e.Item.Tag is UltraListViewItem item))
            {
                e.DrawDefault = true;
                return;
            }
            var imageArea = new UltraListViewIconicImageAreaUIElement(new UltraListViewItemUIElement(item)) { Rect = e.Item.GetBounds(ItemBoundsPortion.Icon) };
            var drawParams = new UIElementDrawParams(imageArea, e.Graphics);
            DrawPhase phases = _drawFilter.GetPhasesToFilter(ref drawParams);
            if ((phases & DrawPhase.BeforeDrawChildElements) == 0 || !_drawFilter.DrawElement(DrawPhase.BeforeDrawChildElements, ref drawParams))
            {
                e.DrawDefault = true;
                return;
            }
            Rectangle label = e.Item.GetBounds(ItemBoundsPortion.Label);
            if (e.Item.Selected)
            {
                e.Graphics.FillRectangle(SystemBrushes.Highlight, label);
            }
            TextRenderer.DrawText(e.Graphics, e.Item.Text, Font, label, e.Item.Selected ? SystemColors.HighlightText : ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.WordBreak);
        }
    }
}
