/*
 * Cooking block view. On setup it spawns the male workers the block's data calls for, wires each
 * one to the spawn, food-container and cooker transforms, and starts the looping chef skeleton
 * animation. A tap on the background button sends every worker moving. On upgrade it spawns only
 * the missing workers, and on reset it destroys the surplus from the end of the list, so the
 * worker count follows GetFellowCount. The food icon shows only while the food amount is above
 * zero, and a long enough food collection briefly shows a food animation.
 */
using Spine.Unity;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class CookContent : BlockContent
    {
        [SerializeField]
        private Transform m_FellowSpawnPos;

        [SerializeField]
        private Transform m_FoodContainerPos;

        [SerializeField]
        private Transform m_CookerPos;

        [SerializeField]
        private Transform m_FellowParent;

        [SerializeField]
        private Button m_BgBtn;

        [SerializeField] 
        private Image m_FoodIcon;

        [SerializeField] 
        private Animator m_FoodAnim;

        [SerializeField] 
        private SkeletonGraphic m_ChefAnim;
        
        protected override void Init()
        {
            base.Init();

            //塞小人
            var fellows = SpawnFellows(SexType.Man, m_FellowSpawnPos.GetComponent<RectTransform>().anchoredPosition3D, m_FellowParent);
            // Every spawned worker starts at the spawn point's anchored position. Each one is
            // initialised, added to m_FellowList and then asked to CheckMove.
            foreach (var fellow in fellows)
            {
                var cookFellow = fellow.GetComponent<WorkerInBlock>();
                //move和audio控制动作
                cookFellow.Init(this, m_FellowSpawnPos, m_FoodContainerPos, m_CookerPos);
                m_FellowList.Add(cookFellow);
                cookFellow.CheckMove();
            }

            m_BgBtn.onClick.AddListener(() =>
            {
                WorkerStartMove();
            });

            ReloadFoodImage();
            
            // Both food visuals start hidden. RefreshFoodIcon and OnBlockFoodCollected turn them
            // on later.
            m_FoodIcon.gameObject.SetActive(false);
            m_FoodAnim.gameObject.SetActive(false);
            
            // Track 0 loops the chef animation whose name comes from the block data.
            m_ChefAnim.AnimationState.SetAnimation(0, m_BlockItemData.GetChefAnimationName(), true);
        }

        public void WorkerStartMove()
        {
            foreach (WorkerInBlock fellow in m_FellowList)
            {
                fellow.StartMove();
            }
        }

        public void WorkerCheckMove()
        {
            foreach (WorkerInBlock fellow in m_FellowList)
            {
                fellow.CheckMove();
            }
        }

        protected override void OnBlockUpgraded()
        {
            base.OnBlockUpgraded();

            int fellowCount = GetFellowCount();
            int count = m_FellowList.Count;

            // Only growth is handled here. Example: the data says 4 workers and 2 exist, so 2 more
            // are spawned. A surplus is left for OnBlockReseted.
            int deltaCount = fellowCount - count;
            if (deltaCount > 0)
            {
                for (int i = 0; i < deltaCount; i++)
                {
                    var fellow = SpawnSingleFellow(SexType.Man, m_FellowSpawnPos.GetComponent<RectTransform>().anchoredPosition3D, m_FellowParent);
                    var cookFellow = fellow.GetComponent<WorkerInBlock>();
                    cookFellow.Init(this, m_FellowSpawnPos, m_FoodContainerPos, m_CookerPos);
                    m_FellowList.Add(cookFellow);
                }
            }

            // CheckMove runs on all workers here, including the ones just spawned, which are added
            // above without their own CheckMove call.
            foreach (WorkerInBlock fellow in m_FellowList)
            {
                fellow.CheckMove();
            }

        }

        protected override void OnBlockReseted()
        {
            base.OnBlockReseted();

            int fellowCountInData = GetFellowCount();
            int count = m_FellowList.Count;

            // Destroys the surplus from the tail. Example: with 5 workers and 3 in the data, the
            // last two entries are destroyed and removed, and the first three stay.
            int deltaCount = count - fellowCountInData;
            if (deltaCount > 0)
            {
                for (int i = 0; i < deltaCount; i++)
                {
                    // The count is read again on each pass because RemoveAt shortens the list.
                    var fellowCount = m_FellowList.Count;
                    GameObject.Destroy(m_FellowList[fellowCount - 1].gameObject);
                    m_FellowList.RemoveAt(fellowCount - 1);
                }
            }
        }


        private void ReloadFoodImage()
        {
            m_FoodIcon.sprite = TSingleton<SpriteLoader>.S.GetSpriteByName(m_BlockItemData.GetFoodImageName());
            // The icon and every Image under the food animation get the same sprite, looked up by
            // the block's food image name.
            var childComp = m_FoodAnim.GetComponentsInChildren<Image>();
            foreach (var item in childComp)
            {
                item.sprite = TSingleton<SpriteLoader>.S.GetSpriteByName(m_BlockItemData.GetFoodImageName());
            }

        }


        protected override void OnBlockFoodCollected(float time)
        {
            // A collection with a time of 1 or less shows nothing. A longer one, such as 2.5,
            // shows the animation, and CallWithDelay hides it again after 1 second.
            if (time > 1)
            {
                m_FoodAnim.gameObject.SetActive(true);

                this.CallWithDelay(() =>
                {
                    m_FoodAnim.gameObject.SetActive(false);
                }, 1.0f);
            }
        }

        protected override void OnFoodChanged()
        {
            RefreshFoodIcon();
        }

        private void RefreshFoodIcon()
        {
            // activeSelf is checked first, so SetActive is called only when the visible state has
            // to flip.
            if (m_FoodNum > 0)
            {
                if (!m_FoodIcon.gameObject.activeSelf)
                {
                    m_FoodIcon.gameObject.SetActive(true);
                }
            }
            else
            {
                if (m_FoodIcon.gameObject.activeSelf)
                {
                    m_FoodIcon.gameObject.SetActive(false);
                }
            }
        }
    }
}
