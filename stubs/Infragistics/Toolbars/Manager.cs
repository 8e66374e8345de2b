// Stand-in for the control suite's toolbars manager and ribbon (outside code not available here): shows ribbon tabs and toolbars as WinForms menus and tool strips and raises the tool events.

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Every setting here is only stored and nothing in this stub reads it, so docking, floating,
    /// hiding, customizing, grab handles and appearance stay as the dock areas build them, whereas
    /// in the library these settings govern each toolbar.
    /// </summary>
    public class ToolbarSettings
    {
        public DefaultableBoolean AllowCustomize { get; set; }
        public DefaultableBoolean AllowDockBottom { get; set; }
        public DefaultableBoolean AllowDockLeft { get; set; }
        public DefaultableBoolean AllowDockRight { get; set; }
        public DefaultableBoolean AllowDockTop { get; set; }
        public DefaultableBoolean AllowFloating { get; set; }
        public DefaultableBoolean AllowHiding { get; set; }
        public DefaultableBoolean FillEntireRow { get; set; }
        public DefaultableBoolean ShowToolTips { get; set; }
        public GrabHandleStyle GrabHandleStyle { get; set; }
        public ToolDisplayStyle ToolDisplayStyle { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public bool ForceSerialization { get; set; }
    }

    public class MenuSettings
    {
        public bool ForceSerialization { get; set; }
    }

    public class MiniToolbar
    {
        public MiniToolbarAutoShow AutoShow { get; set; }
    }

    /// <summary>A toolbar: the tools it shows, docked at a side of its container.</summary>
    public class UltraToolbar
    {
        private bool _visible = true;

        public UltraToolbar(string key)
        {
            Key = key;
            Tools = new ToolsCollection(this, () => Manager);
        }

        internal UltraToolbarsManager Manager { get; set; }

        public string Key { get; }
        public string Text { get; set; }
        public int DockedColumn { get; set; }
        public int DockedRow { get; set; }
        public DockedPosition DockedPosition { get; set; }
        /// <summary>
        /// FloatingLocation and FloatingSize are only stored: this stub never shows a toolbar
        /// floating, as the library can, and a toolbar appears only in a dock area whose
        /// DockedPosition equals its own.
        /// </summary>
        public Point FloatingLocation { get; set; }
        public Size FloatingSize { get; set; }
        public bool ShowInToolbarList { get; set; }
        public bool Visible { get => _visible; set { _visible = value; Manager?.RefreshUI(); } }
        public ToolbarSettings Settings { get; } = new ToolbarSettings();
        public ToolsCollection Tools { get; }
        public ToolsCollection NonInheritedTools => Tools;
    }

    public class UltraToolbarsCollection : KeyedList<UltraToolbar>
    {
        private readonly UltraToolbarsManager _manager;

        internal UltraToolbarsCollection(UltraToolbarsManager manager)
            : base(t => t.Key, k => new UltraToolbar(k))
        {
            _manager = manager;
        }

        protected override void InsertItem(int index, UltraToolbar item)
        {
            item.Manager = _manager;
            base.InsertItem(index, item);
        }
    }

    public class RibbonGroupSettings
    {
        public Appearance CollapsedAppearance { get; } = new Appearance();
    }

    public class RibbonGroup
    {
        public RibbonGroup(string key)
        {
            Key = key;
            Tools = new ToolsCollection(this, () => Tab?.Ribbon?.Manager);
        }

        internal RibbonTab Tab { get; set; }

        public string Key { get; }
        public string Caption { get; set; }
        public RibbonGroupSettings Settings { get; } = new RibbonGroupSettings();
        public RibbonGroupLayoutAlignment LayoutAlignment { get; set; }
        public ToolsCollection Tools { get; }
    }

    public class RibbonTab
    {
        private bool _visible = true;

        public RibbonTab(string key)
        {
            Key = key;
            Groups = new KeyedList<RibbonGroup>(g => g.Key, k => new RibbonGroup(k));
        }

        internal Ribbon Ribbon { get; set; }

        public string Key { get; }
        public string Caption { get; set; }
        public bool Visible { get => _visible; set { _visible = value; Ribbon?.Manager.RefreshUI(); } }
        public KeyedList<RibbonGroup> Groups { get; }

        /// <summary>The tab with the same key on the ribbon of the MDI parent's manager.</summary>
        public RibbonTab AttachedParentTab
        {
            get
            {
                Ribbon parent = Ribbon?.Manager.MdiParentManager?.Ribbon;
                parent?.Manager.MergeMdiChildTabs();
                return parent != null && parent.Tabs.Exists(Key) ? parent.Tabs[Key] : null;
            }
        }

        /// <summary>On an MDI parent's ribbon, the tab with the same key of an MDI child's manager.</summary>
        public RibbonTab UnderlyingTab
        {
            get
            {
                UltraToolbarsManager child = Ribbon?.Manager.ActiveMdiChildManager;
                return child != null && child.Ribbon.Tabs.Exists(Key) ? child.Ribbon.Tabs[Key] : null;
            }
        }

        /// <summary>Added to an MDI parent's ribbon for a tab of its MDI child's ribbon.</summary>
        internal bool Merged { get; set; }

        internal IEnumerable<RibbonGroup> OwnGroups
        {
            get
            {
                foreach (RibbonGroup group in Groups)
                {
                    group.Tab = this;
                    yield return group;
                }
            }
        }
    }

    public class ApplicationMenu
    {
        internal ApplicationMenu(UltraToolbarsManager manager)
        {
            ToolAreaLeft = new UltraToolbar("ToolAreaLeft") { Manager = manager };
            FooterToolbar = new UltraToolbar("FooterToolbar") { Manager = manager };
        }

        public UltraToolbar ToolAreaLeft { get; }
        public UltraToolbar FooterToolbar { get; }
    }

    /// <summary>
    /// Shown by this stub as a menu bar, with a drop-down per visible tab and each group as a
    /// labelled section of it, not as the library's ribbon of tabs and group panels; FileMenuStyle
    /// and FileMenuButtonAppearance are only stored.
    /// </summary>
    public class Ribbon
    {
        private RibbonTab _selectedTab;
        private bool _visible;

        internal Ribbon(UltraToolbarsManager manager)
        {
            Manager = manager;
            Tabs = new KeyedList<RibbonTab>(t => t.Key, k => new RibbonTab(k));
            ApplicationMenu = new ApplicationMenu(manager);
            QuickAccessToolbar = new UltraToolbar("QuickAccessToolbar") { Manager = manager };
        }

        internal UltraToolbarsManager Manager { get; }

        public KeyedList<RibbonTab> Tabs { get; }
        public KeyedList<RibbonTab> NonInheritedRibbonTabs => Tabs;
        public ApplicationMenu ApplicationMenu { get; }
        public UltraToolbar QuickAccessToolbar { get; }
        public Appearance FileMenuButtonAppearance { get; set; } = new Appearance();
        public Image ApplicationMenuButtonImage { get; set; }
        public FileMenuStyle FileMenuStyle { get; set; }
        public bool Visible { get => _visible; set { _visible = value; Manager.RefreshUI(); } }

        /// <summary>The chosen tab; choosing raises the manager's BeforeRibbonTabSelected, which may cancel.</summary>
        public RibbonTab SelectedTab
        {
            get => _selectedTab;
            set
            {
                if (value != _selectedTab && Manager.OnBeforeRibbonTabSelected(value))
                {
                    _selectedTab = value;
                }
            }
        }

        internal IEnumerable<RibbonTab> OwnTabs
        {
            get
            {
                foreach (RibbonTab tab in Tabs)
                {
                    tab.Ribbon = this;
                    yield return tab;
                }
            }
        }
    }

    /// <summary>Holds the tools, toolbars and ribbon of a container, shows them in its dock areas and raises the tool events.</summary>
    public class UltraToolbarsManager : UltraComponentControlManagerBase
    {
        private static readonly List<WeakReference<UltraToolbarsManager>> Managers = new List<WeakReference<UltraToolbarsManager>>();
        private readonly List<UltraToolbarsDockArea> _dockAreas = new List<UltraToolbarsDockArea>();
        private bool _mdiChildActivateHandled;
        private Font _groupFont;

        public UltraToolbarsManager(IContainer container)
        {
            container?.Add(this);
            Tools = new ToolsCollection(this, () => this);
            Toolbars = new UltraToolbarsCollection(this);
            OptionSets = new OptionSetCollection(this);
            Ribbon = new Ribbon(this);
            lock (Managers)
            {
                Managers.Add(new WeakReference<UltraToolbarsManager>(this));
            }
        }

        public event ToolClickEventHandler ToolClick;
        public event ToolDropdownEventHandler AfterToolCloseup;
        public event BeforeToolbarListDropdownEventHandler BeforeToolbarListDropdown;
        public event BeforeRibbonTabSelectedEventHandler BeforeRibbonTabSelected;
        public event BeforeToolDropdownEventHandler BeforeToolDropdown;

        internal static List<UltraToolbarsManager> All
        {
            get
            {
                lock (Managers)
                {
                    List<UltraToolbarsManager> all = new List<UltraToolbarsManager>();
                    foreach (WeakReference<UltraToolbarsManager> reference in Managers)
                    {
                        if (reference.TryGetTarget(out UltraToolbarsManager manager))
                        {
                            all.Add(manager);
                        }
                    }
                    return all;
                }
            }
        }

        public ToolsCollection Tools { get; }
        public UltraToolbarsCollection Toolbars { get; }
        public OptionSetCollection OptionSets { get; }
        public Ribbon Ribbon { get; }
        public ToolbarSettings ToolbarSettings { get; } = new ToolbarSettings();
        public MenuSettings MenuSettings { get; } = new MenuSettings();
        public MiniToolbar MiniToolbar { get; } = new MiniToolbar();
        public ToolBase ActiveTool { get; private set; }
        public Control DockWithinContainer { get; set; }
        public Type DockWithinContainerBaseType { get; set; }
        /// <summary>
        /// DrawFilter, UseOsThemes, the image lists and image size, LockToolbars,
        /// ShowFullMenusDelay, AlwaysShowMenusExpanded, RuntimeCustomizationOptions and Style are
        /// only stored here and change nothing shown, whereas the library applies them to how its
        /// toolbars and menus look and behave.
        /// </summary>
        public IUIElementDrawFilter DrawFilter { get; set; }
        public DefaultableBoolean AlwaysShowMenusExpanded { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }
        public int DesignerFlags { get; set; }
        public bool Enabled { get; set; } = true;
        public ImageList ImageListLarge { get; set; }
        public ImageList ImageListSmall { get; set; }
        public Size ImageSizeLarge { get; set; }
        public bool LockToolbars { get; set; }
        /// <summary>
        /// Not read in this stub: an MDI child's ribbon tabs, application menu tools and quick
        /// access tools are merged into its parent's menu bar even when this is false, whereas the
        /// library keeps a non-mergeable manager's tools out of the parent.
        /// </summary>
        public bool MdiMergeable { get; set; } = true;
        public RuntimeCustomizationOptions RuntimeCustomizationOptions { get; set; }
        public int ShowFullMenusDelay { get; set; }
        public ToolbarStyle Style { get; set; }

        /// <summary>The manager of the MDI parent of this manager's form, if it is an MDI child.</summary>
        public UltraToolbarsManager MdiParentManager
        {
            get
            {
                Form parent = (DockWithinContainer as Form)?.MdiParent;
                return parent == null ? null : All.FirstOrDefault(m => m.DockWithinContainer == parent);
            }
        }

        /// <summary>The manager of the active MDI child of this manager's form: its ribbon shows merged in this one.</summary>
        internal UltraToolbarsManager ActiveMdiChildManager
        {
            get
            {
                Form child = (DockWithinContainer as Form)?.ActiveMdiChild;
                return child == null ? null : All.FirstOrDefault(m => m.DockWithinContainer == child);
            }
        }

        /// <summary>
        /// Gives the ribbon of an MDI parent a merged tab for each tab of the active MDI child's ribbon (its
        /// UnderlyingTab, shown with that tab's caption, visibility and groups) and drops those of a child
        /// no longer active; the ribbon is shown again when another child becomes active.
        /// </summary>
        internal void MergeMdiChildTabs()
        {
            Form form = DockWithinContainer as Form;
            if (form == null || !form.IsMdiContainer)
            {
                return;
            }
            if (!_mdiChildActivateHandled)
            {
                form.MdiChildActivate += (s, e) => RefreshUILater();
                _mdiChildActivateHandled = true;
            }
            foreach (RibbonTab stale in Ribbon.Tabs.Where(t => t.Merged && t.UnderlyingTab == null).ToList())
            {
                Ribbon.Tabs.Remove(stale);
            }
            UltraToolbarsManager child = ActiveMdiChildManager;
            foreach (RibbonTab tab in child == null ? new List<RibbonTab>() : child.Ribbon.Tabs.Where(t => !Ribbon.Tabs.Exists(t.Key)).ToList())
            {
                Ribbon.Tabs.Add(new RibbonTab(tab.Key) { Merged = true, Ribbon = Ribbon });
            }
        }

        /// <summary>
        /// Shows the ribbon again once the message being handled is done and no drop-down of its menu bar is open (one may
        /// be opening): the menu bar shown stays, as it may hold the keyboard, and gets the items of a new one.
        /// </summary>
        internal void RefreshUILater()
        {
            Control container = DockWithinContainer;
            if (container != null && container.IsHandleCreated)
            {
                container.BeginInvoke((MethodInvoker)(() =>
                {
                    MenuStrip shown = _dockAreas.SelectMany(a => a.Controls.OfType<MenuStrip>()).FirstOrDefault(m => !m.IsDisposed);
                    ToolStripDropDown open = shown?.Items.OfType<ToolStripMenuItem>().Where(i => i.HasDropDownItems).Select(i => i.DropDown).FirstOrDefault(d => d.Visible);
                    if (open != null)
                    {
                        open.Closed += (s, e) => RefreshUILater();
                    }
                    else if (shown != null)
                    {
                        ToolStripItem[] items = CreateRibbonStrip().Items.Cast<ToolStripItem>().ToArray();
                        ClearItems(shown.Items);
                        shown.Items.AddRange(items);
                    }
                    else if (!container.IsDisposed)
                    {
                        RefreshUI();
                    }
                }));
            }
        }

        /// <summary>Gives the control a context menu that shows the popup menu tool with this key.</summary>
        public void SetContextMenuUltra(Control control, string key)
        {
            control.ContextMenuStrip = key == null ? null : CreateContextMenu(key);
        }

        public void ShowPopup(string key)
        {
            ShowPopup(key, Cursor.Position);
        }

        public void ShowPopup(string key, Point screenLocation)
        {
            ContextMenuStrip menu = CreateContextMenu(key);
            menu.Closed += (s, e) => menu.BeginInvoke((MethodInvoker)menu.Dispose);
            menu.Show(screenLocation);
        }

        private ContextMenuStrip CreateContextMenu(string key)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Opening += (s, e) =>
            {
                PopupMenuTool tool = Tools[key] as PopupMenuTool;
                ClearItems(menu.Items);
                if (tool == null || !Enabled || !tool.RaiseBeforeToolDropdown())
                {
                    e.Cancel = true;
                    return;
                }
                AddItems(menu.Items, tool.Tools);
                e.Cancel = menu.Items.Count == 0;
            };
            menu.Closed += (s, e) => (Tools[key] as PopupMenuTool)?.RaiseAfterDropdown(true);
            return menu;
        }

        internal static void AddItems(ToolStripItemCollection items, IEnumerable<ToolBase> tools)
        {
            foreach (ToolBase tool in tools)
            {
                if (tool.InstanceProps.IsFirstInGroup && items.Count > 0)
                {
                    items.Add(new ToolStripSeparator());
                }
                items.Add(tool.CreateItem());
            }
        }

        /// <summary>Empties a drop-down or strip and disposes the items it made, with their own drop-downs; a container tool's host only gives its control back.</summary>
        internal static void ClearItems(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items.Cast<ToolStripItem>().ToList())
            {
                if (item is ToolStripDropDownItem dropDownItem && dropDownItem.HasDropDownItems)
                {
                    ClearItems(dropDownItem.DropDownItems);
                    dropDownItem.DropDown.Dispose();
                }
                items.Remove(item);
                if (item.GetType() == typeof(ToolStripControlHost))
                {
                    PopupControlContainerTool.Release((ToolStripControlHost)item);
                }
                else
                {
                    item.Dispose();
                }
            }
        }

        internal void OnToolClick(ToolClickEventArgs e)
        {
            ActiveTool = e.Tool;
            ToolClick?.Invoke(this, e);
        }

        internal void OnBeforeToolDropdown(BeforeToolDropdownEventArgs e)
        {
            BeforeToolDropdown?.Invoke(this, e);
        }

        internal void OnAfterToolCloseup(ToolDropdownEventArgs e)
        {
            AfterToolCloseup?.Invoke(this, e);
        }

        internal bool OnBeforeRibbonTabSelected(RibbonTab tab)
        {
            BeforeRibbonTabSelectedEventArgs e = new BeforeRibbonTabSelectedEventArgs();
            BeforeRibbonTabSelected?.Invoke(this, e);
            return !e.Cancel;
        }

        internal void Attach(UltraToolbarsDockArea area)
        {
            if (!_dockAreas.Contains(area))
            {
                _dockAreas.Add(area);
            }
        }

        internal override void RefreshUI()
        {
            if (UpdateDepth == 0)
            {
                foreach (UltraToolbarsDockArea area in _dockAreas)
                {
                    area.Build();
                }
            }
        }

        /// <summary>The menu bar of the ribbon: the application menu, one drop-down per visible tab and the quick access tools.</summary>
        internal MenuStrip CreateRibbonStrip()
        {
            MenuStrip strip = new MenuStrip { Dock = DockStyle.Top };
            MergeMdiChildTabs();
            List<ToolBase> appTools = Ribbon.ApplicationMenu.ToolAreaLeft.Tools.Concat(Ribbon.ApplicationMenu.FooterToolbar.Tools).ToList();
            UltraToolbarsManager mdiChild = ActiveMdiChildManager;
            if (mdiChild != null)
            {
                appTools.AddRange(mdiChild.Ribbon.ApplicationMenu.ToolAreaLeft.Tools.Concat(mdiChild.Ribbon.ApplicationMenu.FooterToolbar.Tools));
            }
            if (appTools.Count > 0)
            {
                ToolStripMenuItem file = new ToolStripMenuItem("File", Ribbon.ApplicationMenuButtonImage);
                file.DropDownItems.Add(new ToolStripSeparator());
                file.DropDownOpening += (s, e) =>
                {
                    ClearItems(file.DropDownItems);
                    AddItems(file.DropDownItems, appTools);
                };
                strip.Items.Add(file);
            }
            foreach (RibbonTab tab in Ribbon.OwnTabs.Where(t => (t.UnderlyingTab ?? t).Visible))
            {
                RibbonTab shownTab = tab;
                ToolStripMenuItem tabItem = new ToolStripMenuItem((tab.UnderlyingTab ?? tab).Caption ?? tab.Key);
                tabItem.DropDownItems.Add(new ToolStripSeparator());
                tabItem.DropDownOpening += (s, e) =>
                {
                    Ribbon.SelectedTab = shownTab;
                    ClearItems(tabItem.DropDownItems);
                    foreach (RibbonGroup group in (shownTab.UnderlyingTab ?? shownTab).OwnGroups)
                    {
                        if (tabItem.DropDownItems.Count > 0)
                        {
                            tabItem.DropDownItems.Add(new ToolStripSeparator());
                        }
                        tabItem.DropDownItems.Add(new ToolStripLabel(group.Caption ?? group.Key) { Font = _groupFont ?? (_groupFont = new Font(strip.Font, FontStyle.Bold)) });
                        AddItems(tabItem.DropDownItems, group.Tools);
                    }
                    if (tabItem.DropDown.PreferredSize.Height > Screen.FromControl(strip).WorkingArea.Height)
                    {
                        // Taller than the screen: each group becomes a menu of its own.
                        ClearItems(tabItem.DropDownItems);
                        foreach (RibbonGroup group in (shownTab.UnderlyingTab ?? shownTab).OwnGroups)
                        {
                            ToolStripMenuItem groupItem = new ToolStripMenuItem(group.Caption ?? group.Key);
                            AddItems(groupItem.DropDownItems, group.Tools);
                            tabItem.DropDownItems.Add(groupItem);
                        }
                    }
                };
                strip.Items.Add(tabItem);
            }
            AddItems(strip.Items, mdiChild == null ? Ribbon.QuickAccessToolbar.Tools : Ribbon.QuickAccessToolbar.Tools.Concat(mdiChild.Ribbon.QuickAccessToolbar.Tools));
            return strip;
        }
    }

    /// <summary>The strip of its container where the manager shows the toolbars docked at one side (and at the top, the ribbon).</summary>
    public class UltraToolbarsDockArea : Control
    {
        private UltraToolbarsManager _manager;
        private DockedPosition _dockedPosition;

        public UltraToolbarsDockArea()
        {
        }

        /// <summary>
        /// Only stored; this stub does no resizing of the area by it.
        /// </summary>
        public int InitialResizeAreaExtent { get; set; }

        public UltraToolbarsManager ToolbarsManager
        {
            get => _manager;
            set
            {
                _manager = value;
                _manager?.Attach(this);
            }
        }

        public DockedPosition DockedPosition
        {
            get => _dockedPosition;
            set
            {
                _dockedPosition = value;
                Dock = value == DockedPosition.Top ? DockStyle.Top : value == DockedPosition.Bottom ? DockStyle.Bottom : value == DockedPosition.Left ? DockStyle.Left : DockStyle.Right;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (ToolStrip strip in Controls.OfType<ToolStrip>())
                {
                    UltraToolbarsManager.ClearItems(strip.Items);
                }
            }
            base.Dispose(disposing);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Build();
        }

        /// <summary>Rebuilds the strips: the ribbon's menu bar at the top, then one tool strip per visible toolbar docked here.</summary>
        internal void Build()
        {
            if (_manager == null)
            {
                return;
            }
            SuspendLayout();
            foreach (Control old in Controls.Cast<Control>().ToList())
            {
                UltraToolbarsManager.ClearItems(((ToolStrip)old).Items);
                old.Dispose();
            }
            bool vertical = _dockedPosition == DockedPosition.Left || _dockedPosition == DockedPosition.Right;
            List<ToolStrip> strips = new List<ToolStrip>();
            UltraToolbarsManager mdiParent = _manager.MdiParentManager;
            if (_dockedPosition == DockedPosition.Top && _manager.Ribbon.Visible && mdiParent == null)
            {
                strips.Add(_manager.CreateRibbonStrip());
            }
            else if (_dockedPosition == DockedPosition.Top && mdiParent != null)
            {
                // An MDI child's ribbon shows merged in the ribbon of its parent.
                mdiParent.RefreshUILater();
            }
            foreach (UltraToolbar toolbar in _manager.Toolbars.Where(t => t.Visible && t.DockedPosition == _dockedPosition).OrderBy(t => t.DockedRow).ThenBy(t => t.DockedColumn))
            {
                ToolStrip strip = new ToolStrip { Dock = vertical ? DockStyle.Left : DockStyle.Top, LayoutStyle = vertical ? ToolStripLayoutStyle.VerticalStackWithOverflow : ToolStripLayoutStyle.HorizontalStackWithOverflow, GripStyle = ToolStripGripStyle.Hidden };
                UltraToolbarsManager.AddItems(strip.Items, toolbar.Tools);
                strips.Add(strip);
            }
            strips.Reverse();
            foreach (ToolStrip strip in strips)
            {
                Controls.Add(strip);
            }
            if (vertical)
            {
                Width = strips.Sum(s => s.PreferredSize.Width);
            }
            else
            {
                Height = strips.Sum(s => s.PreferredSize.Height);
            }
            ResumeLayout();
        }
    }
}
