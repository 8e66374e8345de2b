using TALLENEX.CamDstv.ParDstv;

namespace TALLENEX.CamDstv
{
	/// <summary>
	/// Settings for writing a DSTV file.
	/// </summary>
	public class DstvParameters
	{
		public DstvParameters()
		{
			NotchVersion = NotchVersion.OnLineBase;
			WriteWeldPreparation = true;
		}

		public NotchVersion NotchVersion { get; set; }

		/// <summary>
		/// Write the bevel (weld preparation) values on contour points; the 1990 edition has none.
		/// </summary>
		public bool WriteWeldPreparation { get; set; }
	}
}
