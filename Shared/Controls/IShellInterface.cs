namespace TALLENEX.Shared.Controls
{
    /// <summary>
    /// Implemented by a shell (MDI parent) that hosts the product's ribbon forms.
    /// </summary>
    public interface IShellInterface
    {
        /// <summary>
        /// Returns the shell's implementation of the given service interface, or null.
        /// </summary>
        T GetApplicationInterface<T>() where T : class;

        /// <summary>
        /// Shows the shell's options form opened at the given group.
        /// </summary>
        void ShowOptionsForm(string groupKey);
    }
}
