// Stand-in for the Unity engine's player loop, object registry, scene loading and serialization (UnityEngine), for running the game's scripts without Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    // The host's handle on the engine (see the shared contract).
    public static class EngineHost
    {
        public static bool gizmos, editMode, quitRequested;
        public static float frameTime = 1f / 60f;

        public static void RegisterScene(string name, Action build) => Engine.buildList.Add((name, build));

        // Immediate single load: everything but DontDestroyOnLoad objects goes, the builder runs, then Awake/OnEnable.
        public static void LoadScene(string name) => Engine.Build(name, false);

        public static void Frame() => Engine.Frame();

        // Objects made inside are prefab assets: no lifecycle, in no scene, unseen by searches.
        public static T BuildPrefab<T>(Func<T> build)
        {
            Engine.prefabDepth++;
            try
            {
                return build();
            }
            finally
            {
                Engine.prefabDepth--;
            }
        }

        public static void Reset() => Engine.Reset();

        public static IEnumerable<GameObject> AllObjects() => Engine.Walk(false);
    }

    internal static class Engine
    {
        internal const string DontDestroyScene = "DontDestroyOnLoad";
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
        internal static readonly List<(string name, Action build)> buildList = new List<(string, Action)>();
        internal static readonly List<string> loaded = new List<string>();
        internal static readonly List<Action> sceneOps = new List<Action>();
        static readonly List<Component> pendingStart = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static string activeScene;
        static string buildingScene;
        static List<GameObject> built;
        internal static int prefabDepth;
        static int frame;

        static readonly HashSet<Type> core = new HashSet<Type>
        {
            typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject),
            typeof(GameObject), typeof(Transform),
        };
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
        static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();

        // ---- registry ----

        internal static void Register(GameObject go)
        {
            if (prefabDepth > 0)
            {
                go.prefab = true;
                return;
            }
            go.sceneName = buildingScene ?? activeScene;
            objects.Add(go);
            if (built != null)
            {
                built.Add(go);
            }
            else
            {
                go.live = !EngineHost.editMode;
            }
        }

        // Scene objects, roots in creation order, each followed by its children (depth first).
        internal static List<GameObject> Walk(bool activeOnly)
        {
            var list = new List<GameObject>();
            foreach (GameObject go in objects)
            {
                if (go.transform.parent is null)
                {
                    Collect(go, activeOnly, list);
                }
            }
            return list;
        }

        internal static void Collect(GameObject go, bool activeOnly, List<GameObject> list)
        {
            if (activeOnly && !go.m_active)
            {
                return;
            }
            list.Add(go);
            foreach (Transform t in go.transform.children)
            {
                Collect(t.gameObject, activeOnly, list);
            }
        }

        internal static void SetScene(GameObject go, string scene)
        {
            var list = new List<GameObject>();
            Collect(go, false, list);
            foreach (GameObject g in list)
            {
                g.sceneName = scene;
            }
        }

        // ---- messages ----

        static MethodInfo[] Methods(Type type, string name)
        {
            if (!methodCache.TryGetValue((type, name), out MethodInfo[] found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(Declared))
                    {
                        if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
                        {
                            list.Add(m);
                        }
                    }
                }
                methodCache[(type, name)] = found = list.ToArray();
            }
            return found;
        }

        // The most derived parameterless method of that name, private ones included.
        static MethodInfo Message(Type type, string name)
        {
            if (!messageCache.TryGetValue((type, name), out MethodInfo found))
            {
                found = Array.Find(Methods(type, name), m => m.GetParameters().Length == 0);
                messageCache[(type, name)] = found;
            }
            return found;
        }

        static void Call(Component c, MethodInfo m, object[] args)
        {
            try
            {
                object r = m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
                if (r is IEnumerator routine && c is MonoBehaviour mb)
                {
                    mb.StartCoroutine(routine);
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        static void Message(Component c, string name)
        {
            MethodInfo m = Message(c.GetType(), name);
            if (m != null)
            {
                Call(c, m, null);
            }
        }

        internal static void Send(GameObject go, string name, object value, SendMessageOptions options)
        {
            bool found = false;
            if (go.activeInHierarchy)
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c.destroyed)
                    {
                        continue;
                    }
                    MethodInfo pick = null;
                    foreach (MethodInfo m in Methods(c.GetType(), name))
                    {
                        ParameterInfo[] ps = m.GetParameters();
                        if (ps.Length == 1 && (value == null || ps[0].ParameterType.IsInstanceOfType(value)))
                        {
                            pick = m;
                            break;
                        }
                        if (ps.Length == 0 && pick == null)
                        {
                            pick = m;
                        }
                    }
                    if (pick != null)
                    {
                        found = true;
                        Call(c, pick, pick.GetParameters().Length == 1 ? new[] { value } : null);
                    }
                }
            }
            if (!found && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + name + " has no receiver!");
            }
        }

        // ---- lifecycle ----

        static bool Enabled(Component c) => !(c is Behaviour b) || b.m_enabled;

        internal static Component Add(GameObject go, Type type)
        {
            if (type == typeof(Transform))
            {
                return go.transform;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_go = go;
            go.components.Add(c);
            Defaults(c, 0);
            if (go.live && go.activeInHierarchy)
            {
                c.awoken = true;
                Message(c, "Awake");
                Enable(c);
            }
            return c;
        }

        // Awake (once) and OnEnable for an object that just became active, then its active children.
        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy)
                {
                    return;
                }
                if (c.destroyed)
                {
                    continue;
                }
                if (!c.awoken)
                {
                    c.awoken = true;
                    Message(c, "Awake");
                }
                Enable(c);
            }
            foreach (Transform t in go.transform.children.ToArray())
            {
                if (t.gameObject.m_active && go.activeInHierarchy)
                {
                    Activate(t.gameObject);
                }
            }
        }

        static void Enable(Component c)
        {
            if (c.destroyed || c.enableCalled || !Enabled(c) || !c.m_go.activeInHierarchy)
            {
                return;
            }
            c.enableCalled = true;
            Message(c, "OnEnable");
            if (!c.started && !c.startQueued)
            {
                c.startQueued = true;
                pendingStart.Add(c);
            }
        }

        static void Disable(Component c)
        {
            if (c.enableCalled)
            {
                c.enableCalled = false;
                Message(c, "OnDisable");
            }
        }

        // OnDisable for an object that just became inactive and its children; their coroutines stop.
        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb, null);
                }
                Disable(c);
            }
            foreach (Transform t in go.transform.children.ToArray())
            {
                if (t.gameObject.m_active)
                {
                    Deactivate(t.gameObject);
                }
            }
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (!go.live || was == go.activeInHierarchy)
            {
                return;
            }
            if (was)
            {
                Deactivate(go);
            }
            else
            {
                Activate(go);
            }
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (b.m_enabled == value)
            {
                return;
            }
            b.m_enabled = value;
            if (b.m_go is null || !b.m_go.live || !b.awoken)
            {
                return;
            }
            if (value)
            {
                Enable(b);
            }
            else
            {
                Disable(b);
            }
        }

        static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                Component[] list = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (Component c in list)
                {
                    c.startQueued = false;
                    if (!c.started && !c.destroyed && c.enableCalled)
                    {
                        c.started = true;
                        Message(c, "Start");
                    }
                }
            }
        }

        // Calls the message on every enabled, started component of the active objects, parents first.
        static void Broadcast(string name, bool gizmo = false)
        {
            var calls = new List<(Component, MethodInfo)>();
            foreach (GameObject go in Walk(true))
            {
                foreach (Component c in go.components)
                {
                    MethodInfo m = Message(c.GetType(), name);
                    if (m != null)
                    {
                        calls.Add((c, m));
                    }
                }
            }
            foreach (var (c, m) in calls)
            {
                if (!c.destroyed && Enabled(c) && c.m_go.activeInHierarchy && (gizmo || c.started && c.m_go.live))
                {
                    Call(c, m, null);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (go.live && go.activeInHierarchy)
                {
                    Deactivate(go);
                }
                var all = new List<GameObject>();
                Collect(go, false, all);
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c.awoken && !c.destroyed)
                        {
                            Message(c, "OnDestroy");
                        }
                    }
                }
                foreach (GameObject g in all)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components)
                    {
                        c.destroyed = true;
                        if (c is MonoBehaviour mb)
                        {
                            StopCoroutines(mb, null);
                        }
                    }
                }
                go.transform.Attach(null);
                objects.RemoveAll(g => g.destroyed);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb, null);
                }
                Disable(c);
                if (c.awoken)
                {
                    Message(c, "OnDestroy");
                }
                c.destroyed = true;
                c.m_go.components.RemoveAll(x => ReferenceEquals(x, c));
            }
            else if (!(obj is Component))
            {
                obj.destroyed = true;
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in coroutines)
            {
                if (ReferenceEquals(co.owner, owner) && (routine == null || ReferenceEquals(co.routine, routine)))
                {
                    co.done = true;
                }
            }
        }

        static void Step(Coroutine co)
        {
            object y;
            try
            {
                if (!co.routine.MoveNext())
                {
                    Finish(co);
                    return;
                }
                y = co.routine.Current;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                co.done = true;
                return;
            }
            co.frame = frame;
            if (y is IEnumerator nested)
            {
                y = StartCoroutine(co.owner, nested);
            }
            co.wait = y;
            if (y is WaitForSeconds w)
            {
                co.until = Time.timeD + w.seconds;
            }
            else if (y is Coroutine child)
            {
                child.parent = co;
            }
        }

        // A finished coroutine resumes the one waiting on it at once.
        static void Finish(Coroutine co)
        {
            co.done = true;
            Coroutine p = co.parent;
            if (p != null && !p.done && p.wait == co && !p.owner.destroyed && p.owner.m_go.activeInHierarchy)
            {
                Step(p);
            }
        }

        static bool Ready(Coroutine co)
        {
            if (co.frame >= frame)
            {
                return false;
            }
            switch (co.wait)
            {
                case WaitForSeconds _:
                    return Time.timeD >= co.until - 1e-9;
                case Coroutine c:
                    return c.done;
                case AsyncOperation op:
                    return op.isDone;
                default:
                    return true;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done)
                {
                    continue;
                }
                if (co.owner.destroyed || !co.owner.m_go.activeInHierarchy)
                {
                    co.done = true;
                }
                else if (Ready(co))
                {
                    Step(co);
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- frame ----

        internal static void Frame()
        {
            frame++;
            float dt = EngineHost.frameTime;
            Time.unscaledDelta = dt;
            Time.unscaledTimeD += dt;
            Time.delta = EngineHost.editMode ? 0f : dt * Time.timeScale;
            Time.timeD += Time.delta;
            if (!EngineHost.editMode)
            {
                RunStarts();
                float step = Time.fixedDeltaTime;
                while (step > 0f && Time.fixedTimeD + step <= Time.timeD + 1e-7)
                {
                    Time.fixedTimeD += step;
                    Time.inFixed = true;
                    Broadcast("FixedUpdate");
                    try
                    {
                        Physics.Simulate(step);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                    Time.inFixed = false;
                }
                Broadcast("Update");
                RunCoroutines();
                Broadcast("LateUpdate");
                // As in Unity, OnGUI runs once per GUI event: a layout, then a repaint.
                foreach (EventType type in new[] { EventType.Layout, EventType.Repaint })
                {
                    Event.current = new Event { type = type };
                    Broadcast("OnGUI");
                }
            }
            if (EngineHost.gizmos)
            {
                Gizmos.drawCount = 0; // counts one frame's draws
                Broadcast("OnDrawGizmos", true);
            }
            for (int i = 0; i < destroys.Count;)
            {
                if (destroys[i].at <= Time.timeD + 1e-9)
                {
                    Object o = destroys[i].obj;
                    destroys.RemoveAt(i);
                    DestroyNow(o);
                }
                else
                {
                    i++;
                }
            }
            Action[] ops = sceneOps.ToArray();
            sceneOps.Clear();
            foreach (Action op in ops)
            {
                op();
            }
        }

        // ---- scenes ----

        internal static void Build(string name, bool additive)
        {
            int index = buildList.FindIndex(s => s.name == name);
            if (index < 0)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            if (!additive)
            {
                foreach (GameObject go in objects.ToArray())
                {
                    if (go.transform.parent is null && go.sceneName != DontDestroyScene)
                    {
                        DestroyNow(go);
                    }
                }
                loaded.Clear();
                activeScene = name;
            }
            loaded.Add(name);
            activeScene ??= name;
            var made = new List<GameObject>();
            buildingScene = name;
            built = made;
            try
            {
                buildList[index].build();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                built = null;
            }
            if (!EngineHost.editMode)
            {
                var set = new HashSet<GameObject>(made, ReferenceEqualityComparer.Instance);
                foreach (GameObject go in made)
                {
                    go.live = true;
                }
                foreach (GameObject go in made)
                {
                    Transform p = go.transform.parent;
                    if (!go.destroyed && (p is null || !set.Contains(p.gameObject)) && go.activeInHierarchy)
                    {
                        Activate(go);
                    }
                }
            }
            buildingScene = null;
        }

        internal static void Unload(string name)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent is null && go.sceneName == name)
                {
                    DestroyNow(go);
                }
            }
            loaded.Remove(name);
            if (activeScene == name)
            {
                activeScene = loaded.Count > 0 ? loaded[0] : null;
            }
        }

        internal static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            objects.Clear();
            destroys.Clear();
            buildList.Clear();
            loaded.Clear();
            sceneOps.Clear();
            pendingStart.Clear();
            coroutines.Clear();
            activeScene = buildingScene = null;
            built = null;
            prefabDepth = frame = 0;
            Time.Reset();
            Resources.cache.Clear();
            Physics.Clear();
            EngineHost.gizmos = EngineHost.editMode = EngineHost.quitRequested = false;
            EngineHost.frameTime = 1f / 60f;
        }

        // ---- serialization ----

        // Instance fields from the type up to (not including) the engine's own base classes.
        static FieldInfo[] Fields(Type type)
        {
            if (!fieldCache.TryGetValue(type, out FieldInfo[] found))
            {
                var list = new List<FieldInfo>();
                for (Type t = type; t != null && !core.Contains(t); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(Declared))
                    {
                        if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsLiteral)
                        {
                            list.Add(f);
                        }
                    }
                }
                fieldCache[type] = found = list.ToArray();
            }
            return found;
        }

        internal static bool Serialized(FieldInfo f) => (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly;

        // A plain class Unity serializes inline: [Serializable], concrete, not an engine object or system type.
        static bool SerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)
                && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");
        }

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        internal static object New(Type t)
        {
            return t.GetConstructor(Declared & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
        }

        // Serialization defaults: null serialized strings, arrays, lists and [Serializable] classes become empty / new.
        internal static void Defaults(object o, int depth)
        {
            if (depth > 10)
            {
                return;
            }
            foreach (FieldInfo f in Fields(o.GetType()))
            {
                if (!Serialized(f))
                {
                    continue;
                }
                Type ft = f.FieldType;
                object v = f.GetValue(o);
                if (v == null)
                {
                    if (ft == typeof(string))
                    {
                        v = "";
                    }
                    else if (ft.IsArray && ft.GetArrayRank() == 1)
                    {
                        v = Array.CreateInstance(ft.GetElementType(), 0);
                    }
                    else if (IsList(ft))
                    {
                        v = Activator.CreateInstance(ft);
                    }
                    else if (SerializableClass(ft))
                    {
                        v = New(ft);
                    }
                    else
                    {
                        continue;
                    }
                    f.SetValue(o, v);
                }
                if (SerializableClass(v.GetType()))
                {
                    Defaults(v, depth + 1);
                }
                else if (v is IList list && !(v is Object))
                {
                    foreach (object e in list)
                    {
                        if (e != null && SerializableClass(e.GetType()))
                        {
                            Defaults(e, depth + 1);
                        }
                    }
                }
            }
        }

        // Instantiate: copies the object (a GameObject with its children and components), then gives it a life.
        internal static Object Copy(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src is null)
            {
                var asset = (Object)New(original.GetType());
                map[original] = asset;
                CopyFields(original, asset, map);
                asset.name = original.name + "(Clone)";
                return asset;
            }
            var pairs = new List<(Component, Component)>();
            GameObject root = Clone(src, map, pairs);
            foreach (var (from, to) in pairs)
            {
                CopyFields(from, to, map);
            }
            root.name = src.name + "(Clone)";
            Transform t = root.transform;
            t.Attach(parent);
            if (position.HasValue)
            {
                t.position = position.Value;
                t.rotation = rotation.Value;
            }
            else if (parent is null || worldStays)
            {
                t.position = src.transform.position;
                t.rotation = src.transform.rotation;
            }
            var all = new List<GameObject>();
            Collect(root, false, all);
            foreach (GameObject go in all)
            {
                Register(go);
            }
            if (!(parent is null) && !root.prefab)
            {
                SetScene(root, parent.gameObject.sceneName);
            }
            foreach (var (_, to) in pairs)
            {
                Defaults(to, 0);
            }
            if (root.live && root.activeInHierarchy)
            {
                Activate(root);
            }
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject Clone(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name, false) { tag = src.tag, layer = src.layer, m_active = src.m_active };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                var copy = (Component)New(c.GetType());
                copy.m_go = go;
                go.components.Add(copy);
                map[c] = copy;
                pairs.Add((c, copy));
                if (c is Behaviour b)
                {
                    ((Behaviour)copy).m_enabled = b.m_enabled;
                }
            }
            foreach (Transform child in src.transform.children)
            {
                Clone(child.gameObject, map, pairs).transform.Attach(go.transform);
            }
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
            {
                if (CopyValue(f.GetValue(from), map, out object v))
                {
                    f.SetValue(to, v);
                }
            }
        }

        // Engine objects inside the copied hierarchy map to their copies, others stay; lists, arrays and
        // [Serializable] classes are copied deep. False for other classes: the copy keeps its own value.
        static bool CopyValue(object v, Dictionary<object, object> map, out object result)
        {
            result = v;
            if (v == null || v is string || v.GetType().IsValueType)
            {
                return true;
            }
            if (map.TryGetValue(v, out object done))
            {
                result = done;
                return true;
            }
            if (v is Object)
            {
                return true;
            }
            Type t = v.GetType();
            if (v is Array a && a.Rank == 1)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = result = copy;
                for (int i = 0; i < a.Length; i++)
                {
                    object e = a.GetValue(i);
                    copy.SetValue(CopyValue(e, map, out object c) ? c : e, i);
                }
                return true;
            }
            if (IsList(t))
            {
                var copy = (IList)Activator.CreateInstance(t);
                map[v] = result = copy;
                foreach (object e in (IList)v)
                {
                    copy.Add(CopyValue(e, map, out object c) ? c : e);
                }
                return true;
            }
            if (SerializableClass(t))
            {
                object copy = New(t);
                map[v] = result = copy;
                CopyFields(v, copy, map);
                return true;
            }
            return false;
        }
    }
}
