namespace TALLENEX.Applications.Cam.Controls
{
	public enum DisplayMode
	{
		StruCad,
		Dstv,
		Vcad // used by PieceView.4.cs; no file loads in this mode
	}
}
