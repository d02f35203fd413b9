// Stand-in for Unity's event system (UnityEngine.EventSystems, UnityEngine.Events): an EventTrigger
// hands the pointer's enter and exit, as the gaze pointer sends them, to its entries' listeners.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> listener in listeners.ToList())
            {
                listener(arg0);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public enum EventTriggerType
    {
        PointerEnter,
        PointerExit
    }

    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback;
        }

        /// <summary>
        /// A plain field that stays null until assigned, so firing a trigger that has no list
        /// throws; Unity's triggers property creates an empty list on first read.
        /// </summary>
        public List<Entry> triggers;

        public void OnPointerEnter(BaseEventData eventData) => Fire(EventTriggerType.PointerEnter, eventData);
        public void OnPointerExit(BaseEventData eventData) => Fire(EventTriggerType.PointerExit, eventData);

        void Fire(EventTriggerType id, BaseEventData eventData)
        {
            foreach (Entry entry in triggers.Where(e => e.eventID == id).ToList())
            {
                entry.callback.Invoke(eventData);
            }
        }
    }
}
