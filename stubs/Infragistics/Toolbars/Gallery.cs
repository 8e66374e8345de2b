// Stand-in for the control suite's gallery tool (outside code not available here): items in groups, shown as a drop-down list; a pick raises GalleryToolItemClick.

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Shows a gallery's items as a drop-down menu list. Groups are marked only by separators.
    /// Clicking an item sets the selected item and raises GalleryToolItemClick on this tool, and
    /// also on the root if the root is a different tool. Selection and checked state are kept on
    /// the root gallery, so tools with the same root share them.
    /// </summary>
    public class GalleryToolItemSettings
    {
        public Appearance Appearance { get; set; } = new Appearance();
        public ToolDisplayStyle ToolDisplayStyle { get; set; }
    }

    public class GalleryToolItem
    {
        public GalleryToolItem(string key)
            : this(key, key)
        {
        }

        public GalleryToolItem(string key, string title)
        {
            Key = key;
            Title = title;
        }

        public string Key { get; }
        public string Title { get; set; }
        public string ToolTipText { get; set; }
        public object Tag { get; set; }
        public GalleryToolItemSettings Settings { get; } = new GalleryToolItemSettings();
    }

    public class GalleryToolItemGroup
    {
        public GalleryToolItemGroup(string key)
            : this(key, key)
        {
        }

        public GalleryToolItemGroup(string key, string text)
        {
            Key = key;
            Text = text;
        }

        public string Key { get; }
        public string Text { get; set; }
        public object Tag { get; set; }

        /// <summary>Keys of the gallery items in this group.</summary>
        public List<string> Items { get; } = new List<string>();
    }

    public class GalleryToolItemGroupFilter
    {
        public GalleryToolItemGroupFilter(string text)
        {
            Text = text;
        }

        public string Text { get; set; }

        /// <summary>Keys of the groups the filter shows.</summary>
        public List<string> Groups { get; } = new List<string>();
    }

    public class GalleryGroupSettings
    {
        public DefaultableBoolean ShowHeader { get; set; }
    }

    public class PopupGalleryTool : BasePopupTool
    {
        public PopupGalleryTool(string key)
            : base(key)
        {
            Items = new KeyedList<GalleryToolItem>(i => i.Key, k => new GalleryToolItem(k));
            Groups = new KeyedList<GalleryToolItemGroup>(g => g.Key, k => new GalleryToolItemGroup(k));
            GroupFilters = new KeyedList<GalleryToolItemGroupFilter>(f => f.Text, t => new GalleryToolItemGroupFilter(t));
        }

        public event GalleryToolItemEventHandler GalleryToolItemClick;
        public event GalleryToolItemEventHandler GalleryToolActiveItemChange;

        private PopupGalleryTool RootGallery => (PopupGalleryTool)Root;

        public KeyedList<GalleryToolItem> Items { get; }
        public KeyedList<GalleryToolItem> ItemsInternal => Items;
        public KeyedList<GalleryToolItemGroup> Groups { get; }
        public KeyedList<GalleryToolItemGroupFilter> GroupFilters { get; }
        public GalleryGroupSettings GroupSettings { get; } = new GalleryGroupSettings();
        public GalleryToolItemSettings Settings { get; } = new GalleryToolItemSettings();
        public GalleryToolItem SelectedItem { get => RootGallery._selectedItem; set => RootGallery._selectedItem = value; }
        public bool Checked { get => RootGallery._checked; set => RootGallery._checked = value; }
        public bool AllowResizeDropDown { get; set; }
        public ItemStyle ItemStyle { get; set; }
        /// <summary>
        /// The column counts, drop-down resizing and ribbon preview are only stored and the plain
        /// menu list ignores them, unlike the real gallery, which lays its items out in columns.
        /// </summary>
        public int MinDropDownColumns { get; set; }
        public int PreferredDropDownColumns { get; set; }
        public bool ShowPreviewInRibbon { get; set; }

        private GalleryToolItem _selectedItem;
        private bool _checked;

        /// <summary>Lists the items group by group (all items when there are no groups).</summary>
        internal override void FillDropDown(ToolStripItemCollection items)
        {
            PopupGalleryTool root = RootGallery;
            List<GalleryToolItem> shown = new List<GalleryToolItem>();
            if (root.Groups.Count == 0)
            {
                shown.AddRange(root.Items);
            }
            foreach (GalleryToolItemGroup group in root.Groups)
            {
                if (items.Count > 0 || shown.Count > 0)
                {
                    shown.Add(null);
                }
                shown.AddRange(group.Items.Where(root.Items.Exists).Select(k => root.Items[k]));
            }
            foreach (GalleryToolItem galleryItem in shown)
            {
                if (galleryItem == null)
                {
                    items.Add(new ToolStripSeparator());
                    continue;
                }
                GalleryToolItem picked = galleryItem;
                ToolStripMenuItem menuItem = new ToolStripMenuItem(picked.Title, picked.Settings.Appearance.Image as Image);
                menuItem.ToolTipText = picked.ToolTipText;
                menuItem.Checked = picked == root.SelectedItem;
                menuItem.MouseEnter += (s, e) => GalleryToolActiveItemChange?.Invoke(this, new GalleryToolItemEventArgs(picked));
                menuItem.Click += (s, e) =>
                {
                    root.SelectedItem = picked;
                    GalleryToolItemEventArgs args = new GalleryToolItemEventArgs(picked);
                    GalleryToolItemClick?.Invoke(this, args);
                    if (root != this)
                    {
                        root.GalleryToolItemClick?.Invoke(root, args);
                    }
                };
                items.Add(menuItem);
            }
        }

        internal override void PressButton()
        {
            Checked = !Checked;
            base.PressButton();
        }
    }
}
