namespace TALLENEX.Shared.Utility
{
	/// <summary>
	/// Settings of the annotation translation service.
	/// </summary>
	public static class Translator
	{
		public enum Language
		{
			LanguageAutoDetect,
			English,
			French,
			German,
			Italian,
			Spanish,
			Dutch,
			Portuguese,
			Polish
		}

		/// <summary>
		/// The user's own key for the translation service; empty until the user enters one.
		/// </summary>
		public static string GoogleTranslateAPIKey { get; set; }
	}
}
