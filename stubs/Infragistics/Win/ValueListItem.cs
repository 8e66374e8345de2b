// Stand-in for the control suite's ValueListItem type (outside code not available here): a value with its display text.

namespace Infragistics.Win
{
    public class ValueListItem
    {
        public ValueListItem()
        {
        }

        public ValueListItem(object dataValue)
            : this(dataValue, dataValue?.ToString())
        {
        }

        public ValueListItem(object dataValue, string displayText)
        {
            DataValue = dataValue;
            _displayText = displayText;
        }

        private string _displayText;

        public object DataValue { get; set; }
        public string DisplayText { get => _displayText ?? DataValue?.ToString() ?? string.Empty; set => _displayText = value; }
        public CheckState CheckState { get; set; }
        public object Tag { get; set; }
        public string ForceApplyResources { get; set; }

        public override string ToString()
        {
            return DisplayText;
        }
    }
}
