/*
 * Area, Volume and Mass are value types that each hold one double in a base unit (square
 * millimetres, cubic millimetres, kilograms), cast explicitly to and from that double, and compare
 * by it. Their ToString overloads divide the stored value by a unit factor and pass the result to
 * UnitText.Format, which adds the symbol. The parameterless ToString shows the base unit.
 */
using System;
using System.Globalization;

namespace TALLENEX.Shared.Utility
{
	/// <summary>
	/// An area held in square millimetres.
	/// </summary>
	[Serializable]
	public struct Area : IUnit, IComparable
	{
		private double mMillimetersSquared;

		public Area(double millimetersSquared)
		{
			mMillimetersSquared = millimetersSquared;
		}

		public double MillimetersSquared
		{
			get { return mMillimetersSquared; }
		}

		public double MetersSquared
		{
			// One square metre is 1,000 × 1,000 square millimetres.
			get { return mMillimetersSquared / 1.0e6; }
		}

		public static explicit operator Area(double millimetersSquared)
		{
			return new Area(millimetersSquared);
		}

		public static explicit operator double(Area area)
		{
			return area.mMillimetersSquared;
		}

		/// <summary>
		/// Any object that is not an Area, null included, gives 1, so it counts as smaller than
		/// this one.
		/// </summary>
		public int CompareTo(object obj)
		{
			return obj is Area ? mMillimetersSquared.CompareTo(((Area)obj).mMillimetersSquared) : 1;
		}

		public override string ToString()
		{
			return ToString(UnitsOfMeasurement.Metric, UnitsOfArea.Millimetres);
		}

		/// <summary>
		/// The value in the small or large area unit of the given system, with its symbol.
		/// </summary>
		public string ToString(UnitsOfMeasurement units, UnitsOfArea unitsOfArea)
		{
			double inch = Length.MillimetersPerInch;
			if (units == UnitsOfMeasurement.Imperial)
			{
				// A square foot is 12 × 12 = 144 square inches, hence the factor;
				// UnitsOfArea.Metres here selects the large imperial unit.
				return unitsOfArea == UnitsOfArea.Metres
					? UnitText.Format(mMillimetersSquared / (144.0 * inch * inch), "ft²")
					: UnitText.Format(mMillimetersSquared / (inch * inch), "in²");
			}
			// For example, 2,500,000 mm² with Metres shows as "2.5 m²".
			return unitsOfArea == UnitsOfArea.Metres ? UnitText.Format(MetersSquared, "m²") : UnitText.Format(mMillimetersSquared, "mm²");
		}
	}

	/// <summary>
	/// A volume held in cubic millimetres.
	/// </summary>
	[Serializable]
	public struct Volume : IUnit, IComparable
	{
		private double mMillimetersCubed;

		public Volume(double millimetersCubed)
		{
			mMillimetersCubed = millimetersCubed;
		}

		public double MillimetersCubed
		{
			get { return mMillimetersCubed; }
		}

		public double MetersCubed
		{
			get { return mMillimetersCubed / 1.0e9; }
		}

		public static explicit operator Volume(double millimetersCubed)
		{
			return new Volume(millimetersCubed);
		}

		public static explicit operator double(Volume volume)
		{
			return volume.mMillimetersCubed;
		}

		public int CompareTo(object obj)
		{
			// Same rule as Area: any object that is not a Volume, null included, gives 1.
			return obj is Volume ? mMillimetersCubed.CompareTo(((Volume)obj).mMillimetersCubed) : 1;
		}

		public override string ToString()
		{
			return ToString(UnitsOfMeasurement.Metric, UnitsOfVolume.Millimetres);
		}

		public string ToString(UnitsOfMeasurement units, UnitsOfVolume unitsOfVolume)
		{
			double inch = Length.MillimetersPerInch;
			if (units == UnitsOfMeasurement.Imperial)
			{
				// A cubic foot is 12³ = 1728 cubic inches.
				return unitsOfVolume == UnitsOfVolume.Metres
					? UnitText.Format(mMillimetersCubed / (1728.0 * inch * inch * inch), "ft³")
					: UnitText.Format(mMillimetersCubed / (inch * inch * inch), "in³");
			}
			return unitsOfVolume == UnitsOfVolume.Metres ? UnitText.Format(MetersCubed, "m³") : UnitText.Format(mMillimetersCubed, "mm³");
		}
	}

	/// <summary>
	/// A mass held in kilograms.
	/// </summary>
	[Serializable]
	public struct Mass : IUnit, IComparable
	{
		/// <summary>
		/// Every pound and ton output of Mass divides by a multiple of this factor.
		/// </summary>
		public const double KilogramsPerPound = 0.45359237;

		private double mKilograms;

		public Mass(double kilograms)
		{
			mKilograms = kilograms;
		}

		public double Kilograms
		{
			get { return mKilograms; }
		}

		public static explicit operator Mass(double kilograms)
		{
			return new Mass(kilograms);
		}

		public static explicit operator double(Mass mass)
		{
			return mass.mKilograms;
		}

		public int CompareTo(object obj)
		{
			return obj is Mass ? mKilograms.CompareTo(((Mass)obj).mKilograms) : 1;
		}

		public override string ToString()
		{
			return ToString(UnitsOfMass.Kilograms);
		}

		public string ToString(UnitsOfMass unitsOfMass)
		{
			switch (unitsOfMass)
			{
				case UnitsOfMass.MetricTons:
					return UnitText.Format(mKilograms / 1000.0, "t");
				case UnitsOfMass.Pounds:
					return UnitText.Format(mKilograms / KilogramsPerPound, "lb");
				// Short and long tons are 2000 and 2240 pounds; for example, 1016.0469088 kg =
				// 2240 × 0.45359237 kg shows as "1 long tn".
				case UnitsOfMass.ShortTons:
					return UnitText.Format(mKilograms / (2000.0 * KilogramsPerPound), "short tn");
				case UnitsOfMass.LongTons:
					return UnitText.Format(mKilograms / (2240.0 * KilogramsPerPound), "long tn");
				// Kilograms and any value outside the enum fall here.
				default:
					return UnitText.Format(mKilograms, "kg");
			}
		}
	}

	internal static class UnitText
	{
		internal static string Format(double value, string symbol)
		{
			// Gives at most three decimals, rounded, with no trailing zeros and the current
			// culture's separator: 1.23456 gives "1.235" and 2.0 gives "2".
			return value.ToString("0.###", CultureInfo.CurrentCulture) + " " + symbol;
		}
	}
}
