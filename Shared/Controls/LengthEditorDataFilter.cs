using System;
using System.Globalization;
using Infragistics.Win;
using TALLENEX.Shared.Utility;

namespace TALLENEX.Shared.Controls
{
    /// <summary>
    /// Editor data filter of a <see cref="Length"/> column: shows the length in the units of its
    /// provider (metric with the given number format, imperial as feet and inches) and reads
    /// typed text back into a length.
    /// </summary>
    public class LengthEditorDataFilter : IEditorDataFilter
    {
        private readonly IUnitsProvider mUnitsProvider;
        private readonly NumberFormatInfo mNumberFormat;
        private readonly string mFormat;

        public LengthEditorDataFilter(IUnitsProvider unitsProvider, NumberFormatInfo numberFormat, string format)
        {
            this.mUnitsProvider = unitsProvider;
            this.mNumberFormat = numberFormat ?? NumberFormatInfo.CurrentInfo;
            this.mFormat = format;
        }

        public object Convert(EditorDataFilterConvertArgs args)
        {
            switch (args.Direction)
            {
                case ConversionDirection.EditorToDisplay:
                case ConversionDirection.OwnerToEditor:
                    if (args.Value is Length)
                    {
                        args.Handled = true;
                        return ((Length)args.Value).ToString(this.mUnitsProvider, this.mFormat, this.mNumberFormat);
                    }
                    break;
                case ConversionDirection.DisplayToEditor:
                case ConversionDirection.EditorToOwner:
                    string text = args.Value as string;
                    if (text != null)
                    {
                        args.Handled = true;
                        Length length;
                        if (Length.TryParse(text, this.mUnitsProvider, out length))
                        {
                            return length;
                        }
                        args.IsValid = false;
                    }
                    break;
            }
            return args.Value;
        }
    }

    /// <summary>
    /// Editor data filter of a <see cref="Mass"/> column: shows the mass in the given unit and
    /// reads a typed number in that unit back into a mass.
    /// </summary>
    public class MassEditorDataFilter : IEditorDataFilter
    {
        private readonly UnitsOfMass mUnitsOfMass;

        public MassEditorDataFilter(UnitsOfMass unitsOfMass)
        {
            this.mUnitsOfMass = unitsOfMass;
        }

        public object Convert(EditorDataFilterConvertArgs args)
        {
            switch (args.Direction)
            {
                case ConversionDirection.EditorToDisplay:
                case ConversionDirection.OwnerToEditor:
                    if (args.Value is Mass)
                    {
                        args.Handled = true;
                        return ((Mass)args.Value).ToString(this.mUnitsOfMass);
                    }
                    break;
                case ConversionDirection.DisplayToEditor:
                case ConversionDirection.EditorToOwner:
                    string text = args.Value as string;
                    if (text != null)
                    {
                        args.Handled = true;
                        double value;
                        string number = text.Trim().Split(' ')[0];
                        if (double.TryParse(number, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                        {
                            return new Mass(value * KilogramsPerUnit(this.mUnitsOfMass));
                        }
                        args.IsValid = false;
                    }
                    break;
            }
            return args.Value;
        }

        internal static double KilogramsPerUnit(UnitsOfMass unitsOfMass)
        {
            switch (unitsOfMass)
            {
                case UnitsOfMass.MetricTons:
                    return 1000.0;
                case UnitsOfMass.Pounds:
                    return Mass.KilogramsPerPound;
                case UnitsOfMass.ShortTons:
                    return 2000.0 * Mass.KilogramsPerPound;
                case UnitsOfMass.LongTons:
                    return 2240.0 * Mass.KilogramsPerPound;
                default:
                    return 1.0;
            }
        }
    }
}
