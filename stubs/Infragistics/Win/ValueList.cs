// Stand-in for the control suite's ValueList type (outside code not available here): the items a cell or tool picks from.
namespace Infragistics.Win
{
    public class ValueList : IValueList
    {
        public ValueList()
        {
        }

        public ValueList(int key)
        {
        }

        public ValueListItemsCollection ValueListItems { get; } = new ValueListItemsCollection();
        public ValueListItem SelectedItem { get; set; }
        public int SelectedIndex { get => SelectedItem == null ? -1 : ValueListItems.IndexOf(SelectedItem); set => SelectedItem = value >= 0 && value < ValueListItems.Count ? ValueListItems[value] : null; }
        public int SelectedItemIndex { get => SelectedIndex; set => SelectedIndex = value; }
        public int ItemCount => ValueListItems.Count;

        public object GetValue(int index)
        {
            return ValueListItems[index].DataValue;
        }

        public string GetText(int index)
        {
            return ValueListItems[index].DisplayText;
        }
    }
}
