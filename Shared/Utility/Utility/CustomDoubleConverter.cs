using System;
using System.ComponentModel;
using System.Globalization;

namespace TALLENEX.Shared.Utility
{
	/// <summary>
	/// Shows doubles in the property grid to at most three decimals instead of full precision.
	/// </summary>
	public class CustomDoubleConverter : DoubleConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is double)
			{
				return ((double)value).ToString("0.###", culture ?? CultureInfo.CurrentCulture);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
