namespace Ixberex
{
    /// <summary>
    /// A step of a start-up process: OnBegin runs once, then OnExecute once per frame until
    /// isFinish is set.
    /// </summary>
    public class ExecuteNode
    {
        public bool isFinish { get; protected set; }

        public virtual void OnBegin()
        {
        }

        public virtual void OnExecute()
        {
        }
    }
}
