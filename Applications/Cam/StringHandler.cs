/*
 * Turns resource keys and enum values into localised display text read from CamViewerStrings. The
 * type converter hands each enum value to CamStringHandler, which builds a key from the value's
 * name plus Caption. It returns the resource text, or the key in square brackets when the lookup
 * fails.
 */
using System;
using System.Globalization;
using TALLENEX.Shared.StruCad;

namespace TALLENEX.Applications.Cam
{
    public class CamLocalizedEnumTypeConverter : LocalizedEnumTypeConverter
    {
        public CamLocalizedEnumTypeConverter(Type type) : base(type)
        {
        }

        public override string GetString(object value)
        {
            return CamStringHandler.GetLocalisedEnumValue(value);
        }
    }

    /// <summary>
    /// Defines a means to get the localised structural type enumeration values to be displayed in the property grid.
    /// </summary>
    public class CamStringHandler
    {
        /// <summary>
        /// Null unless assigned; ResourceManager then looks strings up for the current UI culture.
        /// </summary>
        static CultureInfo mCulture;

        public static string GetString(string stringKey)
        {
            string getValue = string.Empty;

            try
            {
                getValue = CamViewerStrings.ResourceManager.GetString(stringKey, mCulture);

                if (getValue == null)
                    return "[" + stringKey + "]"; 
            }
            catch
            {
                return "[" + stringKey + "]";
            }
            return getValue;
        }

        public static string GetLocalisedEnumValue(object enumValue)
        {
            // For example, a value named PopMark gives the key PopMarkCaption.
            string stringKey = string.Format("{0}Caption", enumValue);
            return GetString(stringKey);
        }

    }
}
