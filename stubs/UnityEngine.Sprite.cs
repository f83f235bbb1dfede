// Stands in for UnityEngine.Sprite: a blank placeholder named after its asset.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        public Rect rect
        {
            get { return new Rect(0f, 0f, 100f, 100f); }
        }
    }
}
