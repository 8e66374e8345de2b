// Stand-in for the control suite's core type (outside code not available here): SpecialKeys enum.
namespace Infragistics.Win
{
    [System.Flags]
    public enum SpecialKeys { Shift = 1, Ctrl = 2, Alt = 4, All = 7 }
}
