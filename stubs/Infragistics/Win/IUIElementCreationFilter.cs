// Stand-in for the control suite's creation filter interface (outside code not available here).
namespace Infragistics.Win
{
    public interface IUIElementCreationFilter
    {
        void AfterCreateChildElements(UIElement parent);

        bool BeforeCreateChildElements(UIElement parent);
    }
}
