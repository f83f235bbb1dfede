using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// The "+coins" label a ground worker shows when paid: it appears at the given local position,
    /// rises for a second and is destroyed.
    /// </summary>
    public class CoinReward : MonoBehaviour
    {
        private const float LIFE_TIME = 1.0f;
        private const float RISE_SPEED = 60f;

        [SerializeField]
        private Text m_CoinText;

        private float m_Time;

        public void ShowCoinRewardEffect(Vector3 pos, double coinNum)
        {
            GetComponent<RectTransform>().anchoredPosition3D = pos;
            m_CoinText.text = "+" + StringHelper.MinifyFormat(coinNum);
            m_Time = 0;
        }

        private void Update()
        {
            m_Time += Time.deltaTime;
            transform.localPosition += new Vector3(0, RISE_SPEED * Time.deltaTime, 0);
            if (m_Time >= LIFE_TIME)
            {
                Destroy(gameObject);
            }
        }
    }
}
