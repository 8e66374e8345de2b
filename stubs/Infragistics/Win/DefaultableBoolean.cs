// Stand-in for the control suite's core type (outside code not available here): DefaultableBoolean enum.
namespace Infragistics.Win
{
    public enum DefaultableBoolean { Default, True, False }
}
