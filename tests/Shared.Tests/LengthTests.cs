/*
 * Checks Length parsing and formatting in metric and imperial units, under the invariant culture
 * set in the constructor. Provider is a minimal IUnitsProvider whose Units and ImperialPrecision
 * the tests set; it gives fixed answers for the other unit kinds. The theories round-trip text
 * through TryParse and ToString, accept other spellings, and reject bad text.
 */
using System.Globalization;
using TALLENEX.Shared.Utility;
using Xunit;

// One test at a time: Mono crashed now and then when these tests ran side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TALLENEX.Shared.Tests
{
	public class LengthTests
	{
		private class Provider : IUnitsProvider
		{
			public UnitsOfMeasurement Units { get; set; }
			public int ImperialPrecision { get; set; }
			public UnitsOfMass UnitsOfMass { get { return UnitsOfMass.Kilograms; } }
			public UnitsOfArea UnitsOfArea { get { return UnitsOfArea.Millimetres; } }
			public UnitsOfVolume UnitsOfVolume { get { return UnitsOfVolume.Millimetres; } }
			public UnitsOfNthPower UnitsOfNthPower { get { return UnitsOfNthPower.Millimetres; } }
			public InchDisplayStyle InchesDisplayStyle { get { return InchDisplayStyle.FeetInches; } }
		}

		public LengthTests()
		{
			// xUnit creates a new instance for each test, so every test runs with the invariant
			// culture.
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		}

		// The spacing text of a pitch list ("count@spacing") is written with ToString(provider)
		// and read back with TryParse(text, provider, ...).
		[Theory]
		[InlineData(UnitsOfMeasurement.Metric, "75.5", 75.5)]
		[InlineData(UnitsOfMeasurement.Imperial, "3 1/2\"", 88.9)]
		[InlineData(UnitsOfMeasurement.Imperial, "1'-0\"", 304.8)]
		[InlineData(UnitsOfMeasurement.Imperial, "3/8\"", 9.525)]
		public void SpacingTextRoundTrips(UnitsOfMeasurement units, string text, double millimeters)
		{
			// A precision of 16 lets 3/8 inch format exactly and read back as 9.525 mm.
			Provider provider = new Provider { Units = units, ImperialPrecision = 16 };
			Length length;
			Assert.True(Length.TryParse(text, provider, out length));
			// Compared to six decimal places: 3 1/2 inches is 3.5 × 25.4 = 88.9 mm.
			Assert.Equal(millimeters, length.Millimeters, 6);
			Assert.Equal(text, length.ToString(provider));
		}

		[Fact]
		public void ImperialRoundsToTheDenominator()
		{
			// 100 mm is 3.937"; to the nearest sixteenth that is 3 15/16", to the nearest half 4".
			Length length = 100.0;
			Assert.Equal("3 15/16\"", length.ToString(UnitsOfMeasurement.Imperial, 16));
			Assert.Equal("4\"", length.ToString(UnitsOfMeasurement.Imperial, 2));
			// -393.7 mm is -15.5 inches, which in eighths is minus 1 foot 3 1/2 inches.
			Assert.Equal("-1'-3 1/2\"", ((Length)(-393.7)).GetFeetAndInches(8));
		}

		[Theory]
		[InlineData(UnitsOfMeasurement.Imperial, "1'3\"", 381.0)]
		[InlineData(UnitsOfMeasurement.Imperial, "2.5", 63.5)]
		[InlineData(UnitsOfMeasurement.Imperial, "40mm", 40.0)]
		[InlineData(UnitsOfMeasurement.Metric, "-12", -12.0)]
		public void ParsesOtherForms(UnitsOfMeasurement units, string text, double millimeters)
		{
			Length length;
			// Under imperial units a bare 2.5 reads as inches, 63.5 mm, while a mm suffix
			// overrides the units.
			Assert.True(Length.TryParse(text, units, out length));
			Assert.Equal(millimeters, length.Millimeters, 6);
		}

		[Theory]
		[InlineData(UnitsOfMeasurement.Metric, "")]
		[InlineData(UnitsOfMeasurement.Metric, "3 1/2\"")]
		[InlineData(UnitsOfMeasurement.Imperial, "1/0")]
		[InlineData(UnitsOfMeasurement.Imperial, "abc")]
		public void RejectsBadText(UnitsOfMeasurement units, string text)
		{
			Length length;
			// Inch text is refused under metric units, and a zero denominator fails instead of
			// dividing.
			Assert.False(Length.TryParse(text, units, out length));
		}
	}
}
