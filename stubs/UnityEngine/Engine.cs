// Stand-in for the Unity player loop: the one scene, its objects and their lifecycle (Awake, Start,
// FixedUpdate, Update, coroutines), messages, scene loads, and the fields a scene would have filled in.
// The host (example/) drives it: it fills each scene it loads, taps objects by name and lets time pass.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // One frame is a fixed step of simulated time.
        public const float FrameTime = 0.02f;
        // Length of an array field that the scene would have filled, unless ArrayLengths names the field.
        public const int DefaultArrayLength = 11;

        public static TextWriter Out = Console.Out;
        public static readonly List<string> Log = new List<string>();
        public static readonly List<string> BuildOrder = new List<string>();
        public static readonly Dictionary<string, int> ArrayLengths = new Dictionary<string, int>();
        // Object a field is filled from when the scene names it otherwise than after the field (type.field = name).
        public static readonly Dictionary<string, string> ObjectNames = new Dictionary<string, string>();
        public static Action<string> SceneLoader;
        // Names of objects only the scripts make (new GameObject), never the scene: Find gives null while there is none.
        public static readonly HashSet<string> MadeByScripts = new HashSet<string>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static string pendingLevel;
        internal static GameObject tapped;
        internal static bool loading;
        static long frame;
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>
        /// Time moves a fixed 0.02 s per Step, so every frame lasts the same, unlike Unity, whose
        /// frame length varies.
        /// </summary>
        public static double time { get { return frame * (double)FrameTime; } }

        public static void Print(string line)
        {
            Log.Add(line);
            Out.WriteLine(line);
        }

        public static void Reset()
        {
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            PlayerPrefs.values.Clear();
            Log.Clear();
            pendingLevel = null;
            tapped = null;
            frame = 0;
            Application.loadedLevelName = "";
            Physics.gravity = new Vector3(0, -9.81f, 0);
        }

        // Every object not kept by DontDestroyOnLoad goes; the host fills the new scene.
        public static void LoadLevel(string name)
        {
            pendingLevel = null;
            foreach (GameObject go in objects.Where(o => !o.keep).ToList()) Remove(go);
            Application.loadedLevelName = name;
            Print("[scene] " + name);
            if (SceneLoader == null) return;
            // As in a scene, every object is there before the first Awake.
            loading = true;
            SceneLoader(name);
            loading = false;
            foreach (MonoBehaviour mb in behaviours.ToArray()) FillSerializedFields(mb);
            foreach (MonoBehaviour mb in behaviours.ToArray()) if (!mb.awoken && mb.gameObject.activeSelf) mb.Awaken();
        }

        public static void Step()
        {
            frame++;
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (Live(mb) && !mb.started)
                {
                    mb.started = true;
                    Invoke(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in behaviours.ToArray()) if (Live(mb) && mb.started) Invoke(mb, "FixedUpdate");
            if (tapped && tapped.activeSelf && tapped.collider.enabled)
                foreach (MonoBehaviour mb in tapped.components.OfType<MonoBehaviour>().ToArray()) if (Live(mb)) Invoke(mb, "OnMouseDown");
            foreach (MonoBehaviour mb in behaviours.ToArray()) if (Live(mb) && mb.started) Invoke(mb, "Update");
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.waitingFor is WWW www) ((IAsyncResult)www.request).AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(10));
                else if (co.waitingFor is Coroutine inner && !inner.done) continue;
                else if (time + 1e-6 < co.resumeAt) continue;
                Advance(co);
            }
            coroutines.RemoveAll(co => co.done);
            tapped = null;
            foreach (Object o in destroyQueue.ToArray())
            {
                if (o is GameObject go) Remove(go);
                else if (o is Component c) RemoveComponent(c);
            }
            destroyQueue.Clear();
            if (pendingLevel != null) LoadLevel(pendingLevel);
        }

        public static void Wait(float seconds)
        {
            for (long n = (long)Math.Ceiling(seconds / FrameTime - 1e-6); n > 0; n--) Step();
        }

        public static void Tap(string name)
        {
            tapped = GameObject.Find(name);
            Step();
        }

        // The scene's object of that name, active or not; a blank placeholder when the scene has none.
        public static GameObject FindAny(string name)
        {
            GameObject found = null;
            foreach (GameObject go in objects)
            {
                if (go.destroyed || go.name != name) continue;
                if (go.active) return go;
                found = go;
            }
            return found ?? new GameObject(name);
        }

        // The component of that type the object holds, without attaching one.
        public static Component Attached(GameObject go, Type type)
        {
            return go.components.FirstOrDefault(c => type.IsInstanceOfType(c));
        }

        public static T Attached<T>(GameObject go) where T : Component { return (T)Attached(go, typeof(T)); }

        static bool Live(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeSelf;
        }

        /// <summary>
        /// Nothing is called on the removed object's scripts here, whereas Unity calls OnDisable
        /// and OnDestroy on them.
        /// </summary>
        static void Remove(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            objects.Remove(go);
            behaviours.RemoveAll(mb => mb.go == go);
            coroutines.RemoveAll(co => co.owner.go == go);
        }

        static void RemoveComponent(Component c)
        {
            c.destroyed = true;
            c.go.components.Remove(c);
            if (c is MonoBehaviour mb)
            {
                behaviours.Remove(mb);
                coroutines.RemoveAll(co => co.owner == mb);
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, bool withArg)
        {
            string key = type.FullName + "." + name + (withArg ? "/1" : "/0");
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == (withArg ? 1 : 0));
                methods[key] = m;
            }
            return m;
        }

        internal static void Invoke(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, false);
            if (m != null) Call(mb, m, null);
        }

        static object Call(Component target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                PrintException(target.GetType().Name + "." + m.Name, e.InnerException);
                return null;
            }
        }

        static void PrintException(string where, Exception e)
        {
            // Only the first stack line that names a .cs file is printed, whereas Unity logs the
            // exception's whole stack trace.
            string at = (e.StackTrace ?? "").Split('\n').FirstOrDefault(l => l.Contains(".cs:")) ?? "";
            Print("[exception] " + where + ": " + e.GetType().Name + ": " + e.Message + " " + at.Trim());
        }

        // Calls the method on every component of the object, any visibility; an IEnumerator is started as a coroutine.
        internal static void SendMessage(GameObject go, string name, object value, bool hasValue, bool requireReceiver = true)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                MethodInfo m = hasValue ? FindMethod(c.GetType(), name, true) : null;
                object[] args = m != null ? new[] { value } : null;
                if (m == null) m = FindMethod(c.GetType(), name, false);
                if (m == null) continue;
                received = true;
                object result = Call(c, m, args);
                if (result is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine);
            }
            if (!received && requireReceiver) Print("SendMessage " + name + " has no receiver!");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeSelf)
            {
                Print("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            co.waitingFor = null;
            try
            {
                if (!co.routine.MoveNext())
                {
                    co.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                PrintException(co.owner.GetType().Name + " coroutine", e);
                co.done = true;
                return;
            }
            object y = co.routine.Current;
            co.waitingFor = y;
            co.resumeAt = y is WaitForSeconds w ? time + w.seconds : time + FrameTime;
        }

        // Fields that Unity fills from the scene and that the code leaves null, on the game's own components.
        internal static void FillSerializedFields(MonoBehaviour mb)
        {
            // Unity restores serialized fields from the saved scene. Here, for the game's own
            // scripts, a field still null after the scene is filled gets a value by name: a
            // GameObject field ball gets the object Ball. A GameObject array field item, unless
            // ArrayLengths names it, gets 11 elements, the objects Item0 to Item10. ObjectNames
            // can give another base name.
            Type type = mb.GetType();
            if (loading || mb.awoken || type.Assembly == typeof(Engine).Assembly) return;
            for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    Type ft = f.FieldType;
                    string objectName;
                    if (!ObjectNames.TryGetValue(type.Name + "." + f.Name, out objectName)) objectName = char.ToUpper(f.Name[0]) + f.Name.Substring(1);
                    Array array = f.GetValue(mb) as Array;
                    if (ft.IsArray)
                    {
                        int n;
                        if (!ArrayLengths.TryGetValue(type.Name + "." + f.Name, out n)) n = SceneFills(ft.GetElementType()) ? DefaultArrayLength : 0;
                        if (array == null) f.SetValue(mb, array = Array.CreateInstance(ft.GetElementType(), n));
                        // An array the code makes still gets its elements from the scene.
                        for (int i = 0; i < array.Length; i++)
                        {
                            object v = array.GetValue(i) == null ? SceneValue(ft.GetElementType(), objectName + i) : null;
                            if (v != null) array.SetValue(v, i);
                        }
                    }
                    else if (f.GetValue(mb) != null) continue;
                    else
                    {
                        f.SetValue(mb, SceneValue(ft, objectName));
                    }
                }
            }
        }

        // Arrays of scene objects, numbers, strings and bools; of anything else (assets) the scene is taken to hold none.
        static bool SceneFills(Type type)
        {
            return type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || type.IsPrimitive || type == typeof(string);
        }

        static object SceneValue(Type type, string objectName)
        {
            if (type == typeof(string)) return "";
            if (type == typeof(GameObject)) return FindAny(objectName);
            if (typeof(MonoBehaviour).IsAssignableFrom(type) && type.Assembly != typeof(Engine).Assembly)
            {
                // Unity sets a script reference to the exact object saved in the scene. Here it
                // gets the first undestroyed behaviour of that type anywhere, or else whatever
                // GetComponent finds on the object named after the type.
                MonoBehaviour found = behaviours.FirstOrDefault(b => !b.destroyed && type.IsInstanceOfType(b));
                return found ?? FindAny(type.Name).GetComponent(type);
            }
            if (typeof(Component).IsAssignableFrom(type)) return FindAny(objectName).GetComponent(type);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            if (type.IsClass && type.IsDefined(typeof(SerializableAttribute)) && !typeof(Object).IsAssignableFrom(type)) return Activator.CreateInstance(type);
            return null;
        }
    }
}
