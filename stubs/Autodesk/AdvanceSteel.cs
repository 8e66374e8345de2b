// Stand-in for the CAD host's steel API (the host program can't be had here): an in-memory drawing
// of steel objects that the host's part (examples/AdvanceSteelHostExample) fills and the add-in reads.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.AdvanceSteel.CADAccess
{
    public class FilerObject
    {
        public enum eObjectType
        {
            kConstructionElementBaseWrap, kActiveConstructionElementBaseWrap, kASGenericProductionObject, kMainAliasBaseWrap,
            kBeamBaseWrap, kCompoundBeamBaseWrap, kBentBeamBaseWrap, kPlateBaseWrap, kPlate, kSpecialPart, kBoltPattern, kWeldPattern, kConnector
        }

        public enum eOpenMode { kForRead }

        private static long _nextId = 1;

        public FilerObject()
        {
            ASId = _nextId++;
            Handle = ASId.ToString( "X" );
        }

        public long ASId { get; }
        public string Handle { get; }
        public string Layer { get; set; } = "0";

        /// <summary>The host's drawing entity that represents this object (its solid and colour).</summary>
        public Autodesk.AutoCAD.DatabaseServices.Entity Representation { get; set; }

        protected virtual IEnumerable<eObjectType> Kinds => Enumerable.Empty<eObjectType>();

        public bool IsKindOf( eObjectType type ) => Kinds.Contains( type );

        public static FilerObject GetFilerObjectByHandle( string handle ) =>
            Autodesk.AdvanceSteel.DocumentManagement.CADDocumentManager.GetCurrentDwg().Objects.FirstOrDefault( o => o.Handle == handle );
    }

    public sealed class Transaction : IDisposable
    {
        /// <summary>
        /// Commit does nothing in this stub, and neither does Dispose, so changes to objects stand
        /// whether or not the transaction is committed; in Advance Steel, changes made inside a
        /// transaction are kept by committing it.
        /// </summary>
        public void Commit() { }
        public void Dispose() { }
    }

    public static class TransactionManager
    {
        public static Transaction StartTransaction() => new Transaction();
    }

    public static class UserInteraction
    {
        /// <summary>The objects the user picks when asked; the host's part sets them.</summary>
        public static List<FilerObject> PickedObjects { get; } = new List<FilerObject>();

        public static List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId> SelectObjects() =>
            PickedObjects.Select( o => new Autodesk.AdvanceSteel.CADLink.Database.ObjectId( o ) ).ToList();
    }
}

namespace Autodesk.AdvanceSteel.DocumentManagement
{
    using Autodesk.AdvanceSteel.CADAccess;

    /// <summary>A drawing: the steel objects it holds.</summary>
    public class Dwg
    {
        public List<FilerObject> Objects { get; } = new List<FilerObject>();
    }

    public static class CADDocumentManager
    {
        public static Dwg GetCurrentDwg() => Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Drawing;
    }

    public static class DocumentManager
    {
        /// <summary>
        /// Both calls are empty in this stub and lock nothing; in Advance Steel the current
        /// document is locked between them so that its objects can be changed.
        /// </summary>
        public static void LockCurrentDocument() { }
        public static void UnlockCurrentDocument() { }
    }
}

namespace Autodesk.AdvanceSteel.CADLink.Database
{
    using Autodesk.AdvanceSteel.CADAccess;
    using Autodesk.AdvanceSteel.DocumentManagement;

    public class ObjectId
    {
        internal ObjectId( FilerObject filerObject ) { Object = filerObject; }

        /// <summary>Makes a steel id from a drawing id's old pointer.</summary>
        public ObjectId( IntPtr oldId ) { Object = Autodesk.AutoCAD.DatabaseServices.ObjectId.Resolve( oldId ) as FilerObject; }

        internal FilerObject Object { get; }

        public IntPtr AsOldId() => Autodesk.AutoCAD.DatabaseServices.ObjectId.Register( Object.Representation );
    }

    public class ClassTypeFilter
    {
        private readonly List<FilerObject.eObjectType> _accepted = new List<FilerObject.eObjectType>();
        public void AppendAcceptedBaseClass( FilerObject.eObjectType type ) => _accepted.Add( type );
        internal bool Accepts( FilerObject o ) => _accepted.Any( o.IsKindOf );
    }

    public class DatabaseIterator
    {
        private readonly List<FilerObject> _objects;
        private int _index;

        public DatabaseIterator( Dwg dwg, ClassTypeFilter filter )
        {
            _objects = dwg.Objects.Where( filter.Accepts ).ToList();
        }

        public int NumberOfObjects => _objects.Count;

        public FilerObject Next => _index < _objects.Count ? _objects[_index++] : null;
    }

    public static class DatabaseManager
    {
        /// <summary>
        /// The open mode is ignored in this stub: the object the id was made from comes back as is,
        /// while Advance Steel opens the object in the mode asked for.
        /// </summary>
        public static FilerObject Open( ObjectId id, FilerObject.eOpenMode mode ) => id.Object;

        public static ObjectId GetReprId( FilerObject filerObject ) => new ObjectId( filerObject );
    }
}

namespace Autodesk.AdvanceSteel.ConstructionTypes
{
    using Autodesk.AdvanceSteel.CADAccess;
    using Autodesk.AdvanceSteel.CADLink.Database;

    public class ConstructionElement : FilerObject
    {
        public enum eApprovalStatus { UNDEFINED, REVISED, COMMENT, APPROVED, REJECTED }

        public string Role { get; set; } = "";

        protected override IEnumerable<eObjectType> Kinds => new[] { eObjectType.kConstructionElementBaseWrap };
    }

