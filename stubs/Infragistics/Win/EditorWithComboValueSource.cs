// Stand-in for the control suite's core type (outside code not available here): EditorWithComboValueSource enum.
namespace Infragistics.Win
{
    public enum EditorWithComboValueSource { CheckedItems }
}
