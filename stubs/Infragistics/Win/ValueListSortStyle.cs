// Stand-in for the control suite's core type (outside code not available here): ValueListSortStyle enum.
namespace Infragistics.Win
{
    public enum ValueListSortStyle { None, Ascending }
}
