/*
 * Adds a string Replace overload whose matching follows a StringComparison.
 */
using System;
using System.Text;

namespace TALLENEX.Shared.Utility
{
	public static class StringExtensions
	{
		/// <summary>
		/// Replaces every occurrence of oldValue, compared as comparisonType says.
		/// </summary>
		public static string Replace(this string text, string oldValue, string newValue, StringComparison comparisonType)
		{
			if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(oldValue))
			{
				return text;
			}
			StringBuilder result = new StringBuilder();
			int start = 0;
			int index;
			while ((index = text.IndexOf(oldValue, start, comparisonType)) >= 0)
			{
				result.Append(text, start, index - start).Append(newValue);
				// The search resumes after the match, so inserted text is never rescanned:
				// replacing "a" with "aa" in "aa" gives "aaaa".
				start = index + oldValue.Length;
			}
			return result.Append(text, start, text.Length - start).ToString();
		}
	}
}
