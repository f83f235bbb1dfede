// Stands in for UnityEngine.Camera: nothing is drawn; it maps screen points to world points
// (orthographic, centred on the camera).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        private float HalfWidth
        {
            get { return orthographicSize * Screen.width / Screen.height; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            float x = centre.x + (position.x / Screen.width * 2f - 1f) * HalfWidth;
            float y = centre.y + (position.y / Screen.height * 2f - 1f) * orthographicSize;
            return new Vector3(x, y, centre.z + position.z);
        }
    }
}
