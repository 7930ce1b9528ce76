// Stands in for UnityEngine.Object: name, Unity's "destroyed equals null", Destroy,
// DontDestroyOnLoad and Instantiate (a deep copy of a whole hierarchy, see Cloner).
#pragma warning disable SYSLIB0050 // [Serializable] and [NonSerialized] decide what Instantiate copies, as in Unity
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using StandIn;

namespace UnityEngine
{
    public class Object
    {
        string objName;
        internal bool dead;

        public virtual string name { get => objName; set => objName = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.dead, bn = b is null || b.dead;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object x ? this == x : o is null && dead;
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) => Runtime.Destroy(obj);

        public static void DontDestroyOnLoad(Object obj)
        {
            var go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go is not null) go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Cloner.Clone(original, parent, false, default, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
            => Cloner.Clone(original, parent, true, position, rotation);

        internal Object ShallowCopy() => (Object)MemberwiseClone();
    }

    // Instantiate's copy: every component field is copied (base classes and private fields too, but
    // not [NonSerialized] ones), references into the copied hierarchy are re-pointed to the copies,
    // arrays, lists and [Serializable] classes are copied, and event listeners bound to a component
    // of the hierarchy are re-bound to its copy. Other reference types keep the copy's own value.
    static class Cloner
    {
        internal static T Clone<T>(T original, Transform parent, bool placed, Vector3 pos, Quaternion rot) where T : Object
        {
            var srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (srcRoot is null) return (T)original.ShallowCopy();
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            GameObject copy;
            Runtime.holding++;
            try
            {
                copy = CopyTree(srcRoot, map, pairs);
                foreach (var (s, d) in pairs) CopyFields(s, d, map);
                copy.name = srcRoot.name + "(Clone)";
                copy.transform.Link(parent);
                if (placed) copy.transform.position = pos;
            }
            finally { Runtime.holding--; }
            Runtime.RefreshTree(copy);
            return original is GameObject ? (T)(Object)copy : (T)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name) { selfActive = src.selfActive };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localScale = src.transform.localScale;
            foreach (var c in src.comps)
            {
                if (c is Transform || c.dead) continue;
                var d = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)d).enabledFlag = b.enabledFlag;
                go.Attach(d);
                map[c] = d;
                pairs.Add((c, d));
            }
            foreach (var child in src.transform.children)
                CopyTree(child.gameObject, map, pairs).transform.Link(go.transform);
            return go;
        }

        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                 && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                {
                    if (f.IsNotSerialized) continue;
                    var v = f.GetValue(src);
                    if (Copyable(v)) f.SetValue(dst, Copy(v, map));
                }
        }

        static bool Copyable(object v) => v is null || v is Object || v is string || v is Delegate || v is UnityEngine.Events.UnityEventBase
            || v is Array || v.GetType().IsValueType || IsList(v.GetType()) || IsSerial(v.GetType());

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        static bool IsSerial(Type t) => t.IsClass && (t.Attributes & TypeAttributes.Serializable) != 0
            && t.Assembly != typeof(object).Assembly && !(t.Namespace ?? "").StartsWith("System");

        static object Copy(object v, Dictionary<object, object> map)
        {
            if (v is null) return null;
            if (map.TryGetValue(v, out var m)) return m;
            switch (v)
            {
                case Object or string: return v;
                case Delegate d: return Retarget(d, map);
                case UnityEngine.Events.UnityEventBase e:
                    var ne = (UnityEngine.Events.UnityEventBase)Activator.CreateInstance(e.GetType(), true);
                    ne.calls.Clear();
                    foreach (var c in e.calls) ne.calls.Add(Retarget(c, map));
                    return ne;
                case Array a:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map), i);
                    return na;
            }
            var t = v.GetType();
            if (t.IsValueType) return v;
            if (IsList(t))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var x in (IList)v) nl.Add(Copy(x, map));
                return nl;
            }
            if (!IsSerial(t)) return v;
            var n = RuntimeHelpers.GetUninitializedObject(t);
            map[v] = n;
            CopyFields(v, n, map);
            return n;
        }

        static Delegate Retarget(Delegate d, Dictionary<object, object> map)
        {
            var list = d.GetInvocationList();
            if (list.Length > 1)
            {
                Delegate r = null;
                foreach (var x in list) r = Delegate.Combine(r, Retarget(x, map));
                return r;
            }
            var target = d.Target;
            if (target is null) return d;
            if (map.TryGetValue(target, out var nt)) return Delegate.CreateDelegate(d.GetType(), nt, d.Method);
            // a lambda's captured variables: a copy whose references into the hierarchy are re-pointed
            var type = target.GetType();
            if (target is Object || !type.IsDefined(typeof(CompilerGeneratedAttribute), false)) return d;
            var fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (!Array.Exists(fields, f => f.GetValue(target) is { } v && map.ContainsKey(v))) return d;
            var closure = RuntimeHelpers.GetUninitializedObject(type);
            map[target] = closure;
            foreach (var f in fields)
            {
                var v = f.GetValue(target);
                f.SetValue(closure, v != null && map.TryGetValue(v, out var m) ? m : v);
            }
            return Delegate.CreateDelegate(d.GetType(), closure, d.Method);
        }
    }
}
