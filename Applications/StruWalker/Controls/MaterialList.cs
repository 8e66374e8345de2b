/*
 * Holds a material collection so it can be shown in a property grid. MaterialList exposes the
 * collection through ListOfMaterials with localized name and description attributes and a custom
 * converter. MaterialCollectionConverter keeps the collection expandable in the grid but shows a
 * fixed localized caption in place of its default string form.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using TALLENEX.Shared.StruCad;

namespace TALLENEX.Applications.StruWalker.Controls
{
    internal class MaterialList
    {
        #region Fileds
        private MaterialCollection mMaterialList;
        #endregion

        #region Contructors
        public MaterialList()
        {
            mMaterialList = new MaterialCollection();
        }
        #endregion

        #region Properties

        [TypeConverter(typeof(MaterialCollectionConverter))]
        [LocalizedDescription(@"MaterialListDescriptionCaption")]
        [LocalizedDisplayName(@"MaterialListCaption")]
        public MaterialCollection ListOfMaterials
        {
            get
            {
                return mMaterialList;
            }
            set
            {
                mMaterialList = value;
            }
        }

        #endregion
    }

    #region MaterialCollectionConverter
    internal class MaterialCollectionConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Convert method is overridden to show a localized caption for a material collection.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // Only the conversion of a MaterialCollection to a string is replaced. Every other
            // value or target type goes to ExpandableObjectConverter, which is what keeps the
            // collection expandable.
            if ((destinationType == typeof(System.String)) && (value is MaterialCollection))
            {
                return StruCadSystemStrings.MaterialCollectionDisplayNameCaption;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
    #endregion
}
