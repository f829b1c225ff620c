// Stand-in for Unity's UI (UnityEngine.UI): the texts, buttons and sliders the scripts set, with no drawing.
// A button's onClick holds what the scene wires to it; the host presses it.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool IsInteractable() => interactable;

        public class ButtonClickedEvent
        {
            readonly List<Action> calls = new List<Action>();
            public void AddListener(Action call) => calls.Add(call);
            public void Invoke() => calls.ForEach(c => c());
        }
    }
}
