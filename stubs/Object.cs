// A stand-in for the Unity engine, not the engine: objects, components, transforms and prefabs,
// written from what this game's scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool _destroyed;

        public string name { get; set; }

        /// <summary>
        /// Unity's null rule: a destroyed object compares equal to null.
        /// </summary>
        internal static bool Dead(Object o) => o is null || o._destroyed;

        public static bool operator ==(Object a, Object b) => Dead(a) && Dead(b) || ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object obj, float t = 0f) => Engine._destroys.Add((obj, Time.time + t));

        /// <summary>
        /// A component passed here throws an InvalidCastException in this stub, unlike Unity, which
        /// keeps that component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target)._keep = true;

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.Components().OfType<T>().FirstOrDefault();

        /// <summary>
        /// Clones the whole hierarchy of a GameObject or of a component's object, and points every
        /// field of the clones that referred inside the original at the clone's own.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var clone = Clone(original as GameObject ?? ((Component)(Object)original).gameObject, null, map);
            clone.name += "(Clone)";
            foreach (var component in map.Values.OfType<Component>())
            {
                foreach (var field in Engine.Fields(component.GetType()))
                {
                    var value = field.GetValue(component);
                    if (value is Object o && map.TryGetValue(o, out var mapped))
                    {
                        field.SetValue(component, mapped);
                    }
                    else if (value is Object[] array)
                    {
                        var copy = (Object[])array.Clone();
                        for (var i = 0; i < copy.Length; i++)
                        {
                            if (copy[i] is not null && map.TryGetValue(copy[i], out mapped))
                            {
                                copy[i] = mapped;
                            }
                        }

                        field.SetValue(component, copy);
                    }
                }
            }

            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.Wake(clone);
            return (T)map[original];
        }

        private static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name) { tag = source.tag, _active = source._active };
            var transform = clone.transform;
            transform.Link(parent);
            (transform.localPosition, transform.localRotation, transform.localScale) =
                (source.transform.localPosition, source.transform.localRotation, source.transform.localScale);
            map[source] = clone;
            map[source.transform] = transform;
            foreach (var component in source._components.Skip(1))
            {
                var copy = (Component)component.MemberwiseClone();
                copy._awake = copy._started = false;
                clone._components.Add(copy);
                map[component] = copy;
            }

            foreach (var child in source.transform._children)
            {
                Clone(child.gameObject, transform, map);
            }

            return clone;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new();
        internal bool _active = true;
        internal bool _prefab;
        internal bool _keep;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            _components.Add(transform);
            Engine._objects.Add(this);
        }

        /// <summary>
        /// Any string can be set as a tag here, unlike Unity, which throws for a tag not defined in
        /// the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public Transform transform { get; }

        public bool activeInHierarchy => _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// A prefab's hierarchy is kept out of the scene: never updated, found or hit.
        /// </summary>
        internal bool InScene => !Root._prefab;

        internal GameObject Root => transform.parent == null ? this : transform.parent.gameObject.Root;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            _components.Add(component);
            Engine.Wake(this);
            return component;
        }

        public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Deactivating sends no OnDisable here, and Engine.Wake gives each script OnEnable only
        /// once, so reactivating sends none. Unity sends both each time.
        /// </summary>
        public void SetActive(bool value)
        {
            _active = value;
            Engine.Wake(this);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// Only the object's own name is matched here, unlike Unity, which also accepts a
        /// slash-separated path.
        /// </summary>
        public static GameObject Find(string name) => Engine.Scene().FirstOrDefault(g => g.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.Scene().FirstOrDefault(g => g.tag == tag);

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var primitive = new GameObject(type.ToString());
            // No MeshFilter is added here, unlike Unity, whose primitive also gets a MeshFilter
            // holding the sphere mesh.
            primitive.AddComponent<MeshRenderer>();
            primitive.AddComponent<SphereCollider>();
            return primitive;
        }
    }

    public enum PrimitiveType
    {
        Sphere
    }

    public class Component : Object
    {
        internal bool _awake;
        internal bool _started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        /// <summary>
        /// The engine's own work for this component in each physics step.
        /// </summary>
        internal virtual void Step()
        {
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field here, so changing it sends no OnEnable or OnDisable, unlike
        /// Unity's enabled property.
        /// </summary>
        public bool enabled = true;

        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => new(this, routine);

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> _children = new();

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get; private set; }

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null
                ? localPosition
                : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
            set => localPosition = parent == null
                ? value
                : Vector3.Divide(Quaternion.Inverse(parent.rotation) * (value - parent.position), parent.lossyScale);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }

        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 up => rotation * Vector3.up;

        public Transform GetChild(int index) => _children[index];

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            var (worldPosition, worldRotation, worldScale) = (position, rotation, lossyScale);
            Link(parent);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                localScale = Vector3.Divide(worldScale, parent == null ? Vector3.one : parent.lossyScale);
            }
        }

        internal void Link(Transform newParent)
        {
            parent?._children.Remove(this);
            parent = newParent;
            newParent?._children.Add(this);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            localRotation *= Quaternion.Euler(new Vector3(xAngle, yAngle, zAngle));

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }
}
