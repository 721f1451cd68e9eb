// Plain stand-in for the Unity engine: objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, Object does not overload ==, so a destroyed object or component still compares
    /// unequal to null; only its destroyed flag marks it.
    /// </summary>
    public class Object
    {
        [NonSerialized] internal bool destroyed;

        public virtual string name { get; set; }

        public static T Instantiate<T>(T original) where T : Object => Engine.Instantiate(original);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = Engine.Instantiate(original);
            Transform root = clone is GameObject go ? go.transform : ((Component)(Object)clone).transform;
            root.position = position;
            root.rotation = rotation;
            return clone;
        }

        public static void Destroy(Object obj) => Engine.Destroy(obj, 0);

        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { owner = this };
            components.Add(transform);
            Engine.Register(this);
        }

        public Transform transform { get; }

        public GameObject gameObject => this;

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy =>
            activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => Engine.Change(this, () => activeSelf = value);

        public T AddComponent<T>() where T : Component => (T)Engine.AddComponent(this, typeof(T));

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SendMessage(string methodName) => Engine.SendMessage(this, methodName, null);

        public void SendMessage(string methodName, object value) => Engine.SendMessage(this, methodName, new[] { value });

        /// <summary>
        /// Only an exact whole name matches; Unity's GameObject.Find also takes a slash-separated
        /// path.
        /// </summary>
        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.Objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;

        public GameObject gameObject => owner;

        public Transform transform => owner.transform;

        public string tag => owner.tag;

        public override string name => owner.name;

        public T GetComponent<T>() => owner.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set => Engine.Change(owner, () => isEnabled = value);
        }

        internal bool isActiveAndEnabled => isEnabled && !destroyed && owner != null && owner.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Transform parent => parentTransform;

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Only direct children match, by exact name; Unity's Transform.Find also takes a
        /// slash-separated path to a deeper child.
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);

        public Transform FindChild(string name) => Find(name);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        internal Vector3 TransformPoint(Vector3 point)
        {
            Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parent == null ? inParent : parent.TransformPoint(inParent);
        }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 inParent = parent == null ? point : parent.InverseTransformPoint(point);
            Vector3 p = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }

        // Keeps the world position and rotation, as Unity's SetParent does by default.
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Engine.Change(owner, () =>
            {
                parentTransform?.children.Remove(this);
                parentTransform = newParent;
                newParent?.children.Add(this);
            });
            position = worldPosition;
            rotation = worldRotation;
        }

        public void Translate(Vector3 translation) => position += rotation * translation;

        public void Rotate(Vector3 eulers) => localRotation *= Quaternion.Euler(eulers);
    }
}
