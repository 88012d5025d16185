// Stand-in for the Unity engine written for this project: the scene and its frames, the part the start drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<GameObject> destroyed = new List<GameObject>();
        static Dictionary<IEnumerator, int> coroutines = new Dictionary<IEnumerator, int>();
        static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static int frame;

        public static void NewScene()
        {
            scene.Clear();
            destroyed.Clear();
            coroutines.Clear();
            started.Clear();
            touching.Clear();
            Input.SetKeys();
        }

        public static void MakePrefab(GameObject obj)
        {
            scene.Remove(obj);
        }

        /// <summary>
        /// Start and Update run first, then coroutines, then trigger checks, with destruction at
        /// both ends. Unity instead sends trigger messages in its physics step, before Update.
        /// </summary>
        public static void Frame()
        {
            DestroyNow();
            frame++;
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (started.Add(behaviour))
                {
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (behaviour.enabled && started.Contains(behaviour))
                {
                    Send(behaviour, "Update");
                }
            }
            foreach (IEnumerator routine in coroutines.Where(c => c.Value <= frame).Select(c => c.Key).ToList())
            {
                Step(routine);
            }
            Trigger();
            DestroyNow();
            Input.down.Clear();
        }

        internal static void Step(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                float seconds = routine.Current is WaitForSeconds wait ? wait.seconds : 0;
                // Wait time is converted at a fixed 60 frames per second. Unity measures
                // WaitForSeconds in scaled game time instead.
                coroutines[routine] = frame + Math.Max(1, (int)Math.Ceiling(seconds * 60 - 0.001));
            }
            else
            {
                coroutines.Remove(routine);
            }
        }

        /// <summary>
        /// This stub needs a 3D Rigidbody on a collider or on any of its parents, treats every
        /// Collider2D as a circle trigger and sends only the enter message. Unity's 2D physics
        /// needs a Rigidbody2D and an isTrigger collider, and it also sends stay and exit messages.
        /// </summary>
        static void Trigger()
        {
            Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
            bool[] moving = colliders.Select(c => OnRigidbody(c.transform)).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    float dx = a.transform.position.x - b.transform.position.x, dy = a.transform.position.y - b.transform.position.y;
                    if ((moving[i] || moving[j]) && dx * dx + dy * dy < (a.radius + b.radius) * (a.radius + b.radius))
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b)))
                        {
                            Send(a.gameObject, "OnTriggerEnter2D", b);
                            Send(b.gameObject, "OnTriggerEnter2D", a);
                        }
                    }
                }
            }
            touching = now;
        }

        static bool OnRigidbody(Transform transform)
        {
            return transform != null && (transform.GetComponent<Rigidbody>() != null || OnRigidbody(transform.parent));
        }

        static void DestroyNow()
        {
            while (destroyed.Count > 0)
            {
                GameObject obj = destroyed[0];
                destroyed.RemoveAt(0);
                if (scene.Contains(obj))
                {
                    obj.transform.parent = null;
                    Remove(obj);
                }
            }
        }

        static void Remove(GameObject obj)
        {
            scene.Remove(obj);
            foreach (Transform child in obj.transform)
            {
                Remove(child.gameObject);
            }
            Send(obj, "OnDestroy");
        }

        static void Send(GameObject obj, string message, params object[] args)
        {
            foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>().ToList())
            {
                Send(behaviour, message, args);
            }
        }

        static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            var key = (behaviour.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                method = messages[key] = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            method?.Invoke(behaviour, args);
        }
    }
}
