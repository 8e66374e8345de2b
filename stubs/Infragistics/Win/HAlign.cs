// Stand-in for the control suite's core type (outside code not available here): HAlign enum.
namespace Infragistics.Win
{
    public enum HAlign { Left, Center, Right }
}
