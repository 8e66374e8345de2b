/*
 * Shows a string array as an empty text cell in a property grid and leaves expansion into elements
 * to ArrayConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace TALLENEX.Applications.Cam.Controls
{
    class StringArrayConverter : ArrayConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (destType == typeof(string) && value is string[])
            {
                return string.Empty;
            }
            // Any other target type or value is left to ArrayConverter.
            return base.ConvertTo(context, culture, value, destType);
        }
    }
}
