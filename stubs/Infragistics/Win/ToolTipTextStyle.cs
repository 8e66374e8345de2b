// Stand-in for the control suite's core type (outside code not available here): ToolTipTextStyle enum.
namespace Infragistics.Win
{
    public enum ToolTipTextStyle { Formatted }
}
