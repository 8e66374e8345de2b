/*
 * Carries a set of jobs through to their results from the main window: the 3D view's context menu,
 * the font size box, background and material galleries, clip planes, and measuring with angles,
 * snaps and saved groups. It also covers the colour legend and labels, repeated schedule import,
 * model comparison and the weld grid's filter menu. The shared helpers find controls by type
 * across the whole form and read non-public fields by name. They also click toolbar tools through
 * ToolBase's non-public PerformClick, copy gallery drop-downs into a throwaway strip, and turn
 * model points into mouse clicks. Pixel counts and PNG bytes of screenshots stand in for checking
 * what the view drew.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.SupportDialogs.FilterUIProvider;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinToolbars;
using TALLENEX.Applications.StruWalker;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Applications.StruWalker.Controls.Measurements;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.Utility;
using Xunit;

namespace StruWalker.Tests
{
    /// <summary>Jobs that stopped part way, each carried to its result from the main window.</summary>
    public class ReviewResultTests
    {
        [Fact]
        public void S6_SelectAssemblyFromTheContextMenuSelectsTheTopAssembly()
        {
            using (var app = new StruWalkerApp())
            {
                StruWalkerControl control = app.Form.StruWalkerControl;
                // With one part selected, the Select Assembly submenu lists the part's assemblies;
                // picking the B1 top-assembly item is expected to leave six entities selected.
                control.GetAllEntities().First().Selected = true;
                Open(ContextItem(app, "SelectAssembly")).OfType<ToolStripMenuItem>().First(item => item.Text == "B1 (Top Assembly)").PerformClick();
                Assert.Equal(6, control.GetSelectedEntities().Count);
            }
        }

        [Fact]
        public void S7_FileAttachmentsAreReadFromAndStoredOnTheSelectedPart()
        {
            using (var app = new StruWalkerApp())
            {
                Entity[] parts = app.Form.StruWalkerControl.GetAllEntities().ToArray();
                var files = new FileListAttribute();
                // The attribute holds one entry, the model file itself, so the attachment list
                // shows a single item.
                files.Files.Add(new FileAttribute(app.ModelFile));
                parts[0].SetAttribute("FileAttachments", files);
                parts[0].Selected = true;
                // The attachments drop-down holds one hosted control, and the list is read from
                // that control's private mFilesListView field.
                var list = Field<UltraListView>(Open(ContextItem(app, "FileAttachments")).OfType<ToolStripControlHost>().Single().Control, "mFilesListView");
                Assert.Equal(1, list.Items.Count);

                list.SelectedItems.Add(list.Items[0]);
                // Pressing Delete on the selected and only item is expected to remove the
                // attribute from the part altogether, so GetAttribute returns false rather than an
                // empty list.
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { new KeyEventArgs(Keys.Delete) });
                object stored;
                Assert.False(parts[0].GetAttribute("FileAttachments", out stored));
            }
        }

        [Fact]
        public void S8_FontSizeChangesTheViewFontFromTheStart()
        {
            using (var app = new StruWalkerApp())
            {
                // CreateItem builds the ribbon tool's ToolStripComboBox outside the ribbon;
                // choosing its last entry must change the view font at once, to the size given by
                // that entry's text.
                var combo = (ToolStripComboBox)typeof(ToolBase).GetMethod("CreateItem", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(app.Ribbon.Tools["FontSize"], null);
                combo.SelectedIndex = combo.Items.Count - 1;
                Assert.Equal(Convert.ToSingle(combo.Items[combo.Items.Count - 1].ToString()), app.Form.StruWalkerControl.View3DControl.Font.Size);
            }
        }

        [Fact]
        public void S8_TexturedBackgroundsSkyBoxesAndPresetMaterialsOfferTheShippedImages()
        {
            using (var app = new StruWalkerApp())
            {
                // Choosing the sky box background shows the background gallery, and its second of
                // two items is expected to set a SkyBoxBackground.
                app.Click("SkyBoxBackground");
                Assert.True(app.Ribbon.Tools["BackgroundGallery"].SharedProps.Visible);
                List<ToolStripMenuItem> backgrounds = GalleryItems(app.Ribbon, "BackgroundGallery");
                Assert.Equal(2, backgrounds.Count);
                backgrounds[1].PerformClick();
                Assert.IsType<SkyBoxBackground>(app.Form.StruWalkerControl.Background);

                app.Click("Materials");
                // The materials panel has its own toolbar manager, and that manager's preset
                // gallery is expected to hold exactly one item.
                Assert.Single(GalleryItems(Field<UltraToolbarsManager>(Panel<MaterialsToolControl>(app), "mUltraToolbarsManager"), "PresetMaterials"));
            }
        }

        [Fact]
        public void S9_ResetPlanesBeforeTheClipPanelIsOpened()
        {
            using (var app = new StruWalkerApp())
            {
                // The planes are cleared first, so a reset done before the clip panel has ever
                // opened must rebuild them.
                app.Form.StruWalkerControl.StruWalkerDocument.ClipPlanes.Clear();
                app.Click("ResetPlanes");
                Assert.NotEmpty(app.Form.StruWalkerControl.StruWalkerDocument.ClipPlanes);
            }
        }

        [Fact]
        public void S10_AnglesSnapsAndTheSavedGroupPickedInTheLegend()
        {
            using (var app = new StruWalkerApp())
            {
                app.Click("PlanView");
                app.Click("Measure");
                MeasureToolControl panel = Panel<MeasureToolControl>(app);
                var tools = Field<UltraToolbarsManager>(panel, "ToolsToolbar");
                ((StateButtonTool)tools.Tools["AngleTool"]).Checked = true;
                ClickOn(app, new Vector3(6000, 0, 3000));
                ClickOn(app, new Vector3(0, 0, 3000));
                ClickOn(app, new Vector3(0, 4000, 3000));
                Assert.Equal(90, Assert.Single(panel.MeasureTool.Measurements).Length, 3);

                // With centre snap on, two clicks at one point on a member of the second model put
                // the line's first point at that member's bounding-box centre.
                Field<ACUltraCheckBox>(panel, "mCentreSnapCheckBox").Checked = true;
                ((StateButtonTool)tools.Tools["LineTool"]).Checked = true;
                ClickOn(app, new Vector3(10000, 0, 2000));
                ClickOn(app, new Vector3(10000, 0, 2000));
                Assert.Equal(app.Form.StruWalkerControl.StruWalkerDocument.Models[1].Entities[0].WorldBoundingBox.Centre, panel.MeasureTool.Measurements.Last().Points[0]);

                // The measurements so far are saved as the group Bay. Selecting its legend node
                // should draw more OrangeRed, and hiding the measurements should bring the count
                // back to the value taken before.
                Field<TextBox>(panel, "SaveNameText").Text = "Bay";
                Click(tools, "SaveMeasurement");
                int drawn = MeasureColoured(app);
                Field<Infragistics.Win.UltraWinTree.UltraTree>(Panel<MeasurementLegend>(app), "TreeView").Nodes[0].Selected = true;
                Assert.True(MeasureColoured(app) > drawn);
                app.Click("HideMeasurements");
                Assert.Equal(drawn, MeasureColoured(app));
            }
        }

        [Fact]
        public void S16_AnUntickedLegendValueLosesItsColourAndLabelsAreDrawn()
        {
            using (var app = new StruWalkerApp())
            {
                Entity first = app.Form.StruWalkerControl.GetAllEntities().First();
                GalleryItems(app.Ribbon, "ColorByAttribute").Single(item => item.Text == "Mark").PerformClick();
                // The legend is the only ListView inside the AttributeColorLegendList, searched
                // across the whole form.
                ListView legend = All(app.Form).OfType<AttributeColorLegendList>().Single().Controls.OfType<ListView>().Single();
                // Unticking the first value is expected to return the first entity to its initial
                // colour while the second entity keeps its Mark colour.
                legend.Items[0].Checked = false;
                Assert.False(legend.Items[0].Checked);
                Assert.Equal(first.InitialColor, first.DisplayColor);
                Assert.NotEqual(first.InitialColor, app.Form.StruWalkerControl.GetAllEntities().ElementAt(1).DisplayColor);

                // Screenshots are compared as PNG bytes; labelling by Mark must change at least
                // one byte.
                byte[] before = Png(app.Form.StruWalkerControl.View3DControl.GetScreenshot());
                GalleryItems(app.Ribbon, "Label by Attribute").Single(item => item.Text == "Mark").PerformClick();
                Assert.NotEqual(before, Png(app.Form.StruWalkerControl.View3DControl.GetScreenshot()));
            }
        }

        [Fact]
        public void S17_ImportingTheSameScheduleAgainReplacesItsChart()
        {
            using (var app = new StruWalkerApp())
            {
                string schedule = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
                File.WriteAllText(schedule, "<Project xmlns='http://schemas.microsoft.com/project'><Name>Erection.mpp</Name><Tasks><Task><ID>1</ID><Name>Columns</Name><Start>2024-03-04T08:00:00</Start><Duration>PT8H0M0S</Duration><OutlineNumber>1</OutlineNumber><Milestone>0</Milestone></Task></Tasks></Project>");
                app.Click("ShowGanttChartPanel");
                GanttChartControl gantt = Panel<GanttChartControl>(app);
                // Imports the same file twice, answering the dialog each time, and expects the
                // first model to still hold just one chart.
                for (int i = 0; i < 2; i++)
                {
                    OutputJobTests.AnswerNextFileDialog(schedule);
                    Click(Field<UltraToolbarsManager>(gantt, "mToolbarsManager"), "ImportChart");
                }
                Assert.Single(app.Form.StruWalkerControl.StruWalkerDocument.Models[0].GanttCharts);
                File.Delete(schedule);
            }
        }

        [Fact]
        public void S18_ComparingColoursTheModifiedMemberAndClosingPutsTheColoursBack()
        {
            using (var app = new StruWalkerApp())
            {
                StruWalkerDocument document = app.Form.StruWalkerControl.StruWalkerDocument;
                int id = 0;
                // Gives every entity and assembly of every model a distinct instance ID (H0, H1,
                // ...) before saving, so the saved revision and the live document share IDs item
                // by item.
                document.Models.SelectMany(model => model.Entities.Cast<ModelObject>().Concat(model.Assemblies)).ToList().ForEach(item => item.InstanceID = "H" + id++);
                string revision = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bswx");
                // The revision is saved with the second entity's Mark set to C9, and the live
                // value is then set back to C2. Comparison should colour only that member
                // PaleGoldenrod, not the first one.
                document.Models[0].Entities[1].SetAttribute("Mark", "C9");
                document.SerializeToFile(revision, StruWalkerDocument.FileFormat.CurrentBinary, new AdditionalSerialisedData());
                document.Models[0].Entities[1].SetAttribute("Mark", "C2");
                // The colour before comparison is the one that closing comparison mode must
                // restore.
                Color before = document.Models[0].Entities[1].DisplayColor;

                app.Click("ComparisonMode");
                // Entering comparison mode is expected to select the ribbon tab whose key is
                // Compare.
                Assert.Equal("Compare", app.ShellRibbon.Ribbon.SelectedTab.UnderlyingTab.Key);
                OutputJobTests.AnswerNextFileDialog(revision);
                app.Click("LoadModel");
                app.Click("Compare");
                Assert.Equal(Color.PaleGoldenrod, document.Models[0].Entities[1].DisplayColor);
                Assert.NotEqual(Color.PaleGoldenrod, document.Models[0].Entities[0].DisplayColor);
                app.Click("CloseComparisonMode");
                Assert.Equal(before, document.Models[0].Entities[1].DisplayColor);
                File.Delete(revision);
            }
        }

        [Fact]
        public void I1_TheWeldGridsFilterMenuOffersNumberFiltersFromTheStrings()
        {
            using (var app = new StruWalkerApp())
            {
                var panel = new AssemblyWeldGridControl(app.Form.StruWalkerControl, new TALLENEX.Shared.Utility.Commands.CommandManager());
                app.Form.Controls.Add(panel);
                panel.PopulateDataSource();
                Application.DoEvents();
                var grid = Field<ACUltraGrid>(panel, "mGrid");
                FilterMenuTool numbers = null;
                // AfterMenuPopulate fires each time the filter UI fills a menu. The first
                // FilterMenuTool found is kept, and a later menu without one leaves it unchanged.
                grid.DisplayLayout.Override.FilterUIProvider.AfterMenuPopulate += (sender, e) => numbers = e.MenuItems.OfType<FilterMenuTool>().FirstOrDefault() ?? numbers;
                // The grid draws through a DataGridView held in the non-public _view field
                // declared on UltraGridBase.
                var view = (DataGridView)typeof(Infragistics.Win.UltraWinGrid.UltraGridBase).GetField("_view", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(grid);
                MethodInfo headerClick = typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", BindingFlags.NonPublic | BindingFlags.Instance);
                // Right-clicks each column header in turn, with row index -1 marking the header,
                // and stops at the first column whose menu offers a filter submenu. If no column
                // does, numbers stays null and the caption check fails.
                for (int column = 0; column < view.Columns.Count && numbers == null; column++)
                {
                    headerClick.Invoke(view, new object[] { new DataGridViewCellMouseEventArgs(column, -1, 1, 1, new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0)) });
                }
                // The submenu is expected to be Number filters, starting with Equals.
                Assert.Equal("Number filters", numbers.Caption);
                Assert.Equal("Equals", numbers.Tools[0].Caption);
            }
        }

        private static T Field<T>(object owner, string name)
        {
            // Only fields declared on the owner's runtime type are found, not private fields of
            // its base classes.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(All(child)));
        }

        private static T Panel<T>(StruWalkerApp app) where T : Control
        {
            // DoEvents lets a panel opened by the last click be created and added before the
            // search, and Single then requires exactly one panel of that type.
            Application.DoEvents();
            return All(app.Form).OfType<T>().Single();
        }

        private static void Click(UltraToolbarsManager toolbars, string key)
        {
            typeof(ToolBase).GetMethod("PerformClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(toolbars.Tools[key], new object[] { null });
        }

        /// <summary>Opens the 3D view's context menu and finds the item of the ribbon tool.</summary>
        private static ToolStripMenuItem ContextItem(StruWalkerApp app, string key)
        {
            ContextMenuStrip menu = app.Form.StruWalkerControl.ContextMenuStrip;
            // The menu is shown at (10, 10) on the control so its items are in place. The item is
            // then matched by the ribbon tool's resolved caption, which the menu item must share.
            menu.Show(app.Form.StruWalkerControl, new Point(10, 10));
            return menu.Items.OfType<ToolStripMenuItem>().Single(item => item.Text == app.Ribbon.Tools[key].CaptionResolved);
        }

        private static ToolStripItemCollection Open(ToolStripMenuItem item)
        {
            // The drop-down is shown before its items are returned, so they have been filled.
            item.ShowDropDown();
            return item.DropDownItems;
        }

        /// <summary>The items a ribbon gallery drops down.</summary>
        private static List<ToolStripMenuItem> GalleryItems(UltraToolbarsManager toolbars, string key)
        {
            var strip = new ContextMenuStrip();
            // FillDropDown writes the gallery's items into the throwaway strip, whose menu items
            // can then be clicked like a pick in the real drop-down.
            typeof(PopupGalleryTool).GetMethod("FillDropDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(toolbars.Tools[key], new object[] { strip.Items });
            return strip.Items.OfType<ToolStripMenuItem>().ToList();
        }

        /// <summary>A left click with the current 3D tool on the model point.</summary>
        private static void ClickOn(StruWalkerApp app, Vector3 world)
        {
            View3DControl view = app.Form.StruWalkerControl.View3DControl;
            view.CustomPick(new Vector2(0, 0), new Vector2(1, 1), null, result => { });
            Vector2 point = view.Camera.MapPoint(world);
            // The mapped Y is flipped against the client height for the mouse event: a point
            // mapped to Y 100 in a 600-pixel-high view is clicked at row 500.
            var e = new MouseEventArgs(MouseButtons.Left, 1, (int)Math.Round(point.X), view.ClientSize.Height - (int)Math.Round(point.Y), 0);
            view.CurrentUserTool.OnMouseDown(e);
            // Down and up at the same spot make a click with no drag.
            view.CurrentUserTool.OnMouseUp(e);
        }

        /// <summary>Pixels of the view in the measurements' colour.</summary>
        private static int MeasureColoured(StruWalkerApp app)
        {
            Bitmap shot = app.Form.StruWalkerControl.View3DControl.GetScreenshot();
            int count = 0;
            // Only every second pixel in each direction is sampled, a quarter of the image, so the
            // count is compared between shots rather than read as a pixel total.
            for (int x = 0; x < shot.Width; x += 2)
            {
                for (int y = 0; y < shot.Height; y += 2)
                {
                    // Only exact OrangeRed matches count; pixels blended at edges are missed.
                    count += shot.GetPixel(x, y).ToArgb() == Color.OrangeRed.ToArgb() ? 1 : 0;
                }
            }
            return count;
        }

        private static byte[] Png(Bitmap bitmap)
        {
            using (var stream = new MemoryStream())
            {
                // The PNG bytes let two screenshots be compared with one equality check.
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                return stream.ToArray();
            }
        }
    }
}
