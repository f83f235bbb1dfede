using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Start-up of the game's input. Touches reach the game through EasyTouch and the buttons, so
    /// there is nothing more to set up.
    /// </summary>
    public class InputMgr : TSingleton<InputMgr>
    {
        public void Init()
        {
            Log.i("InputMgr: init");
        }
    }
}
