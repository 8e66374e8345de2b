// Stand-in for the control suite's tab control (outside code not available here): a strip of tab buttons above the selected tab's page; raises the tab change events.

namespace Infragistics.Win.UltraWinTabs
{
    /// <summary>
    /// Models the tab control as a ToolStrip of tab buttons docked above the pages. Adding a tab
    /// through the collection sets its owner, and adding or removing one calls TabsChanged, which
    /// picks a selected tab if needed, rebuilds the buttons and shows that tab's page. Button
    /// clicks, PerformAction and direct assignment all go through the SelectedTab setter. It raises
    /// ActiveTabChanging, stops if a handler cancels, and then raises SelectedTabChanged. A
    /// selection made before the control is created is announced once, from OnCreateControl.
    /// </summary>
    public enum TabCloseButtonLocation { None, Tabs }
    public enum TabOrientation { Default, LeftTop }
    public enum TabStyle { Office2007Ribbon }
}

namespace Infragistics.Win.UltraWinTabControl
{
    public enum UltraTabControlAction { FirstTab, SelectNextTab, SelectPreviousTab }
    public enum UltraTabControlStyle { Office2002, Office2007Ribbon, VS2010, VisualStudio2005 }
    public enum ViewStyle { Office2007 }

    public class ActiveTabChangingEventArgs : CancelEventArgs
    {
        public ActiveTabChangingEventArgs(UltraTab tab)
        {
            Tab = tab;
        }

        public UltraTab Tab { get; }
    }

    public class SelectedTabChangedEventArgs : EventArgs
    {
        public SelectedTabChangedEventArgs(UltraTab tab)
        {
            Tab = tab;
        }

        public UltraTab Tab { get; }
    }

    public delegate void ActiveTabChangingEventHandler(object sender, ActiveTabChangingEventArgs e);
    public delegate void SelectedTabChangedEventHandler(object sender, SelectedTabChangedEventArgs e);

    public class UltraTab
    {
        private string _text;

        public UltraTab()
        {
        }

        internal UltraTabControl Owner { get; set; }

        public string Key { get; set; }
        public string Text { get => _text; set { _text = value; Owner?.BuildHeader(); } }
        public object Tag { get; set; }
        public string ForceApplyResources { get; set; }
        /// <summary>
        /// AllowClosing is only stored here and no tab ever gets a close button, whereas the real
        /// tab control can show one.
        /// </summary>
        public DefaultableBoolean AllowClosing { get; set; }
        public UltraTabPageControl TabPage { get; set; }
        public int Index => Owner?.Tabs.IndexOf(this) ?? -1;

        /// <summary>A hidden tab has no button in the strip.</summary>
        public bool Visible { get => _visible; set { _visible = value; Owner?.BuildHeader(); } }

        private bool _visible = true;

        public bool Selected
        {
            get => Owner?.SelectedTab == this;
            set
            {
                if (value && Owner != null)
                {
                    Owner.SelectedTab = this;
                }
            }
        }
    }

    public class UltraTabPageControl : Panel
    {
    }

    public class UltraTabSharedControlsPage : Panel
    {
    }

    public class UltraTabsCollection : KeyedList<UltraTab>
    {
        private readonly UltraTabControl _owner;

        internal UltraTabsCollection(UltraTabControl owner)
            : base(t => t.Key, null)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, UltraTab item)
        {
            item.Owner = _owner;
            base.InsertItem(index, item);
            _owner.TabsChanged();
        }

        protected override void RemoveItem(int index)
        {
            UltraTab tab = this[index];
            base.RemoveItem(index);
            _owner.TabsChanged(tab);
        }
    }

    public class UltraTabControl : Control, ISupportInitialize
    {
        private readonly ToolStrip _header = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
        private UltraTab _selectedTab;
        private bool _selectionAnnounced;

        public UltraTabControl()
        {
            Tabs = new UltraTabsCollection(this);
            Controls.Add(_header);
        }

        public event ActiveTabChangingEventHandler ActiveTabChanging;
        public event SelectedTabChangedEventHandler SelectedTabChanged;

        public UltraTabsCollection Tabs { get; }
        public List<Control> SharedControls { get; } = new List<Control>();
        public UltraTabSharedControlsPage SharedControlsPage { get; set; }
        /// <summary>
        /// ShowButtonSeparators, Style, TabsPerRow and ViewStyle are only stored, and the button
        /// strip looks the same whatever they hold, unlike the real control, whose tab drawing and
        /// layout follow them.
        /// </summary>
        public bool ShowButtonSeparators { get; set; }
        public UltraTabControlStyle Style { get; set; }
        public int TabsPerRow { get; set; }
        public ViewStyle ViewStyle { get; set; }
        public UltraTab ActiveTab => _selectedTab;

        /// <summary>The shown tab; changing it raises ActiveTabChanging (which may cancel) and then SelectedTabChanged.</summary>
        public UltraTab SelectedTab
        {
            get => _selectedTab;
            set
            {
                if (value == _selectedTab)
                {
                    return;
                }
                ActiveTabChangingEventArgs changing = new ActiveTabChangingEventArgs(value);
                ActiveTabChanging?.Invoke(this, changing);
                if (changing.Cancel)
                {
                    return;
                }
                _selectedTab = value;
                ShowSelected();
                _selectionAnnounced = true;
                SelectedTabChanged?.Invoke(this, new SelectedTabChangedEventArgs(value));
            }
        }

        /// <summary>The tab selected while the control was set up is announced when the control is first shown.</summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (!_selectionAnnounced && _selectedTab != null)
            {
                _selectionAnnounced = true;
                SelectedTabChanged?.Invoke(this, new SelectedTabChangedEventArgs(_selectedTab));
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            TabsChanged();
        }

        public void PerformAction(UltraTabControlAction action)
        {
            if (Tabs.Count == 0)
            {
                return;
            }
            int index = SelectedTab?.Index ?? 0;
            index = action == UltraTabControlAction.FirstTab ? 0 : action == UltraTabControlAction.SelectNextTab ? Math.Min(index + 1, Tabs.Count - 1) : Math.Max(index - 1, 0);
            SelectedTab = Tabs[index];
        }

        internal void TabsChanged(UltraTab removed = null)
        {
            if (_selectedTab == null || _selectedTab == removed)
            {
                _selectedTab = Tabs.FirstOrDefault();
            }
            BuildHeader();
            ShowSelected();
        }

        internal void BuildHeader()
        {
            _header.Items.Clear();
            foreach (UltraTab tab in Tabs.Where(t => t.Visible))
            {
                UltraTab shown = tab;
                _header.Items.Add(new ToolStripButton(tab.Text ?? tab.Key, null, (s, e) => SelectedTab = shown) { Checked = tab == _selectedTab });
            }
        }

        /// <summary>Shows the selected tab's page (with the shared controls on it) below the strip.</summary>
        private void ShowSelected()
        {
            foreach (UltraTab tab in Tabs)
            {
                if (tab.TabPage != null)
                {
                    tab.TabPage.Visible = tab == _selectedTab;
                    tab.TabPage.Dock = DockStyle.Fill;
                }
            }
            if (SharedControlsPage != null)
            {
                SharedControlsPage.Visible = false;
            }
            if (_selectedTab?.TabPage != null)
            {
                foreach (Control shared in SharedControls)
                {
                    _selectedTab.TabPage.Controls.Add(shared);
                }
                _selectedTab.TabPage.BringToFront();
            }
            for (int i = 0; i < _header.Items.Count && i < Tabs.Count; i++)
            {
                ((ToolStripButton)_header.Items[i]).Checked = Tabs[i] == _selectedTab;
            }
        }
    }
}
