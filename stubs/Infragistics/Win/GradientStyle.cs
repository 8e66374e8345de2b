// Stand-in for the control suite's core type (outside code not available here): GradientStyle enum.
namespace Infragistics.Win
{
    public enum GradientStyle { Vertical, Horizontal, ForwardDiagonal, DiagonalLeft, HorizontalCenter, VerticalBump }
}
