// Stand-in for the Unity engine (not Unity's code): objects, components, the life cycle,
// coroutines, Invoke, Destroy, Instantiate and scene loads, written from what the game's scripts
// call. Nothing is drawn; the state is kept in fields. Player is the host's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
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
            return (other == null || other is Object) && this == (Object)other;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj != null)
            {
                Player.destroys.Add(new Player.Timer { target = obj, left = t });
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.keep = true;
        }

        public static Object Instantiate(Object original)
        {
            return Player.Clone(original);
        }

        /// <summary>
        /// The rotation argument is ignored, and the clone keeps the source's local rotation,
        /// unlike Unity, which applies the rotation given.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object clone = Player.Clone(original);
            GameObject go = clone as GameObject ?? ((Component)clone).gameObject;
            go.transform.position = position;
            return clone;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool keep;

        public GameObject(string name)
        {
            this.name = name;
            Player.objects.Add(this);
            transform = (Transform)Player.Attach(this, typeof(Transform));
        }

        public Transform transform { get; private set; }

        internal bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy && !Player.building)
            {
                Player.Activate(this, value);
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Player.Attach(this, typeof(T));
            if (component is Behaviour && !Player.building && activeInHierarchy)
            {
                Player.Wake((Behaviour)(Component)component);
            }
            return component;
        }

        public static GameObject Find(string name)
        {
            string[] parts = name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            IEnumerable<GameObject> start = Player.objects.Where(o => !name.StartsWith("/") || o.transform.parent == null);
            foreach (GameObject first in start.Where(o => o.name == parts[0]).ToList())
            {
                Transform t = first.transform;
                for (int i = 1; i < parts.Length && t != null; i++)
                {
                    t = t.FindChild(parts[i]);
                }
                if (t != null && t.gameObject.activeInHierarchy)
                {
                    return t.gameObject;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public Camera camera
        {
            get { return GetComponent<Camera>(); }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        private static void Collect<T>(Transform t, List<T> found)
        {
            if (!t.gameObject.activeInHierarchy)
            {
                return;
            }
            found.AddRange(t.gameObject.components.OfType<T>());
            foreach (Transform child in t.children)
            {
                Collect(child, found);
            }
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain internal field. Changing it calls neither OnEnable nor OnDisable, unlike
        /// Unity's public enabled property, which calls them.
        /// </summary>
        internal bool enabled = true;
        internal bool awoken;
        internal bool started;
        internal bool onEnableCalled;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            Player.coroutines.Add(coroutine);
            Player.Step(coroutine);
            return coroutine;
        }

        public void Invoke(string methodName, float time)
        {
            Player.invokes.Add(new Player.Timer { target = this, method = methodName, left = time });
        }
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles { get; set; }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.localToWorldMatrix.MultiplyPoint(localPosition); }
            set { localPosition = parent == null ? value : parent.localToWorldMatrix.InversePoint(value); }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                position = world;
            }
        }

        public Transform root
        {
            get { return parent == null ? this : parent.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        /// <summary>
        /// Only translation and scale go into this matrix, and localEulerAngles is stored but never
        /// applied. World positions here therefore ignore rotation, unlike Unity, where a parent's
        /// rotation moves its children.
        /// </summary>
        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Vector3 scale = localScale;
                if (parent != null)
                {
                    Vector3 p = parent.localToWorldMatrix.Scale;
                    scale = new Vector3(p.x * scale.x, p.y * scale.y, p.z * scale.z);
                }
                return Matrix4x4.TranslateScale(position, scale);
            }
        }

        public Matrix4x4 worldToLocalMatrix
        {
            get { return localToWorldMatrix.Inverse; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform FindChild(string name)
        {
            return children.FirstOrDefault(c => c.name == name);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal float waitLeft;
        internal int frame;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public static class Application
    {
        /// <summary>
        /// A name that is not registered gives -1, so nothing loads and nothing is reported, while
        /// Unity logs an error.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Player.pendingScene = Player.scenes.FindIndex(s => s.Key == name);
        }

        /// <summary>
        /// This returns nothing, and the whole scene is built at the end of the next Player.Frame.
        /// Unity instead returns an AsyncOperation and loads over several frames.
        /// </summary>
        public static void LoadLevelAsync(int index)
        {
            Player.pendingScene = index;
        }

        public static void Quit()
        {
            Player.quit = true;
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Only components on objects in the scene list are returned, inactive ones included, and T
        /// = GameObject gives an empty array. Unity's version also returns assets and can return
        /// GameObjects.
        /// </summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return Player.objects.SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    /// <summary>
    /// The host's side of the engine: scenes, the frame loop, keys and reset. Not Unity's.
    /// </summary>
    public static class Player
    {
        internal class Timer
        {
            public Object target;
            public string method;
            public float left;
        }

        public const float frameTime = 1f / 30f;
        public static bool quit;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        internal static readonly List<Timer> destroys = new List<Timer>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
        internal static int pendingScene = -1;
        internal static bool building;
        private static int frameCount;
        private const float epsilon = 1e-4f;

        public static void AddScene(string name, Action build)
        {
            int index = scenes.FindIndex(s => s.Key == name);
            var scene = new KeyValuePair<string, Action>(name, build);
            if (index < 0)
            {
                scenes.Add(scene);
            }
            else
            {
                scenes[index] = scene;
            }
        }

        public static void Press(KeyCode key)
        {
            keysNext.Add(key);
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t + epsilon < seconds && !quit; t += frameTime)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            frameCount++;
            keysDown = keysNext;
            keysNext = new HashSet<KeyCode>();
            List<Behaviour> behaviours = objects.SelectMany(o => o.components.OfType<Behaviour>()).ToList();
            foreach (Behaviour b in behaviours)
            {
                if (Live(b) && b.awoken && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (Behaviour b in behaviours)
            {
                if (Live(b) && b.started)
                {
                    Call(b, "Update");
                }
            }
            foreach (Timer invoke in invokes.ToList())
            {
                invoke.left -= Time.deltaTime;
                if (invoke.left <= epsilon)
                {
                    invokes.Remove(invoke);
                    if (invoke.target)
                    {
                        Call((Behaviour)invoke.target, invoke.method);
                    }
                }
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done || c.frame == frameCount)
                {
                    continue;
                }
                if (!Live(c.owner))
                {
                    c.done = true;
                    continue;
                }
                if (c.wait is WaitForSeconds)
                {
                    c.waitLeft -= Time.deltaTime;
                    if (c.waitLeft > epsilon)
                    {
                        continue;
                    }
                }
                if (c.wait is Coroutine && !((Coroutine)c.wait).done)
                {
                    continue;
                }
                Step(c);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (Timer destroy in destroys.ToList())
            {
                destroy.left -= Time.deltaTime;
                if (destroy.left <= epsilon)
                {
                    destroys.Remove(destroy);
                    DestroyNow(destroy.target);
                }
            }
            if (pendingScene >= 0)
            {
                Load(pendingScene);
            }
        }

        public static void Reset()
        {
            foreach (GameObject o in objects.Where(o => o.transform.parent == null).ToList())
            {
                DestroyNow(o);
            }
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            keysNext.Clear();
            keysDown.Clear();
            pendingScene = -1;
            quit = false;
            PlayerPrefs.Clear();
            Time.timeScale = 1f;
        }

        private static void Load(int index)
        {
            pendingScene = -1;
            foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.keep).ToList())
            {
                DestroyNow(o);
            }
            int first = objects.Count;
            building = true;
            try
            {
                scenes[index].Value();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject o in objects.Skip(first).ToList())
            {
                if (o.activeInHierarchy)
                {
                    foreach (Behaviour b in o.components.OfType<Behaviour>().ToList())
                    {
                        Wake(b);
                    }
                }
            }
        }

        private static bool Live(Behaviour b)
        {
            return b && b.enabled && b.gameObject.activeInHierarchy;
        }

        internal static Component Attach(GameObject go, Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = go;
            go.components.Add(component);
            return component;
        }

        internal static void Wake(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b && b.enabled && !b.onEnableCalled && b.gameObject.activeInHierarchy)
            {
                b.onEnableCalled = true;
                Call(b, "OnEnable");
            }
        }

        private static void Sleep(Behaviour b)
        {
            if (b.onEnableCalled)
            {
                b.onEnableCalled = false;
                Call(b, "OnDisable");
            }
            foreach (Coroutine c in coroutines.Where(c => c.owner == b))
            {
                c.done = true;
            }
        }

        internal static void Activate(GameObject go, bool active)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
            {
                if (active)
                {
                    Wake(b);
                }
                else
                {
                    Sleep(b);
                }
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                if (child.gameObject.activeSelf)
                {
                    Activate(child.gameObject, active);
                }
            }
        }

        private static void DestroyNow(Object target)
        {
            if (!target)
            {
                return;
            }
            var go = target as GameObject;
            if (go == null)
            {
                var component = (Component)target;
                if (component is Behaviour)
                {
                    Sleep((Behaviour)component);
                }
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            if (go.activeInHierarchy)
            {
                Activate(go, false);
            }
            go.transform.parent = null;
            Remove(go);
        }

        private static void Remove(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList())
            {
                Remove(child.gameObject);
            }
            foreach (Component component in go.components)
            {
                component.destroyed = true;
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        internal static void Step(Coroutine c)
        {
            c.frame = frameCount;
            try
            {
                if (!c.routine.MoveNext())
                {
                    c.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                c.done = true;
                Report(e);
                return;
            }
            c.wait = c.routine.Current;
            if (c.wait is WaitForSeconds)
            {
                c.waitLeft = ((WaitForSeconds)c.wait).seconds;
            }
        }

        private static void Call(Behaviour b, string method)
        {
            MethodInfo m = null;
            for (Type t = b.GetType(); m == null && t != null; t = t.BaseType)
            {
                m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            }
            if (m == null)
            {
                return;
            }
            try
            {
                object result = m.Invoke(b, null);
                if (result is IEnumerator)
                {
                    ((MonoBehaviour)b).StartCoroutine((IEnumerator)result);
                }
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        private static void Report(Exception e)
        {
            Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
        }

        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
                }
            }
            clone.name = source.name + "(Clone)";
            if (clone.activeInHierarchy)
            {
                Activate(clone, true);
            }
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name);
            go.activeSelf = source.activeSelf;
            if (parent != null)
            {
                go.transform.parent = parent;
            }
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.localEulerAngles = source.transform.localEulerAngles;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                Component copy = Attach(go, component.GetType());
                if (component is Behaviour)
                {
                    ((Behaviour)copy).enabled = ((Behaviour)component).enabled;
                }
                map[component] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, go.transform, map);
            }
            return go;
        }

        private static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && Serialized(f.FieldType))
                    {
                        f.SetValue(copy, CopyValue(f.GetValue(source), map));
                    }
                }
            }
        }

        private static bool Serialized(Type type)
        {
            if (type.IsArray)
            {
                return type.GetArrayRank() == 1 && !type.GetElementType().IsArray && Serialized(type.GetElementType());
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Serialized(type.GetGenericArguments()[0]);
            }
            return type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type);
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            Object mapped;
            if (value is Object && map.TryGetValue((Object)value, out mapped))
            {
                return mapped;
            }
            if (value is Array)
            {
                var array = (Array)((Array)value).Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    array.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return array;
            }
            if (value is IList)
            {
                var list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value)
                {
                    list.Add(CopyValue(item, map));
                }
                return list;
            }
            return value;
        }
    }
}
