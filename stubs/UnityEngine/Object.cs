// Stand-in for the Unity engine: objects, components, the hierarchy and behaviours. A plain
// stand-in that lets the game's scripts run outside Unity; only what they and the host call is here.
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

        internal virtual bool Destroyed => destroyed;

        public static implicit operator bool(Object target) => target is not null && !target.Destroyed;

        /// <summary>
        /// Clones the whole hierarchy of the original with each component's public fields; references
        /// that point inside the hierarchy point at the clones.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            bool building = Host.building;
            Host.building = true;
            GameObject clone = source.CloneTree(null, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    field.SetValue(pair.Value, CloneValue(field.GetValue(pair.Key), map));
                }
            }
            Host.building = building;
            Host.Refresh(clone);
            return (T)map[original];
        }

        static object CloneValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object target && map.TryGetValue(target, out Object clone))
            {
                return clone;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int a = 0; a < copy.Length; a++)
                {
                    copy.SetValue(CloneValue(copy.GetValue(a), map), a);
                }
                return copy;
            }
            return value;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? (target as Component).gameObject).dontDestroy = true;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroy;

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal string path => transform.parent == null ? name : transform.parent.gameObject.path + "/" + name;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here. In Unity, a GameObject made with new gets a
            // plain Transform.
            transform = Attach(new RectTransform());
            Host.Add(this);
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { activeSelf = activeSelf };
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (Component component in components.Where(c => c != transform))
            {
                map[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
            }
            copy.transform.SetParent(parent, false);
            foreach (Transform child in transform.children)
            {
                child.gameObject.CloneTree(copy.transform, map);
            }
            return copy;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Host.Refresh(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = Attach(new T());
            Host.Refresh(this);
            return component;
        }

        /// <summary>
        /// Calls the method on every behaviour of this object; with no receiver, an error line.
        /// </summary>
        public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo method = behaviour.GetType().GetMethod(methodName, Host.any, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    received = true;
                    Host.Call(behaviour, method);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Host.Error("SendMessage " + methodName + " has no receiver on " + name);
            }
        }

        /// <summary>
        /// The first active object with that name, or at the end of that path.
        /// </summary>
        public static GameObject Find(string name) =>
            Host.Objects().FirstOrDefault(g => g.name == name || g.path.EndsWith("/" + name));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        internal override bool Destroyed => gameObject.destroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Transform parent { get; private set; }

        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// worldPositionStays is ignored, because this stub keeps no positions. Unity uses it to
        /// keep the world position, rotation and scale.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
            Host.Refresh(gameObject);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
    }

    public class MonoBehaviour : Component
    {
        internal bool started, enabledCalled;

        public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
    }
}
