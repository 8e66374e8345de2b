namespace TALLENEX.Shared.Utility
{
	/// <summary>
	/// Unit system of lengths; mm and Millimetres are other names of Metric.
	/// </summary>
	public enum UnitsOfMeasurement
	{
		Metric = 0,
		Imperial = 1,
		mm = Metric,
		Millimetres = Metric
	}

	/// <summary>
	/// Area unit: the small or large unit of the current system (mm² / m² metric, in² / ft² imperial).
	/// </summary>
	public enum UnitsOfArea
	{
		Millimetres = 0,
		Metres = 1
	}

	/// <summary>
	/// Volume unit: the small or large unit of the current system (mm³ / m³ metric, in³ / ft³ imperial).
	/// </summary>
	public enum UnitsOfVolume
	{
		Millimetres = 0,
		Metres = 1
	}

	/// <summary>
	/// Unit of lengths raised to a power other than 1, 2 or 3.
	/// </summary>
	public enum UnitsOfNthPower
	{
		Millimetres = 0,
		Metres = 1
	}

	public enum UnitsOfMass
	{
		Kilograms = 0,
		MetricTons = 1,
		Pounds = 2,
		ShortTons = 3,
		LongTons = 4
	}

	/// <summary>
	/// Denominators offered for imperial fractions; the value is the denominator.
	/// </summary>
	public enum ImperialDenominators
	{
		Halves = 2,
		Quarters = 4,
		Eighths = 8,
		Sixteenths = 16,
		ThirtySeconds = 32,
		SixtyFourths = 64
	}

	/// <summary>
	/// How grids and editors show imperial lengths.
	/// </summary>
	public enum InchDisplayStyle
	{
		FeetInches = 0,
		FullInches,
		Decimal,
		FractionRepresentation,
		InchMultiplier16ths,
		DashedOneThirdAndTwoThirds,
		NoPostSymbol,
		mmInDecimal
	}

	/// <summary>
	/// Marks the unit value types (Length, Area, Volume, Mass).
	/// </summary>
	public interface IUnit
	{
	}

	/// <summary>
	/// Supplies the units that values are shown and entered in.
	/// </summary>
	public interface IUnitsProvider
	{
		UnitsOfMeasurement Units { get; }
		UnitsOfMass UnitsOfMass { get; }
		UnitsOfArea UnitsOfArea { get; }
		UnitsOfVolume UnitsOfVolume { get; }
		UnitsOfNthPower UnitsOfNthPower { get; }

		/// <summary>
		/// Denominator of imperial fractions, e.g. 16 for sixteenths of an inch.
		/// </summary>
		int ImperialPrecision { get; }

		InchDisplayStyle InchesDisplayStyle { get; }
	}
}
