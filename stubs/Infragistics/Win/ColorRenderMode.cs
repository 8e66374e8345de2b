// Stand-in for the control suite's core type (outside code not available here): ColorRenderMode enum.
namespace Infragistics.Win
{
    public enum ColorRenderMode { EnsureForegroundContrast }
}
