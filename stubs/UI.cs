// A stand-in for the Unity engine, not the engine: UI, TextMesh Pro, rendering parts, the cursor,
// the screen and attributes, written from what this game's scripts call. Nothing is drawn: the
// host reads what a player would see from Engine.Describe.
using System;
using UnityEngine.Events;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The camera of the first active object tagged MainCamera.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Canvas : Behaviour
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material()
        {
        }

        public Material(Material source) => color = source.color;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class MeshRenderer : Renderer
    {
    }

    /// <summary>
    /// Blank placeholder art with a name.
    /// </summary>
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    /// <summary>
    /// Records the state that Play asks for and its normalized time.
    /// </summary>
    public class Animator : Behaviour
    {
        public float speed = 1f;
        public string state;
        public float normalizedTime;

        public void Play(string stateName, int layer, float normalizedTime) =>
            (state, this.normalizedTime) = (stateName, normalizedTime);
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public enum TextAnchor
    {
        MiddleCenter
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new();
        public TextAnchor alignment;
    }

    public static class GUI
    {
        /// <summary>
        /// Shows the text for this frame.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => Engine._labels.Add(text);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction _listeners;

        public void AddListener(UnityAction call) => _listeners += call;

        public void Invoke() => _listeners?.Invoke();
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// The host clicks a button by invoking its onClick.
    /// </summary>
    public class Button : Behaviour
    {
        public UnityEvent onClick = new();
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1f;
        public Color color = Color.white;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;
    }

    /// <summary>
    /// The host picks an option by setting value.
    /// </summary>
    public class TMP_Dropdown : UnityEngine.Behaviour
    {
        public int value;
    }
}
