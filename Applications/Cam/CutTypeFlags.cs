namespace TALLENEX.Applications.Cam
{
	public enum CutTypeFlags
	{
		None,

		/// <summary> A single plane mitre cut without bevels. </summary>
		Mitre,

		/// <summary> A single plane mitre cut with bevels on the mitre face connecting the bevelled face. </summary>
		MitreWithBevels,

		DoubleChamferWithBevel,
		RoundedBullnose,
		HangingVShape,

		/// <summary> A flange end, with one open end and one closed end. </summary>
		GalvoLin_NL_01,

		/// <summary> A flange end, with two open ends. </summary>
		GalvoLin_NR_01,

		/// <summary> A flange end, with the web missing. </summary>
		GalvoLin_ND_01,

		/// <summary> A square notch into one of each flange - partial depth. </summary>
		CornerNotchSquare,
		/// <summary> A square radiused notch into one of each flange - partial depth. </summary>
		CornerNotchSquareRathole,
		/// <summary> A mitred notch into one of each flange - partial depth. </summary>
		CornerNotchChamfered,

		/// <summary> A square notch into one of each flange - partial depth. </summary>
		CornerNotchSquarePartialDepth,
		/// <summary> A square radiused notch into one of each flange - partial depth. </summary>
		CornerNotchSquareRatholePartialDepth,
		/// <summary> A mitred notch into one of each flange - partial depth. </summary>
		CornerNotchChamferedPartialDepth,

		/// <summary> A square notch into the web - full depth. </summary>
		CornerNotchSquareFullDepth,
		/// <summary> A square radiused notch into the web - full depth. </summary>
		CornerNotchSquareRatholeFullDepth,
		/// <summary> A mitred notch into the web - full depth. </summary>
		CornerNotchChamferedFullDepth,

		/// <summary> A square notch into one of each flange - partial depth. </summary>
		MiddleNotchSquare,
		/// <summary> A square radiused notch into one of each flange - partial depth. </summary>
		MiddleNotchSquareRathole,

		/// <summary> A square notch into one of each flange - partial depth. </summary>
		MiddleNotchSquarePartialDepth,
		/// <summary> A square radiused notch into one of each flange - partial depth. </summary>
		MiddleNotchSquareRatholePartialDepth,

		/// <summary> A square notch into the web - full depth. </summary>
		MiddleNotchSquareFullDepth,
		/// <summary> A square radiused notch into the web - full depth. </summary>
		MiddleNotchSquareRatholeFullDepth,

		/// <summary> A square notch into the web - full depth. </summary>
		CentreNotchSquare,
		/// <summary> A square radiused notch into the web - partial depth. </summary>
		CentreNotchSquareRathole,

		/// <summary> A square notch into one of each flange - partial depth. </summary>
		CentreNotchSquarePartialDepth,
		/// <summary> A square radiused notch into one of each flange - partial depth. </summary>
		CentreNotchSquareRatholePartialDepth,

		/// <summary> A square notch into the web - full depth. </summary>
		CentreNotchSquareFullDepth,
		/// <summary> A square radiused notch into the web - full depth. </summary>
		CentreNotchSquareRatholeFullDepth,

		CornerRounded,

		/// <summary>
		/// Kept last, so adding new cut types before it shifts its numeric value.
		/// </summary>
		Unknown
	}
}
