// Stands in for DOTween (DG.Tweening): float tweens that run over the engine's frames towards their end
// value and stop when killed.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public abstract class Tween
    {
        internal bool m_Active = true;

        /// <summary>
        /// Advances by dt seconds; true once the tween has reached its end.
        /// </summary>
        internal abstract bool Step(float dt);

        internal abstract void Finish();
    }

    public abstract class Tweener : Tween
    {
    }

    internal sealed class FloatTweener : Tweener
    {
        private DOGetter<float> m_Getter;
        private DOSetter<float> m_Setter;
        private float m_EndValue;
        private float m_Duration;
        private float m_Elapsed;
        private bool m_Started;
        private float m_StartValue;

        public FloatTweener(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            m_Getter = getter;
            m_Setter = setter;
            m_EndValue = endValue;
            m_Duration = duration;
        }

        internal override bool Step(float dt)
        {
            if (!m_Started)
            {
                m_Started = true;
                m_StartValue = m_Getter();
            }
            m_Elapsed += dt;
            if (m_Elapsed >= m_Duration)
            {
                m_Setter(m_EndValue);
                return true;
            }
            // OutQuad, DOTween's default ease.
            float p = m_Elapsed / m_Duration;
            p = 1f - (1f - p) * (1f - p);
            m_Setter(m_StartValue + (m_EndValue - m_StartValue) * p);
            return false;
        }

        internal override void Finish()
        {
            m_Setter(m_EndValue);
        }
    }

    public static class DOTween
    {
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            FloatTweener tweener = new FloatTweener(getter, setter, endValue, duration);
            DOTweenComponent.Add(tweener);
            return tweener;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.m_Active)
            {
                return;
            }
            t.m_Active = false;
            if (complete)
            {
                // Only the end value is set here, since this stub has no callbacks, whereas
                // DOTween's Kill(true) also runs the tween's completion callbacks.
                t.Finish();
            }
        }
    }

    /// <summary>
    /// The hidden object "[DOTween]" whose Update steps every running tween by the frame's delta time.
    /// </summary>
    internal class DOTweenComponent : MonoBehaviour
    {
        private static DOTweenComponent s_Instance;
        private readonly List<Tween> m_Tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (s_Instance == null)
            {
                // This stub does not mark the object DontDestroyOnLoad, unlike DOTween, so a scene
                // change ends the running tweens and the next To makes a new object.
                s_Instance = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            }
            s_Instance.m_Tweens.Add(tween);
        }

        private void Update()
        {
            Tween[] running = m_Tweens.ToArray();
            foreach (Tween tween in running)
            {
                if (tween.m_Active && tween.Step(Time.deltaTime))
                {
                    tween.m_Active = false;
                }
            }
            m_Tweens.RemoveAll(t => !t.m_Active);
        }
    }
}
