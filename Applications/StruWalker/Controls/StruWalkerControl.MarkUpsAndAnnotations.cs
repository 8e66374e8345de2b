using System;
using System.Linq;
using TALLENEX.Applications.StruWalker.Controls.MarkUps;
using TALLENEX.Shared.Geometry;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>
    /// Members over the types of the tool panels' own model (mark-ups, annotations, centres
    /// of gravity): the hub keeps them and tells the panels of changes.
    /// </summary>
    public partial class StruWalkerControl
    {
        private static readonly string[] CentreOfGravityKeys = { "CentreOfGravity", "Centre Of Gravity" };

        public event EventHandler<MarkUpEventArgs> MarkUpAdded;

        public event EventHandler<MarkUpEventArgs> MarkUpChanged;

        public event EventHandler<MarkUpEventArgs> MarkUpRemoved;

        public event EventHandler<AnnotationEventArgs> AnnotationAdded;

        public event EventHandler<AnnotationEventArgs> AnnotationChanged;

        public event EventHandler<AnnotationEventArgs> AnnotationRemoved;

        public event EventHandler AnnotationTranslationsChanged;

        public void AddMarkUp(MarkUp markUp)
        {
            mDocument.MarkUps.Add(markUp);
            ChangesMade = true;
            MarkUpAdded?.Invoke(this, new MarkUpEventArgs(markUp));
            Invalidate(true);
        }

        public void RemoveMarkUp(MarkUp markUp)
        {
            if (mDocument.MarkUps.Remove(markUp))
            {
                ChangesMade = true;
                MarkUpRemoved?.Invoke(this, new MarkUpEventArgs(markUp));
                Invalidate(true);
            }
        }

        public void OnMarkUpChanged(MarkUp markUp)
        {
            ChangesMade = true;
            MarkUpChanged?.Invoke(this, new MarkUpEventArgs(markUp));
        }

        /// <summary>Adds the annotation to its entity's model and tells the panels.</summary>
        public void AddAnnotation(Annotation annotation)
        {
            annotation.Entity.ParentModel.Annotations.Add(annotation);
            ChangesMade = true;
            AnnotationAdded?.Invoke(this, new AnnotationEventArgs(annotation));
            Invalidate(true);
        }

        /// <summary>The nearest entity of a pick made through the view (null when none was hit).</summary>
        internal Entity EntityOf(TALLENEX.Shared.Graphics3D.PickResult result)
        {
            int model = result.GetMinDepthChild();
            int entity = model < 0 ? -1 : result.Children[model].GetMinDepthChild();
            return entity < 0 ? null : mDocument.Models[model].Entities[entity];
        }

        /// <summary>Gives each annotation the colour of its category.</summary>
        public void AssignAnnotationColorsByCategory()
        {
            foreach (Annotation annotation in mDocument.Annotations)
            {
                if (annotation.Category != null && Categories.ContainsKey(annotation.Category))
                {
                    annotation.DrawColor = Categories[annotation.Category];
                }
            }
            Invalidate(true);
        }

        public void OnAnnotationTranslationsChanged()
        {
            AnnotationTranslationsChanged?.Invoke(this, EventArgs.Empty);
            Invalidate(true);
        }

        /// <summary>
        /// Adds the centre of gravity (an attribute) of each selected entity, or of each assembly
        /// of the selection, to its model's centres and shows them.
        /// </summary>
        public void DisplaySelectedEntitiesCentreOfGravity(bool ofAssemblies)
        {
            var sources = ofAssemblies ? GetSelectedAssemblies().Cast<ModelObject>() : GetSelectedEntities().Cast<ModelObject>();
            foreach (ModelObject source in sources)
            {
                foreach (string key in CentreOfGravityKeys)
                {
                    Vector3 centre;
                    if (source.GetAttribute(key, out centre))
                    {
                        source.ParentModel.CentresOfGravity.Add(centre);
                        break;
                    }
                }
            }
            DisplayCentreOfGravity = true;
            Invalidate(true);
        }
    }
}
