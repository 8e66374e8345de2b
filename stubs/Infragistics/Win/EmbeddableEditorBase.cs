// Stand-in for the control suite's embeddable editor base (outside code not available here): holds the data filter that converts values.
namespace Infragistics.Win
{
    public class EmbeddableEditorBase
    {
        public IEditorDataFilter DataFilter { get; set; }
    }
}
