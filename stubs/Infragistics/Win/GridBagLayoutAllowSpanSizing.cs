// Stand-in for the control suite's GridBagLayoutAllowSpanSizing enum (outside code not available here).
namespace Infragistics.Win.Layout
{
    public enum GridBagLayoutAllowSpanSizing { AllowAll, Both }
}
