using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Graphics3D.Render;
using TALLENEX.Shared.Utility;

namespace TALLENEX.Applications.StruWalker.Controls.Welding
{
    /// <summary>
    /// A weld joining a secondary part to a main part of the same assembly. Its data is kept for
    /// the whole weld (status, finish, root) and per side of the reference line (<see cref="Above"/>
    /// and <see cref="Below"/>); <see cref="Start"/> and <see cref="End"/> give its path in model space.
    /// </summary>
    [Serializable]
    public class Weld : Entity
    {
        public enum WeldStandard
        {
            ISO,
            AISC,
            European = ISO,
            StruCad = AISC
        }

        /// <summary>What the checker found; OK when no flag is set.</summary>
        [Flags]
        public enum WeldStatusEnum
        {
            OK = 0,
            Overlapping = 1,
            Clash = 2,
            Opening = 4,
            MissingSecondaryPart = 8,
            Incomplete = 16,
            FlangeWebSize = 32,
            NoPartContact = 64,
            StatusSpecifiedByAttription = 128
        }

        public enum WeldHistoryEnum { Created, Imported, Modified, Fixed }

        public enum WeldElectrodeClassificationEnum { NotSpecified, E60, E70, E80, E90, E100, E110 }

        public enum WeldFinishEnum { None, Chipping, Grinding, Hammering, Machining, Rolling }

        public enum WeldNDTInspectionEnum { None, Visual, MagneticParticle, DyePenetrant, Ultrasonic, Radiographic }

        public enum WeldTypeEnum : uint { NotSpecified, Fillet, SquareButt, VButt, BevelButt, UButt, JButt, FlareV, FlareBevel, Plug, Spot }

        public enum WeldSizeDefinitionEnum { LegLength, ThroatThickness }

        public enum WeldContourEnum { None, Flat, Convex, Concave }

        public enum WeldProcessEnum { NotSpecified, MetalArc, SubmergedArc, GasShieldedArc, FluxCoredArc }

        public enum WeldLinePositionEnum { Above, Below, Both }

        /// <summary>The data of one side of the reference line.</summary>
        [Serializable]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class WeldLine
        {
            public WeldTypeEnum WeldType { get; set; }
            public WeldSizeDefinitionEnum SizeDefinition { get; set; }
            public Length Size { get; set; }
            public double GrooveAngle { get; set; }
            public WeldContourEnum Contour { get; set; }
            public Length EffectiveThroat { get; set; }
            public WeldProcessEnum WeldProcess { get; set; }
            public Length StitchLength { get; set; }
            public Length StitchPitch { get; set; }
            public Length StitchOffset { get; set; }
            public Length Length { get; set; }

            public WeldLine Clone()
            {
                return (WeldLine)MemberwiseClone();
            }
        }

        public Weld(StruWalkerModel parentModel, Entity mainPart, Entity secondaryPart)
            : base(parentModel, null)
        {
            Type = ElementType.Weld;
            MainPart = mainPart;
            SecondaryPart = secondaryPart;
            Above = new WeldLine();
            Below = new WeldLine();
            Sides = WeldLinePositionEnum.Above;
            Standard = WeldStandard.ISO;
            DisplayColor = Color.Orange;
        }

        public Entity MainPart { get; set; }
        public Entity SecondaryPart { get; set; }
        public Vector3 Start { get; set; }
        public Vector3 End { get; set; }

        public WeldStatusEnum Status { get; set; }
        public WeldHistoryEnum History { get; set; }
        public string ReferenceText { get; set; }
        public WeldStandard Standard { get; set; }
        public bool ShopWeld { get; set; }
        public WeldElectrodeClassificationEnum ElectrodeClassification { get; set; }
        public WeldFinishEnum Finish { get; set; }
        public WeldNDTInspectionEnum NDTInspection { get; set; }
        public Length RootFace { get; set; }
        public Length RootOpening { get; set; }
        public bool Around { get; set; }
        public bool Stitch { get; set; }
        /// <summary>The sides of the reference line that are welded.</summary>
        public WeldLinePositionEnum Sides { get; set; }
        public WeldLine Above { get; set; }
        public WeldLine Below { get; set; }

        /// <summary>The number of problems set in <see cref="Status"/>.</summary>
        public int ErrorCount
        {
            get
            {
                int count = 0;
                for (int bits = (int)(Status & ~WeldStatusEnum.StatusSpecifiedByAttription); bits != 0; bits &= bits - 1)
                {
                    count++;
                }
                return count;
            }
        }

        /// <summary>The weld path in world space.</summary>
        public Vector3 WorldStart
        {
            get { return ParentModel == null ? Start : ParentModel.ModelTransform * Start; }
        }

        public Vector3 WorldEnd
        {
            get { return ParentModel == null ? End : ParentModel.ModelTransform * End; }
        }

        /// <summary>The sides a property change at <paramref name="position"/> reaches.</summary>
        public WeldLine[] GetLines(WeldLinePositionEnum position)
        {
            switch (position)
            {
                case WeldLinePositionEnum.Above: return new[] { Above };
                case WeldLinePositionEnum.Below: return new[] { Below };
                default: return new[] { Above, Below };
            }
        }

        /// <summary>
        /// Reads a property by name: of the weld when <paramref name="position"/> is null,
        /// otherwise of that side (Both reads Above).
        /// </summary>
        public object GetProperty(WeldLinePositionEnum? position, string name)
        {
            object target = position.HasValue ? (object)GetLines(position.Value)[0] : this;
            PropertyInfo property = target.GetType().GetProperty(name);
            if (property == null)
            {
                throw new ArgumentException("Unknown weld property " + name, "name");
            }
            return property.GetValue(target, null);
        }

        /// <summary>Writes a property by name, converting the value to the property's type.</summary>
        public void SetProperty(WeldLinePositionEnum? position, string name, object value)
        {
            object[] targets = position.HasValue ? (object[])GetLines(position.Value) : new object[] { this };
            foreach (object target in targets)
            {
                PropertyInfo property = target.GetType().GetProperty(name);
                if (property == null || !property.CanWrite)
                {
                    throw new ArgumentException("Unknown weld property " + name, "name");
                }
                property.SetValue(target, ConvertValue(value, property.PropertyType), null);
            }
        }

        internal static object ConvertValue(object value, Type type)
        {
            if (value == null || value == DBNull.Value)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type.IsInstanceOfType(value))
            {
                return value;
            }
            if (type == typeof(Length))
            {
                return new Length(Convert.ToDouble(value));
            }
            if (type.IsEnum)
            {
                return value is string ? Enum.Parse(type, (string)value) : Enum.ToObject(type, value);
            }
            return Convert.ChangeType(value, type);
        }

        /// <summary>
        /// Draws the weld path and, when something is selected, the approach vectors from the path
        /// to the centres of the parts it joins.
        /// </summary>
        public void DrawLegApproachAndProfileVectors(bool showApproach)
        {
            Vector3 start = WorldStart;
            Vector3 end = WorldEnd;
            Impl.DrawLine3d(start, end);
            if (!showApproach)
            {
                return;
            }
            Vector3 middle = (start + end) / 2.0;
            foreach (Entity part in new[] { MainPart, SecondaryPart })
            {
                if (part != null && part.WorldBoundingBox.IsDefined)
                {
                    Impl.DrawLineWithArrowHead(middle, part.WorldBoundingBox.Centre, TALLENEX.Render.ArrowHeadStyle.None, TALLENEX.Render.ArrowHeadStyle.Solid, part == MainPart ? Color.Red : Color.Blue);
                }
            }
        }
    }
}
