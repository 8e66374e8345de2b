// Stand-in for the control suite's core type (outside code not available here): DrawPhase enum.
namespace Infragistics.Win
{
    [System.Flags]
    public enum DrawPhase { None = 0, BeforeDrawChildElements = 2, AfterDrawElement = 4 }
}
