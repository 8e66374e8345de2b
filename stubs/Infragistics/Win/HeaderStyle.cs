// Stand-in for the control suite's core type (outside code not available here): HeaderStyle enum.
namespace Infragistics.Win
{
    public enum HeaderStyle { Standard, Windows, WindowsXPCommand }
}
