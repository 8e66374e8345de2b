/*
 * Checks toolbar behaviour in the shell ribbon and in the tool panels: a ribbon drop-down opened
 * and closed, ribbon items added by a welding session, and the clash panel's toolbar after it
 * changes tab. Private fields of the controls are read by reflection through Field. Ribbon menus
 * are walked recursively by OpenAndClose, which opens each menu and pumps messages before it looks
 * inside.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Applications.StruWalker.Controls.Clash;
using TALLENEX.Shared.Utility.Commands;
using Xunit;

namespace StruWalker.Tests
{
    /// <summary>The ribbon's and the panels' toolbars in S14 (clash panel), S23 (welding session) and S25 (user attributes drop-down).</summary>
    public class ToolbarsJobTests
    {
        [Fact]
        public void S25_StruWalkerClosesAfterTheUserAttributesDropDownWasOpenedAndClosed()
        {
            using (var app = new StruWalkerApp())
            {
                OpenAndClose(app, "UserAttributes");
                // Opening the drop-down must leave the user attributes control parented to the
                // main form.
                Assert.Same(app.Form, Field<UserAttributeControl>(app.Form, "mUserAttributeControl").Parent);
            }
        }

        [Fact]
        public void S23_ClosingStruWalkerAfterTheWeldingSessionLeavesNoRibbonMenuUndisposed()
        {
            // The items are kept outside the using block so that they can be checked after the app
            // is disposed.
            var shown = new List<ToolStripItem>();
            using (var app = new StruWalkerApp())
            {
                // The ribbon is taken to be the only MenuStrip one level below the shell's
                // controls; Single fails if there are none or several.
                MenuStrip ribbon = app.Shell.Controls.Cast<Control>().SelectMany(area => area.Controls.OfType<MenuStrip>()).Single();
                // The items are recorded before and after the session opens, because the session
                // can add items of its own; every recorded item must be disposed at the end.
                shown.AddRange(ribbon.Items.Cast<ToolStripItem>());
                var panel = new AssemblyWeldGridControl(app.Form.StruWalkerControl, new CommandManager());
                app.Form.Controls.Add(panel);
                panel.PopulateDataSource();
                Field<Infragistics.Win.UltraWinGrid.UltraGrid>(panel, "mGrid").Rows[0].Cells[0].Activate();
                WorkJobTests.ClickTool(panel, "Assembly Welding");
                Application.DoEvents();
                shown.AddRange(ribbon.Items.Cast<ToolStripItem>());
                app.Click("Close Welding");
            }
            // Each item's text is the failure message, so an item left undisposed is named.
            Assert.All(shown, item => Assert.True(item.IsDisposed, item.Text));
        }

        [Fact]
        public void S14_TheClashPanelShowsOnlyTheToolbarOfItsTab()
        {
            using (var app = new StruWalkerApp())
            {
                app.Click("Clash");
                var clash = Field<ClashToolControl>(app.Form, "mClashTool");
                UltraToolbarsManager tools = Field<UltraToolbarsManager>(clash, "mClashToolbarsManager");
                // The start tool is matched by its resolved caption and must appear on exactly one
                // strip item.
                Assert.Single(Items(clash), item => item.Text == tools.Tools["StartClashJob"].CaptionResolved);
                Items(clash).First(item => item.Text == tools.Tools["AddClashJob"].CaptionResolved).PerformClick();
                var jobs = Field<DataGridView>(Field<Infragistics.Win.UltraWinGrid.UltraGrid>(clash, "mJobGrid"), "_view");
                jobs.CurrentCell = jobs.Rows[0].Cells[0];
                jobs.BeginEdit(true);
                // The new job is named through the editing control and committed with EndEdit, and
                // its row is selected before the tab changes.
                jobs.EditingControl.Text = "Posts";
                jobs.EndEdit();
                jobs.Rows[0].Selected = true;
                string selections = Field<Infragistics.Win.UltraWinTabControl.UltraTabControl>(clash, "mClashToolTabControl").Tabs["ClashSelections"].Text;
                // The tab is switched with the strip button whose text matches the ClashSelections
                // tab; the start tool must still appear exactly once afterwards.
                Items(clash).Single(item => item is ToolStripButton && item.Text == selections).PerformClick();
                Assert.Single(Items(clash), item => item.Text == tools.Tools["StartClashJob"].CaptionResolved);
            }
        }

        /// <summary>Opens the drop-down of the ribbon item of a tool through its tab (and group menu), as a person does, and closes it.</summary>
        private static void OpenAndClose(StruWalkerApp app, string key)
        {
            // Searches every top-level ribbon menu for the tool's caption; the assert fails with
            // the key as its message if no menu holds it.
            string caption = app.Ribbon.Tools[key].CaptionResolved;
            MenuStrip ribbon = app.Shell.Controls.Cast<Control>().SelectMany(area => area.Controls.OfType<MenuStrip>()).Single();
            List<string> groups = app.Ribbon.Ribbon.Tabs.SelectMany(tab => tab.Groups).Select(group => group.Caption).ToList();
            Assert.True(ribbon.Items.OfType<ToolStripMenuItem>().ToList().Any(tab => OpenAndClose(tab, caption, groups)), key);
        }

        private static bool OpenAndClose(ToolStripMenuItem menu, string caption, List<string> groups)
        {
            // Opening the menu and pumping messages before its items are read lets items built on
            // opening be found. The menu is hidden again whether or not the caption was found.
            // Recursion enters only items named like the caption or a group, and Any stops at the
            // first hit.
            menu.ShowDropDown();
            Application.DoEvents();
            bool found = menu.Text == caption || menu.DropDownItems.OfType<ToolStripMenuItem>().Where(item => item.Text == caption || groups.Contains(item.Text)).ToList().Any(item => OpenAndClose(item, caption, groups));
            menu.HideDropDown();
            Application.DoEvents();
            return found;
        }

        /// <summary>The items of the tool strips shown in the control.</summary>
        private static IEnumerable<ToolStripItem> Items(Control parent)
        {
            // Recurses into every child, so strips nested at any depth count; a control that is
            // not a strip adds only its children's items.
            return parent.Controls.Cast<Control>().SelectMany(child => (child is ToolStrip strip ? strip.Items.Cast<ToolStripItem>() : Enumerable.Empty<ToolStripItem>()).Concat(Items(child)));
        }

        private static T Field<T>(object owner, string name)
        {
            // Walks from the runtime type up through its bases, because a private field is visible
            // only on the type that declares it; the first type that declares the name wins.
            for (System.Type type = owner.GetType(); ; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }
        }
    }
}
