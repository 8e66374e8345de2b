using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Applications.StruWalker.Controls.Welding;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Utility.Commands;
using Xunit;
using Entity = TALLENEX.Applications.StruWalker.Controls.Entity;

namespace StruWalker.Tests
{
    /// <summary>S23's welding session (below the licence): its weld grid and the grid's weld menu.</summary>
    public class WeldSessionGridTests
    {
        [Fact]
        public void S23_TheWeldGridShowsEachColumnAsWideAsItsHeaderScrollsAndOffersItsWeldMenu()
        {
            using (var app = new StruWalkerApp())
            {
                var parts = app.Form.StruWalkerControl.GetAllEntities().ToList();
                Entity main = parts.First(part => Mark(part) == "C1");
                Entity secondary = parts.First(part => Mark(part) == "R1");
                var weld = new Weld(main.ParentModel, main, secondary) { Start = new Vector3(0, -75, 3000), End = new Vector3(0, 75, 3000), ParentAssembly = main.ParentAssembly };
                main.ParentModel.Entities.Add(weld);
                var panel = new AssemblyWeldGridControl(app.Form.StruWalkerControl, new CommandManager());
                app.Form.Controls.Add(panel);
                panel.PopulateDataSource();
                All(panel).OfType<UltraGrid>().Single().Rows[0].Cells[0].Activate();
                var toolbars = (UltraToolbarsManager)typeof(AssemblyWeldGridControl).GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Single(field => field.FieldType == typeof(UltraToolbarsManager)).GetValue(panel);
                typeof(ToolBase).GetMethod("PerformClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(toolbars.Tools["Assembly Welding"], new object[] { null });
                Application.DoEvents();

                UltraGrid grid = All(All(app.Shell).OfType<WeldGridControl>().Single()).OfType<UltraGrid>().Single();
                DataGridView cells = All(grid).OfType<DataGridView>().Single();
                foreach (UltraGridBand band in grid.DisplayLayout.Bands)
                {
                    UltraGridColumn[] columns = band.Columns.Where(column => !column.Hidden).OrderBy(column => column.Header.VisiblePosition).ToArray();
                    for (int i = 0; i < columns.Length; i++)
                    {
                        Assert.True(cells.Columns[i].Width >= TextRenderer.MeasureText(columns[i].Header.Caption, cells.ColumnHeadersDefaultCellStyle.Font).Width, columns[i].Header.Caption);
                    }
                }
                Assert.True(cells.Controls.OfType<HScrollBar>().Single().Visible);

                grid.ContextMenuStrip.Show(grid, System.Drawing.Point.Empty);
                Assert.Contains(grid.ContextMenuStrip.Items.Cast<ToolStripItem>(), item => item.Text == "Delete Selected");
                grid.ContextMenuStrip.Close();
            }
        }

        private static string Mark(Entity entity)
        {
            object mark;
            return entity.GetAttribute("Mark", out mark) ? (string)mark : null;
        }

        private static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(All(child)));
        }
    }
}
