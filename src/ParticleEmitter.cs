namespace Engine.Renderer
{
    /// <summary>
    /// A particle emitter of a particle system.
    /// </summary>
    public class ParticleEmitter
    {
    }
}
