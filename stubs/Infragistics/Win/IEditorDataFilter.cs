// Stand-in for the control suite's editor data filter interface (outside code not available here): converts between stored and shown values.
namespace Infragistics.Win
{
    public interface IEditorDataFilter
    {
        object Convert(EditorDataFilterConvertArgs args);
    }
}
