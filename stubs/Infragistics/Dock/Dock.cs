// Stand-in for the control suite's dock manager (outside code not available here): shows each dock area's pane controls at its side of the host control.

namespace Infragistics.Win.UltraWinDock
{
    public enum DockedLocation { DockedLeft, DockedRight, DockedTop, DockedBottom, Floating }
    public enum ChildPaneStyle { HorizontalSplit, TabGroup }
    public enum CaptionStyle { Office2007 }
    public enum DragIndicatorStyle { RoundedArrows }
    public enum DragWindowStyle { LayeredWindowWithIndicators, SolidDrag }
    public enum WindowStyle { Office2007 }

    public class BeforeDockChangeEventArgs : CancelEventArgs
    {
    }

    public delegate void BeforeDockChangeEventHandler(object sender, BeforeDockChangeEventArgs e);

    public class DockablePaneBase
    {
        public DockablePaneBase(string key)
        {
            Key = key;
        }

        public string Key { get; }
        public string Text { get; set; }
        public Size Size { get; set; }
        public Size MinimumSize { get; set; }
    }

    /// <summary>Panes of a dock area, by key.</summary>
    public class DockablePanesCollection : KeyedList<DockablePaneBase>
    {
        private readonly DockAreaPane _area;

        internal DockablePanesCollection(DockAreaPane area)
            : base(p => p.Key, null)
        {
            _area = area;
        }

        protected override void InsertItem(int index, DockablePaneBase item)
        {
            if (item is DockableControlPane controlPane)
            {
                controlPane.DockAreaPane = _area;
            }
            base.InsertItem(index, item);
            _area.Manager?.RefreshUI();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            _area.Manager?.RefreshUI();
        }
    }

    /// <summary>A pane holding one control.</summary>
    public class DockableControlPane : DockablePaneBase
    {
        private static int _shownCount;
        private bool _closed;

        /// <summary>
        /// This stub keeps only the id, as the key, and ignores the parent and group arguments,
        /// unlike the library, which uses them to place the pane in its parent and group; Text and
        /// Control stay null until set.
        /// </summary>
        public DockableControlPane(Guid id, Guid parentId, int parentIndex, Guid groupId, int groupIndex)
            : base(id.ToString())
        {
        }

        public DockableControlPane(string key, string text, Control control)
            : base(key)
        {
            Text = text;
            Control = control;
        }

        public Control Control { get; set; }
        public DockAreaPane DockAreaPane { get; internal set; }
        public Size FlyoutSize { get; set; }
        public Rectangle OriginalControlBounds { get; set; }
        /// <summary>
        /// Pinned is only stored in this stub, so an unpinned pane still shows docked, where the
        /// library would auto-hide it behind a tab on its side.
        /// </summary>
        public bool Pinned { get; set; } = true;
        public bool IsVisible => !_closed && DockAreaPane != null && !DockAreaPane.Closed && Control != null && Control.Visible;

        public void Close()
        {
            _closed = true;
            DockAreaPane?.Manager?.RefreshUI();
        }

        public void Show()
        {
            _closed = false;
            ShownOrder = ++_shownCount;
            if (DockAreaPane != null)
            {
                DockAreaPane.Closed = false;
            }
            DockAreaPane?.Manager?.RefreshUI();
        }

        /// <summary>Shows the pane and brings its control forward.</summary>
        public void Flyout()
        {
            Show();
            Control?.BringToFront();
            Control?.Focus();
        }

        internal bool Shown => !_closed && Control != null;

        /// <summary>Orders the panes by their last Show, so a tab group selects the latest.</summary>
        internal int ShownOrder { get; private set; }
    }

    /// <summary>An area docked at one side of the host holding panes.</summary>
    public class DockAreaPane
    {
        private bool _closed;

        public DockAreaPane(DockedLocation location, Guid id)
            : this(location, id.ToString())
        {
        }

        public DockAreaPane(DockedLocation location, string key)
        {
            DockedLocation = location;
            Key = key;
            Panes = new DockablePanesCollection(this);
        }

        public string Key { get; }
        public DockedLocation DockedLocation { get; set; }
        public UltraDockManager Manager { get; internal set; }
        public DockablePanesCollection Panes { get; }
        public ChildPaneStyle ChildPaneStyle { get; set; }
        public Guid DockedBefore { get; set; }
        public Point FloatingLocation { get; set; }
        public Size Size { get; set; }
        public bool Closed { get => _closed; set { _closed = value; Manager?.RefreshUI(); } }
    }

