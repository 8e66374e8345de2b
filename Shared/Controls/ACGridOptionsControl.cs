/*
 * Puts a toolbar with one grid options menu above whatever grid is bound in BoundGrid, and carries
 * out each menu command on that grid. The constructor builds the menu's tools, and a single
 * ToolClick handler sends each tool key to its job. Layouts are saved to and loaded from XML
 * files, with relative names placed in a per-user folder. GridLines supplies the same header and
 * row text to CSV export, clipboard copy and the paged GridPrintDocument. The handler does nothing
 * while BoundGrid is null, and OnLoad re-attaches it so that it runs after handlers attached
 * earlier.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Infragistics.Win;
using Infragistics.Win.Printing;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using TALLENEX.Shared.Controls.BaseControls;
using TALLENEX.Shared.Controls.Forms;
using TALLENEX.Shared.Controls.Resources;

namespace TALLENEX.Shared.Controls
{
    /// <summary>
    /// Panel around a grid (<see cref="BoundGrid"/>) with a "GridOptions" toolbar whose
    /// "GridDropDown" menu offers the standard grid jobs: select all, expand/collapse, export,
    /// copy, auto fit, group by, filters, summaries, columns, layouts and sort order.
    /// Derived panels add their own tools to <see cref="ToolbarsManager"/> and override the
    /// virtual jobs.
    /// </summary>
    public class ACGridOptionsControl : BaseControl
    {
        /// <summary>
        /// Owns the toolbars manager, so disposing this container in Dispose also disposes the
        /// manager and its tools.
        /// </summary>
        private readonly IContainer mBaseComponents;
        private UltraToolbarsDockArea mTopDockArea;
        /// <summary>
        /// Starts false and changes only when the "FilterColumns" tool is clicked, so it reflects
        /// the tool's state, not filtering set directly on the grid.
        /// </summary>
        private bool mFilterColumnsEnabled;

        protected UltraToolbarsManager mGridOptionsToolbarsManager;

        /// <summary>
        /// Matched to StandardCaptions by position: a key added here needs its caption at the same
        /// index, or the constructor gives it another tool's caption or indexes past the end.
        /// </summary>
        private static readonly string[] StandardTools =
        {
            "SelectAll", "ExpandAll", "CollapseAll", "PrintPreview", "Export", "CopyToClipboard",
            "AutoFitColumns", "GroupBy", "FilterColumns", "RowSummaries", "ShowHideColumns",
            "SaveGridLayout", "LoadGridLayout", "ResetGridLayout", "ResetSortOrder", "SavedFilters"
        };

        private static readonly string[] StandardCaptions =
        {
            "Select All", "Expand All", "Collapse All", "Print Preview", "Export", "Copy to Clipboard",
            "Auto Fit Columns", "Group By", "Filter Columns", "Row Summaries", ControlStrings.ShowHideColumnsCaption,
            "Save Grid Layout", "Load Grid Layout", "Reset Grid Layout", "Reset Sort Order", "Saved Filters"
        };

        /// <summary>
        /// These keys become StateButtonTool instances because the click handler reads their
        /// Checked state; a key handled through stateTool must stay in this list.
        /// </summary>
        private static readonly string[] StateTools = { "AutoFitColumns", "GroupBy", "FilterColumns", "RowSummaries" };

        public ACGridOptionsControl()
        {
            this.mBaseComponents = new Container();
            this.mGridOptionsToolbarsManager = new UltraToolbarsManager(this.mBaseComponents);
            ((ISupportInitialize)this.mGridOptionsToolbarsManager).BeginInit();
            this.mGridOptionsToolbarsManager.DockWithinContainer = this;
            this.mGridOptionsToolbarsManager.DockWithinContainerBaseType = typeof(ACGridOptionsControl);

            PopupMenuTool dropDown = new PopupMenuTool("GridDropDown");
            dropDown.SharedProps.Caption = ControlStrings.GridOptionsCaption;
            this.mGridOptionsToolbarsManager.Tools.Add(dropDown);
            foreach (string key in StandardTools)
            {
                // Tools in StateTools toggle a checked state, and every other tool is a plain
                // button.
                ToolBase tool = StateTools.Contains(key) ? (ToolBase)new StateButtonTool(key, string.Empty) : new ButtonTool(key);
                // Finds the caption by the key's index, for example "GroupBy" at index 7 gets
                // "Group By".
                tool.SharedProps.Caption = StandardCaptions[Array.IndexOf(StandardTools, key)];
                this.mGridOptionsToolbarsManager.Tools.Add(tool);
                // The menu refers to the tool by key, so the tool must already be in the manager's
                // Tools collection.
                dropDown.Tools.AddTool(key);
            }
            // Hidden by default, and the click handler here has no case for it; a derived panel
            // can show it with SetToolVisible and handle its click through ToolbarsManager.
            this.mGridOptionsToolbarsManager.Tools["SavedFilters"].SharedProps.Visible = false;

            UltraToolbar toolbar = new UltraToolbar("GridOptions");
            this.mGridOptionsToolbarsManager.Toolbars.Add(toolbar);
            // The toolbar holds only the drop-down; the standard tools live inside that menu.
            toolbar.Tools.AddTool("GridDropDown");
            this.mGridOptionsToolbarsManager.ToolClick += this.GridOptionsToolbarsManager_ToolClick;

            // Docks the toolbar at the top of this panel so the manager has a place to show it.
            this.mTopDockArea = new UltraToolbarsDockArea();
            this.mTopDockArea.Name = "_ACGridOptionsControl_Toolbars_Dock_Area_Top";
            this.mTopDockArea.DockedPosition = DockedPosition.Top;
            this.mTopDockArea.ToolbarsManager = this.mGridOptionsToolbarsManager;
            this.Controls.Add(this.mTopDockArea);
            ((ISupportInitialize)this.mGridOptionsToolbarsManager).EndInit();
        }

        #region Properties

        /// <summary>
        /// The grid the options work on.
        /// </summary>
        [DefaultValue(null)]
        public ACUltraGrid BoundGrid { get; set; }

        [Browsable(false)]
        public UltraToolbarsManager ToolbarsManager
        {
            get { return this.mGridOptionsToolbarsManager; }
        }

        /// <summary>
        /// The grid options menu.
        /// </summary>
        [Browsable(false)]
        public PopupMenuTool PopupMenu
        {
            // The cast holds because "GridDropDown" is created as a PopupMenuTool in the
            // constructor.
            get { return (PopupMenuTool)this.mGridOptionsToolbarsManager.Tools["GridDropDown"]; }
        }

        /// <summary>
        /// Whether the column filters are switched on (the "FilterColumns" tool).
        /// </summary>
        [Browsable(false)]
        public bool FilterColumnsEnabled
        {
            get { return mFilterColumnsEnabled; }
        }

        /// <summary>
        /// Shows or hides the tools that reset the grid layout.
        /// </summary>
        [DefaultValue(true)]
        public bool ResetGridLayoutsVisible
        {
            // Reads and writes only the "ResetGridLayout" tool's visibility; "ResetSortOrder" is
            // left as it is.
            get { return this.mGridOptionsToolbarsManager.Tools["ResetGridLayout"].SharedProps.Visible; }
            set { this.mGridOptionsToolbarsManager.Tools["ResetGridLayout"].SharedProps.Visible = value; }
        }

        #endregion

        #region Public methods

        public void SetToolVisible(string key, bool visible)
        {
            // Changes the shared properties, so every instance of the tool, including the one in
            // the menu, shows or hides together.
            this.mGridOptionsToolbarsManager.Tools[key].SharedProps.Visible = visible;
        }

        /// <summary>
        /// Applies a layout saved by <see cref="SaveGridLayout"/>: column visibility, width,
        /// position and sort of each band. A file name without a folder is looked up in the
        /// user's grid layouts folder. False when the file is missing or unreadable.
        /// </summary>
        public bool LoadGridLayout(string fileName)
        {
            // Relative names resolve under the per-user layouts folder, so the file exists check
            // uses the full path.
            string path = LayoutPath(fileName);
            if (this.BoundGrid == null || !File.Exists(path))
            {
                return false;
            }
            try
            {
                XDocument document = XDocument.Load(path);
                foreach (XElement bandElement in document.Root.Elements("Band"))
                {
                    // Bands are matched by Key; bands named in the file but missing from the grid
                    // are skipped.
                    UltraGridBand band = this.BoundGrid.DisplayLayout.Bands.FirstOrDefault(b => b.Key == (string)bandElement.Attribute("Key"));
                    if (band == null)
                    {
                        continue;
                    }
                    // Clears the existing sort first, so the loaded file fully replaces it; sorted
                    // columns are then added in the order the columns appear in the file.
                    band.SortedColumns.Clear();
                    foreach (XElement columnElement in bandElement.Elements("Column"))
                    {
                        string key = (string)columnElement.Attribute("Key");
                        // Columns the grid no longer has are skipped, and grid columns missing
                        // from the file keep their current settings.
                        if (!band.Columns.Exists(key))
                        {
                            continue;
                        }
                        UltraGridColumn column = band.Columns[key];
                        // A missing or malformed attribute makes these explicit casts throw; the
                        // exception is caught below, and changes already applied to earlier
                        // columns stay.
                        column.Hidden = (bool)columnElement.Attribute("Hidden");
                        column.Width = (int)columnElement.Attribute("Width");
                        column.Header.VisiblePosition = (int)columnElement.Attribute("Position");
                        // Sort holds the enum name written by SaveGridLayout; an unknown or
                        // missing name throws an ArgumentException, which is caught.
                        SortIndicator sort = (SortIndicator)Enum.Parse(typeof(SortIndicator), (string)columnElement.Attribute("Sort"));
                        if (sort == SortIndicator.Ascending || sort == SortIndicator.Descending)
                        {
                            // The second argument is true for descending, so Descending keeps its
                            // direction.
                            band.SortedColumns.Add(key, sort == SortIndicator.Descending);
                        }
                    }
                }
                return true;
            }
            catch (Exception exception) when (exception is IOException || exception is System.Xml.XmlException || exception is FormatException || exception is ArgumentException || exception is NullReferenceException)
            {
                return false;
            }
        }

        /// <summary>
        /// Saves the grid's column visibility, width, position and sort of each band.
        /// </summary>
        public void SaveGridLayout(string fileName)
        {
            if (this.BoundGrid == null)
            {
                return;
            }
            string path = LayoutPath(fileName);
            // Creates the layouts folder the first time a relative name is saved; for an existing
            // folder this does nothing.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            XElement root = new XElement("GridLayout");
            foreach (UltraGridBand band in this.BoundGrid.DisplayLayout.Bands)
            {
                XElement bandElement = new XElement("Band", new XAttribute("Key", band.Key ?? string.Empty));
                foreach (UltraGridColumn column in band.Columns)
                {
                    bandElement.Add(new XElement("Column",
                        new XAttribute("Key", column.Key),
                        new XAttribute("Hidden", column.Hidden),
                        new XAttribute("Width", column.Width),
                        new XAttribute("Position", column.Header.VisiblePosition),
                        new XAttribute("Sort", column.SortIndicator)));
                }
                root.Add(bandElement);
            }
            // Overwrites any existing file at the path.
            new XDocument(root).Save(path);
        }

        /// <summary>
        /// Shows every column again and clears the sort order.
        /// </summary>
        public void ResetLayout()
        {
            if (this.BoundGrid == null)
            {
                return;
            }
            foreach (UltraGridBand band in this.BoundGrid.DisplayLayout.Bands)
            {
                // Widths are left unchanged; only the sort, visibility and position are reset.
                band.SortedColumns.Clear();
                foreach (UltraGridColumn column in band.Columns)
                {
                    column.Hidden = false;
                    column.Header.VisiblePosition = -1;
                }
            }
            // Refresh redraws the grid so the cleared sort and the shown columns appear at once.
            this.BoundGrid.Refresh();
        }

        #endregion

        #region Virtual jobs

        /// <summary>
        /// Shows or hides row summaries.
        /// </summary>
        protected virtual void RowSummaries(bool show)
        {
            if (this.BoundGrid != null)
            {
                // Sets the layout-wide override, so it affects every band that does not override
                // it itself.
                this.BoundGrid.DisplayLayout.Override.AllowRowSummaries = show ? AllowRowSummaries.True : AllowRowSummaries.False;
            }
        }

        /// <summary>
        /// Lets the user choose the visible columns.
        /// </summary>
        protected virtual void ShowHideColumns()
        {
            if (this.BoundGrid != null)
            {
                // The dialog is modal and is disposed when it closes; any changes are made by the
                // form on the grid it was given.
                using (GridOptionsForm form = new GridOptionsForm(this.BoundGrid))
                {
                    form.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Also called by the "SaveGridLayout" tool; cancelling the dialog saves nothing.
        /// </summary>
        public virtual void userSaveGridLayout()
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = ControlStrings.GridLayoutFilter })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.SaveGridLayout(dialog.FileName);
                }
            }
        }

        public virtual void userLoadGridLayout()
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = ControlStrings.GridLayoutFilter })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // The result of LoadGridLayout is ignored here, so an unreadable file gives
                    // the user no message.
                    this.LoadGridLayout(dialog.FileName);
                }
            }
        }

        protected virtual void OnResetGridLayout()
        {
            // Derived panels can override this to reset their own layout instead of, or before,
            // the base reset.
            this.ResetLayout();
        }

        #endregion

        /// <summary>
        /// Moves the standard tools' handler behind the handlers the derived panels' designers
        /// attach, so the options apply after a panel's own work (ModelDataControl rebuilds its
        /// grid on every tool click).
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Removing first and then adding puts the handler last in the invocation list, and
            // keeps it attached only once even if OnLoad runs again.
            this.mGridOptionsToolbarsManager.ToolClick -= this.GridOptionsToolbarsManager_ToolClick;
            this.mGridOptionsToolbarsManager.ToolClick += this.GridOptionsToolbarsManager_ToolClick;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposing the container disposes the toolbars manager created in the
                // constructor.
                this.mBaseComponents.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Private methods

        private static string LayoutPath(string fileName)
        {
            if (Path.IsPathRooted(fileName))
            {
                return fileName;
            }
            // A relative name such as "parts.xml" becomes
            // ApplicationData\TALLENEX\GridLayouts\parts.xml.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TALLENEX", "GridLayouts", fileName);
        }

        private void GridOptionsToolbarsManager_ToolClick(object sender, ToolClickEventArgs e)
        {
            // Every tool click, including the dialogs, is ignored while no grid is bound.
            ACUltraGrid grid = this.BoundGrid;
            if (grid == null)
            {
                return;
            }
            // Null for plain buttons; only the four StateTools cases dereference it.
            StateButtonTool stateTool = e.Tool as StateButtonTool;
            switch (e.Tool.Key)
            {
                case "SelectAll":
                    // Clears the old selection first, so only visible data rows end up selected.
                    grid.Selected.Rows.Clear();
                    foreach (UltraGridRow row in grid.Rows.GetRowEnumerator(GridRowType.DataRow, null, null).Where(r => !r.Hidden))
                    {
                        row.Selected = true;
                    }
                    break;
                case "ExpandAll":
                    // The true argument expands child rows at every level, not only the top rows.
                    grid.Rows.ExpandAll(true);
                    break;
                case "CollapseAll":
                    // The enumerator walks data rows at all levels, so each child row is collapsed
                    // as well.
                    foreach (UltraGridRow row in grid.Rows.GetRowEnumerator(GridRowType.DataRow, null, null))
                    {
                        row.Expanded = false;
                    }
                    break;
                case "PrintPreview":
                    this.PrintPreview(grid);
                    break;
                case "Export":
                    this.ExportToCsv(grid);
                    break;
                case "CopyToClipboard":
                    // Copies only the selected rows when there are any, and otherwise all visible
                    // rows, tab-separated.
                    Clipboard.SetText(GridText(grid, '\t', grid.Selected.Rows.Count != 0));
                    break;
                case "AutoFitColumns":
                    // The tool's current checked state decides the style, so the menu item and the
                    // grid stay in step.
                    grid.DisplayLayout.AutoFitStyle = stateTool.Checked ? AutoFitStyle.ResizeAllColumns : AutoFitStyle.None;
                    break;
                case "GroupBy":
                    grid.DisplayLayout.GroupByBox.Hidden = !stateTool.Checked;
                    break;
                case "FilterColumns":
                    mFilterColumnsEnabled = stateTool.Checked;
                    // The flag is stored before the grid changes, so FilterColumnsEnabled already
                    // reads the new state.
                    grid.DisplayLayout.Override.AllowRowFiltering = mFilterColumnsEnabled ? DefaultableBoolean.True : DefaultableBoolean.False;
                    foreach (UltraGridBand band in grid.DisplayLayout.Bands)
                    {
                        foreach (UltraGridColumn column in band.Columns)
                        {
                            // Copies the layout value to each column so a column-level setting
                            // cannot keep an earlier value.
                            column.AllowRowFiltering = grid.DisplayLayout.Override.AllowRowFiltering;
                        }
                    }
                    break;
                case "RowSummaries":
                    // Goes through the virtual method so derived panels can replace how summaries
                    // are shown.
                    this.RowSummaries(stateTool.Checked);
                    break;
                case "ShowHideColumns":
                    this.ShowHideColumns();
                    break;
                case "SaveGridLayout":
                    this.userSaveGridLayout();
                    break;
                case "LoadGridLayout":
                    this.userLoadGridLayout();
                    break;
                case "ResetGridLayout":
                    this.OnResetGridLayout();
                    break;
                case "ResetSortOrder":
                    foreach (UltraGridBand band in grid.DisplayLayout.Bands)
                    {
                        // Only the sort is cleared; grouping, filters and column layout remain.
                        band.SortedColumns.Clear();
                    }
                    // Redraws the grid so the removed sort indicators disappear.
                    grid.Refresh();
                    break;
            }
        }

        /// <summary>
        /// Shows the grid's visible columns and rows in the shell's print preview, or in the
        /// preview dialog when the panel is not hosted in a shell.
        /// </summary>
        private void PrintPreview(ACUltraGrid grid)
        {
            // The lines are taken once, so the preview prints a snapshot of the grid as it is when
            // the preview opens.
            PrintDocument document = new GridPrintDocument(GridLines(grid, false).ToArray(), grid.Font);
            BaseRibbonForm ribbonForm = this.ParentForm as BaseRibbonForm;
            // A null at any step of this chain (no ribbon form, no shell, no preview service)
            // leads to the local dialog.
            IShellInterface shell = ribbonForm != null ? ribbonForm.ShellForm as IShellInterface : null;
            IPrintPreviewInterface preview = shell != null ? shell.GetApplicationInterface<IPrintPreviewInterface>() : null;
            if (preview != null)
            {
                preview.ShowPrintPreview(document);
                return;
            }
            using (UltraPrintPreviewDialog dialog = new UltraPrintPreviewDialog { Document = document })
            {
                dialog.ShowDialog(this);
            }
        }

        private void ExportToCsv(ACUltraGrid grid)
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = ControlStrings.CsvFilter })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Always exports every visible row, comma-separated; Encoding.UTF8 writes a
                    // byte order mark at the start of the file.
                    File.WriteAllText(dialog.FileName, GridText(grid, ',', false), Encoding.UTF8);
                }
            }
        }

        /// <summary>
        /// The visible columns of the first band and its visible rows (or only the selected
        /// rows) as separated text, a header line first.
        /// </summary>
        internal static string GridText(ACUltraGrid grid, char separator, bool selectedOnly)
        {
            StringBuilder text = new StringBuilder();
            foreach (string[] line in GridLines(grid, selectedOnly))
            {
                // Each value is quoted only when needed, so plain values stay unquoted.
                text.AppendLine(string.Join(separator.ToString(), line.Select(value => Quote(value, separator))));
            }
            return text.ToString();
        }

        /// <summary>
        /// The captions of the first band's visible columns, then the shown text of those
        /// columns in each visible (or selected) row of the band.
        /// </summary>
        private static IEnumerable<string[]> GridLines(ACUltraGrid grid, bool selectedOnly)
        {
            // With no bands there are no lines, so the text is empty and the print document draws
            // nothing.
            if (grid.DisplayLayout.Bands.Count == 0)
            {
                yield break;
            }
            UltraGridBand band = grid.DisplayLayout.Bands[0];
            // Columns follow the band's column collection order, not their on-screen position.
            UltraGridColumn[] columns = band.Columns.Where(c => !c.Hidden).ToArray();
            yield return columns.Select(c => c.Header.Caption).ToArray();
            // Selected rows may belong to any band, and grid.Rows lists only top-level rows; the
            // band filter below keeps the first band's rows in both cases.
            var rows = selectedOnly ? grid.Selected.Rows.Cast<UltraGridRow>() : grid.Rows.Where(r => !r.Hidden);
            foreach (UltraGridRow row in rows.Where(r => r.Band == band))
            {
                yield return columns.Select(c => DisplayText(row.Cells[c])).ToArray();
            }
        }

        private static string DisplayText(UltraGridCell cell)
        {
            object value = cell.Value;
            // A column's data filter converts the stored value into the form the editor displays,
            // so exported text matches what the user sees.
            IEditorDataFilter filter = cell.Column.Editor != null ? cell.Column.Editor.DataFilter : null;
            if (filter != null && value != null)
            {
                value = filter.Convert(new EditorDataFilterConvertArgs(value, ConversionDirection.EditorToDisplay));
            }
            // A null value becomes an empty string, and numbers and dates are formatted for the
            // current culture.
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        private static string Quote(string value, char separator)
        {
            value = value ?? string.Empty;
            // Example with a comma separator: a,b becomes "a,b" and say "hi" becomes "say ""hi""",
            // while plain text is returned unchanged.
            return value.IndexOf(separator) >= 0 || value.IndexOf('"') >= 0 ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;
        }

        #endregion

        /// <summary>
        /// Prints lines of cells as a table that fits the page's width, the first line as the
        /// header of every page.
        /// </summary>
        private class GridPrintDocument : PrintDocument
        {
            private readonly string[][] mLines;
            private readonly Font mFont;
            private int mNextLine = 1;

            public GridPrintDocument(string[][] lines, Font font)
            {
                this.mLines = lines;
                this.mFont = font;
            }

            protected override void OnBeginPrint(PrintEventArgs e)
            {
                base.OnBeginPrint(e);
                // Restarting at the first data line lets the same document print again, for
                // example after it has been previewed.
                this.mNextLine = 1;
            }

            protected override void OnPrintPage(PrintPageEventArgs e)
            {
                base.OnPrintPage(e);
                // No lines means no header either, so the page is left blank and no further pages
                // are asked for.
                if (this.mLines.Length == 0)
                {
                    return;
                }
                Rectangle bounds = e.MarginBounds;
                float lineHeight = this.mFont.GetHeight(e.Graphics);
                // Each column is as wide as its widest text and a line's height of space.
                float[] widths = Enumerable.Range(0, this.mLines[0].Length).Select(i => this.mLines.Max(line => e.Graphics.MeasureString(line[i], this.mFont).Width) + lineHeight).ToArray();
                // Narrows the columns only when they would overflow: measured widths summing to
                // 1500 on a 750-wide margin give 0.5. The scale is never above 1, and the font
                // size stays the same.
                float scale = Math.Min(1f, bounds.Width / Math.Max(1f, widths.Sum()));
                float y = bounds.Top;
                this.DrawLine(e.Graphics, this.mLines[0], widths, scale, bounds.Left, y);
                // Draws rows until the next one would cross the bottom margin: with a top of 100,
                // a bottom of 1000 and a line height of 20, the header is at 100 and rows go from
                // 120 to 980, 44 on the page.
                for (y += lineHeight; this.mNextLine < this.mLines.Length && y + lineHeight <= bounds.Bottom; y += lineHeight)
                {
                    this.DrawLine(e.Graphics, this.mLines[this.mNextLine++], widths, scale, bounds.Left, y);
                }
                // Asks for another page while data lines remain; the next page starts again with
                // the header.
                e.HasMorePages = this.mNextLine < this.mLines.Length;
            }

            private void DrawLine(Graphics graphics, string[] cells, float[] widths, float scale, float x, float y)
            {
                for (int i = 0; i < cells.Length; i++)
                {
                    // Each cell is drawn inside its scaled column rectangle, one line high, so
                    // text that is longer than the column is cut off instead of spilling into the
                    // next column.
                    graphics.DrawString(cells[i], this.mFont, Brushes.Black, new RectangleF(x, y, widths[i] * scale, this.mFont.GetHeight(graphics)));
                    x += widths[i] * scale;
                }
            }
        }
    }
}
