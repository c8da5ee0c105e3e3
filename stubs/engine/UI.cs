// Stand-in of Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems) and of the
// namespaces that the game only names in using lines. Nothing is drawn; the host clicks buttons
// and sets sliders. Only the members that the game calls are here.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityHost;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>Instantiate gives a copy its own listener list, rebound to the copied objects.</summary>
    public class UnityEvent : ICopyable
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }

        public object CopyFor(Func<object, object> remap)
        {
            UnityEvent copy = (UnityEvent)Activator.CreateInstance(GetType());
            foreach (UnityAction call in listeners) copy.listeners.Add((UnityAction)remap(call));
            return copy;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }
}

namespace UnityEngine.UI
{
    public class Text : UIBehaviour
    {
        public string text = string.Empty;
    }

    public class Image : UIBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public float value;
    }

    public class ScrollRect : UIBehaviour { }
}

namespace UnityEngine.SceneManagement
{
    // The game only names this namespace in using lines.
    internal static class SceneManagementNamespace { }
}

namespace UnityEngine.Networking
{
    // The game only names this namespace in using lines.
    internal static class NetworkingNamespace { }
}
