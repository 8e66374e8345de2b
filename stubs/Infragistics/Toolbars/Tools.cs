// Stand-in for the control suite's toolbar tools (outside code not available here): tools keep their state by key and raise their events when used.

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>Appearance pair of a tool (small and large images).</summary>
    public class AppearancesHolder
    {
        public Appearance Appearance { get; set; } = new Appearance();
    }

    /// <summary>The state shared by every instance of a tool with the same key; tells its items when it changes.</summary>
    public class SharedProps
    {
        private string _caption;
        private bool _enabled = true;
        private bool _visible = true;
        private string _toolTipText;

        internal event EventHandler Changed;

        public string Caption { get => _caption; set { _caption = value; OnChanged(); } }
        public bool Enabled { get => _enabled; set { _enabled = value; OnChanged(); } }
        public bool Visible { get => _visible; set { _visible = value; OnChanged(); } }
        public string ToolTipText { get => _toolTipText; set { _toolTipText = value; OnChanged(); } }
        public string ToolTipTitle { get; set; }
        public ToolDisplayStyle DisplayStyle { get; set; }
        public AppearancesHolder AppearancesSmall { get; } = new AppearancesHolder();
        public AppearancesHolder AppearancesLarge { get; } = new AppearancesHolder();
        /// <summary>
        /// Only stored: the shortcut is never put on the WinForms items, so pressing it does
        /// nothing in this stub, while the library raises the tool's click for it.
        /// </summary>
        public Shortcut Shortcut { get; set; }
        /// <summary>
        /// ToolTipTitle, DisplayStyle and MergeOrder are also only stored here; items show caption,
        /// image and tooltip text whatever the display style, and MDI merging appends tools without
        /// regard to merge order.
        /// </summary>
        public int MergeOrder { get; set; }

        internal void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>The settings of one placement of a tool.</summary>
    public class InstanceProps
    {
        private readonly ToolBase _tool;
        private DefaultableBoolean _visible;

        internal InstanceProps(ToolBase tool)
        {
            _tool = tool;
        }

        public DefaultableBoolean Visible { get => _visible; set { _visible = value; _tool.SharedPropsInternal.OnChanged(); } }
        public bool IsFirstInGroup { get; set; }
        /// <summary>
        /// PreferredSizeOnRibbon, ButtonGroup and Width are only stored; the menu-bar ribbon and
        /// tool strips of this stub size and group items by WinForms defaults.
        /// </summary>
        public RibbonToolSize PreferredSizeOnRibbon { get; set; }
        public string ButtonGroup { get; set; }
        public int Width { get; set; }
    }

    public class ToolBase
    {
        private readonly SharedProps _sharedProps = new SharedProps();

        public ToolBase(string key)
        {
            Key = key;
            InstanceProps = new InstanceProps(this);
        }

        public event ToolClickEventHandler ToolClick;
        public event BeforeToolDropdownEventHandler BeforeToolDropdown;
        public event ToolDropdownEventHandler AfterToolDropdown;
        public event ToolDropdownEventHandler AfterToolCloseup;
        public event ToolEventHandler ToolValueChanged;

        public string Key { get; }
        public object Tag { get; set; }
        public string ForceApplyResources { get; set; }
        public InstanceProps InstanceProps { get; }

        /// <summary>The collection holding this instance.</summary>
        internal ToolsCollection ParentCollection { get; set; }

        internal UltraToolbarsManager Manager => ParentCollection?.Manager;

        /// <summary>The tool of the manager's own Tools with this key, whose state every instance shares.</summary>
        internal ToolBase Root
        {
            get
            {
                UltraToolbarsManager manager = Manager;
                if (manager == null || ReferenceEquals(ParentCollection, manager.Tools))
                {
                    return this;
                }
                return manager.Tools.Find(Key) ?? this;
            }
        }

        public SharedProps SharedProps => Root == this ? _sharedProps : Root.SharedProps;
        public SharedProps SharedPropsInternal => SharedProps;
        public string CaptionResolved => SharedProps.Caption ?? Key;
        public bool VisibleResolved => SharedProps.Visible && InstanceProps.Visible != DefaultableBoolean.False;

        public PopupMenuTool OwningMenu => ParentCollection?.Owner as PopupMenuTool;
        public bool OwnerIsMenu => OwningMenu != null;
        public bool OwnerIsToolbar => ParentCollection?.Owner is UltraToolbar;

        /// <summary>Raises the click on this tool, on its root tool and on the manager.</summary>
        internal virtual void PerformClick(ListToolItem listToolItem = null)
        {
            ToolClickEventArgs e = new ToolClickEventArgs(this, listToolItem);
            ToolClick?.Invoke(this, e);
            if (Root != this)
            {
                Root.ToolClick?.Invoke(Root, e);
            }
            (Manager ?? Root.Manager)?.OnToolClick(e);
        }

        internal bool RaiseBeforeToolDropdown()
        {
            BeforeToolDropdownEventArgs e = new BeforeToolDropdownEventArgs(this);
            BeforeToolDropdown?.Invoke(this, e);
            if (Root != this)
            {
                Root.BeforeToolDropdown?.Invoke(Root, e);
            }
            (Manager ?? Root.Manager)?.OnBeforeToolDropdown(e);
            return !e.Cancel;
        }

        internal void RaiseAfterDropdown(bool closeup)
        {
            ToolDropdownEventArgs e = new ToolDropdownEventArgs(this);
            ToolBase root = Root;
            foreach (ToolBase t in root == this ? new[] { this } : new[] { this, root })
            {
                (closeup ? t.AfterToolCloseup : t.AfterToolDropdown)?.Invoke(t, e);
            }
            if (closeup)
            {
                (Manager ?? root.Manager)?.OnAfterToolCloseup(e);
            }
        }

        internal void RaiseToolValueChanged()
        {
            ToolEventArgs e = new ToolEventArgs(Root);
            ToolValueChanged?.Invoke(this, e);
            if (Root != this)
            {
                Root.ToolValueChanged?.Invoke(Root, e);
            }
        }

        /// <summary>Makes the WinForms item that shows this tool; it follows the shared state.</summary>
        internal virtual ToolStripItem CreateItem()
        {
            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Click += (s, e) => PerformClick();
            Bind(item);
            return item;
        }

        internal void Bind(ToolStripItem item)
        {
            SharedProps shared = SharedProps;
            EventHandler update = (s, e) => UpdateItem(item);
            shared.Changed += update;
            item.Disposed += (s, e) => shared.Changed -= update;
            UpdateItem(item);
        }

        internal virtual void UpdateItem(ToolStripItem item)
        {
            SharedProps shared = SharedProps;
            item.Text = CaptionResolved;
            item.Enabled = shared.Enabled;
            item.Visible = VisibleResolved;
            item.ToolTipText = shared.ToolTipText;
            // Only an Appearance.Image that is an Image object is shown, small before large; an
            // image index into the manager's image lists gives no image here, whereas the library
            // looks the index up in its image list.
            item.Image = (shared.AppearancesSmall.Appearance.Image ?? shared.AppearancesLarge.Appearance.Image) as Image;
        }
    }

    /// <summary>Tools by key, in order; adding a tool makes this collection its owner.</summary>
    public class ToolsCollection : Collection<ToolBase>
    {
        private readonly Func<UltraToolbarsManager> _manager;

        internal ToolsCollection(object owner, Func<UltraToolbarsManager> manager)
        {
            Owner = owner;
            _manager = manager;
        }

        internal object Owner { get; }
        internal UltraToolbarsManager Manager => _manager();

        public ToolBase this[string key] => Find(key) ?? throw new KeyNotFoundException(key);

        public bool Exists(string key)
        {
            return Find(key) != null;
        }

        internal ToolBase Find(string key)
        {
            return this.FirstOrDefault(t => t.Key == key);
        }

        public void AddRange(ToolBase[] tools)
        {
            foreach (ToolBase tool in tools)
            {
                Add(tool);
            }
        }

        /// <summary>Adds an instance of the manager's tool with this key.</summary>
        public ToolBase AddTool(string key)
        {
            return InsertTool(Count, key);
        }

        /// <summary>Inserts an instance of the manager's tool with this key at the index.</summary>
        public ToolBase InsertTool(int index, string key)
        {
            ToolBase root = Manager?.Tools.Find(key) ?? throw new KeyNotFoundException(key);
            ToolBase instance = (ToolBase)Activator.CreateInstance(root.GetType(), key);
            Insert(index, instance);
            return instance;
        }

        protected override void InsertItem(int index, ToolBase item)
        {
            item.ParentCollection = this;
            base.InsertItem(index, item);
        }
    }

    public class ButtonTool : ToolBase
    {
        public ButtonTool(string key)
            : base(key)
        {
        }
    }

    /// <summary>A button that stays in; callers also treat it as a plain button (e.g. the measure panel's AutoMeasure).</summary>
    public class StateButtonTool : ButtonTool
    {
        private bool _checked;

        public StateButtonTool(string key)
            : base(key)
        {
        }

        public StateButtonTool(string key, string optionSetKey)
            : base(key)
        {
            OptionSetKey = optionSetKey;
        }

        public string OptionSetKey { get; set; }
        public StateButtonMenuDisplayStyle MenuDisplayStyle { get; set; }

        /// <summary>Shared by all instances; a change raises ToolClick and keeps the option set to one checked tool.</summary>
        public bool Checked
        {
            get => ((StateButtonTool)Root)._checked;
            set
            {
                if (SetChecked(value))
                {
                    PerformClick();
                }
            }
        }

        /// <summary>Sets the state without raising ToolClick.</summary>
        public void InitializeChecked(bool value)
        {
            SetChecked(value);
        }

        private bool SetChecked(bool value)
        {
            StateButtonTool root = (StateButtonTool)Root;
            if (root._checked == value)
            {
                return false;
            }
            OptionSet set = root.OptionSetKey == null ? null : root.Manager?.OptionSets.Find(root.OptionSetKey);
            if (!value && set != null && !set.AllowAllUp)
            {
                return false;
            }
            root._checked = value;
            if (value && set != null)
            {
                foreach (StateButtonTool other in set.Tools.Where(t => t != root && t._checked))
                {
                    other._checked = false;
                    other.SharedProps.OnChanged();
                }
            }
            root.SharedProps.OnChanged();
            return true;
        }

        internal override ToolStripItem CreateItem()
        {
            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Click += (s, e) => Checked = !Checked;
            Bind(item);
            return item;
        }

        internal override void UpdateItem(ToolStripItem item)
        {
            base.UpdateItem(item);
            ((ToolStripMenuItem)item).Checked = Checked;
        }
    }

    public class LabelTool : ToolBase
    {
        public LabelTool(string key)
            : base(key)
        {
        }

        internal override ToolStripItem CreateItem()
        {
            ToolStripLabel item = new ToolStripLabel();
            Bind(item);
            return item;
        }
    }

    public class TextBoxTool : ToolBase
    {
        private string _text;

        public TextBoxTool(string key)
            : base(key)
        {
        }

        public string Text
        {
            get => ((TextBoxTool)Root)._text;
            set { ((TextBoxTool)Root)._text = value; SharedProps.OnChanged(); }
        }

        internal override ToolStripItem CreateItem()
        {
            ToolStripTextBox item = new ToolStripTextBox();
            item.TextChanged += (s, e) =>
            {
                if (item.Text != (Text ?? string.Empty))
                {
                    ((TextBoxTool)Root)._text = item.Text;
                    RaiseToolValueChanged();
                }
            };
            Bind(item);
            return item;
        }

        internal override void UpdateItem(ToolStripItem item)
        {
            base.UpdateItem(item);
            item.Text = Text ?? string.Empty;
        }
    }

    public class ComboBoxTool : ToolBase
    {
        private ValueList _valueList = new ValueList();
        private object _value;

        public ComboBoxTool(string key)
            : base(key)
        {
        }

        public ValueList ValueList
        {
            get => ((ComboBoxTool)Root)._valueList;
            set { ((ComboBoxTool)Root)._valueList = value; SharedProps.OnChanged(); }
        }

        public int SelectedIndex
        {
            get => ValueList.SelectedIndex;
            set { ValueList.SelectedIndex = value; SharedProps.OnChanged(); }
        }

        public object SelectedItem
        {
            get => ValueList.SelectedItem;
            set { ValueList.SelectedItem = value as ValueListItem; SharedProps.OnChanged(); }
        }

        /// <summary>The data value of the selected item; setting it selects the item holding that value, else the box shows the value as its text.</summary>
        public object Value
        {
            get => ValueList.SelectedItem?.DataValue ?? ((ComboBoxTool)Root)._value;
            set
            {
                ValueList.SelectedItem = ValueList.ValueListItems.FirstOrDefault(i => Equals(i.DataValue, value));
                ((ComboBoxTool)Root)._value = value;
                SharedProps.OnChanged();
            }
        }

        internal override ToolStripItem CreateItem()
        {
            ToolStripComboBox item = new ToolStripComboBox();
            item.DropDownStyle = ComboBoxStyle.DropDownList;
            item.DropDown += (s, e) =>
            {
                RaiseBeforeToolDropdown();
                UpdateItem(item);
            };
            item.DropDownClosed += (s, e) => RaiseAfterDropdown(true);
            item.SelectedIndexChanged += (s, e) =>
            {
                if (item.SelectedIndex != SelectedIndex)
                {
                    ValueList.SelectedIndex = item.SelectedIndex;
                    RaiseToolValueChanged();
                }
            };
            Bind(item);
            return item;
        }

        internal override void UpdateItem(ToolStripItem item)
        {
            base.UpdateItem(item);
            ToolStripComboBox combo = (ToolStripComboBox)item;
            combo.Items.Clear();
            combo.Items.AddRange(ValueList.ValueListItems.Cast<object>().ToArray());
            combo.DropDownStyle = SelectedIndex < 0 && Value != null ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            combo.SelectedIndex = SelectedIndex;
            if (combo.DropDownStyle == ComboBoxStyle.DropDown)
            {
                combo.Text = Value.ToString();
            }
        }
    }

    /// <summary>A tool that drops down; before it opens it raises BeforeToolDropdown.</summary>
    public class BasePopupTool : ToolBase
    {
        public BasePopupTool(string key)
            : base(key)
        {
        }

        public DropDownArrowStyle DropDownArrowStyle { get; set; }

        internal override ToolStripItem CreateItem()
        {
            ToolStripMenuItem item = new ToolStripMenuItem();
            item.DropDownItems.Add(new ToolStripSeparator());
            item.DropDownOpening += (s, e) =>
            {
                UltraToolbarsManager.ClearItems(item.DropDownItems);
                if (RaiseBeforeToolDropdown())
                {
                    FillDropDown(item.DropDownItems);
                    RaiseAfterDropdown(false);
                }
            };
            item.DropDownClosed += (s, e) =>
            {
                if (this is PopupControlContainerTool)
                {
                    // The shown control goes back to its container, as when the drop-down is cleared.
                    UltraToolbarsManager.ClearItems(item.DropDownItems);
                    item.DropDownItems.Add(new ToolStripSeparator());
                }
                RaiseAfterDropdown(true);
            };
            if (((BasePopupTool)Root).DropDownArrowStyle == DropDownArrowStyle.Segmented)
            {
                item.Click += (s, e) => PressButton();
            }
            Bind(item);
            return item;
        }

        /// <summary>The button part of a segmented tool: raises ToolClick (a tool with Checked toggles it first).</summary>
        internal virtual void PressButton()
        {
            PerformClick();
        }

        internal virtual void FillDropDown(ToolStripItemCollection items)
        {
        }
    }

    public class PopupMenuTool : BasePopupTool
    {
        private readonly ToolsCollection _tools;
        private bool _checked;

        public PopupMenuTool(string key)
            : base(key)
        {
            _tools = new ToolsCollection(this, () => Manager);
        }

        /// <summary>The menu's instances: its own, or (for an instance placed without any) those of the manager's tool with the same key.</summary>
        public ToolsCollection Tools => _tools.Count > 0 ? _tools : ((PopupMenuTool)Root)._tools;
        public bool Checked { get => ((PopupMenuTool)Root)._checked; set { ((PopupMenuTool)Root)._checked = value; SharedProps.OnChanged(); } }

        internal override void PressButton()
        {
            Checked = !Checked;
            base.PressButton();
        }

        internal override void FillDropDown(ToolStripItemCollection items)
        {
            UltraToolbarsManager.AddItems(items, Tools);
        }
    }

    public class PopupControlContainerTool : BasePopupTool
    {
        private Control _control;

        public PopupControlContainerTool(string key)
            : base(key)
        {
        }

        public Control Control { get => ((PopupControlContainerTool)Root)._control ?? _control; set { _control = value; value?.Hide(); } }
        public string ControlName { get; set; }

        /// <summary>The control shown (and made visible): the one set, else the one named ControlName in the container the manager docks within.</summary>
        private Control ShownControl
        {
            get
            {
                string name = ((PopupControlContainerTool)Root).ControlName;
                return Control ?? (string.IsNullOrEmpty(name) ? null : Root.Manager?.DockWithinContainer?.Controls.Find(name, true).FirstOrDefault());
            }
        }

        internal override void FillDropDown(ToolStripItemCollection items)
        {
            Control control = ShownControl;
            if (control != null)
            {
                control.Visible = true;
                ToolStripControlHost host = new ToolStripControlHost(control) { Tag = Root.Manager?.DockWithinContainer ?? control.Parent };
                items.Add(host);
                host.Owner.PreviewKeyDown -= KeepKeys;
                host.Owner.PreviewKeyDown += KeepKeys;
            }
        }

        /// <summary>Keys typed into the shown control go to it, not to the drop-down (whose Enter and arrows would close it); Escape still closes it.</summary>
        private static void KeepKeys(object sender, PreviewKeyDownEventArgs e)
        {
            e.IsInputKey = e.KeyCode != Keys.Escape && ((Control)sender).ContainsFocus;
        }

        /// <summary>Takes the control out of a closed or cleared drop-down: back, hidden, into the container it is kept in (disposed if that is being disposed); the host is not finalized, which would dispose the control.</summary>
        internal static void Release(ToolStripControlHost host)
        {
            Control home = host.Tag as Control;
            host.Control.Visible = false;
            if (home != null && (home.Disposing || home.IsDisposed))
            {
                host.Control.Dispose();
            }
            else
            {
                home?.Controls.Add(host.Control);
            }
            GC.SuppressFinalize(host);
        }
    }

    /// <summary>
    /// Instead of the library's colour palette drop-down, this stub offers a single item that opens
    /// the standard WinForms colour dialog; setting SelectedColor in code does not refresh items or
    /// raise ToolValueChanged, only a colour picked in the dialog does.
    /// </summary>
    public class PopupColorPickerTool : BasePopupTool
    {
        private Color _selectedColor;

        public PopupColorPickerTool(string key)
            : base(key)
        {
        }

        public Color SelectedColor { get => ((PopupColorPickerTool)Root)._selectedColor; set => ((PopupColorPickerTool)Root)._selectedColor = value; }

        public void ResetSelectedColor()
        {
            SelectedColor = Color.Empty;
        }

        /// <summary>Offers a colour dialog; the picked colour becomes SelectedColor and raises ToolValueChanged.</summary>
        internal override void FillDropDown(ToolStripItemCollection items)
        {
            ToolStripMenuItem pick = new ToolStripMenuItem("...");
            pick.Click += (s, e) =>
            {
                using (ColorDialog dialog = new ColorDialog { Color = SelectedColor })
                {
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        SelectedColor = dialog.Color;
                        RaiseToolValueChanged();
                    }
                }
            };
            items.Add(pick);
        }
    }

    public class ListToolItem
    {
        internal ListToolItem(string key, string text)
        {
            Key = key;
            Text = text;
        }

        public string Key { get; }
        public string Text { get; set; }
    }

    public class ListToolItemsCollection : List<ListToolItem>
    {
        public ListToolItem Add(string key, string text)
        {
            var item = new ListToolItem(key, text);
            Add(item);
            return item;
        }
    }

    public class ListTool : ToolBase
    {
        public ListTool(string key)
            : base(key)
        {
        }

        public ListToolItemsCollection ListToolItems { get; } = new ListToolItemsCollection();
        public string MoreItemsText { get; set; } = "More...";

        internal override ToolStripItem CreateItem()
        {
            ToolStripMenuItem item = new ToolStripMenuItem();
            item.DropDownItems.Add(new ToolStripSeparator());
            item.DropDownOpening += (s, e) =>
            {
                UltraToolbarsManager.ClearItems(item.DropDownItems);
                foreach (ListToolItem listItem in ((ListTool)Root).ListToolItems)
                {
                    ListToolItem li = listItem;
                    item.DropDownItems.Add(li.Text, null, (s2, e2) => PerformClick(li));
                }
            };
            Bind(item);
            return item;
        }
    }

    public class OptionSet
    {
        public OptionSet(string key)
        {
            Key = key;
        }

        internal UltraToolbarsManager Manager { get; set; }

        public string Key { get; }
        public bool AllowAllUp { get; set; } = true;

        /// <summary>The manager's state buttons of this set.</summary>
        public KeyedList<StateButtonTool> Tools
        {
            get
            {
                var tools = new KeyedList<StateButtonTool>(t => t.Key, null);
                foreach (StateButtonTool tool in Manager?.Tools.OfType<StateButtonTool>().Where(t => t.OptionSetKey == Key) ?? Enumerable.Empty<StateButtonTool>())
                {
                    tools.Add(tool);
                }
                return tools;
            }
        }

        public StateButtonTool SelectedTool
        {
            get => Tools.FirstOrDefault(t => t.Checked);
            set
            {
                if (value != null)
                {
                    value.Checked = true;
                }
                else
                {
                    foreach (StateButtonTool t in Tools)
                    {
                        t.InitializeChecked(false);
                    }
                }
            }
        }
    }

    public class OptionSetCollection : KeyedCollection<string, OptionSet>
    {
        private readonly UltraToolbarsManager _manager;

        internal OptionSetCollection(UltraToolbarsManager manager)
        {
            _manager = manager;
        }

        protected override string GetKeyForItem(OptionSet item)
        {
            return item.Key;
        }

        protected override void InsertItem(int index, OptionSet item)
        {
            item.Manager = _manager;
            base.InsertItem(index, item);
        }

        public OptionSet Add(bool allowAllUp, string key)
        {
            var set = new OptionSet(key) { AllowAllUp = allowAllUp };
            Add(set);
            return set;
        }

        internal OptionSet Find(string key)
        {
            return Contains(key) ? this[key] : null;
        }
    }
}
