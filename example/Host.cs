// The example host: does Unity's part for the game's scripts (build list, player loop, input script, inspector dump).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// Holds the static state that Init clears, Start sets up and Run advances: clock counts the
    /// seconds played since the last Start, so script times are measured from there, and actorData
    /// caches one loaded asset.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// DeclaredOnly makes each lookup see only one type's own members, so Member, FindMethod
        /// and Fields walk BaseType themselves to reach inherited private members, which reflection
        /// would not return from the derived type.
        /// </summary>
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        /// <summary>
        /// Script numbers are parsed and dump numbers printed with the invariant culture, so "0.5"
        /// reads and prints the same on any machine locale.
        /// </summary>
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        /// <summary>
        /// Filled by ActorData() on first use and cleared by Init.
        /// </summary>
        static ActorData actorData;
        static double clock; // unscaled seconds since Start

        /// <summary>
        /// Must run before a scene loads: it resets engine and sound state, clears the game's
        /// statics, then registers each scene name with the method that builds it.
        /// </summary>
        public static void Init()
        {
            EngineHost.Reset();
            AkSoundEngine.Reset();
            // Entering play mode starts the game's statics afresh, as Unity's domain reload does.
            foreach (FieldInfo f in typeof(EntityActor).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)))
            {
                // Constants and readonly fields are skipped because SetValue cannot write them,
                // and fields of open generic types are skipped because they have no concrete
                // storage to set.
                if (!f.IsLiteral && !f.IsInitOnly && !f.FieldType.IsGenericTypeDefinition && !f.DeclaringType.ContainsGenericParameters)
                {
                    // Value types get their default (0, false, a zeroed struct) and reference
                    // types null; static initializers do not run again, so a field declared with
                    // an initializer is also left at its default.
                    f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                }
            }
            // Cleared so the next ActorData() call loads the asset again.
            actorData = null;
            // Script times given to Run count from this zero.
            clock = 0;
            EngineHost.RegisterScene("Opening", OpeningScene.Build);
            EngineHost.RegisterScene("Intro", IntroScene.Build);
            EngineHost.RegisterScene("TitleScreen", TitleScreenScene.Build);
            EngineHost.RegisterScene("Gameplay", GameplayScene.Build);
            EngineHost.RegisterScene("LoadingScene", LoadingSceneScene.Build);
            EngineHost.RegisterScene("Pitch", PitchScene.Build);
            EngineHost.RegisterScene("Credits", CreditsScene.Build);
        }

        /// <summary>
        /// Init runs first, so its resets and scene registration come before editMode is set and
        /// the named scene is loaded.
        /// </summary>
        public static void Start(string scene, bool edit = false)
        {
            Init();
            EngineHost.editMode = edit;
            EngineHost.LoadScene(scene);
        }

        /// <summary>
        /// Times in the script are absolute on clock, not relative to this call: after a first Run
        /// of 5 seconds, a line timed 2 in a second Run is applied at once, before its first frame.
        /// </summary>
        public static void Run(float seconds, IEnumerable<string> script = null)
        {
            var lines = new List<(float t, string cmd)>();
            // A null script plays the frames with no commands.
            foreach (string raw in script ?? Enumerable.Empty<string>())
            {
                string line = raw.Trim();
                int sp = line.IndexOf(' ');
                // Blank lines and lines starting with '#' are skipped; sp is only used after this
                // check.
                if (line.Length == 0 || line[0] == '#')
                {
                    continue;
                }
                // A line needs a time, a space and a command, so "1.5 press Jump" gives t=1.5 and
                // cmd "press Jump"; a line with no space or a first word that is not a number is
                // warned about and dropped.
                if (sp < 0 || !float.TryParse(line.Substring(0, sp), NumberStyles.Float, Inv, out float t))
                {
                    Warn("bad script line: " + line);
                    continue;
                }
                lines.Add((t, line.Substring(sp + 1).Trim()));
            }
            // OrderBy is stable, so lines with equal times are applied in the order they were
            // written.
            lines = lines.OrderBy(l => l.t).ToList();
            // The end is relative to the current clock, so each Run plays seconds more.
            double end = clock + seconds;
            int next = 0;
            while (true)
            {
                // Due lines are applied before the frame, so a line at time 0 takes effect before
                // the first frame; the 1e-6 tolerance lets a line at t=1 still fire when summed
                // frame times come out a hair under 1.
                while (next < lines.Count && lines[next].t <= clock + 1e-6)
                {
                    Apply(lines[next++].cmd);
                }
                // Checked after the due lines are applied, so lines timed exactly at the end still
                // run; a quit request ends the run early.
                if (clock >= end - 1e-6 || EngineHost.quitRequested)
                {
                    break;
                }
                EngineHost.Frame();
                // clock advances by the frame's time only after the frame is played.
                clock += EngineHost.frameTime;
            }
        }

        /// <summary>
        /// Runs one script command: move X Y, press or release NAME (Player1's OnNAME), send OBJECT
        /// METHOD [ARG...], action NAME, set OBJECT Component.member VALUE, gizmos on|off, or dump
        /// [OBJECT].
        /// </summary>
        public static void Apply(string command)
        {
            // RemoveEmptyEntries keeps repeated spaces from making empty arguments.
            string[] a = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0)
            {
                return;
            }
            try
            {
                switch (a[0])
                {
                    case "move":
                        // "move 0 1" sends Vector2(0, 1) in a Performed callback.
                        PlayerInput("OnMove", InputActionPhase.Performed, new Vector2(float.Parse(a[1], Inv), float.Parse(a[2], Inv)));
                        break;
                    case "press":
                        // A press sends Started then Performed, in that order; release sends
                        // Canceled alone.
                        PlayerInput("On" + a[1], InputActionPhase.Started, null);
                        PlayerInput("On" + a[1], InputActionPhase.Performed, null);
                        break;
                    case "release":
                        PlayerInput("On" + a[1], InputActionPhase.Canceled, null);
                        break;
                    case "send":
                        // Words after the method name are joined back with single spaces into one
                        // argument, so "send Label SetText Hello  world" passes "Hello world".
                        Send(a[1], a[2], a.Length > 3 ? string.Join(" ", a.Skip(3)) : null);
                        break;
                    case "action":
                        InputAction action = InputAction.FindEnabled(a[1]);
                        if (action == null)
                        {
                            Warn("no enabled action " + a[1]);
                            break;
                        }
                        // Press then Release in the same step makes a tap, with nothing held into
                        // the next frame.
                        action.Press();
                        action.Release();
                        break;
                    case "set":
                        // The value is all words after the spec, or an empty string when there are
                        // none.
                        SetCommand(a[1], a[2], string.Join(" ", a.Skip(3)));
                        break;
                    case "gizmos":
                        // Any word other than "on" turns gizmos off.
                        EngineHost.gizmos = a[1] == "on";
                        break;
                    case "dump":
                        Console.Write(Dump(a.Length > 1 ? string.Join(" ", a.Skip(1)) : null));
                        break;
                    default:
                        Warn("unknown command: " + command);
                        break;
                }
            }
            catch (IndexOutOfRangeException)
            {
                // A command short of its arguments indexes past the end of a; it is warned about
                // and skipped instead of stopping the run.
                Warn("missing argument: " + command);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is ArgumentException || e is OverflowException)
            {
                // Parse and conversion failures are warned about; any other exception goes up to
                // the caller of Apply.
                Warn(e.Message + ": " + command);
            }
        }

        public static ActorData ActorData()
        {
            // Loaded on first call and cached; a null result is not kept, so the next call tries
            // the load again.
            return actorData ??= Resources.Load<ActorData>("ActorData");
        }

        public static GameObject Make(string name, Transform parent = null, string tag = null)
        {
            var go = new GameObject(name);
            if (parent != null)
            {
                // worldPositionStays false keeps the object's local position, rotation and scale
                // under the new parent.
                go.transform.SetParent(parent, false);
            }
            if (tag != null)
            {
                go.tag = tag;
            }
            return go;
        }

        public static T Add<T>(GameObject go, Action<T> setup = null) where T : Component
        {
            T c = go.AddComponent<T>();
            // setup runs right after AddComponent, before the caller gets the component.
            setup?.Invoke(c);
            return c;
        }

        /// <summary>Sets a field or property of any visibility (what the inspector does for [SerializeField] fields).</summary>
        public static void Set(object target, string name, object value)
        {
            // Throws ArgumentException when the type has no matching member.
            MemberInfo m = Member(target.GetType(), name) ?? throw new ArgumentException(target.GetType().Name + " has no field " + name);
            if (m is FieldInfo f)
            {
                // A backing field found by Member takes a value even when its property has no
                // setter.
                f.SetValue(target, value);
            }
            else
            {
                ((PropertyInfo)m).SetValue(target, value);
            }
        }

        /// <summary>The field, else the settable property, else the auto-property's backing field of that name.</summary>
        static MemberInfo Member(Type type, string name)
        {
            // The walk goes from the type up through its base classes, and the first type with a
            // match wins, so a derived member hides a base member of the same name.
            for (Type t = type; t != null; t = t.BaseType)
            {
                PropertyInfo p = t.GetProperty(name, All);
                // Within one type a field comes first, then a writable property, then the
                // "<name>k__BackingField" backing field of a getter-only auto-property.
                MemberInfo m = t.GetField(name, All) ?? (p != null && p.CanWrite ? p : null) ?? (MemberInfo)t.GetField("<" + name + ">k__BackingField", All);
                if (m != null)
                {
                    return m;
                }
            }
            return null;
        }

        static Type TypeOf(MemberInfo m)
        {
            return m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType;
        }

        static void Warn(string message)
        {
            // Warnings go to standard error, so standard output holds only the run's own lines and
            // dumps.
            Console.Error.WriteLine("host: " + message);
        }

        static GameObject Find(string name)
        {
            GameObject go = GameObject.Find(name);
            // GameObject.Find is tried first; the fallback searches EngineHost.AllObjects() by
            // exact name, which can also reach objects Find misses, such as inactive ones.
            return go != null ? go : EngineHost.AllObjects().FirstOrDefault(g => g.name == name);
        }

        static void PlayerInput(string method, InputActionPhase phase, object value)
        {
            // Only the object named "Player1" is used, and its handler may sit on a child.
            GameObject player = GameObject.Find("Player1");
            PlayerInputHandler handler = player != null ? player.GetComponentInChildren<PlayerInputHandler>() : null;
            // The one-parameter overload is preferred since the handler takes a CallbackContext.
            MethodInfo m = handler != null ? FindMethod(handler.GetType(), method, true) : null;
            if (m == null)
            {
                Warn("no player 1 input " + method);
                return;
            }
            // Errors inside the handler are logged by Call and do not stop the script.
            Call(handler, m, new object[] { new InputAction.CallbackContext(phase, value) });
        }

        /// <summary>
        /// Calls the method on every component of the object that has it, not only the first; a
        /// component without the method but with a field of that name holding an object gets that
        /// object's Invoke called, as a Button click does.
        /// </summary>
        static void Send(string objectName, string method, string arg)
        {
            GameObject go = Find(objectName);
            if (go == null)
            {
                Warn("no object " + objectName);
                return;
            }
            bool found = false;
            foreach (Component c in go.GetComponents<Component>())
            {
                // With an argument given, a one-parameter overload is preferred, otherwise a
                // parameterless one.
                MethodInfo m = FindMethod(c.GetType(), method, arg != null);
                object target = c;
                if (m == null && Member(c.GetType(), method) is FieldInfo f && f.GetValue(c) is object unityEvent)
                {
                    // An event field such as a Button's onClick: invoking it is what the click does.
                    (target, m) = (unityEvent, FindMethod(unityEvent.GetType(), "Invoke", arg != null));
                }
                if (m == null)
                {
                    continue;
                }
                found = true;
                ParameterInfo[] ps = m.GetParameters();
                // A parameterless method ignores arg; for one parameter, a missing arg uses the
                // parameter's default if it has one, otherwise Convert supplies a Performed
                // CallbackContext or the type's default, such as 0 for int.
                object[] args = ps.Length == 0 ? new object[0]
                    : new[] { arg == null && ps[0].HasDefaultValue ? ps[0].DefaultValue : Convert(arg, ps[0].ParameterType) };
                Call(target, m, args);
            }
            if (!found)
            {
                Warn("no method " + method + " on " + objectName);
            }
        }

        static MethodInfo FindMethod(Type type, string name, bool oneParameter)
        {
            var methods = new List<MethodInfo>();
            for (Type t = type; t != null; t = t.BaseType)
            {
                methods.AddRange(t.GetMethods(All).Where(m => m.Name == name && m.GetParameters().Length <= 1));
            }
            // Matches with the wanted parameter count sort first, ties keep the collected order
            // (declaring type before its base); a method of the other count is returned if it is
            // the only kind found, and null when none matches.
            return methods.OrderBy(m => m.GetParameters().Length == (oneParameter ? 1 : 0) ? 0 : 1).FirstOrDefault();
        }

        static void Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // Exceptions thrown inside the called method are logged with their type and
                // message and the run goes on; an error from Invoke itself, such as a wrong
                // argument type, is not caught here.
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }

        /// <summary>
        /// Turns script text into a value of the parameter or member type.
        /// </summary>
        static object Convert(string s, Type type)
        {
            // A CallbackContext is always built, whatever s holds, in the Performed phase with no
            // value.
            if (type == typeof(InputAction.CallbackContext))
            {
                return new InputAction.CallbackContext(InputActionPhase.Performed, null);
            }
            if (s == null)
            {
                // No text gives the type's default: 0, false or null.
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type == typeof(string))
            {
                return s;
            }
            if (type.IsEnum)
            {
                // Case-insensitive, so "teamb" matches Team.TeamB.
                return Enum.Parse(type, s, true);
            }
            if (type == typeof(GameObject))
            {
                // An object name resolves through Find, giving null when no object has that name.
                return Find(s);
            }
            // Everything else goes through ChangeType with the invariant culture, so "2.5" becomes
            // 2.5f and "true" becomes true; types that cannot be converted from text throw
            // InvalidCastException, which Apply reports.
            return System.Convert.ChangeType(s, type, Inv);
        }

        static void SetCommand(string objectName, string spec, string value)
        {
            GameObject go = Find(objectName);
            int dot = spec.IndexOf('.');
            // The first dot splits spec, so "Rigidbody.drag" picks the first component whose type
            // name is Rigidbody and the member "drag".
            Component c = go == null || dot < 0 ? null : go.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == spec.Substring(0, dot));
            if (c == null)
            {
                Warn("no component " + spec + " on " + objectName);
                return;
            }
            MemberInfo member = Member(c.GetType(), spec.Substring(dot + 1));
            if (member == null)
            {
                Warn("no field " + spec);
                return;
            }
            // member.Name is the found member's own name, a backing field's included, so Set finds
            // the same member again.
            Set(c, member.Name, Convert(value, TypeOf(member)));
            // OnValidate is called after the change, as Unity's inspector does after an edit, so
            // values a component recomputes there follow the new setting.
            MethodInfo validate = FindMethod(c.GetType(), "OnValidate", false);
            if (validate != null)
            {
                Call(c, validate, new object[0]);
            }
        }

        /// <summary>Inspector-like text: each active object's path and position, its components' fields, then the sound engine.</summary>
        public static string Dump(string objectName = null)
        {
            var sb = new StringBuilder();
            // The header line carries Time.time, the active scene name and the object filter.
            sb.AppendLine("-- dump t=" + Time.time.ToString("0.00", Inv) + " scene=" + SceneManager.GetActiveScene().name + (objectName != null ? " object=" + objectName : ""));
            if (EngineHost.gizmos)
            {
                sb.AppendLine("gizmos: " + Gizmos.drawCount + " drawn last frame");
            }
            // With no name only root objects are taken and DumpObject recurses into their
            // children; with a name each object of that name is dumped with its subtree, even when
            // nested.
            List<GameObject> tops = EngineHost.AllObjects().Where(g => objectName == null ? g.transform.parent == null : g.name == objectName).ToList();
            foreach (GameObject go in tops)
            {
                DumpObject(sb, go);
            }
            if (objectName == null)
            {
                // The sound engine state is added only in a full dump.
                sb.AppendLine(AkSoundEngine.Dump().TrimEnd());
            }
            return sb.ToString();
        }

        static void DumpObject(StringBuilder sb, GameObject go)
        {
            // An inactive object is left out together with its whole subtree.
            if (!go.activeInHierarchy)
            {
                return;
            }
            Transform tr = go.transform;
            // Rotation, scale and tag are printed only when they differ from zero rotation, unit
            // scale and "Untagged", keeping each line short.
            sb.AppendLine(Path(tr) + " " + tr.position + (tr.eulerAngles != Vector3.zero ? " rot=" + tr.eulerAngles : "")
                + (tr.localScale != Vector3.one ? " scale=" + tr.localScale : "") + (go.tag != "Untagged" ? " tag=" + go.tag : ""));
            foreach (Component c in go.GetComponents<Component>())
            {
                if (c is Transform)
                {
                    continue;
                }
                sb.Append("  ").Append(c.GetType().Name).Append(c is Behaviour b && !b.enabled ? " (disabled):" : ":");
                var plain = new List<(string, object)>();
                foreach (var (name, value) in Fields(c))
                {
                    sb.Append(' ').Append(name).Append('=').Append(Fmt(value));
                    // Plain class values are noted so their own fields print on indented lines
                    // below the component line.
                    if (IsPlain(value))
                    {
                        plain.Add((name, value));
                    }
                }
                sb.AppendLine();
                // Only values with at least one listed field get a line, and this goes one level
                // deep: objects inside them print by type name.
                foreach (var (name, value) in plain.Where(p => Fields(p.Item2).Count > 0))
                {
                    sb.Append("    ").Append(name).Append(':');
                    foreach (var (n, v) in Fields(value))
                    {
                        sb.Append(' ').Append(n).Append('=').Append(Fmt(v));
                    }
                    sb.AppendLine();
                }
                // A renderer's materials, with the values set on them (the dump does not make the renderer's own copies).
                if (c is Renderer r)
                {
                    foreach (Material m in r.sharedMaterials.Where(m => m != null && m.values.Any()))
                    {
                        sb.Append("    material ").Append(m.name).Append(':');
                        foreach (var (name, value) in m.values)
                        {
                            sb.Append(' ').Append(name).Append('=').Append(Fmt(value));
                        }
                        sb.AppendLine();
                    }
                }
            }
            // Children follow their parent, depth first, in transform order.
            foreach (Transform child in go.transform)
            {
                DumpObject(sb, child.gameObject);
            }
        }

        static string Path(Transform t)
        {
            // Builds the full path from the root, such as "Player1/Model/Body".
            return t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name;
        }

        /// <summary>Public and [SerializeField] fields, base class first; for stand-in engine types their public fields and settable properties.</summary>
        static List<(string, object)> Fields(object o)
        {
            var types = new List<Type>();
            // Each type is inserted at the front, so base classes come first; the walk stops at
            // the engine base classes so their members are not listed.
            for (Type t = o.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                types.Insert(0, t);
            }
            var seen = new HashSet<string>();
            var fields = new List<(string, object)>();
            foreach (Type t in types)
            {
                // Types in UnityEngine namespaces or TMPro list public fields and the properties
                // chosen below; game types list public and [SerializeField] fields.
                bool engine = t.Namespace != null && (t.Namespace.StartsWith("UnityEngine") || t.Namespace == "TMPro");
                foreach (FieldInfo f in t.GetFields(All))
                {
                    // Skips [NonSerialized] fields, auto-property backing fields (names with '<')
                    // and delegates; seen.Add drops a name already listed from a base class.
                    if ((f.IsPublic || !engine && f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.Name.Contains('<')
                        && !typeof(Delegate).IsAssignableFrom(f.FieldType) && seen.Add(f.Name))
                    {
                        fields.Add((f.Name, f.GetValue(o)));
                    }
                }
                foreach (PropertyInfo p in engine ? t.GetProperties(All) : new PropertyInfo[0])
                {
                    // A property counts with a public getter and no index parameters, if it is
                    // also publicly settable, a bool or a dictionary; material and materials are
                    // skipped for the reason given at the renderer's material lines.
                    if (p.GetMethod != null && p.GetMethod.IsPublic && p.GetIndexParameters().Length == 0
                        && (p.SetMethod != null && p.SetMethod.IsPublic || p.PropertyType == typeof(bool) || typeof(IDictionary).IsAssignableFrom(p.PropertyType))
                        && p.Name != "material" && p.Name != "materials" && seen.Add(p.Name))
                    {
                        fields.Add((p.Name, p.GetValue(o)));
                    }
                }
            }
            return fields;
        }

        static bool IsPlain(object v)
        {
            // A plain value is a non-null class instance other than a Unity object, a string, a
            // collection or a delegate.
            return v != null && v.GetType().IsClass && !(v is Object) && !(v is string) && !(v is IEnumerable) && !(v is Delegate);
        }

        static string Fmt(object v)
        {
            switch (v)
            {
                case null:
                    return "null";
                case Object u:
                    // Unity's equality makes a destroyed object compare equal to null, so it
                    // prints "null" instead of its name.
                    return u == null ? "null" : u.name;
                case string s:
                    s = s.Replace("\r", "").Replace("\n", "\\n");
                    // Line breaks print as \n and text over 60 characters is cut to 57 plus "...",
                    // so a 100-character string prints 60 characters.
                    return "\"" + (s.Length > 60 ? s.Substring(0, 57) + "..." : s) + "\"";
                case float f:
                    // At most three decimals: 1.23456 prints 1.235 and 2 prints 2.
                    return f.ToString("0.###", Inv);
                case double d:
                    return d.ToString("0.###", Inv);
                case bool b:
                    return b ? "true" : "false";
                case IDictionary dict:
                    // This case comes before ICollection because a dictionary is also a collection
                    // and should print its keys and values.
                    return "{" + string.Join(", ", dict.Keys.Cast<object>().Select(k => k + "=" + Fmt(dict[k]))) + "}";
                case ICollection list:
                    var items = list.Cast<object>().ToList();
                    // The count comes first, then at most six items: seven items print "[7] a, b,
                    // c, d, e, f, ...".
                    return "[" + items.Count + "]" + (items.Count > 0 ? " " + string.Join(", ", items.Take(6).Select(Fmt)) + (items.Count > 6 ? ", ..." : "") : "");
            }
            // Plain objects show only their type name, since DumpObject lists their fields on
            // their own line.
            return IsPlain(v) ? v.GetType().Name : v.ToString();
        }
    }

    /// <summary>Blank placeholder assets for the art and media the scenes reference.</summary>
    static class Art
    {
        public static VideoClip Clip(string name, double seconds)
        {
            var clip = new VideoClip { name = name };
            // length is written through Host.Set, which finds a field, settable property or
            // backing field of that name.
            Host.Set(clip, "length", seconds);
            return clip;
        }

        public static Texture2D Texture(string name)
        {
            return new Texture2D(4, 4) { name = name };
        }

        public static Sprite Sprite(string name)
        {
            // The sprite covers the whole 4x4 texture with its pivot at the centre.
            Sprite s = UnityEngine.Sprite.Create(Texture(name), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
            s.name = name;
            return s;
        }
    }
}
