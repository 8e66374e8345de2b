using System;
using System.Collections.Generic;
using TALLENEX.StruCam;

namespace TALLENEX.DSTV
{
	/// <summary>
	/// A DSTV file as read: the ST header values, the header comment lines (raw, with their "**")
	/// and the piece built from all blocks.
	/// </summary>
	public class DstvData
	{
		public DstvData(DstvHeader header, List<string> headerComments, Piece piece)
		{
			Header = header;
			HeaderComments = headerComments;
			Piece = piece;
		}

		public DstvHeader Header { get; private set; }
		public List<string> HeaderComments { get; private set; }
		public Piece Piece { get; private set; }
	}

	/// <summary>
	/// Section values of the ST block.
	/// </summary>
	public class DstvHeader
	{
		public string ProfileCode { get; set; }
		public DstvUtility.Shape Shape { get; set; }
		public double Length { get; set; }
		public double ProfileHeight { get; set; }
		public double FlangeWidth { get; set; }
		public double FlangeThickness { get; set; }
		public double WebThickness { get; set; }
		public double RootRadius { get; set; }
	}
}
