/*
 * Unwraps grid cells to their values, then orders them in three steps: empty before non-empty,
 * same-typed non-string comparables by their own CompareTo, and everything else as current-culture
 * text through NaturalCompare.
 */
using System;
using System.Collections;
using System.Globalization;
using Infragistics.Win.UltraWinGrid;

namespace TALLENEX.Shared.Controls
{
    /// <summary>
    /// Sort comparer of grid columns: empty cells first, values of one comparable type by their
    /// own order, and text in natural order (embedded numbers compared as numbers, so "B2"
    /// comes before "B10").
    /// </summary>
    public class GridColumnSorter : IComparer
    {
        public int Compare(object x, object y)
        {
            object a = CellValue(x);
            object b = CellValue(y);
            bool aEmpty = a == null || a is DBNull;
            bool bEmpty = b == null || b is DBNull;
            if (aEmpty || bEmpty)
            {
                // Null and DBNull count as equal to each other, so two empty cells compare as 0.
                return aEmpty == bEmpty ? 0 : (aEmpty ? -1 : 1);
            }
            if (a.GetType() == b.GetType() && !(a is string) && a is IComparable)
            {
                return ((IComparable)a).CompareTo(b);
            }
            // Mixed types, such as an int against a double, fall through to text, so 5 and 10.5
            // are compared as the strings "5" and "10.5", and the digit run 5 is shorter than 10,
            // so 5 comes first.
            return NaturalCompare(Convert.ToString(a, CultureInfo.CurrentCulture), Convert.ToString(b, CultureInfo.CurrentCulture));
        }

        private static object CellValue(object item)
        {
            UltraGridCell cell = item as UltraGridCell;
            return cell != null ? cell.Value : item;
        }

        internal static int NaturalCompare(string a, string b)
        {
            int i = 0;
            int j = 0;
            while (i < a.Length && j < b.Length)
            {
                if (char.IsDigit(a[i]) && char.IsDigit(b[j]))
                {
                    int startA = i;
                    int startB = j;
                    while (i < a.Length && char.IsDigit(a[i]))
                    {
                        i++;
                    }
                    while (j < b.Length && char.IsDigit(b[j]))
                    {
                        j++;
                    }
                    // Leading zeros are trimmed, and the shorter digit run is the smaller number,
                    // so "007" equals "7" and "10" sorts after "9" without any parsing, which also
                    // avoids overflow on long runs.
                    string numberA = a.Substring(startA, i - startA).TrimStart('0');
                    string numberB = b.Substring(startB, j - startB).TrimStart('0');
                    int result = numberA.Length != numberB.Length ? numberA.Length.CompareTo(numberB.Length) : string.CompareOrdinal(numberA, numberB);
                    if (result != 0)
                    {
                        return result;
                    }
                }
                else
                {
                    // A digit against a non-digit, or two non-digits, is compared one character at
                    // a time, ignoring case.
                    int result = string.Compare(a[i].ToString(), b[j].ToString(), StringComparison.CurrentCultureIgnoreCase);
                    if (result != 0)
                    {
                        return result;
                    }
                    i++;
                    j++;
                }
            }
            // When one string runs out first it sorts first: "B2" against "B2a" leaves 0 and 1
            // characters, giving -1.
            return (a.Length - i).CompareTo(b.Length - j);
        }
    }
}
