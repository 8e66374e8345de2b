using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using TALLENEX.Shared.Controls.Dialogs;
using TALLENEX.Shared.StruCad;
using TALLENEX.Shared.Utility;

namespace TALLENEX.Shared.Controls
{
    /// <summary>
    /// The product's grid: localises column headers from the string tables (with events that
    /// let the owner take over), shows unit columns (lengths, masses, areas, volumes) in its
    /// current units, builds value lists of enum columns, gives its headers a filter menu and
    /// updates the selected rows at once.
    /// </summary>
    public class ACUltraGrid : UltraGrid, IUnitsProvider
    {
        private UnitsOfMeasurement mUnits = UnitsOfMeasurement.Metric;
        private UnitsOfMass mUnitsOfMass = UnitsOfMass.Kilograms;
        private UnitsOfArea mUnitsOfArea = UnitsOfArea.Millimetres;
        private int mImperialPrecision = Length.DefaultImperialPrecision;
        private UIElement mElementUnderMouse;

        public ACUltraGrid()
        {
            this.GridTranslate = true;
            this.EnableEventHandlers = true;
            this.InitializeLayout += this.ACUltraGrid_InitializeLayout;
            // The headers' filter menu, which owners extend through its AfterMenuPopulate event.
            this.DisplayLayout.Override.FilterUIProvider = new Infragistics.Win.SupportDialogs.FilterUIProvider.UltraGridFilterUIProvider();
            this.MouseEnterElement += (sender, e) => this.mElementUnderMouse = e.Element;
            this.MouseLeaveElement += (sender, e) => this.mElementUnderMouse = null;
            this.MouseDown += this.ACUltraGrid_MouseDown;
        }

        /// <summary>
        /// Raised for each column before its header caption is localised.
        /// </summary>
        public event BeforeColumnHeaderLocalisationEventHandler BeforeColumnHeaderLocalisation;

        /// <summary>
        /// Raised for each column after its header caption was localised (or skipped).
        /// </summary>
        public event AfterColumnHeaderLocalisationEventHandler AfterColumnHeaderLocalisation;

        #region Properties

        /// <summary>
        /// Name of the data column the grid is bound to in its owner's data.
        /// </summary>
        [DefaultValue(null)]
        public string BindingColumnName { get; set; }

        /// <summary>
        /// When set the grid formats and localises its columns itself each time its layout is
        /// initialised (a data source is bound).
        /// </summary>
        [DefaultValue(true)]
        public bool EnableEventHandlers { get; set; }

        /// <summary>
        /// Column keys, separated by commas, that are hidden when the layout is initialised.
        /// </summary>
        [DefaultValue(null)]
        public string ExcludeColumns { get; set; }

        /// <summary>
        /// When set the columns are sized to their contents when the layout is initialised.
        /// </summary>
        [DefaultValue(false)]
        public bool GridAutoResize { get; set; }

        /// <summary>
        /// When set column headers are looked up in the string tables (key + "Caption").
        /// </summary>
        [DefaultValue(true)]
        public bool GridTranslate { get; set; }

        /// <summary>
        /// When set a right click selects the row under the mouse.
        /// </summary>
        [DefaultValue(false)]
        public bool AllowRightClickRowSelection { get; set; }

        [DefaultValue(UnitsOfMeasurement.Metric)]
        public UnitsOfMeasurement Units
        {
            get { return mUnits; }
            set
            {
                mUnits = value;
                this.FormatColumns();
            }
        }

        [DefaultValue(UnitsOfMass.Kilograms)]
        public UnitsOfMass UnitsOfMass
        {
            get { return mUnitsOfMass; }
            set
            {
                mUnitsOfMass = value;
                this.FormatColumns();
            }
        }

        [DefaultValue(UnitsOfArea.Millimetres)]
        public UnitsOfArea UnitsOfArea
        {
            get { return mUnitsOfArea; }
            set
            {
                mUnitsOfArea = value;
                this.FormatColumns();
            }
        }

        [Browsable(false)]
        public UnitsOfVolume UnitsOfVolume
        {
            get { return mUnitsOfArea == UnitsOfArea.Metres ? UnitsOfVolume.Metres : UnitsOfVolume.Millimetres; }
        }

        [Browsable(false)]
        public UnitsOfNthPower UnitsOfNthPower
        {
            get { return mUnitsOfArea == UnitsOfArea.Metres ? UnitsOfNthPower.Metres : UnitsOfNthPower.Millimetres; }
        }

