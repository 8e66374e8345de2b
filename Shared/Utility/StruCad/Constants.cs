using System.Drawing;

namespace TALLENEX.Shared.StruCad
{
	/// <summary>
	/// Constants shared by the applications.
	/// </summary>
	public static class Constants
	{
		public static class UserInterface
		{
			/// <summary>
			/// Width added to the widest text of a ribbon combo box for its button and margins.
			/// </summary>
			public const int DefaultComboBoxSize = 30;

			/// <summary>
			/// Positions of the small and large image names in an icon mapping entry.
			/// </summary>
			public const int IconMappingSmallImageIndex = 0;
			public const int IconMappingLargeImageIndex = 1;

			/// <summary>
			/// Prefixes of the theme-coloured image names, e.g. "Blue" + "Expanded16".
			/// </summary>
			public const string BlueThemePrefix = "Blue";
			public const string SilverThemePrefix = "Silver";
			public const string BlackThemePrefix = "Black";

			public static readonly Color DefaultBlueFooterColour = Color.FromArgb(191, 219, 255);
			public static readonly Color DefaultSilverFooterColour = Color.FromArgb(208, 212, 221);
			public static readonly Color DefaultBlackFooterColour = Color.FromArgb(83, 83, 83);
			public static readonly Color Office2007BlueBackColour = Color.FromArgb(227, 239, 255);
			public static readonly Color Office2007SilverBlackBackColour = Color.FromArgb(239, 241, 245);
		}

		/// <summary>
		/// Colours shared by the applications.
		/// </summary>
		public static class Colors
		{
		}

		public static class StruWalkerLicensing
		{
			/// <summary>
			/// Hash iterations used when a licence key is decrypted.
			/// </summary>
			public const int DefaultNumberOfHashes = 2;
		}

		public static class Files
		{
			public const string ClashFiltersExtension = ".clashfilters";
		}

		public static class Directories
		{
			/// <summary>
			/// Sub-folder of the user's grid layouts.
			/// </summary>
			public const string GridLayouts = "GridLayouts";

			/// <summary>
			/// Folder of the layouts installed with the program, below its start-up folder.
			/// </summary>
			public const string InstalledLayoutFiles = "Layouts";
		}

		public static class StruCadRegistry
		{
			public const string RootKey = @"SOFTWARE\TALLENEX";
		}

	}
}
