// Stands in for UnityEngine.Renderer and UnityEngine.ParticleSystemRenderer: sorting settings only.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public int sortingOrder { get; set; }
    }

    public sealed class ParticleSystemRenderer : Renderer
    {
    }
}
