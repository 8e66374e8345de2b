// Stand-in for the control suite's element event delegate (outside code not available here).
namespace Infragistics.Win
{
    public delegate void UIElementEventHandler(object sender, UIElementEventArgs e);
}
