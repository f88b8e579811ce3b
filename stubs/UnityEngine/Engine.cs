// Stand-in for the Unity engine (UnityEngine): the player loop, input, time and the other static
// services that src/ calls. Engine is the stand-in's own (not Unity's): the host boots the scenes
// with it and runs one frame at a time.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        static List<Action> scenes = new List<Action>();
        static Dictionary<GameObject, int> doomed = new Dictionary<GameObject, int>();
        internal static int sceneIndex;
        internal static int pendingScene = -1;
        static int frame;
        public static bool quit;

        // Registers the scene builders in build order and loads scene 0, as the player does at launch.
        public static void Boot(params Action[] builders)
        {
            scenes = new List<Action>(builders);
            quit = false;
            Input.Clear();
            pendingScene = 0;
            EndFrame();
        }

        // Takes a hierarchy out of the scene: never updated, never found, kept across scene loads.
        public static void Prefab(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform.children)
            {
                Prefab(child.gameObject);
            }
        }

        // One frame: Start where due, the host's input, FixedUpdate, a physics step, Update, LateUpdate.
        public static void Step(Action input = null)
        {
            bool starting = true;
            while (starting)
            {
                starting = false;
                foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
                {
                    if (!b.started && b.gameObject.activeInHierarchy)
                    {
                        b.started = true;
                        starting = true;
                        Call(b, "Start");
                    }
                }
            }
            if (input != null)
            {
                input();
            }
            // FixedUpdate and the physics step run exactly once per frame here, with the same
            // fixed Time.deltaTime as Update, whereas Unity runs them zero or more times per frame
            // on its own fixed timestep.
            CallAll("FixedUpdate");
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.Step(Time.deltaTime);
            }
            CallAll("Update");
            CallAll("LateUpdate");
            EndFrame();
        }

        internal static List<GameObject> Active()
        {
            List<GameObject> active = new List<GameObject>();
            foreach (GameObject go in objects)
            {
                if (go.activeInHierarchy)
                {
                    active.Add(go);
                }
            }
            return active;
        }

        static void CallAll(string method)
        {
            foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (b.started && b.gameObject.activeInHierarchy)
                {
                    Call(b, method);
                }
            }
        }

        // Found by exact name whatever its access; a script's exception is printed and the frame goes on.
        static void Call(MonoBehaviour b, string method)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException.GetType().Name + " in " + b.GetType().Name + "." + method + ": " + e.InnerException.Message);
            }
        }

        internal static void Destroy(GameObject go, float t)
        {
            if (go != null && !doomed.ContainsKey(go))
            {
                // The delay becomes a whole number of frames, e.g. 1 second at 0.02 is 50 frames,
                // where Unity waits that much time.
                doomed.Add(go, frame + (int)Math.Round(t / Time.deltaTime));
            }
        }

        static void DestroyNow(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children)
            {
                DestroyNow(child.gameObject);
            }
        }

        static void EndFrame()
        {
            foreach (KeyValuePair<GameObject, int> d in new List<KeyValuePair<GameObject, int>>(doomed))
            {
                if (d.Value <= frame)
                {
                    DestroyNow(d.Key);
                    doomed.Remove(d.Key);
                }
            }
            frame++;
            Input.EndFrame();
            if (pendingScene >= 0)
            {
                foreach (GameObject go in new List<GameObject>(objects))
                {
                    DestroyNow(go);
                }
                doomed.Clear();
                sceneIndex = pendingScene;
                pendingScene = -1;
                scenes[sceneIndex]();
            }
        }

        // The copy of a hierarchy: each part gets its own field values, and references into the
        // copied hierarchy point at the copy's own parts.
        internal static GameObject Copy(GameObject source, Vector3 position, Quaternion rotation)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            foreach (KeyValuePair<object, object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    {
                        // Every instance field below Component is copied, private and
                        // non-serialized ones included, whereas Unity's Instantiate copies only
                        // serialized fields; a reference into the source hierarchy is redirected
                        // to the copy's part, and any other reference is shared.
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            object value = f.GetValue(pair.Key);
                            object mapped;
                            if (value != null && map.TryGetValue(value, out mapped))
                            {
                                value = mapped;
                            }
                            f.SetValue(pair.Value, value);
                        }
                    }
                }
            }
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.activeSelf = source.activeSelf;
            go.transform.parentTransform = parent;
            if (parent != null)
            {
                parent.children.Add(go.transform);
            }
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    map[c] = go.AddComponent(c.GetType());
                }
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, go.transform, map);
            }
            return go;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 seconds here, where Unity measures it each frame.
        /// </summary>
        public static float deltaTime = 0.02f;
    }

    public enum KeyCode
    {
        F8
    }

    // A key is down or up only in the frame in which it changes; the host sets keys, axes and the mouse.
    public static class Input
    {
        static HashSet<string> keys = new HashSet<string>();
        static HashSet<string> lastKeys = new HashSet<string>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<int> buttons = new HashSet<int>();
        public static Vector3 mousePosition;

        public static float GetAxis(string axisName)
        {
            float value;
            // An axis never set gives 0 here, where Unity throws an ArgumentException for an axis
            // that is not set up; the value also comes back exactly as set, with none of Unity's
            // smoothing.
            axes.TryGetValue(axisName, out value);
            return value;
        }

        /// <summary>
        /// An unknown key name gives false here; Unity throws an ArgumentException.
        /// </summary>
        public static bool GetKeyDown(string name) { return keys.Contains(name) && !lastKeys.Contains(name); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString().ToLower()); }
        public static bool GetKeyUp(string name) { return !keys.Contains(name) && lastKeys.Contains(name); }
        public static bool GetMouseButton(int button) { return buttons.Contains(button); }

        public static void SetKey(string name, bool down)
        {
            if (down)
            {
                keys.Add(name);
            }
            else
            {
                keys.Remove(name);
            }
        }

        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        public static void SetMouseButton(int button, bool down)
        {
            if (down)
            {
                buttons.Add(button);
            }
            else
            {
                buttons.Remove(button);
            }
        }

        internal static void EndFrame() { lastKeys = new HashSet<string>(keys); }

        internal static void Clear()
        {
            keys.Clear();
            lastKeys.Clear();
            axes.Clear();
            buttons.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) { return random.Next(minInclusive, maxExclusive); }
    }

    public static class Application
    {
        public static void Quit() { Engine.quit = true; }
    }
}
