// Stand-in for the control suite's core type (outside code not available here): Office2007ColorScheme enum.
namespace Infragistics.Win
{
    public enum Office2007ColorScheme { Default, Blue, Black, Silver, Aqua }
}
