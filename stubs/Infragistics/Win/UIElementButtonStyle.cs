// Stand-in for the control suite's core type (outside code not available here): UIElementButtonStyle enum.
namespace Infragistics.Win
{
    public enum UIElementButtonStyle { Borderless, Button3D, ButtonSoftFill, Office2007RibbonButton, Popup, VS2005ButtonCaption, WindowsVistaButton }
}
