using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Engine.Renderer.Editor
{
    /// <summary>
    /// Editor for the collection of particle emitters.
    /// </summary>
    public class ParticleEmittersCollectionEditor : CollectionEditor
    {
        public ParticleEmittersCollectionEditor()
            : base(typeof(List<ParticleEmitter>))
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
            // Only emitter types registered with the manager can be created from the dialog.
            foreach (Type type in ParticleSystemManager.Instance.PropertyEmitterTypes.Values)
                list.Add(type);
            return list.ToArray();
        }

        /// <summary>
        /// Create a new instance of the new particle emitter type.
        /// </summary>
        protected override object CreateInstance(Type itemType)
        {
            ParticleSystem particleSystem = (ParticleSystem)Context.Instance;
            return particleSystem._EditorCreateEmitter( itemType );
        }

        /// <summary>
        /// Destroy an instance of the particle emitter
        /// </summary>
        protected override void DestroyInstance(object instance)
        {
            ParticleSystem particleSystem = (ParticleSystem)Context.Instance;
            ParticleEmitter particleEmitter = (ParticleEmitter)instance;
            particleSystem._EditorDestroyEmitter( particleEmitter );
        }

        /// <summary>
        /// Redirect all set items calls to the ParticleSystem
        /// to handle the sorting it needs and to call the base class.
        /// </summary>
        protected override object SetItems(object editValue, object[] value)
        {
            // The cast fails unless the edited property belongs to a ParticleSystem.
            ParticleSystem particleSystem = (ParticleSystem)Context.Instance;

            //First destroy any old items
            int i;
            ParticleEmitter particleEmitter;
            for (i = 0; i < particleSystem.Emitters.Count; i++)
            {
                particleEmitter = particleSystem.Emitters[ i ];
                // Emitters missing from the dialog's result were removed by the user and are
                // destroyed through the system.
                if (Array.IndexOf( value, particleEmitter ) == -1)
                {
                    particleSystem._EditorDestroyEmitter( particleEmitter );
                    // Removal shifts the later emitters down, so stepping back keeps the next one
                    // from being skipped.
                    i--;
                }
            }
            
            //Now reorder the list, since what the editor gives us may be in a different order
            ParticleEmitter[] array = new ParticleEmitter[ value.Length ];
            for (i = 0; i < array.Length; i++)
                array[i] = (ParticleEmitter)value[i];
            // The system is handed the dialog's order so its internal emitter list matches what
            // the user arranged.
            particleSystem._SortInternalEmittersList( array );

            // The base call runs last, once pruning and sorting on the system are complete.
            return base.SetItems(editValue, value);
        }
    }
}
