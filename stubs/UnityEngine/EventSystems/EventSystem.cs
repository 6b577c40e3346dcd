// Stand-in for UnityEngine.EventSystems: the current EventSystem, its selection (calling OnSelect/OnDeselect), the
// pointer and selection handler interfaces and ExecuteEvents, which the host uses to deliver pointer events.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }

    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public class BaseEventData
    {
        readonly EventSystem system;
        public BaseEventData(EventSystem eventSystem) { system = eventSystem; }
        public GameObject selectedObject { get { return system != null ? system.currentSelectedGameObject : null; } set { if (system != null) system.SetSelectedGameObject(value, this); } }
    }

    /// <summary>
    /// This carries no position, button, delta or other pointer fields, unlike Unity's
    /// PointerEventData.
    /// </summary>
    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public class BaseInputModule : UIBehaviour
    {
    }

    public class PointerInputModule : BaseInputModule { }

    /// <summary>
    /// Empty here: it reads no input and raises no events, while Unity's module processes mouse,
    /// touch and navigation input each frame.
    /// </summary>
    public class StandaloneInputModule : PointerInputModule { }

    /// <summary>
    /// This EventSystem has no Update, so nothing drives an input module. Pointer events reach
    /// handlers only through direct ExecuteEvents calls, while Unity's EventSystem processes its
    /// module every frame.
    /// </summary>
    public class EventSystem : UIBehaviour
    {
        static EventSystem currentSystem;
        GameObject selected;
        bool selecting;

        /// <summary>The EventSystem in use: the first one enabled, unless the host sets another.</summary>
        public static EventSystem current { get { return currentSystem == null ? null : currentSystem; } set { currentSystem = value; } }

        public GameObject currentSelectedGameObject { get { return selected == null ? null : selected; } }
        public bool alreadySelecting { get { return selecting; } }

        protected virtual void OnEnable() { if (currentSystem == null) currentSystem = this; }
        protected virtual void OnDisable() { if (currentSystem == (object)this) currentSystem = null; }

        public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, new BaseEventData(this)); }

        public void SetSelectedGameObject(GameObject newSelected, BaseEventData pointer)
        {
            if (selecting)
            {
                Debug.LogError("Attempting to select " + newSelected + "while already selecting an object.");
                return;
            }
            selecting = true;
            if (newSelected != selected)
            {
                GameObject old = selected;
                ExecuteEvents.Execute(old, pointer, ExecuteEvents.deselectHandler);
                selected = newSelected;
                ExecuteEvents.Execute(newSelected, pointer, ExecuteEvents.selectHandler);
            }
            selecting = false;
        }
    }

    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IPointerEnterHandler> pointerEnterHandler = (h, e) => h.OnPointerEnter((PointerEventData)e);
        public static EventFunction<IPointerExitHandler> pointerExitHandler = (h, e) => h.OnPointerExit((PointerEventData)e);
        public static EventFunction<ISelectHandler> selectHandler = (h, e) => h.OnSelect(e);
        public static EventFunction<IDeselectHandler> deselectHandler = (h, e) => h.OnDeselect(e);

        // Every enabled component of the object that handles T gets the event.
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            if (target == null || !target.activeInHierarchy) return false;
            bool handled = false;
            foreach (T handler in target.GetComponents<T>())
            {
                if (handler is Behaviour b && !b.isActiveAndEnabled) continue;
                handled = true;
                try { functor(handler, eventData); }
                catch (System.Exception e) { Debug.LogException(e); }
            }
            return handled;
        }
    }
}