    public class DockAreasCollection : KeyedList<DockAreaPane>
    {
        private readonly UltraDockManager _manager;

        internal DockAreasCollection(UltraDockManager manager)
            : base(a => a.Key, null)
        {
            _manager = manager;
        }

        protected override void InsertItem(int index, DockAreaPane item)
        {
            item.Manager = _manager;
            base.InsertItem(index, item);
            _manager.RefreshUI();
        }
    }

    /// <summary>All control panes of the manager, by key.</summary>
    public class ControlPanesCollection
    {
        private readonly UltraDockManager _manager;

        internal ControlPanesCollection(UltraDockManager manager)
        {
            _manager = manager;
        }

        public void Remove(string key)
        {
            foreach (DockAreaPane area in _manager.DockAreas)
            {
                if (area.Panes.Exists(key))
                {
                    area.Panes.Remove(area.Panes[key]);
                }
            }
        }
    }

    /// <summary>Places the pane controls of each open dock area, each in its DockableWindow, in a panel docked at the area's side of the host control.</summary>
    public class UltraDockManager : UltraComponentControlManagerBase
    {
        private readonly Dictionary<DockAreaPane, Panel> _hosts = new Dictionary<DockAreaPane, Panel>();
        private readonly Dictionary<DockAreaPane, List<DockableControlPane>> _layouts = new Dictionary<DockAreaPane, List<DockableControlPane>>();
        private Panel _parking;

        public UltraDockManager(IContainer container)
        {
            container?.Add(this);
            DockAreas = new DockAreasCollection(this);
            ControlPanes = new ControlPanesCollection(this);
        }

        /// <summary>
        /// This stub never raises BeforeDockChange, so a handler's Cancel has no effect; the
        /// library raises it before a pane's dock state changes and lets the handler cancel the
        /// change.
        /// </summary>
        public event BeforeDockChangeEventHandler BeforeDockChange;

        public DockAreasCollection DockAreas { get; }
        public ControlPanesCollection ControlPanes { get; }
        public Control HostControl { get; set; }
        /// <summary>
        /// In this stub, AnimationEnabled and the caption, drag, tab and window style properties
        /// below only store their values and nothing reads them, whereas the library draws and
        /// animates by them.
        /// </summary>
        public bool AnimationEnabled { get; set; }
        public UIElementBorderStyle BorderStyleUnpinnedTabArea { get; set; }
        public UIElementButtonStyle CaptionButtonStyle { get; set; }
        public CaptionStyle CaptionStyle { get; set; }
        public bool CompressUnpinnedTabs { get; set; }
        public DragIndicatorStyle DragIndicatorStyle { get; set; }
        public DragWindowStyle DragWindowStyle { get; set; }
        public bool ShowCloseButton { get; set; }
        public DefaultableBoolean ShowMenuButton { get; set; }
        public Appearance UnpinnedTabAreaAppearance { get; } = new Appearance();
        public UltraWinTabs.TabStyle UnpinnedTabStyle { get; set; }
        public WindowStyle WindowStyle { get; set; }

        public DockableControlPane PaneFromControl(Control control)
        {
            return DockAreas.SelectMany(a => a.Panes).OfType<DockableControlPane>().FirstOrDefault(p => p.Control == control);
        }

        public void HideAll()
        {
            foreach (DockableControlPane pane in DockAreas.SelectMany(a => a.Panes).OfType<DockableControlPane>().ToList())
            {
                pane.Close();
            }
        }

