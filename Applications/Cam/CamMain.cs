/*
 * Holds a list of hole pitches, each pairing a repeat count with a hole centre spacing, and
 * converts the list to and from text. In the text, each entry is written "count@spacing" and
 * entries are joined by the first character of the current culture's list separator. The string
 * constructor parses that form, and a bare spacing counts as one hole. Both ToString overloads
 * write the form back, and one of them formats lengths through an IUnitsProvider.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TALLENEX.Shared.Utility;
using TALLENEX.Shared.Geometry;
using Infragistics.Win.Printing;
using System.ComponentModel;
using TALLENEX.Applications.Cam.Controls;
using TALLENEX.Applications.Cam.Geometry;

namespace TALLENEX.Applications.Cam
{
	public class Pitch
	{
		private Int32 mNumber;
		/// <summary>
		/// Kept as a double and cast to and from Length in the constructor and the property.
		/// </summary>
		private double mHoleCentreSpacing;

		public Pitch(Int32 number, Length spacing)
		{
			mNumber = number;
			mHoleCentreSpacing = (double)spacing;
		}

		public Int32 Number
		{
			get	{ return mNumber; }
			set { mNumber = value; }
		}

		public Length HoleCentresSpacing
		{
			get	{ return (Length)mHoleCentreSpacing; }
			set { mHoleCentreSpacing = (double)value; }
		}
	}

	public class PitchList : List<Pitch>
	{
		public PitchList()
		{
		}
		
		/// <summary>
		/// context must not be null because context.Instance is read, and Instance becomes a null
		/// IUnitsProvider if it is not one. With ';' as separator, "3@50;100" gives Pitch(3, 50)
		/// and Pitch(1, 100).
		/// </summary>
		public PitchList(String pitches, ITypeDescriptorContext context)
		{
			String[] parts = null;
			// Only the first character of the list separator is used, matching what ToString
			// writes.
			char[] separators = new char[] { System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator[0] };
			parts = pitches.Split(separators, StringSplitOptions.RemoveEmptyEntries);
			
			int number;
			Length length;

			foreach (String part in parts)
			{
				int separatorIndex = part.IndexOf('@');
				if (separatorIndex >= 0)	// Has a number multiplier specified.
				{
					bool valid = int.TryParse(part.Substring(0, separatorIndex), out number);
					// Nothing follows the loop, so this break ends parsing just as the returns do,
					// keeping entries already added.
					if (valid == false)
						break;

					valid = Length.TryParse(part.Substring(separatorIndex + 1), context.Instance as IUnitsProvider, out length);
					if (valid == false)
						return;

					Pitch pitch = new Pitch(number, length);
					this.Add(pitch);
				}
				else
				{
					bool valid = Length.TryParse(part, context.Instance as IUnitsProvider, out length);
					if (valid == false)
						return;

					number = 1;

					Pitch pitch = new Pitch(number, length);
					this.Add(pitch);
				}
			}
		}

		public override string ToString()
		{
			StringBuilder pitchList = new StringBuilder();
			for(int i = 0; i < this.Count; i++)
			{
				if(i > 0)
					pitchList.Append(System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator[0]);
				// The count is always written, so "100" parsed and written back becomes "1@100".
				pitchList.Append(this[i].Number.ToString() + "@" + this[i].HoleCentresSpacing.ToString());
			}
			return pitchList.ToString();
		}

		public String ToString(IUnitsProvider unitsProvider)
		{
			StringBuilder pitchList = new StringBuilder();
			for (int i = 0; i < this.Count; i++)
			{
				if (i > 0)
					pitchList.Append(System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator[0]);

				// Falls back to the plain Length text when no units provider is given.
				String length = unitsProvider != null ? ((Length)this[i].HoleCentresSpacing).ToString(unitsProvider) : this[i].HoleCentresSpacing.ToString();

				pitchList.Append(this[i].Number.ToString() + "@" + length);
			}
			return pitchList.ToString();
		}
	}
}
