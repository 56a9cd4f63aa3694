using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Engine.Renderer.Editor
{
    /// <summary>
    /// Editor for the collection of particle affectors.
    /// </summary>
    public class ParticleAffectorsCollectionEditor : CollectionEditor
    {
        public ParticleAffectorsCollectionEditor()
            : base(typeof(List<ParticleAffector>))
        {
        }

        /// <summary>
        /// Override the CreateNewItemTypes method in order to allow only
        /// certain types to be created.
        /// </summary>
        protected override Type[] CreateNewItemTypes()
        {
            //Only allow valid types to be created from here
            List<Type> list = new List<Type>();
            // The dialog's Add button lists only the registered affector types, in the order the
            // manager's dictionary yields them.
            foreach (Type type in ParticleSystemManager.Instance.PropertyAffectorTypes.Values)
                list.Add( type );
            return list.ToArray ();
        }

        /// <summary>
        /// Create a new instance of the new particle affector type.
        /// </summary>
        protected override object CreateInstance(Type itemType)
        {
            // Context.Instance is the object whose property is being edited, so this editor must
            // only be attached to a ParticleSystem property or the cast throws.
            ParticleSystem particleSystem = (ParticleSystem)Context.Instance;
            return particleSystem._EditorCreateAffector( itemType );
        }

        /// <summary>
        /// Destroy an instance of the particle affector
        /// </summary>
        protected override void DestroyInstance(object instance)
        {
            ParticleSystem particleSystem = (ParticleSystem)Context.Instance;
            ParticleAffector particleAffector = (ParticleAffector)instance;
            particleSystem._EditorDestroyAffector( particleAffector );
        }

        /// <summary>
        /// Redirect all set items calls to the ParticleSystem
        /// to handle the sorting it needs and to call the base class.
        /// </summary>
        protected override object SetItems(object editValue, object[] value)
        {
            ParticleSystem particleSystem = (ParticleSystem)Context.Instance;

            //First destroy any old items
            for (int i = 0; i < particleSystem.Affectors.Count; i++)
            {
                ParticleAffector particleAffector = particleSystem.Affectors[ i ];
                // An affector absent from the edited array was removed in the dialog, so it is
                // destroyed through the system rather than left in its list.
                if (Array.IndexOf( value, particleAffector ) == -1)
                {
                    particleSystem._EditorDestroyAffector( particleAffector );
                    // Destroying it shifts the following entries down one place, so the same index
                    // is checked again; without this the next affector would be skipped.
                    i--;
                }
            }

            //Now reorder the list, since what the editor gives us may be in a different order
            ParticleAffector[] array = new ParticleAffector[value.Length];
            for (int i = 0; i < array.Length; i++)
                array[i] = (ParticleAffector)value[i];
            // The system takes on the dialog's order, for example [B, A] after the user moves B
            // up.
            particleSystem._SortInternalAffectorsList( array );

            // Only after the system's own list is pruned and sorted is the base editor allowed to
            // store the new items.
            return base.SetItems(editValue, value);
        }
    }
}
