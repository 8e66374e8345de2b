// Stand-in for the control suite's core type (outside code not available here): DropDownStyle enum.
namespace Infragistics.Win
{
    public enum DropDownStyle { DropDown, DropDownList }
}
