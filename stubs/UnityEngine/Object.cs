// Stand-in for the Unity engine: Object, GameObject and the component types, written from what the
// game's scripts call. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        // A destroyed Object equals null and converts to false, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        internal Object Copy()
        {
            return (Object) MemberwiseClone();
        }

        /// <summary>
        /// Copies the whole hierarchy of original; references inside the copy point at the copy.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var go = original as GameObject ?? ((Component) (Object) original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = Engine.Copy(go, map);
            foreach (var item in map.Values.ToList())
            {
                Engine.Remap(item, map);
            }
            copy.transform.parentTransform = null;
            Engine.Wake(copy);
            return (T) map[original];
        }

        public static void Destroy(Object obj)
        {
            Engine.doomed.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component) target).gameObject;
            // The flag goes on the root of the whole hierarchy, so calling this on a child keeps
            // its root and every sibling; Unity acts only on root objects and warns when given a
            // child.
            go.transform.root.gameObject.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return GameObject.LiveComponents<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab, keep;
        private bool active = true;

        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        /// <summary>
        /// For the host: an object kept out of the scene until it is instantiated.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            return new GameObject(name) {isPrefab = true};
        }

        internal bool InScene
        {
            get { return !destroyed && !transform.root.gameObject.isPrefab; }
        }

        internal static IEnumerable<GameObject> Live()
        {
            return all.Where(g => g.InScene && g.activeInHierarchy).ToList();
        }

        /// <summary>
        /// The components of type T on the scene's active objects, as they stand now.
        /// </summary>
        internal static List<T> LiveComponents<T>()
        {
            return Live().SelectMany(g => g.components).OfType<T>().ToList();
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            if (value)
            {
                Engine.Wake(this);
                return;
            }
            // Leaving the hierarchy stops the coroutines of every script in it.
            foreach (var behaviour in GetComponentsInChildren<MonoBehaviour>())
            {
                behaviour.live = false;
            }
            Engine.routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
        }

        public bool CompareTag(string value)
        {
            return tag == value;
        }

        public T AddComponent<T>() where T : Component
        {
            var component = (T) Activator.CreateInstance(typeof (T), true);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            var behaviour = component as MonoBehaviour;
            if (behaviour != null && !Engine.loading && InScene && activeInHierarchy)
            {
                Engine.Activate(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        internal List<T> GetComponentsInChildren<T>()
        {
            var found = components.OfType<T>().ToList();
            foreach (var child in transform.children)
            {
                found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            }
            return found;
        }

        public static GameObject Find(string name)
        {
            return Live().FirstOrDefault(g => g.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // Any string is matched here, while Unity throws for a tag that is not defined in the
            // project.
            return Live().FirstOrDefault(g => g.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public bool CompareTag(string value)
        {
            return gameObject.CompareTag(value);
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// Depth first through this object and its active children.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            // The object's own components are searched even when the object itself is inactive,
            // and children are screened only by activeSelf; Unity's default returns components
            // only from active objects.
            var found = GetComponent<T>();
            foreach (var child in transform.children.Where(c => c.gameObject.activeSelf && found == null))
            {
                found = child.GetComponentInChildren<T>();
            }
            return found;
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                var behaviour = this as MonoBehaviour;
                if (behaviour == null)
                {
                    return;
                }
                behaviour.live &= value;
                if (value && behaviour.awoken && gameObject.InScene && gameObject.activeInHierarchy)
                {
                    Engine.Activate(behaviour);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        /// <summary>
        /// Runs the routine to its first yield at once; the engine resumes it in later frames.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Returns nothing here, while Unity's StartCoroutine returns a Coroutine that can be
            // handed to StopCoroutine or yielded.
            var running = new Engine.Routine {owner = this, body = routine};
            Engine.routines.Add(running);
            Engine.Advance(running);
        }
    }

    public class ScriptableObject : Object
    {
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
