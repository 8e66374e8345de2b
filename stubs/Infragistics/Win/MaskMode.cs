// Stand-in for the control suite's masked edit MaskMode enum (outside code not available here).
namespace Infragistics.Win.UltraWinMaskedEdit
{
    public enum MaskMode { Raw, IncludeLiterals, IncludeBoth }
}
