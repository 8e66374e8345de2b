using System;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>Data a writer stores after the document in a native file.</summary>
    [Serializable]
    public class AdditionalSerialisedData
    {
    }

    /// <summary>
    /// The outcome of choosing what to import, handed on to the loader; nothing in the program
    /// reads its contents yet.
    /// </summary>
    public struct ImportSelectionResult
    {
    }

    public class ModelImportCompleteEventArgs : EventArgs
    {
        public ModelImportCompleteEventArgs(StruWalkerDocument importedDocument)
        {
            ImportedDocument = importedDocument;
        }

        public StruWalkerDocument ImportedDocument { get; private set; }
    }
}
