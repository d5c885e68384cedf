// Stand-in for the Unity engine: the player loop (messages, frames, coroutines, destroys, scenes) and
// Engine, the small host-facing class through which example/ and tests/ register scenes and assets,
// set serialized fields as a scene file would, run frames and press keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(string path, Object asset)> assets = new List<(string, Object)>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool mouseUp, running;
        internal static string sceneName, pendingScene;
        internal static int frame;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        class Routine { public MonoBehaviour owner; public IEnumerator body; public float wake; public int frame; }

        /// <summary>Set by Application.Quit: the host ends.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Starts a fresh world: no scene, no assets, time 0, PlayerPrefs read from the file (null: in memory only).</summary>
        public static void Reset(string prefsFile)
        {
            Unload();
            scenes.Clear();
            assets.Clear();
            frame = 0;
            running = false;
            keys.Clear();
            mouseUp = false;
            QuitRequested = false;
            PlayerPrefs.Load(prefsFile);
        }

        public static void AddScene(string name, Action build) => scenes[name] = build;

        public static void AddAsset(string path, Object asset)
        {
            assets.Add((path, asset));
            if (asset is GameObject g) Prefab(g);
        }

        /// <summary>Takes an object out of the scene: it lives as an asset, gets no messages and survives scene loads.</summary>
        public static GameObject Prefab(GameObject g)
        {
            roots.Remove(g);
            foreach (var x in Subtree(g)) x.asset = true;
            return g;
        }

        /// <summary>Sets a field, private ones too, as the scene file would.</summary>
        public static T Set<T>(T target, string field, object value) where T : Object
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(field, Declared);
                if (f != null) { f.SetValue(target, value); return target; }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        /// <summary>Wires a UI event to a method by name, as the inspector does.</summary>
        public static void Wire(UnityEventBase e, Object target, string method, params object[] args) => e.persistent.Add((target, method, args));

        public static void Press(KeyCode key) => keys.Add(key);
        public static void ReleaseMouse() => mouseUp = true;

        public static void Load(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it was not registered.");
                pendingScene = null;
                return;
            }
            Unload();
            sceneName = name;
            running = false;
            scenes[name]();
            running = true;
            foreach (var g in roots.ToList()) Refresh(g);
        }

        /// <summary>Quits as Unity does: the scene is unloaded and PlayerPrefs are written.</summary>
        public static void Quit()
        {
            // No OnApplicationQuit message is sent here, unlike Unity; scripts get only OnDisable
            // and OnDestroy through the unload.
            Unload();
            PlayerPrefs.Save();
        }

        public static void Frame()
        {
            frame++;
            RunStarts();
            // Exactly one FixedUpdate and one physics step run per frame, whatever time has
            // passed; Unity runs as many fixed steps as the elapsed time calls for, zero or
            // several.
            Each("FixedUpdate");
            Physics.Step();
            RunStarts();
            Each("Update");
            RunRoutines();
            Each("LateUpdate");
            foreach (var d in destroys.Where(d => d.time <= Time.time).ToList())
            {
                destroys.Remove(d);
                Kill(d.obj);
            }
            keys.Clear();
            mouseUp = false;
            if (pendingScene != null) Load(pendingScene);
        }

        /// <summary>The scene's objects that have no parent.</summary>
        public static List<GameObject> Roots() => roots.ToList();

        /// <summary>Every object of the scene, active or not, parents before children.</summary>
        public static List<GameObject> All()
        {
            var list = new List<GameObject>();
            foreach (var r in roots.ToList()) list.AddRange(Subtree(r));
            return list;
        }

        internal static List<GameObject> Subtree(GameObject g)
        {
            var list = new List<GameObject> { g };
            for (int i = 0; i < list.Count; i++) list.AddRange(list[i].transform.children.Select(c => c.gameObject));
            return list;
        }

        static void Unload()
        {
            foreach (var g in roots.ToList()) Kill(g);
            roots.Clear();
            destroys.Clear();
            invokes.Clear();
            routines.Clear();
            pendingScene = null;
            Physics.Clear();
        }

        internal static MethodInfo Method(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(Declared).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc);
            return methods[(type, name, argc)] = m;
        }

        /// <summary>Calls a method by name; an exception in it is logged and the frame goes on, as in Unity.</summary>
        internal static void Send(object target, string name, params object[] args)
        {
            var m = Method(target.GetType(), name, args.Length);
            try { m?.Invoke(target, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }

        static void LogException(Exception e) => Debug.LogError(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());

        static List<MonoBehaviour> Behaviours() => All().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        static void Each(string message)
        {
            foreach (var mb in Behaviours()) if (mb.live && mb.started) Send(mb, message);
        }

        static void RunStarts()
        {
            foreach (var mb in Behaviours())
                if (mb.live && !mb.started)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
        }

        /// <summary>Gives Awake, OnEnable and OnDisable to the scripts below g whose state changed.</summary>
        internal static void Refresh(GameObject g)
        {
            foreach (var mb in Subtree(g).SelectMany(x => x.components).OfType<MonoBehaviour>().ToList()) RefreshOne(mb);
        }

        internal static void RefreshOne(MonoBehaviour mb)
        {
            if (!running || mb.destroyed || mb.gameObject.asset) return;
            bool active = mb.gameObject.activeInHierarchy;
            // Deactivating an object ends its coroutines.
            if (!active) routines.RemoveAll(r => r.owner == mb);
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            // Awake may have deactivated or destroyed its object.
            bool live = mb.isEnabled && !mb.destroyed && mb.gameObject.activeInHierarchy;
            if (live == mb.live) return;
            mb.live = live;
            Send(mb, live ? "OnEnable" : "OnDisable");
        }

        internal static void Kill(Object obj)
        {
            if (Object.Dead(obj)) return;
            var objects = obj is GameObject g ? Subtree(g) : new List<GameObject>();
            var parts = obj is Component c ? new List<Component> { c } : objects.SelectMany(x => x.components).ToList();
            foreach (var mb in parts.OfType<MonoBehaviour>().Where(mb => mb.live))
            {
                mb.live = false;
                Send(mb, "OnDisable");
            }
            foreach (var mb in parts.OfType<MonoBehaviour>().Where(mb => mb.awoken)) Send(mb, "OnDestroy");
            if (obj is Component part) part.gameObject.components.Remove(part);
            else if (obj is GameObject root)
            {
                if (root.transform.parentTransform is null) roots.Remove(root);
                else root.transform.parentTransform.children.Remove(root.transform);
            }
            foreach (var x in objects) x.destroyed = true;
            foreach (var x in parts) x.destroyed = true;
            obj.destroyed = true;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Routine { owner = owner, body = routine };
            if (Advance(r)) routines.Add(r);
        }

        /// <summary>Runs a coroutine to its next yield; false once it has ended.</summary>
        static bool Advance(Routine r)
        {
            r.frame = frame;
            try { if (!r.body.MoveNext()) return false; }
            catch (Exception e) { LogException(e); return false; }
            // Any yield other than WaitForSeconds, including a nested IEnumerator or
            // WaitForEndOfFrame, resumes on the next frame; Unity waits for a nested routine to
            // finish and treats each wait object by its own rule.
            r.wake = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            return true;
        }

        static void RunRoutines()
        {
            foreach (var r in routines.ToList())
            {
                if (r.owner.destroyed) routines.Remove(r);
                else if (r.frame != frame && Time.time >= r.wake && !Advance(r)) routines.Remove(r);
            }
            foreach (var i in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (!i.owner.destroyed) Send(i.owner, i.method);
            }
        }

        /// <summary>Instantiate: copies the hierarchy; references into it point at the copies, all else is shared.</summary>
        internal static GameObject Copy(GameObject original, Transform parent, Vector3? position, Quaternion rotation)
        {
            bool wasRunning = running;
            running = false;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = Clone(original, map);
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            copy.name = original.name + "(Clone)";
            copy.transform.SetParent(parent, false);
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.localEulerAngles = rotation.eulerAngles;
            }
            running = wasRunning;
            Refresh(copy);
            return copy;
        }

        static GameObject Clone(GameObject from, Dictionary<object, object> map)
        {
            var to = new GameObject(from.name) { tag = from.tag };
            to.SetActive(from.activeSelf);
            map[from] = to;
            map[from.transform] = to.transform;
            to.transform.localPosition = from.transform.localPosition;
            to.transform.localEulerAngles = from.transform.localEulerAngles;
            to.transform.localScale = from.transform.localScale;
            foreach (var c in from.components.Where(c => !(c is Transform))) map[c] = to.AddComponent(c.GetType());
            foreach (var child in from.transform.children.ToList()) Clone(child.gameObject, map).transform.SetParent(to.transform, false);
            return to;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).isEnabled = b.isEnabled;
            var fields = from is MonoBehaviour ? SerializedFields(from.GetType()) : Fields(from.GetType());
            foreach (var f in fields) f.SetValue(to, Map(f.GetValue(from), map));
        }

        static object Map(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case Object o: return map.TryGetValue(o, out var copy) ? copy : o;
                case UnityEventBase e:
                    var ev = (UnityEventBase)Activator.CreateInstance(e.GetType());
                    foreach (var p in e.persistent) ev.persistent.Add(((Object)Map(p.target, map), p.method, p.args));
                    return ev;
                // Lists, arrays and other non-Object values are handed over as they are, so
                // original and copy share them; Unity's Instantiate gives the copy its own
                // serialized lists and nested data.
                default: return value;
            }
        }

        // Readonly fields are not serialized: they hold the stand-in's own bookkeeping.
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(Declared).Where(f => !f.IsInitOnly)) yield return f;
        }

        /// <summary>The fields Unity serializes: public or [SerializeField], not delegates.</summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type) =>
            Fields(type).Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !typeof(Delegate).IsAssignableFrom(f.FieldType));
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>The current scene is unloaded at the end of the frame and the named one built.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Engine.sceneName };
    }
}
