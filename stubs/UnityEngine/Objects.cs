// Stand-in for the Unity engine (not Unity): objects, components, behaviours and transforms.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Clones the object with its children and components; references inside the copy point at the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copies = new Dictionary<object, object>();
            // The copy's scripts get Awake only in the next frame's Awake pass, whereas Unity
            // calls Awake inside Instantiate for an active object.
            var copy = Clone(original, null, copies);
            foreach (var pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)))
                for (var type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                    if (type != typeof(MonoBehaviour)) //the engine's own bookkeeping starts anew
                        foreach (var field in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        {
                            var value = field.GetValue(pair.Key);
                            field.SetValue(pair.Value, value != null && copies.TryGetValue(value, out var inCopy) ? inCopy : value);
                        }
            return copy;
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<object, object> copies)
        {
            // A clone keeps the original's name, unlike Unity, which appends (Clone).
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                var made = (Component)Activator.CreateInstance(component.GetType());
                made.gameObject = copy;
                copy.components.Add(made);
                copies[component] = made;
            }
            foreach (Transform child in original.transform) Clone(child.gameObject, copy.transform, copies);
            return copy;
        }

        public static void Destroy(Object obj, float t = 0f) //carried out at the end of a frame
        {
            // Only a GameObject is destroyed here, and a component passed in is ignored, whereas
            // Unity removes that component.
            if (obj is GameObject g) Engine.destroys[g] = t;
        }
    }

    public class GameObject : Object
    {
        public Transform transform;
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name) //new into the active scene
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && Engine.objects.Contains(this) && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string tag) => this.tag == tag;
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).FirstOrDefault();
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        internal IEnumerable<GameObject> Tree() //itself and all below it
        {
            yield return this;
            foreach (Transform child in transform)
                foreach (var g in child.gameObject.Tree()) yield return g;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        Transform parentTransform;
        List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            // Setting parent keeps localPosition and localRotation, so the world position changes,
            // whereas Unity's parent setter keeps the world position instead.
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }
        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }
        public Vector3 right => rotation * Vector3.right;
        public Vector3 forward => rotation * Vector3.forward;
        public int childCount => children.Count;
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp) //forward at the point, up toward worldUp (up or down)
        {
            var to = worldPosition - position;
            rotation = Quaternion.Euler(-MathF.Asin(to.y / to.magnitude) * 180f / MathF.PI, MathF.Atan2(to.x, to.z) * 180f / MathF.PI, worldUp.y < 0 ? 180f : 0f);
        }
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }
}
