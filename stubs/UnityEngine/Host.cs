// Stand-in for the Unity engine (not on these machines): the engine's own loop. It sends the life
// cycle messages, runs coroutines and invokes, and runs one frame at a time for the player and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public double due;
            public int frame;
        }

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string methodName;
            public double due;
        }

        internal static double time;
        internal static int frame;
        internal static bool quitRequested;
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Runs one frame of the given length; false once the game has quit.</summary>
        public static bool RunFrame(double seconds)
        {
            time += seconds;
            frame++;
            Time.deltaTime = (float)seconds;
            keysDown = keysPressed;
            keysPressed = new HashSet<KeyCode>();
            List<MonoBehaviour> behaviours = Active();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.activeInHierarchy))
            {
                Send(behaviour, "Update");
            }
            foreach (Coroutine coroutine in coroutines.Where(c => c.due <= time && c.frame < frame).ToList())
            {
                if (coroutines.Remove(coroutine))
                {
                    Step(coroutine);
                }
            }
            foreach (Invocation invocation in invokes.Where(i => i.due <= time).ToList())
            {
                invokes.Remove(invocation);
                Send(invocation.owner, invocation.methodName);
            }
            keysDown.Clear();
            if (quitRequested)
            {
                // Only OnApplicationQuit is sent and objects stay in place; Unity then disables
                // and destroys every object, sending OnDisable and OnDestroy.
                Active().ForEach(b => Send(b, "OnApplicationQuit"));
                return false;
            }
            return true;
        }

        /// <summary>The key is down in the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            keysPressed.Add(key);
        }

        /// <summary>The object of that name, open or closed.</summary>
        public static GameObject Find(string name)
        {
            return GameObject.all.Find(g => g.name == name);
        }

        static List<MonoBehaviour> Active()
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        internal static void Enable(MonoBehaviour behaviour)
        {
            if (behaviour == null)
            {
                return;
            }
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            Send(behaviour, "OnEnable");
        }

        /// <summary>Tells each object under root whose active state changed.</summary>
        internal static void Propagate(GameObject root)
        {
            foreach (GameObject gameObject in Subtree(root).ToList())
            {
                bool active = gameObject.activeInHierarchy;
                if (active == gameObject.notifiedActive)
                {
                    continue;
                }
                gameObject.notifiedActive = active;
                foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (active)
                    {
                        Enable(behaviour);
                    }
                    else if (behaviour.awoken)
                    {
                        Send(behaviour, "OnDisable");
                        coroutines.RemoveAll(c => c.owner == behaviour);
                    }
                }
            }
        }

        static IEnumerable<GameObject> Subtree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToList())
            {
                foreach (GameObject gameObject in Subtree(child.gameObject))
                {
                    yield return gameObject;
                }
            }
        }

        internal static void DestroyObject(GameObject root)
        {
            foreach (GameObject gameObject in Subtree(root).ToList())
            {
                foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().Where(b => b.awoken))
                {
                    // Objects go at once and get OnDestroy without OnDisable first; Unity's
                    // Destroy waits for the end of the frame and disables active objects before
                    // destroying them.
                    Send(behaviour, "OnDestroy");
                    coroutines.RemoveAll(c => c.owner == behaviour);
                    invokes.RemoveAll(i => i.owner == behaviour);
                }
                GameObject.all.Remove(gameObject);
            }
            root.transform.SetParent(null);
        }

        internal static void LoadScene(string sceneName)
        {
            foreach (GameObject root in GameObject.all.Where(g => g.transform.parent == null && !g.kept).ToList())
            {
                DestroyObject(root);
            }
            Debug.Log("Loaded scene " + sceneName);
        }

        /// <summary>Runs a coroutine to its next yield and schedules the step after it.</summary>
        internal static void Step(Coroutine coroutine)
        {
            try
            {
                if (!coroutine.routine.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message);
                return;
            }
            // Any yielded value other than WaitForSeconds resumes in the next frame; Unity instead
            // waits on instructions such as WaitForEndOfFrame or a yielded coroutine.
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            coroutine.due = time + (wait == null ? 0 : wait.seconds);
            coroutine.frame = frame;
            coroutines.Add(coroutine);
        }

        /// <summary>Calls the named message on a behaviour if its class has one, of any access.</summary>
        internal static void Send(MonoBehaviour behaviour, string message)
        {
            (Type, string) key = (behaviour.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                messages[key] = method;
            }
            try
            {
                method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message);
            }
        }
    }
}
