/*
 * Attaches a file to a new mark-up by driving the running application as a user would. The test
 * draws a mark-up in plan view with the current tool and clicks the tile's image to open the
 * mark-up's data panel. It then clicks the Attachment cell of that panel's grid and adds a temp
 * file through the drop-down's Add... button, with the file dialog's answer queued beforehand. The
 * two helpers raise protected Control handlers by reflection and walk the whole control tree, so
 * controls are found by type rather than by name.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Applications.StruWalker.Controls.MarkUps;
using Xunit;

namespace StruWalker.Tests
{
    /// <summary>S12's attachments: a file attached to a mark-up through its grid's Attachment cell.</summary>
    public class MarkUpAttachmentTests
    {
        [Fact]
        public void S12_TheAttachmentCellsDropDownAttachesAFileToTheMarkUp()
        {
            using (var app = new StruWalkerApp())
            {
                app.Click("PlanView");
                app.Click("MarkUp");
                var tool = app.Form.StruWalkerControl.View3DControl.CurrentUserTool;
                // Pressing at (10, 0), dragging to (10, 40) and releasing gives the tool a
                // rectangle with some height; the test then expects exactly one mark-up in the
                // document.
                tool.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 10, 0, 0));
                tool.OnMouseMove(new MouseEventArgs(MouseButtons.Left, 1, 10, 40, 0));
                tool.OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, 10, 40, 0));
                MarkUp markUp = Assert.Single(app.Form.StruWalkerControl.StruWalkerDocument.MarkUps);
                // DoEvents lets the layout that follows the new mark-up run before the tile is
                // searched for.
                Application.DoEvents();

                var image = (Infragistics.Win.Misc.UltraPanel)All(app.Form).OfType<Infragistics.Win.Misc.UltraTile>().Single().Control;
                Raise(image.ClientArea, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 50, 50, 0));
                Application.DoEvents();
                MarkUpDataControl data = All(app.Form).OfType<MarkUpDataControl>().Single();
                var grid = All(data).OfType<TALLENEX.Shared.Controls.ACUltraGrid>().Single();
                DataGridView cells = All(grid).OfType<DataGridView>().Single();
                string caption = grid.DisplayLayout.Bands[0].Columns["Attachment"].Header.Caption;
                // The grid renders through a DataGridView whose headers carry the band's captions,
                // so the Attachment column is found by matching the caption, not the column key.
                int column = cells.Columns.Cast<DataGridViewColumn>().Single(c => c.HeaderText == caption).Index;
                cells.FirstDisplayedScrollingColumnIndex = column;
                System.Drawing.Rectangle cell = cells.GetCellDisplayRectangle(column, 0, false);
                // Clicks the middle of the visible part of row 0's cell. If the cell runs past the
                // client edge, only the visible width is halved: X 300, width 200 and client width
                // 400 give min(200, 100) / 2 = 50, so the click lands at X 350.
                var click = new MouseEventArgs(MouseButtons.Left, 1, cell.X + Math.Min(cell.Width, cells.ClientSize.Width - cell.X) / 2, cell.Y + cell.Height / 2, 0);
                Raise(cells, "OnMouseDown", click);
                Raise(cells, "OnMouseUp", click);
                Raise(cells, "OnMouseClick", click);
                Application.DoEvents();

                var files = (Control)typeof(MarkUpDataControl).GetField("mFileAttributeControl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(data);
                Assert.True(files.Parent is ToolStripDropDown drop && drop.Visible);
                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
                File.WriteAllText(file, "cleat detail");
                // The answer is queued before the Add... click that opens the dialog, so the
                // dialog is answered as soon as it appears.
                OutputJobTests.AnswerNextFileDialog(file);
                files.Controls.OfType<Button>().Single(button => button.Text == "Add...").PerformClick();
                // Only the file name is checked afterwards, so the temp file can go as soon as the
                // click returns.
                File.Delete(file);

                Assert.Equal(Path.GetFileName(file), Assert.Single(markUp.Attachment.Attachments).FileName);
            }
        }

        /// <summary>
        /// Looks the method up on Control itself, so it must be one that Control declares; the call
        /// still dispatches virtually to any override in the target's own type.
        /// </summary>
        private static void Raise(Control control, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        /// <summary>
        /// Yields every descendant depth first, each control before its own children; the walk is
        /// lazy and recursive, so it runs again on each enumeration.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(All(child)));
        }
    }
}
