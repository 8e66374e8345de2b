// Stand-in for the control suite's core type (outside code not available here): ButtonDisplayStyle enum.
namespace Infragistics.Win
{
    public enum ButtonDisplayStyle { Always, OnMouseEnter }
}
