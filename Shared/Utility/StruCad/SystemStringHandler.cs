using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace TALLENEX.Shared.StruCad
{
	/// <summary>
	/// Reads the shared strings by key.
	/// </summary>
	public static class SystemStringHandler
	{
		public static bool StringExists(string stringKey)
		{
			return !string.IsNullOrEmpty(stringKey) && StruCadSystemStrings.ResourceManager.GetString(stringKey, StruCadSystemStrings.Culture) != null;
		}

		/// <summary>
		/// A missing key returns the key in brackets, so untranslated text shows in the interface.
		/// </summary>
		public static string GetString(string stringKey)
		{
			string value = string.IsNullOrEmpty(stringKey) ? null : StruCadSystemStrings.ResourceManager.GetString(stringKey, StruCadSystemStrings.Culture);
			return value ?? "[" + stringKey + "]";
		}

		/// <summary>
		/// The text of an enum value is the string "{value}Caption"; without one, the value's name
		/// split into words (SquareHollowSection gives "Square hollow section").
		/// </summary>
		public static string GetLocalisedEnumValue(this object enumValue)
		{
			if (enumValue == null)
			{
				return string.Empty;
			}
			string key = string.Format(CultureInfo.InvariantCulture, "{0}Caption", enumValue);
			if (StringExists(key))
			{
				return GetString(key);
			}
			string name = enumValue.ToString();
			string spaced = Regex.Replace(name, @"(?<=[a-z0-9])(?=[A-Z])|(?<=[A-Z])(?=[A-Z][a-z])", " ").Replace('_', ' ');
			return spaced.Length > 1 ? spaced.Substring(0, 1) + spaced.Substring(1).ToLowerInvariant() : spaced;
		}

		/// <summary>
		/// The value of the enum type whose text is the given text; null when none is.
		/// </summary>
		public static object ParseLocalisedEnumValue(Type enumType, string text)
		{
			foreach (object value in Enum.GetValues(enumType))
			{
				if (string.Equals(GetLocalisedEnumValue(value), text, StringComparison.CurrentCultureIgnoreCase))
				{
					return value;
				}
			}
			return null;
		}
	}
}
