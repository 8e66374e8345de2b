// Stand-in for the Teigha DWG database (outside code not available here): a database read from a file keeps its name and a model-space layout; no entities are decoded.
using System.IO;
using Teigha.Core;

namespace Teigha.TD
{
    public enum OpenMode
    {
        kForRead
    }

    public class OdDbObject : OdRxObject
    {
    }

    public class OdDbObjectIterator : OdRxObject
    {
    }

    /// <summary>Identifies a database object; here it holds the object itself.</summary>
    public class OdDbObjectId
    {
        private readonly OdDbObject _object;

        internal OdDbObjectId(OdDbObject dbObject)
        {
            _object = dbObject;
        }

        public OdDbObject openObject(OpenMode mode)
        {
            return _object;
        }

        public OdDbObject safeOpenObject(OpenMode mode)
        {
            return _object;
        }
    }

    public class OdDbViewportTable : OdDbObject
    {
        private readonly OdDbObjectId _activeViewportId = new OdDbObjectId(new OdDbObject());

        public OdDbObjectId getActiveViewportId()
        {
            return _activeViewportId;
        }
    }

    public class OdDbLayout : OdDbObject
    {
        private readonly OdDbObjectId _activeViewportId = new OdDbObjectId(new OdDbObject());

        public OdDbObjectId activeViewportId()
        {
            return _activeViewportId;
        }
    }

    public class OdDbBlockTableRecord : OdDbObject
    {
        private readonly OdDbObjectId _layoutId = new OdDbObjectId(new OdDbLayout());

        public OdDbObjectId getLayoutId()
        {
            return _layoutId;
        }
    }

    public class OdDbDatabase : OdRxObject
    {
        private readonly string _fileName;
        private readonly OdDbObjectId _viewportTableId = new OdDbObjectId(new OdDbViewportTable());
        private readonly OdDbObjectId _modelSpaceId = new OdDbObjectId(new OdDbBlockTableRecord());

        private OdDbDatabase(string fileName)
        {
            _fileName = fileName;
        }

        /// <summary>Reads a drawing file; throws FileNotFoundException when there is none.</summary>
        public static OdDbDatabase readFile(string fileName)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException("Drawing file not found.", fileName);
            return new OdDbDatabase(Path.GetFullPath(fileName));
        }

        public string getFilename()
        {
            return _fileName;
        }

        /// <summary>True: the model space layout is active.</summary>
        public bool getTILEMODE()
        {
            return true;
        }

        public OdDbObjectId getViewportTableId()
        {
            return _viewportTableId;
        }

        public OdDbObjectId getActiveLayoutBTRId()
        {
            return _modelSpaceId;
        }
    }
}
