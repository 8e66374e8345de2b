using System.Drawing;

namespace TALLENEX.Shared.StruCad
{
	/// <summary>
	/// Branding of a re-badged product. Nothing sets it in this build, so Initialised stays false
	/// and the callers keep their own default texts.
	/// </summary>
	public static class ProductData
	{
		public static bool Initialised { get; private set; }
		public static string ProductName { get; private set; }
		public static string CompanyName { get; private set; }
		public static string Address { get; private set; }
		public static string Phone { get; private set; }
		public static string Website { get; private set; }
		public static string CopyrightNotice { get; private set; }
		public static Color ColourOne { get; private set; }
		public static Color ColourTwo { get; private set; }
	}
}
