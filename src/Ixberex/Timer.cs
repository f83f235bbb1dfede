/*
 * Keeps a list of pending timers and checks them once per frame from AppLoopMgr's onUpdate, which
 * OnSingletonInit subscribes to. Post2Really adds an item that falls due one interval from now on
 * the real-time clock and returns its id; Cancel removes it by that id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Calls back every given number of real seconds, driven by AppLoopMgr's frames. The callback
    /// gets the tick count, starting at 1. A repeat count of -1 repeats until cancelled.
    /// </summary>
    public class Timer : TMonoSingleton<Timer>
    {
        private class TimerItem
        {
            public int id;
            public Action<int> callback;
            public float interval;
            public int repeatCount;
            public int tickCount;
            public float nextTime;
            /// <summary>
            /// Set by Cancel so that an item removed during a frame is still skipped by that
            /// frame's snapshot.
            /// </summary>
            public bool isCancelled;
        }

        private List<TimerItem> m_ItemList = new List<TimerItem>();
        /// <summary>
        /// Ids start at 1 and only increase, so an id is never handed out twice.
        /// </summary>
        private int m_NextId = 1;

        public override void OnSingletonInit()
        {
            AppLoopMgr.S.onUpdate += OnUpdate;
        }

        public int Post2Really(Action<int> callback, float seconds, int repeatCount)
        {
            TimerItem item = new TimerItem();
            item.id = m_NextId++;
            item.callback = callback;
            item.interval = seconds;
            item.repeatCount = repeatCount;
            // Unscaled real time, so pausing or scaling game time does not delay the timer.
            item.nextTime = Time.realtimeSinceStartup + seconds;
            m_ItemList.Add(item);
            return item.id;
        }

        public void Cancel(int id)
        {
            for (int i = 0; i < m_ItemList.Count; ++i)
            {
                if (m_ItemList[i].id == id)
                {
                    m_ItemList[i].isCancelled = true;
                    m_ItemList.RemoveAt(i);
                    return;
                }
            }
        }

        private void OnUpdate()
        {
            float now = Time.realtimeSinceStartup;
            // A snapshot, so callbacks that post or cancel timers do not disturb this loop.
            TimerItem[] items = m_ItemList.ToArray();
            for (int i = 0; i < items.Length; ++i)
            {
                TimerItem item = items[i];
                if (item.isCancelled || now < item.nextTime)
                {
                    continue;
                }
                item.tickCount++;
                // Added to the due time, not to now, so the schedule does not drift; a timer late
                // by several intervals fires once per frame until it catches up, and an interval
                // of 0 fires every frame.
                item.nextTime += item.interval;
                // Only a positive repeat count ends a timer, so 0 repeats like -1. With
                // repeatCount 3 the item is removed on tick 3, before its callback runs, so
                // cancelling its id from inside that callback does nothing.
                if (item.repeatCount > 0 && item.tickCount >= item.repeatCount)
                {
                    Cancel(item.id);
                }
                item.callback(item.tickCount);
            }
        }
    }
}
