// Stand-in for the Unity engine (UnityEngine): objects, components, transforms and scripts, with only the
// members that src/ and example/ call, behaving as Unity does for those calls. Engine.cs runs the loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        internal virtual bool alive
        {
            get { return !destroyed; }
        }

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && obj.alive;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(b, null))
            {
                return !a;
            }
            if (ReferenceEquals(a, null))
            {
                return !b;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject copy = original.Copy(original.name + "(Clone)", parent);
            Engine.Wake(copy.Tree());
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            GameObject copy = original.Copy(original.name + "(Clone)", parent);
            copy.transform.position = position;
            Engine.Wake(copy.Tree());
            return copy;
        }

        /// <summary>
        /// Destruction here is immediate: the object and all below it are disabled, detached,
        /// marked destroyed and removed from Engine.objects, so they test false at once, whereas
        /// Unity's Destroy waits until after the current Update loop.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            if (!obj)
            {
                return;
            }
            List<GameObject> tree = obj.Tree();
            Engine.Disable(tree.Where(go => go.activeInHierarchy).ToList());
            obj.transform.Attach(null);
            foreach (GameObject go in tree)
            {
                go.destroyed = true;
                Engine.objects.Remove(go);
            }
        }

        public static void DestroyImmediate(GameObject obj)
        {
            Destroy(obj);
        }

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.objects)
            {
                if (go.activeInHierarchy && go.GetComponent<T>() is T found)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool keep;
        internal List<Component> components = new List<Component>();

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            // as Unity's serializer, a public string field starts empty, not null
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => f.FieldType == typeof(string)))
            {
                field.SetValue(component, "");
            }
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy)
            {
                Engine.Wake(new List<GameObject> { this });
            }
            return component;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            List<GameObject> wasActive = Tree().Where(go => go.activeInHierarchy).ToList();
            activeSelf = value;
            if (value)
            {
                Engine.Wake(Tree());
            }
            else
            {
                Engine.Disable(wasActive);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            foreach (GameObject go in Tree())
            {
                if (go.GetComponent<T>() is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (t.gameObject.GetComponent<T>() is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                received |= behaviour.Call(methodName, value);
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject Find(string name)
        {
            // Only an exact name matches here; Unity's Find also takes a path with '/' separators,
            // which here matches only an object with that whole name.
            return Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array here, where Unity throws.
            return Engine.objects.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }

        // this object and all below it, parents first
        internal List<GameObject> Tree()
        {
            List<GameObject> tree = new List<GameObject> { this };
            foreach (Transform child in transform.children)
            {
                tree.AddRange(child.gameObject.Tree());
            }
            return tree;
        }

        // a copy with its children and components: field values copied, engine state fresh
        internal GameObject Copy(string copyName, Transform parent)
        {
            GameObject copy = new GameObject(copyName);
            copy.tag = tag;
            copy.activeSelf = activeSelf;
            copy.transform.Attach(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.eulerAngles = transform.eulerAngles;
            foreach (Component component in components)
            {
                copy.components.Add(component.CopyTo(copy));
            }
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Copy(child.name, copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        internal override bool alive
        {
            get { return gameObject != null && !gameObject.destroyed; }
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public override string name
        {
            get { return gameObject.name; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }

        internal virtual Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Vector3 angles;

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get; private set; }

        public Vector3 eulerAngles
        {
            get { return angles; }
            set { angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        public Vector3 position
        {
            get
            {
                if (parent == null)
                {
                    return localPosition;
                }
                // The world position applies the parent's position and scale but not its rotation,
                // unlike Unity, so children of a rotated parent are placed as if it were
                // unrotated.
                Vector3 origin = parent.position, scale = parent.lossyScale;
                return new Vector3(origin.x + localPosition.x * scale.x, origin.y + localPosition.y * scale.y, origin.z + localPosition.z * scale.z);
            }
            set
            {
                if (parent == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 origin = parent.position, scale = parent.lossyScale;
                localPosition = new Vector3(Local(value.x - origin.x, scale.x), Local(value.y - origin.y, scale.y), Local(value.z - origin.z, scale.z));
            }
        }

        Vector3 lossyScale
        {
            get
            {
                if (parent == null)
                {
                    return localScale;
                }
                Vector3 scale = parent.lossyScale;
                return new Vector3(scale.x * localScale.x, scale.y * localScale.y, scale.z * localScale.z);
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            Attach(newParent);
            position = world;
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Only a direct child with exactly that name is found; Unity's Transform.Find also follows
        /// a path such as "a/b".
        /// </summary>
        public Transform Find(string childName)
        {
            return children.FirstOrDefault(child => child.name == childName);
        }

        public int GetSiblingIndex()
        {
            // A root object always gives 0 here, whereas Unity gives its index among the scene's
            // root objects.
            return parent == null ? 0 : parent.children.IndexOf(this);
        }

        public void SetAsLastSibling()
        {
            if (parent != null)
            {
                parent.children.Remove(this);
                parent.children.Add(this);
            }
        }

        internal void Attach(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        // a flat parent (scale 0) keeps the local value at 0
        static float Local(float offset, float scale)
        {
            return scale == 0 ? 0 : offset / scale;
        }

        static float Wrap(float angle)
        {
            return (angle % 360 + 360) % 360;
        }
    }

    public class MonoBehaviour : Component
    {
        static Dictionary<(Type, string), MethodInfo[]> messages = new Dictionary<(Type, string), MethodInfo[]>();
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartRoutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.StopRoutines(this);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        internal override Component CopyTo(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.CopyTo(owner);
            copy.awoken = false;
            copy.started = false;
            return copy;
        }

        // calls a message method (public or private) by name, with the argument if it takes one
        internal bool Call(string method, object arg = null)
        {
            Type type = GetType();
            if (!messages.TryGetValue((type, method), out MethodInfo[] found))
            {
                found = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(m => m.Name == method && m.GetParameters().Length <= 1).ToArray();
                messages[(type, method)] = found;
            }
            if (found.Length == 0)
            {
                return false;
            }
            MethodInfo info = found.FirstOrDefault(m => m.GetParameters().Length == (arg == null ? 0 : 1)) ?? found[0];
            try
            {
                info.Invoke(this, info.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
