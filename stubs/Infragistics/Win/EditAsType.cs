// Stand-in for the control suite's masked edit EditAsType enum (outside code not available here).
namespace Infragistics.Win.UltraWinMaskedEdit
{
    public enum EditAsType { DecimalNumber, SignedDouble, SignedInteger, StandardLength }
}
