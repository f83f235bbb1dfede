// Stands in for UnityEngine.Rect: only its size.
namespace UnityEngine
{
    public struct Rect
    {
        public float width;
        public float height;

        public Rect(float width, float height)
        {
            this.width = width;
            this.height = height;
        }
    }
}
