using System;

namespace TALLENEX.Shared.Const
{
	/// <summary>
	/// Options of a plate edit passed to the cope library checks; None asks for none.
	/// </summary>
	[Flags]
	public enum PlateFlags
	{
		None = 0
	}
}
