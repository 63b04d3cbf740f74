// Stand-in for the Unity engine's UI, events and event system, with only the members that the game's
// scripts call.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// The base of the UI components: an object that gets one has a RectTransform.
    /// </summary>
    public class UIBehaviour : MonoBehaviour
    {
    }

    public class PointerEventData
    {
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Text : EventSystems.UIBehaviour
    {
        public string text = string.Empty;
    }

    public class Image : EventSystems.UIBehaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;

        /// <summary>
        /// Nothing is drawn here, so there is no size to fit.
        /// </summary>
        public void SetNativeSize()
        {
        }
    }

    public class Button : EventSystems.UIBehaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}
