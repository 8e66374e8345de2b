// Stand-in for the control suite's core type (outside code not available here): ToolTipDisplayStyle enum.
namespace Infragistics.Win
{
    public enum ToolTipDisplayStyle { BoldText }
}
