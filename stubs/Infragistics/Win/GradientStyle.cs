// Stand-in for the control suite's core type (outside code not available here): GradientStyle enum.
namespace Infragistics.Win
{
    public enum GradientStyle { Default, Vertical, Horizontal, ForwardDiagonal, DiagonalLeft, HorizontalCenter, VerticalBump }
}
