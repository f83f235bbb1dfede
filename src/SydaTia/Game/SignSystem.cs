using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Start-up of the daily sign-in. The game has no sign-in data or panel, so the start only
    /// reports that it ran.
    /// </summary>
    public class SignSystem : TSingleton<SignSystem>
    {
        public void InitSignSystem()
        {
            Log.i("SignSystem: init");
        }
    }
}
