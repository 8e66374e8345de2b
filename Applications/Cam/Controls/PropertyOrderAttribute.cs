/*
 * Marks a property with an integer position that PropertySorter reads to order grid rows; lower
 * numbers come first and equal numbers sort by name.
 */
using System;

namespace TALLENEX.Applications.Cam.Controls
{
    /// <summary>
    /// Attribute for specially ordering grid properties
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class PropertyOrderAttribute : Attribute
    {
        private int _order;

        public PropertyOrderAttribute(int order)
        {
            _order = order;
        }

        public int Order { get { return _order; } }
    }
}
