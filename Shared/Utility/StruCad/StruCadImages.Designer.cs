// Strongly typed access to StruCadImages.resx.
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace TALLENEX.Shared.StruCad
{
	/// <summary>
	/// Images shared by the applications (blank placeholders here); SystemImageHandler also reads them by name.
	/// </summary>
	public static class StruCadImages
	{
		private static ResourceManager mResourceManager;

		public static ResourceManager ResourceManager
		{
			get
			{
				if (mResourceManager == null)
				{
					mResourceManager = new ResourceManager("TALLENEX.Shared.StruCad.StruCadImages", typeof(StruCadImages).Assembly);
				}
				return mResourceManager;
			}
		}

		public static CultureInfo Culture { get; set; }

		public static Icon BIMREVIEW { get { return (Icon)ResourceManager.GetObject("BIMREVIEW", Culture); } }
		public static Bitmap CHECK16 { get { return (Bitmap)ResourceManager.GetObject("CHECK16", Culture); } }
		public static Bitmap COLOUR16 { get { return (Bitmap)ResourceManager.GetObject("COLOUR16", Culture); } }
		public static Bitmap CUBEBLUE16 { get { return (Bitmap)ResourceManager.GetObject("CUBEBLUE16", Culture); } }
		public static Bitmap ENQUIREELEMENT16 { get { return (Bitmap)ResourceManager.GetObject("ENQUIREELEMENT16", Culture); } }
		public static Bitmap FONT16 { get { return (Bitmap)ResourceManager.GetObject("FONT16", Culture); } }
		public static Bitmap FORBIDDEN24 { get { return (Bitmap)ResourceManager.GetObject("FORBIDDEN24", Culture); } }
		public static Bitmap FUNNEL16 { get { return (Bitmap)ResourceManager.GetObject("FUNNEL16", Culture); } }
		public static Icon GANTTCHART { get { return (Icon)ResourceManager.GetObject("GANTTCHART", Culture); } }
		public static Bitmap LANDSCAPE16 { get { return (Bitmap)ResourceManager.GetObject("LANDSCAPE16", Culture); } }
		public static Bitmap REFRESH16 { get { return (Bitmap)ResourceManager.GetObject("REFRESH16", Culture); } }
		public static Bitmap RFIACK16 { get { return (Bitmap)ResourceManager.GetObject("RFIACK16", Culture); } }
		public static Bitmap RFIACK24 { get { return (Bitmap)ResourceManager.GetObject("RFIACK24", Culture); } }
		public static Bitmap STRUCNCROUND48 { get { return (Bitmap)ResourceManager.GetObject("STRUCNCROUND48", Culture); } }
		public static Bitmap SnapMidpoint16 { get { return (Bitmap)ResourceManager.GetObject("SnapMidpoint16", Culture); } }
		public static Bitmap SnapNear16 { get { return (Bitmap)ResourceManager.GetObject("SnapNear16", Culture); } }
		public static Bitmap SnapOrigin16 { get { return (Bitmap)ResourceManager.GetObject("SnapOrigin16", Culture); } }
		public static Bitmap SnapReference16 { get { return (Bitmap)ResourceManager.GetObject("SnapReference16", Culture); } }
		public static Bitmap SnapVertex16 { get { return (Bitmap)ResourceManager.GetObject("SnapVertex16", Culture); } }
		public static Bitmap TOOLBOX16 { get { return (Bitmap)ResourceManager.GetObject("TOOLBOX16", Culture); } }
		public static Bitmap VIEW16 { get { return (Bitmap)ResourceManager.GetObject("VIEW16", Culture); } }
	}
}
