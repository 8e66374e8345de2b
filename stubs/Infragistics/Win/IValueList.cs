// Stand-in for the control suite's value list contract (outside code not available here): what a cell or editor picks values from.
namespace Infragistics.Win
{
    public interface IValueList
    {
        int SelectedItemIndex { get; set; }

        int ItemCount { get; }

        object GetValue(int index);

        string GetText(int index);
    }
}
