// Stand-in for the control suite's core type (outside code not available here): AutoCompleteMode enum.
namespace Infragistics.Win
{
    public enum AutoCompleteMode { Append, Suggest, SuggestAppend }
}
