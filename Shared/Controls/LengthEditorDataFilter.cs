using System.Globalization;
using Infragistics.Win;
using TALLENEX.Shared.Utility;

namespace TALLENEX.Shared.Controls
{
    /// <summary>
    /// Editor data filter of a column of values shown as text: the value is shown through
    /// ToText, and typed text is read back through TryParse (the cell is invalid when it fails).
    /// </summary>
    public abstract class TextEditorDataFilter<T> : IEditorDataFilter
    {
        public object Convert(EditorDataFilterConvertArgs args)
        {
            switch (args.Direction)
            {
                case ConversionDirection.EditorToDisplay:
                case ConversionDirection.OwnerToEditor:
                    if (args.Value is T)
                    {
                        args.Handled = true;
                        return this.ToText((T)args.Value);
                    }
                    break;
                case ConversionDirection.DisplayToEditor:
                case ConversionDirection.EditorToOwner:
                    string text = args.Value as string;
                    if (text != null)
                    {
                        args.Handled = true;
                        T value;
                        if (this.TryParse(text, out value))
                        {
                            return value;
                        }
                        args.IsValid = false;
                    }
                    break;
            }
            return args.Value;
        }

        protected abstract string ToText(T value);

        protected abstract bool TryParse(string text, out T value);
    }

    /// <summary>
    /// Editor data filter of a <see cref="Length"/> column: shows the length in the units of its
    /// provider (metric with the given number format, imperial as feet and inches) and reads
    /// typed text back into a length.
    /// </summary>
    public class LengthEditorDataFilter : TextEditorDataFilter<Length>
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

        protected override string ToText(Length value)
        {
            return value.ToString(this.mUnitsProvider, this.mFormat, this.mNumberFormat);
        }

        protected override bool TryParse(string text, out Length value)
        {
            return Length.TryParse(text, this.mUnitsProvider, out value);
        }
    }

    /// <summary>
    /// Editor data filter of a <see cref="Mass"/> column: shows the mass in the given unit and
    /// reads a typed number in that unit back into a mass.
    /// </summary>
    public class MassEditorDataFilter : TextEditorDataFilter<Mass>
    {
        private readonly UnitsOfMass mUnitsOfMass;

        public MassEditorDataFilter(UnitsOfMass unitsOfMass)
        {
            this.mUnitsOfMass = unitsOfMass;
        }

        protected override string ToText(Mass value)
        {
            return value.ToString(this.mUnitsOfMass);
        }

        protected override bool TryParse(string text, out Mass value)
        {
            double number;
            bool parsed = double.TryParse(text.Trim().Split(' ')[0], NumberStyles.Float, CultureInfo.CurrentCulture, out number);
            value = new Mass(number * KilogramsPerUnit(this.mUnitsOfMass));
            return parsed;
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
