// Stand-in for the control suite's ScrollBarViewStyle enum (outside code not available here).
namespace Infragistics.Win.UltraWinScrollBar
{
    public enum ScrollBarViewStyle { Office2007, Office2010, WindowsXP, XP }
}
