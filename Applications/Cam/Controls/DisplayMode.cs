namespace TALLENEX.Applications.Cam.Controls
{
	public enum DisplayMode
	{
		StruCad,
		Dstv,
		Vcad // used by PieceView.OutputConversion.cs; no file loads in this mode
	}
}
