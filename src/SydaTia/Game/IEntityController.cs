namespace SydaTia.Game
{
    /// <summary>
    /// A controller that WorldController drives: Init once, Update every frame, Release when its
    /// row or the world goes away.
    /// </summary>
    public interface IEntityController
    {
        void Init();

        void Update();

        void Release();
    }
}
