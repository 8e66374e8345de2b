namespace TALLENEX.Shared.Controls
{
    /// <summary>
    /// Marks a form that shows a Gantt chart for the shell.
    /// </summary>
    public interface IGanttChartInterface
    {
    }
}
