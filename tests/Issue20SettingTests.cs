/*
 * Drives the settings panel through two host runs on one save. The first switches music and sound
 * off and checks the shown images and the order of audio log lines. The second restarts and
 * confirms that both flags stayed off. ShownImages pulls the image element names out of a dump.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class Issue20SettingTests
    {
        [Fact]
        public void SettingPanelSwitchesMusicAndSoundOffAndTheFlagsSurviveARestart()
        {
            using (var host = new HostRun())
            {
                TowerSave.WriteGuidesDone(host.dataDir);
                host.Run("wait 3", "click TopPanel/m_SettingBtn", "wait 1", "show SettingPanel",
                    "click SettingPanel/m_MusicBtn", "click SettingPanel/m_SoundBtn", "show SettingPanel", "click TopPanel/m_ShopBtn");
                Assert.Equal(new[] { "m_MusicOnImage", "m_SoundOnImage", "m_MusicOffImage", "m_SoundOffImage" }, ShownImages(host.output));
                // Everything played must be logged before the music stops; after that the shop
                // click is still logged, but no sound plays.
                int musicStop = host.log.IndexOf("AudioMgr: stop music Music_Bg");
                Assert.InRange(host.log.IndexOf("AudioMgr: play music Music_Bg"), 0, musicStop);
                Assert.InRange(host.log.IndexOf("AudioMgr: play sound Sound_ButtonClick"), 0, musicStop);
                Assert.DoesNotContain("play sound", host.log.Substring(musicStop));
                Assert.Contains("[Analytics] ShopClick", host.log.Substring(musicStop));

                host.Run("wait 3", "click TopPanel/m_SettingBtn", "wait 1", "show SettingPanel", "click SettingPanel/m_MusicBtn");
                Assert.Equal(new[] { "m_MusicOffImage", "m_SoundOffImage" }, ShownImages(host.output));
                Assert.DoesNotContain("play sound", host.log);
                Assert.DoesNotContain("stop music", host.log);
                // The single play is the music button turning music back on; sound stays off, so
                // the click plays no sound and nothing stops.
                Assert.Single(Regex.Matches(host.log, "AudioMgr: play music Music_Bg"));
            }
        }

        private static string[] ShownImages(string output)
        {
            // Captures the last path part before ": [image]", so "SettingPanel/m_MusicOnImage:
            // [image]" yields m_MusicOnImage.
            return Regex.Matches(output, @"/(\w+): \[image\]").Select(m => m.Groups[1].Value).ToArray();
        }
    }
}
