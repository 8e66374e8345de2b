// Stand-in for the control suite's tree control (outside code not available here): nodes by key with text, check state and
// children, selection and the select/check/label-edit events, shown in a plain TreeView inside.
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinTree
{
    /// <summary>
    /// Imitates a tree control by wrapping a WinForms TreeView: each node object owns a TreeNode
    /// whose Tag points back to it, so collections, lookups and events turn view nodes back into
    /// node objects. Selection, label editing and checkbox display go through the owning control,
    /// which is found as the TreeView's parent, so a node not yet added to a tree ignores Selected,
    /// BeginEdit and those checkbox calls.
    /// </summary>
    public enum CellClickAction { SelectNodeOnly }
    public enum HideExpansionIndicators { Never }
    public enum NodeConnectorStyle { None }
    public enum NodePosition { Next, Previous }
    public enum NodeStyle { Default, CheckBox }
    public enum ScrollBounds { ScrollToFill }
    public enum SelectType { Single, Extended }
    public enum UltraTreeAction { FirstNode }
    public enum UltraTreeDisplayStyle { WindowsVista }

    public delegate void AfterNodeChangedEventHandler(object sender, NodeEventArgs e);
    public delegate void AfterNodeSelectEventHandler(object sender, SelectEventArgs e);
    public delegate void BeforeNodeChangedEventHandler(object sender, CancelableNodeEventArgs e);

    public class NodeEventArgs : EventArgs
    {
        internal NodeEventArgs(UltraTreeNode node)
        {
            TreeNode = node;
        }

        public UltraTreeNode TreeNode { get; }
    }

    public class CancelableNodeEventArgs : CancelEventArgs
    {
        internal CancelableNodeEventArgs(UltraTreeNode node)
        {
            TreeNode = node;
        }

        public UltraTreeNode TreeNode { get; }
    }

    public class SelectEventArgs : EventArgs
    {
        internal SelectEventArgs(List<UltraTreeNode> newSelections)
        {
            NewSelections = newSelections;
        }

        public List<UltraTreeNode> NewSelections { get; }
    }

    /// <summary>
    /// In this stub these settings are only stored and change neither drawing nor behaviour, except
    /// a node's NodeStyle set to CheckBox, which turns on checkboxes; the real control applies them
    /// to its nodes.
    /// </summary>
    public class Override
    {
        public Appearance NodeAppearance { get; set; } = new Appearance();
        public Appearance SelectedNodeAppearance { get; set; } = new Appearance();
        public UIElementBorderStyle BorderStyleNode { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public DefaultableBoolean Multiline { get; set; }
        public NodeStyle NodeStyle { get; set; }
        public SelectType SelectionType { get; set; }
        public DefaultableBoolean ShowColumns { get; set; }
    }

    /// <summary>The selected nodes; All gives them as an array.</summary>
    public class SelectedNodesCollection : List<UltraTreeNode>
    {
        public IEnumerable<object> All => ToArray();
    }

    public class UltraTree : Control, ISupportInitialize, ISelectionManager
    {
        private readonly TreeView _view;
        private bool _syncing;

        public UltraTree()
        {
            _view = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
            Controls.Add(_view);
            Nodes = new TreeNodesCollection(_view.Nodes);
            _view.AfterSelect += View_AfterSelect;
            _view.AfterCheck += (s, e) =>
            {
                if (!_syncing && e.Node.Tag is UltraTreeNode node)
                {
                    AfterCheck?.Invoke(this, new NodeEventArgs(node));
                }
            };
            _view.BeforeLabelEdit += (s, e) =>
            {
                var args = new CancelableNodeEventArgs((UltraTreeNode)e.Node.Tag);
                BeforeLabelEdit?.Invoke(this, args);
                e.CancelEdit = args.Cancel;
            };
            _view.AfterLabelEdit += (s, e) =>
            {
                if (e.Label != null)
                {
                    e.Node.Text = e.Label;
                }
                _view.LabelEdit = false;
                AfterLabelEdit?.Invoke(this, new NodeEventArgs((UltraTreeNode)e.Node.Tag));
            };
            _view.MouseDown += (s, e) => OnMouseDown(e);
            _view.MouseMove += (s, e) =>
            {
                SetElementEntered(_view.GetNodeAt(e.Location)?.Tag as UltraTreeNode);
                OnMouseMove(e);
            };
            _view.MouseLeave += (s, e) => SetElementEntered(null);
            _view.DoubleClick += (s, e) => OnDoubleClick(e);
            _view.DragOver += (s, e) => OnDragOver(e);
            _view.DragDrop += (s, e) => OnDragDrop(e);
            _view.QueryContinueDrag += (s, e) => OnQueryContinueDrag(e);
        }

        public TreeNodesCollection Nodes { get; }
        public SelectedNodesCollection SelectedNodes { get; } = new SelectedNodesCollection();

        /// <summary>Scrolls while dragging: a negative amount up, otherwise down, by one node.</summary>
        public void DoDragScrollVertical(int amount)
        {
            TreeNode top = _view.TopNode;
            TreeNode next = amount < 0 ? top?.PrevVisibleNode : top?.NextVisibleNode;
            if (next != null)
            {
                _view.TopNode = next;
            }
        }
        public UltraTreeNode ActiveNode => _view.SelectedNode?.Tag as UltraTreeNode;
        public Override Override { get; set; } = new Override();
        public UltraTreeDisplayStyle DisplayStyle { get; set; }
        public HideExpansionIndicators HideExpansionIndicators { get; set; }
        public Color ImageTransparentColor { get; set; }
        public Color NodeConnectorColor { get; set; }
        public NodeConnectorStyle NodeConnectorStyle { get; set; }
        public ScrollBarLook ScrollBarLook { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        public UltraTreeUIElement UIElement { get; } = new UltraTreeUIElement();

        public bool HideSelection
        {
            get => _view.HideSelection;
            set => _view.HideSelection = value;
        }

        public bool ShowRootLines
        {
            get => _view.ShowRootLines;
            set => _view.ShowRootLines = value;
        }

        public override bool AllowDrop
        {
            get => _view.AllowDrop;
            set => _view.AllowDrop = value;
        }

        public event AfterNodeChangedEventHandler AfterCheck;
        public event AfterNodeChangedEventHandler AfterLabelEdit;
        public event AfterNodeSelectEventHandler AfterSelect;
        public event BeforeNodeChangedEventHandler BeforeLabelEdit;
        public event UIElementEventHandler MouseEnterElement;
        public event UIElementEventHandler MouseLeaveElement;

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        public void BeginUpdate() => _view.BeginUpdate();

        public void EndUpdate() => _view.EndUpdate();

        public UltraTreeNode GetNodeFromPoint(Point point) => _view.GetNodeAt(point)?.Tag as UltraTreeNode;

        public UltraTreeNode GetNodeFromPoint(int x, int y) => GetNodeFromPoint(new Point(x, y));

        public void ExpandAll() => _view.ExpandAll();

        /// <summary>The mouse moved onto another node's text (or off the nodes): raises leave, then enter.</summary>
        private void SetElementEntered(UltraTreeNode node)
        {
            UIElement last = UIElement.LastElementEntered;
            if (last?.Context == node)
            {
                return;
            }
            UIElement.LastElementEntered = node == null ? null : new NodeTextUIElement(UIElement, node) { Rect = node.ViewNode.Bounds };
            if (last != null)
            {
                MouseLeaveElement?.Invoke(this, new UIElementEventArgs(last));
            }
            if (UIElement.LastElementEntered != null)
            {
                MouseEnterElement?.Invoke(this, new UIElementEventArgs(UIElement.LastElementEntered));
            }
        }

        public DragDropEffects DoDragDrop(UltraTreeNode node, DragDropEffects effects) => _view.DoDragDrop(node, effects);

        /// <summary>
        /// In this stub every action selects the first root node and shift and control are ignored;
        /// the real control carries out the action it is given.
        /// </summary>
        public bool PerformAction(UltraTreeAction action, bool shift, bool control)
        {
            if (Nodes.Count == 0)
            {
                return false;
            }
            Nodes[0].Selected = true;
            return true;
        }

        /// <summary>
        /// Selection here is always single, whatever Override.SelectionType says, because selecting
        /// a node clears the others; the real control can keep several nodes selected under
        /// extended selection.
        /// </summary>
        internal void SetSelected(UltraTreeNode node, bool selected)
        {
            if (selected)
            {
                SelectedNodes.Clear();
                SelectedNodes.Add(node);
                _syncing = true;
                _view.SelectedNode = node.ViewNode;
                _syncing = false;
                AfterSelect?.Invoke(this, new SelectEventArgs(SelectedNodes.ToList()));
            }
            else if (SelectedNodes.Remove(node) && _view.SelectedNode == node.ViewNode)
            {
                _view.SelectedNode = null;
            }
        }

        internal void BeginEdit(UltraTreeNode node)
        {
            _view.LabelEdit = true;
            node.ViewNode.BeginEdit();
        }

        internal void SetCheckBoxes(bool show) => _view.CheckBoxes |= show;

        private void View_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (!_syncing && e.Node?.Tag is UltraTreeNode node)
            {
                SelectedNodes.Clear();
                SelectedNodes.Add(node);
                AfterSelect?.Invoke(this, new SelectEventArgs(SelectedNodes.ToList()));
            }
        }
    }

    public class UltraTreeUIElement : UIElement
    {
        internal UltraTreeUIElement()
            : base(null)
        {
        }

        /// <summary>The node text element the mouse is over, or null.</summary>
        public UIElement LastElementEntered { get; internal set; }
    }

    public class NodeTextUIElement : UIElement
    {
        internal NodeTextUIElement(UIElement parent, UltraTreeNode node)
            : base(parent, node)
        {
        }
    }

    public class UltraTreeNode
    {
        public UltraTreeNode()
            : this(null, string.Empty)
        {
        }

        public UltraTreeNode(string key, string text)
        {
            Key = key;
            ViewNode = new TreeNode(text) { Tag = this, Name = key ?? string.Empty };
            Nodes = new TreeNodesCollection(ViewNode.Nodes);
        }

        internal TreeNode ViewNode { get; }
        internal UltraTree Control => ViewNode.TreeView?.Parent as UltraTree;
        public string Key { get; set; }
        public object Tag { get; set; }
        public string ForceApplyResources { get; set; }
        public TreeNodesCollection Nodes { get; }
        public UltraTreeNode Parent => ViewNode.Parent?.Tag as UltraTreeNode;
        public bool HasNodes => ViewNode.Nodes.Count > 0;
        public List<object> LeftImages { get; } = new List<object>();

        public Override Override
        {
            get => _override;
            set
            {
                _override = value;
                if (value.NodeStyle == NodeStyle.CheckBox)
                {
                    Control?.SetCheckBoxes(true);
                }
            }
        }

        private Override _override = new Override();

        public string Text
        {
            get => ViewNode.Text;
            set => ViewNode.Text = value;
        }

        public bool Expanded
        {
            get => ViewNode.IsExpanded;
            set
            {
                if (value)
                {
                    ViewNode.Expand();
                }
                else
                {
                    ViewNode.Collapse();
                }
            }
        }

        public bool Selected
        {
            get => Control?.SelectedNodes.Contains(this) == true;
            set => Control?.SetSelected(this, value);
        }

        public CheckState CheckedState
        {
            get => ViewNode.Checked ? CheckState.Checked : CheckState.Unchecked;
            // Only checked and unchecked are kept here, so Indeterminate reads back as Unchecked,
            // unlike the real node, which keeps an indeterminate state.
            set
            {
                Control?.SetCheckBoxes(true);
                ViewNode.Checked = value == CheckState.Checked;
            }
        }

        public void BeginEdit() => Control?.BeginEdit(this);

        public void Remove() => ViewNode.Remove();

        public void ExpandAll() => ViewNode.ExpandAll();

        public UltraTreeNode GetSibling(NodePosition position) => (position == NodePosition.Next ? ViewNode.NextNode : ViewNode.PrevNode)?.Tag as UltraTreeNode;
    }

    public class TreeNodesCollection : IEnumerable<UltraTreeNode>
    {
        private readonly TreeNodeCollection _nodes;

        internal TreeNodesCollection(TreeNodeCollection nodes)
        {
            _nodes = nodes;
        }

        public int Count => _nodes.Count;
        public UltraTreeNode this[int index] => (UltraTreeNode)_nodes[index].Tag;
        public UltraTreeNode this[string key] => this.FirstOrDefault(n => n.Key == key);

        public UltraTreeNode Add(UltraTreeNode node)
        {
            _nodes.Add(node.ViewNode);
            return node;
        }

        public UltraTreeNode Add(string key, string text) => Add(new UltraTreeNode(key, text));

        public UltraTreeNode Add(string key) => Add(key, key);

        public void AddRange(UltraTreeNode[] nodes)
        {
            foreach (UltraTreeNode node in nodes)
            {
                Add(node);
            }
        }

        public void Insert(int index, UltraTreeNode node) => _nodes.Insert(index, node.ViewNode);

        public int IndexOf(UltraTreeNode node) => _nodes.IndexOf(node.ViewNode);

        public void Remove(UltraTreeNode node) => _nodes.Remove(node.ViewNode);

        public void Clear() => _nodes.Clear();

        public IEnumerator<UltraTreeNode> GetEnumerator() => _nodes.Cast<TreeNode>().Select(n => (UltraTreeNode)n.Tag).ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
