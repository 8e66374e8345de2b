// Stand-in for the control suite's ConversionDirection enum (outside code not available here).
namespace Infragistics.Win
{
    public enum ConversionDirection { EditorToOwner, OwnerToEditor, DisplayToEditor, EditorToDisplay }
}
