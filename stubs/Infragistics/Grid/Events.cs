// Stand-in for the control suite's grid event data (outside code not available here).

namespace Infragistics.Win.UltraWinGrid
{
    public delegate void AfterRowFilterChangedEventHandler(object sender, AfterRowFilterChangedEventArgs e);
    public delegate void AfterSelectChangeEventHandler(object sender, AfterSelectChangeEventArgs e);
    public delegate void BeforeExitEditModeEventHandler(object sender, BeforeExitEditModeEventArgs e);
    public delegate void BeforeRowFilterChangedEventHandler(object sender, BeforeRowFilterChangedEventArgs e);
    public delegate void BeforeRowFilterDropDownEventHandler(object sender, BeforeRowFilterDropDownEventArgs e);
    public delegate void BeforeRowInsertEventHandler(object sender, BeforeRowInsertEventArgs e);
    public delegate void BeforeRowsDeletedEventHandler(object sender, BeforeRowsDeletedEventArgs e);
    public delegate void BeforeCellActivateEventHandler(object sender, CancelableCellEventArgs e);
    public delegate void CellEventHandler(object sender, CellEventArgs e);
    public delegate void ClickCellEventHandler(object sender, ClickCellEventArgs e);
    public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);
    public delegate void InitializeRowEventHandler(object sender, InitializeRowEventArgs e);
    public delegate void RowEventHandler(object sender, RowEventArgs e);

    /// <summary>
    /// Empty in this stub. The library's arguments carry the column and its new filter.
    /// </summary>
    public class AfterRowFilterChangedEventArgs : EventArgs
    {
    }

    public class BeforeRowFilterChangedEventArgs : CancelEventArgs
    {
        internal BeforeRowFilterChangedEventArgs(ColumnFilter filter)
        {
            NewColumnFilter = filter;
        }

        public ColumnFilter NewColumnFilter { get; }
    }

    public class BeforeRowFilterDropDownEventArgs : CancelEventArgs
    {
        internal BeforeRowFilterDropDownEventArgs(UltraGridColumn column, ValueList valueList)
        {
            Column = column;
            ValueList = valueList;
        }

        public UltraGridColumn Column { get; }

        /// <summary>The values offered in the filter menu (the column's distinct cell texts); handlers may change them.</summary>
        public ValueList ValueList { get; }
    }

    public class AfterSelectChangeEventArgs : EventArgs
    {
    }

    public class BeforeExitEditModeEventArgs : CancelEventArgs
    {
    }

    public class BeforeRowInsertEventArgs : CancelEventArgs
    {
        internal BeforeRowInsertEventArgs(UltraGridRow parentRow)
        {
            ParentRow = parentRow;
        }

        public UltraGridRow ParentRow { get; }
    }

    /// <summary>
    /// Carries neither the rows being deleted nor the DisplayPromptMsg flag, both of which the
    /// library's arguments give handlers.
    /// </summary>
    public class BeforeRowsDeletedEventArgs : CancelEventArgs
    {
    }

    public class CellEventArgs : EventArgs
    {
        internal CellEventArgs(UltraGridCell cell)
        {
            Cell = cell;
        }

        public UltraGridCell Cell { get; }
    }

    public class ClickCellEventArgs : CellEventArgs
    {
        internal ClickCellEventArgs(UltraGridCell cell)
            : base(cell)
        {
        }
    }

    public class CancelableCellEventArgs : CancelEventArgs
    {
        internal CancelableCellEventArgs(UltraGridCell cell)
        {
            Cell = cell;
        }

        public UltraGridCell Cell { get; }
    }

    /// <summary>
    /// Empty in this stub. The library passes the layout being set up.
    /// </summary>
    public class InitializeLayoutEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Has no ReInitialize flag. The library sets that flag when a row is initialized again.
    /// </summary>
    public class InitializeRowEventArgs : EventArgs
    {
        internal InitializeRowEventArgs(UltraGridRow row)
        {
            Row = row;
        }

        public UltraGridRow Row { get; }
    }

    public class RowEventArgs : EventArgs
    {
        internal RowEventArgs(UltraGridRow row)
        {
            Row = row;
        }

        public UltraGridRow Row { get; }
    }
}
