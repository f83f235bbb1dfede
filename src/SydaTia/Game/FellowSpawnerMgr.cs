/*
 * Singleton that loads worker prefabs once and clones them under UI parents. Init must run before
 * any spawn call, because the spawn methods instantiate the stored prefab objects. Each spawn
 * resets the clone's local scale to one and its rotation to zero, then places it at the given
 * anchored position. This way the prefab's own transform values do not carry over.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class FellowSpawnerMgr : TSingleton<FellowSpawnerMgr>
    {
        private ResLoader m_FellowManLoader;
        private ResLoader m_FellowWomanLoader;
        private ResLoader m_CookFellowInTopFloorLoader;

        private Object m_FellowManObj;
        private Object m_FellowWomanObj;
        private Object m_CookFellowInTopFloorObj;

        public void Init()
        {
            m_FellowManLoader = ResLoader.Allocate("FellowManLoader", null);
            m_CookFellowInTopFloorLoader = ResLoader.Allocate("CookFellowOnGround", null);

            // If a prefab fails to load, its loader is returned with Recycle2Cache and the object
            // field stays null.
            m_FellowManObj = m_FellowManLoader.LoadSync(Define.WORKER_IN_BLOCK);
            if (null == m_FellowManObj)
            {
                m_FellowManLoader.Recycle2Cache();
            }

            m_CookFellowInTopFloorObj = m_CookFellowInTopFloorLoader.LoadSync(Define.FELLOW_COOK_IN_TOP_FLOOR_PREFAB);
            if (null == m_CookFellowInTopFloorObj)
            {
                m_CookFellowInTopFloorLoader.Recycle2Cache();
            }
        }

        /// <summary>
        /// Spawns as many clones as the block's GetFellowCount reports, each activated and placed
        /// at the same spawn position. A count of zero gives an empty list.
        /// </summary>
        public List<GameObject> SpawnFellows(BlockContent block, SexType sexType, Vector3 spawnPos, Transform parent)
        {
            List<GameObject> ret = new List<GameObject>();

            var fellowCount = block.GetFellowCount();

            for (int i = 0; i < fellowCount; ++i)
            {
                var go = Object.Instantiate(m_FellowManObj) as GameObject;
                go.SetActive(true);
                // Setting parent directly keeps the world transform. That is why scale, rotation
                // and anchored position are reset right after it.
                go.transform.parent = parent;
                var trans = go.GetComponent<RectTransform>();
                trans.localScale = new Vector3(1, 1, 1);
                trans.localEulerAngles = Vector3.zero;
                trans.anchoredPosition3D = spawnPos;

                ret.Add(go);
            }

            return ret;
        }

        /// <summary>
        /// Chooses the prefab by sex type. Unlike SpawnFellows it never calls SetActive, so the
        /// clone keeps the prefab's own active state.
        /// </summary>
        public GameObject SpawnSingleFellow(BlockContent block, SexType sexType, Vector3 spawnPos, Transform parent)
        {
            Object obj = null;
            if (sexType == SexType.Man)
            {
                obj = m_FellowManObj;
            }
            else
            {
                obj = m_FellowWomanObj;
            }
            var go = Object.Instantiate(obj) as GameObject;
            go.transform.parent = parent;
            var trans = go.GetComponent<RectTransform>();
            trans.localScale = new Vector3(1, 1, 1);
            trans.localEulerAngles = Vector3.zero;
            trans.anchoredPosition3D = spawnPos;

            return go;
        }

        public GameObject SpawnCookFellowInTopFloor(Vector3 spawnPos, Transform parent)
        {
            var go = Object.Instantiate(m_CookFellowInTopFloorObj) as GameObject;
            go.transform.parent = parent;
            var trans = go.GetComponent<RectTransform>();
            trans.localScale = new Vector3(1, 1, 1);
            trans.localEulerAngles = Vector3.zero;
            trans.anchoredPosition3D = spawnPos;

            return go;
        }

        public void RecycleFellow(GameObject go)
        {
        }
    }
}
