using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using FeniceUtility.EntityClasses;

namespace FeniceWriter
{
	/// <summary>
	/// What a Fenice file holds besides the piece list.
	/// </summary>
	public interface IFeniceParameters
	{
		bool OutputMacros { get; set; }
	}

	public class FeniceOutputOptions : IFeniceParameters
	{
		public bool OutputMacros { get; set; }
	}

	/// <summary>
	/// Writes Fenice data as a .fnc text file: a header with the customer and machine codes, then
	/// per piece a [PIECE n] section with one "MACRO=name A=.. B=.." line per macro (when
	/// OutputMacros is set).
	/// </summary>
	public class FeniceWriter
	{
		private readonly FeniceData mData;
		private readonly string mCustomerCode;
		private readonly string mMachineCode;
		private readonly IFeniceParameters mParameters;

		public FeniceWriter(FeniceData data, string customerCode, string machineCode, IFeniceParameters parameters)
		{
			mData = data;
			mCustomerCode = customerCode;
			mMachineCode = machineCode;
			mParameters = parameters;
		}

		public void Output(string fileName)
		{
			StringBuilder text = new StringBuilder();
			text.AppendLine("[HEADER]");
			text.AppendLine("CUSTOMER=" + mCustomerCode);
			text.AppendLine("MACHINE=" + mMachineCode);
			text.AppendLine("PIECES=" + mData.Pieces.Count);
			for (int i = 0; i < mData.Pieces.Count; i++)
			{
				text.AppendLine("[PIECE " + (i + 1) + "]");
				if (mParameters.OutputMacros)
				{
					foreach (FeniceMacro macro in mData.Pieces[i].Macros)
					{
						text.AppendLine("MACRO=" + macro._MacroName + string.Concat(macro._NumericParameters.Select(p =>
							" " + p.Key + "=" + p.Value.ToString("0.###", CultureInfo.InvariantCulture))));
					}
				}
			}
			File.WriteAllText(fileName, text.ToString());
		}
	}
}
