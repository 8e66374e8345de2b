/*
 * Works as a type converter that lets a property grid expand an object and list its properties in
 * PropertyOrder order. GetPropertiesSupported returns true so the grid asks GetProperties for the
 * child rows. GetProperties reads each descriptor's order, sorts name and order pairs with
 * PropertyOrderPair, and then reorders the descriptor collection by the sorted names.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;

namespace TALLENEX.Applications.Cam.Controls
{
    public class PropertySorter : ExpandableObjectConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(value, attributes);

            // simulate an alphabetical sort if no PropertyOrder attribute is used
            ArrayList orderedProperties = new ArrayList();
            foreach (PropertyDescriptor pd in pdc)
            {
                Attribute attribute = pd.Attributes[typeof(PropertyOrderAttribute)];
                if (attribute != null)
                {
                    PropertyOrderAttribute poa = (PropertyOrderAttribute)attribute;
                    orderedProperties.Add(new PropertyOrderPair(pd.Name, poa.Order));
                }
                else
                {
                    // A property without the attribute gets order 0, so it sorts before any
                    // property with order 1 or more, alphabetically among the others with 0.
                    orderedProperties.Add(new PropertyOrderPair(pd.Name, 0));
                }
            }
            orderedProperties.Sort();

            ArrayList propertyNames = new ArrayList();
            foreach (PropertyOrderPair pop in orderedProperties)
            {
                propertyNames.Add(pop.Name);
            }
            // Reorders the descriptor collection to follow the sorted name list and returns it.
            return pdc.Sort((string[])propertyNames.ToArray(typeof(string)));
        }
    }
}
