// Stand-in for the Unity engine written for this project: the UI and TextMeshPro components, drawn by no one.
using System;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            Action listeners;

            public void AddListener(Action call)
            {
                listeners += call;
            }

            public void Invoke()
            {
                listeners?.Invoke();
            }
        }
    }
}

namespace TMPro
{
    /// <summary>
    /// Unity's TMP_Text is abstract and cannot be added directly.
    /// </summary>
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text;
    }

    public class TMP_InputField : UnityEngine.Behaviour
    {
        public string text;
    }
}
