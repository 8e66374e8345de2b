// Stand-in for the control suite's grid row filters (outside code not available here): per-column conditions that hide
// the rows they reject.
using System.Runtime.Serialization;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// The library has more operators, such as StartsWith and Contains. Only these exist in this
    /// stub.
    /// </summary>
    public enum FilterComparisionOperator { Equals, NotEquals, DoesNotEqual, LessThan, LessThanOrEqualTo, GreaterThan, GreaterThanOrEqualTo, Like }

    /// <summary>
    /// Only And exists here, so Accepts takes the All branch for every defined value. The library
    /// also offers Or.
    /// </summary>
    public enum FilterLogicalOperator { And }

    [Flags]
    public enum FilterOperatorDropDownItems { NotEquals = 1, LessThan = 2, LessThanOrEqualTo = 4, GreaterThan = 8, GreaterThanOrEqualTo = 16, Like = 32 }

    public class ColumnFiltersCollection : IEnumerable<ColumnFilter>
    {
        private readonly UltraGridBand _band;
        private readonly Dictionary<UltraGridColumn, ColumnFilter> _filters = new Dictionary<UltraGridColumn, ColumnFilter>();

        internal ColumnFiltersCollection(UltraGridBand band)
        {
            _band = band;
        }

        public ColumnFilter this[UltraGridColumn column]
        {
            get
            {
                if (!_filters.TryGetValue(column, out ColumnFilter filter))
                {
                    filter = new ColumnFilter(column);
                    _filters[column] = filter;
                }
                return filter;
            }
        }

        public IEnumerator<ColumnFilter> GetEnumerator() => _band.Columns.Select(c => this[c]).ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ColumnFilter
    {
        internal ColumnFilter(UltraGridColumn column)
        {
            Column = column;
            FilterConditions = new FilterConditionsCollection(this);
        }

        public UltraGridColumn Column { get; }
        public FilterConditionsCollection FilterConditions { get; }
        public FilterLogicalOperator LogicalOperator { get; set; }

        public void ClearFilterConditions() => FilterConditions.Clear();

        internal bool Accepts(UltraGridRow row)
        {
            if (FilterConditions.Count == 0)
            {
                return true;
            }
            return LogicalOperator == FilterLogicalOperator.And
                ? FilterConditions.All(c => c.MeetsCriteria(row))
                : FilterConditions.Any(c => c.MeetsCriteria(row));
        }
    }

    public class FilterConditionsCollection : IEnumerable<FilterCondition>
    {
        private readonly List<FilterCondition> _items = new List<FilterCondition>();
        private readonly ColumnFilter _filter;

        internal FilterConditionsCollection(ColumnFilter filter)
        {
            _filter = filter;
        }

        public int Count => _items.Count;
        public FilterCondition this[int index] => _items[index];

        public int Add(FilterCondition condition)
        {
            condition.Column = _filter.Column;
            _items.Add(condition);
            return _items.Count - 1;
        }

        public int Add(FilterComparisionOperator comparisionOperator, object compareValue) => Add(new FilterCondition(_filter.Column, comparisionOperator, compareValue));

        public void Remove(FilterCondition condition) => _items.Remove(condition);

        public void Clear() => _items.Clear();

        public IEnumerator<FilterCondition> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    [Serializable]
    public class FilterCondition : ISerializable
    {
        public FilterCondition()
        {
        }

        public FilterCondition(UltraGridColumn column, FilterComparisionOperator comparisionOperator, object compareValue)
        {
            Column = column;
            ComparisionOperator = comparisionOperator;
            CompareValue = compareValue;
        }

        protected FilterCondition(SerializationInfo info, StreamingContext context)
        {
            ComparisionOperator = (FilterComparisionOperator)info.GetInt32("Operator");
            CompareValue = info.GetValue("Value", typeof(object));
        }

        /// <summary>The compare value standing for "empty cell".</summary>
        public class BlanksClass
        {
            private BlanksClass()
            {
            }

            public static readonly BlanksClass Value = new BlanksClass();
        }

        public UltraGridColumn Column { get; internal set; }
        public FilterComparisionOperator ComparisionOperator { get; set; }
        public object CompareValue { get; set; }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Operator", (int)ComparisionOperator);
            info.AddValue("Value", CompareValue);
        }

        /// <summary>Compares the row's cell value with the compare value.</summary>
        public virtual bool MeetsCriteria(UltraGridRow row)
        {
            object value = row.Cells[Column].Value;
            // Here Like cuts the outer asterisks off the compare text and finds what is left
            // anywhere in the cell text, ignoring case. The library matches it as a wildcard
            // pattern instead, so an inner * is a literal character here but a wildcard there.
            if (ComparisionOperator == FilterComparisionOperator.Like)
            {
                return (row.Cells[Column].Text ?? string.Empty).IndexOf(Convert.ToString(CompareValue).Trim('*'), StringComparison.CurrentCultureIgnoreCase) >= 0;
            }
            int order;
            try
            {
                order = value is IComparable comparable && CompareValue != null && value.GetType() == CompareValue.GetType()
                    ? comparable.CompareTo(CompareValue)
                    : string.Compare(row.Cells[Column].Text, Convert.ToString(CompareValue), StringComparison.CurrentCultureIgnoreCase);
            }
            catch (ArgumentException)
            {
                order = string.Compare(Convert.ToString(value), Convert.ToString(CompareValue), StringComparison.CurrentCultureIgnoreCase);
            }
            switch (ComparisionOperator)
            {
                case FilterComparisionOperator.Equals:
                    return order == 0;
                case FilterComparisionOperator.LessThan:
                    return order < 0;
                case FilterComparisionOperator.LessThanOrEqualTo:
                    return order <= 0;
                case FilterComparisionOperator.GreaterThan:
                    return order > 0;
                case FilterComparisionOperator.GreaterThanOrEqualTo:
                    return order >= 0;
                default:
                    return order != 0;
            }
        }
    }

    /// <summary>A named operand offered in a column's filter list.</summary>
    public class SpecialFilterOperand
    {
        public SpecialFilterOperand(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
