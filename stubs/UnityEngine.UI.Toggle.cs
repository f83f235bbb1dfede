// Stands in for UnityEngine.UI.Toggle: isOn, onValueChanged (fired when isOn changes) and its group.
// A toggle of a view joins the ToggleGroup found on its parents when it wakes.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();

        [SerializeField]
        private bool m_IsOn;
        private ToggleGroup m_Group;

        public bool isOn
        {
            get { return m_IsOn; }
            set { Set(value, true); }
        }

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                if (m_Group != null)
                {
                    m_Group.UnregisterToggle(this);
                }
                m_Group = value;
                if (m_Group != null)
                {
                    m_Group.RegisterToggle(this);
                    if (m_IsOn)
                    {
                        m_Group.NotifyToggleOn(this);
                    }
                }
            }
        }

        public void SetIsOnWithoutNotify(bool value)
        {
            Set(value, false);
        }

        protected override void Awake()
        {
            base.Awake();
            if (m_Group == null && transform.parent != null)
            {
                group = transform.parent.GetComponentInParent<ToggleGroup>(true);
            }
        }

        private void Set(bool value, bool notify)
        {
            if (m_IsOn == value)
            {
                return;
            }
            if (m_Group != null && m_IsOn && !value && !m_Group.allowSwitchOff && !m_Group.Switching)
            {
                return;
            }
            m_IsOn = value;
            if (m_IsOn && m_Group != null)
            {
                m_Group.NotifyToggleOn(this, notify);
            }
            if (notify)
            {
                onValueChanged.Invoke(m_IsOn);
            }
        }
    }
}
