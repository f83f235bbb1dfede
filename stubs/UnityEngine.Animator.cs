// Stands in for UnityEngine.Animator: no animation.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
    }
}