        [DefaultValue(Length.DefaultImperialPrecision)]
        public int ImperialPrecision
        {
            get { return mImperialPrecision; }
            set
            {
                mImperialPrecision = value;
                this.FormatColumns();
            }
        }

        [DefaultValue(InchDisplayStyle.FeetInches)]
        public InchDisplayStyle InchesDisplayStyle { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Localises the header of every column: raises BeforeColumnHeaderLocalisation, looks the
        /// key up (key + "Caption") unless the handler skipped it, then raises
        /// AfterColumnHeaderLocalisation.
        /// </summary>
        public void LocaliseColumnHeader()
        {
            foreach (UltraGridBand band in this.DisplayLayout.Bands)
            {
                foreach (UltraGridColumn column in band.Columns)
                {
                    BeforeColumnLocalisationEventArgs before = new BeforeColumnLocalisationEventArgs(column);
                    this.BeforeColumnHeaderLocalisation?.Invoke(this, before);
                    if (!before.SkipLocalisation && this.GridTranslate && !string.IsNullOrEmpty(column.Key)
                        && SystemStringHandler.StringExists(column.Key + "Caption"))
                    {
                        column.Header.Caption = SystemStringHandler.GetString(column.Key + "Caption");
                    }
                    this.AfterColumnHeaderLocalisation?.Invoke(this, new AfterColumnLocalisationEventArgs(column));
                }
            }
        }

        /// <summary>
        /// Gives every unit column (length, mass, area, volume) a data filter that shows its
        /// values in the grid's current units.
        /// </summary>
        public void FormatColumns()
        {
            foreach (UltraGridBand band in this.DisplayLayout.Bands)
            {
                foreach (UltraGridColumn column in band.Columns)
                {
                    IEditorDataFilter filter = this.CreateUnitsDataFilter(column.DataType);
                    if (filter != null)
                    {
                        if (column.Editor == null)
                        {
                            column.Editor = new EditorWithText();
                        }
                        column.Editor.DataFilter = filter;
                    }
                }
            }
            this.Invalidate();
        }

        /// <summary>
        /// The unit symbol of a unit column in the grid's current units ("mm", "ft-in", "kg",
        /// "m²", ...), or an empty string for other columns.
        /// </summary>
        public string GetColumnUnits(UltraGridColumn column)
        {
            Type type = column != null ? column.DataType : null;
            bool imperial = mUnits == UnitsOfMeasurement.Imperial;
            bool large = mUnitsOfArea == UnitsOfArea.Metres;
            if (type == typeof(Length))
            {
                return imperial ? "ft-in" : "mm";
            }
            if (type == typeof(Area))
            {
                return imperial ? (large ? "ft²" : "in²") : (large ? "m²" : "mm²");
            }
            if (type == typeof(Volume))
            {
                return imperial ? (large ? "ft³" : "in³") : (large ? "m³" : "mm³");
            }
            if (type == typeof(Mass))
            {
                switch (mUnitsOfMass)
                {
                    case UnitsOfMass.MetricTons:
                        return "t";
                    case UnitsOfMass.Pounds:
                        return "lb";
                    case UnitsOfMass.ShortTons:
                        return "short tn";
                    case UnitsOfMass.LongTons:
                        return "long tn";
                    default:
                        return "kg";
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Gives every column a sorter that orders values by type and text with embedded numbers
        /// in numeric order.
        /// </summary>
        public void AssignGridColumnSorters()
        {
            foreach (UltraGridBand band in this.DisplayLayout.Bands)
            {
                foreach (UltraGridColumn column in band.Columns)
                {
                    column.SortComparer = new GridColumnSorter();
                }
            }
        }

        /// <summary>
        /// Gives every enum column a value list of the enum's values.
        /// </summary>
        public void CreateEnumValueLists()
        {
            foreach (UltraGridBand band in this.DisplayLayout.Bands)
            {
                foreach (UltraGridColumn column in band.Columns)
                {
                    if (column.DataType != null && column.DataType.IsEnum)
                    {
                        ValueList valueList = new ValueList();
                        foreach (object value in Enum.GetValues(column.DataType))
                        {
                            valueList.ValueListItems.Add(value, SystemStringHandler.GetLocalisedEnumValue(value));
                        }
                        column.ValueList = valueList;
                    }
                }
            }
        }

        /// <summary>
        /// Asks for one value of the active cell's column and writes it into that column of every
        /// selected row.
        /// </summary>
        public void BatchUpdate()
        {
            UltraGridColumn column = this.ActiveCell != null ? this.ActiveCell.Column : null;
            if (column == null || this.Selected.Rows.Count == 0)
            {
                return;
            }
            using (BatchUpdateForm form = new BatchUpdateForm(column.Header.Caption, column.ValueList as ValueList))
            {
                if (form.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                object value;
                if (!this.TryConvertValue(form.Value, column.DataType, out value))
                {
                    MessageBox.Show(this, form.Value as string, column.Header.Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                foreach (UltraGridRow row in this.Selected.Rows.Cast<UltraGridRow>().ToList())
                {
                    row.Cells[column].Value = value;
                }
                this.UpdateData();
            }
        }

        #endregion

        #region Private methods

        private IEditorDataFilter CreateUnitsDataFilter(Type type)
        {
            if (type == typeof(Length))
            {
                return new LengthEditorDataFilter(this, NumberFormatInfo.CurrentInfo, "#0.00");
            }
            if (type == typeof(Mass))
            {
                return new MassEditorDataFilter(mUnitsOfMass);
            }
            if (type == typeof(Area) || type == typeof(Volume))
            {
                return new QuantityDisplayDataFilter(this);
            }
            return null;
        }

        private bool TryConvertValue(object entered, Type type, out object value)
        {
            value = entered;
            string text = entered as string;
            if (text == null || type == null || type == typeof(string) || type == typeof(object))
            {
                return true;
            }
            try
            {
                if (type == typeof(Length))
                {
                    Length length;
                    bool parsed = Length.TryParse(text, this, out length);
                    value = length;
                    return parsed;
                }
                Type target = Nullable.GetUnderlyingType(type) ?? type;
                value = target.IsEnum ? Enum.Parse(target, text, true) : Convert.ChangeType(text, target, CultureInfo.CurrentCulture);
                return true;
            }
            catch (Exception exception) when (exception is FormatException || exception is ArgumentException || exception is InvalidCastException || exception is OverflowException)
            {
                return false;
            }
        }

        private void ACUltraGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            if (!this.EnableEventHandlers)
            {
                return;
            }
            this.FormatColumns();
            this.LocaliseColumnHeader();
            if (!string.IsNullOrEmpty(this.ExcludeColumns))
            {
                foreach (string key in this.ExcludeColumns.Split(',').Select(k => k.Trim()))
                {
                    foreach (UltraGridBand band in this.DisplayLayout.Bands)
                    {
                        if (band.Columns.Exists(key))
                        {
                            band.Columns[key].Hidden = true;
                        }
                    }
                }
            }
            if (this.GridAutoResize)
            {
                this.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            }
        }

        private void ACUltraGrid_MouseDown(object sender, MouseEventArgs e)
        {
            if (!this.AllowRightClickRowSelection || e.Button != MouseButtons.Right)
            {
                return;
            }
            UltraGridRow row = this.mElementUnderMouse != null ? this.mElementUnderMouse.GetContext(typeof(UltraGridRow)) as UltraGridRow : null;
            if (row != null && !row.Selected)
            {
                this.Selected.Rows.Clear();
                row.Selected = true;
                this.ActiveRow = row;
            }
        }

        #endregion

        /// <summary>
        /// Shows areas and volumes in the grid's current units (display only).
        /// </summary>
        private class QuantityDisplayDataFilter : IEditorDataFilter
        {
            private readonly ACUltraGrid mGrid;

            public QuantityDisplayDataFilter(ACUltraGrid grid)
            {
                this.mGrid = grid;
            }

            public object Convert(EditorDataFilterConvertArgs args)
            {
                if (args.Direction == ConversionDirection.EditorToDisplay || args.Direction == ConversionDirection.OwnerToEditor)
                {
                    if (args.Value is Area)
                    {
                        args.Handled = true;
                        return ((Area)args.Value).ToString(this.mGrid.Units, this.mGrid.UnitsOfArea);
                    }
                    if (args.Value is Volume)
                    {
                        args.Handled = true;
                        return ((Volume)args.Value).ToString(this.mGrid.Units, this.mGrid.UnitsOfVolume);
                    }
                }
                return args.Value;
            }
        }
    }
}
