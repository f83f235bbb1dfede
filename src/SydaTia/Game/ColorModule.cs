using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Start-up of the game's colour settings. The game reads no colour data, so Init only reports
    /// that it ran.
    /// </summary>
    public class ColorModule : TSingleton<ColorModule>
    {
        public void Init()
        {
            Log.i("ColorModule: init");
        }
    }
}
