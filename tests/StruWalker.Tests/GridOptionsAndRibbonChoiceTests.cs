/*
 * Drives the StruWalker main window to check the model grid's Grid Options menu (hiding columns,
 * print preview and captions), that clicking these ribbon choices leaves them checked, and the
 * clash panel's message for a job with no selection groups. Menus are opened as a person would and
 * items are matched by caption. Modal dialogs are answered through Dialogs, registered before the
 * action that opens them. The print test renders one page into a bitmap and checks it band by band
 * for ink.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Shared.Controls.Forms;
using Xunit;

namespace StruWalker.Tests
{
    /// <summary>Jobs S15 (the model grid's options menu), S4, S6 and S8 (the ribbon's view mode, selection scope, background and ground choices) and S14 (the clash panel's messages).</summary>
    public class GridOptionsAndRibbonChoiceTests
    {
        [Fact]
        public void S15_ShowHideColumnsInTheGridOptionsMenuHidesTheUncheckedColumn()
        {
            using (var app = new StruWalkerApp())
            {
                app.Click("ShowGridPanel");
                var panel = Get<ModelDataControl>(app.Form, "mModelDataControl");
                var grid = (UltraGrid)panel.UnitsProvider;
                Dialogs.WhenOpens<GridOptionsForm>(form =>
                {
                    CheckedListBox columns = form.Controls.OfType<CheckedListBox>().Single();
                    // The answer unchecks the item captioned Length (mm) by its index and confirms
                    // with OK; the grid column must then be hidden.
                    columns.SetItemChecked(columns.Items.Cast<object>().Select(item => item.ToString()).ToList().IndexOf("Length (mm)"), false);
                    form.DialogResult = DialogResult.OK;
                });
                // The menu item is matched by the caption the toolbar tool resolves to.
                GridOptionsMenu(panel).First(item => item.Text == panel.ToolbarsManager.Tools["ShowHideColumns"].CaptionResolved).PerformClick();
                Application.DoEvents();
                Assert.True(grid.DisplayLayout.Bands[0].Columns.Cast<UltraGridColumn>().Single(column => column.Header.Caption == "Length (mm)").Hidden);
            }
        }

        [Fact]
        public void S15_PrintPreviewInTheGridOptionsMenuHandsTheShellAPageWithALineForTheHeaderAndForEachRow()
        {
            using (var app = new StruWalkerApp())
            {
                app.Click("ShowGridPanel");
                var panel = Get<ModelDataControl>(app.Form, "mModelDataControl");
                var grid = (UltraGrid)panel.UnitsProvider;
                GridOptionsMenu(panel).First(item => item.Text == panel.ToolbarsManager.Tools["PrintPreview"].CaptionResolved).PerformClick();
                PrintDocument document;
                // The preview dialog owned by the shell is taken only for its document and is
                // disposed straight away.
                using (PrintPreviewDialog preview = app.Shell.OwnedForms.OfType<PrintPreviewDialog>().Single())
                {
                    document = preview.Document;
                }

                var page = new Bitmap(850, 1100);
                PrintPageEventArgs e;
                float lineHeight;
                using (Graphics graphics = Graphics.FromImage(page))
                {
                    graphics.Clear(Color.White);
                    lineHeight = grid.Font.GetHeight(graphics);
                    // The margin bounds start at (100, 100), so printed lines are expected from y
                    // = 100 downwards; the page bounds cover the whole 850 by 1100 bitmap.
                    e = new PrintPageEventArgs(graphics, new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), new PageSettings());
                    // OnPrintPage is protected, so it is invoked by reflection to print straight
                    // onto the bitmap's Graphics.
                    typeof(PrintDocument).GetMethod("OnPrintPage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(document, new object[] { e });
                }
                Assert.False(e.HasMorePages);
                int lines = grid.Rows.Count(row => !row.Hidden) + 1;
                Assert.All(Enumerable.Range(0, lines), line => Assert.True(Inked(page, 100 + line * lineHeight, 100 + (line + 1) * lineHeight), "line " + line));
                Assert.False(Inked(page, 100 + lines * lineHeight, 1100));
            }
        }

        [Fact]
        public void S4_S6_S8_AChoiceAlreadySelectedInTheRibbonStaysSelectedWhenClickedAgain()
        {
            using (var app = new StruWalkerApp())
            {
                string[] keys = { "Orthographic", "PartSelection", "GraduatedBackground", "NoGround" };
                foreach (string key in keys)
                {
                    // Each key is clicked once, and the assertion requires every one of these
                    // state tools to be checked afterwards.
                    app.Click(key);
                }
                Assert.All(keys, key => Assert.True(((StateButtonTool)app.Ribbon.Tools[key]).Checked, key));
            }
        }

        [Fact]
        public void S14_S15_TheGridOptionsMenuAndTheClashPanelSpeakPlainEnglish()
        {
            using (var app = new StruWalkerApp())
            {
                app.Click("ShowGridPanel");
                string[] captions = GridOptionsMenu(Get<ModelDataControl>(app.Form, "mModelDataControl")).Select(item => item.Text).ToArray();
                // The menu's captions must include all five plain-English names; other items are
                // allowed.
                Assert.Subset(captions.ToHashSet(), new[] { "Select All", "Deselect All", "Show/Hide Columns", "Save Grid Layout", "Load Grid Layout" }.ToHashSet());

                app.Click("Clash");
                var clash = Get<ClashToolControl>(app.Form, "mClashTool");
                // AddClashJob is clicked through the panel's own toolbar manager, fetched by field
                // name.
                typeof(ToolBase).GetMethod("PerformClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Get<UltraToolbarsManager>(clash, "mClashToolbarsManager").Tools["AddClashJob"], new object[] { null });
                Application.DoEvents();
                // The new job is named in its row, then the row is selected.
                var jobs = Get<DataGridView>(Get<UltraGrid>(clash, "mJobGrid"), "_view");
                jobs.CurrentCell = jobs.Rows[0].Cells[0];
                jobs.BeginEdit(true);
                jobs.EditingControl.Text = "Posts";
                jobs.EndEdit();
                Application.DoEvents();
                jobs.Rows[0].Selected = true;
                string message = null;
                // The message box is matched by type name, and its text is read from the private
                // msgbox_text field before OK closes it.
                Dialogs.WhenOpens(form => form.GetType().Name == "MessageBoxForm", form =>
                {
                    message = (string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                    form.DialogResult = DialogResult.OK;
                });
                var tabs = Get<UltraTabControl>(clash, "mClashToolTabControl");
                // Switching to the filters tab while the job has no selection groups opens the
                // message box; the assignment returns only after the answer closes it.
                tabs.SelectedTab = tabs.Tabs["ClashFilters"];
                Assert.Equal("This clash job has no selection groups. Add a group on the Selections tab first.", message);
            }
        }

        /// <summary>Opens the panel's Grid Options menu, as a person does, and gives its items.</summary>
        private static ToolStripItem[] GridOptionsMenu(Control panel)
        {
            // Single requires exactly one Grid Options item among all the panel's tool strips;
            // showing its drop-down makes the items available.
            ToolStripMenuItem menu = StruWalkerApp.Descendants(panel).OfType<ToolStrip>().SelectMany(strip => strip.Items.OfType<ToolStripMenuItem>()).Single(item => item.Text == "Grid Options");
            menu.ShowDropDown();
            return menu.DropDownItems.Cast<ToolStripItem>().ToArray();
        }

        /// <summary>Whether the page has a dark pixel between the two heights.</summary>
        private static bool Inked(Bitmap page, float top, float bottom)
        {
            // top and bottom are truncated to whole rows, every pixel of each row in the band is
            // read, and a pixel with brightness below 0.5 counts as ink.
            return Enumerable.Range((int)top, (int)bottom - (int)top).Any(y => Enumerable.Range(0, page.Width).Any(x => page.GetPixel(x, y).GetBrightness() < 0.5f));
        }

        private static T Get<T>(object owner, string field)
        {
            // Base types are walked because private fields declared on a base class are not
            // returned by GetField on the derived type.
            for (System.Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance);
                if (info != null)
                {
                    return (T)info.GetValue(owner);
                }
            }
            throw new System.MissingFieldException(owner.GetType().Name, field);
        }
    }
}
