using System;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;

namespace TALLENEX.Shared.Utility
{
	/// <summary>
	/// A length held in millimetres. Metric text is a plain number of millimetres; imperial text is
	/// feet and inches with a fraction, e.g. 1'-3 1/2".
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(LengthConverter))]
	public struct Length : IUnit, IComparable, IConvertible
	{
		public const double MillimetersPerInch = 25.4;
		public const int DefaultImperialPrecision = 16;

		// Feet, then inches, then a fraction, each optional: 1'-3 1/2", 3 1/2", 1/2", 15, 1'.
		private static readonly Regex mImperialPattern = new Regex(
			@"^(?:(?<ft>\d+(?:\.\d+)?)\s*')?\s*-?\s*(?:(?<in>\d+(?:\.\d+)?)(?:\s+|-)?)?(?:(?<num>\d+)\s*/\s*(?<den>\d+))?\s*""?$",
			RegexOptions.CultureInvariant);

		private double mMillimeters;

		public Length(double millimeters)
		{
			mMillimeters = millimeters;
		}

		public static Length Zero
		{
			get { return new Length(0.0); }
		}

		public double Millimeters
		{
			get { return mMillimeters; }
		}

		public double Inches
		{
			get { return mMillimeters / MillimetersPerInch; }
		}

		/// <summary>
		/// Lengths and millimetre values convert freely both ways, so arithmetic and comparisons
		/// of lengths are those of their millimetre values.
		/// </summary>
		public static implicit operator Length(double millimeters)
		{
			return new Length(millimeters);
		}

		public static implicit operator double(Length length)
		{
			return length.mMillimeters;
		}

		public static explicit operator float(Length length)
		{
			return (float)length.mMillimeters;
		}

		public override bool Equals(object obj)
		{
			return obj is Length && ((Length)obj).mMillimeters == mMillimeters;
		}

		public override int GetHashCode()
		{
			return mMillimeters.GetHashCode();
		}

		public int CompareTo(object obj)
		{
			return obj is Length ? mMillimeters.CompareTo(((Length)obj).mMillimeters) : 1;
		}

		/// <summary>
		/// A length converts as its millimetre value, e.g. into a data table's double column.
		/// </summary>
		TypeCode IConvertible.GetTypeCode()
		{
			return TypeCode.Object;
		}

		bool IConvertible.ToBoolean(IFormatProvider provider)
		{
			return Convert.ToBoolean(mMillimeters, provider);
		}

		char IConvertible.ToChar(IFormatProvider provider)
		{
			return Convert.ToChar(mMillimeters, provider);
		}

		sbyte IConvertible.ToSByte(IFormatProvider provider)
		{
			return Convert.ToSByte(mMillimeters, provider);
		}

		byte IConvertible.ToByte(IFormatProvider provider)
		{
			return Convert.ToByte(mMillimeters, provider);
		}

		short IConvertible.ToInt16(IFormatProvider provider)
		{
			return Convert.ToInt16(mMillimeters, provider);
		}

		ushort IConvertible.ToUInt16(IFormatProvider provider)
		{
			return Convert.ToUInt16(mMillimeters, provider);
		}

		int IConvertible.ToInt32(IFormatProvider provider)
		{
			return Convert.ToInt32(mMillimeters, provider);
		}

		uint IConvertible.ToUInt32(IFormatProvider provider)
		{
			return Convert.ToUInt32(mMillimeters, provider);
		}

		long IConvertible.ToInt64(IFormatProvider provider)
		{
			return Convert.ToInt64(mMillimeters, provider);
		}

		ulong IConvertible.ToUInt64(IFormatProvider provider)
		{
			return Convert.ToUInt64(mMillimeters, provider);
		}

		float IConvertible.ToSingle(IFormatProvider provider)
		{
			return (float)mMillimeters;
		}

		double IConvertible.ToDouble(IFormatProvider provider)
		{
			return mMillimeters;
		}

		decimal IConvertible.ToDecimal(IFormatProvider provider)
		{
			return Convert.ToDecimal(mMillimeters, provider);
		}

		DateTime IConvertible.ToDateTime(IFormatProvider provider)
		{
			return Convert.ToDateTime(mMillimeters, provider);
		}

		string IConvertible.ToString(IFormatProvider provider)
		{
			return mMillimeters.ToString("0.###", provider);
		}

		object IConvertible.ToType(Type conversionType, IFormatProvider provider)
		{
			return conversionType == typeof(Length) ? this : Convert.ChangeType(mMillimeters, conversionType, provider);
		}

		/// <summary>
		/// Millimetres in the current culture, up to three decimals.
		/// </summary>
		public override string ToString()
		{
			return mMillimeters.ToString("0.###", CultureInfo.CurrentCulture);
		}

		public string ToString(IUnitsProvider unitsProvider)
		{
			if (unitsProvider == null)
			{
				return ToString();
			}
			return ToString(unitsProvider.Units, unitsProvider.ImperialPrecision);
		}

		/// <summary>
		/// Metric gives millimetres; imperial gives feet and inches to 1/precision of an inch.
		/// </summary>
		public string ToString(UnitsOfMeasurement units, int precision)
		{
			return units == UnitsOfMeasurement.Imperial ? GetFeetAndInches(precision) : ToString();
		}

		/// <summary>
		/// The number format (a leading "M" marks it as the metric format) applies to metric
		/// millimetres; imperial lengths are shown as feet and inches.
		/// </summary>
		public string ToString(IUnitsProvider unitsProvider, string format)
		{
			return ToString(unitsProvider, format, CultureInfo.CurrentCulture);
		}

		public string ToString(IUnitsProvider unitsProvider, string format, IFormatProvider formatProvider)
		{
			if (unitsProvider != null && unitsProvider.Units == UnitsOfMeasurement.Imperial)
			{
				return GetFeetAndInches(unitsProvider.ImperialPrecision);
			}
			string numberFormat = format != null && format.StartsWith("M") ? format.Substring(1) : format;
			return mMillimeters.ToString(numberFormat, formatProvider);
		}

		/// <summary>
		/// Feet and inches rounded to the nearest 1/denominator inch with the fraction reduced,
		/// e.g. 1'-3 1/2", 3/8", 2'-0". A denominator below 1 means sixteenths.
		/// </summary>
		public string GetFeetAndInches(int denominator)
		{
			if (denominator < 1)
			{
				denominator = DefaultImperialPrecision;
			}
			long parts = (long)Math.Round(Math.Abs(Inches) * denominator, MidpointRounding.AwayFromZero);
			long wholeInches = parts / denominator;
			long numerator = parts % denominator;
			long feet = wholeInches / 12;
			long inches = wholeInches % 12;
			int reducedDenominator = denominator;
			while (numerator > 0 && numerator % 2 == 0 && reducedDenominator % 2 == 0)
			{
				numerator /= 2;
				reducedDenominator /= 2;
			}

			string inchText;
			if (numerator == 0)
			{
				inchText = inches.ToString(CultureInfo.InvariantCulture);
			}
			else if (inches == 0 && feet == 0)
			{
				inchText = numerator + "/" + reducedDenominator;
			}
			else
			{
				inchText = inches + " " + numerator + "/" + reducedDenominator;
			}
			string text = feet > 0 ? feet + "'-" + inchText + "\"" : inchText + "\"";
			return parts > 0 && mMillimeters < 0 ? "-" + text : text;
		}

		public static bool TryParse(string text, IUnitsProvider unitsProvider, out Length length)
		{
			UnitsOfMeasurement units = unitsProvider != null ? unitsProvider.Units : UnitsOfMeasurement.Metric;
			return TryParse(text, units, out length);
		}

		/// <summary>
		/// Metric text is a number of millimetres (an "mm" suffix is allowed). Imperial text is feet
		/// and inches as GetFeetAndInches writes them, or a plain number of inches; an "mm" suffix
		/// reads the number as millimetres.
		/// </summary>
		public static bool TryParse(string text, UnitsOfMeasurement units, out Length length)
		{
			length = Zero;
			if (text == null)
			{
				return false;
			}
			string trimmed = text.Trim();
			bool negative = trimmed.StartsWith("-");
			if (negative)
			{
				trimmed = trimmed.Substring(1).TrimStart();
			}
			double value;
			if (trimmed.EndsWith("mm", StringComparison.OrdinalIgnoreCase))
			{
				if (!double.TryParse(trimmed.Substring(0, trimmed.Length - 2).Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out value))
				{
					return false;
				}
			}
			else if (units == UnitsOfMeasurement.Imperial)
			{
				if (!TryParseInches(trimmed, out value))
				{
					return false;
				}
				value *= MillimetersPerInch;
			}
			else if (!double.TryParse(trimmed, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
			{
				return false;
			}
			length = new Length(negative ? -value : value);
			return true;
		}

		private static bool TryParseInches(string text, out double inches)
		{
			inches = 0.0;
			Match match = mImperialPattern.Match(text.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, "."));
			if (text.Length == 0 || !match.Success)
			{
				return false;
			}
			Group feet = match.Groups["ft"];
			Group whole = match.Groups["in"];
			Group numerator = match.Groups["num"];
			if (!feet.Success && !whole.Success && !numerator.Success)
			{
				return false;
			}
			if (feet.Success)
			{
				inches += 12.0 * double.Parse(feet.Value, CultureInfo.InvariantCulture);
			}
			if (whole.Success)
			{
				inches += double.Parse(whole.Value, CultureInfo.InvariantCulture);
			}
			if (numerator.Success)
			{
				double denominator = double.Parse(match.Groups["den"].Value, CultureInfo.InvariantCulture);
				if (denominator == 0.0)
				{
					return false;
				}
				inches += double.Parse(numerator.Value, CultureInfo.InvariantCulture) / denominator;
			}
			return true;
		}
	}
}