        /// <summary>
        /// Puts every shown pane's control into its area's panel (tabs when an area has several) and hides panels of empty areas.
        /// Panels stay on the host and controls only move between containers that are on it (closed ones to a hidden panel),
        /// so a pane control never has a parentless moment; a shown pane's control is created (and loaded) at once.
        /// </summary>
        internal override void RefreshUI()
        {
            if (UpdateDepth > 0 || HostControl == null)
            {
                return;
            }
            HostControl.SuspendLayout();
            foreach (DockAreaPane area in DockAreas)
            {
                List<DockableControlPane> panes = area.Closed ? new List<DockableControlPane>() : area.Panes.OfType<DockableControlPane>().Where(p => p.Shown).ToList();
                if (!_hosts.TryGetValue(area, out Panel host))
                {
                    host = new Panel { Size = area.Size, Visible = false };
                    _hosts.Add(area, host);
                    HostControl.Controls.Add(host);
                    HostControl.Controls.SetChildIndex(host, HostControl.Controls.IndexOf(HostControl.Controls.Cast<Control>().FirstOrDefault(c => c.Dock == DockStyle.Fill)) + 1);
                }
                // Floating has no window of its own in this stub, and such an area docks at the
                // bottom like DockedBottom, unlike the library, which shows floating panes in a
                // separate window.
                host.Dock = area.DockedLocation == DockedLocation.DockedLeft ? DockStyle.Left : area.DockedLocation == DockedLocation.DockedRight ? DockStyle.Right : area.DockedLocation == DockedLocation.DockedTop ? DockStyle.Top : DockStyle.Bottom;
                if (!_layouts.TryGetValue(area, out List<DockableControlPane> placed) || !placed.SequenceEqual(panes))
                {
                    _layouts[area] = panes;
                    Place(host, panes);
                }
                if (host.Controls.Count == 1 && host.Controls[0] is TabControl tabs)
                {
                    tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().OrderBy(page => ((DockableControlPane)page.Tag).ShownOrder).Last();
                }
                host.Visible = panes.Count > 0;
            }
            HostControl.ResumeLayout();
            foreach (DockableControlPane pane in _layouts.Values.SelectMany(panes => panes))
            {
                pane.Control.CreateControl();
            }
        }

        private void Place(Panel host, List<DockableControlPane> panes)
        {
            if (_parking == null)
            {
                _parking = new Panel { Visible = false };
                HostControl.Controls.Add(_parking);
            }
            foreach (Control old in host.Controls.Cast<Control>().ToList())
            {
                if (old is TabControl oldTabs)
                {
                    foreach (Control control in oldTabs.TabPages.Cast<TabPage>().SelectMany(page => page.Controls.Cast<Control>()).ToList())
                    {
                        control.Parent = _parking;
                    }
                    host.Controls.Remove(oldTabs);
                    oldTabs.Dispose();
                }
                else
                {
                    old.Parent = _parking;
                }
            }
            if (panes.Count == 1)
            {
                Window(panes[0]).Parent = host;
            }
            else if (panes.Count > 1)
            {
                // Several shown panes always share a TabControl in this stub, whatever the area's
                // ChildPaneStyle, while the library lays them out side by side for
                // HorizontalSplit.
                TabControl tabs = new TabControl { Dock = DockStyle.Fill };
                host.Controls.Add(tabs);
                foreach (DockableControlPane pane in panes)
                {
                    TabPage page = new TabPage(pane.Text ?? pane.Key) { Tag = pane };
                    tabs.TabPages.Add(page);
                    Window(pane).Parent = page;
                }
            }
        }

        /// <summary>The DockableWindow of this manager that holds the pane's control, as pane controls expect their parent to be.</summary>
        private DockableWindow Window(DockableControlPane pane)
        {
            if (!(pane.Control.Parent is DockableWindow window) || window.Owner != this)
            {
                window = new DockableWindow { Owner = this, Parent = _parking };
                pane.Control.Dock = DockStyle.Fill;
                pane.Control.Parent = window;
            }
            window.Dock = DockStyle.Fill;
            window.Visible = true;
            return window;
        }
    }

    /// <summary>The containers the designer creates around pane controls; the manager moves each pane's DockableWindow into its own panels, so the others stay hidden.</summary>
    public class DockContainerControl : Control
    {
        public DockContainerControl()
        {
            Visible = false;
        }

        public UltraDockManager Owner { get; set; }
    }

    public class DockableWindow : DockContainerControl
    {
        private Control _content;

        public DockablePaneBase Pane => _content == null ? null : Owner?.PaneFromControl(_content);

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            _content = e.Control;
        }
    }

    public class WindowDockingArea : DockContainerControl
    {
    }

    public class AutoHideControl : DockContainerControl
    {
    }

    public class UnpinnedTabArea : DockContainerControl
    {
    }

    public class FloatingWindowContainer : Form
    {
    }
}
