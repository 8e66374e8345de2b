/*
 * Pairs a property name with its order number so an ArrayList can sort the pairs: a lower order
 * comes first, and an equal order falls back to string.Compare on the names.
 */
using System;

namespace TALLENEX.Applications.Cam.Controls
{
    public class PropertyOrderPair : IComparable
    {
        private int _order;
        private string _name;

        public string Name { get { return _name; } }

        public PropertyOrderPair(string name, int order)
        {
            _order = order;
            _name = name;
        }

        /// <summary>
        /// obj is cast without a check, so null or any other type throws; for example, order 1
        /// against order 3 returns -1, so 1 sorts first.
        /// </summary>
        public int CompareTo(object obj)
        {
            int compareOrder = ((PropertyOrderPair)obj)._order;
            if (compareOrder == _order) // alphabetical if same order
            {
                string compareName = ((PropertyOrderPair)obj)._name;
                return string.Compare(_name, compareName);
            }
            else if (compareOrder > _order)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }
    }
}
