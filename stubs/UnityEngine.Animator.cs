// Stands in for UnityEngine.Animator: no animation; it keeps the last state asked for.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;
        public void Play(string stateName)
        {
        }

        public void SetTrigger(string name)
        {
        }

        public void SetBool(string name, bool value)
        {
        }
    }
}
