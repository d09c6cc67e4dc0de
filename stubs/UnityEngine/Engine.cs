// Stand-in for the Unity engine (not Unity): the host's frame loop, time, input, cursor, prefs and random numbers.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// What a host calls: build a scene by name, keep prefabs out of the scene, run one frame.
    /// </summary>
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>(); //the active scene's objects
        public static Action<string> build; //the host builds the named scene
        internal static Dictionary<GameObject, float> destroys = new Dictionary<GameObject, float>(); //seconds left
        static List<Routine> routines = new List<Routine>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        class Routine { public MonoBehaviour owner; public IEnumerator steps; public float wait; }

        public static void Prefab(GameObject prefab) //kept out of the scene until instantiated
        {
            foreach (var g in prefab.Tree().ToList()) objects.Remove(g);
        }

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Pass("Awake", b => !b.awoken && (b.awoken = true));
            Pass("Start", b => b.enabled && !b.started && (b.started = true));
            Pass("Update", b => b.enabled && b.started);
            foreach (var r in routines.ToArray())
            {
                if (!r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if ((r.wait -= Time.deltaTime) <= 0) Step(r);
            }
            Contacts();
            foreach (var g in destroys.Keys.ToArray())
            {
                if ((destroys[g] -= Time.deltaTime) > 0) continue;
                destroys.Remove(g);
                foreach (var o in g.Tree().ToList()) objects.Remove(o);
                g.transform.parent = null;
            }
            if (SceneManagement.SceneManager.pending is string scene)
            {
                SceneManagement.SceneManager.pending = null;
                objects.Clear(); destroys.Clear(); routines.Clear(); touching.Clear();
                SceneManagement.SceneManager.active.name = scene;
                build?.Invoke(scene);
            }
            Input.keys.Clear();
            Input.buttons.Clear();
        }

        static void Pass(string message, Func<MonoBehaviour, bool> when)
        {
            foreach (var b in objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray())
                if (b.gameObject.activeInHierarchy && when(b)) Send(b, message);
        }

        static void Send(MonoBehaviour b, string message, params object[] args) //by name, private or public
        {
            try { b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); } //logged, the frame goes on
        }

        internal static void Run(MonoBehaviour owner, IEnumerator steps)
        {
            var r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            if (r.steps.MoveNext()) r.wait = (r.steps.Current as WaitForSeconds)?.seconds ?? 0;
            else routines.Remove(r);
        }

        internal static List<Collider> Colliders() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).ToList();

        static void Contacts() //colliders that begin to overlap get OnTriggerEnter or OnCollisionEnter
        {
            var all = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    // Contacts come from sphere distance alone and need no Rigidbody here, unlike
                    // Unity, where a pair with no Rigidbody on either side gets no trigger or
                    // collision message.
                    if (a.gameObject == b.gameObject || Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)) || touching.Contains((b, a))) continue;
                    Contact(a, b);
                    Contact(b, a);
                }
            touching = now;
        }

        static void Contact(Collider self, Collider other)
        {
            bool trigger = self.isTrigger || other.isTrigger;
            foreach (var b in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
                Send(b, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? other : new Collision { gameObject = other.gameObject });
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public enum KeyCode { Escape, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5 }

    public static class Input
    {
        public static Dictionary<string, float> axes = new Dictionary<string, float>(); //held, set by the host
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>(); //pressed this frame
        public static HashSet<string> buttons = new HashSet<string>(); //pressed this frame
        /// <summary>
        /// An axis that the host never set reads 0 in this stub, unlike Unity, which throws for an
        /// axis that is not set up in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0f;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        /// <summary>
        /// Likewise, an unknown button name simply gives false here, where Unity throws.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => buttons.Contains(buttonName);
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class PlayerPrefs //kept in memory
    {
        static Dictionary<string, float> floats = new Dictionary<string, float>();
        public static float GetFloat(string key, float defaultValue = 0f) => floats.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetFloat(string key, float value) => floats[key] = value;
        public static void DeleteAll() => floats.Clear();
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Mathf
    {
        /// <summary>
        /// Math.Clamp throws when min is greater than max, unlike Unity's Mathf.Clamp, which then
        /// returns min or max without error.
        /// </summary>
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Sqrt(float f) => MathF.Sqrt(f);
    }
}
