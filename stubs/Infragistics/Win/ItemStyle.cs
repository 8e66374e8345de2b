// Stand-in for the control suite's core type (outside code not available here): ItemStyle enum.
namespace Infragistics.Win
{
    public enum ItemStyle { ImageOnly }
}
