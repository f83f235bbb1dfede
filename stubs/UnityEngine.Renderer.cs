// Stands in for UnityEngine.Renderer and UnityEngine.ParticleSystemRenderer: sorting settings only.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }

    public sealed class ParticleSystemRenderer : Renderer
    {
    }
}
