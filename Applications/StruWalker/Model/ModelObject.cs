using System;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>
    /// What entities and assemblies share: the model they belong to, their attribute values and
    /// their selection.
    /// </summary>
    [Serializable]
    public abstract class ModelObject
    {
        private readonly AttributeValueCollection mAttributes = new AttributeValueCollection();

        protected ModelObject(StruWalkerModel parentModel)
        {
            ParentModel = parentModel;
        }

        public StruWalkerModel ParentModel { get; private set; }

        public AttributeValueCollection Attributes
        {
            get { return mAttributes; }
        }

        /// <summary>The identity the source model gives this object; it matches across revisions of a model.</summary>
        public string InstanceID { get; set; }

        [field: NonSerialized]
        public bool Selected { get; set; }

        /// <summary>Reads this object's own value of the attribute with the given key.</summary>
        public bool GetAttribute<T>(string key, out T value)
        {
            return mAttributes.TryGet(key, out value);
        }

        public bool GetAttribute<T>(AttributeDefinition definition, out T value)
        {
            return mAttributes.TryGet(definition, out value);
        }

        /// <summary>
        /// Stores the value under the model's definition with that key; a key the model does not
        /// declare is kept under a definition of its own, which no model column shows.
        /// </summary>
        public void SetAttribute(string key, object value)
        {
            AttributeDefinition definition = ParentModel == null ? null : ParentModel.GetAttributeDefinition(key);
            if (definition == null)
            {
                definition = new AttributeDefinition { Key = key, Name = key, DataType = value == null ? typeof(object) : value.GetType() };
            }
            mAttributes[definition] = value;
        }

        public void RemoveAttribute(string key)
        {
            mAttributes.Remove(new AttributeDefinition { Key = key, Name = key });
        }
    }
}
