/*
 * Filters weld grid rows by length or number across paired 'Above' and 'Below' columns, and
 * supplies the custom filter dialog that sets up those filters. WeldPathFilterCondition converts
 * the typed compare text into a Length or Double once, in its constructor. For each row it then
 * tests the Above cell and, if that fails, the matching Below cell, so a row passes when either
 * side meets the condition. Length equality goes through LengthComparer with the grid's shared
 * tolerance, and number equality through a fixed 0.01 band. LengthFiltersDialog preloads its
 * condition rows to match a chosen operator button and gives the operand column an editor that
 * reads and shows lengths in the user's units.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using System.Runtime.Serialization;
using TALLENEX.Shared.StruCad;
using TALLENEX.Applications.StruWalker.Controls.Welding;
using TALLENEX.Shared.Utility;
using TALLENEX.Shared.Controls;
using System.Collections.Generic;
using TALLENEX.Shared.Geometry;

namespace TALLENEX.Applications.StruWalker.Controls
{
	[Serializable]
	public class WeldPathFilterCondition : FilterCondition, ISerializable
	{
		/// <summary>
		/// Wraps an existing grid condition, keeping its column and operator; the compare value
		/// stays as given unless the column type is Length or Double and the text parses.
		/// </summary>
		public WeldPathFilterCondition(FilterCondition condition, IUnitsProvider unitsProvider)
			: base(condition.Column, condition.ComparisionOperator, condition.CompareValue)
		{
			if (condition.CompareValue is String)
			{
				String compareString = condition.CompareValue as String;
				if (base.Column.DataType == typeof(Length))
				{
					Length compareValue = 0.0;
					// If the text does not parse in the user's units, CompareValue stays a string
					// and MeetsCriteria matches no values.
					if (Length.TryParse(compareString, unitsProvider, out compareValue))
					{
						base.CompareValue = compareValue;
					}
				}
				else if (base.Column.DataType == typeof(Double))
				{
					Double compareValue = 0.0;
					// Unlike the Length branch, this parse uses the current culture rather than
					// the units provider.
					if (Double.TryParse(compareString, out compareValue))
					{
						base.CompareValue = compareValue;
					}
				}
			}
		}//ctor

		public WeldPathFilterCondition(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }

		private bool MeetsCriteria(Object cellValue)
		{
			// A Blanks filter matches only empty cells.
			if (this.CompareValue == BlanksClass.Value)
				return (cellValue == DBNull.Value);

			if (base.Column.DataType == typeof(Length))
			{
				if (!(this.CompareValue is Length))
					return false;
				Length compValue = (Length)this.CompareValue; //value typed by user
				// The cast expects a Length in the cell; the row-level caller passes only
				// non-DBNull values.
				Length cellLength = (Length)cellValue; //value in cell

				switch (base.ComparisionOperator)
				{
					case FilterComparisionOperator.Equals:
						{
							// Equal means within the tolerance either way: if the tolerance is
							// 0.01 mm, a typed 100.00 mm matches cells from 99.99 to 100.01 mm.
							LengthComparer lengthComparer = new LengthComparer(AssemblyWeldGridControl.LengthEqualityTolerance);
							return lengthComparer.Equals(compValue, cellLength);
						}

					case FilterComparisionOperator.LessThan:
						// Ordering compares the raw doubles with no tolerance, so only Equals and
						// DoesNotEqual are approximate.
						return (Double)cellLength < (Double)compValue;

					case FilterComparisionOperator.LessThanOrEqualTo:
						return (Double)cellLength <= (Double)compValue;

					case FilterComparisionOperator.GreaterThan:
						return (Double)cellLength > (Double)compValue;

					case FilterComparisionOperator.GreaterThanOrEqualTo:
						return (Double)cellLength >= (Double)compValue;

					case FilterComparisionOperator.DoesNotEqual:
						{
							LengthComparer lengthComparer = new LengthComparer(AssemblyWeldGridControl.LengthEqualityTolerance);
							return !lengthComparer.Equals(compValue, cellLength);
						}

					// Any other operator throws.
					default:
						throw new NotSupportedException();
				};

			}
			else if (base.Column.DataType == typeof(Double))
			{
				if (!(this.CompareValue is Double))
					return false;
				Double compValue = (Double)this.CompareValue; //value typed by user
				Double cellDouble = (Double)cellValue; //value in cell

				switch (base.ComparisionOperator)
				{
					case FilterComparisionOperator.Equals:
						// Fixed band of 0.01: a typed 2.5 matches cells from about 2.49 to 2.51.
						return Math.Abs(compValue - cellDouble) <= 0.01;

					case FilterComparisionOperator.LessThan:
						return cellDouble < compValue;

					case FilterComparisionOperator.LessThanOrEqualTo:
						return cellDouble <= compValue;

					case FilterComparisionOperator.GreaterThan:
						return cellDouble > compValue;

					case FilterComparisionOperator.GreaterThanOrEqualTo:
						return cellDouble >= compValue;

					case FilterComparisionOperator.DoesNotEqual:
						return Math.Abs(compValue - cellDouble) > 0.01;

					default:
						throw new NotSupportedException();
				};
			}
			else
			{
				// Columns of any other type support only exact Equals through Object.Equals.
				switch (base.ComparisionOperator)
				{
					case FilterComparisionOperator.Equals:
						return Object.Equals(cellValue, this.CompareValue);
					default:
						throw new NotSupportedException();
				};
			}
		}//MeetsCriteria

		/// <summary>
		/// A row passes if either the Above column or its Below partner meets the condition; empty
		/// cells are skipped, so a row with both cells empty fails.
		/// </summary>
		public override bool MeetsCriteria(UltraGridRow row)
		{
			//Key must start with 'Above'
			if (!base.Column.Key.StartsWith("Above"))
				throw new NotSupportedException();

			//Check key named column first - typically 'AboveX'
			Object cellValueX = row.Cells[base.Column].Value;
			if (cellValueX != DBNull.Value)
			{
				if (this.MeetsCriteria(cellValueX))
				{
					return true;
				}
			}

			//Check corresponding 'BelowX'
			String xXey = base.Column.Key.Replace("Above", "Below");
			Object cellValueY = row.Cells[xXey].Value;
			if (cellValueY != DBNull.Value)
			{
				if (this.MeetsCriteria(cellValueY))
				{
					return true;
				}
			}

			return false;
		}//MeetsCriteria

		public override int GetHashCode()
		{
			return this.CompareValue.GetHashCode();
		}
		/// <summary>
		/// Equals tests obj directly against this condition's compare value.
		/// </summary>
		public override bool Equals(Object obj)
		{
			return Object.Equals(this.CompareValue, obj);
		}

	}//class WeldPathFilterCondition

	/// <summary>
	/// Compares lengths within a fixed tolerance. Compare returns 0 for values within the
	/// tolerance: with 1 mm, 5 vs 5.5 gives 0 and 5 vs 7 gives -1. GetHashCode returns one
	/// constant, so values that are equal within the tolerance share a hash.
	/// </summary>
	public class LengthComparer : IComparer<TALLENEX.Shared.Utility.Length>
	{
		private Length mTolerance;

		public LengthComparer(Length tolerance)
		{
			mTolerance = tolerance;
		}
		public Boolean Equals(Length a, Length b)
		{
			return (Math.Abs(a.Millimeters - b.Millimeters) <= mTolerance.Millimeters);
		}
		public Int32 Compare(Length a, Length b)
		{
			if (a + mTolerance < b) return -1;
			if (a > b + mTolerance) return 1;
			return 0;
		}
		public Int32 GetHashCode(Length value)
		{
			return 1;
		}
	}//LengthComparer

	/// <summary>
	/// Row filter dialog for a length column: id picks an operator preset, and resetValues clears
	/// the typed operands.
	/// </summary>
	internal class LengthFiltersDialog : CustomRowFiltersDialog
	{
		private String mButtonId;
		private Boolean mResetValues;
		private IUnitsProvider mUnitsProvider;

		public LengthFiltersDialog(UltraGridBase grid, String id, Boolean resetValues, IUnitsProvider unitsProvider)
			: base(grid)
		{
			mButtonId = id;
			mResetValues = resetValues;
			mUnitsProvider = unitsProvider;
		}//ctor

		/// <summary>
		/// Depth-first search of the control tree; returns the first match in Controls order, or
		/// null.
		/// </summary>
		private Control FindChildControl(Control control, Predicate<Control> predicate)
		{
			foreach (Control childControl in control.Controls)
			{
				if (predicate.Invoke(childControl))
				{
					return childControl;
				}
				else
				{
					Control r = this.FindChildControl(childControl, predicate);
					if (r != null)
						return r;
				}
			}
			return null;
		}//FindChildControl

		/// <summary>
		/// Adds or removes rows by clicking the dialog's own add and delete buttons, deleting from
		/// the last row; returns whether the grid reached the count, and OnLoad applies its presets
		/// only when it did.
		/// </summary>
		private Boolean EnsureGridRowCount(Int32 requiredCount)
		{
			Int32 difference = requiredCount - base.Grid.Rows.Count;

			if (difference > 0)
			{
				UltraButton addButton = this.FindChildControl(this, c => c.Name == "addUltraButton" && c is UltraButton) as UltraButton;
				for (Int32 i = 0; i < difference; i++)
					addButton.PerformClick();
			}
			else if (difference < 0)
			{
				UltraButton deleteButton = this.FindChildControl(this, c => c.Name == "deleteUltraButton" && c is UltraButton) as UltraButton;
				for (Int32 i = 0; i < -difference; i++)
				{
					base.Grid.Rows.Last().Selected = true;
					deleteButton.PerformClick();
				}
			}

			return base.Grid.Rows.Count == requiredCount;
		}//EnsureGridRowCount

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Unknown ids fall through the switch and leave the rows as loaded.
			if (mButtonId != null)
			{
				var dataSource = base.Grid.DataSource;
				switch (mButtonId)
				{
					case "==":
						if (EnsureGridRowCount(1))
							base.Grid.Rows[0].Cells["Operator"].Value = FilterComparisionOperator.Equals;
						break;
					case "!=":
						if (EnsureGridRowCount(1))
							base.Grid.Rows[0].Cells["Operator"].Value = FilterComparisionOperator.DoesNotEqual;
						break;
					case "<":
						if (EnsureGridRowCount(1))
							base.Grid.Rows[0].Cells["Operator"].Value = FilterComparisionOperator.LessThan;
						break;
					case "<=":
						if (EnsureGridRowCount(1))
							base.Grid.Rows[0].Cells["Operator"].Value = FilterComparisionOperator.LessThanOrEqualTo;
						break;
					case ">":
						if (EnsureGridRowCount(1))
							base.Grid.Rows[0].Cells["Operator"].Value = FilterComparisionOperator.GreaterThan;
						break;
					case ">=":
						if (EnsureGridRowCount(1))
							base.Grid.Rows[0].Cells["Operator"].Value = FilterComparisionOperator.GreaterThanOrEqualTo;
						break;
					// Between becomes two rows, >= and <=, so both bounds are inclusive.
					case "Between":
						if (EnsureGridRowCount(2))
						{
							base.Grid.Rows[0].Cells["Operator"].Value = FilterComparisionOperator.GreaterThanOrEqualTo;
							base.Grid.Rows[1].Cells["Operator"].Value = FilterComparisionOperator.LessThanOrEqualTo;
						}
						break;
				};
			}

			if (mResetValues)
			{
				foreach (UltraGridRow row in base.Grid.Rows)
				{
					row.Cells["Operand"].Value = DBNull.Value;
				}
			}

			UltraGridColumn operandColumn = base.Grid.DisplayLayout.Bands[0].Columns["Operand"];
			if (operandColumn != null)
			{
				operandColumn.Editor = new EditorWithText();
				// Operand text is read and shown through the units provider with two decimals.
				operandColumn.Editor.DataFilter =  new LengthEditorDataFilter(mUnitsProvider, NumberFormatInfo.CurrentInfo, "#0.00");
			}

		}//OnLoad


	}//class LengthFiltersDialog
}
