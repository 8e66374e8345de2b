namespace TALLENEX.Shared.Controls
{
    /// <summary>
    /// Implemented by the shell that hosts StruWalker forms.
    /// </summary>
    public interface IStruWalkerShellInterface
    {
        /// <summary>
        /// Set by a child form that cancelled its closing, so the shell stays open too.
        /// </summary>
        bool PreventClose { get; set; }

        /// <summary>
        /// Opens the given model file in a StruWalker form of the shell.
        /// </summary>
        void LoadStruWalker(string fileName);
    }
}
