using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// The game's music. AudioMgr plays it while music is switched on and stops and restarts it
    /// with the switch.
    /// </summary>
    public class MusicMgr : TSingleton<MusicMgr>
    {
        private const string BG_MUSIC = "Music_Bg";

        public void PlayBgMusic()
        {
            TMonoSingleton<AudioMgr>.S.PlayMusic(BG_MUSIC);
        }
    }
}
