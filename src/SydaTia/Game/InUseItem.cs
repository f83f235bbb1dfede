/*
 * Row for an active boost. It shows the rate icon and the remaining time, then follows the timer
 * from the data for ticks and expiry.
 */
using System;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class InUseItem : MonoBehaviour
    {
        [SerializeField] private Text m_TimeText;
        [SerializeField] private Image m_Icon;
 
        CustomTimer m_Timer;

        public void Init(InUseItemData data)
        {
            // The sprite name is built from the rate, so rate 2 loads "Item_Rate2".
            m_Icon.sprite = TSingleton<SpriteLoader>.S.GetSpriteByName("Item_Rate"+ data.rate);

            // The first text comes from the stored end time, which DateTime.Parse must be able to
            // read or it throws. Later ticks replace this text.
            long remainTime = (long) (DateTime.Parse(data.endTime) - DateTime.Now).TotalSeconds;
            m_TimeText.text = DateFormatHelper.FormatRemainTime(remainTime);
            m_Timer = data.GetTimer();
            m_Timer.timerReachAction += this.OnTimerReached;
            m_Timer.timerTickAction += this.OnTimerTick;
        }
        
        void OnTimerReached()
        {
            m_TimeText.text = string.Empty;
            Destroy(this.gameObject);
        }
		
        void OnTimerTick(float remainTime)
        {
            m_TimeText.text = DateFormatHelper.FormatRemainTime((long)remainTime);
        }

        void OnDisable()
        {
            // Unsubscribing stops the timer from calling back into a disabled or destroyed row.
            m_Timer.timerReachAction -= this.OnTimerReached;
            m_Timer.timerTickAction -= this.OnTimerTick;
        }
    }
}
