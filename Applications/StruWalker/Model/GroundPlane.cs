using System;
using TALLENEX.Shared.Graphics3D;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>The ground under the models: its height and, when enabled, its texture.</summary>
    [Serializable]
    public class GroundPlane
    {
        [NonSerialized]
        private Texture mGroundTexture;

        /// <summary>Height of the ground, in millimetres.</summary>
        public double Elevation { get; set; }

        public bool EnableTexture { get; set; }

        /// <summary>The renderer's texture; not written to the file.</summary>
        public Texture GroundTexture
        {
            get { return mGroundTexture; }
            set { mGroundTexture = value; }
        }
    }
}
