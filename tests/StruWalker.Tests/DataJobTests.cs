/*
 * Drives the StruWalker main window through its ribbon, tool panels, grids and modal dialogs to
 * check clash jobs, the model data grid, attribute display and colouring, and user attributes.
 * Each test opens a fresh StruWalkerApp, works it as a person would, then checks both the document
 * model and the controls. Private controls and toolbar managers are reached by reflection through
 * Get and Tools, and tool clicks, drop-downs and gallery picks call the Infragistics tools'
 * non-public methods. A dialog's answer is registered with OnNextDialog before the click that
 * opens it, because that click does not return until the modal dialog closes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinToolbars;
using TALLENEX.Applications.StruWalker;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Applications.StruWalker.Controls.Clash;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.StruCad;
using Xunit;

namespace StruWalker.Tests
{
    /// <summary>Jobs S14-S16 and S25 (clash review, model data grid, attribute display and colouring, user attributes) from the main window.</summary>
    public class DataJobTests
    {
        [Fact]
        public void S14_AClashJobNamedAndGroupedInThePanelFindsTheOverlapAndItsResultsAreReviewed()
        {
            using (var app = new StruWalkerApp())
            {
                StruWalkerDocument document = app.Form.StruWalkerControl.StruWalkerDocument;
                StruWalkerModel annex = document.Models[1];
                // The annex post is moved into the frame's first column.
                annex.Entities[0].EntityTransform = new Matrix4(Matrix3.Identity, new Vector3(100, 50, 500));

                app.Click("Clash");
                var clash = Get<ClashToolControl>(app.Form, "mClashTool");
                var jobs = Get<UltraGrid>(clash, "mJobGrid");
                ClickTool(Tools(clash), "AddClashJob");
                // The new job is named by typing into row 0, column 0 of the job grid.
                TypeIntoCell(jobs, 0, 0, "Posts");
                ClashJob job = Assert.Single(document.ClashJobs);
                Assert.Equal("Posts", job.Name);
                // Selecting the job's row through the grid's private DataGridView makes the groups
                // added next belong to this job.
                Get<DataGridView>(jobs, "_view").Rows[0].Selected = true;
                var tabs = Get<Infragistics.Win.UltraWinTabControl.UltraTabControl>(clash, "mClashToolTabControl");
                tabs.SelectedTab = tabs.Tabs["ClashSelections"];
                var groups = Get<UltraGrid>(clash, "mSelectionGroupsGrid");
                for (int i = 0; i < 2; i++)
                {
                    ClickTool(Tools(clash), "AddClashGroup");
                    // Column 4 of each new group row takes a model name, and group i gets model i,
                    // so the order is the first model and then the annex.
                    TypeIntoCell(groups, i, 4, document.Models[i].Name);
                }
                Assert.Equal(new[] { document.Models[0].Identifier, annex.Identifier }, job.SelectionGroups.Select(group => group.ModelIdentifier));
                tabs.SelectedTab = tabs.Tabs["ClashJobs"];
                ClickTool(Tools(clash), "StartClashJob");
                // Messages are pumped until the job leaves Processing or 30 seconds pass; a
                // timeout shows up as a failure of the status check that follows.
                WaitWhile(() => job.Status == ClashJob.ClashStatus.Processing);

                Assert.Equal(ClashJob.ClashStatus.Results, job.Status);
                ClashResult result = Assert.Single(job.Results);
                // The clash point lies where the two members' boxes overlap.
                Assert.InRange(result.Location.X, 25, 75);
                Assert.InRange(result.Location.Y, -100, 150);
                Assert.InRange(result.Location.Z, 500, 2500);
                // The job grid's ClashJobTotal cell must count the single result.
                Assert.Equal(1, Get<UltraGrid>(clash, "mJobGrid").Rows[0].Cells["ClashJobTotal"].Value);
                var grid = Get<UltraGrid>(clash, "mClashResultsGrid");
                UltraGridRow row = Assert.Single(grid.Rows.GetRowEnumerator(GridRowType.DataRow, null, null).Cast<UltraGridRow>());

                // Both the grid row and the result object are marked selected before the batch
                // update.
                row.Selected = true;
                result.Selected = true;
                // The answer is registered first because the click blocks inside the modal dialog
                // until the Update button closes it.
                OnNextDialog<ClashResultBatchUpdateForm>(form =>
                {
                    Get<Control>(form, "mNotesTextBox").Text = "Move post";
                    Get<UltraComboEditor>(form, "mStatusComboEditor").Value = ClashBusinessLogic.FindResultStatusText(ClashResult.ResultStatus.Conflict);
                    Get<IButtonControl>(form, "mUpdateButton").PerformClick();
                });
                ClickTool(Tools(clash), "BatchUpdateClashResults");
                Assert.Equal(ClashResult.ResultStatus.Conflict, result.Status);
                Assert.Equal("Move post", result.Notes);

                ClickTool(Tools(clash), "SaveClashViewpoint");
                // Saving a viewpoint must create the document's only viewpoint and link it to the
                // selected result.
                Assert.Equal(result.ViewpointIdentifier, Assert.Single(document.ViewPoints).Identifier);
            }
        }

        [Fact]
        public void S16_AttributeDisplayDialogAndColourAndLabelByAttribute()
        {
            using (var app = new StruWalkerApp())
            {
                StruWalkerModel frame = app.Form.StruWalkerControl.StruWalkerDocument.Models[0];
                // Entities are addressed by index: member 4 gets a Grade value and member 5 does
                // not, so only member 4 should switch to edges.
                Entity[] members = frame.Entities.ToArray();
                // A user attribute, which is what the dialog offers for native models.
                AttributeDefinition grade = frame.AddUserAttributeDefinition("Grade", typeof(string));
                members[4].SetAttribute(grade.Key, "S355");
                OnNextDialog<AttributeDisplayForm>(form =>
                {
                    Get<UltraComboEditor>(form, "mAttributeComboEditor").Value = grade;
                    // SelectFirst picks the first value listed for the chosen attribute.
                    Get<UltraListView>(form, "mAttributeListView").PerformAction(UltraListViewAction.SelectFirst);
                    ((StateButtonTool)Tools(form).Tools["EdgesOnly"]).Checked = true;
                    Get<IButtonControl>(form, "mOKButton").PerformClick();
                });
                app.Click("AttributeDisplay");
                Assert.True(members[4].ShowEdges && !members[4].ShowFaces);
                Assert.True(members[5].ShowFaces);

                ClickGalleryItem(app.Ribbon, "ColorByAttribute", "Mark");
                // Colouring by Mark must give all entities exactly seven distinct display colours,
                // with seven matching legend entries.
                Assert.Equal(7, app.Form.StruWalkerControl.GetAllEntities().Select(entity => entity.DisplayColor).Distinct().Count());
                Assert.Equal(7, Get<ListView>(Get<Control>(app.Form, "mAttributeColorLegend"), "mList").Items.Count);

                Assert.True(app.Ribbon.Tools["ColorGradient"].SharedProps.Visible);
                // Text values have no gradient: the colours stay keyed and the gradient button is released.
                app.Click("ColorGradient");
                Assert.False(((StateButtonTool)app.Ribbon.Tools["ColorGradient"]).Checked);

                ClickGalleryItem(app.Ribbon, "Label by Attribute", "Mark");
                Assert.True(frame.LabelByAttribute);
            }
        }

        [Fact]
        public void S25_UserAttributesTypedInTheGridAreAddedThenFoundAndColouredByGradient()
        {
            using (var app = new StruWalkerApp())
            {
                StruWalkerControl control = app.Form.StruWalkerControl;
                var grid = Get<UltraGrid>(Get<Control>(app.Form, "mUserAttributeControl"), "mUserAttributesGrid");
                foreach (string name in new[] { "Lift", "Crew" })
                {
                    // The type is picked on the add-row, then the new row is named.
                    TypeIntoCell(grid, -1, 1, StruCadSystemStrings.IntegerCaption);
                    // Setting the type leaves the add-row last, so the new row is second from the
                    // bottom, and -2 maps to Rows.Count - 2.
                    TypeIntoCell(grid, -2, 0, name);
                }
                // Clicking another row commits the new one.
                Get<DataGridView>(grid, "_view").CurrentCell = Get<DataGridView>(grid, "_view").Rows[0].Cells[0];
                // Typing into the grid adds each user attribute to every model in the document;
                // Lift is checked by its type and Crew by its key.
                Assert.All(control.StruWalkerDocument.Models, model => Assert.Equal(typeof(int), model.GetAttributeDefinitionByName("Lift").DataType));
                Assert.All(control.StruWalkerDocument.Models, model => Assert.Equal("EUACrew", model.GetAttributeDefinitionByName("Crew").Key));
                AttributeDefinition lift = control.StruWalkerDocument.Models[0].GetAttributeDefinitionByName("Lift");

                Entity[] members = control.GetAllEntities().ToArray();
                for (int i = 0; i < 6; i++)
                {
                    // i / 2 + 1 gives the values 1, 1, 2, 2, 3, 3 to members 0 to 5; member 6 gets
                    // no value.
                    members[i].SetAttribute(lift.Key, i / 2 + 1);
                }
                DropDown(app.Ribbon, "FindByAttribute");
                var find = Get<Control>(app.Form, "mFindByAttributeControl");
                Get<UltraComboEditor>(find, "mAttributeComboEditor").Value = lift;
                Get<UltraComboEditor>(find, "mValueComboEditor").Value = 2;
                // Choosing value 2 must select exactly members 2 and 3, in that order.
                Assert.Equal(new[] { members[2], members[3] }, control.GetSelectedEntities());

                // Gradient mode is on before colouring, so the lowest value (1) comes out blue and
                // the highest (3) red, while a member with no value keeps its initial colour.
                app.Click("ColorGradient");
                ClickGalleryItem(app.Ribbon, "ColorByAttribute", "Lift");
                Assert.Equal(Color.Blue.ToArgb(), members[0].DisplayColor.ToArgb());
                Assert.Equal(Color.Red.ToArgb(), members[5].DisplayColor.ToArgb());
                Assert.Equal(members[6].InitialColor, members[6].DisplayColor);
            }
        }

        [Fact]
        public void S15_TheModelGridListsTheEntitiesWithTheirAttributes()
        {
            using (var app = new StruWalkerApp())
            {
                app.Click("ShowGridPanel");
                var grid = (UltraGrid)Get<ModelDataControl>(app.Form, "mModelDataControl").UnitsProvider;
                var marks = grid.Rows.GetRowEnumerator(GridRowType.DataRow, null, null).Cast<UltraGridRow>().Select(row => row.Cells[0].Text);
                // Only the first seven rows are checked; any later rows are unconstrained.
                Assert.Equal(new[] { "C1", "C2", "C3", "C4", "R1", "R2", "P1" }, marks.Take(7));
            }
        }

        [Fact]
        public void S15_TheModelGridShrunkToASliverStillTakesAClickedRow()
        {
            using (var app = new StruWalkerApp())
            {
                app.Click("ShowGridPanel");
                var grid = (UltraGrid)Get<ModelDataControl>(app.Form, "mModelDataControl").UnitsProvider;
                // The grid is undocked and cut to a 1 by 1 pixel sliver before a row is activated,
                // and the active row must still follow.
                grid.Dock = DockStyle.None;
                grid.Size = new Size(1, 1);
                Application.DoEvents();
                grid.Rows[1].Cells[0].Activate();
                Application.DoEvents();
                Assert.Same(grid.Rows[1], grid.ActiveRow);
            }
        }

        /// <summary>Types into a grid cell as a person does: clicks the cell, types and leaves it. A negative row counts from the bottom.</summary>
        private static void TypeIntoCell(UltraGrid grid, int row, int column, string text)
        {
            // Pumping first lets pending row and layout changes settle; a negative row is added to
            // the row count, so -1 is the last row, and EndEdit commits the text as leaving the
            // cell would.
            Application.DoEvents();
            var view = Get<DataGridView>(grid, "_view");
            view.CurrentCell = view.Rows[row < 0 ? view.Rows.Count + row : row].Cells[column];
            view.BeginEdit(true);
            view.EditingControl.Text = text;
            view.EndEdit();
            Application.DoEvents();
        }

        /// <summary>Pumps messages while the condition holds, for at most half a minute.</summary>
        private static void WaitWhile(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            // The loop ends when the condition turns false or the deadline passes, without
            // throwing; the caller's assertions report a timeout.
            while (condition() && DateTime.Now < end)
            {
                Application.DoEvents();
            }
        }

        private static T Get<T>(object owner, string field)
        {
            // Base types are walked because GetField with NonPublic does not return private fields
            // declared on a base class; a name found on no type throws MissingFieldException.
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance);
                if (info != null)
                {
                    return (T)info.GetValue(owner);
                }
            }
            throw new MissingFieldException(owner.GetType().Name, field);
        }

        private static UltraToolbarsManager Tools(Control control)
        {
            // The first non-null field whose type is an UltraToolbarsManager is used; if there is
            // none, First throws.
            return control.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                .Where(field => typeof(UltraToolbarsManager).IsAssignableFrom(field.FieldType))
                .Select(field => (UltraToolbarsManager)field.GetValue(control)).First(manager => manager != null);
        }

        private static void ClickTool(UltraToolbarsManager manager, string key)
        {
            // The tool's non-public PerformClick is invoked by reflection with a single null
            // argument.
            typeof(ToolBase).GetMethod("PerformClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(manager.Tools[key], new object[] { null });
        }

        private static void DropDown(UltraToolbarsManager manager, string key)
        {
            // Only the tool's before-dropdown event is raised, through its non-public method; no
            // menu is opened here.
            typeof(ToolBase).GetMethod("RaiseBeforeToolDropdown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(manager.Tools[key], null);
        }

        /// <summary>Picks a gallery's item from its drop-down, as a person does.</summary>
        private static void ClickGalleryItem(UltraToolbarsManager manager, string key, string title)
        {
            var menu = new ContextMenuStrip();
            // The gallery fills a throwaway ContextMenuStrip, and then the one item whose text
            // equals title is clicked; Single throws if there are none or several.
            typeof(PopupGalleryTool).GetMethod("FillDropDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(manager.Tools[key], new object[] { menu.Items });
            menu.Items.OfType<ToolStripMenuItem>().Single(item => item.Text == title).PerformClick();
        }

        /// <summary>Works the next dialog of the given type once the code shows it.</summary>
        private static void OnNextDialog<TForm>(Action<TForm> work) where TForm : Form
        {
            // The dialog is matched by type only, through the generic overload of
            // Dialogs.WhenOpens.
            Dialogs.WhenOpens(work);
        }
    }
}
