using System;

namespace TALLENEX.Shared.Utility
{
	public static class MathHelper
	{
		/// <summary>
		/// The value limited to the range [min, max].
		/// </summary>
		public static T Clamp<T>(this T value, T min, T max) where T : IComparable<T>
		{
			if (value.CompareTo(min) < 0)
			{
				return min;
			}
			return value.CompareTo(max) > 0 ? max : value;
		}
	}
}
