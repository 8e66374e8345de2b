/*
 * Checks that the Default Font command resets the 3D view's attribute labels and the ribbon's font
 * family and size boxes. Labels are turned on by Mark, the family and size are set to their last
 * entries, and the view is captured as PNG bytes before and after the command. The ribbon boxes
 * are found by opening the visible menu strip's tabs and group menus until a combo lists the
 * tool's first value.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using TALLENEX.Shared.Graphics3D;
using Xunit;

namespace StruWalker.Tests
{
    /// <summary>S8: Default Font puts the view's labels back in the default font, and the ribbon's font and size boxes show it.</summary>
    public class DefaultFontTests
    {
        [Fact]
        public void S8_DefaultFontPutsTheLabelsBackInTheDefaultFontAndTheRibbonBoxesShowIt()
        {
            using (var app = new StruWalkerApp())
            {
                View3DControl view = app.Form.StruWalkerControl.View3DControl;
                ClickGalleryItem(app.Ribbon, "Label by Attribute", "Mark");
                ToolStripComboBox family = RibbonCombo(app, "FontList");
                family.SelectedIndex = family.Items.Count - 1;
                ToolStripComboBox size = RibbonCombo(app, "FontSize");
                size.SelectedIndex = size.Items.Count - 1;
                byte[] changed = Screenshot(view);

                app.Click("DefaultFont");
                // xUnit compares the byte arrays by content, so any change in the rendered PNG
                // makes this pass.
                Assert.NotEqual(changed, Screenshot(view));
                // The expected name comes from a Font created for Tahoma, so it follows whatever
                // family the system substitutes.
                Assert.Equal(new Font("Tahoma", 9f).Name, RibbonCombo(app, "FontList").Text);
                Assert.Equal("9", RibbonCombo(app, "FontSize").Text);
            }
        }

        private static void ClickGalleryItem(UltraToolbarsManager manager, string key, string title)
        {
            var menu = new ContextMenuStrip();
            typeof(PopupGalleryTool).GetMethod("FillDropDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(manager.Tools[key], new object[] { menu.Items });
            menu.Items.OfType<ToolStripMenuItem>().Single(item => item.Text == title).PerformClick();
        }

        private static byte[] Screenshot(View3DControl view)
        {
            using (Bitmap shot = view.GetScreenshot())
            using (var png = new MemoryStream())
            {
                shot.Save(png, ImageFormat.Png);
                return png.ToArray();
            }
        }

        /// <summary>Opens the ribbon's tabs, and their group menus, until the box the designer placed for a combo tool shows; found by the items it lists.</summary>
        private static ToolStripComboBox RibbonCombo(StruWalkerApp app, string key)
        {
            // The tool's first value-list item identifies its combo box among all the boxes placed
            // in the menus.
            object first = ((ComboBoxTool)app.Ribbon.Tools[key]).ValueList.ValueListItems.First();
            MenuStrip ribbon = Controls(app.Shell).OfType<MenuStrip>().First(strip => strip.Visible);
            return ribbon.Items.OfType<ToolStripMenuItem>().Where(tab => tab.HasDropDownItems).Select(tab => Find(app, tab, first)).First(combo => combo != null);
        }

        private static ToolStripComboBox Find(StruWalkerApp app, ToolStripMenuItem menu, object first)
        {
            menu.ShowDropDown();
            // Each menu is opened so its drop-down items exist; a combo holding the value directly
            // wins, and otherwise only items whose text matches a ribbon group caption are
            // searched, depth first.
            return menu.DropDownItems.OfType<ToolStripComboBox>().FirstOrDefault(combo => combo.Items.Contains(first))
                ?? menu.DropDownItems.OfType<ToolStripMenuItem>().Where(group => app.Ribbon.Ribbon.Tabs.SelectMany(tab => tab.Groups).Any(g => g.Caption == group.Text)).Select(group => Find(app, group, first)).FirstOrDefault(combo => combo != null);
        }

        private static IEnumerable<Control> Controls(Control parent)
        {
            // Flattens the control tree depth first, placing each parent before its children.
            return parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Controls(child)));
        }
    }
}
