// Stands in for the Spine runtime (spine-csharp and spine-unity): a UI skeleton whose AnimationState plays
// named animations on tracks over the engine's frames. Every animation lasts one second (times the
// skeleton's timeScale); a track entry raises Complete at the end of each cycle. Nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace Spine
{
    public class TrackEntry
    {
        internal const float DURATION = 1f;

        internal bool m_Loop;
        internal float m_TrackTime;
        internal bool m_Done;

        public event AnimationState.TrackEntryDelegate Complete;

        internal TrackEntry(string animationName, bool loop)
        {
            m_Loop = loop;
        }

        internal void Update(float delta)
        {
            if (m_Done)
            {
                return;
            }
            float before = m_TrackTime;
            m_TrackTime += delta;
            int cyclesBefore = (int)(before / DURATION);
            int cyclesAfter = (int)(m_TrackTime / DURATION);
            for (int i = cyclesBefore; i < cyclesAfter && !m_Done; i++)
            {
                // A non-looping entry completes once and then holds its last pose.
                m_Done = !m_Loop;
                Complete?.Invoke(this);
            }
        }
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        private TrackEntry[] m_Tracks = new TrackEntry[4];

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            if (trackIndex >= m_Tracks.Length)
            {
                System.Array.Resize(ref m_Tracks, trackIndex + 1);
            }
            TrackEntry entry = new TrackEntry(animationName, loop);
            m_Tracks[trackIndex] = entry;
            return entry;
        }

        internal void Update(float delta)
        {
            foreach (TrackEntry entry in m_Tracks)
            {
                if (entry != null)
                {
                    entry.Update(delta);
                }
            }
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : MaskableGraphic
    {
        public float timeScale = 1f;
        private AnimationState m_AnimationState = new AnimationState();

        public AnimationState AnimationState
        {
            get { return m_AnimationState; }
        }

        private void Update()
        {
            m_AnimationState.Update(Time.deltaTime * timeScale);
        }
    }

    /// <summary>
    /// Keeps its object on a bone of the skeleton; with nothing drawn it only remembers the bone.
    /// </summary>
    public class BoneFollowerGraphic : MonoBehaviour
    {
        public SkeletonGraphic skeletonGraphic;
        public string boneName;

        public bool SetBone(string name)
        {
            boneName = name;
            return true;
        }
    }
}
