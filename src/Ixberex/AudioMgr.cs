using System;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Plays the game's sounds and its music, each only while its switch is on. The switches are
    /// kept in PlayerPrefs. Nothing is heard here: every play and every music start or stop is
    /// logged.
    /// </summary>
    public class AudioMgr : TMonoSingleton<AudioMgr>
    {
        private const string KEY_MUSIC_ENABLE = "AudioMgr_MusicEnable";
        private const string KEY_SOUND_ENABLE = "AudioMgr_SoundEnable";

        private bool m_IsMusicEnable = true;
        private bool m_IsSoundEnable = true;
        private string m_MusicName;
        private bool m_IsMusicPlaying;

        public override void OnSingletonInit()
        {
            m_IsMusicEnable = PlayerPrefs.GetInt(KEY_MUSIC_ENABLE, 1) == 1;
            m_IsSoundEnable = PlayerPrefs.GetInt(KEY_SOUND_ENABLE, 1) == 1;
        }

        /// <summary>
        /// Turning music off stops the music that plays; turning it on again starts it again.
        /// </summary>
        public bool isMusicEnable
        {
            get { return m_IsMusicEnable; }
            set
            {
                m_IsMusicEnable = value;
                PlayerPrefs.SetInt(KEY_MUSIC_ENABLE, value ? 1 : 0);
                PlayerPrefs.Save();
                if (value)
                {
                    StartMusic();
                }
                else
                {
                    StopMusic();
                }
            }
        }

        public bool isSoundEnable
        {
            get { return m_IsSoundEnable; }
            set
            {
                m_IsSoundEnable = value;
                PlayerPrefs.SetInt(KEY_SOUND_ENABLE, value ? 1 : 0);
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// The music to play from now on; it starts at once when music is on.
        /// </summary>
        public void PlayMusic(string name)
        {
            if (m_MusicName == name && m_IsMusicPlaying)
            {
                return;
            }
            StopMusic();
            m_MusicName = name;
            if (m_IsMusicEnable)
            {
                StartMusic();
            }
        }

        /// <summary>
        /// The clips have no length here, so a played sound ends at once: callback runs and
        /// customEventID (when not -1) is sent right after the play.
        /// </summary>
        public void PlaySound(string name, bool loop = false, Action callback = null, int customEventID = -1)
        {
            if (!m_IsSoundEnable)
            {
                return;
            }
            Log.i("AudioMgr: play sound " + name + (loop ? " (loop)" : string.Empty));
            if (callback != null)
            {
                callback();
            }
            if (customEventID != -1)
            {
                TSingleton<EventSystem>.S.Send(customEventID);
            }
        }

        /// <summary>
        /// A one-shot play of the sound, over whatever else plays.
        /// </summary>
        public void PlaySoundShoot(string name)
        {
            if (!m_IsSoundEnable)
            {
                return;
            }
            Log.i("AudioMgr: play sound shoot " + name);
        }

        private void StartMusic()
        {
            if (m_MusicName == null || m_IsMusicPlaying)
            {
                return;
            }
            m_IsMusicPlaying = true;
            Log.i("AudioMgr: play music " + m_MusicName);
        }

        private void StopMusic()
        {
            if (!m_IsMusicPlaying)
            {
                return;
            }
            m_IsMusicPlaying = false;
            Log.i("AudioMgr: stop music " + m_MusicName);
        }
    }
}
