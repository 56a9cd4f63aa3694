using System;
using System.Collections.Generic;

namespace Engine.Renderer
{
    /// <summary>
    /// Holds the particle affector and emitter types that can be created, by name.
    /// </summary>
    public class ParticleSystemManager
    {
        /// <summary>
        /// The one manager.
        /// </summary>
        public static ParticleSystemManager Instance { get; } = new ParticleSystemManager();

        /// <summary>
        /// The particle affector types that can be created, by name.
        /// </summary>
        public Dictionary<string, Type> PropertyAffectorTypes { get; } = new Dictionary<string, Type>();

        /// <summary>
        /// The particle emitter types that can be created, by name.
        /// </summary>
        public Dictionary<string, Type> PropertyEmitterTypes { get; } = new Dictionary<string, Type>();

        private ParticleSystemManager()
        {
            PropertyAffectorTypes.Add(typeof(ParticleAffector).Name, typeof(ParticleAffector));
            PropertyEmitterTypes.Add(typeof(ParticleEmitter).Name, typeof(ParticleEmitter));
        }
    }
}
