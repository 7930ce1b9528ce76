// Stands in for UnityEngine.GameObject, Component and Transform: components, active state,
// the parent/child hierarchy and positions (position = parent's position + localPosition).
using System;
using System.Collections.Generic;
using System.Reflection;
using StandIn;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool selfActive = true, asset, dontDestroyOnLoad;

        public Transform transform { get; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            asset = Runtime.buildingAsset > 0;
            transform = new Transform();
            Attach(transform);
            Runtime.objects.Add(this);
            foreach (var t in components) AddComponent(t);
        }

        public bool activeSelf => selfActive;
        public bool activeInHierarchy => selfActive && (transform.parentT is null || transform.parentT.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            selfActive = value;
            Runtime.RefreshTree(this);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            comps.Add(c);
            if (c is Behaviour b) Runtime.behaviours.Add(b);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (var rc in type.GetCustomAttributes<RequireComponent>(true))
                foreach (var req in rc.types)
                    if (req != null && GetComponent(req) == null) AddComponent(req);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is Behaviour b) Runtime.Refresh(b);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in comps) if (!c.dead && c is T t) return t;
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in comps) if (!c.dead && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t is not null; t = t.parentT)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        public static GameObject Find(string name) => Runtime.Find(name);
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }

        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => parentT is null ? localPosition : parentT.position + localPosition;
            set => localPosition = parentT is null ? value : value - parentT.position;
        }

        public Transform parent { get => parentT; set => SetParent(value, true); }
        public Transform root => parentT is null ? this : parentT.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            var world = position;
            Link(p);
            if (worldPositionStays) position = world;
            Runtime.RefreshTree(gameObject);
        }

        internal void Link(Transform p)
        {
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
        }
    }
}
