// Stand-in for the rest of the Unity engine that the game's scripts call: vectors, 2D line casts,
// time, random numbers, saved preferences and the log. Animation, sound and gizmos are not here:
// those members only stand in for them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public static float Distance(Vector2 a, Vector2 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        }

        /// <summary>
        /// Moves at most maxDistanceDelta towards target, landing exactly on it.
        /// </summary>
        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta)
            {
                return target;
            }
            Vector2 step = target - current;
            return new Vector2(current.x + step.x / distance * maxDistanceDelta, current.y + step.y / distance * maxDistanceDelta);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Collider2D : Behaviour
    {
    }

    /// <summary>
    /// A 1×1 box around its transform.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
    }

    public struct RaycastHit2D
    {
        public Transform transform => collider?.transform;
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        /// <summary>
        /// The nearest enabled box collider on a layer in layerMask that the segment touches, one
        /// that start lies in included; else a hit with no collider.
        /// </summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            RaycastHit2D hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (BoxCollider2D box in Object.FindObjectsOfType<BoxCollider2D>().Where(b => b.enabled && (layerMask & 1 << b.gameObject.layer) != 0))
            {
                float enter = Enter(start, end, box.transform.position);
                if (enter >= 0 && enter < nearest)
                {
                    nearest = enter;
                    hit.collider = box;
                }
            }
            return hit;
        }

        /// <summary>
        /// Where along the segment, from 0 to 1, it enters the box around centre; -1 if it misses.
        /// </summary>
        static float Enter(Vector2 start, Vector2 end, Vector2 centre)
        {
            float enter = 0, leave = 1;
            float[] from = { start.x, start.y }, to = { end.x, end.y }, middle = { centre.x, centre.y };
            for (int axis = 0; axis < 2; axis++)
            {
                float low = middle[axis] - 0.5f, high = middle[axis] + 0.5f, length = to[axis] - from[axis];
                if (length == 0)
                {
                    if (from[axis] < low || from[axis] > high)
                    {
                        return -1;
                    }
                    continue;
                }
                float a = (low - from[axis]) / length, b = (high - from[axis]) / length;
                enter = Math.Max(enter, Math.Min(a, b));
                leave = Math.Min(leave, Math.Max(a, b));
            }
            return enter <= leave ? enter : -1;
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Stands in for an animation, which is not drawn here.
        /// </summary>
        public void SetTrigger(string name)
        {
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        /// <summary>
        /// Stands in for playing the clip: there is no sound here.
        /// </summary>
        public void Play()
        {
        }
    }

    public static class Gizmos
    {
        /// <summary>
        /// Stands in for the editor's gizmo drawing, which is not here.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public static class Time
    {
        /// <summary>
        /// The fixed step of every frame, in seconds.
        /// </summary>
        public static float deltaTime => 0.05f;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// min..max-1, or min when they are equal.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max > min ? random.Next(min, max) : min;
        }
    }

    public static class Mathf
    {
        public static float Log(float f, float p)
        {
            return (float)Math.Log(f, p);
        }
    }

    /// <summary>
    /// Ints by key, read from and saved to PlayerPrefs.txt in the working folder.
    /// </summary>
    public static class PlayerPrefs
    {
        const string Path = "PlayerPrefs.txt";
        static readonly Dictionary<string, int> prefs = File.Exists(Path)
            ? File.ReadAllLines(Path).ToDictionary(line => line.Substring(0, line.LastIndexOf('=')), line => int.Parse(line.Substring(line.LastIndexOf('=') + 1)))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static int GetInt(string key) => prefs.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();

        public static void Save()
        {
            File.WriteAllLines(Path, prefs.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Stands in for a Java object on Android, which is not here: calls go nowhere.
    /// </summary>
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args)
        {
        }
    }
}
