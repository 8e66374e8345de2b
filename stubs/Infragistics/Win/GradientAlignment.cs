// Stand-in for the control suite's core type (outside code not available here): GradientAlignment enum.
namespace Infragistics.Win
{
    public enum GradientAlignment { Element }
}
