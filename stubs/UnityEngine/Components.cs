// Stand-in for the Unity engine written for this project: sprites, bodies, colliders, waits and the log.
using System;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class Rigidbody : Component
    {
    }

    public class Collider2D : Component
    {
        /// <summary>
        /// Unity's Collider2D has no radius; CircleCollider2D does.
        /// </summary>
        public float radius;
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
