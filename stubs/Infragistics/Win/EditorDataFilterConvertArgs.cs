// Stand-in for the control suite's data filter arguments (outside code not available here): the value to convert, its direction and the outcome.
namespace Infragistics.Win
{
    public class EditorDataFilterConvertArgs
    {
        public EditorDataFilterConvertArgs(object value, ConversionDirection direction)
        {
            Value = value;
            Direction = direction;
        }

        public object Value { get; }
        public ConversionDirection Direction { get; }
        public bool Handled { get; set; }
        public bool IsValid { get; set; } = true;
    }
}
