/*
 * Covers the weld panel, materials, lights, moving a model, BIMConnect validation, BIMShare, and
 * the About and Options dialogs. Most tests open a StruWalkerApp and click a panel's toolbar tool
 * by key. FieldOf finds a panel or control by its type among the fields of the owner and its
 * bases. ClickTool clicks a tool by key and is also used by the toolbar tests. Dialogs are
 * answered by a handler that is registered before the click that shows them. PumpUntil keeps
 * messages flowing while the tests wait for file-watch events.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BIMConnect;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using TALLENEX.Applications.StruWalker;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Applications.StruWalker.Controls.UserTools;
using TALLENEX.Applications.StruWalker.Controls.Welding;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.Utility;
using TALLENEX.Shared.Utility.Commands;
using Xunit;
using Application = System.Windows.Forms.Application;
using Entity = TALLENEX.Applications.StruWalker.Controls.Entity;

namespace StruWalker.Tests
{
    /// <summary>Jobs S23 (welding, below the licence), S24, S26 and S27.</summary>
    public class WorkJobTests
    {
        [Fact]
        public void S23_WeldPanelCheckFlagsAnIncompleteWeldAndUndoClearsTheFlag()
        {
            using (var app = new StruWalkerApp())
            {
                // C1 and R1 are marks in the sample; the weld gets only its two ends, with no type
                // or size, and Check is expected to flag it Incomplete.
                Weld weld = AddWeld(app, "C1", "R1");
                // The test keeps its own CommandManager so that it can undo the check the panel
                // ran through it.
                var commands = new CommandManager();
                var panel = new AssemblyWeldGridControl(app.Form.StruWalkerControl, commands);
                app.Form.Controls.Add(panel);
                panel.PopulateDataSource();
                Application.DoEvents();

                // The check dialog is answered OK when it opens, so the check goes ahead.
                Dialogs.WhenOpens<TALLENEX.Applications.StruWalker.Forms.WeldCheckForm>(form => form.DialogResult = DialogResult.OK);
                ClickTool(panel, "Check");

                Assert.True(weld.Status.HasFlag(Weld.WeldStatusEnum.Incomplete));
                commands.Undo();
                // Undo must bring the status back to exactly OK, not just clear the Incomplete
                // flag.
                Assert.Equal(Weld.WeldStatusEnum.OK, weld.Status);
            }
        }

        [Fact]
        public void S23_TheWeldingSessionOpensFromTheWeldPanelOnTheShellsWeldingTab()
        {
            using (var app = new StruWalkerApp())
            {
                var panel = new AssemblyWeldGridControl(app.Form.StruWalkerControl, new CommandManager());
                app.Form.Controls.Add(panel);
                panel.PopulateDataSource();
                var grid = FieldOf<Infragistics.Win.UltraWinGrid.UltraGrid>(panel);
                grid.Rows[0].Cells[0].Activate();
                ClickTool(panel, "Assembly Welding");
                // Opening the session must bring the shell ribbon to the tab keyed Welding.
                Assert.Equal("Welding", app.ShellRibbon.Ribbon.SelectedTab.UnderlyingTab.Key);
            }
        }

        [Fact]
        public void S23_TheWeldGridShowsEachColumnAsWideAsItsHeaderScrollsAndOffersItsWeldMenu()
        {
            using (var app = new StruWalkerApp())
            {
                AddWeld(app, "C1", "R1");
                var panel = new AssemblyWeldGridControl(app.Form.StruWalkerControl, new CommandManager());
                app.Form.Controls.Add(panel);
                panel.PopulateDataSource();
                FieldOf<Infragistics.Win.UltraWinGrid.UltraGrid>(panel).Rows[0].Cells[0].Activate();
                ClickTool(panel, "Assembly Welding");
                Application.DoEvents();

                // The session puts a WeldGridControl on the form; its UltraGrid is found by type,
                // and then the DataGridView that the grid holds.
                var grid = FieldOf<Infragistics.Win.UltraWinGrid.UltraGrid>(FieldOf<WeldGridControl>(app.Form));
                DataGridView cells = FieldOf<DataGridView>(grid);
                foreach (Infragistics.Win.UltraWinGrid.UltraGridBand band in grid.DisplayLayout.Bands)
                {
                    // The visible columns are ordered by header position, so index i matches the
                    // i-th DataGridView column; each column must be at least as wide as its
                    // caption measured in the header font.
                    var columns = band.Columns.Where(column => !column.Hidden).OrderBy(column => column.Header.VisiblePosition).ToArray();
                    for (int i = 0; i < columns.Length; i++)
                    {
                        Assert.True(cells.Columns[i].Width >= TextRenderer.MeasureText(columns[i].Header.Caption, cells.ColumnHeadersDefaultCellStyle.Font).Width, columns[i].Header.Caption);
                    }
                }
                // With the columns widened to their headers, the grid is expected to show its
                // horizontal scroll bar.
                Assert.True(cells.Controls.OfType<HScrollBar>().Single().Visible);

                // The context menu is shown at the grid's origin so that its items exist, then
                // closed once the weld entry is found.
                grid.ContextMenuStrip.Show(grid, System.Drawing.Point.Empty);
                Assert.Contains(grid.ContextMenuStrip.Items.Cast<ToolStripItem>(), item => item.Text == "Delete Selected");
                grid.ContextMenuStrip.Close();
            }
        }

        [Fact]
        public void S24_MaterialsPanelAppliesANewMaterialToTheSelection()
        {
            using (var app = new StruWalkerApp())
            {
                Entity entity = app.Form.StruWalkerControl.GetAllEntities().First();
                entity.Selected = true;
                app.Click("Materials");
                var panel = FieldOf<MaterialsToolControl>(app.Form);
                ClickTool(panel, "AddMaterial");
                ClickTool(panel, "ApplyMaterial");

                // AddMaterial appends to the model's materials, so the newest material is last;
                // ApplyMaterial must give that same object to the selected entity and mark the
                // control as changed.
                Material material = entity.ParentModel.Materials.Last();
                Assert.Same(material, entity.Material);
                Assert.True(app.Form.StruWalkerControl.ChangesMade);
            }
        }

        [Fact]
        public void S24_LightsPanelAddsLightsUpToEightAndSingleLightLeavesTheLastOn()
        {
            using (var app = new StruWalkerApp())
            {
                // The document's own list is kept, so it reflects the clicks below.
                List<Light> lights = app.Form.StruWalkerControl.StruWalkerDocument.Lights;
                app.Click("Lights");
                var panel = FieldOf<LightsToolControl>(app.Form);
                // Nine clicks go one past the limit, yet the count must stop at eight.
                for (int i = 0; i < 9; i++)
                {
                    ClickTool(panel, "AddLightButton");
                }
                ClickTool(panel, "SingleLightButton");

                Assert.Equal(8, lights.Count);
                // SingleLightButton must leave only the last light enabled.
                Assert.Equal(new[] { lights.Last() }, lights.Where(light => light.Enabled));
            }
        }

        [Fact]
        public void S24_MoveModelDragsTheModelOfTheSelection()
        {
            using (var app = new StruWalkerApp())
            {
                StruWalkerControl control = app.Form.StruWalkerControl;
                StruWalkerModel annex = control.StruWalkerDocument.Models[1];
                // Selecting an entity of Annex makes Annex the model that MoveModel acts on.
                annex.Entities.First().Selected = true;
                Vector3 before = annex.ModelTransform.Translation;
                app.Click("MoveModel");
                MoveTool tool = FieldOf<MoveToolControl>(app.Form).MoveTool;
                Assert.Same(tool, control.View3DControl.CurrentUserTool);

                // A left-button drag of 60 pixels along x is replayed through the tool's handlers;
                // Annex must move by more than 1 unit, while Frame's translation stays the same.
                tool.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 100, 100, 0));
                tool.OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, 160, 100, 0));
                tool.OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, 160, 100, 0));

                Assert.Same(annex, tool.SelectedModel);
                Assert.True((annex.ModelTransform.Translation - before).Length() > 1);
                Assert.Equal(before, control.StruWalkerDocument.Models[0].ModelTransform.Translation);
            }
        }

        [Fact]
        public void S26_BIMConnectValidationReportNamesMembersWithoutGrade()
        {
            StruWalkerModel frame = SampleModel.Build().Models[0];
            foreach (Entity entity in frame.Entities)
            {
                // Every member gets a profile but only the first gets a Material, so the report is
                // expected to hold a single row counting the remaining 5 members.
                entity.SetAttribute("Profile", "RHS 300x150");
            }
            frame.Entities[0].SetAttribute("Material", "S355");
            var manager = new BIMConnectManager(frame);

            DataRowView[] rows = RowsOf(manager.ModelValidationReport());
            Assert.False(manager.IsValid);
            Assert.Equal("5 members have no Material", Assert.Single(rows)["Error"]);
        }

        [Fact]
        public void S26_BIMShareWatchesTheProjectFileAndCountsOthersChangesOnImport()
        {
            using (var app = new StruWalkerApp())
            {
                // The project file sits next to the model with the .bimshare extension; finally
                // deletes it even when an assertion fails.
                string projectFile = Path.ChangeExtension(app.ModelFile, ".bimshare");
                try
                {
                    app.Click("BIMShare");
                    var panel = FieldOf<BIMShareControl>(app.Form);
                    UltraTree tree = FieldOf<UltraTree>(panel);
                    UltraTreeNode root = tree.Nodes["root"];
                    Assert.Equal(new[] { "Models", "Markups", "Clashes", "Viewpoints" }, root.Nodes.Select(node => node.Key));

                    // Writing the file from outside should be seen by the monitor and make the
                    // panel rebuild its tree, which shows as a new first node replacing the old
                    // root.
                    File.WriteAllText(projectFile, "<BIMShareProject><Set Name=\"Viewpoints\"><Item ID=\"other\" Signature=\"View 1\" /></Set></BIMShareProject>");
                    Assert.True(PumpUntil(() => tree.Nodes[0] != root));
                    Assert.True(app.Form.StruWalkerControl.StruWalkerDocument.BIMShareProject.ProjectFileMonitor.Changed);

                    // The import asks through a message box, which is answered OK in advance.
                    app.AnswerNextMessageBox(DialogResult.OK);
                    ClickTool(panel, "ImportChanges");
                    panel.RefreshGridView();
                    Assert.Equal("Deleted Items: 1", tree.Nodes["root"].Nodes["Viewpoints"].Nodes["viewpointsdeleted"].Text);
                }
                finally
                {
                    // The panel refreshes on the deletion too; let it, while the window is still there.
                    File.Delete(projectFile);
                    // A condition that never holds turns PumpUntil into a plain one-second pump.
                    PumpUntil(() => false, 1);
                }
            }
        }

        [Fact]
        public void S27_AboutShowsTheVersionAndOptionsCancelPutsSettingsBack()
        {
            using (var app = new StruWalkerApp())
            {
                // The version the About box must list is read from the application assembly.
                string version = typeof(MainStruWalkerForm).Assembly.GetName().Version.ToString();
                List<string> details = null;
                // The second column of each row is collected, and the version must be among those
                // values.
                OnNextDialog(dialog => details = FieldOf<ListView>(dialog).Items.Cast<ListViewItem>().Select(item => item.SubItems[1].Text).ToList());
                app.Click("About");
                Assert.Contains(version, details);

                var settings = TALLENEX.Applications.StruWalker.Properties.FormSettings.Default;
                // The language is changed inside the dialog, which is then cancelled; Cancel must
                // restore the earlier value.
                int language = settings.Language;
                OnNextDialog(dialog => settings.Language = language + 1);
                app.Click("Options");
                Assert.Equal(language, settings.Language);
            }
        }

        private static Weld AddWeld(StruWalkerApp app, string mainMark, string secondaryMark)
        {
            List<Entity> parts = app.Form.StruWalkerControl.GetAllEntities().ToList();
            Entity main = parts.First(part => Mark(part) == mainMark);
            Entity secondary = parts.First(part => Mark(part) == secondaryMark);
            // The weld runs 150 units across y at height 3000 and is placed in the model and
            // assembly of the main part.
            var weld = new Weld(main.ParentModel, main, secondary) { Start = new Vector3(0, -75, 3000), End = new Vector3(0, 75, 3000) };
            weld.ParentAssembly = main.ParentAssembly;
            main.ParentModel.Entities.Add(weld);
            return weld;
        }

        /// <summary>Lets the window handle its messages until the condition holds (false when time runs out).</summary>
        private static bool PumpUntil(Func<bool> condition, double seconds = 10)
        {
            // The deadline uses wall-clock time; the final check reports a condition that became
            // true on the last pass.
            DateTime until = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < until)
            {
                Application.DoEvents();
                // The short sleep keeps the loop from spinning while messages arrive.
                System.Threading.Thread.Sleep(10);
            }
            return condition();
        }

        private static string Mark(Entity entity)
        {
            object mark;
            // Returns null when there is no Mark attribute, so such entities never match a mark.
            return entity.GetAttribute("Mark", out mark) ? (string)mark : null;
        }

        private static DataRowView[] RowsOf(System.Data.DataTable table)
        {
            // Rows come in the order and filter of the table's default view.
            return table.DefaultView.Cast<DataRowView>().ToArray();
        }

        /// <summary>The first field of the owner (or its bases) holding a T.</summary>
        private static T FieldOf<T>(object owner) where T : class
        {
            // Fields are read declared-only at each level while walking up the bases, so private
            // base fields are seen too; null values and values of other types are skipped, and
            // null is returned if nothing matches.
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if (field.GetValue(owner) is T value)
                    {
                        return value;
                    }
                }
            }
            return null;
        }

        /// <summary>Clicks the tool of a panel's own toolbars (the one of its toolbars managers that has the key).</summary>
        internal static void ClickTool(Control panel, string key)
        {
            for (Type type = panel.GetType(); type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    // The first toolbars manager that has the key is used, and its non-public
                    // PerformClick is invoked by reflection with a null argument; a key that no
                    // manager has raises KeyNotFoundException.
                    if (field.GetValue(panel) is UltraToolbarsManager manager && manager.Tools.Exists(key))
                    {
                        typeof(ToolBase).GetMethod("PerformClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(manager.Tools[key], new object[] { null });
                        return;
                    }
                }
            }
            throw new KeyNotFoundException(key);
        }

        /// <summary>Runs the action on the next modal dialog once it shows, then cancels it.</summary>
        private static void OnNextDialog(Action<Form> action)
        {
            // The predicate accepts any form, so the handler applies to whichever dialog opens
            // next; the action runs before Cancel is set.
            Dialogs.WhenOpens(dialog => true, dialog =>
            {
                action(dialog);
                dialog.DialogResult = DialogResult.Cancel;
            });
        }
    }
}
