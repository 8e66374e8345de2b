// Stand-in for the control suite's value list item collection (outside code not available here): an ordered list of items.

namespace Infragistics.Win
{
    public class ValueListItemsCollection : Collection<ValueListItem>
    {
        public ValueListItem Add(object dataValue, string displayText)
        {
            ValueListItem item = new ValueListItem(dataValue, displayText);
            base.Add(item);
            return item;
        }

        /// <summary>Adds the item itself (not an item holding it).</summary>
        public new ValueListItem Add(ValueListItem item)
        {
            base.Add(item);
            return item;
        }

        public ValueListItem Add(object dataValue)
        {
            ValueListItem item = new ValueListItem(dataValue);
            base.Add(item);
            return item;
        }

        public void Remove(int index)
        {
            RemoveAt(index);
        }

        public void AddRange(ValueListItem[] items)
        {
            foreach (ValueListItem item in items)
            {
                base.Add(item);
            }
        }
    }
}
