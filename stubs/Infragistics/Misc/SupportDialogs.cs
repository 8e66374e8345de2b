// Stand-in for the control suite's grid filter menu provider (outside code not available here): builds a column's filter menu, lets handlers change it, and reports the clicked tool.
using Infragistics.Win.UltraWinGrid;

namespace Infragistics.Win.SupportDialogs.FilterUIProvider
{
    public class FilterTool
    {
        public FilterTool(string id, string caption)
        {
            Id = id;
            Caption = caption;
        }

        public string Id { get; }
        public string Caption { get; set; }
        public bool Checked { get; set; }
        public bool IsFirstInGroup { get; set; }
    }

    public class FilterButtonTool : FilterTool
    {
        public FilterButtonTool(string id, string caption)
            : base(id, caption)
        {
        }
    }

    public class FilterMenuTool : FilterTool
    {
        public FilterMenuTool(string id, string caption)
            : base(id, caption)
        {
        }

        public List<FilterTool> Tools { get; } = new List<FilterTool>();
    }

    public class FilterOperandTool : FilterTool
    {
        public FilterOperandTool(string caption, object operand)
            : base(caption, caption)
        {
            Operand = operand;
        }

        public object Operand { get; }
    }

    public class FilterTreeTool : FilterTool
    {
        public FilterTreeTool()
            : base("FilterTree", "(Values)")
        {
        }
    }

    public class AfterMenuPopulateEventArgs : EventArgs
    {
        public AfterMenuPopulateEventArgs(ColumnFilter columnFilter, List<FilterTool> menuItems)
        {
            ColumnFilter = columnFilter;
            MenuItems = menuItems;
        }

        public ColumnFilter ColumnFilter { get; }
        public List<FilterTool> MenuItems { get; }
        public bool Handled { get; set; }
    }

    public class ButtonToolClickEventArgs : EventArgs
    {
        public ButtonToolClickEventArgs(ColumnFilter columnFilter, FilterTool tool)
        {
            ColumnFilter = columnFilter;
            Tool = tool;
        }

        public ColumnFilter ColumnFilter { get; }
        public FilterTool Tool { get; }
        public bool Handled { get; set; }
    }

    public delegate void AfterMenuPopulateEventHandler(object sender, AfterMenuPopulateEventArgs e);
    public delegate void ButtonToolClickEventHandler(object sender, ButtonToolClickEventArgs e);

    /// <summary>Shows a column's filter menu: the default tools, changed by AfterMenuPopulate handlers; a click raises ButtonToolClick.</summary>
    public class UltraGridFilterUIProvider : Component
    {
        public event AfterMenuPopulateEventHandler AfterMenuPopulate;
        public event ButtonToolClickEventHandler ButtonToolClick;

        /// <summary>Called by the grid when a column's filter button is pressed; <paramref name="applied"/> runs after a pick.</summary>
        internal void ShowMenu(ColumnFilter columnFilter, ValueList values, Control owner, Point location, Action applied)
        {
            // The default menu here holds only "Clear Filter" and the "(Values)" tool.
            // Infragistics builds a fuller Excel-style menu, with submenus of filter conditions,
            // before AfterMenuPopulate runs.
            List<FilterTool> tools = new List<FilterTool> { new FilterButtonTool("Clear Filter", "Clear Filter"), new FilterTreeTool() };
            AfterMenuPopulate?.Invoke(this, new AfterMenuPopulateEventArgs(columnFilter, tools));
            ContextMenuStrip menu = new ContextMenuStrip();
            AddTools(menu.Items, tools, columnFilter, values, applied);
            menu.Show(owner, location);
        }

        /// <summary>The "(Values)" tool lists the values; picking one filters the column to it.</summary>
        private static void AddValues(ToolStripMenuItem item, ColumnFilter columnFilter, ValueList values, Action applied)
        {
            // The "(Values)" tool is shown as a plain submenu, and picking an entry replaces the
            // column's filter with a single Equals condition. Infragistics shows a tree of check
            // boxes from which several values can be chosen at once.
            foreach (ValueListItem value in values.ValueListItems)
            {
                ValueListItem picked = value;
                item.DropDownItems.Add(value.DisplayText, null, (s, e) =>
                {
                    columnFilter.ClearFilterConditions();
                    columnFilter.FilterConditions.Add(FilterComparisionOperator.Equals, picked.DataValue);
                    applied();
                });
            }
        }

        private void AddTools(ToolStripItemCollection items, List<FilterTool> tools, ColumnFilter columnFilter, ValueList values, Action applied)
        {
            foreach (FilterTool tool in tools)
            {
                if (tool.IsFirstInGroup && items.Count > 0)
                {
                    items.Add(new ToolStripSeparator());
                }
                FilterTool clicked = tool;
                ToolStripMenuItem item = new ToolStripMenuItem(tool.Caption) { Checked = tool.Checked };
                if (tool is FilterMenuTool menuTool)
                {
                    AddTools(item.DropDownItems, menuTool.Tools, columnFilter, values, applied);
                }
                else if (tool is FilterTreeTool)
                {
                    AddValues(item, columnFilter, values, applied);
                }
                else
                {
                    item.Click += (s, e) =>
                    {
                        var args = new ButtonToolClickEventArgs(columnFilter, clicked);
                        ButtonToolClick?.Invoke(this, args);
                        if (!args.Handled && clicked.Id == "Clear Filter")
                        {
                            columnFilter.ClearFilterConditions();
                        }
                        applied();
                    };
                }
                items.Add(item);
            }
        }
    }
}
