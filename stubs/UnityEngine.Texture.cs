// Stands in for UnityEngine.Texture and UnityEngine.Texture2D: blank placeholders named after their asset.
namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }
}
