// Stand-in for the game engine's interface components (UnityEngine.UI, UnityEngine.EventSystems): they keep their state; nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public class BaseEventData
    {
    }

    public interface ISelectHandler
    {
        void OnSelect(BaseEventData eventData);
    }

    // Keeps the selected object; with none in the scene, current is a plain one.
    public class EventSystem : UIBehaviour
    {
        private static EventSystem _current;
        private GameObject _selected;

        public static EventSystem current
        {
            get
            {
                // Unity's EventSystem.current is null when no event system is active, but this
                // stub makes and keeps one, so callers such as Select never get null.
                if (_current == null) _current = GameObject.CreatePrefab("EventSystem").AddComponent<EventSystem>();
                return _current;
            }
            set { _current = value; }
        }

        public GameObject currentSelectedGameObject { get { return _selected; } }

        public void SetSelectedGameObject(GameObject selected)
        {
            if (_selected == selected) return;
            // Unity first sends OnDeselect to the object that loses selection, but this stub drops
            // it silently and sends only OnSelect to the new one.
            _selected = selected;
            if (selected == null) return;
            foreach (ISelectHandler h in selected.GetComponents<ISelectHandler>()) h.OnSelect(new BaseEventData());
        }

        private void OnEnable() { _current = this; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public struct Navigation
    {
        public enum Mode
        {
            None,
            Horizontal,
            Vertical,
            Automatic,
            Explicit
        }

        public Mode mode { get; set; }
        public Selectable selectOnUp { get; set; }
        public Selectable selectOnDown { get; set; }
        public Selectable selectOnLeft { get; set; }
        public Selectable selectOnRight { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        public enum Transition
        {
            None,
            ColorTint,
            SpriteSwap,
            Animation
        }

        public bool interactable = true;
        public Navigation navigation = new Navigation { mode = Navigation.Mode.Automatic };
        public Transition transition = Transition.ColorTint;

        public void Select() { EventSystem.current.SetSelectedGameObject(gameObject); }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    // isOn tells its listeners when it changes, and a group keeps one toggle on.
    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();
        private bool _isOn;
        private ToggleGroup _group;

        public ToggleGroup group
        {
            get { return _group; }
            set
            {
                if (_group != null) _group.toggles.Remove(this);
                _group = value;
                if (_group == null) return;
                _group.toggles.Add(this);
                if (_isOn) _group.TurnOthersOff(this);
            }
        }

        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn == value) return;
                if (!value && _group != null && !_group.allowSwitchOff && !_group.toggles.Any(t => t != this && t.isOn)) return;
                _isOn = value;
                if (value && _group != null) _group.TurnOthersOff(this);
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;
        internal List<Toggle> toggles = new List<Toggle>();

        public bool AnyTogglesOn() { return toggles.Any(t => t != null && t.isOn); }

        internal void TurnOthersOff(Toggle on)
        {
            bool allow = allowSwitchOff;
            allowSwitchOff = true;
            foreach (Toggle t in toggles.ToList()) if (t != on && t != null) t.isOn = false;
            allowSwitchOff = allow;
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
        /// <summary>
        /// This stub only stores the value, while in Unity setting it scrolls the content and
        /// reading it reports where the content sits.
        /// </summary>
        public float verticalNormalizedPosition = 1;
    }

    public class LayoutGroup : UIBehaviour
    {
        public RectOffset padding = new RectOffset();
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing;
    }
}
