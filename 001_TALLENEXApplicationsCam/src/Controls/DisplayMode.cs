namespace TALLENEX.Applications.Cam.Controls
{
	public enum DisplayMode
	{
		StruCad,
		Dstv
	}
}
