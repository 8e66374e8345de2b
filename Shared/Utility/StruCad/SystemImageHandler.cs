using System.Drawing;

namespace TALLENEX.Shared.StruCad
{
	/// <summary>
	/// Reads the shared images by name; the size suffixes complete a base name.
	/// </summary>
	public static class SystemImageHandler
	{
		public const string SmallImage = "16";
		public const string MediumImage = "24";

		/// <summary>
		/// The image of that name, or null when there is none.
		/// </summary>
		public static Image GetImage(string name)
		{
			return StruCadImages.ResourceManager.GetObject(name, StruCadImages.Culture) as Image;
		}

		public static Icon GetIcon(string name)
		{
			return StruCadImages.ResourceManager.GetObject(name, StruCadImages.Culture) as Icon;
		}
	}
}
