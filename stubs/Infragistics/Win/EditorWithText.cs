// Stand-in for the control suite's text editor (outside code not available here).
namespace Infragistics.Win
{
    public class EditorWithText : UltraWinEditors.EmbeddableEditorButtonBase
    {
    }
}
