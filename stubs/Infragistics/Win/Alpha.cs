// Stand-in for the control suite's core type (outside code not available here): Alpha enum.
namespace Infragistics.Win
{
    public enum Alpha { Transparent, UseAlphaLevel }
}
