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
		private double _millimetersSquared;

		public Area(double millimetersSquared)
		{
			_millimetersSquared = millimetersSquared;
		}

		public double MillimetersSquared
		{
			get { return _millimetersSquared; }
		}

		public double MetersSquared
		{
			get { return _millimetersSquared / 1.0e6; }
		}

		public static explicit operator Area(double millimetersSquared)
		{
			return new Area(millimetersSquared);
		}

		public static explicit operator double(Area area)
		{
			return area._millimetersSquared;
		}

		public int CompareTo(object obj)
		{
			return obj is Area ? _millimetersSquared.CompareTo(((Area)obj)._millimetersSquared) : 1;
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
				return unitsOfArea == UnitsOfArea.Metres
					? UnitText.Format(_millimetersSquared / (144.0 * inch * inch), "ft²")
					: UnitText.Format(_millimetersSquared / (inch * inch), "in²");
			}
			return unitsOfArea == UnitsOfArea.Metres ? UnitText.Format(MetersSquared, "m²") : UnitText.Format(_millimetersSquared, "mm²");
		}
	}

	/// <summary>
	/// A volume held in cubic millimetres.
	/// </summary>
	[Serializable]
	public struct Volume : IUnit, IComparable
	{
		private double _millimetersCubed;

		public Volume(double millimetersCubed)
		{
			_millimetersCubed = millimetersCubed;
		}

		public double MillimetersCubed
		{
			get { return _millimetersCubed; }
		}

		public double MetersCubed
		{
			get { return _millimetersCubed / 1.0e9; }
		}

		public static explicit operator Volume(double millimetersCubed)
		{
			return new Volume(millimetersCubed);
		}

		public static explicit operator double(Volume volume)
		{
			return volume._millimetersCubed;
		}

		public int CompareTo(object obj)
		{
			return obj is Volume ? _millimetersCubed.CompareTo(((Volume)obj)._millimetersCubed) : 1;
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
				return unitsOfVolume == UnitsOfVolume.Metres
					? UnitText.Format(_millimetersCubed / (1728.0 * inch * inch * inch), "ft³")
					: UnitText.Format(_millimetersCubed / (inch * inch * inch), "in³");
			}
			return unitsOfVolume == UnitsOfVolume.Metres ? UnitText.Format(MetersCubed, "m³") : UnitText.Format(_millimetersCubed, "mm³");
		}
	}

	/// <summary>
	/// A mass held in kilograms.
	/// </summary>
	[Serializable]
	public struct Mass : IUnit, IComparable
	{
		public const double KilogramsPerPound = 0.45359237;

		private double _kilograms;

		public Mass(double kilograms)
		{
			_kilograms = kilograms;
		}

		public double Kilograms
		{
			get { return _kilograms; }
		}

		public static explicit operator Mass(double kilograms)
		{
			return new Mass(kilograms);
		}

		public static explicit operator double(Mass mass)
		{
			return mass._kilograms;
		}

		public int CompareTo(object obj)
		{
			return obj is Mass ? _kilograms.CompareTo(((Mass)obj)._kilograms) : 1;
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
					return UnitText.Format(_kilograms / 1000.0, "t");
				case UnitsOfMass.Pounds:
					return UnitText.Format(_kilograms / KilogramsPerPound, "lb");
				case UnitsOfMass.ShortTons:
					return UnitText.Format(_kilograms / (2000.0 * KilogramsPerPound), "short tn");
				case UnitsOfMass.LongTons:
					return UnitText.Format(_kilograms / (2240.0 * KilogramsPerPound), "long tn");
				default:
					return UnitText.Format(_kilograms, "kg");
			}
		}
	}

	internal static class UnitText
	{
		internal static string Format(double value, string symbol)
		{
			return value.ToString("0.###", CultureInfo.CurrentCulture) + " " + symbol;
		}
	}
}
