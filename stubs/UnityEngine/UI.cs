// Stand-in for the Unity engine: the UI components that the scripts use.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public int fontSize = 14;
        public Color color = new Color(0, 0, 0, 1);
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class CanvasScaler : Component
    {
        public float scaleFactor = 1;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        // The host's part: a click, which does nothing while the button is not interactable.
        public void Press()
        {
            // An inactive button is ignored too, unlike calling Unity's onClick.Invoke directly.
            if (interactable && gameObject.activeInHierarchy)
            {
                onClick.Invoke();
            }
        }

        public class ButtonClickedEvent
        {
            Action listeners;

            public void AddListener(Action call) => listeners += call;
            public void Invoke() => listeners?.Invoke();
        }
    }
}
