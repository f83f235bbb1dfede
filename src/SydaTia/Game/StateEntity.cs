/*
 * Unity component base that holds a state machine reference for subclasses.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class StateEntity : MonoBehaviour
    {
        protected StateMachineBase m_StateMachine;
    }
}
