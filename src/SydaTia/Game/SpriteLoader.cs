using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// Gives the game's sprites by their bare asset name.
    /// </summary>
    public class SpriteLoader : TSingleton<SpriteLoader>
    {
        public Sprite GetSpriteByName(string name)
        {
            return Resources.Load<Sprite>(name);
        }

        public void ResetImageSprite(string name, Image image)
        {
            image.sprite = GetSpriteByName(name);
        }
    }
}
