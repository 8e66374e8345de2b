/*
 * Filters weld rows by status flags: a row passes when its status shares any bit with the filter's
 * status, or when both are zero.
 */
using System;
using Infragistics.Win.UltraWinGrid;
using System.Runtime.Serialization;
using TALLENEX.Applications.StruWalker.Controls.Welding;

namespace TALLENEX.Applications.StruWalker.Controls
{
	[Serializable]
	public class WeldStatusFilterCondition : FilterCondition, ISerializable
	{
		public WeldStatusFilterCondition(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }
		public WeldStatusFilterCondition(Weld.WeldStatusEnum value)
			: base()
		{
			this.CompareValue = value;
		}

		public override bool MeetsCriteria(UltraGridRow row)
		{
			UInt32 weldStatus = Convert.ToUInt32(row.Cells[base.Column].Value);
			UInt32 testStatus = Convert.ToUInt32(this.CompareValue);

			// A filter of 6 matches status 4 but not status 1; a zero filter matches only status
			// zero.
			return (weldStatus == 0 && testStatus == 0) ||
				(weldStatus & testStatus) != 0;
		}
	}
}
