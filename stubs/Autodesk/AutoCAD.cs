// Stand-in for the CAD host's drawing API (the host program can't be had here): documents, an editor that
// writes to the console, drawing entities with colours and layers, transactions over them, and body files it writes and reads back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Autodesk.AutoCAD.Colors
{
    public class Color
    {
        public Color( System.Drawing.Color value ) { ColorValue = value; }
        public System.Drawing.Color ColorValue { get; }
    }

    public class EntityColor
    {
        public bool IsByLayer { get; set; }
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode { ForRead }

    /// <summary>A drawing id: the host keeps a table from id pointers to the objects they name.</summary>
    public struct ObjectId
    {
        private static readonly List<object> _table = new List<object> { null };

        public ObjectId( IntPtr oldId ) { OldIdPtr = oldId; }

        public IntPtr OldIdPtr { get; }

        internal object Target => Resolve( OldIdPtr );

        public static IntPtr Register( object target )
        {
            var index = _table.IndexOf( target );
            if ( index < 0 )
            {
                _table.Add( target );
                index = _table.Count - 1;
            }
            return new IntPtr( index );
        }

        public static object Resolve( IntPtr id ) => _table[id.ToInt32()];
    }

    public class DBObject { }

    public class LayerTableRecord : DBObject
    {
        public string Name { get; set; }
        public Autodesk.AutoCAD.Colors.Color Color { get; set; }
    }

    /// <summary>A drawing entity: a box-shaped solid with its corners in model units, its colour and layer.</summary>
    public class Entity : DBObject
    {
        public double[] Minimum { get; set; } = new double[3];
        public double[] Maximum { get; set; } = new double[3];
        public Autodesk.AutoCAD.Colors.Color Color { get; set; } = new Autodesk.AutoCAD.Colors.Color( System.Drawing.Color.White );
        public Autodesk.AutoCAD.Colors.EntityColor EntityColor { get; } = new Autodesk.AutoCAD.Colors.EntityColor();
        public LayerTableRecord Layer { get; set; }
        public ObjectId LayerId => new ObjectId( ObjectId.Register( Layer ) );

        public void Explode( DBObjectCollection objects ) => objects.Add( this );
    }

    public class DBObjectCollection : List<DBObject> { }

    public class Transaction : IDisposable
    {
        public DBObject GetObject( ObjectId id, OpenMode mode ) => id.Target as DBObject;
        public void Commit() { }
        public void Dispose() { }
    }

    public class TransactionManager
    {
        public Transaction StartTransaction() => new Transaction();
    }

    public static class Body
    {
        /// <summary>
        /// Writes the solids as a plain text body file: one "box" line per solid with its two corners.
        /// </summary>
        public static void AcisOut( string fileName, DBObjectCollection objects )
        {
            File.WriteAllLines( fileName, objects.OfType<Entity>().Select( e =>
                "box " + string.Join( " ", e.Minimum.Concat( e.Maximum ).Select( v => v.ToString( System.Globalization.CultureInfo.InvariantCulture ) ) ) ) );
        }

        /// <summary>Reads a body file written by <see cref="AcisOut"/> back into solids, one per "box" line.</summary>
        public static DBObjectCollection AcisIn( string fileName )
        {
            var objects = new DBObjectCollection();
            foreach ( var line in File.ReadAllLines( fileName ).Where( l => l.StartsWith( "box " ) ) )
            {
                var v = line.Substring( 4 ).Split( ' ' ).Select( t => double.Parse( t, System.Globalization.CultureInfo.InvariantCulture ) ).ToArray();
                objects.Add( new Entity { Minimum = v.Take( 3 ).ToArray(), Maximum = v.Skip( 3 ).ToArray() } );
            }
            return objects;
        }
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    using Autodesk.AutoCAD.DatabaseServices;

    public enum PromptStatus { OK, Error }

    public class SelectionSet
    {
        private readonly ObjectId[] _ids;
        public SelectionSet( ObjectId[] ids ) { _ids = ids; }
        public ObjectId[] GetObjectIds() => _ids;
    }

    public class PromptSelectionResult
    {
        public PromptStatus Status { get; set; }
        public SelectionSet Value { get; set; }
    }

    public class Editor
    {
        /// <summary>The objects selected with grips before the command starts; the host's part sets them.</summary>
        public List<object> ImpliedSelection { get; } = new List<object>();

        public void WriteMessage( string message ) => Console.Write( message );

        public PromptSelectionResult SelectImplied() => ImpliedSelection.Count == 0
            ? new PromptSelectionResult { Status = PromptStatus.Error }
            : new PromptSelectionResult { Status = PromptStatus.OK, Value = new SelectionSet( ImpliedSelection.Select( o => new ObjectId( ObjectId.Register( o ) ) ).ToArray() ) };
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public class Document
    {
        public string Name { get; set; } = "Drawing1.dwg";
        public Autodesk.AutoCAD.EditorInput.Editor Editor { get; } = new Autodesk.AutoCAD.EditorInput.Editor();
        public Autodesk.AutoCAD.DatabaseServices.TransactionManager TransactionManager { get; } = new Autodesk.AutoCAD.DatabaseServices.TransactionManager();
        public Autodesk.AdvanceSteel.DocumentManagement.Dwg Drawing { get; } = new Autodesk.AdvanceSteel.DocumentManagement.Dwg();
        public DocumentLock LockDocument() => new DocumentLock();
    }

    /// <summary>Held while the document is locked; disposing it unlocks the document.</summary>
    public sealed class DocumentLock : IDisposable
    {
        public void Dispose() { }
    }

    public class DocumentCollection
    {
        public Document MdiActiveDocument { get; set; } = new Document();
        public Document CurrentDocument => MdiActiveDocument;
    }

    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
    }
}

namespace Autodesk.AutoCAD.Runtime
{
    [AttributeUsage( AttributeTargets.Assembly )]
    public class CommandClassAttribute : Attribute
    {
        public CommandClassAttribute( Type type ) { Type = type; }
        public Type Type { get; }
    }

    [AttributeUsage( AttributeTargets.Method )]
    public class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute( string globalName ) { GlobalName = globalName; }
        public string GlobalName { get; }
    }

    public class Exception : System.Exception { }
}
