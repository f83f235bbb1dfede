// Stands in for UnityEngine.AudioClip: a silent placeholder named after its asset.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length
        {
            get { return 0f; }
        }
    }
}
