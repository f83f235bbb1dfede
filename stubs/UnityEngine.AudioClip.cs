// Stands in for UnityEngine.AudioClip: a silent placeholder named after its asset.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
    }
}
