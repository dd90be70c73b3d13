// Stand-in for the Unity engine, not Unity's own code: objects, components and transforms, with
// only the members that the scripts in src/ call. Destroyed objects compare equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        internal static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static implicit operator bool(Object o) => Alive(o);

        public static bool operator ==(Object a, Object b)
        {
            if (!Alive(a) || !Alive(b))
            {
                return !Alive(a) && !Alive(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();

        internal Object Copy() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // Only a GameObject works here, because this cast throws for a component. Unity also
            // clones from a component and returns the copy's component.
            return (T)(Object)((GameObject)(Object)original).Clone(parent, true);
        }

        public static void Destroy(Object obj) => Host.pendingDestroy.Add(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.keep = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        public string tag = "Untagged";
        public int layer;

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)Host.Attach(this, components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Host.objects.Add(this);
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
            {
                AddComponent(type);
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            activeSelf = value;
            if (value)
            {
                Host.AwakeTree(this);
            }
            else
            {
                Host.routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        private Component AddComponent(Type type)
        {
            Component c = Host.Attach(this, (Component)Activator.CreateInstance(type));
            Host.AwakeTree(this);
            return c;
        }

        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that was never defined just matches nothing here, whereas Unity throws.
            return Host.objects.Where(o => !o.destroyed && o.tag == tag && o.activeInHierarchy).ToArray();
        }

        internal GameObject Clone(Transform parent, bool top)
        {
            GameObject copy = new GameObject(name, transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.tag = tag;
            copy.layer = layer;
            copy.activeSelf = activeSelf;
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.eulerAngles = transform.eulerAngles;
            foreach (Component c in components.Where(c => c != transform))
            {
                // MemberwiseClone leaves reference fields pointing at the original's objects,
                // whereas Unity's Instantiate points references inside the copied hierarchy at
                // their copies.
                Component clone = (Component)c.Copy();
                if (clone is MonoBehaviour mb)
                {
                    mb.awoken = mb.started = false;
                }
                Host.Attach(copy, clone);
            }
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Clone(copy.transform, false);
            }
            if (top)
            {
                Host.AwakeTree(copy);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public override string name => gameObject.name;

        public bool CompareTag(string tag) => gameObject.tag == tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add(new Host.Routine { owner = this, method = methodName, until = Time.time + time, frame = Time.frameCount });
        }

        public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(r => r.owner == this && r.method == methodName);
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        private Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 euler;

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => _parent;
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>Walks direct children by name, one step for each part of "a/b".</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        public Vector3 position
        {
            // Only local offsets are summed, whereas Unity also applies each parent's rotation and
            // scale.
            get => (_parent == null ? Vector3.zero : _parent.position) + localPosition;
            set => localPosition = value - (_parent == null ? Vector3.zero : _parent.position);
        }

        public Quaternion rotation
        {
            get => Quaternion.Euler(euler.x, euler.y, euler.z);
            set => euler = value.eulerAngles;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => euler = value;
        }

        /// <summary>
        /// This adds axis times angle to the Euler angles instead of composing a rotation about the
        /// axis as Unity does.
        /// </summary>
        public void Rotate(Vector3 axis, float angle) => euler += axis * angle;

        /// <summary>
        /// relativeTo is ignored, unlike in Unity.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) => euler += new Vector3(xAngle, yAngle, zAngle);

        public void Translate(Vector3 translation) => localPosition += translation;

        public void LookAt(Transform target, Vector3 worldUp)
        {
            Vector3 d = target.position - position;
            float flat = MathF.Sqrt(d.x * d.x + d.z * d.z);
            // worldUp is ignored and the roll is always 0, whereas Unity uses worldUp to set the
            // roll.
            euler = new Vector3(-MathF.Atan2(d.y, flat) * Mathf.Rad2Deg, MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
        }
    }

    public class RectTransform : Transform
    {
    }
}
