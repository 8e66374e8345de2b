// Stand-in for the control suite's data source event data (outside code not available here).

namespace Infragistics.Win.UltraWinDataSource
{
    public delegate void CellDataUpdatingEventHandler(object sender, CellDataUpdatingEventArgs e);
    public delegate void CellDataUpdatedEventHandler(object sender, CellDataUpdatedEventArgs e);
    public delegate void RowAddingEventHandler(object sender, RowAddingEventArgs e);
    public delegate void RowAddedEventHandler(object sender, RowAddedEventArgs e);
    public delegate void RowDeletedEventHandler(object sender, RowDeletedEventArgs e);
    public delegate void RowEndEditEventHandler(object sender, RowEndEditEventArgs e);

    public class CellDataUpdatedEventArgs : EventArgs
    {
        internal CellDataUpdatedEventArgs(UltraDataRow row, UltraDataColumn column, object newValue)
        {
            Row = row;
            Column = column;
            NewValue = newValue;
        }

        public UltraDataRow Row { get; }
        public UltraDataColumn Column { get; }
        public object NewValue { get; }
    }

    public class CellDataUpdatingEventArgs : CellDataUpdatedEventArgs
    {
        internal CellDataUpdatingEventArgs(UltraDataRow row, UltraDataColumn column, object newValue)
            : base(row, column, newValue)
        {
        }

        public bool Cancel { get; set; }
    }

    public class RowAddingEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    public class RowAddedEventArgs : EventArgs
    {
        internal RowAddedEventArgs(UltraDataRow row)
        {
            Row = row;
        }

        public UltraDataRow Row { get; }
    }

    public class RowDeletedEventArgs : RowAddedEventArgs
    {
        internal RowDeletedEventArgs(UltraDataRow row)
            : base(row)
        {
        }
    }

    public class RowEndEditEventArgs : RowAddedEventArgs
    {
        internal RowEndEditEventArgs(UltraDataRow row)
            : base(row)
        {
        }
    }
}