    public class ActiveConstructionElement : ConstructionElement
    {
        protected override IEnumerable<eObjectType> Kinds => base.Kinds.Concat( new[] { eObjectType.kActiveConstructionElementBaseWrap } );
    }

    public class AtomicElement : ActiveConstructionElement
    {
        private readonly string[] _userAttributes = new string[10];

        public bool IsMainPart { get; set; }
        public string MainPartNumber { get; set; } = "";
        public string SinglePartNumber { get; set; } = "";
        public string PreliminaryPartNumber { get; set; } = "";
        public string ItemNumber { get; set; } = "";
        public int ExplicitQuantity { get; set; } = 1;
        public string Material { get; set; } = "";
        public string Coating { get; set; } = "";

        /// <summary>The objects this one is joined to (by welds or bolts).</summary>
        public List<AtomicElement> Connections { get; } = new List<AtomicElement>();

        protected override IEnumerable<eObjectType> Kinds => base.Kinds.Concat( new[] { eObjectType.kASGenericProductionObject } );

        public string GetUserAttribute( int index ) => _userAttributes[index] ?? "";

        public void SetUserAttribute( int index, string value ) => _userAttributes[index] = value;

        public void GetConnectedElements( out IEnumerable<ObjectId> connected, int depth ) =>
            connected = Connections.Select( c => DatabaseManager.GetReprId( c ) ).ToList();
    }

    public class MainAlias : AtomicElement
    {
        public enum eGalvanizingConfidence { NONE, CERTAIN, SURE, IMAGINARY }
        public enum eGalvanizingConstructionClass { NONE, LIGHT_MIN_ZINC_250, LIGHT_MID_ZINC_350, LIGHT_MAX_ZINC_450, LOW_MID_ZINC_350, LOW_MAX_ZINC_450 }
        public enum eGalvanizingDetailClass { NONE, CLASS_A, CLASS_B, CLASS_C }

        public ConstructionElement.eApprovalStatus ApprovalStatus { get; set; }
        public string ApprovalStatusCode { get; set; } = "";
        public string ApprovalComment { get; set; } = "";
        public string Carrier { get; set; } = "";
        public string DeliveryDate { get; set; } = "";
        public string ShippedDate { get; set; } = "";
        public string FabricationStation { get; set; } = "";
        public string HeatNumber { get; set; } = "";
        public string LoadNumber { get; set; } = "";
        public string PONumber { get; set; } = "";
        public string RequisitionNumber { get; set; } = "";
        public string Supplier { get; set; } = "";
        public eGalvanizingConfidence GalvanizingConfidence { get; set; }
        public eGalvanizingConstructionClass GalvanizingConstructionClass { get; set; }
        public eGalvanizingDetailClass GalvanizingDetailClass { get; set; }

        protected override IEnumerable<eObjectType> Kinds => base.Kinds.Concat( new[] { eObjectType.kMainAliasBaseWrap } );
    }
}

namespace Autodesk.AdvanceSteel.Modelling
{
    using Autodesk.AdvanceSteel.CADAccess;
    using Autodesk.AdvanceSteel.ConstructionTypes;

    public class Beam : MainAlias
    {
        public string ProfSectionName { get; set; } = "";
        public string ProfSectionType { get; set; } = "";

        /// <summary>Length in metres.</summary>
        public double BeamLength { get; set; }

        public double GetLength() => BeamLength;

        protected override IEnumerable<eObjectType> Kinds => base.Kinds.Concat( new[] { eObjectType.kBeamBaseWrap } );
    }

    public class CompoundBeam : Beam
    {
        protected override IEnumerable<eObjectType> Kinds => base.Kinds.Concat( new[] { eObjectType.kCompoundBeamBaseWrap } );
    }

    public class BentBeamBase : Beam
    {
        protected override IEnumerable<eObjectType> Kinds => base.Kinds.Concat( new[] { eObjectType.kBentBeamBaseWrap } );
    }

    public class PlateBase : MainAlias
    {
        /// <summary>Sizes in metres; the weight in kilograms.</summary>
        public double Length { get; set; }
        public double Width { get; set; }
        public double Thickness { get; set; }
        public double Weight { get; set; }

        public double GetArea() => Length * Width;
        public double GetWeight() => Weight;

        protected override IEnumerable<eObjectType> Kinds => base.Kinds.Concat( new[] { eObjectType.kPlateBaseWrap } );
    }

    public class Plate : PlateBase
    {
        protected override IEnumerable<eObjectType> Kinds => base.Kinds.Concat( new[] { eObjectType.kPlate } );
    }

    public class Grating : PlateBase { }

    public class SpecialPart : AtomicElement
    {
        public string BlockName { get; set; } = "";
        public double Length { get; set; }
        public double Width { get; set; }
        public double Depth { get; set; }
        public double PaintArea { get; set; }
        public double Weight { get; set; }

        protected override IEnumerable<eObjectType> Kinds => base.Kinds.Concat( new[] { eObjectType.kSpecialPart } );
    }

    public class BoltPattern : AtomicElement
    {
        protected override IEnumerable<eObjectType> Kinds => base.Kinds.Concat( new[] { eObjectType.kBoltPattern } );
    }

    public class WeldPattern : AtomicElement
    {
        protected override IEnumerable<eObjectType> Kinds => base.Kinds.Concat( new[] { eObjectType.kWeldPattern } );
    }

    public class Connector : AtomicElement
    {
        protected override IEnumerable<eObjectType> Kinds => base.Kinds.Concat( new[] { eObjectType.kConnector } );
    }
}
