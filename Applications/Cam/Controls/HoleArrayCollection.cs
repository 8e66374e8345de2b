/*
 * Presents an ordered list of hole-array pieces to a property grid as one read-only child row per
 * item. The collection describes itself through ICustomTypeDescriptor, and GetProperties builds a
 * fresh descriptor for each index on every call, so the rows follow the list's current contents.
 * Each descriptor reads its item back by index for its value, caption and description, and does
 * nothing on set or reset. Clearing, adding or removing items raises ItemsChangedEvent after the
 * change. The editor class keeps the grid from opening the standard collection dialog.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Windows.Forms;
using TALLENEX.Shared.StruCad;


namespace TALLENEX.Applications.Cam.Controls
{
	public class HoleArrayCollectionPropertyDescriptor : PropertyDescriptor
	{
		private HoleArrayCollection collection = null;
		private int index = -1;

		public HoleArrayCollectionPropertyDescriptor(HoleArrayCollection coll, int idx) :
			base("#" + idx.ToString(), null)
		{
			collection = coll;
			index = idx;
		}

		public override AttributeCollection Attributes
		{
			get 
			{
				// Every descriptor reports all four hole-kind attributes, and builds them anew on
				// each read.
				Attribute[] attributes = new Attribute[]{new StandardHoleAttribute(true), 
														 new CountersunkHoleAttribute(true),
														 new BlindHoleAttribute(true),
														 new SlotAttribute(true)};
				
				AttributeCollection aColl = new AttributeCollection(attributes);

				return aColl;
			}
		}
		public override bool CanResetValue(object component) 
		{ 
			return true; 
		}

		public override Type ComponentType 
		{ 
			get { return collection.GetType(); }
		}

		public override string DisplayName
		{
			get 
			{
				// Index 7 gives the item caption followed by "[007]"; an index at or past Count
				// gives an empty name.
				if(index < collection.Count)
				{
					HoleArrayComponent h = collection[index];
					return StruCadSystemStrings.HoleArrayComponentItemCaption +
						"[" + index.ToString("D3") + "]";
				}
				return "";
			}
		}

		public override string Description
		{get
		{
			// Uses the converter's wording: an array gives the array caption with its X-by-Y
			// counts, a gap gives the gap caption, and anything else gives an empty string.
			if(index < collection.Count)
			{
				HoleArrayComponent h = collection[index];
				if(h is HoleArray)
				{
					HoleArray ha = h as HoleArray;
					return StruCadSystemStrings.ArrayCaption + 
						ha.NumHolesX  + "x" + ha.NumHolesY ;
				}
				if(h is HoleArrayGap)
				{
					HoleArrayGap g = h as HoleArrayGap;
					return StruCadSystemStrings.CustomGapCaption;
				}
			}
			return "";
		}}

		public override object GetValue(object component) 
		{
			if (index < collection.Count)
				return collection[index];
			else
				return null;
		}

		public override bool IsReadOnly 
		{ 
			// Always true, so the grid does not let the row's value be replaced; SetValue and
			// ResetValue below have empty bodies.
			get { return true; }
		}

		public override string Name
		{
			get { return "#" + index.ToString(); }
		}

		public override Type PropertyType 
		{ 
			get 
			{ 
				// Like the other members this allows for an index past Count, where the indexer
				// returns null; such an entry reports the base entry type.
				HoleArrayComponent h = collection[index];
				return h != null ? h.GetType() : typeof(HoleArrayComponent); 
			}
		}

		public override void ResetValue(object component) 
		{
		}

		public override bool ShouldSerializeValue(object component) 
		{ 
			return true; 
		}

		public override void SetValue(object component, object value) 
		{
		}
	}

	public class HoleArrayCollectionEditor : CollectionEditor
	{
		public HoleArrayCollectionEditor() : base(typeof(HoleArrayCollection))
		{
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{

			// Returning None means the grid shows no button that opens the CollectionEditor dialog
			// for this property.
			return UITypeEditorEditStyle.None;
		}
	}
	[System.ComponentModel.Editor(typeof(HoleArrayCollectionEditor), typeof(UITypeEditor))]
	public class HoleArrayCollection : CollectionBase, ICustomTypeDescriptor
	{
		public event EventHandler ItemsChangedEvent;


		protected override void OnClearComplete()
		{
			base.OnClearComplete();
			// Each completion hook runs after CollectionBase has changed the list, so handlers see
			// the new contents; only clear, insert and remove are reported.
			if(this.ItemsChangedEvent != null)
			this.ItemsChangedEvent(this, new EventArgs());
		}
		protected override void OnInsertComplete(int index, object value)
		{
			base.OnInsertComplete(index, value);
			if(this.ItemsChangedEvent != null)
			this.ItemsChangedEvent(this, new EventArgs());
		}
		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete(index, value);
			if(this.ItemsChangedEvent != null)
			this.ItemsChangedEvent(this, new EventArgs());
		}

		/// <summary>
		/// Lets callers check whether anything is subscribed, because the event itself can only be
		/// tested from inside this class.
		/// </summary>
		public bool HasItemChangedEvent()
		{
			return this.ItemsChangedEvent != null;
		}


		public void Add( HoleArrayComponent holeArray)
		{
			// Going through List rather than InnerList runs CollectionBase validation and hooks,
			// so a null item is rejected and OnInsertComplete raises the event.
			List.Add(holeArray);
		}

		public void Remove( HoleArrayComponent holeArray)
		{
			// Through List, CollectionBase throws an ArgumentException for an item that is not in
			// the list instead of ignoring it.
			List.Remove(holeArray);
		}

		public HoleArrayComponent this[ int index ] {
			get 
			{
				// An index at or past Count returns null rather than throwing, and the descriptors
				// above rely on that.
				if(index < List.Count)
					return (HoleArrayComponent)List[index];
				return null;
			}   
		}

		#region ICustomTypeDescriptor Members

		public string GetClassName()
		{
			// Each of these forwarding methods passes true for noCustomTypeDesc, so TypeDescriptor
			// uses the default type information instead of calling back into this implementation.
			return TypeDescriptor.GetClassName(this, true);
		}

		public AttributeCollection GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this, true);
		}

		public string GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, true);
		}

		public TypeConverter GetConverter()
		{
			return TypeDescriptor.GetConverter(this, true);
		}

		public EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		public PropertyDescriptor GetDefaultProperty()
		{
			return TypeDescriptor.GetDefaultProperty(this, true);
		}

		public object GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		public EventDescriptorCollection GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}

		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}

		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			// The attribute filter is ignored, and every item row is returned whatever the grid
			// asks for.
			return GetProperties();
		}

		public PropertyDescriptorCollection GetProperties()
		{
			// Create a collection object to hold property descriptors
			PropertyDescriptorCollection pds = new PropertyDescriptorCollection(null);

			// Iterate the collection list and create a property descriptor for
			// each item and add it to the property descriptor collection
			for (int i = 0; i < List.Count; i++) 
			{
				HoleArrayCollectionPropertyDescriptor pd = new HoleArrayCollectionPropertyDescriptor(this, i);
				pds.Add(pd);
			}

			// return the property descriptor collection
			return pds;
		}
		#endregion
	}
}
