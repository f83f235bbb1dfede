/*
 * Holds a recipe icon's background and icon images, exposed as read/write properties. It also
 * defines a controller that stores the view it is given and whose Init, Release and Update have
 * empty bodies.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class RecipeIconController : IEntityController
    {
        RecipeIconView m_View;

        public RecipeIconController(RecipeIconView view)
        {
            m_View = view;
        }

        public void Init()
        {
        }

        public void Release()
        {
        }

        public void Update()
        {
        }
    }

    public class RecipeIconView : MonoBehaviour
    {
        #region Field
        [SerializeField]
        Image m_BgImg;
        /// <summary>
        /// Both properties return and replace the serialized field directly, so setting one changes
        /// what the inspector reference points to at runtime.
        /// </summary>
        public Image BgImg
        {
            get
            {
                return m_BgImg;
            }
            set
            {
                m_BgImg = value;
            }
        }

        [SerializeField]
        Image m_IconImg;
        public Image IconImg
        {
            get
            {
                return m_IconImg;
            }
            set
            {
                m_IconImg = value;
            }
        }
        #endregion Field
    }
}
