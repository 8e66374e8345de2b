using System.IO;
using System.Windows.Forms;

namespace TALLENEX.Shared.Utility
{
	public static class VideoCompressor
	{
		/// <summary>
		/// The video compression program installed next to the application.
		/// </summary>
		public static string CompressVideoExecutablePath
		{
			get { return Path.Combine(Application.StartupPath, "CompressVideo.exe"); }
		}
	}
}
