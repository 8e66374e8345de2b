// Stand-in for the control suite's core type (outside code not available here): UIElementBorderStyle enum.
namespace Infragistics.Win
{
    public enum UIElementBorderStyle { Default, None, Solid, Dotted, FixedSingle, InsetSoft, Raised, Rounded1Etched }
}
