// Stand-in for Unity's UI components and events, written from the game's scripts. Nothing is drawn:
// the components hold the state a screen would show.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// Base of the events; a copied component gets a fresh event with no listeners.
    /// </summary>
    public abstract class UnityEventBase
    {
    }

    /// <summary>
    /// Listeners run in the order they were added.
    /// </summary>
    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }

        public void Invoke()
        {
            foreach (var listener in listeners.ToArray())
            {
                listener();
            }
        }
    }

    /// <summary>
    /// Event with one argument.
    /// </summary>
    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }

        public void Invoke(T0 arg0)
        {
            foreach (var listener in listeners.ToArray())
            {
                listener(arg0);
            }
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// Shows a sprite tinted by a colour.
    /// </summary>
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool preserveAspect;
    }

    /// <summary>
    /// Shows a string.
    /// </summary>
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    /// <summary>
    /// A button's tints.
    /// </summary>
    [System.Serializable]
    public struct ColorBlock
    {
        public Color normalColor;
    }

    /// <summary>
    /// A tap invokes onClick.
    /// </summary>
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public ColorBlock colors;
    }

    /// <summary>
    /// Lays its children out in cells of one size.
    /// </summary>
    public class GridLayoutGroup : MonoBehaviour
    {
        public int constraintCount = 2;
        public Vector2 cellSize = new Vector2(100f, 100f);
    }

    /// <summary>
    /// An on/off switch; changing isOn invokes onValueChanged with the new value.
    /// </summary>
    public class Toggle : MonoBehaviour
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        [SerializeField]
        private bool m_IsOn = true;

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
