// Stand-in for the control suite's core type (outside code not available here): TextTrimming enum.
namespace Infragistics.Win
{
    public enum TextTrimming { EllipsisCharacter }
}
