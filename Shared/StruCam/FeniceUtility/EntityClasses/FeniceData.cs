using System.Collections.Generic;

namespace FeniceUtility.EntityClasses
{
	/// <summary>
	/// The pieces of one Fenice (.fnc) machine file.
	/// </summary>
	public class FeniceData
	{
		public FeniceData()
		{
			Pieces = new List<FenicePiece>();
		}

		public List<FenicePiece> Pieces { get; private set; }
	}

	/// <summary>
	/// One piece: the machining macros in order.
	/// </summary>
	public class FenicePiece
	{
		public FenicePiece()
		{
			Macros = new List<FeniceMacro>();
		}

		public List<FeniceMacro> Macros { get; private set; }
	}

	/// <summary>
	/// A named machine macro (e.g. "NDI01") with its numeric parameters by letter.
	/// </summary>
	public class FeniceMacro
	{
		public string _MacroName;
		public Dictionary<string, double> _NumericParameters = new Dictionary<string, double>();
	}
}
