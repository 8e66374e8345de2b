using System;
using System.ComponentModel;
using System.Globalization;

namespace TALLENEX.Shared.Utility
{
	/// <summary>
	/// Shows and reads a <see cref="Length"/> in a property grid, in the units of the object being
	/// edited when it is an <see cref="IUnitsProvider"/>. Without one, lengths show in millimetres
	/// and typed text is read as millimetres, or as feet and inches where it is written so.
	/// </summary>
	public class LengthConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string text = value as string;
			if (text != null)
			{
				IUnitsProvider unitsProvider = UnitsProviderOf(context);
				Length length;
				if (Length.TryParse(text, unitsProvider, out length) ||
					(unitsProvider == null && Length.TryParse(text, UnitsOfMeasurement.Imperial, out length)))
				{
					return length;
				}
				throw new FormatException("Not a length: " + text);
			}
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is Length)
			{
				return ((Length)value).ToString(UnitsProviderOf(context));
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		private static IUnitsProvider UnitsProviderOf(ITypeDescriptorContext context)
		{
			return context == null ? null : context.Instance as IUnitsProvider;
		}
	}
}
