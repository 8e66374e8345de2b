using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using TALLENEX.Applications.StruWalker.Controls;

namespace BIMConnect
{
    /// <summary>
    /// A connection defined on a model: its type from the BIMConnect catalogue, the members it
    /// joins (<see cref="Template"/>) and its design status.
    /// </summary>
    public class BIMConnection
    {
        public enum CONNECTION
        {
            FABRIC_CUSTOM,
            FABRIC_PROP_WEB_FLANGE_BUTT_NUMBERING,
            FABRIC_PROP_WEB_FLANGE_NO_BUTT_NUMBERING,
            FABRIC_BM_BASEPLATE_TOCLTORCLPROPPROP,
            FABRIC_BM_BASEPLATE_TCLSLTCLTCL,
            FRPFSHSEATCONNSHSEATPROPLISTPLATE,
            FRS_BM_SPLICE_2_1_SECTION,
            FRS_BM_SPLICE_2_1_STOCK_CLEARANCE,
            FRS_BM_SPLICE_2_2_PARALLEL_SECTION,
            FRS_BM_SPLICE_2_2_CROSSING_SECTION,
            FRS_BM_SPLICE_2_3,
            FRS_BM_SPLICE_3_2_SECTION,
            FRS_BM_SPLICE_3_2_2ANGLE_TCL,
            FRS_BM_SPLICE_3_3_SECTION,
            FRS_BM_SPLICE_3_3_RECTANGLE_2HOLE,
            FRS_BM_SPLICE_3_3_RECTANGLE_3HOLE,
            FRS_BM_SPLICE_3_3_RECTANGLE_ENDHOLE,
            FRS_BM_SPLICE_3_3_LBOLT
        }

        /// <summary>The members a connection joins: T1 columns, T2 beams, T3 a column, T4 a column and secondary beams, T5 a beam and secondary beams.</summary>
        public enum CON_TEMPLATE_TYPE { T0, T1, T2, T3, T4, T5 }

        public enum SECONDARY_BEAMS { None, TwoBeams, LeftBeam, RightBeam }

        public enum STATUS_TYPE { STATUS_UNDEFINED, STATUS_ERROR_PARAMETERS, STATUS_ERROR_RUN, STATUS_READY }

        public BIMConnection(CONNECTION connectionType, string name, string designCode, CON_TEMPLATE_TYPE templateType)
        {
            ConnectionType = connectionType;
            Name = name;
            DesignCodeString = designCode;
            ConnectionTemplateType = templateType;
            Status = (int)STATUS_TYPE.STATUS_UNDEFINED;
        }

        /// <summary>A new connection of a catalogue type, to be defined on the model.</summary>
        public BIMConnection(StruWalkerModel model, BIMConnection catalogueConnection)
            : this(catalogueConnection.ConnectionType, catalogueConnection.Name, catalogueConnection.DesignCodeString, catalogueConnection.ConnectionTemplateType)
        {
            Model = model;
        }

        [Category("Connection")]
        public string Name { get; set; }

        [Category("Connection"), ReadOnly(true)]
        public CONNECTION ConnectionType { get; private set; }

        [Category("Connection"), ReadOnly(true), DisplayName("Design Code")]
        public string DesignCodeString { get; private set; }

        [Browsable(false)]
        public CON_TEMPLATE_TYPE ConnectionTemplateType { get; private set; }

        [Browsable(false)]
        public SECONDARY_BEAMS SecondaryBeams { get; set; }

        /// <summary>A <see cref="STATUS_TYPE"/> value.</summary>
        [Browsable(false)]
        public int Status { get; set; }

        [Category("Connection"), DisplayName("Status")]
        public STATUS_TYPE StatusText
        {
            get { return (STATUS_TYPE)Status; }
        }

        [Browsable(false)]
        public BIMConnectionTopology Template { get; set; }

        /// <summary>The design results file the program wrote; null until it has run.</summary>
        [Category("Connection"), ReadOnly(true), DisplayName("Results")]
        public string ResultData { get; set; }

        [Browsable(false)]
        public StruWalkerModel Model { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>The members one connection joins.</summary>
    public class BIMConnectionTopology : IEnumerable<BIMConnectionMember>
    {
        /// <summary>Values of <see cref="BIMConnection.Status"/> that validation sets.</summary>
        public static class ConnectionStatus
        {
            public const int Error = (int)BIMConnection.STATUS_TYPE.STATUS_ERROR_PARAMETERS;
        }

        private readonly List<BIMConnectionMember> mMembers = new List<BIMConnectionMember>();

        public List<BIMConnectionMember> Members
        {
            get { return mMembers; }
        }

        public IEnumerator<BIMConnectionMember> GetEnumerator()
        {
            return mMembers.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>A model member taking part in a connection, with the values the design needs.</summary>
    public class BIMConnectionMember
    {
        public enum MemberType { Column, ColAbove, ColBelow, Beam, BeamLeft, BeamRight }

        public BIMConnectionMember(Entity entity, MemberType type)
        {
            Entity = entity;
            Type = type;
        }

        public Entity Entity { get; private set; }

        public MemberType Type { get; private set; }

        public string OriginalSection { get; set; }

        public string Grade { get; set; }

        /// <summary>Slope of the member axis to the horizontal, in degrees.</summary>
        public double Angle { get; set; }

        /// <summary>Height of the member's top above the first member's top, in millimetres.</summary>
        public double YOffset { get; set; }
    }

    /// <summary>Texts of the BIMConnect panels.</summary>
    public static class BIMConnectionStrings
    {
        public const string BIMConnectCaption = "BIMConnect";
        public const string BIMConnectConnectionNotSupported = "This connection type is not supported.";
        public const string BIMConnectInvalidDataError = "The connection data is invalid.";
        public const string BIMConnectNameExists = "A connection with this name already exists.";
        public const string BIMConnectNameMaxLengthErrorQuestion = "The name is too long. Shorten it to the maximum length?";
        public const string BIMConnectPromptDelete = "Delete the selected connections?";
        public const string BIMConnectionColumnProp = "Column: {0} {1}, angle {2:0.#}, offset {3:0.#}";
        public const string BIMConnectionColAboveProp = "Column above: {0} {1}, angle {2:0.#}, offset {3:0.#}";
        public const string BIMConnectionColBelowProp = "Column below: {0} {1}, angle {2:0.#}, offset {3:0.#}";
        public const string BIMConnectionPrimaryBeamProp = "Primary beam: {0} {1}, angle {2:0.#}, offset {3:0.#}";
        public const string BIMConnectionLeftBeamProp = "Left beam: {0} {1}, angle {2:0.#}, offset {3:0.#}";
        public const string BIMConnectionRightBeamProp = "Right beam: {0} {1}, angle {2:0.#}, offset {3:0.#}";
    }
}
