// Stand-in for the control suite's core type (outside code not available here): EmbeddableElementDisplayStyle enum.
namespace Infragistics.Win
{
    public enum EmbeddableElementDisplayStyle { Standard, Dynamic, FlatBorder3D, Office2007, Office2010, System, VisualStudio2005 }
}
