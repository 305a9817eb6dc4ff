// Stand-in for the Unity engine's own loop: scenes, frames, script messages, coroutines, tweens and contacts.
// Engine is the host-facing class through which example/ and the tests do the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wakeAt;
            public int frame;
        }

        class Contact
        {
            public GameObject a, b;
            public bool trigger;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<DG.Tweening.Tweener> tweens = new List<DG.Tweening.Tweener>();
        internal static List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static int activeScene = -1, pendingScene = -1;
        static List<Routine> routines = new List<Routine>();
        static List<Contact> contacts = new List<Contact>();
        static bool building;
        static float time;
        static int frameCount;

        public static RuntimePlatform platform;
        public static string androidChannel;
        public static bool quit;

        public static void AddScene(string name, Action build)
        {
            scenes.Add((name, build));
        }

        public static void PrefsFile(string path)
        {
            PlayerPrefs.Open(path);
        }

        // one frame of the given length (seconds)
        public static void Frame(float seconds)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            Input.NextFrame();
            RunStarts();
            // FixedUpdate runs exactly once per frame here, right before Update, whatever the
            // frame's length; Unity runs it on its own fixed timestep, so a frame may get none of
            // it or several.
            Send("FixedUpdate");
            Send("Update");
            StepRoutines();
            foreach (DG.Tweening.Tweener tween in tweens.ToList())
            {
                tween.Step(Time.deltaTime);
            }
            Send("LateUpdate");
            // Stay messages go out once per frame after LateUpdate, and only for pairs the host
            // joined with Touch; in Unity the physics step finds contacts itself and sends these
            // messages in its fixed update, before Update.
            foreach (Contact contact in contacts.ToList())
            {
                if (!contact.a || !contact.b)
                {
                    contacts.Remove(contact);
                }
                else if (contact.a.activeInHierarchy && contact.b.activeInHierarchy)
                {
                    Notify(contact, "Stay");
                }
            }
            LoadPending();
        }

        public static void Press(KeyCode key)
        {
            Input.Press(key);
        }

        public static void Release(KeyCode key)
        {
            Input.Release(key);
        }

        public static void Touch(GameObject a, GameObject b)
        {
            Collider2D first = a.GetComponent<Collider2D>(), second = b.GetComponent<Collider2D>();
            if (!first || !second)
            {
                Debug.LogError(a.name + " and " + b.name + " need a Collider2D each to touch");
                return;
            }
            // No Rigidbody2D is needed here; in Unity a contact sends no messages unless at least
            // one of the two objects has one.
            Contact contact = new Contact { a = a, b = b, trigger = first.isTrigger || second.isTrigger };
            contacts.Add(contact);
            Notify(contact, "Enter");
        }

        public static void Part(GameObject a, GameObject b)
        {
            Contact contact = contacts.FirstOrDefault(c => (c.a == a && c.b == b) || (c.a == b && c.b == a));
            if (contact != null)
            {
                contacts.Remove(contact);
                Notify(contact, "Exit");
            }
        }

        // ends, with their Exit messages, the contacts of this object and of those under it
        internal static void Leave(GameObject body)
        {
            foreach (Contact contact in contacts.Where(c => Under(c.a, body) || Under(c.b, body)).ToList())
            {
                contacts.Remove(contact);
                Notify(contact, "Exit");
            }
        }

        static bool Under(GameObject go, GameObject root)
        {
            for (Transform t = go ? go.transform : null; t != null; t = t.parent)
            {
                if (t.gameObject == root)
                {
                    return true;
                }
            }
            return false;
        }

        // everything back to nothing, for the next test
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
            }
            objects.Clear();
            tweens.Clear();
            scenes.Clear();
            routines.Clear();
            contacts.Clear();
            activeScene = pendingScene = -1;
            building = false;
            time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.Clear();
            PlayerPrefs.Open(null);
            platform = default(RuntimePlatform);
            androidChannel = null;
            quit = false;
        }

        internal static void LoadPending()
        {
            if (pendingScene < 0)
            {
                return;
            }
            int index = pendingScene;
            pendingScene = -1;
            foreach (GameObject go in objects.Where(go => go.transform.parent == null && !go.keep).ToList())
            {
                Object.Destroy(go);
            }
            activeScene = index;
            building = true;
            scenes[index].build();
            building = false;
            Wake(objects.ToList());
        }

        // Awake for the scripts of these objects that are active in the hierarchy and not yet awake
        internal static void Wake(List<GameObject> found)
        {
            if (building)
            {
                return;
            }
            foreach (GameObject go in found)
            {
                foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (go && go.activeInHierarchy && !behaviour.awoken)
                    {
                        behaviour.awoken = true;
                        // Only Awake is called; unlike Unity, no OnEnable follows it, here or
                        // anywhere else in this class.
                        behaviour.Call("Awake");
                    }
                }
            }
        }

        internal static void Disable(List<GameObject> found)
        {
            foreach (GameObject go in found)
            {
                foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList())
                {
                    StopRoutines(behaviour);
                    behaviour.Call("OnDisable");
                }
            }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Advance(routine);
        }

        internal static void StopRoutines(MonoBehaviour owner)
        {
            routines.RemoveAll(r => r.owner == owner);
        }

        static void Advance(Routine routine)
        {
            routine.frame = frameCount;
            bool more;
            try
            {
                more = routine.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(routine);
                return;
            }
            // Only WaitForSeconds delays the routine; any other yielded value, a nested
            // IEnumerator or Coroutine included, resumes it next frame, whereas Unity waits for a
            // nested routine to finish.
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.wakeAt = time + (wait == null ? 0 : wait.seconds);
        }

        static void StepRoutines()
        {
            foreach (Routine routine in routines.ToList())
            {
                if (!routines.Contains(routine) || routine.frame == frameCount)
                {
                    continue;
                }
                if (!routine.owner || !routine.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                }
                else if (time + 0.0001f >= routine.wakeAt)
                {
                    Advance(routine);
                }
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<MonoBehaviour>())
                .Where(b => b.awoken).ToList();
        }

        // Start for the scripts enabled since the last frame; the host calls it before each input
        public static void RunStarts()
        {
            List<MonoBehaviour> pending;
            while ((pending = Behaviours().Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour behaviour in pending)
                {
                    if (behaviour && behaviour.gameObject.activeInHierarchy && !behaviour.started)
                    {
                        behaviour.started = true;
                        behaviour.Call("Start");
                    }
                }
            }
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
            {
                if (behaviour && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Call(message);
                }
            }
        }

        static void Notify(Contact contact, string phase)
        {
            if (contact.trigger)
            {
                SendTo(contact.a, "OnTrigger" + phase + "2D", contact.b.GetComponent<Collider2D>());
                SendTo(contact.b, "OnTrigger" + phase + "2D", contact.a.GetComponent<Collider2D>());
            }
            else
            {
                SendTo(contact.a, "OnCollision" + phase + "2D", new Collision2D(contact.b));
                SendTo(contact.b, "OnCollision" + phase + "2D", new Collision2D(contact.a));
            }
        }

        static void SendTo(GameObject go, string message, object arg)
        {
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList())
            {
                if (go.activeInHierarchy)
                {
                    behaviour.Call(message, arg);
                }
            }
        }
    }
}
