// Stand-in for the control suite's FontData type (outside code not available here): keeps the font settings of an appearance.
namespace Infragistics.Win
{
    public class FontData
    {
        public string Name { get; set; }
        public float SizeInPoints { get; set; }
        public DefaultableBoolean Bold { get; set; }
        public DefaultableBoolean Underline { get; set; }
    }
}
