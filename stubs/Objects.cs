// A plain stand-in for the game engine's objects (UnityEngine), written from the scripts' calls only:
// it is not the engine, which is a host program and is not rebuilt here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }
        internal virtual bool IsGone => destroyed;

        // A destroyed object compares equal to null and tests false, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = (object)a == null || a.IsGone, bGone = (object)b == null || b.IsGone;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var clone = source.Clone(null);
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (var c in clone.Hierarchy().SelectMany(g => g.components.ToList())) Host.Call(c, "Awake");
            return original is Component part ? clone.components[source.components.IndexOf(part)] : clone;
        }

        public static void Destroy(Object obj, float t = 0) => Host.DestroyLater(obj, t);
        public static void DestroyObject(Object obj) => Destroy(obj);
        public static void DestroyImmediate(Object obj) => Host.DestroyNow(obj);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        /// <summary>
        /// Any string is kept here, and an unset tag is null; in Unity an unset tag is "Untagged"
        /// and setting an undefined one throws.
        /// </summary>
        public string tag;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;
        internal bool active => activeSelf && (transform.parentTransform == null || transform.parentTransform.gameObject.active);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.scene.Add(this);
        }

        /// <summary>
        /// Only the flag changes here; Unity also sends OnEnable or OnDisable, and Awake on first
        /// activation.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (!Host.building && Host.scene.Contains(this)) Host.Call(c, "Awake");
            return c;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public AudioSource audio => GetComponent<AudioSource>();
        public Collider2D collider2D => GetComponent<Collider2D>();

        public static GameObject Find(string name) => Host.Objects.FirstOrDefault(g => g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Host.Objects.FirstOrDefault(g => g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Objects.Where(g => g.tag == tag).ToArray();

        internal IEnumerable<GameObject> Hierarchy() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Hierarchy()));

        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.local = transform.local;
            copy.transform.rotation = transform.rotation;
            copy.transform.parentTransform = parent;
            parent?.children.Add(copy.transform);
            // MemberwiseClone copies fields shallowly, so arrays and references into the copied
            // hierarchy still point at the original's; Unity's Instantiate gives the copy its own
            // serialized arrays and remaps such references.
            foreach (var c in components.Skip(1)) copy.components.Add(c.CloneFor(copy));
            foreach (var child in transform.children) child.gameObject.Clone(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        internal bool started;
        public GameObject gameObject { get; internal set; }
        internal override bool IsGone => destroyed || gameObject.destroyed;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Collider2D collider2D => GetComponent<Collider2D>();
        public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Renderer renderer => GetComponent<Renderer>();
        public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
        public GUIText guiText => GetComponent<GUIText>();

        internal Component CloneFor(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Host.Step(new Host.Timer { owner = this, routine = routine });
        public void Invoke(string methodName, float time) => Host.timers.Add(new Host.Timer { owner = this, method = methodName, at = Host.now + time });
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        // The position, as an offset from the parent where there is one.
        internal Vector3 local;

        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 eulerAngles => rotation.ToEuler();
        public Vector3 position
        {
            // Children follow their parent by a plain offset and ignore its rotation and scale,
            // which in Unity also move them.
            get => parentTransform != null ? parentTransform.position + local : local;
            set => local = parentTransform != null ? value - parentTransform.position : value;
        }
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var keep = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = keep;
            }
        }
        public int childCount => children.Count;

        public void Translate(float x, float y, float z, Space relativeTo = Space.Self) => Translate(new Vector3(x, y, z), relativeTo);
        public void Translate(Vector3 move, Space relativeTo = Space.Self) => position += relativeTo == Space.Self ? rotation * move : move;
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Looks only at direct children by exact name; Unity's Transform.Find also takes paths
        /// such as "a/b".
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);
        public Transform FindChild(string name) => Find(name);
        public void DetachChildren()
        {
            foreach (var child in children.ToList()) child.parent = null;
        }
    }
}
