namespace TALLENEX.CamDstv.ParDstv
{
	/// <summary>
	/// Edition of the DSTV standard to write: Old = 1990, New = 1998, OnLineBase = the
	/// post processor's own defaults.
	/// </summary>
	public enum NotchVersion
	{
		Old,
		New,
		OnLineBase
	}
}
