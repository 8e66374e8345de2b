using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.Utility;

namespace TALLENEX.Applications.StruWalker.Controls.ViewPoints
{
    /// <summary>
    /// A saved view: the camera, a thumbnail, what was hidden or isolated, the clip planes in use and
    /// the entities' colours and display flags at the time.
    /// </summary>
    public partial class ViewPoint
    {
        private readonly List<EntityVisual> mEntityVisuals = new List<EntityVisual>();
        private StoredCamera mCamera;
        private List<string> mParentModelIdentifiers = new List<string>();
        private List<Entity> mHiddenEntities = new List<Entity>();
        [NonSerialized]
        private List<ClipPlane> mEnabledClipPlanes;

        public string Notes { get; set; }

        /// <summary>The camera; null for a viewpoint whose view was never stored.</summary>
        public CameraSetup? Viewpoint
        {
            get { return StoredCamera.Get(mCamera); }
            set { mCamera = StoredCamera.From(value); }
        }

        public Image ViewPointImage { get; set; }

        public DateTime ModifiedDateTime { get; set; }

        public List<string> ParentModelIdentifiers
        {
            get { return mParentModelIdentifiers; }
            set { mParentModelIdentifiers = value ?? new List<string>(); }
        }

        public List<Entity> HiddenEntities
        {
            get { return mHiddenEntities; }
            set { mHiddenEntities = value == null ? new List<Entity>() : value.ToList(); }
        }

        /// <summary>The renderer's clip planes are not written with the document; a read viewpoint has none.</summary>
        public List<ClipPlane> EnabledClipPlanes
        {
            get { return mEnabledClipPlanes ?? (mEnabledClipPlanes = new List<ClipPlane>()); }
            set { mEnabledClipPlanes = value == null ? new List<ClipPlane>() : value.ToList(); }
        }

        /// <summary>The clash pair isolated when the viewpoint was saved from a clash result.</summary>
        public Pair<Entity, Entity> IsolatedClashEntities { get; set; }

        public bool Selected { get; set; }

        /// <summary>Stores every entity's colour, transparency and display flags.</summary>
        public void SetEntityVisualSettings(StruWalkerDocument document)
        {
            mEntityVisuals.Clear();
            foreach (StruWalkerModel model in document.Models)
            {
                for (int i = 0; i < model.Entities.Count; i++)
                {
                    Entity entity = model.Entities[i];
                    mEntityVisuals.Add(new EntityVisual(model.Identifier, i, entity.DisplayColor, entity.Transparency, entity.DisplayFlags));
                }
            }
        }

        /// <summary>Gives the entities the colours, transparency and display flags stored with the viewpoint.</summary>
        public void ApplyEntityVisualSettings(StruWalkerDocument document)
        {
            foreach (EntityVisual visual in mEntityVisuals)
            {
                StruWalkerModel model = document.Models.FirstOrDefault(item => item.Identifier == visual.ModelIdentifier);
                if (model != null && visual.Index < model.Entities.Count)
                {
                    Entity entity = model.Entities[visual.Index];
                    entity.DisplayColor = visual.Color;
                    entity.Transparency = visual.Transparency;
                    entity.DisplayFlags = visual.DisplayFlags;
                }
            }
        }

        [Serializable]
        private class EntityVisual
        {
            public EntityVisual(string modelIdentifier, int index, Color color, byte transparency, Entity.DisplayFlag displayFlags)
            {
                ModelIdentifier = modelIdentifier;
                Index = index;
                Color = color;
                Transparency = transparency;
                DisplayFlags = displayFlags;
            }

            public string ModelIdentifier { get; private set; }

            public int Index { get; private set; }

            public Color Color { get; private set; }

            public byte Transparency { get; private set; }

            public Entity.DisplayFlag DisplayFlags { get; private set; }
        }
    }

    /// <summary>A camera setup in a form the document file can hold.</summary>
    [Serializable]
    internal class StoredCamera
    {
        private Vector3 mTarget;
        private Quaternion mRotation;
        private double mScale;
        private double mFov;

        public static StoredCamera From(CameraSetup? setup)
        {
            return setup.HasValue
                ? new StoredCamera { mTarget = setup.Value.Target, mRotation = setup.Value.Rotation, mScale = setup.Value.Scale, mFov = setup.Value.Fov }
                : null;
        }

        public static CameraSetup? Get(StoredCamera camera)
        {
            if (camera == null)
            {
                return null;
            }
            return new CameraSetup { Target = camera.mTarget, Rotation = camera.mRotation, Scale = camera.mScale, Fov = camera.mFov };
        }
    }
}
