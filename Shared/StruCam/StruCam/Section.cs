using System;
using System.Collections.Generic;

namespace TALLENEX.StruCam
{
	/// <summary>
	/// Section of a piece. Shape is the product's shape code ("UB", "PFC", "RSA", "CHS", "FLAT", ...).
	/// Parameters: for CHS and ROD [diameter, thickness]; otherwise [designation, depth, width,
	/// web thickness, flange thickness, root radius].
	/// </summary>
	[Serializable]
	public class Section
	{
		public Section()
		{
			Shape = string.Empty;
			StockSize = string.Empty;
			Parameters = new List<double>();
		}

		public string Shape { get; set; }
		public string StockSize { get; set; }
		public List<double> Parameters { get; private set; }
		public double Depth { get; set; }
		public double Width { get; set; }
		public double WebThickness { get; set; }
		public double FlangeThickness { get; set; }
		public double RootRadius { get; set; }

		/// <summary>
		/// Rebuilds Parameters from the dimensions.
		/// </summary>
		internal void SetParametersFromDimensions()
		{
			Parameters.Clear();
			string shape = Shape.ToUpperInvariant();
			if (shape == "CHS" || shape == "ROD")
			{
				Parameters.Add(Depth);
				Parameters.Add(WebThickness);
			}
			else
			{
				Parameters.AddRange(new double[] { 0, Depth, Width, WebThickness, FlangeThickness, RootRadius });
			}
		}
	}
}
