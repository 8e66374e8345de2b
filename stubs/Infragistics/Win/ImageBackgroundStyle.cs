// Stand-in for the control suite's core type (outside code not available here): ImageBackgroundStyle enum.
namespace Infragistics.Win
{
    public enum ImageBackgroundStyle { Stretched }
}
