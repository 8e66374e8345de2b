// Stand-in for the control suite's core type (outside code not available here): CheckStyle enum.
namespace Infragistics.Win
{
    public enum CheckStyle { None, CheckBox }
}
