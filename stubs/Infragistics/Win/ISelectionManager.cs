// Stand-in for the control suite's selection manager interface (outside code not available here): what a control offers
// while something is dragged over it.
namespace Infragistics.Win
{
    public interface ISelectionManager
    {
        void DoDragScrollVertical(int amount);
    }
}
