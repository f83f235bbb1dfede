using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// The clear window of the guide's clip mask: ShowClip puts it over an item, moved by a world
    /// offset and then by yOffset in local y, and gives it the item's size.
    /// </summary>
    public class UIClipImage : MonoBehaviour
    {
        public void ShowClip(RectTransform target, float yOffset, Vector3 worldOffset)
        {
            transform.position = target.position + worldOffset;
            transform.localPosition += new Vector3(0, yOffset, 0);
            GetComponent<RectTransform>().sizeDelta = target.sizeDelta;
        }
    }
}
