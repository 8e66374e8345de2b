using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using System.Globalization;
using TALLENEX.Shared.Geometry;

namespace TALLENEX.Applications.Cam
{
	public class StruCamImport
	{
		StreamReader mStream;
		/// <summary>
		/// Advanced by GetNextLine and reported in the wrapped exception.
		/// </summary>
		int mLineNumber = 0;

		public void ImportCamFile(string filename)
		{
			try
			{
				using (mStream = File.OpenText(filename))
				{
					mLineNumber = 1;
					string line = mStream.ReadLine();
					// Captures a word key and a value of word characters, dots, slashes and
					// colons; a repeated key makes header.Add throw.
					System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex("(\\w+) : ([\\w./:]*)");
					Dictionary<string, string> header = new Dictionary<string, string>();
					MatchCollection matches = r.Matches(line);
					foreach (Match m in matches)
					{
						string key = m.Groups[1].Value;
						string value = m.Groups[2].Value;
						header.Add(key, value);
					}

					// A missing header key throws, which is then wrapped with the line number.
					string contract = header["Contract"];
					string mark = header["Mark"];
					string revision = header["Revision"];
					string date = header["Date"];
					string version = header["Version"];
					string type = header["Type"];

					// Counts use the current culture, while the decimal at 250 is parsed with the
					// invariant culture.
					int projectNameLines = int.Parse(GetNextLine());
					int specialDataLines = int.Parse(GetNextLine());
					int revisionNotesLines = int.Parse(GetNextLine());
					string primaPartName = GetNextLine();
					string primaPartDesc = GetNextLine();
					string primaCustDesc = GetNextLine();
					string revisionName1 = GetNextLine();
					string revisionName2 = GetNextLine();
					double unitNumber = double.Parse(GetNextLine(), CultureInfo.InvariantCulture);
					string extractionUnit = GetNextLine();
					string unitType = GetNextLine();
					string attribute = GetNextLine();
					int numOperations = int.Parse(GetNextLine());
					for (int i = 0; i < numOperations; i++)
					{
						string operationLine = GetNextLine();
						string[] operationParts = operationLine.Split(',');
					}
					int numOperationAttributes = int.Parse(GetNextLine());
					for (int i = 0; i < numOperationAttributes; i++)
					{
						string operationAttribute = GetNextLine();
					}
					int numBlockNames = int.Parse(GetNextLine());
					for (int i = 0; i < numBlockNames; i++)
					{
						string blackName = GetNextLine();
					}

					// Once a bracketed line is seen, done stays true, so every later line must be
					// a known section name or the import fails.
					bool done = false;
					do
					{
						string nextLine = GetNextLine();
						if (nextLine.StartsWith("[") || done == true)
						{
							done = true;
							string sectionName = nextLine;
							switch (sectionName)
							{
								case "[ShapeProfile]":
									ParseShapeProfile();
									break;
								case "[ScribeData]":
									ParseScribeData();
									break;
								default:
									throw new Exception("Unrecognised section name");
							}
						}
						else
						{
							// Parse the operation data.
							int repeatingOperations = int.Parse(nextLine);
							// A non-bracket line is a repeat count, followed by one shape line and
							// that many operation lines.
							string shapeText = GetNextLine();
							for (int i = 0; i < repeatingOperations; i++)
							{
								string operations = GetNextLine();
							}
						}

					} while (mStream.EndOfStream == false);
				}
			}
			catch(Exception ex)
			{
				// mLineNumber is the last line read, which is usually the line that failed to
				// parse.
				throw new Exception(string.Format("Failed to parse {0} on line {1}", filename, mLineNumber), ex);
			}
		}

		private void ParseShapeProfile()
		{
			// Shape string.
			string shapeLine = GetNextLine();
			// Manufacturing Length
			double manufacturingLength = double.Parse(GetNextLine(), CultureInfo.InvariantCulture);
			// N lines of processing.
			int numLines = int.Parse(GetNextLine());
			for (int i = 0; i < numLines; i++)
			{
				string line = GetNextLine();
			}
			// A trailing integer closes the profile section after its processing lines.
			int temp = int.Parse(GetNextLine());
		}

		private void ParseScribeData()
		{
			int numScribePoints = int.Parse(GetNextLine());
			for (int i = 0; i < numScribePoints; i++)
			{
				string point = GetNextLine();
			}
		}

		private string GetNextLine()
		{
			// At end of stream this returns the empty string, or the last comment line if only
			// comments remained, so a caller parsing a number will throw.
			string line = string.Empty;

			// Take comments into account.
			while(!mStream.EndOfStream)
			{
				mLineNumber++;
				line = mStream.ReadLine();
				if (line.StartsWith("*") == false)
					break;
			}
			return line;
		}
	}
}
