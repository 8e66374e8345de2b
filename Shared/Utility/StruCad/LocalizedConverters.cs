/*
 * Maps enum values and booleans to localised text for property grids and back again. Enum text
 * comes from GetString, and parsing searches every value of the enum for one whose text matches,
 * so display and parsing stay in step. Booleans use the shared Yes and No captions. Any value or
 * text these converters do not recognise goes to the EnumConverter or BooleanConverter base class.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace TALLENEX.Shared.StruCad
{
	/// <summary>
	/// Shows enum values by their localised text and reads them back from it.
	/// </summary>
	public class LocalizedEnumTypeConverter : EnumConverter
	{
		public LocalizedEnumTypeConverter(Type type) : base(type)
		{
		}

		/// <summary>
		/// The text of one value.
		/// </summary>
		public virtual string GetString(object value)
		{
			// ConvertTo and ConvertFrom both go through this method, so an override changes
			// display and parsing together.
			return SystemStringHandler.GetLocalisedEnumValue(value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// Only instances of this converter's enum type become localised text; other values and
			// destination types get the base handling.
			if (destinationType == typeof(string) && value != null && EnumType.IsInstanceOfType(value))
			{
				return GetString(value);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string text = value as string;
			if (text != null)
			{
				// Exact, case-sensitive match; if two values share a text, the first in
				// Enum.GetValues order wins.
				foreach (object enumValue in Enum.GetValues(EnumType))
				{
					if (GetString(enumValue) == text)
					{
						return enumValue;
					}
				}
			}
			return base.ConvertFrom(context, culture, value);
		}
	}

	/// <summary>
	/// Shows booleans as the localised Yes and No.
	/// </summary>
	public class YesNoLocalizedBooleanTypeConverter : BooleanConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is bool)
			{
				return (bool)value ? StruCadSystemStrings.YesCaption : StruCadSystemStrings.NoCaption;
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string text = value as string;
			// Exact comparison with the current captions; other strings, such as "True", are left
			// to BooleanConverter.
			if (text == StruCadSystemStrings.YesCaption)
			{
				return true;
			}
			if (text == StruCadSystemStrings.NoCaption)
			{
				return false;
			}
			return base.ConvertFrom(context, culture, value);
		}
	}
}
