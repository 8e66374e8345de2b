namespace TALLENEX.Shared.Controls.Resources
{
    /// <summary>
    /// Captions used by the shared controls' own dialogs and menus.
    /// </summary>
    public static class ControlStrings
    {
        public const string OkCaption = "OK";
        public const string CancelCaption = "Cancel";
        public const string TranslateApiKeyCaption = "Translation service key";
        public const string GridOptionsCaption = "Grid Options";
        public const string ShowHideColumnsCaption = "Show/Hide Columns";
        public const string GridLayoutFilter = "Grid layout (*.xml)|*.xml";
        public const string CsvFilter = "CSV (*.csv)|*.csv";
    }
}
