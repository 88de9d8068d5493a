// A stand-in for the Unity engine, not the engine: the frame loop, coroutines, scenes, time, input and
// the host's side (what a player would see), written from what this game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// The host's handle on the stand-in: it registers scenes, holds keys, runs frames and reads the
    /// screen.
    /// </summary>
    public static class Engine
    {
        private const BindingFlags Members =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static readonly List<GameObject> _objects = new();
        internal static readonly List<(Object target, float time)> _destroys = new();
        internal static readonly List<Coroutine> _coroutines = new();
        internal static readonly HashSet<(Collider mover, Collider trigger)> _touching = new();
        internal static readonly List<string> _labels = new();
        private static readonly List<(string name, Action build)> _scenes = new();
        private static readonly Dictionary<(Type, string), MethodInfo> _methods = new();
        internal static HashSet<KeyCode> _previous = new();
        internal static int _frame;
        internal static int _activeScene;
        internal static int? _pendingScene;

        /// <summary>
        /// The keys held in the next frames; the axes "Mouse X" and "Mouse Y".
        /// </summary>
        public static readonly HashSet<KeyCode> Keys = new();
        public static float MouseX;
        public static float MouseY;

        public static bool Quit { get; internal set; }

        public static void AddScene(string name, Action build) => _scenes.Add((name, build));

        internal static int SceneIndex(string name) => _scenes.FindIndex(s => s.name == name);

        /// <summary>
        /// Starts the game afresh in the named scene: every object goes, kept ones too. Its scripts
        /// start in the first frame.
        /// </summary>
        public static void Start(string scene)
        {
            _objects.ToList().ForEach(g => g._keep = false);
            (Time.timeScale, Time.time, Quit) = (1, 0, false);
            _destroys.Clear();
            Keys.Clear();
            _previous.Clear();
            Load(SceneIndex(scene));
        }

        /// <summary>
        /// An object kept out of the scene, for Instantiate to copy.
        /// </summary>
        public static GameObject Prefab(string name) => new(name) { _prefab = true };

        /// <summary>
        /// Sets a field by name, as a scene sets a component's serialized fields.
        /// </summary>
        public static T Set<T>(this T target, string field, object value) where T : Object
        {
            var info = Fields(target.GetType()).First(f => f.Name == field);
            info.SetValue(target, info.FieldType.IsEnum ? Enum.ToObject(info.FieldType, value) : value);
            return target;
        }

        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                foreach (var field in t.GetFields(Members))
                {
                    yield return field;
                }
            }
        }

        /// <summary>
        /// One frame of 0.02 s: Start, FixedUpdate and physics, Update, coroutines, LateUpdate, OnGUI,
        /// then a pending scene load and the destroys that are due.
        /// </summary>
        public static void Frame()
        {
            _frame++;
            Time.time += Time.deltaTime;
            StartAll();
            if (Time.timeScale > 0)
            {
                Send("FixedUpdate");
                Components().ForEach(c => c.Step());
            }

            Send("Update");
            foreach (var coroutine in _coroutines.ToList())
            {
                coroutine.Resume();
            }

            _coroutines.RemoveAll(c => c._done);
            Send("LateUpdate");
            _labels.Clear();
            Send("OnGUI");
            _previous = new HashSet<KeyCode>(Keys);
            if (_pendingScene is { } index)
            {
                // The new scene starts at once, so that what is seen next is the scene after its Start.
                Load(index);
                StartAll();
            }

            var due = _destroys.FindAll(d => d.time <= Time.time);
            _destroys.RemoveAll(due.Contains);
            due.ForEach(d => Kill(d.target));
        }

        /// <summary>
        /// Everything a player would see: texts, dropdowns, images, sprites, canvases and buttons of
        /// the active objects by name, the labels of the last frame, the cursor and frozen time.
        /// </summary>
        public static List<string> Describe()
        {
            var lines = new List<string>();
            foreach (var go in Scene())
            {
                foreach (var component in go._components)
                {
                    var shown = component switch
                    {
                        TextMeshProUGUI text => $"text \"{text.text?.Replace("\n", " / ")}\"",
                        TMP_Dropdown dropdown => $"dropdown {dropdown.value}",
                        Image image => $"image {image.fillAmount:0.00} {image.color}",
                        SpriteRenderer sprite => $"sprite {sprite.sprite?.name}",
                        Canvas => "canvas",
                        Button => "button",
                        _ => null
                    };
                    if (shown != null)
                    {
                        lines.Add($"{go.name}: {shown}");
                    }
                }
            }

            lines.AddRange(_labels.Select(label => $"label \"{label}\""));
            lines.Add($"cursor {Cursor.lockState}{(Cursor.visible ? "" : ", hidden")}");
            if (Time.timeScale == 0)
            {
                lines.Add("time frozen");
            }

            return lines.GroupBy(l => l).Select(g => g.Count() > 1 ? $"{g.Key} (x{g.Count()})" : g.Key).ToList();
        }

        internal static List<GameObject> Scene() => _objects.Where(g => g.activeInHierarchy && g.InScene).ToList();

        internal static List<Component> Components() => Scene().SelectMany(g => g._components).ToList();

        internal static IEnumerable<Collider> Colliders() => Components().OfType<Collider>();

        private static List<MonoBehaviour> Behaviours() =>
            Components().OfType<MonoBehaviour>().Where(b => b.enabled).ToList();

        private static void StartAll()
        {
            foreach (var behaviour in Behaviours().Where(b => !b._started))
            {
                behaviour._started = true;
                Call(behaviour, "Start");
            }
        }

        private static void Send(string message)
        {
            foreach (var behaviour in Behaviours().Where(b => b._started && b.isActiveAndEnabled))
            {
                Call(behaviour, message);
            }
        }

        /// <summary>
        /// Sends a message with its argument to every script on the object.
        /// </summary>
        internal static void Message(GameObject go, string message, object argument)
        {
            foreach (var behaviour in go._components.OfType<MonoBehaviour>().ToList())
            {
                Call(behaviour, message, argument);
            }
        }

        /// <summary>
        /// Calls a script's message method by name, also where a base class declares it.
        /// </summary>
        private static void Call(Component target, string message, params object[] arguments)
        {
            var type = target.GetType();
            if (!_methods.TryGetValue((type, message), out var method))
            {
                for (var t = type; method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethod(message, Members);
                }

                _methods[(type, message)] = method;
            }

            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null,
                method.GetParameters().Length == 0 ? null : arguments, null);
        }

        /// <summary>
        /// Awake and OnEnable, once, for the scripts of an active object in the scene and its children.
        /// </summary>
        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy || !go.InScene)
            {
                return;
            }

            foreach (var behaviour in go._components.OfType<MonoBehaviour>().Where(b => !b._awake).ToList())
            {
                behaviour._awake = true;
                Call(behaviour, "Awake");
                Call(behaviour, "OnEnable");
            }

            go.transform._children.ToList().ForEach(t => Wake(t.gameObject));
        }

        private static void Load(int index)
        {
            _objects.Where(g => !g.Root._keep).ToList().ForEach(Kill);
            _touching.Clear();
            (_activeScene, _pendingScene) = (index, null);
            _scenes[index].build();
        }

        private static void Kill(Object target)
        {
            if (Object.Dead(target))
            {
                return;
            }

            target._destroyed = true;
            if (target is Component component)
            {
                component.gameObject._components.Remove(component);
                return;
            }

            var go = (GameObject)target;
            go._components.ForEach(c => c._destroyed = true);
            go.transform._children.ToList().ForEach(t => Kill(t.gameObject));
            go.transform.Link(null);
            _objects.Remove(go);
        }

        /// <summary>
        /// Sends OnTriggerEnter or OnTriggerExit to both sides where a mover starts or stops
        /// overlapping a trigger.
        /// </summary>
        internal static void Touch(Collider mover)
        {
            foreach (var trigger in Colliders().Where(c => c.isTrigger && c.enabled && c != mover).ToList())
            {
                var inside = mover.Overlaps(trigger);
                if (inside ? !_touching.Add((mover, trigger)) : !_touching.Remove((mover, trigger)))
                {
                    continue;
                }

                var message = inside ? "OnTriggerEnter" : "OnTriggerExit";
                Message(trigger.gameObject, message, mover);
                Message(mover.gameObject, message, trigger);
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;

        internal static float time;

        public static float deltaTime => 0.02f * timeScale;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds) => _seconds = seconds;
    }

    /// <summary>
    /// Runs to its first yield at once, then on later frames as its yield allows.
    /// </summary>
    public sealed class Coroutine
    {
        private readonly MonoBehaviour _owner;
        private readonly IEnumerator _routine;
        private readonly int _frame = Engine._frame;
        private object _wait;
        private float _until;
        internal bool _done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            (_owner, _routine) = (owner, routine);
            Engine._coroutines.Add(this);
            Advance();
        }

        internal void Resume()
        {
            var ready = _wait switch
            {
                WaitForSeconds => Time.time >= _until,
                Coroutine inner => inner._done,
                _ => true
            };
            if (Object.Dead(_owner))
            {
                _done = true;
            }
            else if (ready && _frame != Engine._frame)
            {
                Advance();
            }
        }

        private void Advance()
        {
            _done = !_routine.MoveNext();
            _wait = _routine.Current;
            if (_wait is WaitForSeconds wait)
            {
                _until = Time.time + wait._seconds;
            }
        }
    }

    public enum KeyCode
    {
        A,
        D,
        E,
        S,
        W,
        Escape,
        LeftShift,
        Mouse0
    }

    /// <summary>
    /// The keyboard and mouse: the keys the host holds this frame against those of the last.
    /// </summary>
    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.Keys.Contains(key);

        public static bool GetKeyDown(KeyCode key) => GetKey(key) && !Engine._previous.Contains(key);

        public static bool GetKeyUp(KeyCode key) => !GetKey(key) && Engine._previous.Contains(key);

        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

        public static float GetAxis(string axisName) => axisName switch
        {
            "Horizontal" => Axis(KeyCode.D, KeyCode.A),
            "Vertical" => Axis(KeyCode.W, KeyCode.S),
            "Mouse X" => Engine.MouseX,
            "Mouse Y" => Engine.MouseY,
            _ => throw new ArgumentException("Input axis " + axisName + " is not set up")
        };

        private static float Axis(KeyCode positive, KeyCode negative) => (GetKey(positive) ? 1 : 0) - (GetKey(negative) ? 1 : 0);
    }

    public static class Application
    {
        public static void Quit() => Engine.Quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        /// <summary>
        /// A renderer's part: nothing is drawn here.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    /// <summary>
    /// The editor's scene view, which the stand-in has not: nothing is drawn here.
    /// </summary>
    public static class Gizmos
    {
        public static Color color;

        public static void DrawRay(Vector3 from, Vector3 direction)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public record struct Scene(int buildIndex);

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new(Engine._activeScene);

        public static void LoadScene(int sceneBuildIndex) => Engine._pendingScene = sceneBuildIndex;

        public static void LoadScene(string sceneName) => LoadScene(Engine.SceneIndex(sceneName));
    }
}
