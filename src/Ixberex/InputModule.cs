namespace Ixberex
{
    /// <summary>
    /// The input module of the module container. The game reads its input itself (InputMgr, the
    /// panels' buttons, EasyTouch), so nothing in src asks this module for more than being added.
    /// </summary>
    public class InputModule : AbstractModule
    {
    }
}
