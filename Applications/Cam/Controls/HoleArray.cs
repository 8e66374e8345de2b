/*
 * Defines the editable pieces of a hole layout shown in a property grid: a rectangular array of
 * holes with counts and spacings, and a gap entry that holds a single distance. Both derive from a
 * shared base that carries the unit settings. Each piece stores its lengths as plain doubles and
 * converts to and from Length only at its property boundary. Clone gives an independent copy of a
 * piece through the base type, and one converter supplies the short text the grid shows for each
 * piece.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using TALLENEX.Shared.Utility;
using TALLENEX.Shared.StruCad;

namespace TALLENEX.Applications.Cam.Controls
{
	/// <summary>
	/// Type converter for the HoleArray
	/// </summary>
	class HoleArrayConverter : ExpandableObjectConverter
	{
		/// <summary>
		/// Chooses the text by the runtime type of value; any other type, or any target other than
		/// string, falls through to the base expandable-object behaviour.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context,System.Globalization.CultureInfo culture,object value,Type destType)
		{
			if(destType == typeof(String) && value is HoleArray)
			{
				HoleArray ha = (HoleArray)value;
				// For an array with 3 holes in X and 2 in Y this yields the array caption followed
				// by "3x2".
				return StruCadSystemStrings.ArrayCaption + ha.NumHolesX  + "x" + ha.NumHolesY ;
			}
			else if(destType == typeof(String) && value is HoleArrayGap)
			{
				HoleArrayGap g = (HoleArrayGap)value;
				return StruCadSystemStrings.CustomGapCaption;
			}
			else if(destType == typeof(String) && value is HoleArrayCollection)
				return "";
			return base.ConvertTo(context,culture,value,destType); 
		}
	}


	[TypeConverter(typeof(HoleArrayConverter))]
	public class HoleArrayComponent : IUnitsProvider
	{
		/// <summary>
		/// Override in derived class to return a copy of itself
		/// </summary>
		/// <returns></returns>
		public virtual HoleArrayComponent Clone()
		{
			// The base returns null; a call through the base type gets a real copy only where a
			// derived type overrides this, as both derived types in this file do.
			return null;
		}


		/// <summary>
		/// Units
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(

			DesignerSerializationVisibility.Hidden)]
		public UnitsOfMeasurement Units {get;set;}

		/// <summary>
		/// IUnitsProvider.UnitsOfMass implementation
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(

			DesignerSerializationVisibility.Hidden)]
		public UnitsOfMass UnitsOfMass {get;set;}
		
		/// <summary>
		/// IUnitsProvider.UnitsOfArea implementation
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(

			DesignerSerializationVisibility.Hidden)]
		public UnitsOfArea UnitsOfArea {get;set;}

		/// <summary>
		/// IUnitsProvider.UnitsOfVolume implementation
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UnitsOfVolume UnitsOfVolume {get;set;}
		/// <summary>
		/// Unlike the other unit properties, this one has a private setter, so only this class can
		/// change it.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UnitsOfNthPower UnitsOfNthPower { get; private set; }
		/// <summary>
		/// IUnitsProvider.ImperialPrecision implementation
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(

			DesignerSerializationVisibility.Hidden)]
		public int ImperialPrecision {get;set;}

		/// <summary>
		/// IUnitsProvider.InchesDisplayStyle implementation
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(

			DesignerSerializationVisibility.Hidden)]
		public InchDisplayStyle InchesDisplayStyle {get;set;}


	}

	[TypeConverter(typeof(HoleArrayConverter))]
	public class HoleArrayGap : HoleArrayComponent
	{
		private double mDistance;

		public HoleArrayGap()
		{
			// A new gap starts at twice the default horizontal hole spacing.
			mDistance = HoleViewGroup._defaultHoleSpacingX * 2;
		}
		[System.ComponentModel.ReadOnlyAttribute (false)]
		[CountersunkHole(true), BlindHole(true), Slot(true), StandardHole(true)]
		[LocalizedDescription("HoleArrayGapDistanceDescriptionCaption")]
		[LocalizedDisplayName("HoleArrayGapDistanceCaption")]
		[LocalizedCategory("HoleArrayCaption")]
		[PropertyOrder(0)]	
		public Length Distance
		{
			// The field keeps the length as a plain double; the getter and setter cast between it
			// and Length.
			get{return (Length)mDistance;}
			set{mDistance = (double)value;}
		}

		public override HoleArrayComponent Clone()
		{
			HoleArrayGap holeArray = new HoleArrayGap();
			// Copies the distance through the property setter, which converts the Length back to a
			// double.
			holeArray.Distance = (Length)this.mDistance;
			return holeArray;
		}
		
	}


	[TypeConverter(typeof(HoleArrayConverter))]
	public class HoleArray : HoleArrayComponent
	{
		private int		mNumHolesX;
		private int		mNumHolesY;
		private double	mHoleSpacingX;
		private double	mHoleSpacingY;

		public HoleArray()
		{
			// A new array starts as a single hole (1x1) with the default X and Y spacings.
			NumHolesX = 1;
			NumHolesY = 1;
			HoleSpacingX = (Length)HoleViewGroup._defaultHoleSpacingX;
			HoleSpacingY = (Length)HoleViewGroup._defaultHoleSpacingY;
		}	

		/// <summary>
		/// The MinMax range of 1 to 64 in steps of 1 bounds only the drop-down editor, which clamps
		/// the starting value into that range; the setter below stores any int that code assigns.
		/// </summary>
		[System.ComponentModel.Editor(typeof(NumericUpDownTypeEditor), typeof(UITypeEditor))]
		[MinMax(1, 64, 1)]
		[System.ComponentModel.ReadOnlyAttribute (false)]
		[CountersunkHole(true), BlindHole(true), Slot(true)]
		[StandardHole(true)]
		[LocalizedDescription("HoleArrayNumberInXDescriptionCaption")]
		[LocalizedDisplayName("HoleArrayNumberInXCaption")]
		[LocalizedCategory("HoleArrayCaption")]
		[PropertyOrder(0)]
		public int NumHolesX
		{
			get {return mNumHolesX;}
			set {mNumHolesX = value;}
		}

		[System.ComponentModel.Editor(typeof(NumericUpDownTypeEditor), typeof(UITypeEditor))]
		[MinMax(1, 64, 1)]
		[CountersunkHole(true), BlindHole(true), Slot(true)]
		[StandardHole(true), System.ComponentModel.ReadOnlyAttribute (false)]	
		[LocalizedDescription("HoleArrayNumberInYDescriptionCaption")]
		[LocalizedDisplayName("HoleArrayNumberInYCaption")]
		[LocalizedCategory("HoleArrayCaption")]
		[PropertyOrder(1)]
		public int NumHolesY
		{
			get {return mNumHolesY;}
			set {mNumHolesY = value;}
		}

		[CountersunkHole(true), BlindHole(true), Slot(true)]
		[StandardHole(true)]
		[System.ComponentModel.ReadOnlyAttribute (false)]
		[LocalizedDescription("HoleArrayHoleSpacingXDescriptionCaption")]
		[LocalizedDisplayName("HoleArrayHoleSpacingXCaption")]
		[LocalizedCategory("HoleArrayCaption")]
		[PropertyOrder(2)]
		public Length HoleSpacingX
		{
			get {return (Length)mHoleSpacingX;}
			set {mHoleSpacingX = (double)value;}
		}
		[CountersunkHole(true), BlindHole(true), Slot(true)]
		[StandardHole(true)]
		[System.ComponentModel.ReadOnlyAttribute (false)]
		[PropertyOrder(3)]
		[LocalizedDescription("HoleArrayHoleSpacingYDescriptionCaption")]
		[LocalizedDisplayName("HoleArrayHoleSpacingYCaption")]
		[LocalizedCategory("HoleArrayCaption")]
		public Length HoleSpacingY
		{
			get {return (Length)mHoleSpacingY;}
			set {mHoleSpacingY = (double)value;}
		}

		public override HoleArrayComponent Clone()
		{
			// Builds the copy through the public setters so that both counts and both spacings are
			// carried over; the copy holds only value fields and shares no state with this
			// instance.
			HoleArray holeArray = new HoleArray();
			holeArray.HoleSpacingX = (Length)this.mHoleSpacingX;
			holeArray.HoleSpacingY = (Length)this.mHoleSpacingY;
			holeArray.NumHolesX = this.mNumHolesX;
			holeArray.NumHolesY = this.mNumHolesY;
			
			return holeArray;
		}
	}
}
