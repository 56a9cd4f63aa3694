namespace Engine.Renderer
{
    /// <summary>
    /// A particle affector of a particle system.
    /// </summary>
    public class ParticleAffector
    {
    }
}
