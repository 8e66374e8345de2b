// Stand-in for the control suite's grid layout objects (outside code not available here): bands, columns, headers and
// the override settings; it keeps what the callers set, and the grid reads the settings that change what it shows.
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGridLayout
    {
        internal UltraGridLayout(UltraGridBase grid)
        {
            Grid = grid;
            Bands = new BandsCollection(this);
            BandsSerializer = new BandsSerializer(Bands);
            Rows = new RowsCollection(grid, null, null);
            UIElement = new UltraGridUIElement(grid);
        }

        internal UltraGridBase Grid { get; }
        public BandsCollection Bands { get; }
        public BandsSerializer BandsSerializer { get; }
        public RowsCollection Rows { get; }
        public UltraGridOverride Override { get; } = new UltraGridOverride();
        public GroupByBox GroupByBox { get; } = new GroupByBox();
        public UltraGridUIElement UIElement { get; }
        public Appearance Appearance { get; set; } = new Appearance();
        public ScrollBarLook ScrollBarLook { get; set; }
        public TabNavigation TabNavigation { get; set; }
        public AutoFitStyle AutoFitStyle { get; set; }
        public DefaultableBoolean CaptionVisible { get; set; }
        public int MaxRowScrollRegions { get; set; }
        public int MaxColScrollRegions { get; set; }
        public int MaxBandDepth { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public ScrollStyle ScrollStyle { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        /// <summary>Unset, the grid shows its child bands too; set to SingleBand, only the first band's rows are made.</summary>
        public ViewStyle ViewStyle { get => _viewStyle ?? default(ViewStyle); set => _viewStyle = value; }

        internal bool SingleBandView => _viewStyle == ViewStyle.SingleBand;

        private ViewStyle? _viewStyle;

        public ViewStyleBand ViewStyleBand { get; set; }

        /// <summary>Drops the bands and their settings; the next binding builds them from the data.</summary>
        public void ResetBands()
        {
            Bands.Clear();
            // Band 0 stays, with default settings, for the code that sets it up before binding.
            Bands.Add(new UltraGridBand("Band 0", -1));
            Grid.Rebind();
        }

        public void RefreshFilters() => Grid.RefreshView();
    }

    public class UltraGridOverride
    {
        public DefaultableBoolean AllowUpdate { get; set; }
        public DefaultableBoolean AllowDelete { get; set; }
        public AllowAddNew AllowAddNew { get; set; }
        public DefaultableBoolean AllowRowFiltering { get; set; }
        public DefaultableBoolean AllowGroupBy { get; set; }
        public AllowRowSummaries AllowRowSummaries { get; set; }
        public AllowColMoving AllowColMoving { get; set; }
        public AllowColSwapping AllowColSwapping { get; set; }
        public RowLayoutSizing AllowRowLayoutCellSizing { get; set; }
        public Layout.GridBagLayoutAllowSpanSizing AllowRowLayoutCellSpanSizing { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public HeaderClickAction HeaderClickAction { get; set; }
        public HeaderPlacement HeaderPlacement { get; set; }
        public HeaderStyle HeaderStyle { get; set; }
        public SelectType SelectTypeRow { get; set; }
        public SelectType SelectTypeCol { get; set; }
        public SelectType SelectTypeCell { get; set; }
        public SelectType SelectTypeGroupByRow { get; set; }
        public RowSizing RowSizing { get; set; }
        public int RowSizingAutoMaxLines { get; set; }
        public DefaultableBoolean RowSelectors { get; set; }
        public RowSelectorHeaderStyle RowSelectorHeaderStyle { get; set; }
        public RowFilterMode RowFilterMode { get; set; }
        public FilterComparisonStyle FilterComparisonStyle { get; set; }
        public SupportDialogs.FilterUIProvider.UltraGridFilterUIProvider FilterUIProvider { get; set; }
        public SummaryDisplayAreas SummaryDisplayArea { get; set; }
        public string GroupByRowDescriptionMask { get; set; }
        public DefaultableBoolean GroupByColumnsHidden { get; set; }
        public DefaultableBoolean ActiveAppearancesEnabled { get; set; }
        public int CellPadding { get; set; }
        public UIElementBorderStyle BorderStyleRow { get; set; }
        public UIElementBorderStyle BorderStyleCell { get; set; }
        public Appearance ActiveCellAppearance { get; set; } = new Appearance();
        public Appearance ActiveRowAppearance { get; set; } = new Appearance();
        public Appearance ActiveCellColumnHeaderAppearance { get; set; } = new Appearance();
        public Appearance ActiveCellRowSelectorAppearance { get; set; } = new Appearance();
        public Appearance CardAreaAppearance { get; set; } = new Appearance();
        public Appearance CellAppearance { get; set; } = new Appearance();
        public Appearance GroupByRowAppearance { get; set; } = new Appearance();
        public Appearance HeaderAppearance { get; set; } = new Appearance();
        public Appearance HotTrackHeaderAppearance { get; set; } = new Appearance();
        public Appearance HotTrackRowSelectorAppearance { get; set; } = new Appearance();
        public Appearance RowAppearance { get; set; } = new Appearance();
        public Appearance RowSelectorAppearance { get; set; } = new Appearance();
        public Appearance TemplateAddRowAppearance { get; set; } = new Appearance();
    }

    public class GroupByBox
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance BandLabelAppearance { get; set; } = new Appearance();
        public Appearance PromptAppearance { get; set; } = new Appearance();
        public UIElementBorderStyle BorderStyle { get; set; }
        public bool Hidden { get; set; }
        public GroupByBoxStyle Style { get; set; }
    }

    public class CardSettings
    {
        public bool AutoFit { get; set; }
        public int MaxCardAreaCols { get; set; }
        public int MaxCardAreaRows { get; set; }
        public bool ShowCaption { get; set; }
        public CardStyle Style { get; set; }
    }

    public class BandsCollection : IEnumerable<UltraGridBand>
    {
        private readonly List<UltraGridBand> _bands = new List<UltraGridBand>();

        internal BandsCollection(UltraGridLayout layout)
        {
            Layout = layout;
        }

        internal UltraGridLayout Layout { get; }
        public int Count => _bands.Count;
        public UltraGridBand this[int index] => _bands[index];
        public UltraGridBand this[string key] => Find(key) ?? throw new ArgumentException("No band " + key);

        internal UltraGridBand Find(string key) => _bands.FirstOrDefault(b => string.Equals(b.Key, key, StringComparison.OrdinalIgnoreCase));

        internal void Add(UltraGridBand band)
        {
            if (band.ParentIndex < 0)
            {
                // A designer's band 0 takes the place of the one made when the data was bound first (whatever its key).
                _bands.RemoveAll(b => b.ParentIndex < 0);
            }
            band.Layout = Layout;
            _bands.Add(band);
        }

        internal void Clear() => _bands.Clear();

        public IEnumerator<UltraGridBand> GetEnumerator() => _bands.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The designer's bands; the band with parent index -1 is band 0, the others match child bands by key.</summary>
    public class BandsSerializer
    {
        private readonly BandsCollection _bands;

        internal BandsSerializer(BandsCollection bands)
        {
            _bands = bands;
        }

        public void Add(UltraGridBand band) => _bands.Add(band);

        public void AddRange(UltraGridBand[] bands)
        {
            foreach (UltraGridBand band in bands)
            {
                Add(band);
            }
        }
    }

    public class UltraGridBand
    {
        public UltraGridBand(string key, int parentIndex)
        {
            Key = key;
            ParentIndex = parentIndex;
            Columns = new ColumnsCollection(this);
            SortedColumns = new SortedColumnsCollection(this);
            ColumnFilters = new ColumnFiltersCollection(this);
        }

        public string Key { get; set; }
        internal int ParentIndex { get; }
        internal UltraGridLayout Layout { get; set; }
        internal PropertyDescriptor ListProperty { get; set; }
        public UltraGridBand ParentBand { get; internal set; }
        public int Index => Layout == null ? -1 : Layout.Bands.ToList().IndexOf(this);
        public ColumnsCollection Columns { get; }
        public SortedColumnsCollection SortedColumns { get; }
        public ColumnFiltersCollection ColumnFilters { get; }
        public GroupsCollection Groups { get; } = new GroupsCollection();
        public SummariesCollection Summaries { get; } = new SummariesCollection();
        public UltraGridOverride Override { get; } = new UltraGridOverride();
        public CardSettings CardSettings { get; } = new CardSettings();
        public bool CardView { get; set; }
        public bool ColHeadersVisible { get; set; } = true;
        public bool GroupHeadersVisible { get; set; } = true;
        public bool Hidden { get; set; }
        public ExcludeFromColumnChooser ExcludeFromColumnChooser { get; set; }
        public LabelPosition RowLayoutLabelPosition { get; set; }
        public RowLayoutStyle RowLayoutStyle { get; set; }

        internal IEnumerable<UltraGridBand> ChildBands => Layout.Bands.Where(b => b.ParentBand == this);

        /// <summary>The columns shown, in header order.</summary>
        internal List<UltraGridColumn> VisibleColumns => Columns.Where(c => !c.Hidden).OrderBy(c => c.Header.VisiblePosition).ToList();

        public IEnumerable<UltraGridRow> GetRowEnumerator(GridRowType rowType) => Layout.Rows.GetRowEnumerator(rowType, this, null);

        /// <summary>Adds a new object to the band's list (after BeforeRowInsert allows it) and activates its row.</summary>
        public UltraGridRow AddNew() => Layout.Grid.AddNew(this);
    }

    public class ColumnsCollection : IEnumerable<UltraGridColumn>
    {
        private readonly List<UltraGridColumn> _columns = new List<UltraGridColumn>();
        private readonly UltraGridBand _band;

        internal ColumnsCollection(UltraGridBand band)
        {
            _band = band;
        }

        public UltraGridColumn this[int index] => _columns[index];
        public UltraGridColumn this[string key] => Find(key) ?? throw new ArgumentException("No column " + key);

        public bool Exists(string key) => Find(key) != null;

        internal UltraGridColumn Find(string key) => _columns.FirstOrDefault(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase));

        public UltraGridColumn Add(string key)
        {
            var column = new UltraGridColumn(key);
            Insert(column);
            return column;
        }

        public void AddRange(object[] columns)
        {
            foreach (UltraGridColumn column in columns)
            {
                Insert(column);
            }
        }

        internal void Insert(UltraGridColumn column)
        {
            column.Band = _band;
            if (column.Header.VisiblePosition < 0)
            {
                column.Header.VisiblePosition = _columns.Count;
            }
            _columns.Add(column);
        }

        public IEnumerator<UltraGridColumn> GetEnumerator() => _columns.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class SortedColumnsCollection : IEnumerable<UltraGridColumn>
    {
        private readonly List<UltraGridColumn> _columns = new List<UltraGridColumn>();
        private readonly UltraGridBand _band;

        internal SortedColumnsCollection(UltraGridBand band)
        {
            _band = band;
        }

        public int Count => _columns.Count;

        public void Add(string key, bool descending)
        {
            UltraGridColumn column = _band.Columns[key];
            column.SortIndicator = descending ? SortIndicator.Descending : SortIndicator.Ascending;
            _columns.Remove(column);
            _columns.Add(column);
            RefreshSort(false);
        }

        public void Clear()
        {
            _columns.Clear();
            RefreshSort(false);
        }

        /// <summary>
        /// The regroup argument is ignored. In the library, passing true also rebuilds the group-by
        /// rows.
        /// </summary>
        public void RefreshSort(bool regroup) => _band.Layout?.Grid.RefreshView();

        internal int Compare(UltraGridRow x, UltraGridRow y)
        {
            foreach (UltraGridColumn column in _columns)
            {
                int result = column.SortComparer != null
                    ? column.SortComparer.Compare(x.Cells[column], y.Cells[column])
                    : Comparer.Default.Compare(Sortable(x.Cells[column].Value), Sortable(y.Cells[column].Value));
                if (result != 0)
                {
                    return column.SortIndicator == SortIndicator.Descending ? -result : result;
                }
            }
            return 0;
        }

        private static object Sortable(object value) => value == null || value is DBNull ? null : value is IComparable ? value : value.ToString();

        public IEnumerator<UltraGridColumn> GetEnumerator() => _columns.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class SummariesCollection
    {
        /// <summary>
        /// Does nothing. This collection holds no summaries to clear, while the library's band
        /// summaries can be added and removed.
        /// </summary>
        public void Clear()
        {
        }
    }

    public class UltraGridColumn
    {
        public UltraGridColumn(string key)
        {
            Key = key;
            Header = new ColumnHeader(this);
        }

        public UltraGridColumn(string key, int index)
            : this(key)
        {
        }

        /// <summary>
        /// The index and sort index are ignored. The sort indicator is stored without adding the
        /// column to SortedColumns, so it sorts no rows here. In the library, a column's sort
        /// indicator sorts the band by that column.
        /// </summary>
        public UltraGridColumn(string key, int index, object valueList, int sortIndex, SortIndicator sortIndicator, bool hidden)
            : this(key)
        {
            ValueList = valueList as IValueList;
            SortIndicator = sortIndicator;
            Hidden = hidden;
        }

        public string Key { get; set; }
        public UltraGridBand Band { get; internal set; }
        internal PropertyDescriptor Descriptor { get; set; }
        public Type DataType => Descriptor?.PropertyType ?? typeof(string);
        public bool IsReadOnly => Descriptor != null && Descriptor.IsReadOnly;
        public ColumnHeader Header { get; }
        public RowLayoutColumnInfo RowLayoutColumnInfo { get; } = new RowLayoutColumnInfo();
        public bool Hidden { get; set; }
        public int Width { get; set; } = 100;
        public int MinWidth { get; set; }
        public object Tag { get; set; }
        public string Format { get; set; }
        public string ForceApplyResources { get; set; }
        public IValueList ValueList { get; set; }
        public ColumnStyle Style { get; set; }
        public Activation CellActivation { get; set; }
        public Appearance CellAppearance { get; set; } = new Appearance();
        public CellClickAction CellClickAction { get; set; }
        public CellDisplayStyle CellDisplayStyle { get; set; }
        public DefaultableBoolean CellMultiLine { get; set; }
        public DefaultableBoolean AllowRowFiltering { get; set; }
        public AllowRowSummaries AllowRowSummaries { get; set; }
        public AutoCompleteMode AutoCompleteMode { get; set; }
        public ColumnAutoSizeMode AutoSizeMode { get; set; }
        public ButtonDisplayStyle ButtonDisplayStyle { get; set; }
        public ExcludeFromColumnChooser ExcludeFromColumnChooser { get; set; }
        public FilterComparisonStyle FilterComparisonStyle { get; set; }
        public FilterOperatorDropDownItems FilterOperatorDropDownItems { get; set; }
        public bool TabStop { get; set; } = true;

        /// <summary>The column's editor; a text editor until another is set.</summary>
        public EmbeddableEditorBase Editor
        {
            // Every column gets a text editor here, whatever its data type. The library picks an
            // editor from the type, such as a check editor for Boolean columns.
            get => _editor ?? (_editor = new EditorWithText());
            set => _editor = value;
        }

        private EmbeddableEditorBase _editor;
        public object EditorComponent { get; set; }
        public IComparer SortComparer { get; set; }

        /// <summary>
        /// A plain value in this stub. Only SortedColumns.Add sets it together with sorting rows.
        /// In the library, setting it to Ascending or Descending also sorts the band by the column.
        /// </summary>
        public SortIndicator SortIndicator { get; set; }
    }

    public class ColumnHeader
    {
        internal ColumnHeader(UltraGridColumn column)
        {
            Column = column;
        }

        public UltraGridColumn Column { get; }
        public string Caption { get => _caption ?? Column?.Key; set => _caption = value; }
        public int VisiblePosition { get; set; } = -1;
        public Appearance Appearance { get; set; } = new Appearance();
        public object Tag { get; set; }
        public string ToolTipText { get; set; }

        private string _caption;
    }

    public class RowLayoutColumnInfo
    {
        public int OriginX { get; set; }
        public int OriginY { get; set; }
        public int SpanX { get; set; }
        public int SpanY { get; set; }
        public float WeightX { get; set; }
        public int LabelSpan { get; set; }
        public LabelPosition LabelPosition { get; set; }
        public RowLayoutSizing AllowLabelSizing { get; set; }
        public int ParentGroupIndex { get; set; }
        public string ParentGroupKey { get; set; }
        public System.Drawing.Size PreferredCellSize { get; set; }
        public System.Drawing.Size PreferredLabelSize { get; set; }
    }

    public class UltraGridGroup
    {
        public UltraGridGroup(string key, int index)
        {
            Key = key;
        }

        public string Key { get; set; }
        public GroupHeader Header { get; } = new GroupHeader();
        public RowLayoutColumnInfo RowLayoutGroupInfo { get; } = new RowLayoutColumnInfo();
    }

    public class GroupHeader
    {
        public string Caption { get; set; }
    }

    public class GroupsCollection : IEnumerable<UltraGridGroup>
    {
        private readonly List<UltraGridGroup> _groups = new List<UltraGridGroup>();

        public void AddRange(UltraGridGroup[] groups) => _groups.AddRange(groups);

        public IEnumerator<UltraGridGroup> GetEnumerator() => _groups.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
