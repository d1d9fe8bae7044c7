// Plain stand-in for UnityEngine.UI, written for this project. It is not Unity's UI: nothing is drawn,
// a button is clicked by invoking its onClick.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class ButtonClickedEvent
    {
        readonly List<Action> calls = new List<Action>();
        public void AddListener(Action call) => calls.Add(call);
        public void Invoke()
        {
            foreach (Action call in calls.ToArray()) call();
        }
    }

    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Slider : MonoBehaviour
    {
        public float value = 1;
        public RectTransform fillRect;
    }
}
