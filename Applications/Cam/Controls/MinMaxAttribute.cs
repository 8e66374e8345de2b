using System;

namespace TALLENEX.Applications.Cam.Controls
{
	/// <summary>
	/// Marks a property with the bounds, step and decimal places that NumericUpDownTypeEditor
	/// copies into its spinner; one per property.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public class MinMaxAttribute : Attribute
	{
		public decimal Min { get; private set; }
		public decimal Max { get; private set; }
		public decimal Increment { get; private set; }
		public int DecimalPlaces { get; private set; }
		

		/// <summary>
		/// int constructor which assumes min is 0
		/// </summary>
		/// <param name="max"></param>
		public MinMaxAttribute(ushort max)
			: this(0, max, 1)
		{//nothing to do
		}

		/// <summary>
		/// default int constructor which assumes Increment is 1
		/// </summary>
		/// <param name="min"></param>
		/// <param name="max"></param>
		public MinMaxAttribute(int min, int max, int increment = 1) 	
			: this(min, max, increment, 0)
		{//do nothing
		}

		/// <summary>
		/// default decimal constructor
		/// </summary>
		/// <param name="min"></param>
		/// <param name="max"></param>
		public MinMaxAttribute(decimal min, decimal max, decimal increment = 1, int decimalPlaces = 0)
		{
			this.Min = min;
			this.Max = max;
			this.Increment = increment;
			this.DecimalPlaces = decimalPlaces;
		}

		/// <summary>
		/// Returns true if numeric value in the range between minimum and maximum
		/// </summary>
		/// <param name="value">value to test if it's in range</param>
		/// <returns></returns>
		public bool IsInRange(object value) 
		{
			// Accepts any value Convert can turn into decimal, such as int or double; a value it
			// cannot convert throws rather than returning false.
			decimal decVal = (decimal)Convert.ChangeType(value, typeof(decimal));
			return (decVal <= Max && decVal >= Min);
		}

		/// <summary>
		/// 如果值过大或过小时进行调整达到限制的最大值或最小值 
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public decimal PutInRange(object value)
		{
			// Clamps instead of rejecting, so with Min 1 and Max 64 an input of 0 gives 1 and 100
			// gives 64; values inside pass through unchanged.
			decimal decVal = (decimal)Convert.ChangeType(value, typeof(decimal));
			if (decVal > this.Max)
			{
				decVal = this.Max;
			}
			else if (decVal < this.Min)
			{
				decVal = this.Min;
			}
			return decVal;
		}
	}
}
