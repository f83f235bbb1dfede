// Stands in for UnityEngine.Camera: nothing is drawn; it maps screen points to world points
// (orthographic, centred on the camera).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }

        public static Camera main
        {
            get
            {
                foreach (Camera camera in Object.FindObjectsOfType<Camera>())
                {
                    if (camera.enabled)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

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

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            float x = ((position.x - centre.x) / HalfWidth + 1f) / 2f * Screen.width;
            float y = ((position.y - centre.y) / orthographicSize + 1f) / 2f * Screen.height;
            return new Vector3(x, y, position.z - centre.z);
        }
    }
}
