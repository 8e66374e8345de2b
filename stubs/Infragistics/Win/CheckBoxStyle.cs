// Stand-in for the control suite's core type (outside code not available here): CheckBoxStyle enum.
namespace Infragistics.Win
{
    public enum CheckBoxStyle { None, CheckBox }
}
