/*
 * Offers a weld status as a grid filter operand, showing its localised name while keeping the enum
 * value in WeldStatus.
 */
using Infragistics.Win.UltraWinGrid;
using TALLENEX.Shared.StruCad;
using TALLENEX.Applications.StruWalker.Controls.Welding;

namespace TALLENEX.Applications.StruWalker.Controls
{
	public class WeldStatusFilterOperand : SpecialFilterOperand
	{
		public WeldStatusFilterOperand(Weld.WeldStatusEnum value)
			: base(SystemStringHandler.GetLocalisedEnumValue(value))
		{
			WeldStatus = value;
		}

		public Weld.WeldStatusEnum WeldStatus { get; private set; }
	}
}
