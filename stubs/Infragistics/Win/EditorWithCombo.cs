// Stand-in for the control suite's combo editor (outside code not available here).
namespace Infragistics.Win
{
    public class EditorWithCombo : EditorWithText
    {
    }
}
