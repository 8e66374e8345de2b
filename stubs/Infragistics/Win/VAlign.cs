// Stand-in for the control suite's core type (outside code not available here): VAlign enum.
namespace Infragistics.Win
{
    public enum VAlign { Top }
}
