/*
 * Extends the shared gantt chart interface with one StruWalker load call taking a document and two
 * attribute definitions.
 */
using System.Windows.Forms;
using TALLENEX.Shared.Controls;
using TALLENEX.Applications.StruWalker.Controls;

namespace TALLENEX.Applications.StruWalker
{
    /// <summary>
    /// interface for gantt chart
    /// </summary>
    public interface IStruWalkerGanttChartInterface : IGanttChartInterface
    {
        /// <summary>
        /// Implementations choose how the primary and secondary attributes shape the chart.
        /// </summary>
        void LoadGanttChart(StruWalkerDocument struwalkerDocument, AttributeDefinition primaryAttribute, AttributeDefinition secondaryAttribute);
    }
}
