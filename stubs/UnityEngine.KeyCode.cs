// Stands in for UnityEngine.KeyCode (Unity's values of the keys the game reads).
namespace UnityEngine
{
    public enum KeyCode
    {
        Alpha7 = 55,
        D = 100,
        M = 109
    }
}
