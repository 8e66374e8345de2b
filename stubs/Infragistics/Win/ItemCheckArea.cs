// Stand-in for the control suite's core type (outside code not available here): ItemCheckArea enum.
namespace Infragistics.Win
{
    public enum ItemCheckArea { Item }
}
