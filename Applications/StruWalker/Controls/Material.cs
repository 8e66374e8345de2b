using System.Collections.ObjectModel;
using System.ComponentModel;
using TALLENEX.Shared.Graphics3D;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>A named surface finish of entities: a texture, optionally blended with the entity colour.</summary>
    public class Material
    {
        public const string DefaultMaterialName = "Default";

        private static readonly Material mDefaultMaterial = new Material();

        public Material()
        {
            MaterialName = DefaultMaterialName;
            BlendTextureWithColor = true;
        }

        /// <summary>The material of entities that have none of their own.</summary>
        public static Material DefaultMaterial
        {
            get { return mDefaultMaterial; }
        }

        [DisplayName("Name")]
        public string MaterialName { get; set; }

        public Texture Texture { get; set; }

        [DisplayName("Blend Texture With Colour")]
        public bool BlendTextureWithColor { get; set; }

        public override string ToString()
        {
            return MaterialName;
        }
    }

    /// <summary>The materials of a model.</summary>
    public class MaterialCollection : Collection<Material>
    {
    }
}
