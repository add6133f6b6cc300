// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform and RectTransform, with the lifecycle the Engine class drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name = string.Empty;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            // Here a destroyed object does not Equal null; Unity's Equals compares the way its ==
            // operator does, so there a destroyed object equals null.
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            // GetType().Name leaves out the namespace here; Unity prints the full type name, as in
            // "Cube (UnityEngine.GameObject)".
            return name + " (" + GetType().Name + ")";
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Instantiate(original, null, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Engine.Instantiate(original, parent, false, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Engine.Instantiate(original, null, true, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent)
            where T : Object
        {
            return (T)Engine.Instantiate(original, parent, true, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj) Engine.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj) Engine.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // Here any object is kept, with its whole hierarchy, by marking its root; Unity
            // applies DontDestroyOnLoad only to root GameObjects or to components on them, and
            // warns otherwise.
            GameObject go = target as GameObject ?? (target as Component).gameObject;
            go.transform.root.gameObject.kept = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.SceneComponents<T>().Where(c => ((Component)(object)c).gameObject.activeInHierarchy).ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.SceneComponents<T>().FirstOrDefault(c => ((Component)(object)c).gameObject.activeInHierarchy);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        internal bool kept;
        bool active = true;

        public Transform transform { get; internal set; }
        /// <summary>
        /// This stub accepts any string as a tag, and FindGameObjectWithTag gives null for an
        /// unknown one; Unity throws when a tag that is not defined in the Tag Manager is set or
        /// searched for.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public bool isStatic;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.go = this;
            components.Add(transform);
            Engine.Register(this);
        }

        public GameObject(string name, params Type[] types) : this(name)
        {
            foreach (Type t in types) AddComponent(t);
        }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool before = activeInHierarchy;
            active = value;
            Engine.ActiveChanged(this, before);
        }

        public bool CompareTag(string t)
        {
            return tag == t;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.type) == null) AddComponent(req.type);
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transform is RectTransform)) transform.BecomeRect();
                return transform;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault(c => !((Object)(object)c).destroyed);
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => !c.destroyed).OfType<T>().ToArray();
        }

        internal IEnumerable<GameObject> Hierarchy(bool includeInactive)
        {
            if (destroyed || !includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (Transform child in transform.children.ToList())
                foreach (GameObject g in child.gameObject.Hierarchy(includeInactive))
                    yield return g;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public Component GetComponentInChildren(Type type)
        {
            return Hierarchy(false).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Hierarchy(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
        }

        /// <summary>
        /// This stub searches inactive objects too; Unity's default GetComponentInParent returns
        /// only components on active GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        /// <summary>An active scene object by name, or by path from a root ("a/b").</summary>
        public static GameObject Find(string name)
        {
            int slash = name.IndexOf('/');
            if (slash < 0) return Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
            GameObject root = Find(name.Substring(0, slash));
            Transform t = root == null ? null : root.transform.Find(name.Substring(slash + 1));
            return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.SceneObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject(type.ToString(), typeof(MeshFilter), typeof(MeshRenderer));
            if (type == PrimitiveType.Sphere) go.AddComponent<SphereCollider>();
            else go.AddComponent<BoxCollider>();
            return go;
        }
    }

    public enum PrimitiveType
    {
        Sphere,
        Cube
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        public bool CompareTag(string t) { return go.CompareTag(t); }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
        public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool awoken, started, enabledState;
        bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                Engine.EnabledChanged(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Engine.AddInvoke(this, methodName, time, -1);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.CancelInvoke(this, methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.stopped = true;
        }

        public void StopCoroutine(string methodName)
        {
            Engine.StopCoroutines(this, methodName);
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform _parent;
        internal List<Transform> children = new List<Transform>();
        Vector3 lp;
        Quaternion lr = Quaternion.identity;
        Vector3 ls = Vector3.one;

        internal void BecomeRect()
        {
            RectTransform r = new RectTransform();
            r.go = go;
            r._parent = _parent;
            r.children = children;
            r.lp = lp;
            r.lr = lr;
            r.ls = ls;
            foreach (Transform c in children) c._parent = r;
            if (_parent != null) _parent.children[_parent.children.IndexOf(this)] = r;
            go.components[go.components.IndexOf(this)] = r;
            go.transform = r;
        }

        internal void CopyPose(Transform from)
        {
            lp = from.lp;
            lr = from.lr;
            ls = from.ls;
        }

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public Transform root { get { return _parent == null ? this : _parent.root; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.go.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public void SetParent(Transform p) { SetParent(p, true); }

        /// <summary>
        /// With worldPositionStays, this stub keeps only the world position and rotation; Unity
        /// also adjusts localScale to keep the world scale. Nothing here stops a transform from
        /// becoming its own ancestor, which Unity refuses.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 wp = position;
            Quaternion wr = rotation;
            bool before = go.activeInHierarchy;
            if (_parent != null) _parent.children.Remove(this);
            _parent = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
            }
            if (p != null && p.go.isAsset != go.isAsset) Engine.SetAsset(go, p.go.isAsset);
            Engine.ActiveChanged(go, before);
        }

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }

        public Vector3 lossyScale
        {
            get { return _parent == null ? ls : Vector3.Scale(_parent.lossyScale, ls); }
        }

        public Vector3 position
        {
            get { return _parent == null ? lp : _parent.TransformPoint(lp); }
            set { lp = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? lr : _parent.rotation * lr; }
            set { lr = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            return position + rotation * Vector3.Scale(lossyScale, p);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 d = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
        }

        /// <summary>Moves in the transform's own space, as Unity's default Space.Self.</summary>
        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public void LookAt(Transform target) { LookAt(target.position); }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
        }

        public Matrix4x4 localToWorldMatrix { get { return Matrix4x4.TRS(position, rotation, lossyScale); } }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);

        /// <summary>
        /// Here anchoredPosition is just the x and y of localPosition, with no anchors or pivot; in
        /// Unity it is measured from the anchor reference point, so the two agree only for some
        /// anchor and pivot settings.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type t) { type = t; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped here; Unity's HeaderAttribute keeps it in its header field
        /// for the Inspector.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// min and max are dropped here; Unity's RangeAttribute keeps them in its min and max
        /// fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }
}
