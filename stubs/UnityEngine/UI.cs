// A stand-in for the Unity engine's UI: plain components that hold what the scripts set, and a
// button whose onClick the start program invokes for the menu buttons the scene had.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

// The scripts only need these namespaces to exist.
namespace UnityEngine.EventSystems
{
    internal class NamespaceHolder { }
}

namespace Unity.VisualScripting
{
    internal class NamespaceHolder { }
}
