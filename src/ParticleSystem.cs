using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Engine.Renderer.Editor;

namespace Engine.Renderer
{
    /// <summary>
    /// A particle system: its affectors and emitters.
    /// </summary>
    public class ParticleSystem
    {
        /// <summary>
        /// The system's affectors, edited in place by the collection editor.
        /// </summary>
        [Editor(typeof(ParticleAffectorsCollectionEditor), typeof(UITypeEditor))]
        public List<ParticleAffector> Affectors { get; } = new List<ParticleAffector>();

        /// <summary>
        /// The system's emitters, edited in place by the collection editor.
        /// </summary>
        [Editor(typeof(ParticleEmittersCollectionEditor), typeof(UITypeEditor))]
        public List<ParticleEmitter> Emitters { get; } = new List<ParticleEmitter>();

        /// <summary>
        /// Create an affector of the given type and add it to the system.
        /// </summary>
        public ParticleAffector _EditorCreateAffector(Type type)
        {
            ParticleAffector affector = (ParticleAffector)Activator.CreateInstance(type);
            Affectors.Add(affector);
            return affector;
        }

        /// <summary>
        /// Take the affector out of the system; one already gone is left alone.
        /// </summary>
        public void _EditorDestroyAffector(ParticleAffector affector)
        {
            Affectors.Remove(affector);
        }

        /// <summary>
        /// Give the system's affectors the order of the array.
        /// </summary>
        public void _SortInternalAffectorsList(ParticleAffector[] array)
        {
            Affectors.Clear();
            Affectors.AddRange(array);
        }

        /// <summary>
        /// Create an emitter of the given type and add it to the system.
        /// </summary>
        public ParticleEmitter _EditorCreateEmitter(Type type)
        {
            ParticleEmitter emitter = (ParticleEmitter)Activator.CreateInstance(type);
            Emitters.Add(emitter);
            return emitter;
        }

        /// <summary>
        /// Take the emitter out of the system; one already gone is left alone.
        /// </summary>
        public void _EditorDestroyEmitter(ParticleEmitter emitter)
        {
            Emitters.Remove(emitter);
        }

        /// <summary>
        /// Give the system's emitters the order of the array.
        /// </summary>
        public void _SortInternalEmittersList(ParticleEmitter[] array)
        {
            Emitters.Clear();
            Emitters.AddRange(array);
        }
    }
}
