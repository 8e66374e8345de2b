// Stand-in for the control suite's draw filter interface (outside code not available here).
namespace Infragistics.Win
{
    public interface IUIElementDrawFilter
    {
        DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams);

        bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams);
    }
}
