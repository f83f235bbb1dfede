// Stands in for UnityEngine.Sprite: a blank placeholder named after its asset.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
    }
}
