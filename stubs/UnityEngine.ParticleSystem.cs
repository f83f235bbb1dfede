// Stands in for UnityEngine.ParticleSystem: no particles; it carries its renderer.
namespace UnityEngine
{
    [RequireComponent(typeof(ParticleSystemRenderer))]
    public sealed class ParticleSystem : Component
    {
    }
}
