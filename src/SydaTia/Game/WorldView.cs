/*
 * MonoBehaviour singleton that exposes the world screen's scene references through read-only
 * properties; WorldController reads its roots, elevator, ground view and robot view to build and
 * lay out the world.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class WorldView : TMonoSingleton<WorldView>
	{
        /// <summary>
        /// Set in the Unity inspector, since nothing in this class assigns them, so an empty slot
        /// reads as null through its getter.
        /// </summary>
        [SerializeField]
        Transform m_ContentRoot;
        [SerializeField]
        Transform m_ItemRoot;
        [SerializeField]
        ScrollRect m_ScrollRect;

        [SerializeField]
        Elevator m_Elevator;
        [SerializeField]
        GroundView m_GroundView;
        [SerializeField]
        RobotView m_RobotView;   

        public Transform ContentRoot
		{
            get
			{
                return m_ContentRoot;
			}            
        }

        public Transform ItemRoot
        {
            get
            {
                return m_ItemRoot;
            }        
        }

        public ScrollRect ScrollRect
		{
            get
			{
                return m_ScrollRect;
			}
		}

        public Elevator Elevator
        {
            get
            {
                return m_Elevator;
            }
        }

        public GroundView GroundView
        {
            get
            {
                return m_GroundView;
            }
        }

        public RobotView RobotView
        {
            get
            {
                return m_RobotView;
            }
        }
	}
}
