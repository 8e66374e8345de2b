using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;

namespace TALLENEX.Shared.Utility
{
	/// <summary>
	/// Named settings read from an XML file whose root holds one element per setting, e.g.
	/// &lt;ToolDiameter&gt;12.5&lt;/ToolDiameter&gt;. A value reads as bool, else as double
	/// (invariant culture), else as its text.
	/// </summary>
	public class SettingsFile
	{
		private readonly string mPath;
		private readonly Dictionary<string, object> mValues = new Dictionary<string, object>();

		public SettingsFile(string path)
		{
			mPath = path;
		}

		/// <summary>
		/// False when the file is missing or is not XML.
		/// </summary>
		public bool Read()
		{
			mValues.Clear();
			if (!File.Exists(mPath))
			{
				return false;
			}
			try
			{
				foreach (XElement element in XDocument.Load(mPath).Root.Elements())
				{
					string text = element.Value.Trim();
					bool flag;
					double number;
					if (bool.TryParse(text, out flag))
					{
						mValues[element.Name.LocalName] = flag;
					}
					else if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
					{
						mValues[element.Name.LocalName] = number;
					}
					else
					{
						mValues[element.Name.LocalName] = text;
					}
				}
				return true;
			}
			catch (System.Xml.XmlException)
			{
				return false;
			}
		}

		/// <summary>
		/// The value of a setting; throws KeyNotFoundException when the file has none of that name.
		/// </summary>
		public object this[string name]
		{
			get { return mValues[name]; }
		}
	}
}
